/*
 * Adds a client menu command that uploads a ZIP file of dispensary-observation records and passes
 * it to the import process. InitializeModule adds the command and four list views. GetProcessKeys
 * reports the command's process name, and Prepare runs the upload when that process arrives: file
 * choice, import object setup, import run, then a success message, saving of returned text files,
 * or an error message. The string "ManualLoadDnFile" ties the command, the key and the case label
 * together, so changing one means changing all three.
 */
using WELTELIN.Client;
using GEst.Client.ClientModules;
using GEst.UI.Common;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    class DnListClientModule : ClientModuleBase
    {
        /// <summary>
        /// The answer comes from the module processor, checked for a module registered as "IES"
        /// plus this class's name.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                return ClientModulesProcessor.IsModuleLoaded(new ProcessKey("IES", "DnListClientModule"));
            }
        }

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {

            commands["Модуль реэкспертизы/Сервис/Загрузка"].Add(new CustomCommand("Загрузить файл сведений о диспансерном наблюдении", "ManualLoadDnFile"));

            var cancerCaption = commands["Диспансерное наблюдение"];

            // The second argument of each list command names the entity whose list opens: the
            // loaded files, the observation records, the insured-person records and the
            // observation facts.
            cancerCaption.Add(new OpenListCommand("Загруженные файлы", "IES.DN_LIST_FILE"));

            cancerCaption.Add(new OpenListCommand("Сведения о ДН", "IES.DN_LIST"));

            cancerCaption.Add(new OpenListCommand("Записи о застрахованном", "IES.DN_LIST_PERS"));

            cancerCaption.Add(new OpenListCommand("Записи о фактах диспансерного наблюдения", "IES.DN_LIST_PERS_DN_FACT"));
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            var commandsList = base.GetProcessKeys();

            // The base list comes first; the upload key is appended to it.
            commandsList.Add(new ProcessKey("ManualLoadDnFile"));

            return commandsList;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        process.GetParameter("Context");
                        var bo = (BaseObject)process.Object;
                        // This case changes nothing but this flag, so the process stays off the
                        // server.
                        process.SendOnServer = false;
                        break;
                    }
                case "ManualLoadDnFile":
                    {
                        var open_Dialog = new OpenFileDialog();
                        open_Dialog.Multiselect = false;
                        open_Dialog.Filter = "ZIP файл (*.zip)|*.zip";

                        if (open_Dialog.ShowDialog() == DialogResult.OK)
                        {
                            var bytes = File.ReadAllBytes(open_Dialog.FileName);

                            // A zero-length file, like a cancelled file dialog, ends the case with
                            // no message.
                            if (bytes.Length > 0)
                            {
                                var impProcessObject = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
                                impProcessObject.LoadFrom.Value = (int)ImportDataProcess.LoadFrom.FileSystem;
                                impProcessObject.LoadType.Value = 0;
                                // The import settings are looked up by the process name "DnList".
                                // If no record matches, FirstOrDefault leaves ImportRecord null.
                                impProcessObject.ImportRecord = (IMPORT_RECORD)new GEst.Expression.Query("IES.IMPORT_RECORD") { Condition = new GEst.Expression.Criterion(IMPORT_RECORD.siaProcessName, new GEst.Expression.ConstOperand("DnList"), GEst.Expression.CriterionOperator.Equal) }.Run().FirstOrDefault();
                                impProcessObject.LoadFile(bytes);
                                // Only the bare file name is stored, without its directory.
                                impProcessObject.Filename.Value = Path.GetFileName(open_Dialog.FileName);
                                var queueResult = ImportDataProcess.Run(impProcessObject);
                                // A non-null object counts as success. Without one, returned files
                                // are saved if the user picks a folder. Otherwise an error message
                                // is shown.
                                if (queueResult.obj != null)
                                {
                                    MessageBox.Show("Успешно загружен", "Загрузка сведений о диспансерном наблюдении");
                                }
                                else if (queueResult.Files.Count > 0)
                                {
                                    var folder_Dialog = new FolderBrowserDialog();
                                    folder_Dialog.ShowNewFolderButton = true;
                                    // The folder picker opens in the directory the ZIP was read
                                    // from.
                                    folder_Dialog.SelectedPath = Path.GetDirectoryName(open_Dialog.FileName);
                                    if (folder_Dialog.ShowDialog() == DialogResult.OK)
                                    {
                                        var filePath = folder_Dialog.SelectedPath;
                                        foreach (var fileName in queueResult.Files.Keys)
                                        {
                                            // Each entry's key becomes the file name in the chosen
                                            // folder, and its content is written as text in code
                                            // page 1251, overwriting a same-named file.
                                            File.WriteAllText(Path.Combine(filePath, fileName), (string)queueResult.Files[fileName].File, Encoding.GetEncoding(1251));
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Не загружен, обратитесь к разработчикам", "Ошибка загрузки сведений о диспансерном наблюдении");
                                }
                            }
                        }
                        // Every path through this case reaches this line, so the process is never
                        // flagged for the server.
                        process.SendOnServer = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// The body is empty, so no commands are defined for any object or context.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
        }
    }
}
