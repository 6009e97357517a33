/*
 * Client module whose registration override turns off the base class registration step for this
 * module.
 */
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using System.Collections;
using IES.Commands;

namespace IXRARIX.Client
{
	internal class IEMKClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Without a base call, the inherited registration logic is skipped, so nothing is added to
        /// commands or features.
        /// </summary>
        public override void PerformRegistrations(IVCEntityCommands commands, Hashtable features)
        {
        }
    }
}
