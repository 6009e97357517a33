/*
 * Client module built on ClientModuleBase that takes part in menu item setup but leaves every
 * command as it finds it.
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


    internal class CancerReestrClientModule : ClientModuleBase, IMenuItemParametersProvider
    {
        /// <summary>
        /// The body is empty, so the collection is unchanged for any bo, context or requestType,
        /// null included.
        /// </summary>
        public void DefineMenuItemParameters(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    }
}
