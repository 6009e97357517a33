/*
 * Client module that overrides one ClientModuleBase member receiving a command collection and a
 * Hashtable of features.
 */
using RaldaVia.Client;
using RaldaVia.Clientproxy;
using RaldaVia.Common;
using System.Collections;

namespace IXRARIX.Client
{
    internal class EconomistCashieringClientModule : ClientModuleBase, __n819888bafe2394a0f9eabe90.bf643cb26cd44ee5af5d0586f2ffa332
    {

		#region ClientModuleBase Members

        /// <summary>
        /// The override never calls the base method, so any base handling of commands or features
        /// does not run for this module.
        /// </summary>
        public override void fd92b23813d44fbda702169c69689a2d(de3492e8afb54a2d8decb9c5b24d7edb.a53f336abdcc4fc58b56b278d8d02221 commands, Hashtable features)
        {
        }
		#endregion

    }
}
