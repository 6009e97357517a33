/*
 * Declares the internal client module class on ClientModuleBase, overriding SetCommands with an
 * empty body so the module adds no commands.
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
	internal class VCRSClientModule : ClientModuleBase
	{
        /// <summary>
        /// Never calls base.SetCommands, so the base implementation is skipped entirely and both
        /// commands and features are left unread and unchanged for any input.
        /// </summary>
        public override void SetCommands(CommandCollection commands, Hashtable features)
        {
        }
	}
}
