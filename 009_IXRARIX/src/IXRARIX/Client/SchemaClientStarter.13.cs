/*
 * Starter that derives from ClientStarterBase; both overrides have empty bodies and make no base
 * call, so each call does nothing.
 */
using ClientStarterBase = __n856bbe0704557ad28b652f80.fb2ba071e03d42b5871e265587808907;

namespace IXRARIX.Client
{
	public class SchemaClientStarter: ClientStarterBase
	{
		#region Overrides

		public override void __n02f4527257e1478c100752ad ( )
		{
		}

		public override void __nb87b4ad7a8240713c8b99d41 ( )
		{
		}

		#endregion
	}
}
