/*
 * Client module whose command definition step adds nothing to the command collection it is given.
 */
using System;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
	internal class ControlRegistrationClientModule : ClientModuleBase, IClientModule
	{
		/// <summary>
		/// No argument is read, so collection comes back unchanged whatever bo, context or
		/// requestType is passed.
		/// </summary>
		public void DefineCommands(IVCEntityCommands collection, IBindableObjectType bo, String context, VCEntityRequestType requestType)
		{
		}
	}
}
