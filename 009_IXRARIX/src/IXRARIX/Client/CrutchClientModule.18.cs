using System.Collections;
using RaldaVia.Client;
using RaldaVia.Common;


namespace IXRARIX.Client
{
    /// <summary>
    /// Хвост ИЭС
    /// </summary>
    class CrutchClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        static bool isLoaded;

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // isLoaded is set before the organization check, so IsLoaded() returns true for every
            // organization, not only for code "50".
            isLoaded = true;

            // Если организация с кодом 50, поменять справочники экспертов местами
            if (IXRARIX.Entities.LocalConfiguration.CurrentUser.Branch.Company.Tfoms.TF_KOD.Value == "50")
            {
                RaldaVia.Commands.Commands mCommandUsl = commands["Справочники"];
                RaldaVia.Commands.Commands mCommandUslNorma = mCommandUsl["Нормативные справочники"];
                // Only the "НСИ" submenu under "Региональные справочники" takes part in the swap;
                // any other regional submenu is left as it is.
                RaldaVia.Commands.Commands mCommandUslReg = mCommandUsl["Региональные справочники"]["НСИ"];

                RaldaVia.Commands.Command medVrachem = mCommandUslNorma.FindCommand("Территориальный реестр врачей-экспертов качества медицинской помощи");
                RaldaVia.Commands.Command medReg = mCommandUslReg.FindCommand("F004-Единый реестр экспертов качества медицинской помощи");

                // The swap runs only when both entries are found. If either is missing, neither
                // menu changes, so a single entry is never removed without its partner.
                if (medVrachem != null && medReg != null)
                {
                    // Each entry is taken out of its own menu before being added to the other one,
                    // so an entry never ends up in both menus at the same time.
                    mCommandUslNorma.RemoveByName(medVrachem.Text);
                    mCommandUslReg.RemoveByName(medReg.Text);
                    mCommandUslNorma.Add(medReg);
                    mCommandUslReg.Add(medVrachem);
                }
            }
        }
        public static bool IsLoaded()
        {
            return isLoaded;
        }

        /// <summary>
        /// Отбирает по заданному контексту отображение меню для определенных 
        /// зарегистрированных МО.
        /// </summary>
        /// <param name="collection">Колекция команд</param>
        /// <param name="bo">Текущий бизнес объект (dataSet)</param>
        /// <param name="context">Текущий контекст (например, формы плана профилактики)</param>
        /// <param name="requestType"> Типы разреваемых к созданию форм</param>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
        }
    }
}
