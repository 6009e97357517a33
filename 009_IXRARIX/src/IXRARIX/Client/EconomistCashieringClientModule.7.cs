/*
 * Client module that overrides the base registration step so that it registers nothing.
 */
using System.Collections;
using IES.Commands;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    internal class EconomistCashieringClientModule : ClientModuleBase, IClientModule
	{
        /// <summary>
        /// There is no base call, so ClientModuleBase's own PerformRegistrations never runs for
        /// this module, and commands and features stay untouched.
        /// </summary>
        public override void PerformRegistrations(IVCEntityCommands commands, Hashtable features)
        {
        }
	}
}
