/*
 * Subclasses ClientStarter with two empty overrides that skip the base logic of InitializpelraRo
 * and InitializeServices for this starter.
 */
using IXRARIX.Client.Classes.Helpers;
using IXRARIX.Client.Components.CoreUI.Common;
using IES.Components.CoreUI.PasportLPUEditors.PersonnelEditors;
using IES.Interfaces;
using IES.Surveys.Client;
using RaldaVia.Client;
using RaldaVia.Commands;
using RaldaVia.Lookup;

namespace IXRARIX.Client
{
	public class SchemaClientStarter : ClientStarter
	{
		public override void InitializpelraRo()
		{
		}

		public override void InitializeServices()
		{
		}
	}
}
