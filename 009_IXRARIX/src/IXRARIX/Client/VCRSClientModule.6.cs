/*
 * Client module that overrides registration so that nothing is registered for this module.
 */
using System.Collections;
using IES.Commands;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    internal class VCRSClientModule : ClientModuleBase, IClientModule
	{
        /// <summary>
        /// The base method is not called, so ClientModuleBase's registrations are skipped and
        /// commands and features are left as given.
        /// </summary>
        public override void PerformRegistrations(IVCEntityCommands commands, Hashtable features)
        {
        }
	}
}
