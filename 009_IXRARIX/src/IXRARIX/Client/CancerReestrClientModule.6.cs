/*
 * Client module that plugs into the client module framework and adds no entity commands of its
 * own.
 */
using System;
using IES.Commands;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    internal class CancerReestrClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// The body ignores every argument, so collection is left as it was for any bo, context or
        /// requestType.
        /// </summary>
        public void DefineCommands(IVCEntityCommands collection, IBindableObjectType bo, String context, VCEntityRequestType requestType)
        {
        }
    }
}
