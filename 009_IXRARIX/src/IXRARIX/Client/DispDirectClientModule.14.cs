/*
 * Client module built on ClientModuleBase whose menu item hook leaves all passed commands exactly
 * as they arrive.
 */
namespace IXRARIX.Client
{
    using RaldaVia.Client;
    using IXRARIX.Entities;
    using RaldaVia.Entities;
    using RaldaVia.Entities.BusinessObjects;
    using RaldaVia.Client.Commands;
    using RaldaVia.Client.Requests;
    using RaldaVia.Client.Modules;

    internal class DispDirectClientModule : ClientModuleBase, IMenuItemParametersProvider
    {
        /// <summary>
        /// The body is empty: collection is not modified for any business object, menu context or
        /// request type, null included.
        /// </summary>
        public void DefineMenuItemParameters(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    }
}
