/*
 * Adds a client menu command that uploads a ZIP file of cancer-patient records and passes it to
 * the import process. InitializeModule adds that command and two list views. GetProcessKeys
 * reports the command's process name, and Prepare handles the process when it runs: it asks for a
 * file, fills an import object, runs the import, then reports the outcome or saves any returned
 * text files to a chosen folder. The name "ManualLoadCancerFile" appears in the command, the key
 * list and the case label, so all three must match.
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
    class CancerReestrClientModule : ClientModuleBase
    {
        /// <summary>
        /// Asks the module processor whether a module is loaded under the "IES" group with this
        /// class's name.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                return ClientModulesProcessor.IsModuleLoaded(new ProcessKey("IES", "CancerReestrClientModule"));
            }
        }

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {

            commands["Модуль реэкспертизы/Сервис/Загрузка"].Add(new CustomCommand("Загрузить файл со сведениями о онкобольных", "ManualLoadCancerFile"));

            var cancerCaption = commands["Онкобольные"];

            cancerCaption.Add(new OpenListCommand("Загруженные файлы", "IES.ROD_FILE"));

            cancerCaption.Add(new OpenListCommand("Записи", "IES.ROD_ITEM"));
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            var commandsList = base.GetProcessKeys();

            // This adds the upload command's process name to the keys the base class already
            // reports for the module.
            commandsList.Add(new ProcessKey("ManualLoadCancerFile"));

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
                        // The form-open case sets only this flag, so the process is not sent to
                        // the server.
                        process.SendOnServer = false;
                        break;
                    }
                case "ManualLoadCancerFile":
                    {
                        var open_Dialog = new OpenFileDialog();
                        open_Dialog.Multiselect = false;
                        open_Dialog.Filter = "ZIP файл (*.zip)|*.zip";

                        if (open_Dialog.ShowDialog() == DialogResult.OK)
                        {
                            var bytes = File.ReadAllBytes(open_Dialog.FileName);

                            // An empty file is skipped with no message, as is a cancelled dialog.
                            if (bytes.Length > 0)
                            {
                                var impProcessObject = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
                                impProcessObject.LoadFrom.Value = (int)ImportDataProcess.LoadFrom.FileSystem;
                                impProcessObject.LoadType.Value = 0;
                                // Picks the import settings record whose process name equals
                                // "RodImport". FirstOrDefault gives null when no such record
                                // exists.
                                impProcessObject.ImportRecord = (IMPORT_RECORD)new GEst.Expression.Query("IES.IMPORT_RECORD") { Condition = new GEst.Expression.Criterion(IMPORT_RECORD.siaProcessName, new GEst.Expression.ConstOperand("RodImport"), GEst.Expression.CriterionOperator.Equal) }.Run().FirstOrDefault();
                                impProcessObject.LoadFile(bytes);
                                impProcessObject.Filename.Value = Path.GetFileName(open_Dialog.FileName);
                                var queueResult = ImportDataProcess.Run(impProcessObject);
                                // There are three outcomes. A returned object means success.
                                // Without one, any returned files are offered for saving. With
                                // neither, an error message is shown.
                                if (queueResult.obj != null)
                                {
                                    MessageBox.Show("Успешно загружен", "Загрузка сведений о онкобольных");
                                }
                                else if (queueResult.Files.Count > 0)
                                {
                                    var folder_Dialog = new FolderBrowserDialog();
                                    folder_Dialog.ShowNewFolderButton = true;
                                    folder_Dialog.SelectedPath = Path.GetDirectoryName(open_Dialog.FileName);
                                    if (folder_Dialog.ShowDialog() == DialogResult.OK)
                                    {
                                        var filePath = folder_Dialog.SelectedPath;
                                        foreach (var fileName in queueResult.Files.Keys)
                                        {
                                            // Each returned file is written under its key as the
                                            // file name, in code page 1251. File.WriteAllText
                                            // replaces any file of that name already in the
                                            // folder.
                                            File.WriteAllText(Path.Combine(filePath, fileName), (string)queueResult.Files[fileName].File, Encoding.GetEncoding(1251));
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Не загружен, обратитесь к разработчикам", "Ошибка загрузки сведений о онкобольных");
                                }
                            }
                        }
                        // This line runs on every path through this case, including a cancelled
                        // dialog, so this process is always flagged not to be sent to the server.
                        process.SendOnServer = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// The body is empty, so this adds no commands for any object, context or request type.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
        }
    }
}
