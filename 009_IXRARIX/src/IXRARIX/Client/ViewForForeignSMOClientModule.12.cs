/*
 * Client module whose empty InitializeModule override skips the base call and leaves commands and
 * features unchanged.
 */
using System.Collections;
using RaldaVia.Common;
using RaldaVia.Client;

namespace IXRARIX.Client
{
    class ViewForForeignSMOClientModule : ClientModuleBase, IClaimTasksSpecialInterface
    {
        public override void InitializeModule(Commands commands, Hashtable features)
        {
        }
    }
}
