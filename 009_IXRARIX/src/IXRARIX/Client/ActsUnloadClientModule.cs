/*
 * Client-side handlers that unload medical acts, run on the user's machine.
 * BuildAdditionalFeatures reads feature flags and adds menu buttons, and DefineCommands adds an
 * "unload act" button to MEDICAL_ACT objects. The button and menu names match the process names
 * that ProcessLocalResponse switches on. Each branch collects parameters, runs a named server
 * process, and writes the returned name/byte pairs as files under a folder the user picks. The
 * static lastUnloadActsPath carries the last chosen folder between the three folder dialogs. Every
 * handled branch clears SendOnServer, so the triggering process itself is not forwarded.
 */
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Data.Access;
using GEst.Expression;
using GEst.LogEvent;
using GEst.Processes;
using GEst.Processes.UI;
using GEst.UI;
using GEst.UI.Common;
using IXRARIX.Entities;
using IXRARIX.Processes;
using IES.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.WinForms.Controls;
using Path = System.IO.Path;

namespace IXRARIX.Client
{
    partial class ActsUnloadClientModule : ClientModuleBase, IMenuGeneratingFactory
    {
        /// <summary>
        /// True when ClientModulesProcessor reports the module under the path node
        /// "IES"/"ActsUnloadClientModule" as loaded; it is looked up on each read, not cached.
        /// </summary>
        public static bool IsLoaded { get { return ClientModulesProcessor.IsModuleLoaded(new PathNode("IES", "ActsUnloadClientModule")); } }

        /// <summary>
        /// Static, so it is shared by every instance and every folder dialog for the life of the
        /// application. It is null until the user first confirms a folder, which makes the dialogs
        /// fall back to the "UnloadActsPath" app setting.
        /// </summary>
        private static string lastUnloadActsPath;

        /// <summary>
        /// A feature counts as enabled when its key is present in the table with a non-null value;
        /// the value itself is not inspected.
        /// </summary>
        public override void BuildAdditionalFeatures(CommandCollection commands, Hashtable features)
        {
            UnloadActsPeriod = features["UnloadActsPeriod"] != null;
            UnloadActsReportPeriod = features["UnloadActsReportPeriod"] != null;
            UnloadSMOActsRBPeriod = features["UnloadSMOActsRBPeriod"] != null;
            UnloadOpenedAct = features["UnloadOpenedAct"] != null;
            // Both buttons go under this administrator menu path. Each button's second argument is
            // the process name later handled in ProcessLocalResponse.
            CommandCollection acmslk = commands.GetRecursiveCommand("Модуль Администратора/Сервис/Выгрузка");
            if (UnloadActsReportPeriod)
                acmslk.AddCommand(new ButtonCommandItem("Выгрузка актов за отчетный период"
                    , "UnloadActsReportPeriod"));
            if (UnloadSMOActsRBPeriod)
                acmslk.AddCommand(new ButtonCommandItem("Выгрузка актов МЭК, МЭЭ/ЭКМП"
                    , "UnloadSMOActsRB"));
        }

        /// <summary>
        /// Adds the four process names this module handles, each with a null value, to the base
        /// class's request parameters.
        /// </summary>
        public override List<NamedParameter> BuildAdditionalRequestParameters()
        {
            var parameters = base.BuildAdditionalRequestParameters();

            parameters.Add(new NamedParameter("UnloadActsPeriod", null));
            parameters.Add(new NamedParameter("UnloadActProc", null));
            parameters.Add(new NamedParameter("UnloadActsReportPeriod", null));
            parameters.Add(new NamedParameter("UnloadSMOActsRB", null));

            return parameters;
        }

        /// <summary>
        /// Dispatches on process.Name. per stays null unless the process object is a
        /// PERSISTENT_OBJECT, so "UnloadActProc" does nothing but clear SendOnServer when no such
        /// object is attached.
        /// </summary>
        public override void ProcessLocalResponse(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            var context = process.GetParameter("Context");
            PERSISTENT_OBJECT per = null;
            if (process.Object is PERSISTENT_OBJECT)
                per = (PERSISTENT_OBJECT)process.Object;
            switch (process.Name)
            {
                case "UnloadSMOActsRB":
                    // Four required fields: a closing date range and two bool choices. Their
                    // captions double as the keys used to read the answers below.
                    var config = new List<DialogConfigItem>()
                        {
                        new DialogConfigItem(DataType.DATE, "Дата закрытия с"),
                        new DialogConfigItem(DataType.DATE, "Дата закрытия по"),
                        new DialogConfigItem(DataType.BOOL, "Выгрузить МЭК"),
                        new DialogConfigItem(DataType.BOOL, "Выгрузить МЭЭ/ЭКМП")
                    };
                    var dlg = DialogConfigItem.ShowDialog(config);
                    // A null result means the dialog was cancelled. A count below four means some
                    // fields were left unfilled. Both stop the branch before any server call.
                    if (dlg == null || config.Count != dlg.Count)
                    {
                        MessageBox.Show("Повторите попытку, заполнив все поля.");
                        process.SendOnServer = false;
                        return;
                    }
                    RaldaVia.Common.Process proc = new RaldaVia.Common.Process("UnloadSMOActsRBProcess");
                    // Each answer is cast to Variable, and its raw value is passed under the
                    // parameter name the server process expects.
                    proc.SetParameterValue("DateBegin", ((Variable)dlg["Дата закрытия с"]).GetValue());
                    proc.SetParameterValue("DateEnd", ((Variable)dlg["Дата закрытия по"]).GetValue());
                    proc.SetParameterValue("isMEK", ((Variable)dlg["Выгрузить МЭК"]).GetValue());
                    proc.SetParameterValue("isMEEEKMP", ((Variable)dlg["Выгрузить МЭЭ/ЭКМП"]).GetValue());
                    proc.SetIndicationMode(true, true, true, 1000, "Выгрузка экспертизы");
                    var prResults = proc.Run();
                    // The result dictionary is keyed by the process object itself. A missing
                    // entry, or an entry that is not a Hashtable, ends the branch silently with no
                    // message.
                    if (prResults.ContainsKey(proc))
                    {
                        Hashtable htResult = prResults[proc] as Hashtable;
                        if (htResult != null)
                        {
                            using (var fbd = new System.Windows.Forms.FolderBrowserDialog())
                            {
                                // Preference order for the starting folder: the folder chosen
                                // earlier in this session, then the config value. When both are
                                // missing or empty, the dialog keeps its own default.
                                string UnloadActsPath = lastUnloadActsPath ?? ConfigurationManager.AppSettings["UnloadActsPath"];
                                if (UnloadActsPath != null && !String.IsNullOrEmpty(UnloadActsPath))
                                {
                                    fbd.SelectedPath = UnloadActsPath;
                                }
                                fbd.Description = "Укажите путь выгрузки";
                                if (fbd.ShowDialog() == DialogResult.OK)
                                {
                                    // The choice is kept in memory only, so the next dialog in
                                    // this session opens at the last folder. Nothing is saved to
                                    // the config file.
                                    lastUnloadActsPath = fbd.SelectedPath;
                                    string folderPath = fbd.SelectedPath;
                                    // "RESULTS" must hold a List<DictionaryEntry> whose keys are
                                    // file names and whose values are byte arrays. All files go
                                    // flat into the chosen folder, and existing files with the
                                    // same name are overwritten.
                                    foreach (DictionaryEntry item in (List<DictionaryEntry>)htResult["RESULTS"])
                                    {
                                        File.WriteAllBytes(Path.Combine(folderPath, (string)item.Key), (byte[])item.Value);
                                    }
                                    MessageBox.Show("Все файлы выгружены!");
                                }
                            }
                        }
                    }
                    // Set on every path through this branch that reaches here, including when the
                    // user cancels the folder dialog.
                    process.SendOnServer = false;
                    break;
                case "UnloadActsPeriod":
                    UnloadActsForm form = new UnloadActsForm();
                    // The form is shown modally, and only its DialogResults value decides whether
                    // the request is sent.
                    OpenFormProcess.Run(form, true);
                    if (form.DialogResults == DialogResult.OK)
                    {
                        RaldaVia.Common.Process req = new RaldaVia.Common.Process("UnloadActsFormProcess");
                        req.SetParameterValue("DateBegin", form.DateBegin);
                        req.SetParameterValue("DateEnd", form.DateEnd);
                        req.SetParameterValue("IsMEK", form.IsMEK);
                        req.SetParameterValue("IsMEE", form.IsMEE);
                        req.SetParameterValue("IsEKMP", form.IsEKMP);
                        // The LPU filter is optional. When chosen, the MCOD value of the F003_MO
                        // record is sent; otherwise no "LPU" parameter is set.
                        if (form.LPU != null)
                            req.SetParameterValue("LPU", ((F003_MO)form.LPU).MCOD.GetValue());
                        req.SetIndicationMode(true, true, true, 1000, "Выгрузка актов за период...");
                        // Unlike the other branches, the result is indexed without a ContainsKey
                        // check first.
                        Hashtable reqResult = req.Run()[req] as Hashtable;
                        if (reqResult != null)
                        {
                            var fbd = new FolderBrowserDialog();
                            string UnloadActsPath = lastUnloadActsPath ?? ConfigurationManager.AppSettings["UnloadActsPath"];
                            if (UnloadActsPath != null && !String.IsNullOrEmpty(UnloadActsPath))
                            {
                                fbd.SelectedPath = UnloadActsPath;
                            }
                            fbd.Description = "Укажите путь выгрузки";
                            if (fbd.ShowDialog() == DialogResult.OK)
                            {
                                string folderPath = fbd.SelectedPath;
                                lastUnloadActsPath = fbd.SelectedPath;
                                // Each ticked kind goes to its own subfolder, created if absent.
                                // For example, with IsMEK and IsEKMP ticked and folder D:\Out,
                                // files land in D:\Out\MEK and D:\Out\EKMP. The matching result
                                // key ("MEK", "MEE", "EKMP") must then hold a list.
                                if (form.IsMEK)
                                {
                                    string mek = Path.Combine(folderPath, "MEK");
                                    List<DictionaryEntry> acts1 = (List<DictionaryEntry>)reqResult["MEK"];
                                    if (!Directory.Exists(mek)) Directory.CreateDirectory(mek);
                                    foreach (DictionaryEntry item in acts1)
                                    {
                                        File.WriteAllBytes(Path.Combine(mek, (string)item.Key), (byte[])item.Value);
                                    }
                                }
                                // Same pattern as the MEK block, reading the "MEE" key into the
                                // MEE subfolder.
                                if (form.IsMEE)
                                {
                                    string mee = Path.Combine(folderPath, "MEE");
                                    List<DictionaryEntry> acts1 = (List<DictionaryEntry>)reqResult["MEE"];
                                    if (!Directory.Exists(mee)) Directory.CreateDirectory(mee);
                                    foreach (DictionaryEntry item in acts1)
                                    {
                                        File.WriteAllBytes(Path.Combine(mee, (string)item.Key), (byte[])item.Value);
                                    }
                                }
                                // Same pattern again, reading the "EKMP" key into the EKMP
                                // subfolder.
                                if (form.IsEKMP)
                                {
                                    string ekmp = Path.Combine(folderPath, "EKMP");
                                    List<DictionaryEntry> acts1 = (List<DictionaryEntry>)reqResult["EKMP"];
                                    if (!Directory.Exists(ekmp)) Directory.CreateDirectory(ekmp);
                                    foreach (DictionaryEntry item in acts1)
                                    {
                                        File.WriteAllBytes(Path.Combine(ekmp, (string)item.Key), (byte[])item.Value);
                                    }
                                }
                                MessageBox.Show("Все файлы выгружены!");
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
                case "UnloadActProc":
                    // Runs only for a MEDICAL_ACT, and only when the settings for the current
                    // branch's company type do not mark it as IsIntegrationBus.
                    if (per is MEDICAL_ACT && !CompanySettingsHolder.CurrentHolder[IXRARIX.Entities.LocalConfiguration.CurrentBrunch.Company.CompanyType].IsIntegrationBus)
                    {
                        // An empty string means no usable folder was obtained. The branch then
                        // stops without loading the act or calling the server.
                        string folderPath = Utils.GetPathParamFromProcess(process, "UnloadActsPath", out int badValues);
                        if (folderPath == string.Empty)
                        {
                            process.SendOnServer = false;
                            return;
                        }
                        MEDICAL_ACT medact = ((MEDICAL_ACT)per);
                        RaldaVia.Common.Process req = new RaldaVia.Common.Process("UnloadActsFormProcess");
                        // MedicalActType is loaded explicitly, along with the persistent links,
                        // before the type check below reads it.
                        var path = new GEst.Expression.Path(MEDICAL_ACT.sichMedicalActType);
                        medact.LoadProperties(new PropertySelector<PERSISTENT_OBJECT>(path));
                        medact.LoadPersistentLinks(true, true);
                        req.SetParameterValue("MedActID", medact.MedicalActID.GetValue());
                        // Acts are sent by ID rather than by date range, and the act type picks
                        // the flags and the output subfolder. Type 1 uses MEE only and type 2 uses
                        // EKMP only. Type 0 sets both flags false and reads the "MEK" result. Any
                        // other type runs no request.
                        if (medact.MedicalActType.GetValue() == 1)
                        {
                            req.SetParameterValue("IsMEE", true);
                            req.SetParameterValue("IsEKMP", false);
                            Hashtable reqResult = req.Run()[req] as Hashtable;
                            if (reqResult != null)
                            {
                                string mee = Path.Combine(folderPath, "MEE");
                                List<DictionaryEntry> acts1 = (List<DictionaryEntry>)reqResult["MEE"];
                                if (!Directory.Exists(mee)) Directory.CreateDirectory(mee);
                                foreach (DictionaryEntry item in acts1)
                                {
                                    File.WriteAllBytes(Path.Combine(mee, (string)item.Key), (byte[])item.Value);
                                }
                            }
                        }
                        else if (medact.MedicalActType.GetValue() == 2)
                        {
                            req.SetParameterValue("IsMEE", false);
                            req.SetParameterValue("IsEKMP", true);
                            Hashtable reqResult = req.Run()[req] as Hashtable;
                            if (reqResult != null)
                            {
                                string ekmp = Path.Combine(folderPath, "EKMP");
                                List<DictionaryEntry> acts1 = (List<DictionaryEntry>)reqResult["EKMP"];
                                if (!Directory.Exists(ekmp)) Directory.CreateDirectory(ekmp);
                                foreach (DictionaryEntry item in acts1)
                                {
                                    File.WriteAllBytes(Path.Combine(ekmp, (string)item.Key), (byte[])item.Value);
                                }
                            }
                        }
                        else if (medact.MedicalActType.GetValue() == 0)
                        {
                            req.SetParameterValue("IsMEE", false);
                            req.SetParameterValue("IsEKMP", false);
                            Hashtable reqResult = req.Run()[req] as Hashtable;
                            if (reqResult != null)
                            {
                                string mek = Path.Combine(folderPath, "MEK");
                                List<DictionaryEntry> acts1 = (List<DictionaryEntry>)reqResult["MEK"];
                                if (!Directory.Exists(mek)) Directory.CreateDirectory(mek);
                                foreach (DictionaryEntry item in acts1)
                                {
                                    File.WriteAllBytes(Path.Combine(mek, (string)item.Key), (byte[])item.Value);
                                }
                            }
                        }
                        // Reached for every act type, including ones that ran no request. The
                        // current worker is assigned, and a request for the act is added to the
                        // process.
                        medact.Worker = LocalConfiguration.CurrentWorker;
                        process.Add(ObjectProcessor.CreateRequestTo(medact));
                    }
                    process.SendOnServer = false;
                    break;
                case "UnloadActsReportPeriod":
                    // Two required fields: the reporting year as an integer, and the month chosen
                    // from the "MONTH" reference group of the "IES.SMO_EXPERTISE_ACT" class.
                    var DialogConfigItems = new List<DialogConfigItem>()
                        {
                        new DialogConfigItem(DataType.INTEGER, "Отчетный год")
                        , new DialogConfigItem(DataType.REFERENCE, "Отчетный месяц")
                            {
                            Ref_ObjectClass = "IES.SMO_EXPERTISE_ACT",
                            Ref_GroupName = "MONTH"
                            }
                    };
                    var dlgRes = DialogConfigItem.ShowDialog(DialogConfigItems);
                    // Same cancel/incomplete check as the date-range dialog. Nothing is sent to
                    // the server unless both fields are filled.
                    if (dlgRes == null || DialogConfigItems.Count != dlgRes.Count)
                    {
                        MessageBox.Show("Повторите попытку, заполнив все поля.");
                        process.SendOnServer = false;
                        return;
                    }
                    RaldaVia.Common.Process procReport = new RaldaVia.Common.Process("UnloadActsReportPeriodProcess");
                    procReport.SetParameterValue("Year", ((Variable)dlgRes["Отчетный год"]).GetValue());
                    procReport.SetParameterValue("Month", ((Variable)dlgRes["Отчетный месяц"]).GetValue());
                    procReport.SetIndicationMode(true, true, true, 1000, "Выгрузка экспертизы за отчетный период");
                    // The same ContainsKey and Hashtable guards as the "UnloadSMOActsRB" branch
                    // apply here.
                    var procReportResult = procReport.Run();
                    if (procReportResult.ContainsKey(procReport))
                    {
                        Hashtable resultTable = procReportResult[procReport] as Hashtable;
                        if (resultTable != null)
                        {
                            var fbd = new FolderBrowserDialog();
                            string UnloadActsPath = lastUnloadActsPath ?? ConfigurationManager.AppSettings["UnloadActsPath"];
                            if (UnloadActsPath != null && !String.IsNullOrEmpty(UnloadActsPath))
                            {
                                fbd.SelectedPath = UnloadActsPath;
                            }
                            fbd.Description = "Укажите путь выгрузки";
                            if (fbd.ShowDialog() == DialogResult.OK)
                            {
                                lastUnloadActsPath = fbd.SelectedPath;
                                string folderPath = fbd.SelectedPath;
                                // This process returns its files under "ACTS" rather than
                                // "RESULTS". They are written flat into the chosen folder,
                                // overwriting files with the same name.
                                foreach (DictionaryEntry item in (List<DictionaryEntry>)resultTable["ACTS"])
                                {
                                    File.WriteAllBytes(Path.Combine(folderPath, (string)item.Key), (byte[])item.Value);
                                }
                                MessageBox.Show("Все файлы выгружены!");
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
                // Process names not listed above pass through untouched, and SendOnServer keeps
                // whatever value it already had.
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds the "Выгрузить акт" button, which triggers "UnloadActProc", only for MEDICAL_ACT
        /// objects. It also requires the current user's company type to equal
        /// CompanyTypeCodes.__Недефинирован.
        /// </summary>
        public void DefineCommands(CommandCollection collection, PERSISTENT_OBJECT bo, string context, RequestType requestType)
        {
            if (bo is MEDICAL_ACT)
            {
                MEDICAL_ACT medact = (MEDICAL_ACT)bo;
                // For list requests, the company-type check alone decides whether the button is
                // added.
                if (requestType == RequestType.NeedList)
                {
                    if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType.GetValue() == CompanyTypeCodes.__Недефинирован)
                        collection.AddCommand(ButtonItemFactory.Create("Выгрузить акт", "UnloadActProc"));
                }
                else
                {
                    // For single objects, && binds tighter than ||. The button is added when
                    // IsConfirm's GetValue() is false while its Value is true, or whenever
                    // UnloadOpenedAct is set, regardless of IsConfirm.
                    if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType.GetValue() == CompanyTypeCodes.__Недефинирован)
                        if ((!((B_value)medact.IsConfirm).GetValue() && ((B_value)medact.IsConfirm).Value || UnloadOpenedAct))
                            collection.AddCommand(ButtonItemFactory.Create("Выгрузить акт", "UnloadActProc"));
                }
            }
        }
    }
}
