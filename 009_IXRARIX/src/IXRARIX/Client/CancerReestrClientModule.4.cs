/*
 * Client module on ClientModuleBase and IClientModule that contributes no commands.
 */
using RaldaVia.Client;
using RaldaVia.Common;
using ics = IXRARIX.Client.Consts;
using iec = IXRARIX.Entities.Consts;
using RaldaVia.Entities;
using RaldaVia.Interfaces;

namespace IXRARIX.Client
    {
    class CancerReestrClientModule : ClientModuleBase, IClientModule
        {
        /// <summary>
        /// The body is empty, so the collection stays as given whatever the business object,
        /// context or request type.
        /// </summary>
        public void DefineCommands(CommandsCollection collection, BusinessObject bo, string context, RequestType requestType)
            {
            }
        }
    }
