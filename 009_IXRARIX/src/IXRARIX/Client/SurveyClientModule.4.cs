/*
 * Declares the internal client module class derived from ClientModuleBase, with one DefineCommands
 * method that takes a command collection, business object, context and request type and adds
 * nothing.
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
using System.Runtime.ConstrainedExecution;

namespace IXRARIX.Client
{
	internal class SurveyClientModule : ClientModuleBase
	{
        /// <summary>
        /// The body is empty, so the collection stays as it was for every argument value; as the
        /// method lacks override, calls through a ClientModuleBase reference do not land here.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}	
	}
}
