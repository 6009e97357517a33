/*
 * Client module whose InitializeModule override is empty and skips the base call, leaving the
 * commands and the features table exactly as passed in.
 */
using System.Collections;
using RaldaVia.Common;
using RaldaVia.Client;
using System.Windows.Forms;
using RaldaVia.Entities;
using RaldaVia.Client.SelectEditor;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    class IEMKClientModule : ClientModuleBase, IClaimTasksSpecialInterface
    {
        public override void InitializeModule(Commands commands, Hashtable features)
        {
        }
    }
}
