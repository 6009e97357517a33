/*
 * Client module built on ClientModuleBase that implements the menu item parameter hook without
 * changing any command.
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

    internal class CrutchClientModule : ClientModuleBase, IMenuItemParametersProvider
    {


        /// <summary>
        /// The body is empty, so every command in collection keeps its parameters whatever bo,
        /// context and requestType are.
        /// </summary>
        public void DefineMenuItemParameters(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    }
}
