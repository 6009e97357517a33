/*
 * Overrides the base module's feature-based command definition with an empty body.
 */
using RaldaVia.Common;
using RaldaVia.BOModel;
using RaldaVia.Copyright;
using RaldaVia.Client;
using System.Collections;

namespace IXRARIX.Client
{
    class EconomistCashieringClientModule : ClientModuleBase, IBOCollectionCommandsModule
    {
        /// <summary>
        /// Adds no commands, whatever the features table holds.
        /// </summary>
        public override void DefineCommands(CommandCreationCollection commands, Hashtable features)
        {
        }
    }
}
