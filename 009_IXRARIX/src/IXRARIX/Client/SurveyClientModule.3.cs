/*
 * Client module on ClientModuleBase and IClientModule whose command hook contributes nothing.
 */
using RaldaVia.Client;
using RaldaVia.Entities;
using ics = IXRARIX.Client.Consts;
using RaldaVia.Interfaces;
using RaldaVia.Common;
using iec = IXRARIX.Entities.Consts;

namespace IXRARIX.Client
    {
    class SurveyClientModule : ClientModuleBase, IClientModule
        {
        #region Implementation of IClientModule

        /// <summary>
        /// The body is empty, so the collection is left exactly as passed, whatever context or
        /// request type is given.
        /// </summary>
        public void DefineCommands(CommandsCollection collection, BusinessObject bo, string context, RequestType requestType)
            {
            }

        #endregion
        }
    }
