/*
 * Declares the internal client module class deriving from ClientModuleBase, overriding SetCommands
 * with an empty body so no commands are registered.
 */
using RaldaVia.Expressions;
using RaldaVia.Client;
using IXRARIX.Entities;
using WELTELIN.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.WinForms.Controls.SD;
using RaldaVia.WinForms.Controls;
using RaldaVia.Entities.SD;
using System.Windows.Forms;
using RaldaVia.Reporting;
using BusinessDiagramModel;
using BusinessDiagramModel.Items;
using BusinessDiagramModel.Services;
using BusinessDiagramModel.Utils;
using System.Collections;

namespace IXRARIX.Client
{
	internal class ViewForForeignSMOClientModule : ClientModuleBase
	{
        /// <summary>
        /// The override replaces the base method without calling base.SetCommands; commands and the
        /// features table, null or not, are neither read nor modified.
        /// </summary>
        public override void SetCommands(CommandCollection commands, Hashtable features)
        {
        }
    }
}
