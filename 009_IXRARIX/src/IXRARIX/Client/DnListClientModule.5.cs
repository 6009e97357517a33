/*
 * Declares the internal client module class derived from ClientModuleBase, with a single
 * DefineCommands method that adds no commands.
 */
using System.Windows.Forms;

using RaldaVia.Client;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SD;
using RaldaVia.WinForms.Controls.BTable;
using RaldaVia.WinForms.Controls;
using RaldaVia.WinForms;
using RaldaVia.Entities.SD;

namespace IXRARIX.Client
{
	internal class DnListClientModule : ClientModuleBase
	{
        /// <summary>
        /// Returns with the collection unchanged for every input; it is not an override, so only
        /// direct calls on this type reach it.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
	}
}
