/*
 * Client module that contributes no commands of its own and relies on ClientModuleBase for its
 * command list.
 */
using System.Windows.Forms;

using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.WinForms;
using ZALDARIO.ISS.Common.Server.Domain;

using RaldaVia.Expressions;

using RaldaVia.Entities;
using RaldaVia.WinForms.Controls;

namespace IXRARIX.Client
{
    class CancerReestrClientModule : ClientModuleBase, IClientModule
    {
        public void DefineCommands(CommandCollection collection, BusinessObjectBase bo, string context, ClassifierByGroup.RequestTypes requestType)
        {
            // Forwards all four arguments unchanged, so the base class builds the whole
            // collection.
            base.DefineCommands(collection, bo, context, requestType);
        }
    }
}
