/*
 * Declares a client module that takes part in command definition through IClientModule. Its
 * DefineCommands body is empty, so it adds no commands for any business object, context or request
 * type.
 */
namespace IXRARIX.Client
{
    using System.Windows.Forms;
    using IXRARIX.Diagnostics;
    using IXRARIX.Entities;
    using IXRARIX.Interfaces;
    using IXRARIX.Print;
    using RaldaVia.Common;
    using RaldaVia.Common.Metadata;
    using RaldaVia.Client;
    using RaldaVia.Entities;
    using RaldaVia.Entities.Metadata;

    internal class DnListClientModule : ClientModuleBase, RaldaVia.Common.IClientModule
    {
        /// <summary>
        /// No parameter is read, so null input is harmless and the collection stays unchanged.
        /// </summary>
        public void DefineCommands(RaldaVia.Common.CommandCollection collection,
                                   RaldaVia.Common.BusinessObject bo,
                                   string context,
                                   RaldaVia.Orders.OrderTypeEnum requestType)
        {
        }
    }
}
