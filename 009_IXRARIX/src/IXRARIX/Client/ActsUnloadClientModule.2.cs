/*
 * Exports expertise acts from the server to files on the local disk. ConfigureCommands reads
 * feature flags and adds the report-period and MEK/MEE-EKMP unload commands to the admin menu.
 * ConfigureLocalCommands offers a per-act unload command to users of SMO-type companies. When one
 * of these processes completes, ProcessComplete picks a branch by process name. Each branch
 * collects input through a dialog or from the act, runs a server process whose Hashtable result
 * holds lists of file-name/byte-array entries, and writes those entries into a chosen folder. The
 * last confirmed folder lives in one static field shared by all dialog branches, and every handled
 * branch clears SendOnServer on the incoming process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using RaldaVia.Client;
using RaldaVia.Common;
using System.Collections;
using IXRARIX.STUTablet.CardReaders;
using RaldaVia.Entities;
using System.Collections.Concurrent;
using WELTELIN.Client;
using RaldaVia.Reporting;
using IXRARIX.Entities;
using IXRARIX.STUTablet.Common;
using IXRARIX.STUTablet.Common.Devices;
using IXRARIX.STUTablet.Forms;
using IXRARIX.STUTablet.MedCards;
using RaldaVia.Expressions;
using STUTablet;
using System.Configuration;
using RaldaVia.SDProcessing;
using System.IO;
using IXRARIX.STUTablet.CardReaders.Verifiers;

namespace IXRARIX.Client
{
    /// <summary>
    /// The module plays two roles: as a ClientModuleBase it supplies global menu commands, and as
    /// an ILocalCommandsConfigurator it supplies context commands for a selected MEDICAL_ACT. Both
    /// kinds of command end in ProcessComplete.
    /// </summary>
    internal class ActsUnloadClientModule : ClientModuleBase, ILocalCommandsConfigurator
    {
        /// <summary>
        /// Builds a new Module descriptor on every read and asks ClientModulesProcessor about it,
        /// so the value reflects the processor's state at that moment and is not cached here.
        /// </summary>
        public static Boolean IsLoaded
        {
            get { return ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.Module("IXRARIX", "ActsUnloadClientModule")); }
        }

        /// <summary>
        /// Static, so it is shared by every instance and by the three folder-dialog branches. It
        /// stays null until a folder dialog returns OK.
        /// </summary>
        private static string lastUnloadActsPath;


        /// <summary>
        /// A flag becomes true whenever its key is present in the features table with any non-null
        /// value, because the Hashtable indexer returns null only for a missing key or a stored
        /// null. A stored value of false therefore still turns the flag on.
        /// </summary>
        public override void ConfigureCommands(RaldaVia.Common.CommandsCollection commands, Hashtable features)
        {
            UnloadActsPeriod = features["UnloadActsPeriod"] != null;
            UnloadActsReportPeriod = features["UnloadActsReportPeriod"] != null;
            UnloadSMOActsRBPeriod = features["UnloadSMOActsRBPeriod"] != null;
            UnloadOpenedAct = features["UnloadOpenedAct"] != null;
            // Only the report-period and SMO MEK/MEE-EKMP commands are added under this menu node.
            // Their process names, UnloadActsReportPeriod and UnloadSMOActsRB, are the names
            // ProcessComplete switches on.
            CommandsCollection CommandsCollection = commands.GetCommandByPath("Модуль Администратора/Сервис/Выгрузка");
            if (UnloadActsReportPeriod)
            {
                CommandsCollection.Add(new ClickCommand("Выгрузка актов за отчетный период", "UnloadActsReportPeriod"));
            }
            if (UnloadSMOActsRBPeriod)
            {
                CommandsCollection.Add(new ClickCommand("Выгрузка актов МЭК, МЭЭ/ЭКМП", "UnloadSMOActsRB"));
            }
        }

        /// <summary>
        /// Appends the four process names that ProcessComplete handles to the base parameter list,
        /// each with a null value.
        /// </summary>
        public override List<Parameter> GetParameters()
        {
            List<Parameter> parameters = base.GetParameters();
            parameters.Add(new Parameter("UnloadActsPeriod", null));
            parameters.Add(new Parameter("UnloadActProc", null));
            parameters.Add(new Parameter("UnloadActsReportPeriod", null));
            parameters.Add(new Parameter("UnloadSMOActsRB", null));
            return parameters;
        }

        /// <summary>
        /// Routes by process.Name. obj is set only when process.Object is an OBJECT and stays null
        /// otherwise; only the UnloadActProc branch reads it. Names that match no case reach
        /// default, which leaves SendOnServer as it was.
        /// </summary>
        public override void ProcessComplete(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            OBJECT obj = null;
            if (process.Object is OBJECT)
            {
                obj = (OBJECT)process.Object;
            }
            switch (process.Name)
            {
                case "UnloadSMOActsRB":
                    {
                        #region UnloadSMOActsRB

                        List<CommandDialogElement> lst = new List<CommandDialogElement>
                            {
                                new CommandDialogElement(GEst.Common.DataType.Date, "Дата закрытия с"),
                                new CommandDialogElement(GEst.Common.DataType.Date, "Дата закрытия по"),
                                new CommandDialogElement(GEst.Common.DataType.BooleanC, "Выгрузить МЭК"),
                                new CommandDialogElement(GEst.Common.DataType.BooleanC, "Выгрузить МЭЭ/ЭКМП")
                            };

                        Dictionary<string, IResult> res = CommandDialogElement.ShowCommandDialog(lst);
                        // A cancelled dialog returns null. The count check treats any unanswered
                        // field as incomplete: for example, three answers for four fields aborts
                        // before any server process is created.
                        if (res == null || (lst.Count != res.Count))
                        {
                            MessageBox.Show("Повторите попытку, заполнив все поля.");
                            process.SendOnServer = false;
                            return;
                        }
                        Process unloadProcess = new Process("UnloadSMOActsRBProcess");
                        // Each cast unboxes the value returned by GetValue. A null or differently
                        // typed value therefore throws here, so the dialog must yield a DateTime
                        // for both dates and a bool for both check boxes.
                        unloadProcess.SetParameterValue("DateBegin", (DateTime)((ICommandDialogElement)res["Дата закрытия с"]).GetValue());
                        unloadProcess.SetParameterValue("DateEnd", (DateTime)((ICommandDialogElement)res["Дата закрытия по"]).GetValue());
                        unloadProcess.SetParameterValue("isMEK", (bool)((ICommandDialogElement)res["Выгрузить МЭК"]).GetValue());
                        unloadProcess.SetParameterValue("isMEEEKMP", (bool)((ICommandDialogElement)res["Выгрузить МЭЭ/ЭКМП"]).GetValue());
                        unloadProcess.SetIndicationMode(true, true, true, 1000, "Выгрузка экспертизы");


                        // Run returns a lookup keyed by process. If this process's entry is
                        // missing or is not a Hashtable, the cast gives null and the branch ends
                        // without a folder prompt or any message.
                        var res2 = unloadProcess.Run()[unloadProcess] as Hashtable;
                        if (res2 != null)
                        {
                            using (var folderDialog = new FolderBrowserDialog())
                            {
                                // The last folder chosen is kept in memory, so it is remembered
                                // only until the application exits. It is never saved to the
                                // config file, and AppSettings gives the first default.
                                string actsPath = lastUnloadActsPath ?? ConfigurationManager.AppSettings?["UnloadActsPath"];
                                if (actsPath != null && !string.IsNullOrEmpty(actsPath))
                                    folderDialog.SelectedPath = actsPath;

                                folderDialog.Description = "Укажите путь выгрузки";
                                if (folderDialog.ShowDialog() == DialogResult.OK)
                                {
                                    lastUnloadActsPath = folderDialog.SelectedPath;

                                    string path = folderDialog.SelectedPath;
                                    // Every entry in RESULTS pairs a file name (Key) with the file
                                    // contents (Value). The files go straight into the chosen
                                    // folder with no subfolders, and WriteAllBytes overwrites any
                                    // existing file with the same name.
                                    foreach (DictionaryEntry item in (List<DictionaryEntry>)res2["RESULTS"])
                                    {
                                        System.IO.File.WriteAllBytes(System.IO.Path.Combine(path, (string)item.Key), (Byte[])item.Value);
                                    };
                                    MessageBox.Show("Все файлы выгружены!");
                                }
                            }
                        }
                        process.SendOnServer = false;
                        #endregion
                    }
                    break;
                case "UnloadActsPeriod":
                    #region UnloadActsPeriodDialog                   

                    // Dates, the three act-kind check boxes and the optional LPU are all read from
                    // this form after it closes. The server call is made only if DialogResults is
                    // OK.
                    var form = new UnloadActsForm();
                    form.ShowDialog(true);

                    if (form.DialogResults == DialogResult.OK)
                    {
                        Process actUnloadActsPeriod = new Process("UnloadActsFormProcess");
                        actUnloadActsPeriod.SetParameterValue("DateBegin", form.DateBegin);
                        actUnloadActsPeriod.SetParameterValue("DateEnd", form.DateEnd);
                        actUnloadActsPeriod.SetParameterValue("IsMEK", form.IsMEK);
                        actUnloadActsPeriod.SetParameterValue("IsMEE", form.IsMEE);
                        actUnloadActsPeriod.SetParameterValue("IsEKMP", form.IsEKMP);
                        // LPU is sent only when one was picked. It is cast to F003_MO and its MCOD
                        // is passed, so any other type assigned to form.LPU would throw here.
                        if (form.LPU != null)
                        {
                            actUnloadActsPeriod.SetParameterValue("LPU", ((F003_MO)form.LPU).MCOD.Get());
                        }
                        actUnloadActsPeriod.SetIndicationMode(true, true, true, 1000, "Выгрузка актов за период...");                           

                        // As in the other branches, a null or non-Hashtable result skips the
                        // folder prompt entirely.
                        var res = actUnloadActsPeriod.Run()[actUnloadActsPeriod] as Hashtable;
                        if (res != null)
                        {
                            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                            string actsPath = lastUnloadActsPath ?? ConfigurationManager.AppSettings?["UnloadActsPath"];
                            if (actsPath != null && !string.IsNullOrEmpty(actsPath))
                                folderDialog.SelectedPath = actsPath;

                            folderDialog.Description = "Укажите путь выгрузки";
                            if (folderDialog.ShowDialog() == DialogResult.OK)
                            {
                                String path = folderDialog.SelectedPath;
                                lastUnloadActsPath = folderDialog.SelectedPath;

                                // Each checked kind is written to its own subfolder named after
                                // its result key, and the subfolder is created if it is missing.
                                // For example, choosing folder Out with MEK and EKMP checked
                                // yields Out\MEK and Out\EKMP. Result lists for unchecked kinds
                                // are never read.
                                if (form.IsMEK)
                                {
                                    var mekPath = System.IO.Path.Combine(path, "MEK");
                                    var mekActs = (List<DictionaryEntry>)res["MEK"];
                                    if (!Directory.Exists(mekPath))
                                    {
                                        Directory.CreateDirectory(mekPath);
                                    }
                                    foreach (DictionaryEntry item in mekActs)
                                    {
                                        File.WriteAllBytes(System.IO.Path.Combine(mekPath, (string)item.Key), (Byte[])item.Value);
                                    };
                                }
                                if (form.IsMEE)
                                {
                                    var meePath = System.IO.Path.Combine(path, "MEE");
                                    var meeActs = (List<DictionaryEntry>)res["MEE"];
                                    if (!Directory.Exists(meePath))
                                    {
                                        Directory.CreateDirectory(meePath);
                                    }
                                    foreach (DictionaryEntry item in meeActs)
                                    {
                                        File.WriteAllBytes(System.IO.Path.Combine(meePath, (string)item.Key), (Byte[])item.Value);
                                    };

                                }
                                if (form.IsEKMP)
                                {
                                    var ekmpPath = System.IO.Path.Combine(path, "EKMP");
                                    var ekmpActs = (List<DictionaryEntry>)res["EKMP"];
                                    if (!Directory.Exists(ekmpPath))
                                    {
                                        Directory.CreateDirectory(ekmpPath);
                                    }
                                    foreach (DictionaryEntry item in ekmpActs)
                                    {
                                        File.WriteAllBytes(System.IO.Path.Combine(ekmpPath, (string)item.Key), (Byte[])item.Value);
                                    };
                                }
                                MessageBox.Show("Все файлы выгружены!");
                            }
                        }
                    }
                    process.SendOnServer = false;
                    #endregion
                    break;

                case "UnloadActProc":
                    #region SingleUnloadAct
                    // Runs only for a MEDICAL_ACT, and only when the current company's
                    // IsIntegrationBus setting is false. In every other case the branch falls
                    // through to clearing SendOnServer without writing anything.
                    if (obj is MEDICAL_ACT && !CompanySettingsHolder.CurrentHolder.Get(LocalConfiguration.CurrentBrunch.Company.GetKey()).IsIntegrationBus.Get())
                    {
                        // The target folder comes from the process parameters through Utils, with
                        // no folder dialog and without touching lastUnloadActsPath. An empty
                        // string stops the branch.
                        string path = Utils.GetPathParamFromProcess(process, "UnloadActsPath", out var seqCount);

                        if (path == String.Empty)
                        {
                            process.SendOnServer = false;
                            return;
                        }

                        var act = (MEDICAL_ACT)obj;

                        RaldaVia.Common.Process unloadProcess = new RaldaVia.Common.Process("UnloadActsFormProcess");

                        // The act type is added to the load paths before Load so that
                        // MedicalActType is filled when the type checks below read it.
                        PathCollection loadPaths = new PathCollection();
                        loadPaths.Add(new GEst.Expression.Path(MEDICAL_ACT.sichMedicalActType));
                        act.SetLoadPaths(loadPaths);
                        act.Load(true, true);

                        // This calls the same server process as the period unload, but passes
                        // MedActID instead of dates. The IsMEE/IsEKMP pair encodes the act kind:
                        // (true, false) means MEE, (false, true) means EKMP and (false, false)
                        // means MEK. Each case reads back the result key with the same name.
                        unloadProcess.SetParameterValue("MedActID", act.MedicalActID.Get());

                        // If the act type matches none of the three kinds, no server call is made
                        // and no file is written. The worker assignment and the added process
                        // below still run.
                        if (act.MedicalActType.Get() == (int)MedicalActTypes.MEE)
                        {
                            unloadProcess.SetParameterValue("IsMEE", true);
                            unloadProcess.SetParameterValue("IsEKMP", false);
                            var res = unloadProcess.Run()[unloadProcess] as Hashtable;
                            if (res != null)
                            {
                                // Files land in a kind-named subfolder under the parameter path,
                                // so a single act unload uses the same layout as the period
                                // unload.
                                var meePath = System.IO.Path.Combine(path, "MEE");
                                var meeActs = (List<DictionaryEntry>)res["MEE"];
                                if (!Directory.Exists(meePath))
                                {
                                    Directory.CreateDirectory(meePath);
                                }
                                foreach (DictionaryEntry item in meeActs)
                                {
                                    File.WriteAllBytes(System.IO.Path.Combine(meePath, (string)item.Key), (Byte[])item.Value);
                                };
                            }
                        }
                        else if (act.MedicalActType.Get() == (int)MedicalActTypes.EKMP)
                        {
                            unloadProcess.SetParameterValue("IsMEE", false);
                            unloadProcess.SetParameterValue("IsEKMP", true);
                            var res = unloadProcess.Run()[unloadProcess] as Hashtable;
                            if (res != null)
                            {
                                var ekmpPath = System.IO.Path.Combine(path, "EKMP");
                                var ekmpActs = (List<DictionaryEntry>)res["EKMP"];
                                if (!Directory.Exists(ekmpPath))
                                {
                                    Directory.CreateDirectory(ekmpPath);
                                }
                                foreach (DictionaryEntry item in ekmpActs)
                                {
                                    File.WriteAllBytes(System.IO.Path.Combine(ekmpPath, (string)item.Key), (Byte[])item.Value);
                                };
                            }
                        }
                        else if (act.MedicalActType.Get() == (int)MedicalActTypes.MEK)
                        {
                            unloadProcess.SetParameterValue("IsMEE", false);
                            unloadProcess.SetParameterValue("IsEKMP", false);
                            var res = unloadProcess.Run()[unloadProcess] as Hashtable;
                            if (res != null)
                            {
                                var mekPath = System.IO.Path.Combine(path, "MEK");
                                var mekActs = (List<DictionaryEntry>)res["MEK"];
                                if (!Directory.Exists(mekPath))
                                {
                                    Directory.CreateDirectory(mekPath);
                                }
                                foreach (DictionaryEntry item in mekActs)
                                {
                                    File.WriteAllBytes(System.IO.Path.Combine(mekPath, (string)item.Key), (Byte[])item.Value);
                                };
                            }
                        }
                        // The worker is set and the process from CreateDeleteProcess is added to
                        // the incoming process after the type branches. This happens whether or
                        // not a file was written, including when Run returned null.
                        act.Worker = LocalConfiguration.CurrentWorker;
                        process.Add(act.CreateDeleteProcess());
                    }

                    process.SendOnServer = false;
                    #endregion
                    break;

                case "UnloadActsReportPeriod":
                    {
                        #region reportDialog

                        // Two fields are shown: an integer year, and a month chosen from a
                        // dictionary list bound to the MONTH field of IXRARIX.SMO_EXPERTISE_ACT.
                        List<CommandDialogElement> elements = new List<CommandDialogElement>
                    {
                        new CommandDialogElement(GEst.Common.DataType.Integer, "Отчетный год")                };

                        CommandDialogElement month = new CommandDialogElement(GEst.Common.DataType.DictionaryList, "Отчетный месяц");
                        month.SetEntityName("IXRARIX.SMO_EXPERTISE_ACT");
                        month.SetFieldName("MONTH");
                        elements.Add(month);

                        Dictionary<string, IResult> res1 = CommandDialogElement.ShowCommandDialog(elements);
                        // The same completeness rule as the MEK/MEE-EKMP dialog applies: a null
                        // result or fewer than two answers aborts.
                        if (res1 == null || (elements.Count != res1.Count))
                        {
                            MessageBox.Show("Повторите попытку, заполнив все поля.");
                            process.SendOnServer = false;
                            return;
                        }

                        Process unloadActsReportProcess = new Process("UnloadActsReportPeriodProcess");
                        // Both values are unboxed to int, so the dictionary-list selection must
                        // yield an int month.
                        unloadActsReportProcess.SetParameterValue("Year", (int)((ICommandDialogElement)res1["Отчетный год"]).GetValue());
                        unloadActsReportProcess.SetParameterValue("Month", (int)((ICommandDialogElement)res1["Отчетный месяц"]).GetValue());
                        unloadActsReportProcess.SetIndicationMode(true, true, true, 1000, "Выгрузка экспертизы за отчетный период");

                        var res2 = unloadActsReportProcess.Run()[unloadActsReportProcess] as Hashtable;
                        if (res2 != null)
                        {
                            var folderDialog = new FolderBrowserDialog();
                            // The starting folder comes from the shared static when one exists,
                            // and from the UnloadActsPath app setting otherwise.
                            string actsPath = lastUnloadActsPath ?? ConfigurationManager.AppSettings?["UnloadActsPath"];
                            if (actsPath != null && !string.IsNullOrEmpty(actsPath))
                                folderDialog.SelectedPath = actsPath;

                            folderDialog.Description = "Укажите путь выгрузки";
                            if (folderDialog.ShowDialog() == DialogResult.OK)
                            {
                                lastUnloadActsPath = folderDialog.SelectedPath;
                                string path = folderDialog.SelectedPath;

                                // Report-period files come under the ACTS key and are written flat
                                // into the chosen folder, with no per-kind subfolders.
                                foreach (DictionaryEntry item in (List<DictionaryEntry>)res2["ACTS"])
                                {
                                    System.IO.File.WriteAllBytes(System.IO.Path.Combine(path, (string)item.Key), (Byte[])item.Value);
                                };
                                MessageBox.Show("Все файлы выгружены!");
                            }
                        }
                        process.SendOnServer = false;

                        #endregion
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Offers the single-act unload command only for a MEDICAL_ACT, and only when the current
        /// user's company is of the SMO type. A Local request always gets the command. Any other
        /// request type gets it only when IsConfirm is non-null and true, or when the
        /// UnloadOpenedAct flag from ConfigureCommands is set.
        /// </summary>
        public void ConfigureLocalCommands(CommandsCollection collection, OBJECT selectedObject,
                                              String context, CommandRequestType requestType)
        {
            if (selectedObject is MEDICAL_ACT)
            {
                var act = (MEDICAL_ACT)selectedObject;
                if (requestType == CommandRequestType.Local)
                {
                    if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType.Get() == (int)CompanyTypes.SMO)
                    {
                        collection.Add(ClickCommand.Create("Выгрузить акт", "UnloadActProc"), null, null);
                    }
                }
                else
                {
                    if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType.Get() == (int)CompanyTypes.SMO)
                    {
                        // For example, an unconfirmed act, or one with a null IsConfirm, gets no
                        // command on a non-local request unless UnloadOpenedAct is on. Calling
                        // ConfigureCommands first is what sets that flag.
                        if ((!act.IsConfirm.IsNull() && act.IsConfirm.Get()) || UnloadOpenedAct)
                        {
                            collection.Add(ClickCommand.Create("Выгрузить акт", "UnloadActProc"), null, null);
                        }
                    }
                }
            }
        }
    }
}
