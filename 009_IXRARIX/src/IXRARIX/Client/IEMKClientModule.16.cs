/*
 * Defines a client module on ClientModuleBase, also a Core.Client.PostInitializer, whose
 * InitializeModule override is empty.
 */
using System.Collections;
using System.Windows.Forms;
using IXRARIX.BusinessObjects;
using IXRARIX.Client.Commands;
using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Core;
using RaldaVia.Core.SD;
using VLib.Core.SD.Graphical.SaDiComponents.Commands;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    class IEMKClientModule : ClientModuleBase, Core.Client.PostInitializer
    {
        #region public частные

        /// <summary>
        /// Because base is not called, the command collection and features table come back
        /// unchanged.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }

        #endregion
    }
}
