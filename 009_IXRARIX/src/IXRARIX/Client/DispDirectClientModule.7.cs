/*
 * Client module whose command definition step adds nothing, so it contributes no commands for any
 * entity request.
 */
using System;
using IES.Commands;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    internal class DispDirectClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// collection, bo, context and requestType are all ignored, so the collection passed in is
        /// never modified.
        /// </summary>
        public void DefineCommands(IVCEntityCommands collection, IBindableObjectType bo, String context, VCEntityRequestType requestType)
        {
        }
    }
}
