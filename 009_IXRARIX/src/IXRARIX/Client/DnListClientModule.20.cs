/*
 * Client module that adds no commands of its own and delegates command setup in full to
 * ClientModuleBase.
 */
using System.Windows.Forms;

using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.WinForms;
using RaldaVia.WinForms.Controls;

using ZALDARIO.ISS.Common.Server.Domain;
using ZALDARIO.ISS.Sign.Common;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    class DnListClientModule : ClientModuleBase, IClientModule
    {
        public void DefineCommands(CommandCollection collection, BusinessObjectBase bo, string context, ClassifierByGroup.RequestTypes requestType)
        {
            // Because the arguments are forwarded unchanged, any change to the base command list
            // shows up here too.
            base.DefineCommands(collection, bo, context, requestType);
        }
    }
}
