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
        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features) {
            // Set before the menu items are built, so IsLoaded reports true even if building them
            // throws.
            isLoaded = true;
            RaldaVia.Commands.Commands cmd = commands.GetCommand("Импорт");
            ActionControlAttribute command_menuitem = new ActionControlAttribute();
            command_menuitem.Name = "Данные от ПФР";
            command_menuitem.MdName = "IES.PFR_PACK";
            command_menuitem.Context = Context;
            command_menuitem.ImageMDAttribute = "COLOR_TYPE";
            command_menuitem.ProcessSelectedMListObject = false;
            command_menuitem.ProcessSelectedObject = false;
            // Each entry goes through MenuItemRights.Apply before it is added, which lets rights
            // shape what the user sees.
            cmd.Add(MenuItemRights.Apply(command_menuitem.CreateMenuItem()));
            command_menuitem = new ActionControlAttribute();
            command_menuitem.Name = "Данные от ЗАГС";
            command_menuitem.MdName = "IES.ZAGS_PACK";
            command_menuitem.Context = Context;
            command_menuitem.ImageMDAttribute = "COLOR_TYPE";
            command_menuitem.ProcessSelectedMListObject = false;
            command_menuitem.ProcessSelectedObject = false;
            cmd.Add(MenuItemRights.Apply(command_menuitem.CreateMenuItem()));
        }
        public static bool IsLoaded() {
            return isLoaded;
        }
        public override List<ProcessKey> GetProcessKeys() {
            // Keeps the base list and appends the commands this module handles, each tied to the
            // metadata name it applies to.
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
        public override void Prepare(Process process, ProcessOutput processOutput) {
            object context = process.GetParameter("Context");
            EntityBase data = null;
            if (process.Object is EntityBase) {
                data = (EntityBase)process.Object;
            }
            switch (process.Name) {
                case "COMMAND_OPEN_FORM":
                    {
                        PriteTra.UI.Common.IForm form = null;
                        if (data != null) {
                            switch (data.Metadata.GetFullName()) {
                                case "IES.PFR_PACK":
                                    // A new pension fund pack triggers a file import and never
                                    // opens a form. An existing one falls through with form still
                                    // null.
                                    if (data.IsNew()) {
                                        OpenFileDialog dialog = new OpenFileDialog();
                                        dialog.Multiselect = true;
                                        dialog.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
                                        if (dialog.ShowDialog() == DialogResult.OK && dialog.FileNames.Length > 0) {
                                            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(dialog.FileNames[0]);
                                            // Drops the last character of the first selected
                                            // file's base name and passes the rest to
                                            // ImportTestPack as the pack name, so "pack01.xml"
                                            // gives "pack0". A one-character name becomes empty,
                                            // and an empty base name makes Remove throw.
                                            fileNameWithoutExtension = fileNameWithoutExtension.Remove(fileNameWithoutExtension.Length - 1);
                                            List<string> content = new List<string>();
                                            foreach (string file in dialog.FileNames) {
                                                content.Add(File.ReadAllText(file));
                                            }
                                            // Every selected file is read whole and passed as one
                                            // array in selection order. Only the first file
                                            // decides the pack name, and the other names are not
                                            // compared against it.
                                            StaticFunctions.ImportTestPack(content.ToArray(), fileNameWithoutExtension);
                                        }
                                    }
                                    break;
                                case "IES.ZAGS_PACK":
                                    if (data.IsNew()) {
                                        OpenFileDialog dialog = new OpenFileDialog();
                                        dialog.Filter = "DBF файл (sz*.DBF)|*.DBF|Все файлы (*.*)|*.*";
                                        if (dialog.ShowDialog() == DialogResult.OK) {
                                            // The raw DBF bytes and the file name with its
                                            // extension are passed on. The filter label mentions
                                            // sz*.DBF, but the pattern itself accepts any .DBF
                                            // file.
                                            StaticFunctions.ImportPO(File.ReadAllBytes(dialog.FileName), Path.GetFileName(dialog.FileName));
                                        }
                                    } else {
                                        // Only an existing civil registry pack opens the pack
                                        // form. A new pack goes through the DBF import instead,
                                        // and form stays null.
                                        form = new ZagsPackForm();
                                    }
                                    break;
                            }
                        }
                        // A form is queued as a child COMMAND_OPEN_FORM process only when one was
                        // created. Every branch still clears SendOnServer, so this command is
                        // handled entirely on the client.
                        if (form != null) {
                            form.Data = data;
                            process.Add(new Process("COMMAND_OPEN_FORM", form));
                        }
                        process.SendOnServer = false;
                    }
                    break;
                case SendMessage: {
                        // Only the request XML and file name columns are added to a fresh load
                        // context before Reload, so the entity is refreshed with those two values
                        // for the export.
                        if (data is PFRMessageRequest package) {
                            package.SetLoadContext(new LoadContext());
                            package.GetLoadContext().AddColumn(PFRMessageRequest.RequestXmlColumn);
                            package.GetLoadContext().AddColumn(PFRMessageRequest.FileNameColumn);
                            package.Reload();
                            // An empty or missing request XML after the reload is treated as a
                            // failed build. The user gets an error and no file dialog opens.
                            if (!string.IsNullOrEmpty(package.GetRequestXml().Value)) {
                                // Loads the stored XML into a document and writes it back out
                                // indented. Malformed XML makes LoadXml throw here, before the
                                // save dialog is shown.
                                XmlDocument xmldoc = new XmlDocument();
                                xmldoc.LoadXml(package.GetRequestXml().Value);
                                StringBuilder sb = new StringBuilder();
                                using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings() { Indent = true })) {
                                    xmldoc.WriteTo(writer);
                                }
                                SaveFileDialog dialog = new SaveFileDialog();
                                dialog.DefaultExt = ".xml";
                                dialog.FileName = package.GetFileName().Value + ".xml";
                                dialog.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
                                if (dialog.ShowDialog() == DialogResult.OK) {
                                    File.WriteAllText(dialog.FileName, sb.ToString());
                                }
                            } else {
                                MessageBox.Show("Ошибка при формировании сообщения, ", "Ошибка");
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                case LoadMessageAnswer: {
                        if (data is PFRMessageRequest package) {
                            OpenFileDialog dialog = new OpenFileDialog();
                            dialog.Multiselect = false;
                            dialog.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
                            if (dialog.ShowDialog() == DialogResult.OK) {
                                string name = Path.GetFileNameWithoutExtension(dialog.FileName);
                                // The answer file is read with the system ANSI code page rather
                                // than detected UTF-8, so the file's bytes must match that
                                // encoding.
                                string content = File.ReadAllText(dialog.FileName, Encoding.Default);
                                StaticFunctions.ImportPackAnswer(package, content, name);
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                case ProcessAndSend: {
                        if (data is PFRMessageRequest package) {
                            // Answer processing runs asynchronously with the main form as owner.
                            // resFunc reports success and Utils.excFunc handles failures; this
                            // handler returns before the work finishes.
                            StaticFunctions.ReceiveAnswer(package).RunAsync(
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
                        // A direct cast. If this command runs on anything other than a
                        // RefuseMessage it throws, and a null data slips through to a
                        // NullReferenceException on the next line. The same rule holds for the
                        // other match-type and pack-status commands.
                        RefuseMessage package = (RefuseMessage)data;
                        package.GetMatchType().SetValue((int)RefuseMessage.PersonMatchType.Inner);
                        package.Save();
                        process.SendOnServer = false;
                        break;
                    }
                case SetOuter: {
                        RefuseMessage package = (RefuseMessage)data;
                        package.GetMatchType().SetValue((int)RefuseMessage.PersonMatchType.Outer);
                        package.Save();
                        process.SendOnServer = false;
                        break;
                    }
                case SetMB: {
                        RefuseMessage package = (RefuseMessage)data;
                        package.GetMatchType().SetValue((int)RefuseMessage.PersonMatchType.MB);
                        package.Save();
                        process.SendOnServer = false;
                        break;
                    }
                case PackOpen: {
                        // Status changes are saved at once. There is no check of the current
                        // status here; the context menu is what limits which transitions are
                        // offered.
                        ZAGS_PACK package = (ZAGS_PACK)data;
                        package.GetStatus().SetValue((int)ZAGS_PACK.EnumStatus.Open);
                        package.Save();
                        process.SendOnServer = false;
                        break;
                    }
                case PackClose: {
                        ZAGS_PACK package = (ZAGS_PACK)data;
                        package.GetStatus().SetValue((int)ZAGS_PACK.EnumStatus.Close);
                        package.Save();
                        process.SendOnServer = false;
                        break;
                    }
                case PackProcessing: {
                        ZAGS_PACK package = (ZAGS_PACK)data;
                        H_ZAGS_PROCESSING_EVENT vars = new H_ZAGS_PROCESSING_EVENT();
                        vars.SetMdName("IES.ZAGS_DEAD_INFO");
                        TranslateVariables filter = new TranslateVariables();
                        // The filter needs both conditions to hold: the row must belong to this
                        // pack and still be in the MB match type.
                        filter.AddExpression(new EqualExpression(RefuseMessage.PackColumn, new ConstExpression(package.GetId())));
                        filter.AddExpression(new EqualExpression(RefuseMessage.MatchTypeColumn, new ConstExpression((int)RefuseMessage.PersonMatchType.MB)));
                        vars.Filter = filter;
                        // Counts the rows of this pack still marked MB. When there are none the
                        // warning is skipped; otherwise ProcessPack runs only if the user confirms
                        // that those people will not be sent on.
                        if (vars.GetKeys().Count == 0 ||
                            MessageBox.Show("В пакете имеются нерассмотренные люди, они не будут отправлены в ЕРЗ", "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK) {
                            StaticFunctions.ProcessPack(package);
                        }
                        process.SendOnServer = false;
                        break;
                    }
            }
        }

        private void resFunc(Process p, ProcessOutput po) {
            MessageBox.Show($"Пакеты в ЦС успешно отправлены", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType) {
            if (bo is PFRMessageRequest) {
                switch (requestType) {
                    case DataSourceRequestType.Click:
                        collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Запросить ненайденных В ПФР", SendMessage));
                        collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Загрузить дополнительный файл", LoadMessageAnswer));
                        collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Обработать результаты сообщений", ProcessAndSend));
                        break;
                    default:
                        // Outside a click, a request that already has an answer only offers
                        // processing. Without an answer it offers requesting and loading a file,
                        // so processing cannot be picked before an answer exists.
                        if (((PFRMessageRequest)bo).GetAnswer() != null) {
                            collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Обработать результаты сообщений", ProcessAndSend));
                        } else {
                            collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Запросить ненайденных В ПФР", SendMessage));
                            collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Загрузить дополнительный файл", LoadMessageAnswer));
                        }
                        break;
                }
            } else if (bo is ZAGS_PACK) {
                switch (requestType) {
                    // A click request lists every command whatever the state. Only the other
                    // request types filter by status.
                    case DataSourceRequestType.Click:
                        collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Открыть", PackOpen));
                        collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Закрыть", PackClose));
                        collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Сформировать сообщения в ЕРЗ", PackProcessing));
                        break;
                    default:
                        // An open pack can only be closed. Message building for the registry is
                        // offered only when the pack is not open.
                        if (((ZAGS_PACK)bo).GetStatus().GetValue() == (int)ZAGS_PACK.EnumStatus.Open) {
                            collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Закрыть", PackClose));
                        } else {
                            collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Открыть", PackOpen));
                            collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Сформировать сообщения в ЕРЗ", PackProcessing));
                        }
                        break;
                }
            } else if (bo is RefuseMessage) {
                // Delete and copy are removed for matched persons in every request type, so
                // entries can only be moved between match types.
                collection.RemoveCommand(EntityBase.DeleteCommandName);
                collection.RemoveCommand(EntityBase.CopyCommandName);
                switch (requestType) {
                    case DataSourceRequestType.Click:
                        collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Переместить в идентифицированные", SetInner));
                        collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Переместить в неидентифицированные", SetOuter));
                        collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Переместить в рассматриваемые", SetMB));
                        break;
                    default:
                        RefuseMessage package = (RefuseMessage)bo;
                        // Persons in a pack that is not open get no move commands outside a click
                        // request. In an open pack each person is offered the two match types it
                        // is not already in.
                        if (package.GetPack().GetStatus().GetValue() == (int)ZAGS_PACK.EnumStatus.Open) {
                            switch (package.GetMatchType().GetValue()) {
                                case (int)RefuseMessage.PersonMatchType.MB:
                                    collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Переместить в идентифицированные", SetInner));
                                    collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Переместить в неидентифицированные", SetOuter));
                                    break;
                                case (int)RefuseMessage.PersonMatchType.Inner:
                                    collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Переместить в неидентифицированные", SetOuter));
                                    collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Переместить в рассматриваемые", SetMB));
                                    break;
                                case (int)RefuseMessage.PersonMatchType.Outer:
                                    collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Переместить в идентифицированные", SetInner));
                                    collection.AddMenuItem(MenuItemExtension.CreateCommandItem("Переместить в рассматриваемые", SetMB));
                                    break;
                            }
                        }
                        break;
                }
            }
        }


    }

}
