/*
 * Client module for importing PFR and ZAGS packages. InitializeModule adds an import menu,
 * GetProcessKeys registers which process names it handles for which data names, and Prepare runs
 * those processes on the client. Prepare uses file dialogs to load and export data, saves status
 * changes on ZAGS objects, and starts package processing. DefineCommands decides which of those
 * processes appear as commands for an object, based on the request type and the object's current
 * status. Every case Prepare handles sets SendOnServer to false, so none of these processes goes
 * on to the server.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using IXRARIX.Common;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;
using RaldaVia.Expressions;

namespace IXRARIX.Client {
    internal partial class ImportClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider {
        /// <summary>
        /// Each constant is a process name. The same value is registered in GetProcessKeys, matched
        /// in Prepare's switch and attached to commands in DefineCommands, so changing one constant
        /// changes the key in all three places at once.
        /// </summary>
        const string SendMessage = "SendMessage";
        const string LoadMessageAnswer = "LoadMessageAnswer";
        const string ProcessAndSend = "ProcessAndSend";
        const string SetInner = "SetInner";
        const string SetOuter = "SetOuter";
        const string SetMB = "SetMB";
        const string PackClose = "PackClose";
        const string PackOpen = "PackOpen";
        const string PackProcessing = "PackProcessing";
        /// <summary>
        /// Static, so it is shared by every instance of the module. It is set in InitializeModule
        /// and never cleared; IsLoaded reports it.
        /// </summary>
        static bool isLoaded;

        /// <summary>
        /// Adds an "Импорт" command group with two list commands, one opening the IES.PFR_PACK list
        /// and one opening the IES.ZAGS_PACK list.
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features) {
            isLoaded = true;
            RaldaVia.Commands.Commands cmd = commands.AddCommand("Импорт");
            OpenListCommand command_menuitem;
            command_menuitem = new OpenListCommand("Данные от ПФР", "IES.PFR_PACK");
            cmd.Add(command_menuitem);
            command_menuitem = new OpenListCommand("Данные от ЗАГС", "IES.ZAGS_PACK");
            cmd.Add(command_menuitem);
        }
        public static bool IsLoaded() {
            return isLoaded;
        }
        /// <summary>
        /// Extends the base keys with pairs of process name and data name. The status-change
        /// processes are keyed to IES.ZAGS_DEAD_INFO, and the pack-level ones to IES.PFR_PACK or
        /// IES.ZAGS_PACK.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys() {
            List<ProcessKey> methonds = base.GetProcessKeys();
            methonds.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PFR_PACK"));
            methonds.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.ZAGS_PACK"));
            methonds.Add(new ProcessKey(SendMessage, "IES.PFR_PACK"));
            methonds.Add(new ProcessKey(LoadMessageAnswer, "IES.PFR_PACK"));
            methonds.Add(new ProcessKey(ProcessAndSend, "IES.PFR_PACK"));
            methonds.Add(new ProcessKey(SetInner, "IES.ZAGS_DEAD_INFO"));
            methonds.Add(new ProcessKey(SetOuter, "IES.ZAGS_DEAD_INFO"));
            methonds.Add(new ProcessKey(SetMB, "IES.ZAGS_DEAD_INFO"));
            methonds.Add(new ProcessKey(PackClose, "IES.ZAGS_PACK"));
            methonds.Add(new ProcessKey(PackOpen, "IES.ZAGS_PACK"));
            methonds.Add(new ProcessKey(PackProcessing, "IES.ZAGS_PACK"));
            return methonds;
        }
        /// <summary>
        /// data stays null when the process object is not a BaseObject. In that case
        /// COMMAND_OPEN_FORM opens nothing, and the cast-based ZAGS cases fail on null.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput) {
            object context = process.GetParameter("Context");
            BaseObject data = null;
            if (process.Object is BaseObject) {
                data = (BaseObject)process.Object;
            }
            switch (process.Name) {
                case "COMMAND_OPEN_FORM":
                    {
                        // A form is created only for an existing ZAGS_PACK. New PFR or ZAGS
                        // packages are imported straight from the chosen files and no form is
                        // opened.
                        GEst.UI.Common.IForm form = null;
                        if (data != null) {
                            switch (data.DataName) {
                                case "IES.PFR_PACK":
                                    if (data.IsNew) {
                                        OpenFileDialog dialog = new OpenFileDialog();
                                        dialog.Multiselect = true;
                                        dialog.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
                                        if (dialog.ShowDialog() == DialogResult.OK && dialog.FileNames.Length > 0) {
                                            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(dialog.FileNames[0]);
                                            // The package name comes from the first selected
                                            // file's base name with its last character removed.
                                            // For example, "pack1.xml" gives "pack".
                                            fileNameWithoutExtension = fileNameWithoutExtension.Remove(fileNameWithoutExtension.Length - 1);
                                            List<string> content = new List<string>();
                                            // Every selected file is read as text, and all the
                                            // contents go to LoadPFR in one call together with the
                                            // single name taken from the first file.
                                            foreach (string file in dialog.FileNames) {
                                                content.Add(File.ReadAllText(file));
                                            }
                                            Processes.ImportOuterInfoProcess.LoadPFR(content.ToArray(), fileNameWithoutExtension);
                                        }
                                    }
                                    break;
                                case "IES.ZAGS_PACK":
                                    if (data.IsNew) {
                                        OpenFileDialog dialog = new OpenFileDialog();
                                        dialog.Filter = "DBF файл (sz*.DBF)|*.DBF|Все файлы (*.*)|*.*";
                                        if (dialog.ShowDialog() == DialogResult.OK) {
                                            // DBF files are read as raw bytes, and the file name
                                            // is passed with its extension, unlike the PFR path,
                                            // which strips both.
                                            Processes.ImportOuterInfoProcess.LoadZAGS(File.ReadAllBytes(dialog.FileName), Path.GetFileName(dialog.FileName));
                                        }
                                    } else {
                                        form = new ZagsPackForm();
                                    }
                                    break;
                            }
                        }
                        // The form receives the selected object and is added as a child
                        // COMMAND_OPEN_FORM process carrying the form.
                        if (form != null) {
                            form.Data = data;
                            process.Add(new Process("COMMAND_OPEN_FORM", form));
                        }
                        process.SendOnServer = false;
                    }
                    break;
                case SendMessage: {
                        // If data is not a PFR_PACK, nothing is exported, but SendOnServer is
                        // still cleared below.
                        if (data is PFR_PACK package) {
                            package.FetchAttributes.Add(new GEst.Expression.Path(PFR_PACK.siaMessageXML));
                            package.FetchAttributes.Add(new GEst.Expression.Path(PFR_PACK.siaMessageName));
                            package.Fetch(true);
                            // MessageXML and MessageName are added to the fetch list before Fetch,
                            // so both values are loaded here. An empty or null XML leads to the
                            // error box instead of a save dialog.
                            if (!string.IsNullOrEmpty(package.MessageXML.Value)) {
                                // The stored XML is parsed and rewritten with indentation as UTF-8
                                // without a byte order mark.
                                XmlDocument xmldoc = new XmlDocument();
                                xmldoc.LoadXml(package.MessageXML.Value);
                                MemoryStream messageStream = new MemoryStream();
                                using (XmlWriter writer = XmlWriter.Create(messageStream, new XmlWriterSettings() { Indent = true, Encoding = new UTF8Encoding(false) })) {
                                    // The writer is disposed before messageStream.ToArray is
                                    // called, so all output has been flushed into the stream by
                                    // the time it is saved.
                                    xmldoc.WriteTo(writer);
                                }
                                SaveFileDialog dialog = new SaveFileDialog();
                                dialog.DefaultExt = ".xml";
                                // The suggested file name is the package's MessageName plus
                                // ".xml".
                                dialog.FileName = package.MessageName.Value + ".xml";
                                dialog.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
                                if (dialog.ShowDialog() == DialogResult.OK) {
                                    File.WriteAllBytes(dialog.FileName, messageStream.ToArray());
                                }
                            } else {
                                MessageBox.Show("Ошибка при формировании сообщения, ", "Ошибка");
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                case LoadMessageAnswer: {
                        if (data is PFR_PACK package) {
                            OpenFileDialog dialog = new OpenFileDialog();
                            dialog.Multiselect = false;
                            dialog.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
                            if (dialog.ShowDialog() == DialogResult.OK) {
                                // The answer file's base name, without its extension, is passed to
                                // LoadPFRAdditional together with its text.
                                string name = Path.GetFileNameWithoutExtension(dialog.FileName);
                                // Text is read with Encoding.Default here, while the PFR import
                                // above relies on File.ReadAllText's default handling.
                                string content = File.ReadAllText(dialog.FileName, Encoding.Default);
                                Processes.ImportOuterInfoProcess.LoadPFRAdditional(package, content, name);
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                case ProcessAndSend: {
                        if (data is PFR_PACK package) {
                            // Builds the processing process for the package and runs it
                            // asynchronously with MainForm.Form. resFunc, which shows the success
                            // message, and Utils.excFunc are passed as callbacks.
                            Processes.ImportOuterInfoProcess.CreateProcessingPFR(package).RunAsync(
                                MainForm.Form,
                                resFunc,
                                Utils.excFunc,
                                null
                                );
                        }
                        process.SendOnServer = false;
                        break;
                    }
                case SetInner: {
                        // Direct cast, so any other object type throws here. Status _1 is the one
                        // DefineCommands labels "identified".
                        ZAGS_DEAD_INFO package = (ZAGS_DEAD_INFO)data;
                        package.Status.Value = ZAGS_DEAD_INFO._Status._1;
                        package.Save();
                        process.SendOnServer = false;
                        break;
                    }
                case SetOuter: {
                        // Sets status _2, the one DefineCommands labels "unidentified".
                        ZAGS_DEAD_INFO package = (ZAGS_DEAD_INFO)data;
                        package.Status.Value = ZAGS_DEAD_INFO._Status._2;
                        package.Save();
                        process.SendOnServer = false;
                        break;
                    }
                case SetMB: {
                        // Sets status _0, the one DefineCommands labels "under review".
                        // PackProcessing counts records with this status.
                        ZAGS_DEAD_INFO package = (ZAGS_DEAD_INFO)data;
                        package.Status.Value = ZAGS_DEAD_INFO._Status._0;
                        package.Save();
                        process.SendOnServer = false;
                        break;
                    }
                case PackOpen: {
                        // Status _0 marks an open pack. DefineCommands offers status moves on a
                        // pack's records only while it is in this state.
                        ZAGS_PACK package = (ZAGS_PACK)data;
                        package.Status.Value = ZAGS_PACK._Status._0;
                        package.Save();
                        process.SendOnServer = false;
                        break;
                    }
                case PackClose: {
                        // Status _1 marks a closed pack. In non-list menus, processing is offered
                        // only in this state.
                        ZAGS_PACK package = (ZAGS_PACK)data;
                        package.Status.Value = ZAGS_PACK._Status._1;
                        package.Save();
                        process.SendOnServer = false;
                        break;
                    }
                case PackProcessing: {
                        ZAGS_PACK package = (ZAGS_PACK)data;
                        // The query selects the ZAGS_DEAD_INFO records that belong to this pack
                        // and still have status _0, that is, records not yet reviewed.
                        GEst.Expression.Query vars = new GEst.Expression.Query("IES.ZAGS_DEAD_INFO");
                        GEst.Expression.Criteria filter = new GEst.Expression.Criteria();
                        filter.Add(new GEst.Expression.Criterion(ZAGS_DEAD_INFO.sipZagsPack, new GEst.Expression.BaseObjectOperand(package)));
                        filter.Add(new GEst.Expression.Criterion(ZAGS_DEAD_INFO.sichStatus, new GEst.Expression.ConstOperand(ZAGS_DEAD_INFO._Status._0)));
                        vars.Condition = filter;
                        // Because of the short-circuit, the warning is shown only when unreviewed
                        // records exist. Choosing Cancel skips ProcessingDeadInfoToERZ, and
                        // choosing OK sends the pack without those records.
                        if (vars.Run().Count == 0 ||
                            MessageBox.Show("В пакете имеются нерассмотренные люди, они не будут отправлены в ЕРЗ", "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK) {
                            Processes.ImportOuterInfoProcess.ProcessingDeadInfoToERZ(package);
                        }
                        process.SendOnServer = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// Ignores both arguments and only shows the confirmation that the packages were sent.
        /// </summary>
        private void resFunc(Process p, ProcessOutput po) {
            MessageBox.Show($"Пакеты в ЦС успешно отправлены", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// For ListContextMenu requests every command for the type is added regardless of state.
        /// Other request types get a subset that depends on the object's status.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType) {
            if (bo is PFR_PACK) {
                switch (requestType) {
                    case GEst.CommandsRequestType.ListContextMenu:
                        collection.AddToAll(ProcessCommand.CreateForObject("Запросить ненайденных В ПФР", SendMessage), null, null);
                        collection.AddToAll(ProcessCommand.CreateForObject("Загрузить дополнительный файл", LoadMessageAnswer), null, null);
                        collection.AddToAll(ProcessCommand.CreateForObject("Обработать результаты сообщений", ProcessAndSend), null, null);
                        break;
                    default:
                        // Once an additional file is attached, only processing is offered. Before
                        // that, only requesting and loading the answer are offered.
                        if (((PFR_PACK)bo).PfrAdditionalFile != null) {
                            collection.AddToAll(ProcessCommand.CreateForObject("Обработать результаты сообщений", ProcessAndSend), null, null);
                        } else {
                            collection.AddToAll(ProcessCommand.CreateForObject("Запросить ненайденных В ПФР", SendMessage), null, null);
                            collection.AddToAll(ProcessCommand.CreateForObject("Загрузить дополнительный файл", LoadMessageAnswer), null, null);
                        }
                        break;
                }
            } else if (bo is ZAGS_PACK) {
                switch (requestType) {
                    case GEst.CommandsRequestType.ListContextMenu:
                        collection.AddToAll(ProcessCommand.CreateForObject("Открыть", PackOpen), null, null);
                        collection.AddToAll(ProcessCommand.CreateForObject("Закрыть", PackClose), null, null);
                        collection.AddToAll(ProcessCommand.CreateForObject("Сформировать сообщения в ЕРЗ", PackProcessing), null, null);
                        break;
                    default:
                        // An open pack offers only Close. A pack in any other status offers Open
                        // and message generation.
                        if (((ZAGS_PACK)bo).Status.Value == ZAGS_PACK._Status._0) {
                            collection.AddToAll(ProcessCommand.CreateForObject("Закрыть", PackClose), null, null);
                        } else {
                            collection.AddToAll(ProcessCommand.CreateForObject("Открыть", PackOpen), null, null);
                            collection.AddToAll(ProcessCommand.CreateForObject("Сформировать сообщения в ЕРЗ", PackProcessing), null, null);
                        }
                        break;
                }
            } else if (bo is ZAGS_DEAD_INFO) {
                // Delete and Copy are removed for dead-info records in every request type, before
                // the status commands are added.
                collection.RemoveByName(BaseObject.DeleteObjectCommandName);
                collection.RemoveByName("Copy");
                switch (requestType) {
                    case GEst.CommandsRequestType.ListContextMenu:
                        collection.AddToAll(ProcessCommand.CreateForObject("Переместить в идентифицированные", SetInner), null, null);
                        collection.AddToAll(ProcessCommand.CreateForObject("Переместить в неидентифицированные", SetOuter), null, null);
                        collection.AddToAll(ProcessCommand.CreateForObject("Переместить в рассматриваемые", SetMB), null, null);
                        break;
                    default:
                        ZAGS_DEAD_INFO package = (ZAGS_DEAD_INFO)bo;
                        // Status moves are offered only while the parent pack is open. Each status
                        // offers moves to the other two, and an unrecognised status gets no
                        // commands.
                        if (package.ZagsPack.Status.Value == ZAGS_PACK._Status._0) {
                            switch (package.Status.Value) {
                                case ZAGS_DEAD_INFO._Status._0:
                                    collection.AddToAll(ProcessCommand.CreateForObject("Переместить в идентифицированные", SetInner), null, null);
                                    collection.AddToAll(ProcessCommand.CreateForObject("Переместить в неидентифицированные", SetOuter), null, null);
                                    break;
                                case ZAGS_DEAD_INFO._Status._1:
                                    collection.AddToAll(ProcessCommand.CreateForObject("Переместить в неидентифицированные", SetOuter), null, null);
                                    collection.AddToAll(ProcessCommand.CreateForObject("Переместить в рассматриваемые", SetMB), null, null);
                                    break;
                                case ZAGS_DEAD_INFO._Status._2:
                                    collection.AddToAll(ProcessCommand.CreateForObject("Переместить в идентифицированные", SetInner), null, null);
                                    collection.AddToAll(ProcessCommand.CreateForObject("Переместить в рассматриваемые", SetMB), null, null);
                                    break;
                            }
                        }
                        break;
                }
            }
        }


    }

}
