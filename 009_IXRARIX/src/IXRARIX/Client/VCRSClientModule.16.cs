/*
 * Provides a ClientModuleBase subclass, also a Core.Client.PostInitializer, with an
 * InitializeModule override that has no statements.
 */
using System.Collections;
using IXRARIX.BusinessObjects;
using IXRARIX.Client.Commands;
using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Client.SD.Processing;
using RaldaVia.Core;
using RaldaVia.Entities.Commands;
using VLib.Core.SD.Graphical.SaDiComponents.Commands;

namespace IXRARIX.Client
{
    class VCRSClientModule : ClientModuleBase, Core.Client.PostInitializer
    {
        #region public частные

        /// <summary>
        /// Without a base call, no base initialization runs here and commands gets no new entries.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }

        #endregion
    }
}
