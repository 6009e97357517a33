/*
 * Client module on ClientModuleBase whose single override takes commands and a features Hashtable
 * and returns without touching either argument.
 */
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using __n0f187534b3714d7ed1630db0;
using __nf44bdc03aa9c89f1b5eb968d;

namespace IXRARIX.Client
{
    internal class IEMKClientModule : ClientModuleBase, __nf1a0b6dd41cf9205815305bf
    {
        /// <summary>
        /// Returns at once, so commands and features stay as passed.
        /// </summary>
        public override void __ncb983c4b9495dc5fd5693115(__nce6a206f5cb6e5fb1f1b6999 commands, Hashtable features)
        {
        }
    }
}
