/*
 * Adds the payment screens to the client: InitializeModule builds menu folders and toolbar
 * commands from the module parameters, GetProcessCommands declares the command names this module
 * answers, ProcessCommand carries those commands out, and AddContextMenuItems offers some of them
 * on context menus. The command names are plain strings shared by all four methods, so a toolbar
 * command, its binding and its switch case must match exactly. The manualOrderEnabled field, set
 * in InitializeModule, controls the accounting order menu entry, its two bindings and its context
 * items, so InitializeModule has to run before the other methods read it. Import commands pass a
 * chosen file to ImportService and save any files it returns. Unload commands dispatch a process
 * and write its bytes into a folder remembered in user and module settings, and pendingUnloadCount
 * carries a running count from one UnLoadFomsPayment call to the next.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Forms;
using PriteTra.Common;
using PriteTra.UI.Common;
using RaldaVia;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using RaldaVia.Client;
using IXRARIX.Entities;
using OperationModels;

namespace App.Payments.Client
{
    internal partial class PaymentModule : RaldaVia.Client.ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Asks ContractRegistry on every read rather than caching the answer, so the result can
        /// change while the client runs.
        /// </summary>
        public static bool IsContractModuleAvailable
        {
            get { return ContractRegistry.IsAvailable(new ContractKey("IES", "ContractClientModule")); }
        }

        /// <summary>
        /// Builds the menu tree for this module from the ve root and the parameters table. Each
        /// optional item is controlled by whether its key is present in parameters, not by the
        /// key's value.
        /// </summary>
        public override void InitializeModule(MenuNode ve, Hashtable parameters)
        {
            // Only presence is tested, so a key whose value is false or empty still turns manual
            // orders on. GetProcessCommands and AddContextMenuItems both read this field later.
            manualOrderEnabled = (parameters["ManualOrderAttachmentEnable"] != null);
            // GetFolder takes a slash-separated path, and all three payment order lists are added
            // under that last folder.
            MenuNode srvFiles = MenuBuilder.GetFolder(ve, "Счета-реестры/Межтерриториальные счета/Платежные поручения");
            // The incoming list shows FOMS_PAYMENT rows whose PaymentIs equals 0. The outgoing
            // entry below uses the same filter with 1, so the two lists split the same entity by
            // that flag.
            FilterCondition conditionsIn = new FilterCondition((AccessRightItem)new AccessList((AccessLevel)FomsPayment.PaymentIsProperty), (AccessRightItem)new IntegerValue(0, "IES.FOMS_PAYMENT", "PaymentIs"));
            MenuEntry entryIn = new MenuEntry
            {
                Caption = "Платежные поручения входящие",
                BeginGroup = true,
                CustomIcon = "COLOR_TYPE",
                RowFilter = conditionsIn
            };
            ((ICodedObject)entryIn).EntityType = "IES.FOMS_PAYMENT";
            ((ICodedObject)entryIn).ServiceKey = "Payment_IN";
            ((Collection<IMenuEntry>)srvFiles).Add((IMenuEntry)MenuBuilder.CreateMenuItem(MenuBuilder.CreateService(entryIn)));

            // Same shape as the incoming entry, with PaymentIs set to 1 and its own service key so
            // the two lists stay separate services.
            FilterCondition conditionsOut = new FilterCondition((AccessRightItem)new AccessList((AccessLevel)FomsPayment.PaymentIsProperty), (AccessRightItem)new IntegerValue(1, "IES.FOMS_PAYMENT", "PaymentIs"));
            MenuEntry entryOut = new MenuEntry
            {
                Caption = "Платежные поручения исходящие",
                BeginGroup = true,
                CustomIcon = "COLOR_TYPE",
                RowFilter = conditionsOut
            };
            ((ICodedObject)entryOut).EntityType = "IES.FOMS_PAYMENT";
            ((ICodedObject)entryOut).ServiceKey = "Payment_OUT";
            ((Collection<IMenuEntry>)srvFiles).Add((IMenuEntry)MenuBuilder.CreateMenuItem(MenuBuilder.CreateService(entryOut)));

            // The accounting list uses a different entity, PAYMENT_ORDER, and has no row filter,
            // so it shows every order the user can see.
            if (manualOrderEnabled)
            {
                MenuEntry entryLocal = new MenuEntry
                {
                    Caption = "Платежные поручения бухгалтерия",
                    BeginGroup = true,
                    CustomIcon = "COLOR_TYPE"
                };
                ((ICodedObject)entryLocal).EntityType = "IES.PAYMENT_ORDER";
                ((ICodedObject)entryLocal).ServiceKey = "Payment_LOCAL";
                ((Collection<IMenuEntry>)srvFiles).Add((IMenuEntry)MenuBuilder.CreateMenuItem(MenuBuilder.CreateService(entryLocal)));
            }

            // Each toolbar command name below must match a case in ProcessCommand and a binding in
            // GetProcessCommands, or clicking it does nothing in this module.
            MenuNode toolbarOp = MenuBuilder.GetFolder(ve, "ТулбарДляОператоров");
            // The parameter key and the command name are the same string for each toolbar button,
            // so adding a new button means adding the key to the module parameters.
            if (parameters["LoadPaymentTreasury"] != null)
            {
                MenuBuilder.AddCommand(toolbarOp, new MenuCommand("Загрузка платёжек казначейства", "LoadPaymentTreasury"), "IES.Client", "IES.Client.Resources.document_revert.ico", ToolbarItemStyle.ImageAndText);
            }

            if (parameters["LoadPayOrderBUH"] != null)
            {
                MenuBuilder.AddCommand(toolbarOp, new MenuCommand("Загрузка платежных поручений(рег.)", "LoadPayOrderBUH"), "IES.Client", "IES.Client.Resources.document_revert.ico", ToolbarItemStyle.ImageAndText);
            }

            if (parameters["LoadFomsPaymentTFOMS"] != null)
            {
                MenuBuilder.AddCommand(toolbarOp, new MenuCommand("Загрузка сведений об оплате(фед.)", "LoadFomsPaymentTFOMS"), "IES.Client", "IES.Client.Resources.download.ico", ToolbarItemStyle.ImageAndText);
            }

            if (parameters["ConvertToFomsPayment"] != null)
            {
                MenuBuilder.AddCommand(toolbarOp, new MenuCommand("Создать Федеральные платежные поручения", "ConvertToFomsPayment"), "IES.Client", "IES.Client.Resources.download.ico", ToolbarItemStyle.ImageAndText);
            }

            if (parameters["UnloadPaymentPackFile"] != null)
            {
                MenuBuilder.AddCommand(toolbarOp, new MenuCommand("Выгрузка платёжных поручений(рег.)", "UnloadPaymentPackFile"), "IES.Client", "IES.Client.Resources.download.ico", ToolbarItemStyle.ImageAndText);
            }

        }

        /// <summary>
        /// Adds this module's bindings to the base list. A null second argument binds a command
        /// with no entity type, and a named type binds it to objects of that entity.
        /// </summary>
        public override List<CommandBinding> GetProcessCommands()
        {
            // The base bindings come first and are kept, so this method only adds entries.
            List<CommandBinding> result = base.GetProcessCommands();
            result.Add(new CommandBinding("LoadPayOrderBUH", null));
            result.Add(new CommandBinding("LoadFomsPaymentTFOMS", null));
            result.Add(new CommandBinding("UnloadPayOrderBUH", null));   //Выгрузить платёжку бухгалтерии
            result.Add(new CommandBinding("ConvertToFomsPayment", null));   //Конвертация платежных поручений в федеральные
            result.Add(new CommandBinding("LoadPaymentTreasury", null));   // загрузка данных об оплате
            result.Add(new CommandBinding("UnloadPaymentPackFile", null));   // Выгрузка пакета платежек

            // COMMAND_OPEN_FORM is bound twice, once for each entity type. ProcessCommand tells
            // the two apart by the target's EntityDescriptor name.
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.PAYMENT_DATA"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.FOMS_PAYMENT"));
            result.Add(new CommandBinding("UnLoadFomsPayment", "IES.FOMS_PAYMENT"));   // Выгрузка платежного поручения
            result.Add(new CommandBinding("UnLoadSchetsFomsPayment", "IES.MTR_SCHET"));   // Создать файл с федеральными платежными поручениями для данного счета

            // These two bindings exist only when manual orders are on, which matches the context
            // items AddContextMenuItems offers for PaymentOrder.
            if (manualOrderEnabled)
            {
                result.Add(new CommandBinding("SetSchetToOrder", "IES.PAYMENT_ORDER"));
                result.Add(new CommandBinding("ClearSchetFromOrder", "IES.PAYMENT_ORDER"));
            }
            return result;
        }

        /// <summary>
        /// Dispatches by command name. Each path through a handled case calls p.SetResult(false)
        /// before leaving, and most cases show dialogs, so this runs on the UI thread.
        /// </summary>
        public override void ProcessCommand(Process p, ProcessOutput output)
        {
            // The switch labels below must spell these names exactly as they appear in
            // GetProcessCommands and the menu builders.
            string command = p.CommandName();

            switch (command)
            {
                #region COMMAND_OPEN_FORM
                case "COMMAND_OPEN_FORM":
                    {
                        BusinessObject selSvi = null;
                        IForm plainForm = null;
                        // Only BusinessObject targets of the two bound entity types get a form.
                        // Any other target leaves plainForm null, so nothing is opened.
                        if (p.Target() is BusinessObject)
                        {
                            selSvi = (BusinessObject)p.Target();
                            string tEntity = selSvi.EntityDescriptor.Name;
                            if (tEntity == "IES.FOMS_PAYMENT")
                            {
                                plainForm = new CFGFomsPayment();
                            }
                            else if (tEntity == "IES.PAYMENT_DATA")
                            {
                                plainForm = new CFGPaymentData();
                            }
                        }
                        // The form is bound to the selected object before it is wrapped in a new
                        // COMMAND_OPEN_FORM process and sent with p as the first argument, so the
                        // opening request carries the form itself rather than the object.
                        if (plainForm != null)
                        {
                            FormBinder.Bind(plainForm, selSvi);
                            ProcessDispatcher.Send(p, new Process("COMMAND_OPEN_FORM", (object)plainForm));
                        }
                        p.SetResult(false);
                        break;
                    }
                #endregion
                #region LoadPayOrderBUH
                // Imports a payment order file, checks that every order from the resulting pack
                // got an invoice, and otherwise writes any files the import returned.
                case "LoadPayOrderBUH":
                    {
                        OpenFileDialog dl = new OpenFileDialog();
                        dl.Multiselect = true;
                        dl.FileName = "";
                        if (dl.ShowDialog() == DialogResult.OK)
                        {
                            // Only dl.FileName is read. An empty file skips the import entirely
                            // and falls through to SetResult.
                            byte[] data = File.ReadAllBytes(dl.FileName);
                            if (data.Length != 0)
                            {
                                // The import request is a new IES.PROCESS_IMPORT_OBJECT entity.
                                // ImportType selects the import handler, and this case,
                                // LoadFomsPaymentTFOMS and LoadPaymentTreasury differ only in that
                                // value (10, 19 and 27).
                                ImportProcess fi = (ImportProcess)EntityFactory.CreateEntity("IES.PROCESS_IMPORT_OBJECT", true);
                                fi.ConfigId.Value = 0;
                                fi.State.Value = 0;
                                fi.ImportType.Value = 10;
                                fi.SetFileData(data, false);
                                fi.FileName.Value = Path.GetFileName(dl.FileName);

                                // ImportService.Execute receives the prepared entity and a null
                                // second argument. Its result can carry imported objects, an
                                // owning object and a set of output files.
                                ImportResult fi_out = ImportService.Execute(fi, null);
                                // The pack check runs only when the import produced both objects
                                // and an owner of type PaymentOrderPack. Any other result skips to
                                // the output files step.
                                if (fi_out.Objects != null && fi_out.Owner != null)
                                {
                                    PaymentOrderPack pack = fi_out.Owner as PaymentOrderPack;
                                    if (pack != null)
                                    {
                                        ObjectList imported = (ObjectList)fi_out.Objects;
                                        // The array's element type is the runtime type of the
                                        // first Id, so the In filter receives a typed array. For
                                        // example, three orders with long ids give a long[3]
                                        // filled in order.
                                        Array ids = Array.CreateInstance(imported[0].Id.GetType(), imported.Count);
                                        for (int i = 0; i < ids.Length; i++)
                                        {
                                            ids.SetValue(imported[i].Id, i);
                                        }
                                        FilterGroup filter_withoutschet = new FilterGroup();
                                        // The catalog filter keeps only the just-imported orders
                                        // (Id In ids) whose Schet compares to a null value.
                                        filter_withoutschet.Add(new FilterCondition((AccessRightItem)new AccessList((AccessLevel)PaymentOrder.IdProperty), (AccessRightItem)new BoolValue((object)ids), ValueKind.In));
                                        filter_withoutschet.Add(new FilterCondition((AccessRightItem)new AccessList((AccessLevel)PaymentOrder.SchetProperty), (AccessRightItem)new BoolValue((BoolValue)null)));

                                        MenuEntry catalog = new MenuEntry();
                                        ((ICodedObject)catalog).EntityType = "IES.PAYMENT_ORDER";
                                        catalog.RowFilter = filter_withoutschet;
                                        catalog.Editable = false;
                                        ((ICodedObject)catalog).ServiceKey = "PaymentOrderWithoutSchet";
                                        // ForceModal is passed so the catalog is shown modally.
                                        // The check below then loads the pack's orders as they
                                        // stand once the catalog closes.
                                        Process showCatalog = ProcessFactory.CreateOpenCatalog(catalog);
                                        showCatalog.AddParameter("ForceModal", true);
                                        ProcessDispatcher.Send(showCatalog);

                                        // This second query is filtered by pack rather than by the
                                        // ids array, so it covers every order that references the
                                        // pack.
                                        DataRequestArgs request = new DataRequestArgs("IES.PAYMENT_ORDER");
                                        FilterGroup packFilter = new FilterGroup();
                                        packFilter.Add(new FilterCondition((AccessRightItem)PaymentOrder.PackProperty, (AccessRightItem)new ObjectReferenceValue((BusinessObject)pack, null)));
                                        packFilter.Add(new FilterCondition((AccessRightItem)PaymentOrder.SchetProperty, (AccessRightItem)new BoolValue((BoolValue)null)));
                                        ((IDeadInfoHolder)request).Filter = packFilter;
                                        // If any order in the pack still has no invoice, the user
                                        // is warned and the whole pack is deleted through
                                        // EntityStore.
                                        if (request.Load().Count > 0)
                                        {
                                            MessageBox.Show("Остались платёжные поручения, у которых не проставлен счёт, весь пакет будет удален!");
                                            EntityStore.Delete(pack);
                                        }
                                        // This break leaves the switch, so when the owner is a
                                        // pack, the import's output files are never written.
                                        p.SetResult(false);
                                        break;
                                    }
                                }
                                // Writes each returned file into a folder the user picks, starting
                                // from the folder of the source file. Cancelling the folder dialog
                                // drops the files.
                                if (fi_out.Files.Count > 0)
                                {
                                    FolderBrowserDialog fl = new FolderBrowserDialog();
                                    fl.ShowNewFolderButton = true;
                                    fl.SelectedPath = Path.GetDirectoryName(dl.FileName);
                                    if (fl.ShowDialog() == DialogResult.OK)
                                    {
                                        string pathbutch = fl.SelectedPath;
                                        foreach (string fn in fi_out.Files.Keys)
                                        {
                                            // Content is cast to string and written as text in
                                            // code page 1251. Path.Combine means a key that is an
                                            // absolute path replaces the chosen folder.
                                            File.WriteAllText(Path.Combine(pathbutch, fn), (string)fi_out.Files[fn].Content, Encoding.GetEncoding(1251));
                                        }
                                    }
                                }
                            }
                        }
                        p.SetResult(false);
                        break;
                    }
                #endregion
                #region LoadFomsPaymentTFOMS
                // Same flow as the other imports but without a pack check. Any files the import
                // returns are offered for saving.
                case "LoadFomsPaymentTFOMS":
                    {
                        OpenFileDialog dl = new OpenFileDialog();
                        dl.Multiselect = false;
                        dl.FileName = "";
                        if (dl.ShowDialog() == DialogResult.OK)
                        {
                            byte[] data = File.ReadAllBytes(dl.FileName);
                            if (data.Length != 0)
                            {
                                ImportProcess fi = (ImportProcess)EntityFactory.CreateEntity("IES.PROCESS_IMPORT_OBJECT", true);
                                fi.ConfigId.Value = 0;
                                fi.State.Value = 0;
                                fi.ImportType.Value = 19;
                                fi.SetFileData(data, false);
                                fi.FileName.Value = Path.GetFileName(dl.FileName);

                                ImportResult fi_out = ImportService.Execute(fi, null);
                                // Unlike LoadPayOrderBUH, this checks fi_out for null before
                                // reading Files.
                                if (fi_out != null && fi_out.Files.Count > 0)
                                {
                                    FolderBrowserDialog fl = new FolderBrowserDialog();
                                    fl.ShowNewFolderButton = true;
                                    fl.SelectedPath = Path.GetDirectoryName(dl.FileName);
                                    if (fl.ShowDialog() == DialogResult.OK)
                                    {
                                        string pathbutch = fl.SelectedPath;
                                        foreach (string fn in fi_out.Files.Keys)
                                        {
                                            File.WriteAllText(Path.Combine(pathbutch, fn), (string)fi_out.Files[fn].Content, Encoding.GetEncoding(1251));
                                        }
                                    }
                                }
                            }
                        }
                        p.SetResult(false);
                        break;
                    }
                #endregion
                #region UnloadPayOrderBUH
                // Unloads an accounting payment order for the target, whose type is taken as
                // MtrSchet, into a folder kept in the module setting CreateSchetActPath.
                case "UnloadPayOrderBUH":
                    {
                        // A stored module setting wins. When it is present, the folder dialog
                        // below is never shown, because the && test stops at shp == null.
                        string shp = ModuleSettings.Read(p.GetConfiguration(), "CreateSchetActPath") as string;

                        FolderBrowserDialog fld = new FolderBrowserDialog();
                        NameValueCollection reg = UserSettings.Values;
                        // The last folder the user chose is only a starting point for the dialog.
                        // It does not replace the module setting.
                        string strInit = reg != null ? reg["UnloadPayOrderBUHPath"] : null;
                        if (strInit != null && !string.IsNullOrEmpty(strInit))
                        {
                            fld.SelectedPath = strInit;
                        }
                        // On OK the choice is saved both in the user's settings and in the module
                        // setting, so later runs of this command skip the dialog.
                        if (shp == null && fld.ShowDialog() == DialogResult.OK)
                        {
                            UserSettings.Values["UnloadPayOrderBUHPath"] = fld.SelectedPath;
                            shp = fld.SelectedPath;

                            ModuleSettings.Write(p.GetConfiguration(), "CreateSchetActPath", shp);
                        }
                        // A cancelled dialog leaves shp null, so nothing is unloaded.
                        if (shp != null)
                        {
                            // The unload process returns the file bytes under the process itself
                            // and the file name under the ParamName key. Both are read from the
                            // dispatcher's output.
                            Process prc1 = PaymentProcesses.CreateUnloadPayOrder((MtrSchet)p.Target());
                            ProcessOutput prOut = ProcessDispatcher.Send(prc1);
                            byte[] buf = (byte[])prOut.GetValue(prc1);
                            string fn = (string)prOut.GetValue("ParamName");

                            File.WriteAllBytes(Path.Combine(shp, fn), buf);
                        }

                        p.SetResult(false);
                        break;
                    }
                #endregion
                #region UnLoadFomsPayment
                // Unloads one federal payment order into the folder stored under
                // CreateFomsPaymentPath. This module setting is shared with
                // UnLoadSchetsFomsPayment.
                case "UnLoadFomsPayment":
                    {
                        // A null setting means no folder has been chosen yet. Only in that case is
                        // the counter reset and the dialog shown.
                        string basePath = ModuleSettings.Read(p.GetConfiguration(), "CreateFomsPaymentPath") as string;
                        if (basePath == null)
                        {
                            // pendingUnloadCount starts from the total count reported by
                            // PaymentStatistics, and each successful pass below takes one away
                            // from it.
                            pendingUnloadCount = PaymentStatistics.GetFomsPaymentCount(p.GetConfiguration());
                            FolderBrowserDialog flds = new FolderBrowserDialog();
                            NameValueCollection reg = UserSettings.Values;
                            string strInit = reg != null ? reg["UnLoadFomsPaymentPath"] : null;
                            if (strInit != null && !string.IsNullOrEmpty(strInit))
                            {
                                flds.SelectedPath = strInit;
                            }
                            if (flds.ShowDialog() == DialogResult.OK)
                            {
                                UserSettings.Values["UnLoadFomsPaymentPath"] = flds.SelectedPath;
                                basePath = flds.SelectedPath;
                            }
                            else
                            {
                                // Cancelling stores String.Empty as the module setting. If Read
                                // later returns it, the dialog is skipped and the test below stops
                                // any unload until the setting changes.
                                basePath = String.Empty;
                            }
                            ModuleSettings.Write(p.GetConfiguration(), "CreateFomsPaymentPath", basePath);

                        }
                        // String.Empty marks a cancelled folder choice, so no file is written and
                        // the counter is left alone.
                        if (basePath != String.Empty)
                        {
                            // The counter is decremented before the process runs, so an order with
                            // no attached invoices still uses up one count.
                            pendingUnloadCount--;
                            Process prc = PaymentProcesses.CreateUnloadFomsPayment((FomsPayment)p.Target());
                            ProcessOutput prOut = ProcessDispatcher.Send(prc);
                            // A null result means the order has no attached invoices. The user is
                            // told, and the method returns directly with the result already set.
                            if (prOut.GetValue(prc) == null)
                            {
                                MessageBox.Show("Платёжка не содержит вложенных счетов");
                                p.SetResult(false);
                                return;
                            }
                            byte[] buf = (byte[])prOut.GetValue(prc);
                            string fn = (string)prOut.GetValue("ParamName");

                            File.WriteAllBytes(Path.Combine(basePath, fn), buf);

                            // With a starting count of 3, the third successful unload brings the
                            // counter to 0 and shows the summary. The total is read again at that
                            // point.
                            if (pendingUnloadCount == 0)
                            {
                                int total = PaymentStatistics.GetFomsPaymentCount(p.GetConfiguration());
                                MessageBox.Show("Успешно сохранено " + total.ToString() + " федеральных платёжных поручений!", "Сохранение фед. платёжек");
                            }
                            // When the counter started at 0, the first unload takes it to -1 and
                            // shows the single-order message instead. Further unloads go below -1
                            // and show no message.
                            if (pendingUnloadCount == -1)
                            {
                                MessageBox.Show("Федеральное платёжное поручение успешно сохранено!", "Сохранение фед. платёжек");
                            }
                        }

                        p.SetResult(false);
                        break;
                    }
                #endregion
                #region ConvertToFomsPayment
                // Asks the user for a date range, loads the matching payment orders and sends them
                // to the conversion process, which returns an error text.
                case "ConvertToFomsPayment":
                    {
                        FilterGroup filter_cnvrt = new FilterGroup();
                        // The lower bound is required: Date must be on or after the "Дата с"
                        // answer.
                        filter_cnvrt.Add(new FilterCondition((AccessRightItem)new AccessList((AccessLevel)PaymentOrder.DateProperty), (AccessRightItem)new UserQuery(DataType.DateTime, "Дата с", false, null), ValueKind.GreaterOrEqual));
                        // The Or group lets the upper bound pass either through the Date
                        // comparison or through the second UserQuery with the same caption, built
                        // with true as its third argument.
                        FilterGroup filter_cnvrt_1 = new FilterGroup(FilterOperation.Or);
                        filter_cnvrt_1.Add(new FilterCondition((AccessRightItem)new AccessList((AccessLevel)PaymentOrder.DateProperty), (AccessRightItem)new UserQuery(DataType.DateTime, "Дата по", false, null), ValueKind.LessOrEqual));
                        filter_cnvrt_1.Add(new UserQuery(DataType.DateTime, "Дата по", true, null));
                        filter_cnvrt.Add(filter_cnvrt_1);
                        // Only orders whose FomsPayment equals an empty IES.FOMS_PAYMENT reference
                        // are selected.
                        filter_cnvrt.Add(new FilterCondition((AccessRightItem)new AccessList((AccessLevel)PaymentOrder.FomsPaymentProperty), (AccessRightItem)new ObjectReferenceValue("IES.FOMS_PAYMENT", null, null)));

                        DataRequestArgs request = new DataRequestArgs("IES.PAYMENT_ORDER");
                        List<UserQuery> queries = new List<UserQuery>();
                        // The order matters. Collect gathers every UserQuery in the filter tree,
                        // Ask prompts for them, and Apply writes the answers back into the filter
                        // before it is assigned to the request.
                        QueryParameters.Collect(filter_cnvrt, queries);
                        Dictionary<string, AccessRightItem> values = QueryParameters.Ask(queries);
                        // A null answer set skips the load, so nothing is converted.
                        if (values != null)
                        {
                            QueryParameters.Apply(filter_cnvrt, values);
                            ((IDeadInfoHolder)request).Filter = filter_cnvrt;
                            ObjectList orders = request.Load();
                            if (orders.Count > 0)
                            {
                                // The conversion runs only when at least one order matched. Its
                                // return value is turned into a string with Convert.ToString.
                                Process prcConvert = PaymentProcesses.CreateConvertToFomsPayment(orders);
                                string errors = Convert.ToString(ProcessDispatcher.Send(prcConvert).GetValue(prcConvert));
                                MessageBox.Show(string.Format("", errors));
                            }
                        }
                        p.SetResult(false);
                        break;
                    }
                #endregion
                #region UnLoadSchetsFomsPayment
                // Unloads the federal payment order linked to the target invoice. It uses the same
                // CreateFomsPaymentPath module setting as UnLoadFomsPayment but keeps its own
                // last-folder user setting.
                case "UnLoadSchetsFomsPayment":
                    {
                        string basePath = ModuleSettings.Read(p.GetConfiguration(), "CreateFomsPaymentPath") as string;
                        if (basePath == null)
                        {
                            // The counter is reset here as in UnLoadFomsPayment but not
                            // decremented in this case, so this reset affects the messages the
                            // next UnLoadFomsPayment calls show.
                            pendingUnloadCount = PaymentStatistics.GetFomsPaymentCount(p.GetConfiguration());
                            FolderBrowserDialog flds = new FolderBrowserDialog();
                            NameValueCollection reg = UserSettings.Values;
                            string strInit = reg != null ? reg["UnLoadSchetsFomsPaymentPath"] : null;
                            if (strInit != null && !string.IsNullOrEmpty(strInit))
                            {
                                flds.SelectedPath = strInit;
                            }
                            if (flds.ShowDialog() == DialogResult.OK)
                            {
                                UserSettings.Values["UnLoadSchetsFomsPaymentPath"] = flds.SelectedPath;
                                basePath = flds.SelectedPath;
                            }
                            else
                            {
                                basePath = String.Empty;
                            }
                            // Writing to the shared key means a folder chosen or cancelled here is
                            // also what UnLoadFomsPayment finds on its next call.
                            ModuleSettings.Write(p.GetConfiguration(), "CreateFomsPaymentPath", basePath);

                        }
                        if (basePath != String.Empty)
                        {
                            MtrSchet schet = (MtrSchet)p.Target();
                            DataRequestArgs request = new DataRequestArgs("IES.PAYMENT_ORDER");
                            ((IDeadInfoHolder)request).Filter = new FilterCondition((AccessRightItem)new AccessList((AccessLevel)PaymentOrder.SchetProperty), (AccessRightItem)new ObjectReferenceValue((BusinessObject)schet, null));
                            ObjectList orders = request.Load();
                            if (orders.Count > 0)
                            {
                                PaymentOrder order = null;
                                // With more than one order for the invoice the user picks one from
                                // a list filtered by the same invoice. Closing the picker without
                                // a choice leaves order null, and nothing is written.
                                if (orders.Count > 1)
                                {
                                    MenuEntry selection = new MenuEntry();
                                    ((ICodedObject)selection).EntityType = "IES.PAYMENT_ORDER";
                                    selection.RowFilter = new FilterCondition((AccessRightItem)new AccessList((AccessLevel)PaymentOrder.SchetProperty), (AccessRightItem)new ObjectReferenceValue((BusinessObject)schet, null));
                                    BusinessObject chosen = SelectionService.SelectObject(selection);
                                    if (chosen != null)
                                    {
                                        order = (PaymentOrder)chosen;
                                    }
                                }
                                else
                                {
                                    // Exactly one match is used directly, with no prompt.
                                    order = (PaymentOrder)orders[0];
                                }
                                if (order != null)
                                {
                                    // The process result holds the file bytes, and ParamName holds
                                    // the file name. The file is written into the stored folder.
                                    Process prc = PaymentProcesses.CreateUnloadSchetFomsPayment(order);
                                    ProcessOutput prOut = ProcessDispatcher.Send(prc);
                                    byte[] buf = (byte[])prOut.GetValue(prc);
                                    string fn = (string)prOut.GetValue("ParamName");

                                    File.WriteAllBytes(Path.Combine(basePath, fn), buf);
                                }
                            }
                            else
                            {
                                MessageBox.Show("Счёт не содержит федеральных платёжный поручений", "Сохранение фед. платёжек");
                            }
                        }
                        p.SetResult(false);
                        break;
                    }
                #endregion
                #region SetSchetToOrder
                // Lets the user pick an invoice and links it to the target payment order, then
                // saves the order.
                case "SetSchetToOrder":
                    {
                        // The result is set first so that the early break after a cancelled picker
                        // still leaves it set.
                        p.SetResult(false);
                        MenuEntry selection = new MenuEntry();
                        ((ICodedObject)selection).EntityType = "IES.MTR_SCHET";
                        BusinessObject chosen = SelectionService.SelectObject(selection);
                        if (chosen == null) break;
                        PaymentOrder selectedForm = (PaymentOrder)p.Target();
                        selectedForm.Schet = (MtrSchet)chosen;
                        EntityStore.Save(selectedForm);

                        break;
                    }
                #endregion
                #region ClearSchetFromOrder
                // Removes the target order's invoice link and saves at once, without asking for
                // confirmation.
                case "ClearSchetFromOrder":
                    {
                        p.SetResult(false);
                        PaymentOrder selectedForm = (PaymentOrder)p.Target();
                        selectedForm.Schet = null;
                        EntityStore.Save(selectedForm);
                        break;
                    }
                #endregion
                #region LoadPaymentTreasury
                // Same flow as LoadFomsPaymentTFOMS with import type 27. Only the returned files
                // are used.
                case "LoadPaymentTreasury":
                    {
                        OpenFileDialog dl = new OpenFileDialog();
                        dl.Multiselect = false;
                        dl.FileName = "";
                        if (dl.ShowDialog() == DialogResult.OK)
                        {
                            byte[] data = File.ReadAllBytes(dl.FileName);
                            if (data.Length != 0)
                            {
                                ImportProcess fi = (ImportProcess)EntityFactory.CreateEntity("IES.PROCESS_IMPORT_OBJECT", true);
                                fi.ConfigId.Value = 0;
                                fi.State.Value = 0;
                                fi.ImportType.Value = 27;
                                fi.SetFileData(data, false);
                                fi.FileName.Value = Path.GetFileName(dl.FileName);

                                ImportResult fi_out = ImportService.Execute(fi, null);
                                if (fi_out != null && fi_out.Files.Count > 0)
                                {
                                    FolderBrowserDialog fl = new FolderBrowserDialog();
                                    fl.ShowNewFolderButton = true;
                                    fl.SelectedPath = Path.GetDirectoryName(dl.FileName);
                                    if (fl.ShowDialog() == DialogResult.OK)
                                    {
                                        string pathbutch = fl.SelectedPath;
                                        foreach (string fn in fi_out.Files.Keys)
                                        {
                                            File.WriteAllText(Path.Combine(pathbutch, fn), (string)fi_out.Files[fn].Content, Encoding.GetEncoding(1251));
                                        }
                                    }
                                }
                            }
                        }
                        p.SetResult(false);
                        break;
                    }
                #endregion
                #region UnloadPaymentPackFile
                // Asks for an output folder, then for filter values, loads the matching payment
                // orders and writes each file produced by the pack unload process into that
                // folder.
                case "UnloadPaymentPackFile":
                    {
                        FolderBrowserDialog flds = new FolderBrowserDialog();
                        NameValueCollection reg = UserSettings.Values;
                        string strInit = reg != null ? reg["UnloadPaymentPackFilePath"] : null;
                        if (strInit != null && !string.IsNullOrEmpty(strInit))
                        {
                            flds.SelectedPath = strInit;
                        }

                        // The folder is remembered in the user's settings before any filter
                        // prompts. Cancelling the later prompts still keeps that folder.
                        if (flds.ShowDialog() == DialogResult.OK)
                        {
                            UserSettings.Values["UnloadPaymentPackFilePath"] = flds.SelectedPath;

                            // Six criteria are combined in an outer group. Each single-value
                            // criterion is an Or group that passes when the field matches the
                            // answer, when the answer equals an empty-string constant (a blank
                            // answer), or through a Boolean UserQuery with the same caption.
                            FilterGroup filter_pack = new FilterGroup();

                            FilterGroup filter_pack_1 = new FilterGroup(FilterOperation.Or);
                            // The invoice number is reached through the order's Schet and then the
                            // Number property, so orders without an invoice cannot match a
                            // non-blank number.
                            filter_pack_1.Add(new FilterCondition((AccessRightItem)new AccessList(new AccessRightItem[] { PaymentOrder.SchetProperty, AccessRights.NumberProperty }), (AccessRightItem)new UserQuery(DataType.String, "Номер счета", false, null)));
                            filter_pack_1.Add(new FilterCondition((AccessRightItem)new UserQuery(DataType.String, "Номер счета", false, null), (AccessRightItem)new BoolValue((object)"")));
                            filter_pack_1.Add(new UserQuery(DataType.Boolean, "Номер счета", true, null));
                            filter_pack.Add(filter_pack_1);

                            FilterGroup filter_pack_2 = new FilterGroup(FilterOperation.Or);
                            // The ConstantValue in the path names IES.MTR_SCHET as the type to
                            // follow through Schet before TerritoryOkato is read.
                            filter_pack_2.Add(new FilterCondition((AccessRightItem)new AccessList(new AccessRightItem[] { PaymentOrder.SchetProperty, new ConstantValue("IES.MTR_SCHET"), MtrSchet.TerritoryOkatoProperty }), (AccessRightItem)new UserQuery(DataType.String, "ОКАТО территории", false, null)));
                            filter_pack_2.Add(new FilterCondition((AccessRightItem)new UserQuery(DataType.String, "ОКАТО территории", false, null), (AccessRightItem)new BoolValue((object)"")));
                            filter_pack_2.Add(new UserQuery(DataType.Boolean, "ОКАТО территории", true, null));
                            filter_pack.Add(filter_pack_2);

                            // The issue date range has two independent Or groups, so the "с" and
                            // "по" bounds can each be left out on their own.
                            FilterGroup filter_pack_3 = new FilterGroup();
                            FilterGroup filter_pack_3_from = new FilterGroup(FilterOperation.Or);
                            filter_pack_3_from.Add(new FilterCondition((AccessRightItem)new AccessList(new AccessRightItem[] { PaymentOrder.SchetProperty, AccessRights.DateProperty }), (AccessRightItem)new UserQuery(DataType.DateTime, "Дата выставления с", false, null), ValueKind.GreaterOrEqual));
                            filter_pack_3_from.Add(new UserQuery(DataType.Boolean, "Дата выставления с", true, null));
                            filter_pack_3.Add(filter_pack_3_from);
                            FilterGroup filter_pack_3_to = new FilterGroup(FilterOperation.Or);
                            filter_pack_3_to.Add(new FilterCondition((AccessRightItem)new AccessList(new AccessRightItem[] { PaymentOrder.SchetProperty, AccessRights.DateProperty }), (AccessRightItem)new UserQuery(DataType.DateTime, "Дата выставления по", false, null), ValueKind.LessOrEqual));
                            filter_pack_3_to.Add(new UserQuery(DataType.Boolean, "Дата выставления по", true, null));
                            filter_pack_3.Add(filter_pack_3_to);
                            filter_pack.Add(filter_pack_3);

                            FilterGroup filter_pack_4 = new FilterGroup(FilterOperation.Or);
                            filter_pack_4.Add(new FilterCondition((AccessRightItem)new AccessList((AccessLevel)PaymentOrder.StatementNumberProperty), (AccessRightItem)new UserQuery(DataType.String, "Номер выписки", false, null)));
                            filter_pack_4.Add(new FilterCondition((AccessRightItem)new UserQuery(DataType.String, "Номер выписки", false, null), (AccessRightItem)new BoolValue((object)"")));
                            filter_pack_4.Add(new UserQuery(DataType.Boolean, "Номер выписки", true, null));
                            filter_pack.Add(filter_pack_4);

                            // The statement date bounds have no empty-string branch. Their third
                            // member is a DateTime UserQuery, not a Boolean one as in the issue
                            // date groups.
                            FilterGroup filter_pack_5 = new FilterGroup();
                            FilterGroup filter_pack_5_from = new FilterGroup(FilterOperation.Or);
                            filter_pack_5_from.Add(new FilterCondition((AccessRightItem)new AccessList((AccessLevel)PaymentOrder.StatementDateProperty), (AccessRightItem)new UserQuery(DataType.DateTime, "Дата выписки с", false, null), ValueKind.GreaterOrEqual));
                            filter_pack_5_from.Add(new UserQuery(DataType.DateTime, "Дата выписки с", true, null));
                            filter_pack_5.Add(filter_pack_5_from);
                            FilterGroup filter_pack_5_to = new FilterGroup(FilterOperation.Or);
                            filter_pack_5_to.Add(new FilterCondition((AccessRightItem)new AccessList((AccessLevel)PaymentOrder.StatementDateProperty), (AccessRightItem)new UserQuery(DataType.DateTime, "Дата выписки по", false, null), ValueKind.LessOrEqual));
                            filter_pack_5_to.Add(new UserQuery(DataType.DateTime, "Дата выписки по", true, null));
                            filter_pack_5.Add(filter_pack_5_to);
                            filter_pack.Add(filter_pack_5);

                            FilterGroup filter_pack_6 = new FilterGroup(FilterOperation.Or);
                            // The file name is matched with Like against the FileName of the
                            // order's pack, so the pattern rules follow the filter engine's Like.
                            filter_pack_6.Add(new FilterCondition((AccessRightItem)new AccessList(new AccessRightItem[] { PaymentOrder.PackProperty, PathKind.FileNameProperty }), (AccessRightItem)new UserQuery(DataType.String, "Имя файла", false, null), ValueKind.Like));
                            filter_pack_6.Add(new FilterCondition((AccessRightItem)new UserQuery(DataType.String, "Имя файла", false, null), (AccessRightItem)new BoolValue((object)"")));
                            filter_pack_6.Add(new UserQuery(DataType.Boolean, "Имя файла", true, null));
                            filter_pack.Add(filter_pack_6);

                            // ActAttributeRule is attached to the request before loading.
                            DataRequestArgs request = new DataRequestArgs("IES.PAYMENT_ORDER");
                            request.AddRule(new ActAttributeRule());
                            // The preloads fetch the sender and receiver organization names
                            // through the invoice, and the linked federal payment's PaymentIs
                            // flag, together with the orders.
                            request.Preload.Add(new AccessList(new AccessRightItem[] { PaymentOrder.SchetProperty, new ConstantValue("IES.MTR_SCHET"), MtrSchet.SenderProperty, Organization.NameProperty }));
                            request.Preload.Add(new AccessList(new AccessRightItem[] { PaymentOrder.SchetProperty, new ConstantValue("IES.MTR_SCHET"), MtrSchet.ReceiverProperty, Organization.NameProperty }));
                            request.Preload.Add(new AccessList(new AccessRightItem[] { PaymentOrder.FomsPaymentProperty, FomsPayment.PaymentIsProperty }));

                            // The same Collect, Ask, Apply sequence as ConvertToFomsPayment. A
                            // null answer set skips the load and writes nothing.
                            List<UserQuery> queries = new List<UserQuery>();
                            QueryParameters.Collect(filter_pack, queries);
                            Dictionary<string, AccessRightItem> values = QueryParameters.Ask(queries);

                            if (values != null)
                            {
                                QueryParameters.Apply(filter_pack, values);
                                ((IDeadInfoHolder)request).Filter = filter_pack;
                                ObjectList orders = request.Load();
                                if (orders.Count > 0)
                                {
                                    Process prc = PaymentProcesses.CreateUnloadPaymentPack(orders);
                                    ProcessOutput prOut = ProcessDispatcher.Send(prc);

                                    // totalTowrite counts the files written, which is the number
                                    // shown to the user.
                                    int totalTowrite = 0;

                                    // The process result is cast to a dictionary from file name to
                                    // bytes. Each entry is written into the chosen folder,
                                    // replacing any file of the same name.
                                    foreach (KeyValuePair<string, byte[]> file in (Dictionary<string, byte[]>)prOut.GetValue(prc))
                                    {
                                        File.WriteAllBytes(Path.Combine(flds.SelectedPath, file.Key), file.Value);
                                        totalTowrite++;
                                    }

                                    MessageBox.Show(string.Format("Выгружено {0} платёжных поручений", (object)totalTowrite));
                                }
                            }
                        }
                        p.SetResult(false);
                        break;
                    }
                #endregion
                // Commands this module does not handle return without calling SetResult, leaving p
                // as it was received.
                default: return;
            }
        }

        /// <summary>
        /// Adds context menu items by the selected object's type, the command string and the
        /// selector context. The command names used here must match bindings in GetProcessCommands.
        /// </summary>
        public void AddContextMenuItems(MenuNode root, BusinessObject svi, string command, ActionContext selector)
        {
            // Both pack types get the accounting unload item, but only in the operator context.
            if ((svi is RepaymentPack) || (svi is FomsPaymentPack))
            {
                if (command == "operator")
                {
                    MenuBuilder.AddItem(root, MenuBuilder.CreateItem("Выгрузить платежное поручение для бухгалтерии", "UnloadPayOrderBUH"), null, null);
                }
            }
            if ((svi is MtrSchet) && command == "operator")
            {
                MenuBuilder.AddItem(root, MenuBuilder.CreateItem("Выгрузить Федеральное платёжное поручение", "UnLoadSchetsFomsPayment"), null, null);
            }
            // Federal payments get their unload item in every context, not only operator.
            if (svi is FomsPayment)
            {
                MenuBuilder.AddItem(root, MenuBuilder.CreateItem("Выгрузить платёжное поручение", "UnLoadFomsPayment"), null, null);
            }

            // The two SetStatus calls run whenever the command string starts with
            // SelectExistingPayments, whether or not manual orders are on.
            PaymentOrder poor_target = svi as PaymentOrder;
            if (poor_target != null)
            {
                if (command != null && command.StartsWith("SelectExistingPayments"))
                {
                    MenuBuilder.SetStatus(root, BusinessObject.Monitor);
                    MenuBuilder.SetStatus(root, BusinessObject.Expertise2);
                }
                // Without manual orders, PaymentOrder objects get no link items.
                if (manualOrderEnabled)
                {
                    // With no selector context, both link items are offered together and the
                    // method returns.
                    if (selector == ActionContext.None)
                    {
                        MenuBuilder.AddItem(root, MenuBuilder.CreateItem("Указать счет", "SetSchetToOrder"), null, null);
                        MenuBuilder.AddItem(root, MenuBuilder.CreateItem("Удалить ссылку на счет", "ClearSchetFromOrder"), null, null);
                        return;
                    }
                    // In any other context, only orders linked to a federal payment get an item.
                    // An order with no invoice gets "Указать счет", and one that has an invoice
                    // gets "Удалить ссылку на счет".
                    if (poor_target.FomsPayment != null)
                    {
                        if (poor_target.Schet == null)
                        {
                            MenuBuilder.AddItem(root, MenuBuilder.CreateItem("Указать счет", "SetSchetToOrder"), null, null);
                            return;
                        }
                        MenuBuilder.AddItem(root, MenuBuilder.CreateItem("Удалить ссылку на счет", "ClearSchetFromOrder"), null, null);
                    }
                }
            }
        }


    }
}
