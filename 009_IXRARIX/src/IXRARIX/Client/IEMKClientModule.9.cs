/*
 * A client module on ClientModuleBase and IClientModule that overrides InitCommands with an empty
 * body.
 */
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using RaldaVia.Common.Services;
using RaldaVia.WinForms.Controls.Query;
using RaldaVia.Common.Errors;
using System.Windows.Forms;

namespace IXRARIX.Client
{
    class IEMKClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
    {
        /// <summary>
        /// The commands collection is left as passed in, features goes unread, and the base
        /// InitCommands is never invoked.
        /// </summary>
        public override void InitCommands(EntityCollection commands, Hashtable features)
        {
        }
    }
}
