/*
 * Client module built on ClientModuleBase that answers the menu item parameter request without
 * adding or altering anything.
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


    /// <summary>
    /// Модуль дополнительных методов сущности DnList.
    /// </summary>    
    internal class DnListClientModule : ClientModuleBase, IMenuItemParametersProvider
    {
        /// <summary>
        /// The body is empty, so whatever commands the caller passes in collection keep their prior
        /// parameters, and null bo, context or requestType values are accepted without error.
        /// </summary>
        public void DefineMenuItemParameters(CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
        }
    }
}
