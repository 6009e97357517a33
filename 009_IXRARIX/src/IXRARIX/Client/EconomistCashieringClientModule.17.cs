/*
 * Declares a ClientModuleBase subclass, also typed as Core.Client.PostInitializer, that overrides
 * InitializeModule.
 */
using System.Collections;
using System.Windows;
using IXRARIX.BusinessObjects;
using IXRARIX.Client.Commands;
using IESlib.Client.Controls;
using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Client.SD.Processing;
using RaldaVia.Core;
using RaldaVia.Entities;
using RaldaVia.Presentation;
using RaldaVia.WinForms;
using RaldaVia.WinForms.Controls.PromptControls;
using VLib.Core.SD.Graphical.SaDiComponents;
using VLib.Core.SD.Graphical.SaDiComponents.Commands;

namespace IXRARIX.Client
{
    class EconomistCashieringClientModule : ClientModuleBase, Core.Client.PostInitializer
    {
        #region public частные

        /// <summary>
        /// An empty override replaces the base method without calling it, so any work the base
        /// InitializeModule would do with commands and features is not run for this module.
        /// </summary>
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }

        #endregion
    }
}
