/*
 * Internal module class deriving from ClientModuleBase whose one declared member is a command
 * definition hook with an empty body.
 */
using RaldaVia.Client;
using RaldaVia.Clientproxy;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
	internal class DispDirectClientModule : ClientModuleBase, __n819888bafe2394a0f9eabe90.bf643cb26cd44ee5af5d0586f2ffa332
	{
		#region ISLVClientModule Members

		/// <summary>
		/// None of the four parameters is used, so calling this registers no commands and has no
		/// side effects.
		/// </summary>
		public void DefineCommands(de3492e8afb54a2d8decb9c5b24d7edb.a53f336abdcc4fc58b56b278d8d02221 collection, __n26ae985b85dd74e42cf3c3b9.__n821dce2b15d5624976d12a47 bo, string context, __n639dab41e8d34b0351b8d5f1.cece8dcae45940fdacdc1138a27e0bd7 requestType)
		{
		}

		#endregion
	}
}
