/*
 * Defines the internal client module class, which derives from ClientModuleBase and has one
 * DefineCommands method that receives a command collection, a business object, a context string
 * and a request type but adds nothing.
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

namespace IXRARIX.Client
{
	internal class CancerReestrClientModule : ClientModuleBase
	{
        /// <summary>
        /// The body is empty, so the collection is left unchanged for any input; because the method
        /// is not marked override, a call made through a ClientModuleBase reference does not reach
        /// it.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
        }
    }
}
