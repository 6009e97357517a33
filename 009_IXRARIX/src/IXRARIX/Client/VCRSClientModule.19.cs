/*
 * Client module that keeps the base feature defaults but hides the toolbar.
 */
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.WinForms;

namespace IXRARIX.Client
{
    class VCRSClientModule : ClientModuleBase, IClientModule
    {
        public override void DefineFeatures(CommandCollection commands, Hashtable features)
        {
            base.DefineFeatures(commands, features);
            // This is set after the base call, so it overrides any ShowToolBar value the base
            // writes.
            features["ShowToolBar"] = false;
        }
    }
}
