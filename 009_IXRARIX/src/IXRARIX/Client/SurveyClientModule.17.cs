/*
 * Client module that adds no commands of its own and passes command setup through to
 * ClientModuleBase.
 */
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.WinForms;
using RaldaVia.WinForms.Controls;

namespace IXRARIX.Client
{
    class SurveyClientModule : ClientModuleBase, IClientModule
    {
        public void DefineCommands(CommandCollection collection, BusinessObjectBase bo, string context, ZALDARIO.ISS.Common.Server.Domain.ClassifierByGroup.RequestTypes requestType)
        {
            // The arguments reach the base unchanged, so only the base adds commands here.
            base.DefineCommands(collection, bo, context, requestType);
        }
    }
}
