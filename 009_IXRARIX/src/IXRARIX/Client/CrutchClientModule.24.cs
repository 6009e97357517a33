/*
 * Client module whose command setup is empty: it neither adds commands nor calls ClientModuleBase.
 */
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.WinForms;
using RaldaVia.WinForms.Controls;
using STUTablet;
using System.Windows.Forms;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    internal class CrutchClientModule : ClientModuleBase, IClientModule
    {
        /// <summary>
        /// With no base call, the collection stays exactly as the caller passed it in.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObjectBase bo, string context, ZALDARIO.ISS.Common.Server.Domain.ClassifierByGroup.RequestTypes requestType)
        {
        }
    }
}
