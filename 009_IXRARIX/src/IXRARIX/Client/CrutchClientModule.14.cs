/*
 * When the first company settings entry has TFOMS code 50, swaps two expert-registry plugins
 * between the normative and the regional NSI reference menus; otherwise the menus stay as built.
 * IsLoaded reports whether RegisterCommands has run.
 */
using RaldaVia.Client;
using GDocBindings.Common;
using GEst.Service.Processing;
using GEst.UI.Editors;
using GEst.Service.Features;
using IXRARIX.Entities.Client;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    class CrutchClientModule : ClientModuleBase, IClientModule
    {
        public override void RegisterCommands(CommandsCollection commands, //перечень команд меню и панели интструментов 
            System.Collections.Hashtable features)
        {
            // Set before the code check, so IsLoaded returns true even when no swap is made.
            isLoaded = true;
            if (CompanySettingsHolder.CurrentHolder.GetCompanySettings()[0].Company.Tfoms.TF_KOD == "50")
            {
                var sprCommand = commands.AddCommand(@"Справочники");
                var normCmd = sprCommand.AddCommand(@"Нормативные справочники");
                var regCmd = sprCommand.AddCommand(@"Региональные справочники").AddCommand(@"НСИ");
                var рlugin1 = normCmd.AddPlugin(@"Территориальный реестр врачей-экспертов качества медицинской помощи");
                var рlugin2 = regCmd.AddPlugin(@"F004-Единый реестр экспертов качества медицинской помощи");
                // The swap runs only when both plugins are found; if either is null, neither menu
                // changes.
                if (рlugin1 != null && рlugin2 != null)
                {
                    // Each plugin is removed by name from its own group before it is added to the
                    // other, so it appears in one place only.
                    normCmd.Remove(рlugin1.GetName());
                    regCmd.Remove(рlugin2.GetName());
                    normCmd.Add(рlugin2);
                    regCmd.Add(рlugin1);
                }
            }
        }

        public static bool IsLoaded()
        {
            return isLoaded;
        }

        public void ParollerModify(CommandsCollection collection, BO bo, string context, RequestType requestType)
        {
        }
    }
}
