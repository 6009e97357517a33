using System.Collections;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Entities.BusinessObjects;
using RaldaVia.Client.Commands;
using RaldaVia.Client.Requests;
using RaldaVia.Client.Modules;

namespace IXRARIX.Client
{
    /// <summary>
    /// Модуль дополнительных методов представления ViewForForeignSMOClientModule.
    /// </summary>
    internal class ViewForForeignSMOClientModule : ClientModuleBase, IMenuItemParametersProvider
    {

        /// <summary>
        /// Интегрировать команды в словарь команд представления.
        /// </summary>
        /// <param name="commands">Команды.</param>
        /// <param name="features">Коллекция фич.</param>
        public override void IntegrateCommands(CommandCollection commands, Hashtable features)
        {
            
        }
    }
}
