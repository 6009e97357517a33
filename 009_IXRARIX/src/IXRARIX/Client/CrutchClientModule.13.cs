/*
 * Provides a client module for the IClientModule command hook that contributes nothing, whatever
 * business object, context or order type is supplied.
 */
namespace IXRARIX.Client
{
    using RaldaVia.Common;
    using RaldaVia.Common.Metadata;
    using RaldaVia.Client;
    using RaldaVia.Entities.Metadata;
    using IXRARIX.Orders;
    using IXRARIX.Entities;

    internal class CrutchClientModule : ClientModuleBase, RaldaVia.Common.IClientModule
    {
        /// <summary>
        /// The empty body leaves the collection untouched, and null arguments cause no error.
        /// </summary>
        public void DefineCommands(RaldaVia.Common.CommandCollection collection,
                                   RaldaVia.Common.BusinessObject bo,
                                   string context,
                                   RaldaVia.Orders.OrderTypeEnum requestType)
        {
        }
    }
}
