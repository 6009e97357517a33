/*
 * A client module on ClientModuleBase and IClientModule with an empty InitCommands override.
 */
using IXRARIX.Entities;
using System.Collections;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using IXRARIX.Entities.LetterEntities.LetterAccessRequests;

namespace IXRARIX.Client
{
    class ViewForForeignSMOClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
    {
        /// <summary>
        /// Skips the base InitCommands and leaves commands unchanged whatever features contains.
        /// </summary>
        public override void InitCommands(EntityCollection commands, Hashtable features)
        {
        }
    }
}
