using System;
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    internal class CrutchClientModule : ClientModuleBase, IClientModule
    {
        public override void Initialize(ICommands commands, Hashtable features)
        {
            // Set before the company lookup, so IsLoaded reports true even if that lookup throws.
            isLoaded = true;
            // Reads the first settings holder only; a missing holder, company or fund throws here.
            var tf = CompanySettingsHolder.CurrentHolder[0].Company.Tfoms.TF_KOD;
            
            if (tf == "50") // Корректировка справочников для Московских ТО
            {
                var commandsNsi = commands["Справочники"];
                var commandsNormative = commandsNsi["Нормативные справочники"]; // Подгруппа, куда помещаем F011.
                var commandsRegional = commandsNsi["Региональные справочники"]["НСИ"]; // Подгруппа, куда помещаем F004.
                var f004 = commandsNormative["Территориальный реестр врачей-экспертов качества медицинской помощи"]; // Команда, переносимая в региональные НСИ.
                var f011 = commandsRegional["F004-Единый реестр экспертов качества медицинской помощи"]; // Команда, переносимая в нормативные НСИ.

                // Выполняем замену: F011 в подгруппу нормативных НСИ, F004 - в подгруппу региональных НСИ.
                if (f004 != null && f011 != null)
                {
                    // This runs only when both commands were found, so the menu is never left
                    // half-swapped. Each command is removed by ID before it is added to the other
                    // group, so it ends up in exactly one group.
                    commandsNormative.Remove(f004.ID());
                    commandsRegional.Remove(f011.ID());
                    commandsNormative.Add(f011);
                    commandsRegional.Add(f004);
                }
            }
        }

        public static bool IsLoaded() => isLoaded;

        public void DefineCommands(ICommands collection, Business bo, String context, RequestType requestType) { }
    }
}
