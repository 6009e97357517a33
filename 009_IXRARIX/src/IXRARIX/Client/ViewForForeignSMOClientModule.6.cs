/*
 * Client module whose registration override leaves the command and feature tables untouched.
 */
using System.Collections;
using IES.Commands;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    internal class ViewForForeignSMOClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Because the override skips the base call, the inherited PerformRegistrations logic does
        /// not run for this module.
        /// </summary>
        public override void PerformRegistrations(IVCEntityCommands commands, Hashtable features)
        {
        }
    }
}
