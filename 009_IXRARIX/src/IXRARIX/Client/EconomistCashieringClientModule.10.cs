/*
 * A client module on ClientModuleBase whose InitCommands override is empty, leaving command setup
 * undone.
 */
using IXRARIX.Entities;
using System.Collections;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    class EconomistCashieringClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
    {
        /// <summary>
        /// This override neither adds to commands nor reads features, and it skips the base
        /// InitCommands.
        /// </summary>
        public override void InitCommands(EntityCollection commands, Hashtable features)
        {
        }
    }
}
