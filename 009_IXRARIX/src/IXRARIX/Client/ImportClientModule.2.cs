/*
 * Adds an import menu and wires commands for two package object types into the client's process
 * pipeline. AddMenuItems builds the top-level import menu and sets the static loaded flag that
 * IsLoaded reports. GetProcessHandlers registers which process names apply to which scheme
 * classes. AddMenuItemsContext chooses which of those commands an object's context menu shows,
 * based on its status. ApplyProcessHandler then runs the chosen command on the client: it opens
 * file dialogs, changes status codes, or hands work to ImportOuterInfoProcess. Every branch that
 * acts sets SendOnServer to false, so these commands end on the client.
 */
using IXRARIX.Entities;
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using IXRARIX.Client.Properties;

using RaldaVia.Common;
using RaldaVia.Data;
using RaldaVia.Services;

namespace IXRARIX.Client
{
    partial class ImportClientModule : RaldaVia.Client.ClientModuleBase
    {
        /// <summary>
        /// Runs when the module contributes menus; the loaded flag is set before any items are
        /// added.
        /// </summary>
        public override void AddMenuItems(GEst.UI.Common.Menu.MenuItemCollection commands, Hashtable features)
        {
            // Shared flag read through the static IsLoaded, so other code can test it without a
            // module instance.
            isLoaded = true;

            // Both items go under one submenu and differ only in display name and ObjectType,
            // which links each item to the COMMAND_OPEN_FORM handling below.
            GEst.UI.Common.Menu.MenuItemCollection menu = commands.Add("Импорт");
            menu.Add(
                new ImportMenuItem() 
                { 
                    Name = "Данные от ПФР",
                    ObjectType = "IES.PFR_PACK",
                    Context = this.Context,
                    ImagePath = "COLOR_TYPE",
                    IsAdvances = false,
                    IsToolbarOn = false
                });
            menu.Add(
                new ImportMenuItem()
                {
                    Name = "Данные от ЗАГС",
                    ObjectType = "IES.ZAGS_PACK",
                    Context = this.Context,
                    ImagePath = "COLOR_TYPE",
                    IsAdvances = false,
                    IsToolbarOn = false
                });
        }

        public static bool IsLoaded()
        {
            return isLoaded;
        }

        /// <summary>
        /// Extends the base handler list rather than replacing it, so handlers the base class
        /// registers stay active.
        /// </summary>
        public override List<ProcessHandler> GetProcessHandlers()
        {
            var l = base.GetProcessHandlers();

            // Opening a form for either package type is routed to the COMMAND_OPEN_FORM case of
            // ApplyProcessHandler.
            l.Add(new ProcessHandler("COMMAND_OPEN_FORM", "IES.PFR_PACK"));
            l.Add(new ProcessHandler("COMMAND_OPEN_FORM", "IES.ZAGS_PACK"));

            // These three commands apply only to IES.PFR_PACK, which matches the PFR_PACK casts in
            // their switch cases.
            l.Add(new ProcessHandler(SendMessage, "IES.PFR_PACK"));
            l.Add(new ProcessHandler(LoadMessageAnswer, "IES.PFR_PACK"));
            l.Add(new ProcessHandler(ProcessAndSend, "IES.PFR_PACK"));

            // Status-change commands are registered only for IES.ZAGS_DEAD_INFO, because their
            // cases cast the object straight to ZAGS_DEAD_INFO.
            l.Add(new ProcessHandler(SetInner, "IES.ZAGS_DEAD_INFO"));
            l.Add(new ProcessHandler(SetOuter, "IES.ZAGS_DEAD_INFO"));
            l.Add(new ProcessHandler(SetMB, "IES.ZAGS_DEAD_INFO"));

            // Pack status and processing commands are bound to IES.ZAGS_PACK, matching the
            // ZAGS_PACK casts in ApplyProcessHandler.
            l.Add(new ProcessHandler(PackClose, "IES.ZAGS_PACK"));
            l.Add(new ProcessHandler(PackOpen, "IES.ZAGS_PACK"));
            l.Add(new ProcessHandler(PackProcessing, "IES.ZAGS_PACK"));

            return l;
        }

        /// <summary>
        /// Dispatches on the process name, and some cases also on the object's class.
        /// process.Object is used only when it is an IBusinessObject; otherwise bo stays null.
        /// </summary>
        public override void ApplyProcessHandler(Process process, ProcessOutput processOutput)
        {
            var processContext = process.GetParameter("Context");
            IBusinessObject bo = null;
            if (process.Object is IBusinessObject)
                bo = (IBusinessObject)process.Object;

            switch (process.Name)
            {
                // For an unsaved package, the form open is replaced by a file import. For a saved
                // ZAGS package, a ZagsPackForm is queued instead.
                case "COMMAND_OPEN_FORM":
                    {
                        GEst.UI.Common.IForm form = null;
                        if (bo != null)
                        {
                            switch (bo.SchemeClass.ClassName)
                            {
                                case "IES.PFR_PACK":
                                    {
                                        // Only a new, unsaved PFR package starts an import; a
                                        // saved one opens no form here.
                                        if (bo.IsUnsaved)
                                        {
                                            OpenFileDialog dialog = new OpenFileDialog();
                                            dialog.Multiselect = true;
                                            dialog.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";

                                            // Several XML files can be chosen at once, and all of
                                            // them are passed as a single batch.
                                            if (dialog.ShowDialog() == DialogResult.OK && dialog.FileNames.Length > 0)
                                            {
                                                // The package number comes from the first chosen
                                                // file only. Its name without extension loses its
                                                // last character, so "pack01.xml" gives "pack0".
                                                string packageNumber = Path.GetFileNameWithoutExtension(dialog.FileNames[0]);
                                                packageNumber = packageNumber.Remove(packageNumber.Length - 1);
                                                List<string> data = new List<string>();
                                                // Files are read in the order the dialog returns
                                                // them, using File.ReadAllText's default encoding
                                                // detection.
                                                foreach (var fileName in dialog.FileNames)
                                                    data.Add(File.ReadAllText(fileName));
                                                Processes.ImportOuterInfoProcess.LoadPFR(data.ToArray(), packageNumber);
                                            }
                                        }
                                        break;
                                    }
                                case "IES.ZAGS_PACK":
                                    {
                                        // A ZAGS import takes one file only, passed as raw bytes
                                        // along with its file name.
                                        if (bo.IsUnsaved)
                                        {
                                            OpenFileDialog dialog = new OpenFileDialog();
                                            dialog.Filter = "DBF файл (sz*.DBF)|*.DBF|Все файлы (*.*)|*.*";

                                            if (dialog.ShowDialog() == DialogResult.OK)
                                            {
                                                Processes.ImportOuterInfoProcess.LoadZAGS(File.ReadAllBytes(dialog.FileName), Path.GetFileName(dialog.FileName));
                                            }
                                        }
                                        else
                                        {
                                            // Only this branch sets a form; every other path
                                            // leaves form null, so no nested process is added.
                                            form = new ZagsPackForm();
                                        }
                                        break;
                                    }
                                default:
                                    break;
                            }
                        }
                        // The form gets the business object as its data and is opened through a
                        // nested COMMAND_OPEN_FORM process added to the current one.
                        if (form != null)
                        {
                            form.Data = bo;
                            process.Add(new Process("COMMAND_OPEN_FORM", form));
                        }
                        process.SendOnServer = false;
                        break;
                    }                
                // Builds the package's outgoing XML, saves it, then lets the user save a
                // pretty-printed copy to disk.
                case SendMessage:
                    {
                        var p = bo as IXRARIX.Entities.PFR_PACK;
                        if (p != null)
                        {
                            // BuildXML fills MessageXML and MessageName. Both attributes are
                            // flagged as modified so that Update writes them.
                            p.BuildXML(new ConverterToSXML());
                            p.GetAttribute(IXRARIX.Entities.PFR_PACK.siaMessageXML.ToLowerInv()).SetModified();
                            p.GetAttribute(IXRARIX.Entities.PFR_PACK.siaMessageName.ToLowerInv()).SetModified();
                            p.Update();

                            // An empty MessageXML after the build is treated as a failed build,
                            // and the user is shown an error instead of a save dialog.
                            if (!string.IsNullOrEmpty(p.MessageXML.Value))
                            {
                                var xmlDoc = new XmlDocument();
                                xmlDoc.LoadXml(p.MessageXML.Value);

                                // The XML is written to memory first, so the file is only written
                                // if the user confirms the save dialog.
                                var messageStream = new MemoryStream();

                                // The writer emits UTF-8 without a BOM and with indentation.
                                // Disposing it at the end of the using block flushes it into the
                                // stream.
                                using (var xw = XmlWriter.Create(messageStream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                                {
                                    xmlDoc.WriteTo(xw);
                                }

                                var dialog = new SaveFileDialog();
                                dialog.DefaultExt = ".xml";
                                // The suggested file name is the message name plus ".xml".
                                dialog.FileName = p.MessageName.Value + ".xml";
                                dialog.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";

                                if (dialog.ShowDialog() == DialogResult.OK)
                                {
                                    File.WriteAllBytes(dialog.FileName, messageStream.ToArray());
                                }
                            }
                            else
                                MessageBox.Show("Ошибка при формировании сообщения, возможно не заданы некоторые обязательные параметры", "Ошибка");
                        }
                        process.SendOnServer = false;
                        break;
                    }
                // Loads a single reply file for the package. The reply is read with
                // Encoding.Default and its name without extension is used as the package number,
                // with no trimming, unlike the initial PFR import.
                case LoadMessageAnswer:
                    {
                        var p = bo as IXRARIX.Entities.PFR_PACK;
                        if (p != null)
                        {
                            var dialog = new OpenFileDialog();
                            dialog.Multiselect = false;
                            dialog.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";

                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                var packageNumber = Path.GetFileNameWithoutExtension(dialog.FileName);
                                var data = File.ReadAllText(dialog.FileName, Encoding.Default);
                                Processes.ImportOuterInfoProcess.LoadPFRAdditional(p, data, packageNumber);
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                // Processing runs asynchronously against the main form. resFunc reports success,
                // and Utils.excFunc handles exceptions.
                case ProcessAndSend:
                    {
                        var p = bo as IXRARIX.Entities.PFR_PACK;

                        if (p != null)
                        {
                            Processes.ImportOuterInfoProcess.CreateProcessingPFR(p).RunAsync(RaldaVia.Client.UserInterface.MainForm.Form, resFunc, Utils.excFunc);
                        }
                        process.SendOnServer = false;
                        break;
                    }
                // The three move commands set the record's status code: SetInner sets 1, SetOuter
                // sets 2, SetMB sets 0. The XML is rebuilt after each change. Each cast assumes
                // the registered IES.ZAGS_DEAD_INFO object.
                case SetInner:
                    {
                        var p = (ZAGS_DEAD_INFO)bo;
                        p.Status.Set(1);
                        p.BuildXML(new ConverterToSXML());
                        process.SendOnServer = false;
                        break;
                    }
                case SetOuter:
                    {
                        var p = (ZAGS_DEAD_INFO)bo;
                        p.Status.Set(2);
                        p.BuildXML(new ConverterToSXML());
                        process.SendOnServer = false;
                        break;
                    }
                case SetMB:
                    {
                        var p = (ZAGS_DEAD_INFO)bo;
                        p.Status.Set(0);
                        p.BuildXML(new ConverterToSXML());
                        process.SendOnServer = false;
                        break;
                    }
                // Status 0 marks a pack as open and 1 as closed. AddMenuItemsContext reads the
                // same codes to offer Close or Open.
                case PackOpen:
                    {
                        var p = (ZAGS_PACK)bo;
                        p.Status.Set(0);
                        p.BuildXML(new ConverterToSXML());
                        process.SendOnServer = false;
                        break;
                    }
                case PackClose:
                    {
                        var p = (ZAGS_PACK)bo;
                        p.Status.Set(1);
                        p.BuildXML(new ConverterToSXML());
                        process.SendOnServer = false;
                        break;
                    }
                // Before sending to ERZ, looks for dead-info records in this pack that are still
                // at status 0, the status SetMB assigns.
                case PackProcessing:
                    {
                        var p = (ZAGS_PACK)bo;
                        var finder = new DataObjectFinder();
                        finder.From("IES.ZAGS_DEAD_INFO");
                        IXRARIX.Client.Finders.ZAGS_DEAD_INFOFinderTab2 f_t = new IXRARIX.Client.Finders.ZAGS_DEAD_INFOFinderTab2();
                        // The criteria filter on the pack's identifier and on status 0, so GetList
                        // counts only this pack's unreviewed records.
                        f_t.CriteriaSet.Add(IXRARIX.Entities.ZAGS_DEAD_INFO.sipZagsPack, Parser.ParseValue(p.GetIdentifier()));
                        f_t.CriteriaSet.Add(IXRARIX.Entities.ZAGS_DEAD_INFO.sichStatus, Parser.ParseValue(0));
                        finder.Table = f_t;
                        // If there are no unreviewed records, processing starts at once. Otherwise
                        // an OK/Cancel warning says they will not be sent, and Cancel skips
                        // processing.
                        if (finder.GetList().Count == 0
                            || MessageBox.Show(
                                    "В пакете имеются нерассмотренные люди, они не будут отправлены в ЕРЗ",
                                    "Внимание",
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Warning
                                ) == DialogResult.OK)
                        {
                            Processes.ImportOuterInfoProcess.ProcessingDeadInfoToERZ(p);
                        }
                        process.SendOnServer = false;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Completion callback for the async PFR processing; it shows a success message and ignores
        /// the process and its output.
        /// </summary>
        private void resFunc(Process p, ProcessOutput po)
        {
            MessageBox.Show("Пакеты в ЦС успешно отправлены", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// In Request mode, every command for the object's type is added whatever its state.
        /// Otherwise only the commands that fit the current state are added.
        /// </summary>
        public void AddMenuItemsContext(GEst.UI.Common.Menu.MenuItemCollection collection, RaldaVia.Data.IBusinessObject bo, string context, RaldaVia.UserInterface.Common.CommandState requestType)
        {
            if (bo is IXRARIX.Entities.PFR_PACK)
            {
                if (requestType == RaldaVia.UserInterface.Common.CommandState.Request)
                {
                    collection.Add(new ProcessMenuItem() { Name = "Запросить ненайденных В ПФР", Process = SendMessage });
                    collection.Add(new ProcessMenuItem() { Name = "Загрузить дополнительный файл", Process = LoadMessageAnswer });
                    collection.Add(new ProcessMenuItem() { Name = "Обработать результаты сообщений", Process = ProcessAndSend });
                }
                else
                {
                    // Once a PFR package has an additional file, only processing is offered.
                    // Before that, only sending the request and loading the reply are offered.
                    if (((IXRARIX.Entities.PFR_PACK)bo).PfrAdditionalFile != null)
                    {
                        collection.Add(new ProcessMenuItem() { Name = "Обработать результаты сообщений", Process = ProcessAndSend });
                    }
                    else
                    {
                        collection.Add(new ProcessMenuItem() { Name = "Запросить ненайденных В ПФР", Process = SendMessage });
                        collection.Add(new ProcessMenuItem() { Name = "Загрузить дополнительный файл", Process = LoadMessageAnswer });
                    }
                }
            }
            else if (bo is IXRARIX.Entities.ZAGS_PACK)
            {
                if (requestType == RaldaVia.UserInterface.Common.CommandState.Request)
                {
                    collection.Add(new ProcessMenuItem() { Name = "Открыть", Process = PackOpen });
                    collection.Add(new ProcessMenuItem() { Name = "Закрыть", Process = PackClose });
                    collection.Add(new ProcessMenuItem() { Name = "Сформировать сообщения в ЕРЗ", Process = PackProcessing});
                }
                else
                {
                    // An open pack (status 0) offers only Close. Any other status offers Open and
                    // ERZ message generation.
                    if (((IXRARIX.Entities.ZAGS_PACK)bo).Status.Get() == 0)
                    {
                        collection.Add(new ProcessMenuItem() { Name = "Закрыть", Process = PackClose});
                    }
                    else
                    {
                        collection.Add(new ProcessMenuItem() { Name = "Открыть", Process = PackOpen });
                        collection.Add(new ProcessMenuItem() { Name = "Сформировать сообщения в ЕРЗ", Process = PackProcessing });
                    }
                }
            }

            else if (bo is ZAGS_DEAD_INFO)
            {
                // The generic add and remove commands are removed from every dead-info menu, in
                // both modes.
                collection.Remove(Strings.AddCommand);
                collection.Remove(Strings.RemoveCommand);

                if (requestType == RaldaVia.UserInterface.Common.CommandState.Request)
                {
                    collection.Add(new ProcessMenuItem() { Name = "Переместить в идентифицированные", Process = SetInner });
                    collection.Add(new ProcessMenuItem() { Name = "Переместить в неидентифицированные", Process = SetOuter });
                    collection.Add(new ProcessMenuItem() { Name = "Переместить в рассматриваемые", Process = SetMB });
                }
                else
                {
                    // Move commands are shown only while the parent pack is open (status 0), so
                    // records of a closed pack get no moves.
                    var zagsPack = ((ZAGS_DEAD_INFO)bo).ZagsPack;
                    if (zagsPack.Status.Get() == 0)
                    {
                        var curObj = (ZAGS_DEAD_INFO)bo;
                        // Each status offers moves to the other two: status 0 offers 1 and 2,
                        // status 1 offers 2 and 0, status 2 offers 1 and 0. Any other code adds
                        // nothing.
                        if (curObj.Status.Get() == 0)
                        {
                            collection.Add(new ProcessMenuItem() { Name = "Переместить в идентифицированные", Process = SetInner });
                            collection.Add(new ProcessMenuItem() { Name = "Переместить в неидентифицированные", Process = SetOuter });
                        }
                        else if (curObj.Status.Get() == 1)
                        {
                            collection.Add(new ProcessMenuItem() { Name = "Переместить в неидентифицированные", Process = SetOuter });
                            collection.Add(new ProcessMenuItem() { Name = "Переместить в рассматриваемые", Process = SetMB });
                        }
                        else if(curObj.Status.Get() == 2)
                        {
                            collection.Add(new ProcessMenuItem() { Name = "Переместить в идентифицированные", Process = SetInner });
                            collection.Add(new ProcessMenuItem() { Name = "Переместить в рассматриваемые", Process = SetMB });
                        }
                    }
                }
            }
        }
    }
}
