/*
 * Client module that derives from ClientModuleBase and lists ISchemaClientModule; its one added
 * method has an empty body and does no work.
 */
using RaldaVia.Client;

using BOCollection = b4ac912222a4416694ef1c75f5b893d7.f07b7326b7bc454eb43ed50c674f0f54;
using ISchemaClientModule = __n9df4b7600ad46363961d6180.__nde8ba343a3f0fc9346596433;
using BusinessObject = __n0f100f724403e865a114f462.__n9bda91e42d2f9be222ba68e0;
using RequestType = __nf7fa79d3bf5a67ea5ddccfd0.__n7cad8a6472cf93003d441dc2;

namespace IXRARIX.Client
{
	internal class ControlRegistrationClientModule: ClientModuleBase, ISchemaClientModule
	{
		#region ISchemaClientModule Members
		
		/// <summary>
		/// Every argument goes unread, so collection and bo leave the call as they came in.
		/// </summary>
		public void fb3468585dba4ab8b4987d7dc9e5179d(BOCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
		#endregion ISchemaClientModule Members

	}
}
