/*
 * Client module that keeps the base feature defaults but sets ShowToolBar to false.
 */
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.WinForms;

namespace IXRARIX.Client
{
    class ViewForForeignSMOClientModule : ClientModuleBase, IClientModule
    {
        public override void DefineFeatures(CommandCollection commands, Hashtable features)
        {
            base.DefineFeatures(commands, features);
            // Order matters: assigning this after the base call makes it win over any base
            // default.
            features["ShowToolBar"] = false;
        }

    }
}
