/*
 * Client module that sets navigator and back-navigation options in the features table on top of
 * the base defaults.
 */
using System.Collections;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.WinForms;

namespace IXRARIX.Client
{
    class EconomistCashieringClientModule : ClientModuleBase, IClientModule
    {
        public override void DefineFeatures(CommandCollection commands, Hashtable features)
        {
            // The base is called first so that the keys assigned afterwards override any value it
            // set for them.
            base.DefineFeatures(commands, features);
            features["NavigatorView"] = true;
            features["NavigatorButtonText"] = "Кассиры";
            features["BackBoName"] = "BoSMO";
            features["BackBoIdName"] = "SMOID";
            features["BackCaption"] = "СМО";
        }
    }
}
