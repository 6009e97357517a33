/*
 * Declares the internal client module class deriving from ClientModuleBase, which overrides
 * SetCommands with an empty body so the module contributes no commands.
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
	internal class EconomistCashieringClientModule : ClientModuleBase
	{
        /// <summary>
        /// Replaces the base implementation without calling base.SetCommands, so any commands the
        /// base would add are skipped and neither commands nor features is read or changed.
        /// </summary>
        public override void SetCommands(CommandCollection commands, Hashtable features)
        {
        }
    }
}
