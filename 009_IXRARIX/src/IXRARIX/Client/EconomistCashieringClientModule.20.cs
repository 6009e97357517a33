/*
 * Client module that overrides InitializeModule with an empty body.
 */
using System.Collections;

using RaldaVia.Client;

using BOCollection = b4ac912222a4416694ef1c75f5b893d7.f07b7326b7bc454eb43ed50c674f0f54;
using ISchemaClientModule = __n9df4b7600ad46363961d6180.__nde8ba343a3f0fc9346596433;

namespace IXRARIX.Client
{
	internal class EconomistCashieringClientModule : ClientModuleBase, ISchemaClientModule
	{
		#region Overrides

		/// <summary>
		/// The body makes no base call and reads neither commands nor features.
		/// </summary>
		public override void InitializeModule(BOCollection commands, Hashtable features)
		{
		}

		#endregion
	}
}
