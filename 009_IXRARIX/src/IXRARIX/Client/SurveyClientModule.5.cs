/*
 * Client module whose command definition step leaves the supplied command collection unchanged for
 * every request.
 */
using System;
using IES.Commands;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    internal class SurveyClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// No parameter is read, so whatever bo, context and requestType are passed, collection
        /// comes back unmodified.
        /// </summary>
        public void DefineCommands(IVCEntityCommands collection, IBindableObjectType bo, String context, VCEntityRequestType requestType)
        {
        }
    }
}
