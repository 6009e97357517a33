/*
 * Declares the internal client module class on ClientModuleBase, overriding SetCommands with an
 * empty body so no commands come from this module.
 */
using RaldaVia.Expressions;
using RaldaVia.Client;
using IXRARIX.Entities;
using WELTELIN.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Entities.SD;
using RaldaVia.WinForms.Controls.SD;
using RaldaVia.WinForms.Controls;
using System.Windows.Forms;
using RaldaVia.Reporting;
using BusinessDiagramModel;
using BusinessDiagramModel.Items;
using BusinessDiagramModel.Services;
using BusinessDiagramModel.Utils;
using System.Collections;

namespace IXRARIX.Client
{
	internal class IEMKClientModule : ClientModuleBase
	{
        /// <summary>
        /// Because base.SetCommands is never invoked, the base behaviour is fully replaced;
        /// commands and features pass through untouched, whether null or filled.
        /// </summary>
        public override void SetCommands(CommandCollection commands, Hashtable features)
        {
        }
	}
}
