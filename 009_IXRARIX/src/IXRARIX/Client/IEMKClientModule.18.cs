/*
 * Client module whose feature setup writes nothing into the features table, not even the base
 * defaults.
 */
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.WinForms;

namespace IXRARIX.Client
{
    class IEMKClientModule : ClientModuleBase, IClientModule
    {
        public override void DefineFeatures(CommandCollection commands, Hashtable features)
        {
        }
    }
}
