using System.Collections;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.WinForms.Controls;

using Newtonsoft.Json;
using RaldaVia.Client.Extensions;
using IXRARIX.Client.Extensions;


using IXRARIX.Entities;
using IXRARIX.Client.UserControls.Protocol;

namespace IXRARIX.Client
{
    /// <summary>
    /// Представляет модуль клиента для протоколов ВКРС.
    /// </summary>        
    [ClientModule(typeof(VCRSClientModule))]
    internal class VCRSClientModule : ClientModuleBase, IClientModule
    {
	    /// <summary>
        /// Метод расширения модуля
        /// </summary>
        /// <param name="commands">Список команд</param>
        /// <param name="features">Таблица констант</param>
        public override void DefineCommands(CommandCollection commands, Hashtable features)
        {
        }

    }
}
