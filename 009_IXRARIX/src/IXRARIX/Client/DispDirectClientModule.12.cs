/*
 * Supplies a client module whose DefineCommands does nothing, so this module puts no commands into
 * the collection for any request.
 */
namespace IXRARIX.Client
{
    using System.Windows.Forms;
    using RaldaVia.Common;
    using RaldaVia.Common.Metadata;
    using RaldaVia.Client;
    using RaldaVia.Entities;
    using RaldaVia.Entities.Metadata;

    internal class DispDirectClientModule : ClientModuleBase, RaldaVia.Common.IClientModule
    {
        /// <summary>
        /// None of the four parameters is used, so null or any value passes without exception.
        /// </summary>
        public void DefineCommands(RaldaVia.Common.CommandCollection collection,
                                   RaldaVia.Common.BusinessObject bo,
                                   string context,
                                   RaldaVia.Orders.OrderTypeEnum requestType)
        {
        }
    }
}
