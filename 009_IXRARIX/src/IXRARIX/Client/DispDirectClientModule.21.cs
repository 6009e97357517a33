/*
 * Client module that leaves command setup empty and does not defer to ClientModuleBase.
 */
using System.Windows.Forms;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.WinForms;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    class DispDirectClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// All parameters are ignored, so the collection keeps whatever the caller already put in
        /// it.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObjectBase bo, string context, ZALDARIO.ISS.Common.Server.Domain.ClassifierByGroup.RequestTypes requestType)
        {
        }
    }
}
