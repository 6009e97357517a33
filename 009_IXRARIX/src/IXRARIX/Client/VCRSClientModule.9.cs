/*
 * A client module whose InitCommands override replaces base behaviour with nothing.
 */
using RaldaVia.Client;
using RaldaVia.Common.Services;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using System.Collections;

namespace IXRARIX.Client
{
    class VCRSClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Adds no commands and ignores features, and the base InitCommands is not called.
        /// </summary>
        public override void InitCommands(EntityCollection commands, Hashtable features)
        {
        }        
    }

}
