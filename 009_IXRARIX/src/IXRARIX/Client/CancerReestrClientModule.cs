/*
 * Adds a menu entry that loads a ZIP file of oncology patient data, and a group with two grid
 * browsers over the IES.ROD_FILE and IES.ROD_ITEM entities. LoadCommands builds the menu, and
 * ProcessRequestsList registers the ManualLoadCancerFile request name that the menu entry sends.
 * ProcessInternalFormsMessage handles that request by opening a file picker. Both cases it handles
 * set SendOnServer to false, so neither is passed on to the server.
 */
using IES.BusinessObjects;
using IES.LinqToEntities;
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    // Класс описывает модуль загрузки и отображения сведений о онкобольных.
    internal class CancerReestrClientModule : RaldaVia.Client.ClientModuleBase, ICommandDefiner
    {
        #region статические методы

        /// <summary>
        /// Метод позволяет определить загружен ли данный модуль.
        /// </summary>
        public static bool IsLoaded
        {
            // The lookup uses a fixed name string, so renaming the class does not change which
            // module is checked.
            get { return PriteTra.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new UniqueName("IES", "CancerReestrClientModule")); }
        }
        #endregion

        #region методы

        #region override методы

        // Описывается способ вставки команд, которые необходимо отображать в меню.
        public override void LoadCommands(Command commands, Hashtable features)
        {
            // The second argument is the request name. It has to match the name registered in
            // ProcessRequestsList and the case label in ProcessInternalFormsMessage for the entry
            // to reach its handler.
            commands.GetCommand("Модуль реэкспертизы/Сервис/Загрузка").Add(new CommandDescription("Загрузить файл со сведениями о онкобольных", "ManualLoadCancerFile"));

            Command oncoblikomGrup = commands.AddCommand("Онкобольные");
            // Both browsers share the module's Context and allow row selection; they differ only
            // in title and entity.
            DataGridBrowserData cancerInfo = new DataGridBrowserData();
            cancerInfo.Title = "Загруженные файлы";
            cancerInfo.EntityName = "IES.ROD_FILE";
            cancerInfo.Context = Context;
            cancerInfo.ItemsSelectable = true;

            oncoblikomGrup.Add(new CommandDescription(cancerInfo));

            DataGridBrowserData cancerItem = new DataGridBrowserData();
            cancerItem.Title = "Записи";
            cancerItem.EntityName = "IES.ROD_ITEM";
            cancerItem.Context = Context;
            cancerItem.ItemsSelectable = true;

            oncoblikomGrup.Add(new CommandDescription(cancerItem));
        }

        // Описывается способ оработки поступающих запросов (к которым относятся как запросы от клиента, так и реакция на происхдящие события)
        public override List<ProcessRequest> ProcessRequestsList()
        {
            var processes = base.ProcessRequestsList();
            // Appended to the base class list so the inherited requests stay registered.
            processes.Add(new ProcessRequest("ManualLoadCancerFile", null));
            return processes;
        }

        // Метод позволяет обработывать входящие запросы
        public override void ProcessInternalFormsMessage(Process process, ProcessOutput processOutput)
        {

            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":

                    process.GetParameter("Context");

                    var bo = (BusinessObject)process.Object;
                    process.SendOnServer = false;

                    break;

                case "ManualLoadCancerFile":
                    // Opens a dialog limited to .zip files under the given title; the numeric and
                    // boolean arguments are passed as they stand.
                    Utils.LoadSelectedFile(@"ZIP файл (*.zip)|*.zip", 0, 16, false, false, null, "Загрузка сведений о онкобольных");


                    process.SendOnServer = false;
                    break;
            }
        }

        public void DefineCommands(Command collection, BusinessObject bo, string context, RequestType requestType)
        {
        }


        #endregion
        #endregion
    }
}
