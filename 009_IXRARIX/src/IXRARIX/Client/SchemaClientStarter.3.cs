/*
 * Client starter derived from ClientStarter that replaces its two startup hooks with empty bodies.
 */
using System.Drawing.Printing;
using RaldaVia.Client;
using RaldaVia.Client.ClientProxy;
using RaldaVia.Consts;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Export;
using RaldaVia.Reporting;

namespace IXRARIX.Client
    {
    #region Holder

    /// <summary>
    /// Класс-заглушка клиента.
    /// </summary>
    public class SchemaClientStarter : ClientStarter
        {
        /// <summary>
        /// There is no call to base.OnInit, so whatever the base class does at initialisation is
        /// skipped for this starter.
        /// </summary>
        public override void OnInit()
            {
            }
        /// <summary>
        /// Also empty with no base call, so the merge step does nothing here.
        /// </summary>
        public override void OnMergeInternal()
            {
            }
        }
    #endregion
    }
