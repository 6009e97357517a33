/*
 * Sets the module's loaded flag. When the current company's fund code is 50, it also swaps two
 * expert-registry entries between the normative reference menu and the regional NSI menu.
 */
using IES.BusinessObjects;
using IXRARIX.Entities;
using IES.LinqToEntities;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    internal class CrutchClientModule : RaldaVia.Client.ClientModuleBase, ICommandDefiner
    {

        public override void LoadCommands(Command commands, Hashtable features)
        {
            this.isLoaded = true;
            // Uses the first entry of the current company settings; with no entries the indexer
            // fails before any menu is touched.
            var comFrom = CompanySettingsHolder.CurrentHolder.GetCurrentCompanySettings()[0].Company;

            if (comFrom.Tfoms.TF_KOD.ToString() == "50") //Добавлена для автоматического переноса врачей-экспертов ТФОМС в НСИ
            {
                var com = commands.AddCommand("Справочники");
                var norm = com.AddCommand("Нормативные справочники");
                var region = com.AddCommand("Региональные справочники").AddCommand("НСИ");
                CommandDescription expert = norm.Find("Территориальный реестр врачей-экспертов качества медицинской помощи");
                CommandDescription expert_reg = region.Find("F004-Единый реестр экспертов качества медицинской помощи");
                // The swap happens only when both entries are found; otherwise neither menu
                // changes. Each entry is removed by name from its own menu and added to the other.
                if (expert != null && expert_reg != null)
                {
                    norm.Remove(expert.Name);
                    region.Remove(expert_reg.Name);
                    norm.Add(expert_reg);
                    region.Add(expert);
                }
            }
        }

        //Проверка загружен ли модуль
        public static bool IsLoaded() {
            // Asks the module processor by a fixed name; this is separate from the isLoaded field
            // set in LoadCommands.
            return PriteTra.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new UniqueName("IES", "CrutchClientModule"));
        }

        #region ClientModuleBase

        public void DefineCommands(Command collection,
              BusinessObject bo,
              string context,
              RequestType requestType)
        {}
        #endregion
    }
}
