/*
 * Adds a client module that lets an operator pick one file, run it through a configured import and
 * see the outcome, and that adds menu entries for browsing the imported files and their records.
 * The command string links three places: the menu command built in InitializeModule, the binding
 * returned by GetCommandDescriptors and the comparison in RunCommand, so the literals must stay
 * equal. RunCommand reads the file, builds an import process object, runs the import and then
 * inspects the result. A created object id means success; otherwise any exception entries are
 * written out as text files to a folder the operator chooses.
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

namespace CancerRegistry
{
    internal class CancerRegistryModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Returns whether licensing enables the module, looked up by a two-part ModuleKey; nothing
        /// in this class calls it, so callers decide whether the module is loaded.
        /// </summary>
        public static bool IsCancerRegistryModuleAvailable()
        {
            return ModuleLicensing.IsModuleEnabled(new ModuleKey("IES", "CancerReestrClientModule"));
        }

        public override void InitializeModule(MenuNode menuStructure, Hashtable moduleSettings)
        {
            // The second argument is the command id that GetCommandDescriptors registers and
            // RunCommand compares against.
            menuStructure.GetMenuFolder("Модуль реэкспертизы/Сервис/Загрузка").Add(new MenuCommand("Загрузить файл со сведениями о онкобольных", "ManualLoadCancerFile"));

            MenuNode serviceIMenuStructure = menuStructure.CreateMenuFolder("Онкобольные");

            // Menu entry for the class holding loaded files; the record entry below repeats the
            // same settings for the item class.
            MenuEntry roDFile = new MenuEntry();
            roDFile.Name = "Загруженные файлы";
            ((ICodedObject)roDFile).ClassName = "IES.ROD_FILE";
            ((ICodedObject)roDFile).IdentColumnName = "operator";
            roDFile.ShowArchive = true;
            serviceIMenuStructure.Add((IMenuEntry)MenuHelper.ToMenuEntry(MenuHelper.CreateMenuItem(roDFile)));

            MenuEntry srvApplParams = new MenuEntry();
            srvApplParams.Name = "Записи";
            ((ICodedObject)srvApplParams).ClassName = "IES.ROD_ITEM";
            ((ICodedObject)srvApplParams).IdentColumnName = "operator";
            srvApplParams.ShowArchive = true;
            serviceIMenuStructure.Add((IMenuEntry)MenuHelper.ToMenuEntry(MenuHelper.CreateMenuItem(srvApplParams)));
        }        

        public override List<CommandBinding> GetCommandDescriptors()
        {
            List<CommandBinding> l = base.GetCommandDescriptors();

            // Appended to the base list so base commands stay registered; the name must equal the
            // one used in InitializeModule and RunCommand.
            l.Add(new CommandBinding("ManualLoadCancerFile", (string)null));            

            return l;
        }

        public override void RunCommand(Process process, ProcessOutput processOutput)
        {
            string cmd = process.Command;

            // Open-form requests are answered at once: the activator is read and output is
            // triggered, with no import.
            if (cmd == "COMMAND_OPEN_FORM")
            {
                process.GetProcessInputParameter("Context");
                BusinessObject contextObject = (BusinessObject)ProcessActivator.GetActivator(process);

                ProcessActivator.TriggerOutputParameters(process, false);
                return;
            }
            // Any other command returns without triggering output parameters, unlike both handled
            // paths.
            if (cmd != "ManualLoadCancerFile")
                return;

            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = false;
            fd.Filter = "";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // The whole file is read into memory; a zero-length file skips the import and
                // shows no message, yet output is still triggered below.
                byte[] file = File.ReadAllBytes(fd.FileName);
                if (file.Length > 0)
                {
                    ImportProcess iprocess = (ImportProcess)Factory.CreateObject("IES.PROCESS_IMPORT_OBJECT", true);

                    iprocess.Form.Id = 0;
                    iprocess.ReportSetting.Id = 0;
                    // This id selects the import setting the file is processed with; the form and
                    // report setting ids are set to zero.
                    iprocess.ImportSetting.Id = 16;

                    ProcessHelper.ImportFile(iprocess, file, false);

                    // The file name is set on the input only after ImportFile has run, just before
                    // the result is read.
                    iprocess.InputFile.FileName = Path.GetFileName(fd.FileName);
                    ImportResult pr = ResultHelper.GetResult(iprocess, null);
                    // A created object id is the only success signal; when it is null, exception
                    // entries are checked next, and with none the generic failure message is
                    // shown.
                    if (pr.CreatedObjectId != null)
                    {
                        MessageBoxHelper.ShowInfo("Успешно загружен", "Загрузка сведений о онкобольных");
                    }
                    else if (pr.Exceptions.Count > 0)
                    {
                        FolderBrowserDialog fbd = new FolderBrowserDialog();
                        fbd.ShowNewFolderButton = true;
                        fbd.SelectedPath = Path.GetDirectoryName(fd.FileName);
                        if (fbd.ShowDialog() == DialogResult.OK)
                        {
                            string folder = fbd.SelectedPath;
                            // Each key of Exceptions becomes a file name in the chosen folder, and
                            // its Content is written in code page 1251, overwriting any file of
                            // that name; cancelling the folder dialog writes nothing and shows no
                            // message.
                            foreach (string s in pr.Exceptions.Keys)
                            {
                                File.WriteAllText(Path.Combine(folder, s), pr.Exceptions[s].Content, Encoding.GetEncoding(1251));
                            }
                        }
                    }
                    else
                        MessageBoxHelper.ShowInfo("Не загружен, обратитесь к разработчикам", "Ошибка загрузки сведений о онкобольных");
                }
            }
            // Reached after every load attempt, including a cancelled file picker.
            ProcessActivator.TriggerOutputParameters(process, false);
        }

        public void HandleFormEvent(MenuNode menuStructure, BusinessObject form, string actionName, ActionContext context)
        {

        }        
    }
}
