/*
 * Client module that takes part in command definition but adds no commands for any entity.
 */
using System;
using IES.Commands;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    internal class DnListClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// The body is empty, so every call leaves collection exactly as it arrived, whatever the
        /// other arguments are.
        /// </summary>
        public void DefineCommands(IVCEntityCommands collection, IBindableObjectType bo, String context, VCEntityRequestType requestType)
        {
        }
    }
}
