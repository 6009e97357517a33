/*
 * Declares a client module on ClientModuleBase that is also a Core.Client.PostInitializer and
 * overrides InitializeModule with an empty body.
 */
using System.Collections;
using IXRARIX.BusinessObjects;
using IXRARIX.Client.Commands;
using IESlib.Client.Controls;
using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Client.SD.Processing;
using RaldaVia.Core;
using RaldaVia.Presentation;
using VLib.Core.SD.Graphical.SaDiComponents.Commands;
using RaldaVia.WinForms;
using RaldaVia.Core.Commands;
using RaldaVia.Core.SD;
using RaldaVia.Client.SD.Processing.Commands;

namespace IXRARIX.Client
{
    class ViewForForeignSMOClientModule : ClientModuleBase, Core.Client.PostInitializer
    {
        #region public частные

        /// <summary>
        /// base.InitializeModule is not invoked, so commands and features leave this call exactly
        /// as they came in.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }

        #endregion
    }
}
