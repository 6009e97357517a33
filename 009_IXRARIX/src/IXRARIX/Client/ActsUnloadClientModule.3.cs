/*
 * Unloads medical act files from the server to the local disk. InitializeModule turns feature
 * entries into flags and menu commands, GetProcessKeys registers the process names, and
 * DefineCommands offers a per-act command on MEDICAL_ACT objects. Prepare handles four named
 * processes. Each one either gathers filter values from a dialog or form, or takes the act itself,
 * then runs a nested process and writes each returned name-and-bytes entry as a file, sometimes
 * under a MEK, MEE or EKMP subfolder. All four named cases keep the request itself on the client.
 * The branches that ask for a folder store the chosen one through SaveUnloadActsPath for the next
 * run.
 */
using GEst.Client.ClientModules;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using RaldaVia.Common;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    internal partial class ActsUnloadClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Feature flags set once in InitializeModule, each from the features entry of the same
        /// name. UnloadOpenedAct is read again in DefineCommands, where it lets the per-act command
        /// appear for acts that are not confirmed.
        /// </summary>
        bool UnloadActsPeriod, UnloadActsReportPeriod, UnloadSMOActsRBPeriod, UnloadOpenedAct;

        public static bool IsLoaded
        {
            get
            {
                // The module is looked up by the component key "IES"/"ActsUnloadClientModule", so
                // the key's two parts must match how the module is registered.
                return ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ComponentKey("IES", "ActsUnloadClientModule"));
            }
        }
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // A flag is on when the key is present with any non-null value, so an entry whose
            // value is false still turns it on; only a missing key, for which Hashtable returns
            // null, leaves it off.
            UnloadActsPeriod = features["UnloadActsPeriod"] != null ? true : false;
            UnloadActsReportPeriod = features["UnloadActsReportPeriod"] != null ? true : false;
            UnloadSMOActsRBPeriod = features["UnloadSMOActsRBPeriod"] != null ? true : false;
            UnloadOpenedAct = features["UnloadOpenedAct"] != null ? true : false;
            // Both menu entries go under the same administrator menu node. The second argument of
            // each CustomCommand matches a name that GetProcessKeys registers and Prepare switches
            // on, so a rename must be made in all three places.
            var issueInvoice = commands[@"Модуль Администратора/Сервис/Выгрузка"];
            if (UnloadActsReportPeriod)
            {
                issueInvoice.Add(new RaldaVia.Client.CustomCommand("Выгрузка актов за отчетный период", "UnloadActsReportPeriod"));
            }
            if (UnloadSMOActsRBPeriod)
            {
                issueInvoice.Add(new RaldaVia.Client.CustomCommand("Выгрузка актов МЭК, МЭЭ/ЭКМП", "UnloadSMOActsRB"));
            }
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> cProcs = base.GetProcessKeys();
            // These names must match the case labels in Prepare. UnloadActProc is also the name
            // used by the context command that DefineCommands adds to acts.
            cProcs.Add(new ProcessKey("UnloadActsPeriod"));
            cProcs.Add(new ProcessKey("UnloadActProc"));
            cProcs.Add(new ProcessKey("UnloadActsReportPeriod"));
            cProcs.Add(new ProcessKey("UnloadSMOActsRB"));
            return cProcs;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            var context = process.GetParameter("Context");

            // Stays null unless the process carries a MEDICAL_ACT. Only the UnloadActProc case
            // reads it, and that case stops early when it is null.
            MEDICAL_ACT invoiceMedAct = null;
            if (process.Object is MEDICAL_ACT)
            {
                invoiceMedAct = (MEDICAL_ACT)process.Object;
            }
            switch (process.Name)
            {
                case "UnloadSMOActsRB":
                    // Asks for a closing-date range and two check boxes that choose which kinds of
                    // expertise the server process unloads.
                    var parameters = new List<FilterParameter>
                    {
                    new  FilterParameter(GEst.Common.DataType.DateTime, "Дата закрытия с"),
                    new  FilterParameter(GEst.Common.DataType.DateTime, "Дата закрытия по"),
                    new  FilterParameter(GEst.Common.DataType.Boolean, "Выгрузить МЭК"),
                    new  FilterParameter(GEst.Common.DataType.Boolean, "Выгрузить МЭЭ/ЭКМП")
                    };
                    var result = FilterParameter.ShowParameterFilterDialog(parameters);
                    // The answer is accepted only when it holds as many entries as the four
                    // parameters asked for. For example, a result with three entries gives 3 ≠ 4,
                    // so the user gets a message and nothing runs.
                    if (result == null || parameters.Count != result.Count)
                    {
                        System.Windows.Forms.MessageBox.Show("Повторите попытку, заполнив все поля.");
                        process.SendOnServer = false;
                        break;
                    }
                    var sppFormforMek = new Process("UnloadSMOActsRBProcess");
                    // The keys are the captions used above and the casts expect DateTimeParameter
                    // and BoolParameter values, so a caption changed in one place only breaks this
                    // lookup.
                    sppFormforMek.SetParameterValue("DateBegin", ((DateTimeParameter)result["Дата закрытия с"]).GetValue());
                    sppFormforMek.SetParameterValue("DateEnd", ((DateTimeParameter)result["Дата закрытия по"]).GetValue());
                    sppFormforMek.SetParameterValue("isMEK", ((BoolParameter)result["Выгрузить МЭК"]).GetValue());
                    sppFormforMek.SetParameterValue("isMEEEKMP", ((BoolParameter)result["Выгрузить МЭЭ/ЭКМП"]).GetValue());

                    sppFormforMek.SetIndicationMode(true, true, true, 1000, "Выгрузка экспертизы");
                    // Run returns results keyed by process, and this process's entry must be a
                    // Hashtable. Anything else leaves hMixResults null, so no folder is asked for
                    // and nothing is written.
                    var hMixResults = sppFormforMek.Run()[sppFormforMek] as Hashtable;
                    if (hMixResults != null)
                    {
                        var folderControl = new System.Windows.Forms.FolderBrowserDialog();
                        var path = System.Configuration.ConfigurationManager.AppSettings["UnloadActsPath"];
                        // A folder stored by an earlier unload is offered as the dialog's starting
                        // selection; without one the dialog opens at its default.
                        if (path != null && !string.IsNullOrEmpty(path))
                        {
                            folderControl.SelectedPath = path;
                        }
                        folderControl.Description = "Укажите путь выгрузки";
                        if (folderControl.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // The chosen folder is kept in the exe.config and offered again. All three
                            // unload branches share the same key.
                            SaveUnloadActsPath(folderControl.SelectedPath);
                            var directoryPath = folderControl.SelectedPath;
                            // Each RESULTS entry pairs a file name (Key) with its bytes (Value)
                            // and is written straight into the chosen folder, with no subfolder.
                            // File.WriteAllBytes replaces any file of the same name.
                            foreach (DictionaryEntry item in (List<DictionaryEntry>)hMixResults["RESULTS"])
                            {
                                File.WriteAllBytes(Path.Combine(directoryPath, (string)item.Key), (byte[])item.Value);
                            }
                            System.Windows.Forms.MessageBox.Show("Все файлы выгружены!");
                        }
                    }

                    // Reached whether or not any file was written; the server-side work was done
                    // by the nested process, so the request itself is not sent.
                    process.SendOnServer = false;
                    break;
                case "UnloadActsPeriod":
                    var form = new UnloadActsForm();
                    // The form is shown over the main form, and its properties are read only after
                    // it closes.
                    RaldaVia.Client.Utility.ShowForm(RaldaVia.Client.UserInterface.MainForm.Form, form, null, true);
                    if (form.DialogResults == System.Windows.Forms.DialogResult.OK)
                    {
                        // UnloadActsFormProcess is the same process the per-act case runs, but
                        // here it is given a date range and three kind flags instead of an act ID.
                        var sppForm = new Process("UnloadActsFormProcess");
                        sppForm.SetParameterValue("DateBegin", form.DateBegin);
                        sppForm.SetParameterValue("DateEnd", form.DateEnd);
                        sppForm.SetParameterValue("IsMEK", form.IsMEK);
                        sppForm.SetParameterValue("IsMEE", form.IsMEE);
                        sppForm.SetParameterValue("IsEKMP", form.IsEKMP);
                        // The LPU filter is optional. When set, it is cast to F003_MO and passed
                        // as its code (as its copy .2 sends it).
                        if (form.LPU != null)
                        {
                            sppForm.SetParameterValue("LPU", ((F003_MO)form.LPU).MCOD.Value);
                        }
                        sppForm.SetIndicationMode(true, true, true, 1000, "Выгрузка актов за период...");
                        var hMix = sppForm.Run()[sppForm] as Hashtable;
                        if (hMix != null)
                        {
                            var folderControl = new System.Windows.Forms.FolderBrowserDialog();
                            var path = System.Configuration.ConfigurationManager.AppSettings["UnloadActsPath"];
                            if (path != null && !string.IsNullOrEmpty(path))
                            {
                                folderControl.SelectedPath = path;
                            }
                            folderControl.Description = "Укажите путь выгрузки";
                            if (folderControl.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                var directoryPath = folderControl.SelectedPath;
                                SaveUnloadActsPath(folderControl.SelectedPath);
                                // Each ticked kind gets its own subfolder under the chosen folder,
                                // created when missing, and its list from hMix is written into it.
                                // For example, with MEK and EKMP ticked and folder X, files go to
                                // X\MEK and X\EKMP, and any MEE list the server returned is
                                // ignored.
                                if (form.IsMEK)
                                {
                                    var mekPath = System.IO.Path.Combine(directoryPath, "MEK");
                                    var medActGroup = (List<DictionaryEntry>)hMix["MEK"];
                                    if (!System.IO.Directory.Exists(mekPath))
                                    {
                                        System.IO.Directory.CreateDirectory(mekPath);
                                    }
                                    foreach (DictionaryEntry item in medActGroup)
                                    {
                                        File.WriteAllBytes(System.IO.Path.Combine(mekPath, (string)item.Key), (byte[])item.Value);
                                    }
                                }
                                if (form.IsMEE)
                                {
                                    var mekPath = Path.Combine(directoryPath, "MEE");
                                    var medActGroup = (List<DictionaryEntry>)hMix["MEE"];
                                    if (!Directory.Exists(mekPath))
                                    {
                                        System.IO.Directory.CreateDirectory(mekPath);
                                    }
                                    foreach (DictionaryEntry item in medActGroup)
                                    {
                                        File.WriteAllBytes(System.IO.Path.Combine(mekPath, (string)item.Key), (byte[])item.Value);
                                    }
                                }
                                if (form.IsEKMP)
                                {
                                    var mekPath = Path.Combine(directoryPath, "EKMP");
                                    var medActGroup = (List<DictionaryEntry>)hMix["EKMP"];
                                    if (!Directory.Exists(mekPath))
                                    {
                                        Directory.CreateDirectory(mekPath);
                                    }
                                    foreach (DictionaryEntry item in medActGroup)
                                    {
                                        File.WriteAllBytes(System.IO.Path.Combine(mekPath, (string)item.Key), (byte[])item.Value);
                                    }
                                }

                                System.Windows.Forms.MessageBox.Show("Все файлы выгружены!");
                            }
                        }
                    }
                    // Set after the form closes whatever its result, so a cancelled form also
                    // keeps the request on the client.
                    process.SendOnServer = false;
                    break;
                case "UnloadActProc":
                    // Without an act there is nothing to unload, so the process stops on the
                    // client.
                    if (invoiceMedAct == null)
                    {
                        process.SendOnServer = false;
                        break;
                    }
                    // An act is unloaded and marked only when the company does not use the
                    // integration bus (the company setting its copy .2 reads). Otherwise it is
                    // dropped silently.
                    if (!CompanySettingsProcess.GetBoolParamValue("IsIntegrationBus"))
                    {
                        string path;

                        // The target folder comes from the process under the UnloadActsPath name,
                        // not from a folder dialog. An empty result returns from Prepare at once,
                        // so no files are written and no save of the act is added.
                        path = IXRARIX.Entities.Utils.GetPathParamFromProcess(process, "UnloadActsPath", out int id);
                        if (path == String.Empty)
                        {
                            process.SendOnServer = false;
                            return;
                        }
                        var medAct = invoiceMedAct;
                        var _process = new Process("UnloadActsFormProcess");
                        // The act's type is refreshed before the branch below reads it.
                        medAct.FetchAttributes.Add(new GEst.Expression.Path(MEDICAL_ACT.sichMedicalActType));
                        medAct.Fetch(true);
                        // The server process gets the act's ID and two kind flags; no dates are
                        // set on this path.
                        _process.SetParameterValue("MedActID", medAct.MedicalActID.Value);
                        // MedicalActType picks the output: 1 goes to MEE, 2 to EKMP and 0 to MEK.
                        // Any other value writes no files, but the act is still saved below.
                        if (medAct.MedicalActType.Value == 1)
                        {
                            // IsMEK is never set here: type 0 is requested by leaving both other
                            // flags false. For example, type 2 sends IsMEE false and IsEKMP true,
                            // and reads hMix["EKMP"] into path\EKMP.
                            _process.SetParameterValue("IsMEE", true);
                            _process.SetParameterValue("IsEKMP", false);
                            var hMix = _process.Run()[_process] as Hashtable;
                            if (hMix != null)
                            {
                                var mekPath = Path.Combine(path, "MEE");
                                var medActGroup = (List<DictionaryEntry>)hMix["MEE"];

                                if (!Directory.Exists(mekPath))
                                {
                                    Directory.CreateDirectory(mekPath);
                                }
                                foreach (DictionaryEntry item in medActGroup)
                                {
                                    File.WriteAllBytes(Path.Combine(mekPath, (string)item.Key), (byte[])item.Value);
                                }
                            }
                        }
                        else if (medAct.MedicalActType.Value == 2)
                        {
                            _process.SetParameterValue("IsMEE", false);
                            _process.SetParameterValue("IsEKMP", true);
                            var hMix = _process.Run()[_process] as Hashtable;
                            if (hMix != null)
                            {
                                var mekPath = Path.Combine(path, "EKMP");
                                var medActGroup = (List<DictionaryEntry>)hMix["EKMP"];

                                if (!Directory.Exists(mekPath))
                                {
                                    Directory.CreateDirectory(mekPath);
                                }
                                foreach (DictionaryEntry item in medActGroup)
                                {
                                    File.WriteAllBytes(Path.Combine(mekPath, (string)item.Key), (byte[])item.Value);
                                }
                            }
                        }
                        else if (medAct.MedicalActType.Value == 0)
                        {
                            _process.SetParameterValue("IsMEE", false);
                            _process.SetParameterValue("IsEKMP", false);
                            var hMix = _process.Run()[_process] as Hashtable;
                            if (hMix != null)
                            {
                                var mekPath = Path.Combine(path, "MEK");
                                var medActGroup = (List<DictionaryEntry>)hMix["MEK"];

                                if (!Directory.Exists(mekPath))
                                {
                                    Directory.CreateDirectory(mekPath);
                                }
                                foreach (DictionaryEntry item in medActGroup)
                                {
                                    File.WriteAllBytes(Path.Combine(mekPath, (string)item.Key), (byte[])item.Value);
                                }
                            }
                        }
                        // The act is saved with the current worker even when the server returned
                        // nothing (its version's processed mark has no field in MEDICAL_ACT). The
                        // save travels as a child process of this one, while this process itself
                        // stays on the client.
                        medAct.Worker = LocalConfiguration.CurrentWorker;
                        process.Add(new Process(GEst.Common.BaseObject.SaveProcessName, medAct));
                    }

                    // Reached on every path that did not return early, including the
                    // integration-bus case, where this line is all that runs.
                    process.SendOnServer = false;
                    break;
                case "UnloadActsReportPeriod":

                    // The year is a plain integer. The month is a Period parameter tied to the
                    // MONTH attribute of IES.SMO_EXPERTISE_ACT objects.
                    var parametersForReport = new List<FilterParameter>
                    {
                            new  FilterParameter(GEst.Common.DataType.Integer, "Отчетный год"),
                            new  FilterParameter(GEst.Common.DataType.Period, "Отчетный месяц" )
                            {
                                ForeignObjectType ="IES.SMO_EXPERTISE_ACT",
                                FeaturedAttribute ="MONTH"
                            }
                    };
                    var resultForReportForm = FilterParameter.ShowParameterFilterDialog(parametersForReport);
                    if (resultForReportForm == null || parametersForReport.Count != resultForReportForm.Count)
                    {
                        System.Windows.Forms.MessageBox.Show("Повторите попытку, заполнив все поля.");
                        process.SendOnServer = false;
                        break;
                    }
                    var sppFormForReport = new Process("UnloadActsReportPeriodProcess");
                    sppFormForReport.SetParameterValue("Year", ((IntegerParameter)resultForReportForm["Отчетный год"]).GetValue());
                    // The month is read through an IntegerParameter cast, so the Period parameter
                    // has to come back from the dialog as an IntegerParameter.
                    sppFormForReport.SetParameterValue("Month", ((IntegerParameter)resultForReportForm["Отчетный месяц"]).GetValue());
                    sppFormForReport.SetIndicationMode(true, true, true, 1000, "Выгрузка экспертизы за отчетный период");
                    var hM = sppFormForReport.Run()[sppFormForReport] as Hashtable;
                    if (hM != null)
                    {
                        var folderControl = new System.Windows.Forms.FolderBrowserDialog();
                        var path = System.Configuration.ConfigurationManager.AppSettings["UnloadActsPath"];
                        if (path != null && !string.IsNullOrEmpty(path))
                        {
                            folderControl.SelectedPath = path;
                        }
                        folderControl.Description = "Укажите путь выгрузки";
                        if (folderControl.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            SaveUnloadActsPath(folderControl.SelectedPath);
                            var directoryPath = folderControl.SelectedPath;
                            // The ACTS list is written flat into the chosen folder, with no kind
                            // subfolders, unlike the period unload.
                            foreach (DictionaryEntry item in (List<DictionaryEntry>)hM["ACTS"])
                            {
                                File.WriteAllBytes(System.IO.Path.Combine(directoryPath, (string)item.Key), (byte[])item.Value);
                            }
                            System.Windows.Forms.MessageBox.Show("Все файлы выгружены!");
                        }
                    }
                    process.SendOnServer = false;


                    break;
            }
        }
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            if (bo is MEDICAL_ACT)
            {
                var invoiceMedAct = (MEDICAL_ACT)bo;
                // A list's request offers the command without checking the act's state. Other
                // request types show it only for a confirmed act, or for any act when
                // UnloadOpenedAct is on; always only to an insurer's (SMO) user, as its copy .2 says.
                if (requestType == GEst.CommandsRequestType.ListContextMenu)
                {
                    // With the null-conditional chain, a missing user, branch or company gives
                    // null, which never equals the SMO value, so no command is added.
                    if (LocalConfiguration.CurrentUser?.Branch?.Company?.CompanyType.Value == (int)COMPANY_TYPE.ctSMO)
                    {
                        collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Выгрузить акт", "UnloadActProc"), null, null);
                    }
                }
                else
                {
                    if (LocalConfiguration.CurrentUser?.Branch?.Company?.CompanyType.Value == (int)COMPANY_TYPE.ctSMO)
                    {
                        // IsConfirm is tested for null before its value is read. For example, an
                        // act with no confirmation value gets the command only when
                        // UnloadOpenedAct is on.
                        if ((!invoiceMedAct.IsConfirm.IsNull && invoiceMedAct.IsConfirm.Value) ||
                        UnloadOpenedAct) //для открытых
                        {
                            collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Выгрузить акт", "UnloadActProc"), null, null);
                        }
                    }

                }
            }
        }

        /// <summary>Keeps the unload folder in the exe.config (the running program's appSettings are read-only).</summary>
        static void SaveUnloadActsPath(string path)
        {
            var config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            // Removing the key first makes Add store only the new path instead of joining it to
            // the old value in the same key.
            config.AppSettings.Settings.Remove("UnloadActsPath");
            config.AppSettings.Settings.Add("UnloadActsPath", path);
            // Modified mode writes only the changed settings back to the exe.config file.
            config.Save(System.Configuration.ConfigurationSaveMode.Modified);
            // Without the refresh, ConfigurationManager.AppSettings would keep returning the
            // cached old path until the program restarts.
            System.Configuration.ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
