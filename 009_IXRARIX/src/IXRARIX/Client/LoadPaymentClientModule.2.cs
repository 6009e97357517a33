/*
 * Adds payment-order menu and toolbar commands, declares the processes it handles, runs those
 * processes on the client and adds per-object context commands. CreateCommands reads the feature
 * table and stores the manual order attachment flag, which GetDesiredFeatures and CreateReports
 * later read to decide whether to offer the attach and detach schet commands. ProcessCommand
 * dispatches on the process name. It opens forms, imports files through ImportDataProcess or
 * Utils.LoadSelectedFile, and builds parameterised queries over IES.PAYMENT_ORDER whose results go
 * to PaymentOrderXmlProcess, writing the returned bytes into a folder.
 */
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Client.Configs;
using GEst.Common;
using GEst.Database;
using GEst.Expression;
using GEst.Security.Client.Entities;
using IXRARIX;
using IXRARIX.Client;
using IXRARIX.Client.LookUp;
using IXRARIX.Client.SpecialControls;
using IXRARIX.Entities;
using IXRARIX.Entities.Lookup;
using IXRARIX.Processes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using IXRARIX.Client.Interfaces;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Common;
using Utils = IXRARIX.Client.Utils;
using Path = GEst.Expression.Path;
using System.ComponentModel;
using GEst.Client.EntityForms;

namespace IXRARIX.Client
{
    partial class LoadPaymentClientModule:
        ClientModuleBase,
        IReportsCreator
    {
        /// <summary>
        /// True when the module processor reports the IES module ContractClientModule as loaded; a
        /// new ModuleInfo is built on every read.
        /// </summary>
        public static bool IsLoaded => ClientModulesProcessor.IsModuleLoaded(new ModuleInfo("IES", "ContractClientModule"));

        /// <summary>
        /// The attachment flag is stored before any command is built, because GetDesiredFeatures
        /// and CreateReports read the same flag later and see whatever value it holds when they
        /// run.
        /// </summary>
        public override void CreateCommands(CommandCollection commands, Hashtable features)
        {
            // Only the presence of the key counts: any non-null value, even false, turns the flag
            // on.
            ManualOrderAttachmentEnable = features["ManualOrderAttachmentEnable"] != null;
            // The group is looked up by a slash-separated menu path, and all three list commands
            // below are added under it.
            CommandCollection group = commands["Счета-реестры/Межтерриториальные счета/Платежные поручения"];
            // The incoming and outgoing lists open the same IES.FOMS_PAYMENT kind. They differ
            // only in caption, procedure name and the PaymentIs enum value their filter fixes: 0
            // here, 1 for the outgoing list.
            var filterIncoming = new FilterComposition(new Path(FOMS_PAYMENT.sichPaymentIs), new EnumValue(0, "IES.FOMS_PAYMENT", "PaymentIs"));
            group.Add(CommandHelper.Prepare(Command.FromRequest(new FormRequest {
                Caption = "Платежные поручения входящие",
                Kind = "IES.FOMS_PAYMENT",
                IsDefault = true,
                MenuImage = "COLOR_TYPE",
                ProcedureName = "Payment_IN",
                Filter = filterIncoming
            })));
            var filterOutgoing = new FilterComposition(new Path(FOMS_PAYMENT.sichPaymentIs), new EnumValue(1, "IES.FOMS_PAYMENT", "PaymentIs"));
            group.Add(CommandHelper.Prepare(Command.FromRequest(new FormRequest {
                Caption = "Платежные поручения исходящие",
                Kind = "IES.FOMS_PAYMENT",
                IsDefault = true,
                MenuImage = "COLOR_TYPE",
                ProcedureName = "Payment_OUT",
                Filter = filterOutgoing
            })));

            // The bookkeeping list of IES.PAYMENT_ORDER has no filter and appears only with manual
            // attachment enabled, matching the attach and detach commands offered in
            // GetDesiredFeatures and CreateReports.
            if (ManualOrderAttachmentEnable) {
                group.Add(CommandHelper.Prepare(Command.FromRequest(new FormRequest {
                    Caption = "Платежные поручения бухгалтерия",
                    Kind = "IES.PAYMENT_ORDER",
                    IsDefault = true,
                    MenuImage = "COLOR_TYPE",
                    ProcedureName = "Payment_LOCAL",
                })));
            }
            // Each toolbar button is added only when the feature table holds its command name as a
            // key. A missing key hides the button, while ProcessCommand still has a case for that
            // name.
            CommandCollection gPayments = commands["ТулбарДляОператоров"];
            if (features[LoadPaymentTreasury] != null) {
                gPayments.Add(new Command("Загрузка платёжек казначейства", LoadPaymentTreasury),"IES.Client", "IES.Client.Resources.document_revert.ico", CommandImageDirection.Left);
            }
            if (features[LoadPayOrderBUH] != null) {
                gPayments.Add(new Command("Загрузка платежных поручений(рег.)", LoadPayOrderBUH), "IES.Client", "IES.Client.Resources.document_revert.ico", CommandImageDirection.Left);
            }
            if (features[LoadFomsPaymentTFOMS] != null) {
                gPayments.Add(new Command("Загрузка сведений об оплате(фед.)", LoadFomsPaymentTFOMS), "IES.Client", "IES.Client.Resources.download.ico", CommandImageDirection.Left);
            }
            if (features[ConvertToFomsPayment] != null) {
                gPayments.Add(new Command("Создать Федеральные платежные поручения", ConvertToFomsPayment), "IES.Client", "IES.Client.Resources.download.ico", CommandImageDirection.Left);
            }
            if (features[UnloadPaymentPackFile] != null) {
                gPayments.Add(new Command("Выгрузка платёжных поручений(рег.)", UnloadPaymentPackFile), "IES.Client", "IES.Client.Resources.download.ico", CommandImageDirection.Left);
            }
        }

        /// <summary>
        /// Entries with a null second argument carry no entity kind. The others are tied to a kind,
        /// such as the federal payment unload to IES.FOMS_PAYMENT and the schet unload to
        /// IES.MTR_SCHET.
        /// </summary>
        public override List<ModuleCommand> GetDesiredFeatures()
        {
            List<ModuleCommand> result = base.GetDesiredFeatures();
            result.Add(new ModuleCommand(LoadPayOrderBUH, null));
            result.Add(new ModuleCommand(LoadFomsPaymentTFOMS, null));
            result.Add(new ModuleCommand(UnloadPayOrderBUH, null));
            result.Add(new ModuleCommand(ConvertToFomsPayment, null));
            result.Add(new ModuleCommand(LoadPaymentTreasury, null));
            result.Add(new ModuleCommand(UnloadPaymentPackFile, null));
            result.Add(new ModuleCommand("COMMAND_OPEN_FORM", "IES.PAYMENT_DATA"));
            result.Add(new ModuleCommand("COMMAND_OPEN_FORM", "IES.FOMS_PAYMENT"));
            result.Add(new ModuleCommand(UnLoadFomsPayment, "IES.FOMS_PAYMENT"));
            result.Add(new ModuleCommand(UnLoadSchetsFomsPayment, "IES.MTR_SCHET"));

            // The attach and detach commands are declared only when CreateCommands found their
            // feature key.
            if (ManualOrderAttachmentEnable)
            {
                result.Add(new ModuleCommand(SetSchetToOrder, "IES.PAYMENT_ORDER"));
                result.Add(new ModuleCommand(ClearSchetFromOrder, "IES.PAYMENT_ORDER"));
            }
            return result;
        }

        /// <summary>
        /// Each named case sets SendOnServer to false before it breaks, so the work is done here on
        /// the client. Unknown names fall to default and leave the process untouched.
        /// </summary>
        public override void ProcessCommand(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                // Only IES.PAYMENT_DATA and IES.FOMS_PAYMENT objects get a form. Any other kind,
                // or an object that is not a DataObject, leaves form null and nothing opens.
                case "COMMAND_OPEN_FORM":
                    DataObject open_object = null;
                    IForm form = null;
                    if (process.Object is DataObject)
                    {
                        open_object = (DataObject)process.Object; ;
                        switch (open_object.EntityName().TypeName())
                        {
                            case "IES.PAYMENT_DATA":
                                form = new PaymentDataForm();
                                break;
                            case "IES.FOMS_PAYMENT":
                                form = new PaymentFomsForm();
                                break;
                        }
                    }
         
                    if (form != null)
                    {
                        form.Data = open_object;
                        // The form is not shown here. Instead, a child COMMAND_OPEN_FORM process
                        // carrying the form and its data is added to the current process.
                        process.Add(new Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    break;
                // Imports a payment order file through ImportDataProcess, then requires every
                // order of the resulting pack to have a schet.
                case LoadPayOrderBUH:
                    System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                    ofd.Multiselect = true;
                    ofd.Filter = "Все файлы (*.*)|*.*|ZIP-OMS файл (*.zip;*.oms)|*.zip;*.oms|XML файл (*.xml)|*.xml";
                    if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // An empty file is skipped without a message, and control still reaches
                        // the SendOnServer line below.
                        byte[] data = File.ReadAllBytes(ofd.FileName);
                        if (data.Length > 0)
                        {
                            // A fresh IES.PROCESS_IMPORT_OBJECT is loaded, and its source, type
                            // and mode values are set before LoadFile. Only the file name, without
                            // its folder, is stored on it.
                            var obj = (PROCESS_IMPORT_OBJECT)DataObject.LoadDataObject("IES.PROCESS_IMPORT_OBJECT", true);
                            obj.LoadFrom.Value = 0;obj.LoadType.Value = 0;obj.LoadMode.Value = 10;
                            obj.LoadFile(data, false);
                            obj.Filename.Value=System.IO.Path.GetFileName(ofd.FileName);

                            var ret=ImportDataProcess.Run(obj,null);
                            // The pack check runs only when the import returned both a Tag and an
                            // object, and that object is a PAYMENT_ORDER_PACK_FILE. Otherwise
                            // control falls through to saving any returned files.
                            if (ret.Tag != null && ret.obj!=null)
                            {
                                PAYMENT_ORDER_PACK_FILE pack = ret.obj as PAYMENT_ORDER_PACK_FILE;
                                if (pack != null)
                                {
                                    var files = (ResultEntityList)ret.Tag;
                                    // The id array takes the runtime type of the first entity's
                                    // id. For example, three entities with Int64 ids give an Int64
                                    // array of length 3, filled in list order for the NotIn
                                    // filter.
                                    Array uploadedPaymentIds = Array.CreateInstance(files[0].GetId().GetType(), files.Count);
                                    
                                    for (int i = 0; i < uploadedPaymentIds.Length; i++)
                                    {
                                        uploadedPaymentIds.SetValue(files[i].GetId(), i);
                                    }
                                    // Both conditions sit in one group: orders not among the ids
                                    // just imported and having no schet.
                                    var filter = new FilterGroup();
                                    filter.Add(new FilterComposition(new Path(PAYMENT_ORDER.siaPaymentOrderID), new ConstantValue(uploadedPaymentIds), ComparisonOperator.NotIn));
                                    filter.Add(new FilterComposition(new Path(PAYMENT_ORDER.sipSchet), new ConstantValue(null)));

                                    var paymentorder = new FormRequest
                                    {
                                        Kind = "IES.PAYMENT_ORDER",
                                        Filter = filter,
                                        IsMultiSelect = false,
                                        ProcedureName = "PaymentOrderWithoutSchet"
                                    };
                                    // The list runs with ForceModal set and single selection. The
                                    // pack check below queries the database only after Run
                                    // returns.
                                    var proc = StartProcessFactory.Start(paymentorder);

                                    proc.SetParameterValue("ForceModal", true);
                                    proc.Run();

                                    // Finds orders that belong to the imported pack and still have
                                    // no schet.
                                    var paymentOrdwithoutSchet = new SimpleSelectQuery("IES.PAYMENT_ORDER");
                                    var expForFilter = new FilterGroup();
                                    expForFilter.Add(new FilterComposition(PAYMENT_ORDER.sipPaymentOrderPackFile, new ObjectValue(pack, null)));
                                    expForFilter.Add(new FilterComposition(PAYMENT_ORDER.sipSchet, new ConstantValue(null)));
                                    paymentOrdwithoutSchet.Filter = expForFilter;
                                    
                                    var arrPaymentOrdwithoutSchet = paymentOrdwithoutSchet.Run();
                                    // If any such order remains, the whole pack is deleted after a
                                    // warning. For example, a pack of five orders with one
                                    // unlinked order is removed entirely.
                                    if (arrPaymentOrdwithoutSchet.Count > 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show("Остались платёжные поручения, у которых не проставлен счёт, весь пакет будет удален!");
                                        pack.DeleteObject();
                                    }
                                    process.SendOnServer = false;
                                    // This break leaves the whole switch, so a pack import never
                                    // reaches the file saving below.
                                    break;
                                }
                            }
                            // Files returned by the import are handed to Utils together with the
                            // chosen file path.
                            if (ret.Files.Count > 0)
                            {
                                Utils.SaveFilesOnDisk(ret, ofd.FileName, null, null);
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
                case LoadFomsPaymentTFOMS:
                    // Delegates to the shared file loader with a .oms filter; no pack check
                    // follows, unlike the bookkeeping import.
                    Utils.LoadSelectedFile("Файл со сведениями об оплате (PL*.oms)|*.oms", 0, 19, false, false, null, null);
                    process.SendOnServer = false;
                    break;
                case UnloadPayOrderBUH:
                    // An empty path means nothing is written. Otherwise the XML process returns
                    // the file bytes under its own process key and the file name under ParamName.
                    string path = Utils.GetPathParamFromProcess(process, "UnloadPayOrderBUHPath", out _);
                    if (path != String.Empty)
                    {
                        Process xmlProcess = PaymentOrderXmlProcess.Create((MTR_SCHET)process.Object);
                        var res = xmlProcess.Run();
                        var file = (byte[])res[xmlProcess];
                        var fileName = (string)res["ParamName"];
                        File.WriteAllBytes(System.IO.Path.Combine(path, fileName), file);
                    }
                    process.SendOnServer = false;
                    break;
                case UnLoadFomsPayment:
                    // countQueries comes from the same helper. countValue is a working copy,
                    // decremented once per call, that decides which confirmation appears.
                    string pathUnLoad = Utils.GetPathParamFromProcess(process,"UnLoadFomsPaymentPath", out var countQueries);
                    int countValue = countQueries;
                    if (pathUnLoad != String.Empty) {
                        countValue--;
                        Process xmlProcess = PaymentOrderXmlProcess.Create((FOMS_PAYMENT)process.Object);
                        ProcessOutput pOut = xmlProcess.Run();
                        object ret = pOut[xmlProcess];
                        // A null result means no file was produced. The user is told the payment
                        // holds no nested schets, and the case exits before writing.
                        if (ret == null) {
                            System.Windows.Forms.MessageBox.Show("Платёжка не содержит вложенных счетов");
                            process.SendOnServer = false;
                            break;
                        }
                        var file = (byte[])pOut[xmlProcess];
                        var fileName = (string)(pOut)["ParamName"];
                        File.WriteAllBytes(System.IO.Path.Combine(pathUnLoad, fileName), file);
                        // Trace: countQueries 1 gives countValue 0 and the count message;
                        // countQueries 0 gives -1 and the single-payment message; countQueries 3
                        // gives 2 and no message.
                        if (countValue == 0) {
                            System.Windows.Forms.MessageBox.Show($"Успешно сохранено {countQueries} федеральных платёжных поручений!", "Сохранение фед. платёжек");
                        }
                        if (countValue == -1) {
                            System.Windows.Forms.MessageBox.Show($"Федеральное платёжное поручение успешно сохранено!", "Сохранение фед. платёжек");
                        }
                    }
                    process.SendOnServer = false;
                    break;
                // Creates federal payments from payment orders selected by a date range the user
                // enters.
                case ConvertToFomsPayment:
                    var filterPaymentOrder = new FilterGroup();
                    // OrderDate must be on or after the Дата с parameter.
                    filterPaymentOrder.Add(new FilterComposition(new Path(PAYMENT_ORDER.siaOrderDate), new SimpleFilterValue(GEst.Common.DataType.dtOnlyDate, "Дата с", false, null), ComparisonOperator.MoreOrEqual));
                    // The upper bound is an OR group: OrderDate on or before Дата по, with the
                    // same-named parameter built with its flag set to true as the alternative.
                    var filterPaymentOrder1 = new FilterGroup(ConcatOperator.OR);
                    filterPaymentOrder1.Add(new FilterComposition(new Path(PAYMENT_ORDER.siaOrderDate), new SimpleFilterValue(GEst.Common.DataType.dtOnlyDate, "Дата по", false, null), ComparisonOperator.LessOrEqual));
                    filterPaymentOrder1.Add(new SimpleFilterValue(GEst.Common.DataType.dtOnlyDate, "Дата по", true, null));
                    filterPaymentOrder.Add(filterPaymentOrder1);
                    // Only orders whose FomsPayment reference matches an IES.FOMS_PAYMENT
                    // ObjectValue holding no object are taken.
                    filterPaymentOrder.Add(new FilterComposition(new Path(PAYMENT_ORDER.sipFomsPayment), new ObjectValue("IES.FOMS_PAYMENT", null, null)));
                    var incomingPaymentOrderQuery = new SimpleSelectQuery("IES.PAYMENT_ORDER");
                    var par = new List<SimpleFilterValue>();
                    // Parameters are collected from the filter tree, their values obtained and
                    // then written back into the same filters. A null set of values skips the
                    // query and the conversion.
                    SimpleFilterValue.GetParameterForFilters(filterPaymentOrder, par);
                    var values = SimpleFilterValue.GetDefaultValuesFromParametersBy_cb_value(par);
                    if (values != null)
                    {
                        SimpleFilterValue.SetValuesForFilters(filterPaymentOrder, values);
                        incomingPaymentOrderQuery.Filter = filterPaymentOrder;
                        
                        var incomingPaymentOrderQueryRes = incomingPaymentOrderQuery.Run();
                        if (incomingPaymentOrderQueryRes.Count > 0)
                        {
                            Process xmlProcess = PaymentOrderXmlProcess.Create(incomingPaymentOrderQueryRes);
                            var res = xmlProcess.Run();
                            // The process result is turned into text and shown as the number of
                            // federal payments created.
                            var file = (string)res[xmlProcess].ToString();
                            System.Windows.Forms.MessageBox.Show($"Создано {file} Федеральных платёжных поручений");
                        }
                    }
                    
                    process.SendOnServer = false;
                    break;
                // Zero linked orders give a message, one order is used directly, and several make
                // the user pick one.
                case UnLoadSchetsFomsPayment:
                    string pathUnLoadFomsPayment = Utils.GetPathParamFromProcess(process, "UnLoadSchetsFomsPaymentPath", out _);
                    if (pathUnLoadFomsPayment != String.Empty)
                    {
                        var filterSchet = (MTR_SCHET)process.Object;
                        var schetsPaymentQuery = new SimpleSelectQuery("IES.PAYMENT_ORDER");
                        schetsPaymentQuery.Filter = new FilterComposition(new Path(PAYMENT_ORDER.sipSchet), new ObjectValue(filterSchet, null));
                        var schetsPaymentQueryRes = schetsPaymentQuery.Run();
                        if (schetsPaymentQueryRes.Count > 0)
                        {
                            PAYMENT_ORDER schet = null;
                            if (schetsPaymentQueryRes.Count > 1)
                            {
                                var schetsPaymentSelectForm = new FormRequest
                                {
                                    Kind = "IES.PAYMENT_ORDER",
                                    Filter = new FilterComposition(new Path(PAYMENT_ORDER.sipSchet), new ObjectValue(filterSchet, null))
                                };
                                // Cancelling the selection leaves schet null, so nothing is
                                // written.
                                var schetsPaymentSelectFormResult = StartProcessFactory.SelectObject(schetsPaymentSelectForm);
                                if (schetsPaymentSelectFormResult != null)
                                {
                                    schet = (PAYMENT_ORDER)schetsPaymentSelectFormResult;
                                }
                            }
                            else
                                schet = (PAYMENT_ORDER)schetsPaymentQueryRes[0];
                            if (schet != null)
                            {
                                // The bytes come back under the process key and the file name
                                // under ParamName, and the file is written into the folder from
                                // the process parameter.
                                Process xmlProcess = PaymentOrderXmlProcess.CreateUnloadSchetPayment(schet);
                                var res = xmlProcess.Run();
                                var file = (byte[])res[xmlProcess];
                                var fileName = (string)res["ParamName"];
                                File.WriteAllBytes(System.IO.Path.Combine(pathUnLoadFomsPayment, fileName), file);
                            }
                        } else
                        {
                            System.Windows.Forms.MessageBox.Show("Счёт не содержит федеральных платёжный поручений", "Сохранение фед. платёжек");
                        }
                    }
                    process.SendOnServer = false;
                    break;
                // SendOnServer is cleared first, so it holds even when the user cancels the schet
                // selection.
                case SetSchetToOrder:
                    process.SendOnServer = false;
                    var fSchet = new FormRequest { Kind = "IES.MTR_SCHET" };
                    var schetOrder = StartProcessFactory.SelectObject(fSchet);
                    if (schetOrder != null)
                    {
                        var order = (PAYMENT_ORDER)process.Object;
                        // The selected object is cast to MTR_SCHET, then to SCHET, before
                        // assignment, and the order is saved at once.
                        order.Schet = (SCHET)(MTR_SCHET)schetOrder;
                        order.Save();
                    }
                    break;
                case ClearSchetFromOrder:
                    process.SendOnServer = false;
                    // Detaching clears the Schet reference and saves immediately, with no
                    // confirmation.
                    var orderClear = (PAYMENT_ORDER)process.Object;
                    orderClear.Schet = null;
                    orderClear.Save();
                    break;
                case LoadPaymentTreasury:
                    // Uses the same shared loader as the federal payment import, but with an .xls
                    // filter and a different numeric argument.
                    Utils.LoadSelectedFile("Файл со сведениями об оплате (*.xls)|*.xls", 0, 27, false, false, null, null);
                    process.SendOnServer = false;
                    break;
                case UnloadPaymentPackFile:
                    // The last folder used is kept in the appSettings key
                    // UnloadPaymentPackFilePath and preselected when present and non-empty.
                    System.Windows.Forms.FolderBrowserDialog sfd = new System.Windows.Forms.FolderBrowserDialog();
                    var filepathExport = ConfigurationManager.AppSettings?["UnloadPaymentPackFilePath"];
                    if (filepathExport != null && !string.IsNullOrEmpty(filepathExport))
                    {
                        sfd.SelectedPath = filepathExport;
                    }
                    if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            // The key is removed before Add, because Add on an existing key of
                            // this collection appends to its value instead of replacing it.
                            // RefreshSection makes the next AppSettings read see the new path.
                            var exeConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                            exeConfig.AppSettings.Settings.Remove("UnloadPaymentPackFilePath");
                            exeConfig.AppSettings.Settings.Add("UnloadPaymentPackFilePath", sfd.SelectedPath);
                            exeConfig.Save(ConfigurationSaveMode.Modified);
                            ConfigurationManager.RefreshSection("appSettings");
                        }
                        catch (ConfigurationErrorsException)
                        {
                        }
                        // A failure to write the configuration is ignored, and the unload still
                        // runs. The top group joins every criterion below with AND. Each OR group
                        // pairs the real comparison with a test of the parameter against an empty
                        // string, so an empty text parameter lets every order pass that criterion.
                        var filter = new FilterGroup();

                        // Matches the number of the linked schet, through Schet then NSCHET,
                        // against Номер счета. The third alternative is the same parameter built
                        // with its flag set to true.
                        var rang = new FilterGroup(ConcatOperator.OR);
                        rang.Add(new FilterComposition(
                            new Path(new Expression[] { IXRARIX.Entities.PAYMENT_ORDER.sipSchet, IXRARIX.Entities.SCHET.siaNSCHET }),
                            new SimpleFilterValue(GEst.Common.DataType.dtString, "Номер счета", false, null)));
                        rang.Add(new FilterComposition(new SimpleFilterValue(GEst.Common.DataType.dtString, "Номер счета", false, null), new ConstantValue("")));
                        rang.Add(new SimpleFilterValue(GEst.Common.DataType.dtBoolean, "Номер счета", true, null));
                        filter.Add(rang);

                        // Casts the schet to IES.MTR_SCHET to reach C_OKATO1, with the same
                        // empty-string alternative.
                        var rang1 = new FilterGroup(ConcatOperator.OR);
                        rang1.Add(new FilterComposition(
                            new Path(new Expression[] { IXRARIX.Entities.PAYMENT_ORDER.sipSchet, new TypeCast("IES.MTR_SCHET"), IXRARIX.Entities.MTR_SCHET.siaC_OKATO1 }),
                            new SimpleFilterValue(GEst.Common.DataType.dtString, "ОКАТО территории", false, null)));
                        rang1.Add(new FilterComposition(new SimpleFilterValue(GEst.Common.DataType.dtString, "ОКАТО территории", false, null), new ConstantValue("")));
                        rang1.Add(new SimpleFilterValue(GEst.Common.DataType.dtBoolean, "ОКАТО территории", true, null));
                        filter.Add(rang1);

                        // Schet date range: each bound is its own OR group inside an AND group, so
                        // the from and to bounds are matched against DSCHET independently.
                        var filterSchetDate = new FilterGroup();
                        var rangSchetDateFrom = new FilterGroup(ConcatOperator.OR);
                        rangSchetDateFrom.Add(new FilterComposition(
                            new Path(new Expression[] { IXRARIX.Entities.PAYMENT_ORDER.sipSchet, IXRARIX.Entities.SCHET.siaDSCHET }),
                            new SimpleFilterValue(GEst.Common.DataType.dtOnlyDate, "Дата выставления с", false, null), ComparisonOperator.MoreOrEqual));
                        rangSchetDateFrom.Add(new SimpleFilterValue(GEst.Common.DataType.dtBoolean, "Дата выставления с", true, null));
                        filterSchetDate.Add(rangSchetDateFrom);
                        var rangSchetDateTo = new FilterGroup(ConcatOperator.OR);
                        rangSchetDateTo.Add(new FilterComposition(
                            new Path(new Expression[] { IXRARIX.Entities.PAYMENT_ORDER.sipSchet, IXRARIX.Entities.SCHET.siaDSCHET }),
                            new SimpleFilterValue(GEst.Common.DataType.dtOnlyDate, "Дата выставления по", false, null), ComparisonOperator.LessOrEqual));
                        rangSchetDateTo.Add(new SimpleFilterValue(GEst.Common.DataType.dtBoolean, "Дата выставления по", true, null));
                        filterSchetDate.Add(rangSchetDateTo);
                        filter.Add(filterSchetDate);

                        // Matches the statement number of the order, with the same empty-string
                        // alternative.
                        var rang2 = new FilterGroup(ConcatOperator.OR);
                        rang2.Add(new FilterComposition(
                            new Path(IXRARIX.Entities.PAYMENT_ORDER.siaNumberTreasure),
                            new SimpleFilterValue(GEst.Common.DataType.dtString, "Номер выписки", false, null)));
                        rang2.Add(new FilterComposition(new SimpleFilterValue(GEst.Common.DataType.dtString, "Номер выписки", false, null), new ConstantValue("")));
                        rang2.Add(new SimpleFilterValue(GEst.Common.DataType.dtBoolean, "Номер выписки", true, null));
                        filter.Add(rang2);

                        // Statement date range on TreasureDate, built like the schet date range.
                        var filterTreasureDate = new FilterGroup();
                        var rangTreasureDateFrom = new FilterGroup(ConcatOperator.OR);
                        rangTreasureDateFrom.Add(new FilterComposition(
                            new Path(IXRARIX.Entities.PAYMENT_ORDER.siaTreasureDate),
                            new SimpleFilterValue(GEst.Common.DataType.dtOnlyDate, "Дата выписки с", false, null), ComparisonOperator.MoreOrEqual));
                        rangTreasureDateFrom.Add(new SimpleFilterValue(GEst.Common.DataType.dtOnlyDate, "Дата выписки с", true, null));
                        filterTreasureDate.Add(rangTreasureDateFrom);
                        var rangTreasureDateTo = new FilterGroup(ConcatOperator.OR);
                        rangTreasureDateTo.Add(new FilterComposition(
                            new Path(IXRARIX.Entities.PAYMENT_ORDER.siaTreasureDate),
                            new SimpleFilterValue(GEst.Common.DataType.dtOnlyDate, "Дата выписки по", false, null), ComparisonOperator.LessOrEqual));
                        rangTreasureDateTo.Add(new SimpleFilterValue(GEst.Common.DataType.dtOnlyDate, "Дата выписки по", true, null));
                        filterTreasureDate.Add(rangTreasureDateTo);
                        filter.Add(filterTreasureDate);

                        // Compares the file name of the pack the order came from using the Like
                        // operator, with the same empty-string alternative.
                        var rang3 = new FilterGroup(ConcatOperator.OR);
                        rang3.Add(new FilterComposition(
                            new Path(new Expression[] { IXRARIX.Entities.PAYMENT_ORDER.sipPaymentOrderPackFile, RaldaVia.Entities.FILE.siaName }),
                            new SimpleFilterValue(GEst.Common.DataType.dtString, "Имя файла", false, null), ComparisonOperator.Like));
                        rang3.Add(new FilterComposition(new SimpleFilterValue(GEst.Common.DataType.dtString, "Имя файла", false, null), new ConstantValue("")));
                        rang3.Add(new SimpleFilterValue(GEst.Common.DataType.dtBoolean, "Имя файла", true, null));
                        filter.Add(rang3);

                        var paymentOrderQuery = new SimpleSelectQuery("IES.PAYMENT_ORDER");
                        // The result items are replaced with a fresh collection of three paths:
                        // the TF_KOD of the schet's incoming and outgoing TFOMS, and the PaymentIs
                        // of the linked federal payment. The rows handed to CreateUnloadPayment
                        // therefore carry these values.
                        paymentOrderQuery.SetResultItems(new ResultItemCollection());
                        paymentOrderQuery.GetResultItems().Add(new Path(new Expression[] { IXRARIX.Entities.PAYMENT_ORDER.sipSchet, new TypeCast("IES.MTR_SCHET"), IXRARIX.Entities.MTR_SCHET.sipTFOMS_IN, F001_TFOMS.siaTF_KOD }));
                        paymentOrderQuery.GetResultItems().Add(new Path(new Expression[] { IXRARIX.Entities.PAYMENT_ORDER.sipSchet, new TypeCast("IES.MTR_SCHET"), IXRARIX.Entities.MTR_SCHET.sipTFOMS_OUT, F001_TFOMS.siaTF_KOD }));
                        paymentOrderQuery.GetResultItems().Add(new Path(new Expression[] { IXRARIX.Entities.PAYMENT_ORDER.sipFomsPayment, FOMS_PAYMENT.sichPaymentIs }));

                        var parameters = new List<SimpleFilterValue>();
                        SimpleFilterValue.GetParameterForFilters(filter, parameters);
                        var dfv = SimpleFilterValue.GetDefaultValuesFromParametersBy_cb_value(parameters);
                        // As in the conversion case, a null set of parameter values skips the
                        // query.
                        if (dfv != null)
                        {
                            SimpleFilterValue.SetValuesForFilters(filter, dfv);
                            paymentOrderQuery.Filter = filter;
                            var paymentOrders = paymentOrderQuery.Run();
                            if (paymentOrders.Count > 0)
                            {
                                // The process returns a dictionary from file name to bytes. Each
                                // entry is written into the chosen folder, overwriting any file of
                                // the same name, and c counts the entries for the message.
                                Process p = PaymentOrderXmlProcess.CreateUnloadPayment(paymentOrders);
                                var res = p.Run();
                                int c = 0;
                                foreach (var dt in (Dictionary<string, byte[]>)res[p])
                                {
                                    File.WriteAllBytes(System.IO.Path.Combine(sfd.SelectedPath, dt.Key), dt.Value);
                                    c++;
                                }
                                
                                System.Windows.Forms.MessageBox.Show(string.Format("Выгружено {0} платёжных поручений", c));
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Unload commands depend on the object type and, for schets, on the operator context;
        /// payment orders can also get selection and attachment commands.
        /// </summary>
        public void CreateReports(CommandCollection collection, DataObject Do, string context, RequestTypes requestType)
        {
            // Both schet kinds get the bookkeeping unload, which ProcessCommand handles in its
            // UnloadPayOrderBUH case.
            if ((Do is MTR_SCHET_IN || Do is MTR_SCHET_CORRECT) && context == "operator")
            {
                collection.AddCommand(Command.Create("Выгрузить платежное поручение для бухгалтерии", LoadPaymentClientModule.UnloadPayOrderBUH), null, null);
            }
            if (Do is MTR_SCHET && context == "operator")
            {
                collection.AddCommand(Command.Create("Выгрузить Федеральное платёжное поручение", LoadPaymentClientModule.UnLoadSchetsFomsPayment), null, null);
            }
            if (Do is FOMS_PAYMENT)
            {
                collection.AddCommand(Command.Create("Выгрузить платёжное поручение", LoadPaymentClientModule.UnLoadFomsPayment), null, null);
            }
            // In the SelectExistingPayments context, a payment order also gets the standard select
            // and exit commands.
            if (Do is PAYMENT_ORDER ipo)
            {
                if (context != null && context.Equals(SelectExistingPayments))
                {
                    collection.AddStandardCommand(DataObject.COMMAND_SELECT);
                    collection.AddStandardCommand(DataObject.COMMAND_EXIT);
                }

                // With attachment on and no request type, both commands are offered. With a
                // request type, only orders that belong to a pack get a command, and which one
                // depends on whether Schet is already set.
                if (ManualOrderAttachmentEnable)
                {
                    if (requestType == RequestTypes.None)
                    {
                        collection.AddCommand(Command.Create("Указать счет", LoadPaymentClientModule.SetSchetToOrder), null, null);
                        collection.AddCommand(Command.Create("Удалить ссылку на счет", LoadPaymentClientModule.ClearSchetFromOrder), null, null);
                    }
                    else
                    {
                        if (ipo.PaymentOrderPackFile != null)
                        {
                            if (ipo.Schet == null)
                                collection.AddCommand(Command.Create("Указать счет", LoadPaymentClientModule.SetSchetToOrder), null, null);
                            else
                            {
                                collection.AddCommand(Command.Create("Удалить ссылку на счет", LoadPaymentClientModule.ClearSchetFromOrder), null, null);
                            }
                        }
                    }
                }
            }
        }
    }
}
