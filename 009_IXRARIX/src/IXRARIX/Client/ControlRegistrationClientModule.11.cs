/*
 * Client module built on ClientModuleBase whose menu item hook sets no parameters, so commands
 * keep their existing settings.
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


    internal class ControlRegistrationClientModule : ClientModuleBase, IMenuItemParametersProvider
    {
        /// <summary>
        /// The body is empty: nothing in collection is read or changed, and null arguments cause no
        /// error here.
        /// </summary>
        public void DefineMenuItemParameters(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    }
}
