/*
 * Sets up the insured-patient monitor module. InitializeModule adds an update command to the menu
 * under the "Модуль Администратора/Сервис" path, but only when the parameters carry
 * IsPatientMonitorUpdate. It then adds a placement and a menu entry coded IES.PATIENT on every
 * call. GetCommandLinks binds COMMAND_OPEN_FORM to two codes and registers PatientMonitorUpdate
 * without a target. RefreshOnChange refreshes Expertise2 and Monitor only for two specific entity
 * types.
 */
namespace App.PatientMonitor
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using AppServices;
    using f0a66e2764714bc89c53e37e4f929b14;
    using a33c7901f2654939bb6f070d1f1ffc1a;
    using f5cb5d85b07845da8c68fd7c0d6b439b;
    using __nb07967bec68fb5a12ba24090;
    using __nb96969e5d4fe79465884a1a3;
    using RaldaVia.Client;
    using ef97db7496754e2595948316d45cf378;
    using OperationModels;

    /// <summary>
    /// Представляет собой модуль для обновления монитора застрахованных.
    /// </summary>
    internal partial class PatientMonitorModule : ClientModuleBase, IClientModule2
    {
        
        public override void InitializeModule(
            MenuNode commandPlacements,
            Hashtable parameters)
        {
            // The flag depends only on the lookup being non-null, not on its value.
            dfy = adt.mse(parameters, "IsPatientMonitorUpdate") != null;

            if (dfy)
            {
                afe.af70e9df586c4a3c92b380ef86277437(ads.ab75362eee95498097fa127bb6d56572(commandPlacements, "Модуль Администратора/Сервис"), new MenuCommand(
                    "Обновить монитор застрахованных",
                    "PatientMonitorUpdate"));
            }

            // This placement is added whether or not the update flag is set.
            agd.dfea93aaa6db44b98c9e74041c4967d9().Add(new PriteTra.Client.ClientModules.CommandPlacement("Мониторинг застрахованных", "SetTreeLinks", string.Empty));

            __n2036d0977d778775d0cd8b66.MenuEntry menuEntry = new __n2036d0977d778775d0cd8b66.MenuEntry();
            menuEntry.__nca6b80311093ccb171139b8d = "Мониторинг застрахованных";
            ((__nac148ac903c8a85929bec2e1.ICodedObject)menuEntry).__n0ca277e09655b61d1a6a7447 = "IES.PATIENT";
            ((__nac148ac903c8a85929bec2e1.ICodedObject)menuEntry).__n750c0b0a57640867e2efbe3d = "operator";
            ((Collection<IMenuEntry>)commandPlacements).Add((IMenuEntry)afg.ec5d4c45d3094ae0ba710b8d549cb4c1(aff.eb8ffe14550a4a62872dead53af21c04(menuEntry)));
        }

        public override List<CommandBinding> GetCommandLinks()
        {
            List<CommandBinding> list = OperationRegistry.msi(this);

            list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.PATIENT"));
            list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.PATIENT_SLUCH"));
            // The name matches the command string of the menu item added in InitializeModule. It
            // is registered even when that item was not added.
            list.Add(new CommandBinding("PatientMonitorUpdate", (string)null)); // инициализация команды монитора застрахованных

            return list;
        }

        public void RefreshOnChange(MenuNode placementCollection, BusinessObject entityObject, string formPath, ActionContext state)
        {
            // A null entityObject fails both type checks, so nothing is refreshed.
            if (entityObject is bcbb35b323bf47fb947df315fa986f0a.__n43c74de67e81c7d990a812be
            || entityObject is c37992a7f5f844ed89343560ca8e1b5a.a958492c596a42c893854f7376d8a1e2)
            {
                aeu.e017c2f739d947358f6f71f9c2d3dfe0(placementCollection, BusinessObject.Expertise2);
                aeu.e017c2f739d947358f6f71f9c2d3dfe0(placementCollection, BusinessObject.Monitor);
            }
        }
    }
}
