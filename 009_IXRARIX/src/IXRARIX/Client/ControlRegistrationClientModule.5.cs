/*
 * Declares the internal client module class, derived from ClientModuleBase, whose single
 * DefineCommands method takes the usual command-building arguments and does nothing with them.
 */
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.WinForms.Controls;
using RaldaVia.WinForms.Controls.SD;
using IXRARIX.Entities;
using WELTELIN.Entities;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace IXRARIX.Client
{
	internal class ControlRegistrationClientModule : ClientModuleBase
	{
        /// <summary>
        /// Leaves the collection unchanged whatever bo, context or requestType are, including null;
        /// without override, virtual dispatch through the base type never selects it.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
        }
	}
}
