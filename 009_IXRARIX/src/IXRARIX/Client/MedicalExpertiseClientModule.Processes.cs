/*
 * Handles client-side commands for medical expertise objects: Prepare reads the process name and
 * the entity in process.Object, then archives, exports, prints, edits or re-evaluates that entity
 * on the client. Most branches set SendOnServer to false and then either save with SaveView or
 * append follow-up processes with process.Add; the three error-deletion commands leave that flag
 * alone and replace process.Object with a list of ids. Before reading linked data, each branch
 * names the paths it needs with BeginEdit or a BeginEditContext and loads them with UpdateView or
 * LoadPropertyValue. Answers that should be asked once per batch, such as a pay date or an expert,
 * are cached as parameters on the head process.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Processes;
using RaldaVia.Entities;
using System.Linq;
using IXRARIX.Entities;
using GEst.Expression;
using IXRARIX.Entities.ViewModels;
using System.IO;
using IXRARIX.Client;
using IXRARIX.Processes;
using System.Data;
using GEst.Common;
using System.Configuration;
using System.Windows.Forms.VisualStyles;
using RaldaVia.Expressions;
using Path = GEst.Expression.Path;
using Entity = GEst.Common.BaseObject;
using PathArray = RaldaVia.Common.Collections.PathArray;
using ReportResult = RaldaVia.Common.Collections.ReportResult;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule : ClientModuleBase
    {
        /// <summary>
        /// Entry point for these commands. process.Object is read as an Entity and process.Name
        /// picks the case. Several cases return early, which ends the whole method; break falls
        /// through to the closing brace with whatever SendOnServer value the case left.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Stays null when process.Object is not an Entity. Cases that test the type with is or
            // as then take their fallback path; for example, DoArchive reaches its exception.
            Entity mecb = null;
            if (process.Object is Entity)
            {
                mecb = (Entity)process.Object;
            }

            switch (process.Name)
            {
                // Archiving. The three simple entity types get IsArchive set to true and a save
                // process appended. A MAIN_MEDICAL_ACT has its child acts loaded and flagged as
                // well, then the parent is passed to the save process. Any other type, including
                // null, throws.
                case "DoArchive":
                    if (mecb is MEDICAL_EXPERTISE || mecb is MEDICAL_REQUEST || mecb is MEDICAL_ACT)
                    {
                        // The property name comes from MEDICAL_EXPERTISE but is applied by name to
                        // MEDICAL_REQUEST and MEDICAL_ACT too, so each of those types needs a
                        // property with the same name for the value to land.
                        mecb.SetValue(nameof(Entities.MEDICAL_EXPERTISE.IsArchive), true);
                        // The command itself stays on the client; the archive save process
                        // appended next carries the changed entity onward.
                        process.SendOnServer = false;
                        process.Add(Archive.GetSaveDataProcess(mecb));
                    }
                    else
                    {
                        MAIN_MEDICAL_ACT mma = mecb as MAIN_MEDICAL_ACT;
                        if (mma != null)
                        {
                            // BeginEdit only names the MedicalActs path and UpdateView fetches it,
                            // so the foreach below walks the child acts that are actually stored.
                            // Both calls must come before the loop.
                            mma.BeginEdit(MAIN_MEDICAL_ACT.sicMedicalActs);
                            mma.UpdateView();

                            foreach (MEDICAL_ACT ma in mma.MedicalActs)
                            {
                                ma.IsArchive.SetValue(true);
                            }

                            mma.IsArchive.SetValue(true);
                            // Only the parent object is passed to the save process; the flagged
                            // children are part of its loaded MedicalActs collection.
                            process.Add(Archive.GetSaveDataProcess(mma));
                            process.SendOnServer = false;
                        }
                        else
                        {
                            throw new Exception("Не верный тип объекта!");
                        }
                    }
                    break;
                // Reverses DoArchive with the same type checks. For the simple types the save
                // still goes through an appended archive process. For a MAIN_MEDICAL_ACT, the
                // parent and its children are cleared and saved at once with SaveView, and no
                // process is appended.
                case "UndoArchive":
                    if (mecb is MEDICAL_EXPERTISE || mecb is MEDICAL_REQUEST || mecb is MEDICAL_ACT)
                    {
                        mecb.SetValue(nameof(Entities.MEDICAL_EXPERTISE.IsArchive), false);
                        process.SendOnServer = false;
                        process.Add(Archive.GetSaveDataProcess(mecb));
                    }
                    else
                    {
                        MAIN_MEDICAL_ACT mma = mecb as MAIN_MEDICAL_ACT;
                        if (mma != null)
                        {
                            mma.BeginEdit(MAIN_MEDICAL_ACT.sicMedicalActs);
                            mma.UpdateView();

                            foreach (MEDICAL_ACT ma in mma.MedicalActs)
                            {
                                ma.IsArchive.SetValue(false);
                            }

                            mma.IsArchive.SetValue(false);
                            mma.SaveView();
                            process.SendOnServer = false;
                        }
                        else
                        {
                            throw new Exception("Не верный тип объекта!");
                        }
                    }
                    break;
                // Export of act data. When the company setting IsIntegrationBus is off, a folder
                // is taken from the process, GetMedicalActXmlProcess runs per act, and its byte
                // result is written as a zip file. When the setting is on, the same process runs
                // only for its own effect and nothing is written here. In both modes the current
                // worker is recorded on the act and an UpdateWorker process is appended. Objects
                // that are neither act type skip all of this.
                case "unloadAct":
                    if (mecb is MEDICAL_ACT || mecb is MAIN_MEDICAL_ACT)
                    {
                        if (!CompanySettingsProcess.GetBoolParamValue("IsIntegrationBus"))
                        {
                            // An empty string from GetPathParamFromProcess stops the command
                            // before any act is touched, so no file is written and no worker is
                            // recorded.
                            string path = Utils.GetPathParamFromProcess(process, "unloadActPath", out int result);
                            if (path == string.Empty)
                            {
                                process.SendOnServer = false;
                                return;
                            }
                            MEDICAL_ACT ma = mecb as MEDICAL_ACT;
                            if (ma != null)
                            {
                                // The process runs synchronously, and its result is looked up in
                                // the returned map by the process itself. A result that is not a
                                // byte array writes no file, but the worker is still set below.
                                Process p = new Process("GetMedicalActXmlProcess", ma);
                                object contentResult = p.Run()[p];
                                if (contentResult is byte[])
                                {
                                    // Loads the invoice fields used in the file name. Date and
                                    // number come directly from the linked SCHET; CODE_MO and PLAT
                                    // come through a segment holding the OMS_SCHET class name,
                                    // which lets the path reach properties defined on that
                                    // subclass.
                                    BeginEditContext contextLoadSchet = new BeginEditContext();
                                    contextLoadSchet.BeginEdit(new Path(MEDICAL_ACT.sipSchet, SCHET.siaDSCHET));
                                    contextLoadSchet.BeginEdit(new Path(MEDICAL_ACT.sipSchet, SCHET.siaNSCHET));
                                    contextLoadSchet.BeginEdit(new Path(MEDICAL_ACT.sipSchet, new OMS_SCHET().DefineClass().ClassName, OMS_SCHET.sipCODE_MO));
                                    contextLoadSchet.BeginEdit(new Path(MEDICAL_ACT.sipSchet, new OMS_SCHET().DefineClass().ClassName, OMS_SCHET.sipPLAT));
                                    ma.LoadPropertyValue(contextLoadSchet);
                                    ma.UpdateView();

                                    // Every character that GetInvalidFileNameChars reports is
                                    // replaced by an underscore. On Windows '/' is among them, so
                                    // an invoice number 12/3 becomes 12_3. A null number turns
                                    // into an empty string first.
                                    char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();
                                    string nSchet = ma.Schet.NSCHET.GetValue() ?? string.Empty;

                                    foreach (char ic in invalidChars)
                                    {
                                        nSchet = nSchet.Replace(ic, '_');
                                    }

                                    // Name pattern: RS, PLAT, M, CODE_MO, an underscore, the
                                    // invoice date as two-digit year, month and day, then the
                                    // cleaned number and .zip. With PLAT A, CODE_MO B and number
                                    // 12_3, the name is RSAMB_ followed by the six date digits and
                                    // 12_3.zip. The cast to OMS_SCHET throws for any other invoice
                                    // subtype, and WriteAllBytes replaces an existing file of the
                                    // same name.
                                    File.WriteAllBytes(System.IO.Path.Combine(path,
                                        string.Format("RS{0}M{1}_{2:yyMMdd}{3}.zip", ((OMS_SCHET)ma.Schet).PLAT.To_String, ((OMS_SCHET)ma.Schet).CODE_MO.To_String, ma.Schet.DSCHET.GetValue(), nSchet)),
                                        (byte[])contentResult);
                                }

                                // Recorded for every MEDICAL_ACT that reaches this point, whether
                                // or not a file was written. The appended UpdateWorker process
                                // carries the change.
                                ma.Worker = LocalConfiguration.CurrentWorker;

                                process.Add(UpdateWorker.GetDataProcess(ma));
                            }
                            else
                            {
                                // The direct cast cannot fail here: the outer check admits only
                                // MEDICAL_ACT and MAIN_MEDICAL_ACT, and the MEDICAL_ACT case was
                                // handled above.
                                MAIN_MEDICAL_ACT mma = (MAIN_MEDICAL_ACT)mecb;

                                // Same invoice fields as for a single act, but reached through the
                                // MedicalActs collection, so one load fills them for every child
                                // act at once.
                                BeginEditContext contextLoadSchet = new BeginEditContext();
                                contextLoadSchet.BeginEdit(new Path(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, SCHET.siaDSCHET));
                                contextLoadSchet.BeginEdit(new Path(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, SCHET.siaNSCHET));
                                contextLoadSchet.BeginEdit(new Path(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, new OMS_SCHET().DefineClass().ClassName, OMS_SCHET.sipCODE_MO));
                                contextLoadSchet.BeginEdit(new Path(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, new OMS_SCHET().DefineClass().ClassName, OMS_SCHET.sipPLAT));
                                mma.LoadPropertyValue(contextLoadSchet);
                                mma.UpdateView();

                                // Writes one zip per child act with the same naming rule. Two
                                // children whose invoice fields give the same name write to the
                                // same path, and the later write replaces the earlier file.
                                foreach (MEDICAL_ACT tmpMa in mma.MedicalActs)
                                {
                                    Process p = new Process("GetMedicalActXmlProcess", tmpMa);
                                    object contentResult = p.Run()[p];
                                    if (contentResult is byte[])
                                    {
                                        string tmpNSchet = tmpMa.Schet.NSCHET.GetValue() ?? string.Empty;

                                        foreach (char ic in System.IO.Path.GetInvalidFileNameChars())
                                        {
                                            tmpNSchet = tmpNSchet.Replace(ic, '_');
                                        }

                                        File.WriteAllBytes(System.IO.Path.Combine(path,
                                            string.Format("RS{0}M{1}_{2:yyMMdd}{3}.zip", ((OMS_SCHET)tmpMa.Schet).PLAT.To_String, ((OMS_SCHET)tmpMa.Schet).CODE_MO.To_String, tmpMa.Schet.DSCHET.GetValue(), tmpNSchet)),
                                        (byte[])contentResult);
                                    }
                                }

                                mma.Worker = LocalConfiguration.CurrentWorker;

                                process.Add(UpdateWorker.GetDataProcess(mma));
                            }
                        }
                        else
                        {
                            // With the integration bus on, no folder is asked for and the XML
                            // process result is ignored; only the worker is recorded.
                            MEDICAL_ACT ma = mecb as MEDICAL_ACT;
                            if (ma != null)
                            {
                                Process p = new Process("GetMedicalActXmlProcess", ma);
                                p.Run();

                                ma.Worker = LocalConfiguration.CurrentWorker;

                                process.Add(UpdateWorker.GetDataProcess(ma));
                            }
                            else
                            {
                                MAIN_MEDICAL_ACT mma = (MAIN_MEDICAL_ACT)mecb;

                                // The child collection must be loaded explicitly in this branch,
                                // because no invoice context was loaded that would bring it in.
                                mma.BeginEdit(MAIN_MEDICAL_ACT.sicMedicalActs);
                                mma.UpdateView();

                                foreach (MEDICAL_ACT tmpMa in mma.MedicalActs)
                                {
                                    Process p = new Process("GetMedicalActXmlProcess", tmpMa);
                                    p.Run();
                                }

                                mma.Worker = LocalConfiguration.CurrentWorker;

                                process.Add(UpdateWorker.GetDataProcess(mma));
                            }
                        }
                    }
                    // Set on every path through unloadAct, including when the object is of another
                    // type.
                    process.SendOnServer = false;
                    break;
                // Same export for a single OMS_SCHET, with its own parameter name for the folder.
                // Objects that are not OMS_SCHET do nothing here except clear SendOnServer.
                case "unloadSchetAct":
                    OMS_SCHET schet = mecb as OMS_SCHET;
                    if (schet != null)
                    {
                        COMPANY_SETTINGS com_set = LocalConfiguration.CurrentBrunch.Company.CompanySettings;
                        if (!CompanySettingsProcess.GetBoolParamValue("IsIntegrationBus"))
                        {
                            string path = Utils.GetPathParamFromProcess(process, "unloadSchetActPath", out int result);
                            if (path == string.Empty)
                            {
                                process.SendOnServer = false;
                                return;
                            }

                            Process p = new Process("GetMedicalActXmlProcess", schet);
                            if (!CompanySettingsProcess.GetBoolParamValue("IsIntegrationBus"))
                            {
                                object contentResult = p.Run()[p];
                                if (contentResult is byte[])
                                {
                                    // The object is the invoice itself, so the paths start at its
                                    // own fields; the OMS_SCHET class-name segment again gives
                                    // access to CODE_MO and PLAT.
                                    BeginEditContext contextLoadSchet = new BeginEditContext();
                                    contextLoadSchet.BeginEdit(SCHET.siaDSCHET);
                                    contextLoadSchet.BeginEdit(SCHET.siaNSCHET);
                                    contextLoadSchet.BeginEdit(new Path(new OMS_SCHET().DefineClass().ClassName, OMS_SCHET.sipCODE_MO));
                                    contextLoadSchet.BeginEdit(new Path(new OMS_SCHET().DefineClass().ClassName, OMS_SCHET.sipPLAT));
                                    schet.LoadPropertyValue(contextLoadSchet);
                                    schet.UpdateView();

                                    // The number is cleaned and the file named with the same
                                    // pattern as in unloadAct, so an invoice export and its act
                                    // exports share one naming scheme.
                                    string schetNumber = schet.NSCHET.GetValue() ?? string.Empty;

                                    foreach (char ic in System.IO.Path.GetInvalidFileNameChars())
                                    {
                                        schetNumber = schetNumber.Replace(ic, '_');
                                    }

                                    File.WriteAllBytes(System.IO.Path.Combine(path,
                                        string.Format("RS{0}M{1}_{2:yyMMdd}{3}.zip", schet.PLAT.To_String, schet.CODE_MO.To_String, schet.DSCHET.GetValue(), schetNumber)),
                                        (byte[])contentResult);
                                }
                            }
                            else
                            {
                                p.Run();
                            }

                        }
                        else
                        {
                            new Process("GetMedicalActXmlProcess", schet).Run();
                        }
                    }
                    process.SendOnServer = false;
                    break;
                // Opening an act is delegated to OpenOrCloseMedicalActProcess, which gets the
                // entity, the inner process name, DateTime.MinValue and LightOpenMedicalAct; the
                // result is appended as a child process. Other object types append nothing.
                case "openAct":
                    if (mecb is MEDICAL_ACT || mecb is MAIN_MEDICAL_ACT)
                    {
                        process.Add(OpenOrCloseMedicalActProcess.Create(mecb, "OpenMedicalActProcess", DateTime.MinValue, LightOpenMedicalAct));
                    }
                    process.SendOnServer = false;
                    break;
                // Closing is delegated to CloseAct with the current process and entity; this case
                // only keeps the command on the client afterwards.
                case "closeAct":
                    CloseAct(process, mecb);
                    process.SendOnServer = false;
                    break;
                // Sets the pay date on an act, or on a main act and its children. The date is
                // cached on the head process so a batch of selected acts shows the dialog once. A
                // cancelled dialog stores null, which the next object reads as no value, so the
                // dialog appears again for it.
                case "SetDateOfPay":
                    // The as-cast gives null both when the parameter is missing and when it holds
                    // something other than a DateTime.
                    DateTime? date = process.GetHeadProcess().GetParameterValue("SetDateOfPay") as DateTime?;

                    if (!date.HasValue)
                    {
                        ChangeCloseDateForm form = new ChangeCloseDateForm();

                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            date = form.Date;
                        }
                        else
                        {
                            date = null;
                        }

                        process.GetHeadProcess().SetParameterValue("SetDateOfPay", date);
                    }

                    if (date.HasValue)
                    {
                        if (mecb is MEDICAL_ACT)
                        {
                            MEDICAL_ACT ma = (MEDICAL_ACT)mecb;
                            ma.DateOfPay.SetValue(date.Value);
                            ma.SaveView();
                        }
                        else if (mecb is MAIN_MEDICAL_ACT)
                        {
                            // For a main act, every loaded child gets the same date as the parent,
                            // and one SaveView on the parent is the only save in this branch.
                            MAIN_MEDICAL_ACT mma = (MAIN_MEDICAL_ACT)mecb;

                            mma.BeginEdit(MAIN_MEDICAL_ACT.sicMedicalActs);
                            mma.UpdateView();

                            foreach (MEDICAL_ACT ma in mma.MedicalActs)
                            {
                                ma.DateOfPay.SetValue(date.Value);
                            }

                            mma.DateOfPay.SetValue(date.Value);
                            mma.SaveView();
                        }
                    }
                    process.SendOnServer = false;
                    break;
                // Prints a request with a report named from the folder's ReportPrefix followed by
                // Request; a prefix ME gives MERequest. The prefix is loaded through expertise and
                // folder first, since the name is built from it. The direct cast expects a
                // MEDICAL_REQUEST.
                case "printRequest":
                    MEDICAL_REQUEST request = (MEDICAL_REQUEST)mecb;

                    BeginEditContext context = new BeginEditContext();
                    context.BeginEdit(new Path(MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaReportPrefix));
                    request.LoadPropertyValue(context);
                    request.UpdateView();

                    Utils.Show(request, string.Format("{0}Request", request.MedicalExpertise.MedicalExpertiseFolder.ReportPrefix.GetValue()), true, false, request.MedicalRequestID.GetValue());
                    process.SendOnServer = false;
                    break;
                // Registry print: folder code 1 selects the report Hospitalreestr, and any other
                // code selects Ambulatoryreestr. The request's invoice collection is loaded
                // together with the folder code.
                case "printRequestReestr":
                    MEDICAL_REQUEST request2 = (MEDICAL_REQUEST)mecb;

                    BeginEditContext context2 = new BeginEditContext();
                    context2.BeginEdit(new Path(
                        MEDICAL_REQUEST.sipMedicalExpertise,
                        MEDICAL_EXPERTISE.sipMedicalExpertiseFolder,
                        MEDICAL_EXPERTISE_FOLDER.siaCode));
                    context2.BeginEdit(MEDICAL_REQUEST.sicMedicalRequestSchets);
                    request2.LoadPropertyValue(context2);
                    request2.UpdateView();

                    Utils.Show(request2, $"{(request2.MedicalExpertise.MedicalExpertiseFolder.Code.To_Int32() == 1 ? "Hospital" : "Ambulatory")}reestr", true, false, request2.MedicalRequestID.GetValue());

                    process.SendOnServer = false;
                    break;
                // MedicalActType 1 selects MEE_ACT_MED and any other value EKMP_ACT_MED. The act
                // type and the folder code, reached through request and expertise, are loaded
                // before the check.
                case "printAct":
                    MEDICAL_ACT act = (MEDICAL_ACT)mecb;

                    BeginEditContext contextAct = new BeginEditContext();
                    contextAct.BeginEdit(new Path(MEDICAL_ACT.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaCode));
                    contextAct.BeginEdit(MEDICAL_ACT.sichMedicalActType);
                    act.LoadPropertyValue(contextAct);
                    act.UpdateView();

                    if (act.MedicalActType.GetValue() == 1)
                    {
                        Utils.Show(act, "MEE_ACT_MED", true, false, act.MedicalActID.GetValue());
                    }
                    else
                    {
                        Utils.Show(act, "EKMP_ACT_MED", true, false, act.MedicalActID.GetValue());
                    }
                    process.SendOnServer = false;
                    break;
                // Same choice for a main act: MainActType 1 gives MEE_MAIN_ACT_MED, and anything
                // else EKMP_MAIN_ACT_MED.
                case "printMainAct":
                    MAIN_MEDICAL_ACT mact = (MAIN_MEDICAL_ACT)mecb;

                    BeginEditContext context3 = new BeginEditContext();
                    context3.BeginEdit(MAIN_MEDICAL_ACT.sichMainActType);
                    mact.LoadPropertyValue(context3);
                    mact.UpdateView();

                    if (mact.MainActType.GetValue() == 1)
                    {
                        Utils.Show(mact, "MEE_MAIN_ACT_MED", true, false, mact.MainMedicalActID.GetValue());
                    }
                    else
                    {
                        Utils.Show(mact, "EKMP_MAIN_ACT_MED", true, false, mact.MainMedicalActID.GetValue());
                    }
                    process.SendOnServer = false;
                    break;
                // Expert and person reports share this branch; process.Name decides the report
                // family and which items qualify. savePath has four meanings: null means nobody
                // has been asked yet, NO means show the report on screen, an empty string means
                // the folder dialog was cancelled and nothing happens, and any other text is the
                // target folder. A value already on the head process skips both prompts.
                case "printExpertReport":
                case "printMedicalPersonReport":
                    MEDICAL_REQUEST mr = (MEDICAL_REQUEST)mecb;

                    string savePath = process.GetHeadProcess().GetParameterValue("savePath") as string;
                    if (savePath == null)
                    {
                        if (MessageBox.Show("Сохранить в папку?", "Формирование экспертных заключений", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            FolderBrowserDialog fbd = new FolderBrowserDialog();
                            // The last chosen folder is kept in the application settings and
                            // preselected; a missing or empty value leaves the dialog's default.
                            string savePathConf = System.Configuration.ConfigurationManager.AppSettings?["printExpertReportPath"];

                            if (savePathConf != null && !string.IsNullOrEmpty(savePathConf))
                            {
                                fbd.SelectedPath = savePathConf;
                            }

                            if (fbd.ShowDialog() == DialogResult.OK)
                            {
                                try
                                {
                                    // Stores the chosen folder in the executable's configuration
                                    // and refreshes the appSettings section, so the next read of
                                    // printExpertReportPath in the same run sees it. A
                                    // ConfigurationErrorsException is swallowed, so a failed write
                                    // does not stop the export.
                                    System.Configuration.Configuration exeConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                                    exeConfig.AppSettings.Settings.Remove("printExpertReportPath");
                                    exeConfig.AppSettings.Settings.Add("printExpertReportPath", fbd.SelectedPath);
                                    exeConfig.Save(ConfigurationSaveMode.Modified);
                                    System.Configuration.ConfigurationManager.RefreshSection("appSettings");
                                }
                                catch (ConfigurationErrorsException)
                                {
                                }
                                savePath = fbd.SelectedPath;
                            }
                            else
                            {
                                savePath = string.Empty;
                            }
                        }
                        else
                        {
                            savePath = "NO";
                        }
                    }

                    if (savePath == "NO")
                    {
                        // Screen mode: the request's items are copied into an array and shown
                        // together as one PERSON_REPORT or EXPERT_REPORT, with no filtering by
                        // IsMEE or IsEKMP.
                        BeginEditContext ctr2 = new BeginEditContext();
                        ctr2.BeginEdit(MEDICAL_REQUEST.sicMedicalRequestItems);
                        mr.LoadPropertyValue(ctr2);

                        mr.UpdateView();
                        MEDICAL_REQUEST_ITEM[] arr = new MEDICAL_REQUEST_ITEM[mr.MedicalRequestItems.Count];
                        int i = 0;
                        foreach (MEDICAL_REQUEST_ITEM mri in mr.MedicalRequestItems)
                        {
                            arr[i] = mri;
                            i++;
                        }
                        Utils.Show(arr, process.Name == "printMedicalPersonReport" ? "PERSON_REPORT" : "EXPERT_REPORT", true, false, mr.MedicalRequestID.GetValue());
                    }
                    else if (savePath.Length > 0)
                    {
                        string pathSave = savePath;
                        BeginEditContext ctr2 = new BeginEditContext();
                        // Loads what the per-item files need: patient name and birth date through
                        // the record on the accomplished case and through each case's record, plus
                        // the case id, the MEE and EKMP flags, USL_OK and the invoice number.
                        ctr2.BeginEdit(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.siaFIO));
                        ctr2.BeginEdit(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                        ctr2.BeginEdit(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.siaIsMEE));
                        ctr2.BeginEdit(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.siaIsEKMP));
                        ctr2.BeginEdit(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipUSL_OK));
                        ctr2.BeginEdit(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.siaDR));
                        ctr2.BeginEdit(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaNSCHET));
                        ctr2.BeginEdit(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.siaDR));
                        ctr2.BeginEdit(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.siaFIO));
                        ctr2.BeginEdit(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaNSCHET));
                        mr.LoadPropertyValue(ctr2);
                        mr.SaveView(true, true);

                        foreach (MEDICAL_REQUEST_ITEM mri in mr.MedicalRequestItems)
                        {
                            SCHET_ZAP zap;

                            // The patient record comes from the accomplished case when it has one,
                            // otherwise from its first case, so this path expects at least one
                            // entry in SchetSluchs.
                            if (mri.SchetSluchAccomplished.SchetZap != null)
                            {
                                zap = mri.SchetSluchAccomplished.SchetZap;
                            }
                            else
                            {
                                zap = ((SCHET_SLUCH)mri.SchetSluchAccomplished.SchetSluchs[0]).SchetZap;
                            }

                            // Person reports are written only for items flagged IsMEE, and expert
                            // reports only for items flagged IsEKMP; other items are skipped.
                            if ((process.Name == "printMedicalPersonReport" && mri.IsMEE.GetValue()) || (process.Name == "printExpertReport" && mri.IsEKMP.GetValue()))
                            {
                                string type;

                                // Report variant: no USL_OK gives POLY, IDUMP 1 or 2 gives STAC,
                                // and any other IDUMP gives POLY. An expert report for IDUMP 2
                                // therefore uses EXPERT_REPORT_STAC.
                                if (mri.SchetSluchAccomplished.USL_OK == null)
                                {
                                    type = "POLY";
                                }
                                else
                                {
                                    type = mri.SchetSluchAccomplished.USL_OK.IDUMP.To_String == "1" || mri.SchetSluchAccomplished.USL_OK.IDUMP.To_String == "2" ? "STAC" : "POLY";
                                }

                                // One item at a time is rendered, and each result returned by
                                // GenerateReport becomes its own file.
                                foreach (ReportResult reportResult in Utils.GenerateReport(new MEDICAL_REQUEST_ITEM[] { mri }, process.Name == "printMedicalPersonReport" ? $"PERSON_REPORT_{type}" : $"EXPERT_REPORT_{type}", true))
                                {
                                    char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();
                                    // The file name joins patient name, case id, invoice number
                                    // and the report's own name with underscores, then is cleaned
                                    // of forbidden characters. Name A B, case 7, number 12/3 and
                                    // result r.pdf give A B_7_12_3_r.pdf on Windows.
                                    string fileName = $"{zap.GetValue(SCHET_ZAP.siaFIO)}_{mri.SchetSluchAccomplished.GetValue(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE)}_{zap.Schet.NSCHET.GetValue()}_{reportResult.FileName}";

                                    foreach (char ic in invalidChars)
                                    {
                                        fileName = fileName.Replace(ic, '_');
                                    }

                                    // On a name clash the item id is put in front once; if that
                                    // prefixed name also exists, WriteAllBytes replaces it.
                                    if (System.IO.File.Exists(System.IO.Path.Combine(pathSave, fileName)))
                                    {
                                        fileName = $"{mri.MedicalRequestItemID.GetValue()}_{fileName}";
                                    }

                                    File.WriteAllBytes(System.IO.Path.Combine(pathSave,
                                    fileName), reportResult.Content);
                                }
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;
                // Marks acts as sent by storing a clone of the current worker. For a main act,
                // each loaded child gets a clone and the save goes through the parent, whose own
                // Worker is not changed here. Without a worker on the account, only a message is
                // shown.
                case "SetIsSended":
                    if (LocalConfiguration.CurrentWorker != null)
                    {
                        if (mecb is MEDICAL_ACT)
                        {
                            MEDICAL_ACT ma = (MEDICAL_ACT)mecb;
                            ma.Worker = (WORKER)LocalConfiguration.CurrentWorker.Clone();
                            ma.SaveView();
                        }
                        else if (mecb is MAIN_MEDICAL_ACT)
                        {
                            MAIN_MEDICAL_ACT mma = (MAIN_MEDICAL_ACT)mecb;

                            mma.BeginEdit(MAIN_MEDICAL_ACT.sicMedicalActs);
                            mma.UpdateView();

                            foreach (MEDICAL_ACT ma in mma.MedicalActs)
                            {
                                ma.Worker = (WORKER)LocalConfiguration.CurrentWorker.Clone();
                            }

                            mma.SaveView();
                        }
                    }
                    else
                    {
                        MessageBox.Show("У вашей учетной записи не указан сотрудник", "Ошибка");
                    }
                    process.SendOnServer = false;
                    break;
                // Undoes SetIsSended by clearing Worker on the act or on every child of a main
                // act; clearing needs no worker check.
                case "UnSetIsSended":
                    if (mecb is MEDICAL_ACT)
                    {
                        MEDICAL_ACT ma = (MEDICAL_ACT)mecb;
                        ma.Worker = null;
                        ma.SaveView();
                    }
                    else if (mecb is MAIN_MEDICAL_ACT)
                    {
                        MAIN_MEDICAL_ACT mma = (MAIN_MEDICAL_ACT)mecb;

                        mma.BeginEdit(MAIN_MEDICAL_ACT.sicMedicalActs);
                        mma.UpdateView();

                        foreach (MEDICAL_ACT ma in mma.MedicalActs)
                        {
                            ma.Worker = null;
                        }

                        mma.SaveView();
                    }
                    process.SendOnServer = false;
                    break;
                // Navigates to the request linked to an act or main act. The link is loaded, and a
                // clone of the request is handed to a go-to process appended here. A missing link
                // shows a message instead.
                case "GoToRequest":
                    if (mecb is MEDICAL_ACT)
                    {
                        MEDICAL_ACT ma = (MEDICAL_ACT)mecb;
                        ma.BeginEdit(MEDICAL_ACT.sipMedicalRequest);
                        ma.UpdateView();

                        if (ma.MedicalRequest != null)
                        {
                            process.Add(WFManager.GetProcessGoToPartner(ma.MedicalRequest.Clone()));
                        }
                        else
                        {
                            MessageBox.Show("Отсутствует ссылка на заявку", "Ошибка");
                        }
                    }
                    else if (mecb is MAIN_MEDICAL_ACT)
                    {
                        MAIN_MEDICAL_ACT mma = (MAIN_MEDICAL_ACT)mecb;
                        mma.BeginEdit(MAIN_MEDICAL_ACT.sipMedicalRequest);
                        mma.UpdateView();

                        if (mma.MedicalRequest != null)
                        {
                            process.Add(WFManager.GetProcessGoToPartner(mma.MedicalRequest.Clone()));
                        }
                        else
                        {
                            MessageBox.Show("Отсутствует ссылка на заявку", "Ошибка");
                        }
                    }
                    process.SendOnServer = false;
                    break;
                // Stores a clone of the current worker on the request item returned by
                // GetMedicalRequestItem and saves it; without a worker, only a message is shown.
                case "SetIsProcessed":
                    if (LocalConfiguration.CurrentWorker != null)
                    {
                        MEDICAL_REQUEST_ITEM mri = GetMedicalRequestItem(mecb);
                        mri.Worker = (WORKER)LocalConfiguration.CurrentWorker.Clone();
                        mri.SaveView();
                    }
                    else
                    {
                        MessageBox.Show("У вашей учетной записи не указан сотрудник", "Ошибка");
                    }
                    process.SendOnServer = false;
                    break;
                case "UnSetIsProcessed":
                    // Clears the worker without checking for an account worker.
                    MEDICAL_REQUEST_ITEM mri2 = GetMedicalRequestItem(mecb);
                    mri2.Worker = null;

                    mri2.SaveView();
                    process.SendOnServer = false;
                    break;
                // Picks an SMO error for a request item and computes the fine. SendOnServer is
                // cleared first because every later exit is a return or break. The fine sum, the
                // current reason and the case end date are loaded; the end date drives the lookups
                // below.
                case "SelectSMOError":
                    {
                        process.SendOnServer = false;
                        MEDICAL_REQUEST_ITEM mri = GetMedicalRequestItem(mecb);
                        mri.BeginEdit(MEDICAL_REQUEST_ITEM.siaSMOFineSum);
                        mri.BeginEdit(MEDICAL_REQUEST_ITEM.siaSmoStrafOsn);
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                        mri.UpdateView();
                        // When a reason is already set, any answer but Yes, including Cancel,
                        // leaves the item unchanged.
                        if (!mri.SmoStrafOsn.IsEmpty && MessageBox.Show("Ошибка СМО уже добавлена, хотите выбрать другую?", "Внимание", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) { return; }

                        // The list form loads the strafe type, value, percent type, sum lexem and
                        // code of each error, so the chosen one carries every field the
                        // calculation reads.
                        ListFormParameters schema = new ListFormParameters
                        {
                            ClassName = "IES.SMO_ERRORS",
                            Context = new BeginEditContext()
                        };
                        schema.Context.BeginEdit(SMO_ERRORS.sichStrafeType);
                        schema.Context.BeginEdit(SMO_ERRORS.siaStrafeValue);
                        schema.Context.BeginEdit(SMO_ERRORS.sichPercentType);
                        schema.Context.BeginEdit(SMO_ERRORS.siaSumLexem);
                        schema.Context.BeginEdit(SMO_ERRORS.siaCode);

                        // A closed or cancelled list returns something other than SMO_ERRORS and
                        // leads to the break below, leaving the item unsaved.
                        if (ListForm.ShowForm(schema) is SMO_ERRORS smoError)
                        {
                            // The reason code is written before the sum is worked out. If a lookup
                            // below ends in return, neither the code nor the sum is saved.
                            mri.SmoStrafOsn.Set(smoError.Code.GetValue());

                            int strafeType = smoError.StrafeType.GetValue();

                            // StrafeType selects where the fine comes from: 0 uses StrafeValue as
                            // is, 1 the per-capita tariff, 2 the SMO finance price, 3 the MIN_CBRF
                            // rate, and 4 the error's compiled condition. Cases 1 to 3 pass type,
                            // value and the found base to ExpertiseHelper.CalcSmoFineSum. Any
                            // other type leaves the sum as it was but still saves the new code.
                            switch (strafeType)
                            {
                                case 0:
                                    mri.SMOFineSum.Set(smoError.StrafeValue.To_Decimal());
                                    break;
                                case 1:
                                    // Searches for a SOUL_TARIFF whose start date is not after the
                                    // case end date. MaxResults 1 with the ordering on DateBegin
                                    // keeps a single row, and only a count of exactly one is used.
                                    Schemas.Filter tariffFilter = new Schemas.Filter("IES.SOUL_TARIFF");
                                    tariffFilter.GetContext().BeginEdit(SOUL_TARIFF.siaTariff);
                                    tariffFilter.LogicalCondition = new OperatorExpression(SOUL_TARIFF.siaDateBegin, new TypedValue(mri.SchetSluchAccomplished.DATE_Z_2.GetValue()), OperatorCode.LessEqual);
                                    tariffFilter.MaxResults = 1;
                                    tariffFilter.AddOrder(SOUL_TARIFF.siaDateBegin, true);
                                    var ress1 = tariffFilter.DoSearch();
                                    if (ress1.Count == 1)
                                    {
                                        var tariff = (SOUL_TARIFF)ress1[0];
                                        mri.SMOFineSum.Set(IXRARIX.Entities.ExpertiseHelper.CalcSmoFineSum(smoError.StrafeType.GetValue(), smoError.StrafeValue.To_Decimal(), tariff.Tariff.To_Decimal()));
                                    }
                                    else
                                    {
                                        // IsBreakOnMissingSum asks about the missing base. True
                                        // returns without saving anything. False breaks out, and
                                        // the item is saved with the new code and its previous
                                        // sum.
                                        if (IsBreakOnMissingSum("Не найден подушевой норматив на дату окончания лечения"))
                                            return;
                                    }
                                    break;
                                case 2:
                                    Schemas.Filter priceFilter = new Schemas.Filter("IES.SMO_FINANCE");
                                    priceFilter.GetContext().BeginEdit(SMO_FINANCE.siaPrice);
                                    priceFilter.LogicalCondition = new OperatorExpression(SMO_FINANCE.siaDateBegin, new TypedValue(mri.SchetSluchAccomplished.DATE_Z_2.GetValue()), OperatorCode.LessEqual);
                                    priceFilter.MaxResults = 1;
                                    priceFilter.AddOrder(SMO_FINANCE.siaDateBegin, true);
                                    var ress2 = priceFilter.DoSearch();
                                    if (ress2.Count == 1)
                                    {
                                        var smoFinaсe = (SMO_FINANCE)ress2[0];
                                        mri.SMOFineSum.Set(IXRARIX.Entities.ExpertiseHelper.CalcSmoFineSum(smoError.StrafeType.GetValue(), smoError.StrafeValue.To_Decimal(), smoFinaсe.Price.To_Decimal()));
                                    }
                                    else
                                    {
                                        if (IsBreakOnMissingSum("Не найдена информация о финансировании СМО пациента на дату окончания лечения"))
                                            return;
                                    }
                                    break;
                                case 3:
                                    // Besides the start date, the rate must belong to the
                                    // CBRF_TYPE whose code is 3; both conditions go into one
                                    // LogicalExpression.
                                    Schemas.Filter mincbrfFilter = new Schemas.Filter("IES.MIN_CBRF");
                                    mincbrfFilter.GetContext().BeginEdit(MIN_CBRF.siaPrice);
                                    LogicalExpression cex3 = new LogicalExpression();
                                    cex3.Add(new OperatorExpression(MIN_CBRF.siaDateBegin, new TypedValue(mri.SchetSluchAccomplished.DATE_Z_2.GetValue()), OperatorCode.LessEqual));
                                    cex3.Add(new OperatorExpression(new Path(MIN_CBRF.sipCbrfType, CBRF_TYPE.siaCode), new TypedValue(3))); // Ставка рефинансирования ЦБ
                                    mincbrfFilter.LogicalCondition = cex3;
                                    mincbrfFilter.MaxResults = 1;
                                    mincbrfFilter.AddOrder(MIN_CBRF.siaDateBegin, true);
                                    var ress3 = mincbrfFilter.DoSearch();
                                    if (ress3.Count == 1)
                                    {
                                        var cbrf = (MIN_CBRF)ress3[0];
                                        mri.SMOFineSum.Set(IXRARIX.Entities.ExpertiseHelper.CalcSmoFineSum(smoError.StrafeType.GetValue(), smoError.StrafeValue.To_Decimal(), cbrf.Price.To_Decimal()));
                                    }
                                    else
                                    {
                                        if (IsBreakOnMissingSum("Не найдена ставка рефинансирование ЦБ на дату окончания лечения"))
                                            return;
                                    }
                                    break;
                                case 4:
                                    // Collects every path the compiled condition reads and loads
                                    // them on the item before Calculate, so the expression sees
                                    // stored values. An empty result loads nothing extra.
                                    ParserHelper.RecursiveFindValue(smoError.CompiledCondition, out RaldaVia.Common.Collections.PathArray find);
                                    PathArray sel = new PathArray();
                                    if (find.Count != 0)
                                    {
                                        foreach (Path f in find)
                                        {
                                            sel.Add(new Path(f));
                                        }
                                    }
                                    mri.BeginEdit(sel);
                                    mri.UpdateView();
                                    // The calculation may return a wrapped ExpressionResult, which
                                    // is unwrapped first. A boxed int is converted to decimal;
                                    // anything else is unboxed as decimal. The condition must
                                    // therefore yield an int or a decimal, and a null result or
                                    // another numeric type throws here.
                                    object cal = smoError.CompiledCondition?.Calculate(mri);
                                    if (cal is ExpressionResult)
                                    {
                                        cal = ((ExpressionResult)cal).GetValue();
                                    }
                                    if (cal is int)
                                    {
                                        mri.SMOFineSum.Set((decimal)(int)cal);
                                    }
                                    else
                                    {
                                        mri.SMOFineSum.Set((decimal)cal);
                                    }
                                    break;
                            }
                            // One save covers both the reason code and the fine computed by
                            // whichever strafe type ran.
                            mri.SaveView();
                        }
                        else
                        {
                            break;
                        }
                        // Return rather than break, so the outer switch is left directly;
                        // SendOnServer was already cleared at the top of the case.
                        return;
                    }
                // Removes the SMO error: the reason becomes empty, the fine becomes zero rather
                // than empty, and the item is saved.
                case "DeleteSMOError":
                {
                    MEDICAL_REQUEST_ITEM smoItem = GetMedicalRequestItem(mecb);
                    smoItem.SmoStrafOsn.SetEmpty();
                    smoItem.SMOFineSum.Set(decimal.Zero);
                    smoItem.SaveView();

                    process.SendOnServer = false;
                }
                    break;
                // Error deletion in batch. The first object of a run sets a flag on the head
                // process under the process name, and every later call under the same head process
                // returns at once. That first call gathers the ids of all selected objects and
                // replaces process.Object with the list. SendOnServer is left unchanged in this
                // case.
                case "DeleteMedicalRequestItemErrors":
                case "DeleteMedicalRequestSubItemErrors":
                case "DeleteSankPreviewMedicalError":
                    if (process.GetHeadProcess().GetDataValue(process.Name) != null)
                    {
                        return;
                    }
                    process.GetHeadProcess().SetDataValue(process.Name, true);
                    List<Guid> guids = new List<Guid>();
                    foreach (Entity me in ProcessHelper.GetObjects<Entity>(process, null))
                    {
                        // Each id is cast to Guid, so every selected entity must have a Guid key.
                        guids.Add((Guid)me.GetId());
                    }
                    process.Object = guids;
                    break;
                // Deletes a request item together with its linked expertise item. The expertise
                // item's delete process is appended first when the link is set, then the item's
                // own delete process.
                case "DeleteRequestItemAndMedicalExpertiseItem":
                    process.SendOnServer = false;
                    MEDICAL_REQUEST_ITEM requestitem = GetMedicalRequestItem(mecb);
                    requestitem.BeginEdit(MEDICAL_REQUEST_ITEM.sipMedicalExpertiseItem);
                    requestitem.UpdateView();

                    MEDICAL_EXPERTISE_ITEM mei = requestitem.GetValue(new Path(MEDICAL_REQUEST_ITEM.sipMedicalExpertiseItem)) as MEDICAL_EXPERTISE_ITEM;

                    if (mei != null)
                    {
                        process.Add(DeleteAllByIDProcess.Create(mei));
                    }
                    process.Add(DeleteAllByIDProcess.Create(requestitem));
                    break;
                // Opens the offense marking form for an entity, with StopProcessing set on the
                // process. The expertise type follows the prefix of the list form header: the MEE
                // or EKMP prefixes select those types, while MEK or any other text, including no
                // header, keeps MEK.
                case MARKING_OFFENSE:
                    process.SendOnServer = false;
                    Entity offenseObject = process.Object as Entity;
                    if (offenseObject != null)
                    {
                        process.SendOnServer = false;
                        process.StopProcessing = true;
                        string ListFormName = process.GetParameterValue("ListFormParametersParamName") is ListFormParameters form ? form.HeaderText : "";
                        ExpertiseHelper.ExpertiseType expertiseType = ExpertiseHelper.ExpertiseType.MEK;
                        if (ListFormName.StartsWith("МЭЭ"))
                        {
                            expertiseType = ExpertiseHelper.ExpertiseType.MEE;
                        }
                        else if (ListFormName.StartsWith("ЭКМП"))
                        {
                            expertiseType = ExpertiseHelper.ExpertiseType.EKMP;
                        }
                        else if (ListFormName.StartsWith("МЭК"))
                        {
                            expertiseType = ExpertiseHelper.ExpertiseType.MEK;
                        }
                        MEDICAL_REQUEST_EXPERT expert = null;
                        // For a request item that already has MDEKMP facts, the user must pick the
                        // expert from the group. The filter admits only MEDICAL_REQUEST_EXPERT
                        // rows that have a fact pointing at this item's id. Closing the picker
                        // returns without opening the form.
                        MEDICAL_REQUEST_ITEM mri = offenseObject as MEDICAL_REQUEST_ITEM;
                        if (mri != null)
                        {
                            mri.BeginEdit(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts);
                            mri.UpdateView();
                            if (mri.MDEKMPFacts.Count > 0)
                            {
                                LogicalExpression expertCondition = new LogicalExpression();
                                SubQueryExpression filterReqestItemFacts = new SubQueryExpression();
                                filterReqestItemFacts.AddExpression(new Path(MEDICAL_REQUEST_EXPERT.sicMedicalRequestItemFacts));
                                filterReqestItemFacts.ClassName = "IES.MEDICAL_REQUEST_ITEM_FACT";
                                filterReqestItemFacts.LogicalCondition = new OperatorExpression(
                                    new Path(MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.siaMedicalRequestItemID),
                                    new TypedValue(mri.GetId()));
                                expertCondition.Add(filterReqestItemFacts);
                                ListFormParameters selectFromMedicalRequestExpertFilter = new ListFormParameters();
                                selectFromMedicalRequestExpertFilter.ClassName = "IES.MEDICAL_REQUEST_EXPERT";
                                selectFromMedicalRequestExpertFilter.FilterMode = true;
                                selectFromMedicalRequestExpertFilter.FilterModeName = "Укажите эксперта экспертной группы";
                                selectFromMedicalRequestExpertFilter.LogicalCondition = expertCondition;
                                selectFromMedicalRequestExpertFilter.Context = new BeginEditContext();
                                selectFromMedicalRequestExpertFilter.Context.BeginEdit(MEDICAL_REQUEST_EXPERT.sipF004Expert);
                                expert = ListForm.ShowForm(selectFromMedicalRequestExpertFilter) as MEDICAL_REQUEST_EXPERT;

                                if (expert == null)
                                    return;
                            }
                        }

                        // The view model receives every selected object, not only this one, along
                        // with the expertise type, the IsManyMEE flag and the chosen expert. The
                        // expert stays null for other object types and for items without facts.
                        // LoadItemsState runs before the form is run, and the return ends Prepare.
                        DenyReasonsViewModel viewModel = new DenyReasonsViewModel(offenseObject.GetClassName(), ProcessHelper.GetObjects<Entity>(process, null), expertiseType, this.IsManyMEE, null, expert);
                        viewModel.LoadItemsState(offenseObject.GetClassName());
                        WFManager.DoFormExec(new SchetSluchOffenseWpfForm(viewModel), true).Run();
                        return;
                    }
                    // Reached only when process.Object is not an Entity.
                    break;
                // Sets an expert on a request item. The expert is cached on the head process so a
                // batch asks once. A cancelled picker stores null, so the next object asks again,
                // and nothing is saved for the object whose picker was cancelled.
                case "SelectExpert":
                    MEDICAL_REQUEST_ITEM requestItem = GetMedicalRequestItem(mecb);
                    F004_EXPERT expertProperty = process.GetHeadProcess().GetParameterValue("F004_EXPERT") as F004_EXPERT;
                    if (expertProperty == null)
                    {
                        ListFormParameters filter = new ListFormParameters();
                        filter.ClassName = "IES.F004_EXPERT";

                        expertProperty = ListForm.ShowForm(filter) as F004_EXPERT;
                        process.GetHeadProcess().SetParameterValue("F004_EXPERT", expertProperty);
                    }

                    if (expertProperty != null)
                    {
                        requestItem.Expert = expertProperty;
                        requestItem.SaveView();
                    }

                    process.SendOnServer = false;
                    break;
                // Asks for a free-text conclusion. A null result, or one missing the field, shows
                // a retry message and changes nothing. An empty string clears ExpertConclusion,
                // any other text is stored, and the item is saved.
                case "SetExpertСonclusion":
                    {
                        process.SendOnServer = false;
                        MEDICAL_REQUEST_ITEM conclusionItem = GetMedicalRequestItem(mecb);

                        List<InputBoxProperty> props = new List<InputBoxProperty>()
                        {
                            new InputBoxProperty(DataType.String, "Заключение эксперта")
                        };

                        var valueDict = InputBoxProperty.ShowInputBoxProperties(props);

                        if (valueDict == null || props.Count != valueDict.Count)
                        {
                            MessageBox.Show("Повторите попытку, заполнив поле.");
                            return;
                        }

                        var value = (string)((TypedValue)valueDict["Заключение эксперта"]).GetValue();

                        if (string.IsNullOrEmpty(value))
                        {
                            conclusionItem.ExpertConclusion.SetEmpty();
                        }
                        else
                        {
                            conclusionItem.ExpertConclusion.Set(value);
                        }

                        conclusionItem.SaveView();
                    }
                    break;
                // The ExpertiseCoef parameter must hold a boxed int, or the cast throws. The value
                // -1 clears the coefficient; any other number, 0 included, is stored as is.
                case "COEF_EXPERT":
                    int coef = (int)process.GetParameterValue("ExpertiseCoef");
                    MEDICAL_REQUEST_ITEM request3 = GetMedicalRequestItem(mecb);

                    if (coef == -1)
                    {
                        request3.ExpertiseCoef.SetEmpty();
                    }
                    else
                    {
                        request3.ExpertiseCoef.Set(coef);
                    }

                    request3.SaveView();
                    process.SendOnServer = false;
                    break;
                // Same rule for DocCoef: -1 clears it, and any other int is stored.
                case "COEF_DOC":
                    int coef1 = (int)process.GetParameterValue("DocCoef");
                    MEDICAL_REQUEST_ITEM request4 = GetMedicalRequestItem(mecb);

                    if (coef1 == -1)
                    {
                        request4.DocCoef.SetEmpty();
                    }
                    else
                    {
                        request4.DocCoef.Set(coef1);
                    }

                    request4.SaveView();
                    process.SendOnServer = false;
                    break;
                // Shows the quality questionnaire for a request item. The question group is
                // reached through a property named QualityQuestionGroup and loaded with its
                // questions and name, together with the item's existing answers. A missing group
                // ends the case.
                case "QualityAnswer":
                    process.SendOnServer = false;
                    MEDICAL_REQUEST_ITEM qualRequest = GetMedicalRequestItem(mecb);
                    qualRequest.BeginEdit(new Path(new PropertyName("QualityQuestionGroup"), QUALITY_QUESTION_GROUP.sicQualityQuestions, StaticInfo.All));
                    qualRequest.BeginEdit(new Path(new PropertyName("QualityQuestionGroup"), QUALITY_QUESTION_GROUP.siaName));
                    qualRequest.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sicQaulityQuestionAnswers, QAULITY_QUESTION_ANSWER.sipQualityQuestion, StaticInfo.All));
                    qualRequest.UpdateView();

                    object objQualityQuestionGroups = qualRequest.GetValue(new PropertyName("QualityQuestionGroup"));
                    if (objQualityQuestionGroups == null)
                        return;

                    var questionAnswerList = new List<QAULITY_QUESTION_ANSWER>();

                    QUALITY_QUESTION_GROUP qualityQuestionGroup = (QUALITY_QUESTION_GROUP)objQualityQuestionGroups;
                    // Existing answers are shown as they are. Only an item without answers gets a
                    // new answer per question in the group, created in the item's collection with
                    // Result preset to true.
                    if (qualRequest.QaulityQuestionAnswers.Count > 0)
                    {
                        foreach (QAULITY_QUESTION_ANSWER crr in qualRequest.QaulityQuestionAnswers)
                        {
                            questionAnswerList.Add(crr);
                        }
                    }
                    else
                    {
                        foreach (Entity qualityQuestionEntity in qualityQuestionGroup.QualityQuestions)
                        {
                            QUALITY_QUESTION qualityQuestion = (QUALITY_QUESTION)qualityQuestionEntity;
                            QAULITY_QUESTION_ANSWER qualityAnswer = (QAULITY_QUESTION_ANSWER)qualRequest.QaulityQuestionAnswers.CreateNew();
                            qualityAnswer.QualityQuestion = qualityQuestion;
                            qualityAnswer.Result.Set(true);
                            questionAnswerList.Add(qualityAnswer);
                        }
                    }


                    if (questionAnswerList.Count > 0)
                    {
                        // Answers are sorted by their question's Order converted to an int, so
                        // orders 3, 1, 2 are shown as 1, 2, 3. An empty list opens no form.
                        questionAnswerList.Sort(delegate (QAULITY_QUESTION_ANSWER q1, QAULITY_QUESTION_ANSWER q2) { return q1.QualityQuestion.Order.To_Int32().CompareTo(q2.QualityQuestion.Order.To_Int32()); });
                        QualityAnswersForm qaf = new QualityAnswersForm(questionAnswerList, qualityQuestionGroup.Name.To_String);
                        qaf.ShowDialog();
                    }
                    break;
                // Appends a form process for the item with the EDIT_DESCRIPTION context, which
                // COMMAND_OPEN_FORM maps to SchetSluchDescriptionForm for request items.
                case "WriteDescription":
                    MEDICAL_REQUEST_ITEM wdRequest = GetMedicalRequestItem(mecb);
                    process.Add(WFManager.GetShowFormProcess(wdRequest, true, "EDIT_DESCRIPTION"));
                    process.SendOnServer = false;
                    break;
                // Opens the EKMP facts form for a request item; a case is needed to attach the
                // fact to. The item is loaded with case history numbers and diagnoses, its facts
                // with expert and case, and its subitems with their main flag and case.
                case "MDE_EKMP_FACT":
                    {
                        process.SendOnServer = false;
                        MEDICAL_REQUEST_ITEM requestItemMdeEkmpFact = GetMedicalRequestItem(mecb);
                        requestItemMdeEkmpFact.LoadPropertyValue(new BeginEditContext());
                        requestItemMdeEkmpFact.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaNHISTORY));
                        requestItemMdeEkmpFact.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaDS1));
                        requestItemMdeEkmpFact.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts, MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert));
                        requestItemMdeEkmpFact.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts, MEDICAL_REQUEST_ITEM_FACT.sipSchetSluch));
                        requestItemMdeEkmpFact.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.siaMainSubItem));
                        requestItemMdeEkmpFact.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.sipSchetSluch));
                        requestItemMdeEkmpFact.UpdateView();

                        SCHET_SLUCH schetSluch = null;

                        // When the command was started on a subitem, that subitem's case is used,
                        // but only if the subitem is not marked as non-main; an empty MainSubItem
                        // counts as allowed.
                        MEDICAL_REQUEST_SUBITEM subItem = mecb as MEDICAL_REQUEST_SUBITEM;
                        if (subItem != null)
                        {
                            subItem.LoadPropertyValue(new BeginEditContext());
                            subItem.BeginEdit(MEDICAL_REQUEST_SUBITEM.siaMainSubItem);
                            subItem.UpdateView();
                            if (!subItem.MainSubItem.IsEmpty() && !subItem.MainSubItem.Value)
                            {
                                MessageBox.Show("Факт ЭКМП проставлен на другой случай лечения, добавляйте нарушение на случай по которому был проставлен факт.", "Ошибка");
                                return;
                            }

                            schetSluch = subItem.SchetSluch;
                        }
                        else
                        {
                            // When started on the item itself, the case of the first subitem
                            // flagged as main is taken. If no subitem is main, a single case is
                            // used directly, and several cases are offered in a list limited to
                            // this accomplished case. With no cases at all, schetSluch stays null.
                            schetSluch = requestItemMdeEkmpFact.MedicalReqestSubitems
                                .Cast<MEDICAL_REQUEST_SUBITEM>()
                                .Where((si) => { return !si.MainSubItem.IsEmpty() && si.MainSubItem.Value; })
                                .Select(new Func<MEDICAL_REQUEST_SUBITEM, SCHET_SLUCH>((si) => { return si.SchetSluch; }))
                                .FirstOrDefault();

                            if (schetSluch == null && requestItemMdeEkmpFact.SchetSluchAccomplished.SchetSluchs.Count > 0)
                            {
                                if (requestItemMdeEkmpFact.SchetSluchAccomplished.SchetSluchs.Count == 1)
                                {
                                    schetSluch = requestItemMdeEkmpFact.SchetSluchAccomplished.SchetSluchs[0] as SCHET_SLUCH;
                                }
                                else
                                {
                                    LogicalExpression schetSluchCondition = new LogicalExpression();
                                    schetSluchCondition.Add(new OperatorExpression(
                                        new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID),
                                        new TypedValue(requestItemMdeEkmpFact.SchetSluchAccomplished.SchetSluchAccomplishedID.GetValue())));
                                    ListFormParameters selectFromSchetSluchFilter = new ListFormParameters();
                                    selectFromSchetSluchFilter.ClassName = "IES.SCHET_SLUCH";
                                    selectFromSchetSluchFilter.FilterMode = true;
                                    selectFromSchetSluchFilter.FilterModeName = "Укажите случай по которому проставляется факт";
                                    selectFromSchetSluchFilter.LogicalCondition = schetSluchCondition;
                                    schetSluch = ListForm.ShowForm(selectFromSchetSluchFilter) as SCHET_SLUCH;
                                }
                            }
                        }

                        // No case was found or the list was closed, so nothing is opened.
                        if (schetSluch == null)
                            return;

                        MedicalRequestItemEKMPFactsForm medicalRequestItemEKMPFactsForm = new MedicalRequestItemEKMPFactsForm(schetSluch);
                        medicalRequestItemEKMPFactsForm.Data = requestItemMdeEkmpFact;
                        // A result that is not a MEDICAL_REQUEST_ITEM, as after cancelling the
                        // form, ends the case without saving.
                        requestItemMdeEkmpFact = WFManager.ShowFormEdit(medicalRequestItemEKMPFactsForm, true) as MEDICAL_REQUEST_ITEM;

                        if (requestItemMdeEkmpFact == null)
                            return;

                        // The item is passed to its request's SaveView as edited, then the request
                        // itself is saved.
                        requestItemMdeEkmpFact.MedicalRequest.SaveView(requestItemMdeEkmpFact, ObjectState.Edited, null);
                        requestItemMdeEkmpFact.MedicalRequest.SaveView();
                    }
                    break;
                // Opens an edit form chosen by the entity's class name. Most classes just get a
                // form object. Request items and subitems in some contexts open another entity's
                // edit form directly and leave form2 null. The optional Context parameter decides
                // which form a request item or subitem gets.
                case "COMMAND_OPEN_FORM":
                    string cont = process.GetParameter("Context") as string;
                    IForm form2 = null;

                    switch (mecb.GetClassName().To_String)
                    {
                        case "IES.MEDICAL_EXPERTISE":
                            {
                                Entities.MEDICAL_EXPERTISE medical_ekspertise = (Entities.MEDICAL_EXPERTISE)mecb;
                                // A read-only expertise opened with a context is moved to the
                                // first active folder whose Context text equals it, and takes that
                                // folder's reexpertise flag; with no match it keeps its folder.
                                if (medical_ekspertise.IsReadOnlyExpertise() && !(cont is null))
                                {
                                    Schemas.Filter filter = new Schemas.Filter("IES.MEDICAL_EXPERTISE_FOLDER");
                                    filter.IntializeCache = true;
                                    filter.SetContext(new BeginEditContext(StaticInfo.All));
                                    filter.LogicalCondition = new OperatorExpression(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new TypedValue(true));
                                    foreach (Entities.MEDICAL_EXPERTISE_FOLDER medical_exp_fol in filter.DoSearch())
                                    {
                                        if (medical_exp_fol.Context.To_String == cont)
                                        {
                                            medical_ekspertise.MedicalExpertiseFolder = medical_exp_fol;
                                            medical_ekspertise.IsReexpertise.Set(medical_exp_fol.IsReexpertise.Value);
                                            break;
                                        }
                                    }
                                }
                            }
                            form2 = new MedicalExpertiseForm();
                            break;
                        case "IES.MEDICAL_EXPERTISE_SCHET":
                            form2 = new MedicalExpertiseSchetForm();
                            break;
                        case "IES.MEDICAL_REQUEST":
                            form2 = new MedicalRequestForm();
                            break;
                        case "IES.SCHET":
                            form2 = new SchetForm();
                            break;
                        // COST_CORRECT and EDIT_DESCRIPTION select dedicated forms. Any other
                        // context opens the edit form of a clone of the item's accomplished case,
                        // and nothing is appended.
                        case MEDICAL_REQUEST_ITEM._Entity:
                            {
                                if (cont == "COST_CORRECT")
                                {
                                    form2 = new SchetSluchCostCorrectForm();
                                }
                                else if (cont == "EDIT_DESCRIPTION")
                                {
                                    form2 = new SchetSluchDescriptionForm();
                                }
                                else
                                {
                                    MEDICAL_REQUEST_ITEM mri = (MEDICAL_REQUEST_ITEM)process.Object;
                                    mri.BeginEdit(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished);
                                    mri.UpdateView();

                                    WFManager.ShowFormEdit(mri.SchetSluchAccomplished.Clone(), true);
                                }
                            }
                            break;
                        case "IES.MEDICAL_REQUEST_ITEM_FACT":
                            form2 = new MRIFactCommentForm();
                            break;
                        case "IES.MEDICAL_REQUEST_SUBITEM":
                            {
                                MEDICAL_REQUEST_SUBITEM subItem = (MEDICAL_REQUEST_SUBITEM)process.Object;
                                subItem.BeginEdit(MEDICAL_REQUEST_SUBITEM.sipSchetSluch);
                                subItem.BeginEdit(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem);
                                subItem.UpdateView();

                                // For a subitem, those two contexts go to the parent request
                                // item's form with the same context; otherwise the subitem's case
                                // is opened. Both use clones.
                                if (cont == "COST_CORRECT" || cont == "EDIT_DESCRIPTION")
                                {
                                    WFManager.ShowFormEdit(subItem.MedicalRequestItem.Clone(), true, cont);
                                }
                                else
                                {
                                    WFManager.ShowFormEdit(subItem.SchetSluch.Clone(), true);
                                }
                            }
                            break;
                        case "IES.OMS_SCHET_ZAP":
                            form2 = new SchetZapForm();
                            break;
                        case "IES.OMS_SCHET_SLUCH":
                            form2 = new OmsSchetSluchForm();
                            break;
                        case "IES.SCHET_SLUCH_ACCOMPLISHED":
                            form2 = new SchetSluchAccomplishedForm();
                            break;
                        case "IES.SCHET_SLUCH":
                            form2 = new OmsSchetSluchForm();
                            break;
                        case "IES.SCHET_USL":
                            form2 = new SchetUslForm();
                            break;
                        case "IES.MTR_SCHET_ZAP":
                            form2 = new SchetZapForm();
                            break;
                        case "IES.MTR_SCHET_SLUCH":
                            form2 = new MtrSchetSluchForm();
                            break;
                        case MEDICAL_ACT._Entity:
                            form2 = new MedicalActForm();
                            break;
                        case MAIN_MEDICAL_ACT._Entity:
                            form2 = new MainMedicalActForm();
                            break;
                        case "IES.MEDICAL_DESCRIPTION":
                            form2 = new MedicalDescriptionForm();
                            break;
                        case "IES.MEDICAL_ERROR_DESCRIPTION":
                            form2 = new MedicalErrorDescriptionAdditionalForm();
                            break;
                        case "IES.MEDICAL_ERROR":
                            form2 = new MedicalErrorDescriptionForm();
                            break;
                            case "IES.EXPERTISE_TYPE_PODVID":
                            form2 = new AutoDataForm();
                            break;
                    }
                    // Unknown class names, and the branches that opened a form themselves, leave
                    // form2 null, so nothing more happens. Otherwise the entity becomes the form's
                    // data and a nested COMMAND_OPEN_FORM process holding the form is appended.
                    if (form2 != null)
                    {
                        form2.Data = mecb;
                        process.Add(new Process("COMMAND_OPEN_FORM", form2));
                    }
                    process.SendOnServer = false;
                    break;
                // Records that the re-expertise agrees with the SMO result. The item is loaded
                // with sanctions, errors, cases, costs, request dates and control type, plus the
                // attributes that deny-reason lexems need. Control type 1 means MEE and 2 EKMP;
                // any other value returns with nothing changed. If SMO sanctions of the matching
                // kind are absent, the compare result is 0; otherwise they are turned into the
                // item's own errors and the compare result is 1.
                case "ReExpMatch":
                    {
                        process.SendOnServer = false;
                        #region Collect attribute lexem
                        BeginEditContext ctx = new BeginEditContext();
                        // GetDenyLexemAttributes returns the paths that lexems use under the
                        // accomplished case. A non-null error list means some attributes could not
                        // be collected; the user is warned, but processing goes on.
                        ctx.BeginEdit(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished).BeginEdit(F014DenyReasonHolder.CurrentHolder.GetDenyLexemAttributes(out string attributeErrorList));
                        if (attributeErrorList != null)
                        {
                            MessageBox.Show(attributeErrorList, "Сбор атрибутов с лексем удержания", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        #endregion
                        MEDICAL_REQUEST_ITEM mri = GetMedicalRequestItem_PAST(mecb);
                        mri.LoadPropertyValue(new BeginEditContext());
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipS_TIP_F006));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipS_OSN, F014_DENY_REASON.siaF014DenyReasonID));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.siaIS_SANK));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipSchetSluch));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequestItem));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequest, MEDICAL_REQUEST.siaNumber));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                        mri.BeginEdit(MEDICAL_REQUEST_ITEM.siaMEKcost);
                        mri.BeginEdit(MEDICAL_REQUEST_ITEM.siaMEEcost);
                        mri.BeginEdit(MEDICAL_REQUEST_ITEM.siaEKMPcost);
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType, F006_CONTROL_TYPE.sichControlType));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems, SMO_ACT_ITEM.sipOmsSchetSluch));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems, SMO_ACT_ITEM.sipSmoAct, SMO_ACT.sichActType));
                        mri.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.sipSchetSluch));


                        mri.BeginEdit(ctx);
                        // Called with snapshot isolation after all paths are named; the reads
                        // below use the item as it stands after this call.
                        mri.SaveView(true, true, IsolationLevel.Snapshot);
                        // An empty control type stops the command with an exception.
                        if (mri.MedicalRequest.F006ControlType.ControlType.IsEmpty())
                        {
                            throw new Exception("В справочнике F006_CONTROL_TYPE не заполнено поле вид экспертизы. Заполните поле согласно справочнику F006");
                        }
                        bool isMee = false;
                        var resultTypeExpert =mri.MedicalRequest.F006ControlType.ControlType.GetValue();
                        if (resultTypeExpert.Equals(1))
                            isMee = true;
                        else if (!resultTypeExpert.Equals(2))
                            return;

                        {
                            // Sanctions are filtered by the first character of their F006 type
                            // IDVID: 2 or 5 for MEE, and 3, 4, 7 or 8 for EKMP. Only sanctions
                            // with a reason S_OSN count, and an empty IDVID would throw on the
                            // index. The query is lazy, so Count and the foreach below each
                            // evaluate it again over the loaded collection.
                            var schetSluchSanSiletable = isMee ?
                                from s in mri.SchetSluchAccomplished.SchetSluchSanks.Cast<SCHET_SLUCH_SANK>() where (s.S_TIP_F006.IDVID.To_String[0].Equals('2') || s.S_TIP_F006.IDVID.To_String[0].Equals('5')) && s.S_OSN != null select s
                                : from s in mri.SchetSluchAccomplished.SchetSluchSanks.Cast<SCHET_SLUCH_SANK>() where (s.S_TIP_F006.IDVID.To_String[0].Equals('3') || s.S_TIP_F006.IDVID.To_String[0].Equals('4') || s.S_TIP_F006.IDVID.To_String[0].Equals('7') || s.S_TIP_F006.IDVID.To_String[0].Equals('8')) && s.S_OSN != null select s;
                            if (schetSluchSanSiletable.Count() == 0)//ПОС отсутствует
                            {
                                mri.ReExpCompareResult.Set(0);//Результат сравнения = нет ПОС
                                SCHET_SLUCH sch = null;
                                // The case for the main subitem comes from the SMO act item whose
                                // act type matches, 1 for MEE or 2 for EKMP. Failing that, it is
                                // the only case when there is exactly one; otherwise sch stays
                                // null.
                                SMO_ACT_ITEM smo = mri.SchetSluchAccomplished.SmoActItems.Cast<SMO_ACT_ITEM>().Where(s => { return s.SmoAct.ActType.GetValue().Equals(isMee ? 1 : 2); }).FirstOrDefault();
                                if (smo != null && smo.OmsSchetSluch != null)
                                {
                                    sch = smo.OmsSchetSluch;
                                }
                                if (sch == null && mri.SchetSluchAccomplished.SchetSluchs.Count == 1)
                                {
                                    sch = (SCHET_SLUCH)mri.SchetSluchAccomplished.SchetSluchs[0];
                                }
                                if (isMee)
                                {
                                    mri.IsMEE.Set(true);
                                }
                                else
                                {
                                    mri.IsEKMP.Set(true);
                                }
                                // Find looks for the subitem on that case, and the
                                // null-conditional skips the flag when none matches.
                                // RecalcExpertise then runs on the item.
                                mri.MedicalReqestSubitems.Find(sch, new Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch))?.SetValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);
                                Archive.RecalcExpertise(mri);
                            }
                            else if (schetSluchSanSiletable.Count() > 0)//есть ПОС по МЭЭ или ЭКМП
                            {
                                SCHET_SLUCH schetSluch = null;
                                foreach (SCHET_SLUCH_SANK schetSluchSan in schetSluchSanSiletable)
                                {
                                    // The case is fixed by the first sanction that yields one and
                                    // kept for all later sanctions. With sanction A without a case
                                    // and B on case X, A already falls back to the first case C0,
                                    // so B's error is attached to C0 as well.
                                    if (schetSluch == null && schetSluchSan.SchetSluch != null)
                                    {
                                        schetSluch = schetSluchSan.SchetSluch;
                                    }
                                    if (schetSluch == null && mri.SchetSluchAccomplished.SchetSluchs.Count != 0)
                                    {
                                        schetSluch = (SCHET_SLUCH)mri.SchetSluchAccomplished.SchetSluchs[0];
                                    }
                                    // The reason is looked up in the shared F014 holder by the
                                    // sanction's reason id.
                                    F014_DENY_REASON f014_DENY_REASON = F014DenyReasonHolder.CurrentHolder[schetSluchSan.S_OSN.F014DenyReasonID.To_Int32()];
                                    // Only sanctions flagged IS_SANK are checked against existing
                                    // withholdings and later made the main error; the others are
                                    // only added as errors.
                                    if (schetSluchSan.IS_SANK.Value)
                                    {
                                        // A sanction is refused when the accomplished case already
                                        // has an error with the same reason from a request
                                        // numbered 300 or above. The message names that request
                                        // and the whole command returns.
                                        MEDICAL_ERROR medical_error = mri.SchetSluchAccomplished.MedicalErrors.Cast<MEDICAL_ERROR>().FirstOrDefault((MEDICAL_ERROR i) => { return i.DenyReason.F014DenyReasonID.To_Int32() == f014_DENY_REASON.F014DenyReasonID.To_Int32() && i.MedicalRequest.Number.To_Int32() >= 300; });
                                        if (medical_error != null)
                                        {
                                            MessageBox.Show(
                                                $"По случаю {mri.SchetSluchAccomplished.GetValue(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE)} уже был проставлен отказ МЭК. См. заявку номер {medical_error.MedicalRequest.Number.To_Int32()}",
                                                "Ошибка");
                                            return;
                                        }
                                        // Any positive MEK cost blocks the sanction. For MEE a
                                        // positive EKMP cost also blocks, and for EKMP a positive
                                        // MEE cost. Each block returns from Prepare, so later
                                        // sanctions are not processed and the compare result is
                                        // not set.
                                        if (!mri.MEKcost.IsEmpty() && mri.MEKcost.To_Decimal() > decimal.Zero)
                                        {
                                            MessageBox.Show("Сумма уже удержана по п.МЭК. Добавление нарушений запрещено!", "Ошибка");
                                            return;
                                        }
                                        else if (isMee && !mri.EKMPcost.IsEmpty() && mri.EKMPcost.To_Decimal() > decimal.Zero)
                                        {
                                            MessageBox.Show("Сумма уже удержана по ЭКМП. Добавление нарушений запрещено!", "Ошибка");
                                            return;
                                        }
                                        else if (!isMee && !mri.MEEcost.IsEmpty() && mri.MEEcost.To_Decimal() > decimal.Zero)
                                        {
                                            MessageBox.Show("Случай удержан по МЭЭ! Добавление нарушений запрещено!", "Ошибка");
                                            return;
                                        }
                                    }
                                    if (schetSluch != null)
                                    {
                                        // TryAddReason is called with false as its last argument.
                                        // Only when it returns true and the sanction is IS_SANK is
                                        // the first error with the same reason id made the main
                                        // one.
                                        if (ExpertiseHelper.TryAddReason(
                                                mri, f014_DENY_REASON,
                                                isMee ? ExpertiseHelper.ExpertiseType.MEE : ExpertiseHelper.ExpertiseType.EKMP,
                                                schetSluch, false)
                                            && schetSluchSan.IS_SANK.Value)
                                        {
                                            foreach (MEDICAL_ERROR medical_error in mri.MedicalErrors)
                                            {
                                                if (medical_error.DenyReason.F014DenyReasonID.To_Int32() == f014_DENY_REASON.F014DenyReasonID.To_Int32())
                                                {
                                                    ExpertiseHelper.SelectAsMain(mri, medical_error, isMee ? ExpertiseHelper.ExpertiseType.MEE : ExpertiseHelper.ExpertiseType.EKMP);
                                                    break;
                                                };
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("Не указан случай лечения", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                // Set after the loop even when some sanctions had no case and only
                                // produced a message.
                                mri.ReExpCompareResult.Set(1);
                                if (isMee)
                                {
                                    mri.IsMEE.Set(true);
                                    if (mri.MedicalActMEE != null)
                                    {
                                        // The act total is rebuilt from all items on the act:
                                        // costs of 100, 250 and 0 give 350. The act is saved on
                                        // its own.
                                        mri.MedicalActMEE.ActSum.Set(mri.MedicalActMEE.MedicalRequestItemsMEE.Sum(mrimee => ((MEDICAL_REQUEST_ITEM)mrimee).MEEcost.To_Decimal()));
                                        mri.MedicalActMEE.SaveView();
                                    }
                                }
                                else
                                {
                                    mri.IsEKMP.Set(true);
                                    if (mri.MedicalActEKMP != null)
                                    {
                                        mri.MedicalActEKMP.ActSum.Set(mri.MedicalActEKMP.MedicalRequestItemsEKMP.Sum(mrimee => ((MEDICAL_REQUEST_ITEM)mrimee).EKMPcost.To_Decimal()));
                                        mri.MedicalActEKMP.SaveView();
                                    }
                                }
                                // Uses the case the loop settled on; when none was found, the
                                // lookup gets null.
                                mri.MedicalReqestSubitems.Find(schetSluch, new Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch))?.SetValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);
                                Archive.RecalcExpertise(mri);
                            }
                        }
                    }
                    break;
                // Records a disagreement with the SMO result. The item is loaded as in ReExpMatch,
                // plus the history number and diagnosis of sanctioned and act cases. Control type
                // 1 lets the user pick a reason for MEE and sets compare result 2, 3 or 4. Control
                // type 2 opens the EKMP form and derives the result from the main error. Any other
                // type changes nothing.
                case "ReExpMismatch":
                    process.SendOnServer = false;
                    #region Collect attribute lexem
                    BeginEditContext ctxMismatch = new BeginEditContext();
                    ctxMismatch.BeginEdit(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished).BeginEdit(F014DenyReasonHolder.CurrentHolder.GetDenyLexemAttributes(out string attributeErrorList2));
                    if (attributeErrorList2 != null)
                    {
                        MessageBox.Show(attributeErrorList2, "Сбор атрибутов с лексем удержания", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    #endregion
                    MEDICAL_REQUEST_ITEM mriMismatch = GetMedicalRequestItem_PAST(mecb);
                    mriMismatch.LoadPropertyValue(new BeginEditContext());
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipS_TIP_F006));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipS_OSN));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.siaIS_SANK));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipSchetSluch, SCHET_SLUCH.siaNHISTORY));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipSchetSluch, SCHET_SLUCH.siaDS1));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequestItem));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequest, MEDICAL_REQUEST.siaNumber));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                    mriMismatch.BeginEdit(MEDICAL_REQUEST_ITEM.siaMEKcost);
                    mriMismatch.BeginEdit(MEDICAL_REQUEST_ITEM.siaMEEcost);
                    mriMismatch.BeginEdit(MEDICAL_REQUEST_ITEM.siaEKMPcost);
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType, F006_CONTROL_TYPE.sichControlType));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems, SMO_ACT_ITEM.sipOmsSchetSluch, SCHET_SLUCH.siaNHISTORY));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems, SMO_ACT_ITEM.sipOmsSchetSluch, SCHET_SLUCH.siaDS1));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems, SMO_ACT_ITEM.sipSmoAct, SMO_ACT.sichActType));
                    mriMismatch.BeginEdit(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.sipSchetSluch));

                    mriMismatch.BeginEdit(ctxMismatch);
                    mriMismatch.SaveView(true, true, IsolationLevel.Snapshot);

                    // AutoSelectMainError of the first company settings entry is read below; a
                    // non-zero value is passed to TryAddReason as true.
                    COMPANY_SETTINGS com_setCost = CompanySettingsHolder.CurrentHolder.GetValues()[0];

                    if (mriMismatch.MedicalRequest.F006ControlType.ControlType.IsEmpty())
                    {
                        throw new Exception("В справочнике EXPERTISE_TYPE не заполнено поле вид экспертизы. Заполните поле согласно справочнику F006");
                    }
                    if (mriMismatch.MedicalRequest.F006ControlType.ControlType.GetValue().Equals(1))
                    {
                        // The SMO's own MEE sanction is the first IS_SANK record whose IDVID
                        // starts with 2 or 5; whether it exists chooses between the two branches
                        // below.
                        SCHET_SLUCH_SANK schetSluchSanOMC = mriMismatch.SchetSluchAccomplished.SchetSluchSanks.Cast<SCHET_SLUCH_SANK>()
                            .FirstOrDefault(s => { return s.IS_SANK.Value && (s.S_TIP_F006.IDVID.To_String[0].Equals('2') || s.S_TIP_F006.IDVID.To_String[0].Equals('5')); });
                        DateTime dateCompleteSluch = CompanySettingsHolder.CurrentHolder.getDateForMedicalExpertiseItem(mriMismatch);
                        #region Заполнение F014_DENY_REASON
                        // Reason filter: DenyType AND 2 must equal 2, so DenyType 3 passes (3 AND
                        // 2 = 2) and 5 fails (5 AND 2 = 0). The reason must also start on or
                        // before the case date, and either end on or after it or have no end date.
                        FunctionExpression denyTypeFunction = new FunctionExpression();
                        denyTypeFunction.SetFunction(FunctionExpression.GetFunction(FunctionCode.BitAnd));
                        denyTypeFunction.Arguments.Add(F014_DENY_REASON.sichDenyType);
                        denyTypeFunction.Arguments.Add(new TypedValue(2));
                        LogicalExpression filterF014_DENY_REASON = new LogicalExpression();
                        filterF014_DENY_REASON.Add(new OperatorExpression(denyTypeFunction, new TypedValue(2)));
                        filterF014_DENY_REASON.Add(new OperatorExpression(F014_DENY_REASON.siaDATEBEG, new TypedValue(dateCompleteSluch), OperatorCode.LessEqual));
                        LogicalExpression dateEndCondition = new LogicalExpression(LogicalOperator.Or);
                        dateEndCondition.Add(new OperatorExpression(F014_DENY_REASON.siaDATEEND, new TypedValue(dateCompleteSluch), OperatorCode.GreaterEqual));
                        dateEndCondition.Add(new OperatorExpression(F014_DENY_REASON.siaDATEEND, new TypedValue(dateCompleteSluch), OperatorCode.GreaterEqual));
                        dateEndCondition.Add(new OperatorExpression(F014_DENY_REASON.siaDATEEND, new TypedValue((TypedValue)null)));
                        filterF014_DENY_REASON.Add(dateEndCondition);
                        #endregion
                        // No SMO sanction: the user picks a reason from the filtered list, and
                        // closing the list ends the case with nothing changed.
                        if (schetSluchSanOMC == null)
                        {
                            ListFormParameters selectFromSchetSluchFilter = new ListFormParameters();
                            selectFromSchetSluchFilter.ClassName = "IES.F014_DENY_REASON";
                            selectFromSchetSluchFilter.FilterMode = true;
                            selectFromSchetSluchFilter.FilterModeName = "Укажите нарушение";
                            selectFromSchetSluchFilter.LogicalCondition = filterF014_DENY_REASON;
                            F014_DENY_REASON f014_DENY_REASON = ListForm.ShowForm(selectFromSchetSluchFilter) as F014_DENY_REASON;
                            if (f014_DENY_REASON != null)
                            {
                                // Loads all fields of the chosen reason with its deny types, their
                                // lexems and sum lexems, before the reason is added.
                                f014_DENY_REASON.LoadPropertyValue(new BeginEditContext(StaticInfo.All));
                                f014_DENY_REASON.BeginEdit(new Path(F014_DENY_REASON.sicDenyTypes, StaticInfo.All));
                                f014_DENY_REASON.BeginEdit(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, StaticInfo.All));
                                f014_DENY_REASON.BeginEdit(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, StaticInfo.All));

                                f014_DENY_REASON.UpdateView();

                                // Case selection for the new error: the case of the MEE SMO act
                                // item (act type 1), else the case of a non-sanction MEE record,
                                // else the first case. With no cases it stays null.
                                SCHET_SLUCH schetSluch = null;
                                SMO_ACT_ITEM smoActItem = mriMismatch.SchetSluchAccomplished.SmoActItems.Cast<SMO_ACT_ITEM>().FirstOrDefault(s => { return s.SmoAct.ActType.GetValue().Equals(1); });
                                if (smoActItem != null && smoActItem.OmsSchetSluch != null)
                                {
                                    schetSluch = smoActItem.OmsSchetSluch;
                                }
                                else
                                {
                                    SCHET_SLUCH_SANK schetSluchSan = mriMismatch.SchetSluchAccomplished.SchetSluchSanks.Cast<SCHET_SLUCH_SANK>().FirstOrDefault(s => { return !s.IS_SANK.Value && (s.S_TIP_F006.IDVID.To_String[0].Equals('2') || s.S_TIP_F006.IDVID.To_String[0].Equals('5')); });
                                    if (schetSluchSan != null && schetSluchSan.SchetSluch != null)
                                    {
                                        schetSluch = schetSluchSan.SchetSluch;
                                    }
                                    else if (mriMismatch.SchetSluchAccomplished.SchetSluchs.Count != 0)
                                    {
                                        schetSluch = (SCHET_SLUCH)mriMismatch.SchetSluchAccomplished.SchetSluchs[0];
                                    }
                                }
                                // On success, the first error with the chosen reason becomes main
                                // and the compare result is 2. A false result only shows the
                                // already-added message, and no compare result is set.
                                if (ExpertiseHelper.TryAddReason(mriMismatch, f014_DENY_REASON, ExpertiseHelper.ExpertiseType.MEE, schetSluch, com_setCost.AutoSelectMainError.GetValue() != 0))
                                {
                                    foreach (MEDICAL_ERROR medical_error in mriMismatch.MedicalErrors)
                                    {
                                        if (medical_error.DenyReason.F014DenyReasonID.To_Int32() == f014_DENY_REASON.F014DenyReasonID.To_Int32())
                                        {
                                            ExpertiseHelper.SelectAsMain(mriMismatch, medical_error, ExpertiseHelper.ExpertiseType.MEE);
                                            break;
                                        };
                                    }
                                    mriMismatch.ReExpCompareResult.Set(2);
                                    mriMismatch.IsMEE.Set(true);
                                    mriMismatch.MedicalReqestSubitems.Find(schetSluch, new Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch))?.SetValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);
                                    Archive.RecalcExpertise(mriMismatch);
                                }
                                else
                                {
                                    MessageBox.Show("Вы уже добавили такой дефект", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        else
                        {
                            // With an SMO sanction, the filter gets one more condition on the id
                            // of the sanction's reason before the list opens.
                            filterF014_DENY_REASON.Add(new OperatorExpression(F014_DENY_REASON.siaF014DenyReasonID, new TypedValue(schetSluchSanOMC.S_OSN.F014DenyReasonID.To_Int32()), true));
                            ListFormParameters selectFromSchetSluchFilter = new ListFormParameters();
                            selectFromSchetSluchFilter.ClassName = "IES.F014_DENY_REASON";
                            selectFromSchetSluchFilter.FilterMode = true;
                            selectFromSchetSluchFilter.FilterModeName = "Укажите нарушение";
                            selectFromSchetSluchFilter.LogicalCondition = filterF014_DENY_REASON;
                            F014_DENY_REASON f014_DENY_REASON = ListForm.ShowForm(selectFromSchetSluchFilter) as F014_DENY_REASON;
                            //если Дефект в справочнике Контроль сумм случаев (МЭЭ) не связан с ПОСОМ, то создаем «Отказ от экспертизы» МЭЭ
                            if (f014_DENY_REASON == null)
                            {
                                // Closing the list records compare result 3 and IsMEE. The main
                                // subitem is taken from the sanction's case, or else the first
                                // case.
                                mriMismatch.ReExpCompareResult.Set(3);
                                mriMismatch.IsMEE.Set(true);
                                SCHET_SLUCH schetSluch = schetSluchSanOMC.SchetSluch ?? mriMismatch.SchetSluchAccomplished.SchetSluchs.Cast<SCHET_SLUCH>().FirstOrDefault();
                                if (schetSluch != null)
                                {
                                    mriMismatch.MedicalReqestSubitems.Find(schetSluch, new Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch))?.SetValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);
                                }
                                Archive.RecalcExpertise(mriMismatch);
                            }
                            else
                            {
                                f014_DENY_REASON.LoadPropertyValue(new BeginEditContext(StaticInfo.All));
                                f014_DENY_REASON.BeginEdit(new Path(F014_DENY_REASON.sicDenyTypes, StaticInfo.All));
                                f014_DENY_REASON.BeginEdit(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, StaticInfo.All));
                                f014_DENY_REASON.BeginEdit(new Path(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, StaticInfo.All));

                                f014_DENY_REASON.UpdateView();

                                // Same case rule as for result 3. When TryAddReason returns true,
                                // the chosen reason becomes main and the compare result is 4;
                                // false only shows the already-added message.
                                SCHET_SLUCH schetSluch = schetSluchSanOMC.SchetSluch ?? mriMismatch.SchetSluchAccomplished.SchetSluchs.Cast<SCHET_SLUCH>().FirstOrDefault();

                                if (schetSluch != null)
                                {
                                    if (ExpertiseHelper.TryAddReason(
                                        mriMismatch, f014_DENY_REASON, ExpertiseHelper.ExpertiseType.MEE, schetSluch, com_setCost.AutoSelectMainError.GetValue() != 0))
                                    {
                                        foreach (MEDICAL_ERROR medical_error in mriMismatch.MedicalErrors)
                                        {
                                            if (medical_error.DenyReason.F014DenyReasonID.To_Int32() == f014_DENY_REASON.F014DenyReasonID.To_Int32())
                                            {
                                                ExpertiseHelper.SelectAsMain(mriMismatch, medical_error, ExpertiseHelper.ExpertiseType.MEE);
                                                break;
                                            };
                                        }
                                        mriMismatch.ReExpCompareResult.Set(4);
                                        mriMismatch.IsMEE.Set(true);
                                        mriMismatch.MedicalReqestSubitems.Find(schetSluch, new Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch))?.SetValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);
                                        Archive.RecalcExpertise(mriMismatch);
                                    }
                                    else
                                    {
                                        MessageBox.Show("Вы уже добавили такой дефект", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Не найден случай лечения. Обратитесь к разработчикам", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                    else if (mriMismatch.MedicalRequest.F006ControlType.ControlType.GetValue().Equals(2))//ЭКМП
                    {
                        // EKMP: the SMO's sanction is the first IS_SANK record whose IDVID starts
                        // with 3, 4, 7 or 8. Its case is preferred, then the EKMP SMO act item
                        // (act type 2), then a non-sanction EKMP record, then the first case.
                        SCHET_SLUCH_SANK schetSluchSanOMC = mriMismatch.SchetSluchAccomplished.SchetSluchSanks.Cast<SCHET_SLUCH_SANK>().FirstOrDefault(s => { return s.IS_SANK.Value && (s.S_TIP_F006.IDVID.To_String[0].Equals('3') || s.S_TIP_F006.IDVID.To_String[0].Equals('4') || s.S_TIP_F006.IDVID.To_String[0].Equals('7') || s.S_TIP_F006.IDVID.To_String[0].Equals('8')); });
                        SCHET_SLUCH schetSluch = null;
                        if (schetSluchSanOMC != null && schetSluchSanOMC.SchetSluch != null)
                        {
                            schetSluch = schetSluchSanOMC.SchetSluch;
                        }
                        else
                        {
                            SMO_ACT_ITEM smoActItem = mriMismatch.SchetSluchAccomplished.SmoActItems.Cast<SMO_ACT_ITEM>().FirstOrDefault(s => { return s.SmoAct.ActType.GetValue().Equals(2); });
                            if (smoActItem != null && smoActItem.OmsSchetSluch != null)
                            {
                                schetSluch = smoActItem.OmsSchetSluch;
                            }
                            else
                            {
                                SCHET_SLUCH_SANK schetSluchSanFree = mriMismatch.SchetSluchAccomplished.SchetSluchSanks.Cast<SCHET_SLUCH_SANK>().FirstOrDefault(s => { return !s.IS_SANK.Value && (s.S_TIP_F006.IDVID.To_String[0].Equals('3') || s.S_TIP_F006.IDVID.To_String[0].Equals('4') || s.S_TIP_F006.IDVID.To_String[0].Equals('7') || s.S_TIP_F006.IDVID.To_String[0].Equals('8')); });
                                if (schetSluchSanFree != null && schetSluchSanFree.SchetSluch != null)
                                {
                                    schetSluch = schetSluchSanFree.SchetSluch;
                                }
                                else if (mriMismatch.SchetSluchAccomplished.SchetSluchs.Count != 0)
                                {
                                    schetSluch = (SCHET_SLUCH)mriMismatch.SchetSluchAccomplished.SchetSluchs[0];
                                }
                            }
                        }

                        SchetSluchEKMPForm schetSluchEKMPForm = new SchetSluchEKMPForm(schetSluch);
                        schetSluchEKMPForm.DataObject = mriMismatch;

                        // The form is run with the item as its data object; the item's errors are
                        // read only after Run returns.
                        WFManager.DoFormExec(schetSluchEKMPForm, true).Run();

                        // The act total is rebuilt from the EKMPcost of all its items, as in
                        // ReExpMatch.
                        if (mriMismatch.MedicalActEKMP != null)
                        {
                            mriMismatch.MedicalActEKMP.ActSum.Set(mriMismatch.MedicalActEKMP.MedicalRequestItemsEKMP.Sum(mriekmp => ((MEDICAL_REQUEST_ITEM)mriekmp).EKMPcost.To_Decimal()));
                            mriMismatch.MedicalActEKMP.SaveView();
                        }

                        // The outcome depends on the first error flagged as main after the form
                        // closes.
                        MEDICAL_ERROR medical_error = mriMismatch.MedicalErrors.Cast<MEDICAL_ERROR>().FirstOrDefault(i => { return i.IsMainError.Value.Equals(true); });

                        // No SMO sanction: a main error gives result 2 with the EKMP flag, the
                        // main subitem and a recalculation; without one, nothing more is recorded.
                        if (schetSluchSanOMC == null)
                        {
                            if (medical_error != null)
                            {
                                mriMismatch.ReExpCompareResult.Set(2);
                                mriMismatch.IsEKMP.Set(true);
                                mriMismatch.MedicalReqestSubitems.Find(schetSluch, new Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch))?.SetValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);
                                Archive.RecalcExpertise(mriMismatch);
                            }
                        }
                        else
                        {
                            // With an SMO sanction, no main error gives 3, a different reason
                            // gives 4, and the same reason gives 1 with a notice. Each of these
                            // sets IsEKMP, then the main subitem is marked and the item
                            // recalculated.
                            if (medical_error == null)
                            {
                                mriMismatch.ReExpCompareResult.Set(3);
                                mriMismatch.IsEKMP.Set(true);
                            }
                            else
                            {
                                // The two are compared by reason id, so the same reason loaded as
                                // two separate objects counts as a match.
                                if (!object.Equals(medical_error.DenyReason?.F014DenyReasonID.To_Int32(), schetSluchSanOMC.S_OSN?.F014DenyReasonID.To_Int32()))
                                {
                                    mriMismatch.ReExpCompareResult.Set(4);
                                }
                                else
                                {
                                    mriMismatch.ReExpCompareResult.Set(1);
                                    MessageBox.Show("Добавленное нарушение совпадает с нарушением СМО. Результат сравнения - Совпало", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                mriMismatch.IsEKMP.Set(true);
                            }
                            mriMismatch.MedicalReqestSubitems.Find(schetSluch, new Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch))?.SetValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);
                            Archive.RecalcExpertise(mriMismatch);
                        }
                    }
                    break;
            }
        }
    }
}
