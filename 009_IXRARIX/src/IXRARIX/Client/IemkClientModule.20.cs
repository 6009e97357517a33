using RaldaVia.Client;
using System.Collections;

namespace IXRARIX.Client
{
    /// <summary>
    /// Представляет модуль клиента для иемк.
    /// </summary>        
    [ClientModule(typeof(IEMKClientModule))]
    internal class IEMKClientModule : ClientModuleBase, IClientModule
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
