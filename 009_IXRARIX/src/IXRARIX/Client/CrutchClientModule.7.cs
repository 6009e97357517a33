/*
 * Client module built on ClientModuleBase whose command definition step leaves the supplied
 * command collection unchanged.
 */
using System;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using IES.Commands;

namespace IXRARIX.Client
{
    internal class CrutchClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// None of the parameters is used, so callers get the same collection back for every
        /// request type.
        /// </summary>
        public void DefineCommands(IVCEntityCommands collection, IBindableObjectType bo, String context, VCEntityRequestType requestType)
        {
        }
    }
    
}
