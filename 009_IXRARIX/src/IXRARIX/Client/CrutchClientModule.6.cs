/*
 * Declares the internal client module class on top of ClientModuleBase; its only member,
 * DefineCommands, accepts a collection, business object, context and request type and registers no
 * commands.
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
	internal class CrutchClientModule : ClientModuleBase
    {
        /// <summary>
        /// An empty body means every call returns at once with the collection as it was; being a
        /// plain public method rather than an override, it runs only when called on this class
        /// directly.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    }
}
