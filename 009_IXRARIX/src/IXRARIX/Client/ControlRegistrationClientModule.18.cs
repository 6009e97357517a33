/*
 * Client module that adds no commands of its own and hands command setup for every business object
 * and context to ClientModuleBase.
 */
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.WinForms;
using RaldaVia.WinForms.Controls;
using System.Windows.Forms;
using STUTablet;
using RaldaVia.Entities;

using ZALDARIO.ISS.Common.Server.Domain;
using ZALDARIO.ISS.Sign.Common;

namespace IXRARIX.Client
{
    class ControlRegistrationClientModule : ClientModuleBase, IClientModule
    {
        public void DefineCommands(CommandCollection collection, BusinessObjectBase bo, string context, ClassifierByGroup.RequestTypes requestType)
        {
            // The same collection, object, context and request type go to the base, which alone
            // fills the collection.
            base.DefineCommands(collection, bo, context, requestType);
        }
    }
}
