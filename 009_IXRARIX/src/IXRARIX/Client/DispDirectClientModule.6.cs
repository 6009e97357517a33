/*
 * Declares the internal client module class deriving from ClientModuleBase; it holds one
 * DefineCommands method that gets a command collection, a business object, a context string and a
 * request type and returns without touching any of them.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using RaldaVia.Client;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SD;
using RaldaVia.WinForms.Controls;
using RaldaVia.WinForms.Controls.SD;
using RaldaVia.WinForms;
using RaldaVia.Entities.SD;
using System.Runtime.CompilerServices;
using WELTELIN.Entities;
using RaldaVia.WinForms.Controls.BTable;
using RaldaVia.Reporting;
using System.Security.Cryptography;
using BusinessDiagramModel;
using BusinessDiagramModel.Items;
using BusinessDiagramModel.Services;
using BusinessDiagramModel.Utils;
using IXRARIX.Client.Modules.Common;

namespace IXRARIX.Client
{
	internal class DispDirectClientModule : ClientModuleBase
	{
		/// <summary>
		/// Nothing is added, removed or read, so the result for any argument values, null included,
		/// is an unchanged collection; since the method is not an override, a caller holding a
		/// ClientModuleBase reference cannot reach it through virtual dispatch.
		/// </summary>
		public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
        }
	}
}
