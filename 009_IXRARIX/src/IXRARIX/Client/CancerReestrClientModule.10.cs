/*
 * Defines a client module that joins command setup through IClientModule but adds no commands for
 * any business object, context or request type.
 */
namespace IXRARIX.Client
{
    using RaldaVia.Common;
    using RaldaVia.Common.Metadata;
    using RaldaVia.Client;
    using RaldaVia.Entities;
    using RaldaVia.Entities.Metadata;

    internal class CancerReestrClientModule : ClientModuleBase, RaldaVia.Common.IClientModule
    {
        /// <summary>
        /// No argument is read, so nulls raise nothing and the collection is left as passed.
        /// </summary>
        public void DefineCommands(RaldaVia.Common.CommandCollection collection,
                                   RaldaVia.Common.BusinessObject bo,
                                   string context,
                                   RaldaVia.Orders.OrderTypeEnum requestType)
        {
        }
    }
}
