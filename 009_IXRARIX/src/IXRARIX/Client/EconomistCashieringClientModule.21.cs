using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.WinForms.Controls;
using IXRARIX.Entities;
using Newtonsoft.Json;
using RaldaVia.Client.Extensions;
using IXRARIX.Client.Extensions;
using System.Collections;

namespace IXRARIX.Client
{
    /// <summary>
    /// Представляет модуль клиента для кассирства и финансирования
    /// </summary> 
    [ClientModule(typeof(EconomistCashieringClientModule))]
    internal class EconomistCashieringClientModule : ClientModuleBase, IClientModule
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
