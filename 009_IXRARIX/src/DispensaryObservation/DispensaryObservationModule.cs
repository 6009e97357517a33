/*
 * Registers a client module for loading dispensary observation data: one menu command opens a file
 * picker, and four menu entries list business object classes for the loaded files, the lists, the
 * per-person records and the observation-fact records. The load command string ties together the
 * menu command built in InitializeModule, the binding returned by GetCommandDescriptors and the
 * comparison in RunCommand. RunCommand runs the chosen file through an import process created by
 * the object factory, then branches on the ImportResult: a success message, exported exception
 * files, or a failure message. Output parameters are triggered after open-form requests and after
 * each load attempt, but not for other commands.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Client.UI.Common;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Entities.Services;
using RaldaVia.DataProcessing;

namespace DispensaryObservation
{
    internal class DispensaryObservationModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Reports whether licensing enables the module key given here; no member of this class
        /// consults it, so callers decide whether the module is set up.
        /// </summary>
        public static bool IsDispensaryModuleAvailable()
        {
            return ModuleLicensing.IsModuleEnabled(new ModuleKey("IES", "DnListClientModule"));
        }

        public override void InitializeModule(MenuNode menuStructure, Hashtable moduleSettings)
        {
            // Uses the same load folder path as the cancer registry module, so both load commands
            // end up in one folder.
            menuStructure.GetMenuFolder("Модуль реэкспертизы/Сервис/Загрузка").Add(new MenuCommand("Загрузить файл сведений о диспансерном наблюдении", "ManualLoadDnFile"));

            // A separate folder groups the four browse entries below, which are added in this
            // order.
            MenuNode serviceIMenuStructure = menuStructure.CreateMenuFolder("Диспансерное наблюдение");

            // All four entries share the IdentColumnName and ShowArchive values and differ only in
            // name and class, so a new entry can follow the same assignments and the Add call.
            MenuEntry roDFile = new MenuEntry();
            roDFile.Name = "Загруженные файлы";
            ((ICodedObject)roDFile).ClassName = "IES.DN_LIST_FILE";
            ((ICodedObject)roDFile).IdentColumnName = "operator";
            roDFile.ShowArchive = true;
            serviceIMenuStructure.Add((IMenuEntry)MenuHelper.ToMenuEntry(MenuHelper.CreateMenuItem(roDFile)));

            MenuEntry dnList = new MenuEntry();
            dnList.Name = "Сведения о ДН";
            ((ICodedObject)dnList).ClassName = "IES.DN_LIST";
            ((ICodedObject)dnList).IdentColumnName = "operator";
            dnList.ShowArchive = true;
            serviceIMenuStructure.Add((IMenuEntry)MenuHelper.ToMenuEntry(MenuHelper.CreateMenuItem(dnList)));

            MenuEntry dnListPers = new MenuEntry();
            dnListPers.Name = "Записи о застрахованном";
            ((ICodedObject)dnListPers).ClassName = "IES.DN_LIST_PERS";
            ((ICodedObject)dnListPers).IdentColumnName = "operator";
            dnListPers.ShowArchive = true;
            serviceIMenuStructure.Add((IMenuEntry)MenuHelper.ToMenuEntry(MenuHelper.CreateMenuItem(dnListPers)));

            MenuEntry dnListPersDnFact = new MenuEntry();
            dnListPersDnFact.Name = "Записи о фактах диспансерного наблюдения";
            ((ICodedObject)dnListPersDnFact).ClassName = "IES.DN_LIST_PERS_DN_FACT";
            ((ICodedObject)dnListPersDnFact).IdentColumnName = "operator";
            dnListPersDnFact.ShowArchive = true;
            serviceIMenuStructure.Add((IMenuEntry)MenuHelper.ToMenuEntry(MenuHelper.CreateMenuItem(dnListPersDnFact)));

        }        

        public override List<CommandBinding> GetCommandDescriptors()
        {
            List<CommandBinding> l = base.GetCommandDescriptors();

            // Appends to the list from the base class rather than replacing it, so base commands
            // stay registered.
            l.Add(new CommandBinding("ManualLoadDnFile", (string)null));            

            return l;
        }

        public override void RunCommand(Process process, ProcessOutput processOutput)
        {
            string cmd = process.Command;

            // Open-form requests are answered without entering the file import path.
            if (cmd == "COMMAND_OPEN_FORM")
            {
                process.GetProcessInputParameter("Context");
                BusinessObject contextObject = (BusinessObject)ProcessActivator.GetActivator(process);

                ProcessActivator.TriggerOutputParameters(process, false);
                return;
            }
            // Any command other than the load command exits here with no output trigger.
            if (cmd != "ManualLoadDnFile")
                return;

            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = false;
            fd.Filter = "";
            // Cancelling the picker skips straight to the output trigger at the end.
            if (fd.ShowDialog() == DialogResult.OK)
            {
                byte[] file = File.ReadAllBytes(fd.FileName);
                // An empty file is ignored without any message.
                if (file.Length > 0)
                {
                    ImportProcess iprocess = (ImportProcess)Factory.CreateObject("IES.PROCESS_IMPORT_OBJECT", true);

                    iprocess.Form.Id = 0;
                    iprocess.ReportSetting.Id = 0;
                    // This setting id differs from the cancer registry module's, and it is the
                    // only thing that sets the two otherwise parallel import flows apart.
                    iprocess.ImportSetting.Id = 15;

                    ProcessHelper.ImportFile(iprocess, file, false);

                    iprocess.InputFile.FileName = Path.GetFileName(fd.FileName);
                    // The result is read after the input file name has been assigned to the
                    // process.
                    ImportResult pr = ResultHelper.GetResult(iprocess, null);
                    // There are three outcomes: an object id means success; otherwise exception
                    // entries are saved; if there are none, the failure message is shown.
                    if (pr.CreatedObjectId != null)
                    {
                        MessageBoxHelper.ShowInfo("Успешно загружен", "Загрузка сведений о диспансерном наблюдении");
                    }
                    else if (pr.Exceptions.Count > 0)
                    {
                        FolderBrowserDialog fbd = new FolderBrowserDialog();
                        fbd.ShowNewFolderButton = true;
                        // The folder dialog starts in the source file's directory, and
                        // ShowNewFolderButton lets the operator create a new target folder.
                        fbd.SelectedPath = Path.GetDirectoryName(fd.FileName);
                        if (fbd.ShowDialog() == DialogResult.OK)
                        {
                            string folder = fbd.SelectedPath;
                            foreach (string s in pr.Exceptions.Keys)
                            {
                                // Keys are used directly as file names inside the folder, each
                                // Content written with code page 1251, replacing any file of the
                                // same name.
                                File.WriteAllText(Path.Combine(folder, s), pr.Exceptions[s].Content, Encoding.GetEncoding(1251));
                            }
                        }
                    }
                    else
                        MessageBoxHelper.ShowInfo("Не загружен, обратитесь к разработчикам", "Ошибка загрузки сведений о диспансерном наблюдении");
                }
            }
            // Runs whether the picker was cancelled, the file was empty or the import ran, so this
            // path ends with the output trigger.
            ProcessActivator.TriggerOutputParameters(process, false);
        }

        public void HandleFormEvent(MenuNode menuStructure, BusinessObject form, string actionName, ActionContext context)
        {

        }        
    }
}
