/*
 * Runs the client side of named commands on medical expertise, request, act and bill entities. The
 * branch is chosen by process.Name, and each branch works on process.Object cast to Entity. Most
 * branches finish locally by setting SendOnServer to false. They either change entities and save
 * them with Update, or add persist, update, delete or open-form sub-processes to the same process.
 * A pay date, a chosen F004 expert and a run-once marker are kept on the head process, so later
 * calls under that head skip the dialog. Export branches get bytes from a GetMedicalActXmlProcess
 * run and write them as zip files into a folder unless the company uses the integration bus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GEst.Common;
using GEst.Expression;
using GEst.Processes.UI;
using GEst.Synchronization;
using GEst.UI;
using GEst.UI.Common;
using IXRARIX.Client.DataForms.Integration_Forms;
using IXRARIX.Client.DataForms.Medical_Expertise_Forms;
using IXRARIX.Client.ReferenceForms;
using IXRARIX.Client.ViewModelForms;
using IXRARIX.Entities;
using IXRARIX.Entities.ViewModels;
using IXRARIX.Processes;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Common.Utils;
using Path = GEst.Expression.Path;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule : ClientModuleBase
    {
        /// <summary>
        /// Last folder picked in the report-saving dialog. Being static, it outlives any single
        /// module instance and is shared by all of them for the rest of the application run. When
        /// set, it takes precedence over the printExpertReportPath app setting as the dialog's
        /// start folder.
        /// </summary>
        private static string lastPrintExpertReportPath;

        /// <summary>
        /// Dispatches on process.Name. A name with no case falls through the switch untouched and
        /// leaves SendOnServer as it was. Several cases cast expObject straight to one entity type,
        /// so those commands expect to be bound to that type.
        /// </summary>
        public override void DoProcess(Process process, ProcessOutput processOutput)
        {
            // expObject stays null when process.Object is not an Entity; every type test below
            // then fails, so DoArchive throws, while openAct or the act exports only clear
            // SendOnServer.
            Entity expObject = null;
            if (process.Object is Entity) expObject = ((Entity)process.Object);

            switch (process.Name)
            {
                case "DoArchive":
                    // Expertise, request and plain act share one handling: the IsArchive flag is
                    // set by property name, and the entity is saved through a
                    // MedicalActPersistProcess sub-process instead of being sent to the server.
                    if (expObject is MEDICAL_EXPERTISE || expObject is MEDICAL_REQUEST || expObject is MEDICAL_ACT)
                    {
                        expObject.SetValue(new PropertyItem("IsArchive"), true);
                        process.SendOnServer = false;
                        process.Add(MedicalActPersistProcess.Create(expObject));
                    }
                    else if (expObject is MAIN_MEDICAL_ACT)
                    {
                        MAIN_MEDICAL_ACT act = (MAIN_MEDICAL_ACT)expObject;
                        // Child acts are loaded first so each can be flagged together with the
                        // main act; the persist sub-process is then given only the main act.
                        act.DefinitionExpression.AddSelectItem(MAIN_MEDICAL_ACT.sicMedicalActs);
                        act.FillDataSet();
                        foreach (MEDICAL_ACT subAct in act.MedicalActs)
                        {
                            subAct.IsArchive.SetValue(true);
                        }
                        act.IsArchive.SetValue(true);
                        process.Add(MedicalActPersistProcess.Create(act));
                        process.SendOnServer = false;
                    }
                    else
                        throw new Exception("Не верный тип объекта!");
                    break;

                case "UndoArchive":
                    if (expObject is MEDICAL_EXPERTISE || expObject is MEDICAL_REQUEST || expObject is MEDICAL_ACT)
                    {
                        // Mirrors DoArchive for the three single-entity types, setting the flag
                        // back to false.
                        expObject.SetValue(new PropertyItem("IsArchive"), false);
                        process.SendOnServer = false;
                        process.Add(MedicalActPersistProcess.Create(expObject));
                    }
                    else if (expObject is MAIN_MEDICAL_ACT)
                    {
                        MAIN_MEDICAL_ACT act = (MAIN_MEDICAL_ACT)expObject;
                        act.DefinitionExpression.AddSelectItem(MAIN_MEDICAL_ACT.sicMedicalActs);
                        act.FillDataSet();
                        foreach (MEDICAL_ACT subAct in act.MedicalActs)
                        {
                            subAct.IsArchive.SetValue(false);
                        }
                        act.IsArchive.SetValue(false);
                        // Unlike DoArchive, the main act here is saved with a direct Update call
                        // rather than through a persist sub-process.
                        act.Update();
                        process.SendOnServer = false;
                    }
                    else
                        throw new Exception("Не верный тип объекта!");
                    break;

                case "unloadAct":
                    // At most one of these casts succeeds; when neither does, no export happens
                    // and only SendOnServer is cleared after the branch.
                    MEDICAL_ACT medicalAct = expObject as MEDICAL_ACT;
                    MAIN_MEDICAL_ACT mainMedicalAct = expObject as MAIN_MEDICAL_ACT;
                    if (medicalAct != null || mainMedicalAct != null)
                    {
                        // Company settings are looked up by the current branch's company key.
                        // IsIntegrationBus decides between writing zip files into a folder and
                        // only running the export process.
                        COMPANY_SETTINGS companySetting = CompanySettingsHolder.CurrentHolder[LocalConfiguration.CurrentBrunch.Company.GetStringValue()];
                        if (!companySetting.IsIntegrationBus.GetValue())
                        {
                            // The folder comes from the unloadActPath process parameter. An empty
                            // path ends the case at once: break leaves the switch, so no file is
                            // written and the worker is not stamped.
                            string path = Utils.GetPathParamFromProcess(process, "unloadActPath", out _);
                            if (path == string.Empty)
                            {
                                process.SendOnServer = false;
                                break;
                            }

                            if (medicalAct != null)
                            {
                                Process process1 = new Process("GetMedicalActXmlProcess", medicalAct);
                                // Run returns results keyed by process. Only a byte[] result is
                                // written; any other value skips the file but still stamps the
                                // worker below.
                                object result = process1.Run()[process1];
                                if (result is byte[])
                                {
                                    // The bill's date, number, CODE_MO and PLAT are loaded only
                                    // here, once a file is to be written, because the file name is
                                    // built from them.
                                    DefinitionExpression exp = new DefinitionExpression();
                                    exp.AddSelectItem(new Path(MEDICAL_ACT.sipSchet, SCHET.siaDSCHET));
                                    exp.AddSelectItem(new Path(MEDICAL_ACT.sipSchet, SCHET.siaNSCHET));
                                    exp.AddSelectItem(new Path(MEDICAL_ACT.sipSchet, new EntityTypeItem("IXRARIX.OMS_SCHET"), OMS_SCHET.sipCODE_MO));
                                    exp.AddSelectItem(new Path(MEDICAL_ACT.sipSchet, new EntityTypeItem("IXRARIX.OMS_SCHET"), OMS_SCHET.sipPLAT));
                                    medicalAct.SetDataSet(exp);
                                    medicalAct.FillDataSet();
                                    //Сохраняем файл
                                    char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();
                                    string nschet = medicalAct.Schet.NSCHET.GetValue() ?? string.Empty;
                                    foreach (char c in invalidChars) nschet = nschet.Replace(c, '_');
                                    // Name pattern: RS, PLAT key, M, CODE_MO key, underscore, bill
                                    // date as six digits yyMMdd, the cleaned number, then .zip.
                                    // WriteAllBytes replaces any file already there with that
                                    // name.
                                    File.WriteAllBytes(System.IO.Path.Combine(path,
                                        $@"RS{((OMS_SCHET)medicalAct.Schet).PLAT.PrimaryKey}M{((OMS_SCHET)medicalAct.Schet).CODE_MO.PrimaryKey}_{medicalAct.Schet.DSCHET.GetValue():yyMMdd}{nschet}.zip"),
                                        (byte[])result);
                                }

                                // After the export the act is stamped with the current worker and
                                // saved through an UpdateItemProcess sub-process.
                                medicalAct.Worker = LocalConfiguration.CurrentWorker;
                                process.Add(UpdateItemProcess.Create(medicalAct));
                            }
                            else
                            {
                                // Same four fields as the single-act export, reached through
                                // MedicalActs so every child act's bill comes in one fill.
                                DefinitionExpression exp = new DefinitionExpression();
                                exp.AddSelectItem(new Path(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, SCHET.siaDSCHET));
                                exp.AddSelectItem(new Path(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, SCHET.siaNSCHET));
                                exp.AddSelectItem(new Path(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, new EntityTypeItem("IXRARIX.OMS_SCHET"), OMS_SCHET.sipCODE_MO));
                                exp.AddSelectItem(new Path(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, new EntityTypeItem("IXRARIX.OMS_SCHET"), OMS_SCHET.sipPLAT));
                                mainMedicalAct.SetDataSet(exp);
                                mainMedicalAct.FillDataSet();
                                // Each child act is exported on its own; a child whose result is
                                // not byte[] gets no file, and the loop goes on with the next one.
                                foreach (MEDICAL_ACT act in mainMedicalAct.MedicalActs)
                                {
                                    Process process1 = new Process("GetMedicalActXmlProcess", act);
                                    object result = process1.Run()[process1];
                                    if (result is byte[])
                                    {
                                        //Сохраняем файл
                                        string actNschet = act.Schet.NSCHET.GetValue() ?? string.Empty;
                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars()) actNschet = actNschet.Replace(c, '_');
                                        File.WriteAllBytes(System.IO.Path.Combine(path,
                                            $@"RS{((OMS_SCHET)act.Schet).PLAT.PrimaryKey}M{((OMS_SCHET)act.Schet).CODE_MO.PrimaryKey}_{act.Schet.DSCHET.GetValue():yyMMdd}{actNschet}.zip"),
                                            (byte[])result);
                                    }
                                }

                                // Only the main act is stamped with the worker and updated, not
                                // its child acts.
                                mainMedicalAct.Worker = LocalConfiguration.CurrentWorker;
                                process.Add(UpdateItemProcess.Create(mainMedicalAct));
                            }
                        }
                        else
                        {
                            if (medicalAct != null)
                            {
                                // With the integration bus the export process is only run; its
                                // result is not read and no file is written here.
                                Process process1 = new Process("GetMedicalActXmlProcess", medicalAct);
                                process1.Run();

                                medicalAct.Worker = LocalConfiguration.CurrentWorker;
                                process.Add(UpdateItemProcess.Create(medicalAct));
                            }
                            else
                            {
                                MAIN_MEDICAL_ACT medicalActMain = (MAIN_MEDICAL_ACT)expObject;
                                // The child acts are loaded first, as in the folder export.
                                DefinitionExpression exp = new DefinitionExpression();
                                exp.AddSelectItem(new Path(MAIN_MEDICAL_ACT.sicMedicalActs));
                                medicalActMain.SetDataSet(exp);
                                medicalActMain.FillDataSet();
                                foreach (MEDICAL_ACT act in medicalActMain.MedicalActs)
                                {
                                    Process process1 = new Process("GetMedicalActXmlProcess", act);
                                    process1.Run();
                                }

                                medicalActMain.Worker = LocalConfiguration.CurrentWorker;
                                process.Add(UpdateItemProcess.Create(medicalActMain));
                            }
                        }
                    }

                    // Reached for every unloadAct outcome except the empty-path exit, which has
                    // already cleared it.
                    process.SendOnServer = false;
                    break;

                case "unloadSchetAct":
                    // Bill-level export with the same flow as unloadAct, but the XML process runs
                    // for the OMS_SCHET itself and the name fields are read straight from the
                    // bill. Other object types only clear SendOnServer.
                    if (expObject is OMS_SCHET omsSchet)
                    {
                        COMPANY_SETTINGS companySetting = CompanySettingsHolder.CurrentHolder[LocalConfiguration.CurrentBrunch.Company.GetStringValue()];
                        if (!companySetting.IsIntegrationBus.GetValue())
                        {
                            // The folder comes from the unloadSchetActPath parameter; an empty
                            // path ends the case with nothing written.
                            string path = Utils.GetPathParamFromProcess(process, "unloadSchetActPath", out _);
                            if (path == string.Empty)
                            {
                                process.SendOnServer = false;
                                break;
                            }

                            Process process1 = new Process("GetMedicalActXmlProcess", omsSchet);
                            if (!companySetting.IsIntegrationBus.GetValue())
                            {
                                object result = process1.Run()[process1];
                                if (result is byte[])
                                {
                                    DefinitionExpression exp = new DefinitionExpression();
                                    // Paths start at the bill itself; CODE_MO and PLAT are reached
                                    // through the OMS_SCHET entity type item, as in the act
                                    // exports.
                                    exp.AddSelectItem(new Path(SCHET.siaDSCHET));
                                    exp.AddSelectItem(new Path(SCHET.siaNSCHET));
                                    exp.AddSelectItem(new Path(new EntityTypeItem("IXRARIX.OMS_SCHET"), OMS_SCHET.sipCODE_MO));
                                    exp.AddSelectItem(new Path(new EntityTypeItem("IXRARIX.OMS_SCHET"), OMS_SCHET.sipPLAT));
                                    omsSchet.SetDataSet(exp);
                                    omsSchet.FillDataSet();
                                    //Сохраняем файл
                                    string schetNumber = omsSchet.NSCHET.GetValue() ?? string.Empty;
                                    foreach (char c in System.IO.Path.GetInvalidFileNameChars()) schetNumber = schetNumber.Replace(c, '_');
                                    // Same file name pattern as the act export, with the bill's
                                    // own PLAT and CODE_MO keys, date and cleaned number.
                                    File.WriteAllBytes(System.IO.Path.Combine(path,
                                        $@"RS{omsSchet.PLAT.PrimaryKey}M{omsSchet.CODE_MO.PrimaryKey}_{omsSchet.DSCHET.GetValue():yyMMdd}{schetNumber}.zip"),
                                        (byte[])result);
                                }
                            }
                            else
                            {
                                process1.Run();
                            }
                        }
                        else
                        {
                            // Integration-bus mode: the export runs for the bill and nothing is
                            // saved locally.
                            new Process("GetMedicalActXmlProcess", omsSchet).Run();
                        }
                    }

                    process.SendOnServer = false;
                    break;

                case "openAct":
                    // Both act kinds go through OpenOrCloseMedicalActProcess with the name
                    // OpenMedicalActProcess and DateTime.MinValue as its date argument; any other
                    // type is ignored.
                    if (expObject is MEDICAL_ACT || expObject is MAIN_MEDICAL_ACT)
                    {
                        process.Add(OpenOrCloseMedicalActProcess.Create(expObject, "OpenMedicalActProcess", DateTime.MinValue, LightOpenMedicalAct));
                    }

                    process.SendOnServer = false;
                    break;

                case "closeAct":
                    // Closing is handed to CloseAct with the same process and object, including a
                    // null object.
                    CloseAct(process, expObject);
                    process.SendOnServer = false;
                    break;

                case "SetDateOfPay":
                    // The pay date is cached on the head process, so a command run over many
                    // selected acts asks only once. A cancel stores null, so the next object under
                    // the same head asks again.
                    DateTime? closeDate = process.GetHeadProcess().GetParameterValue("SetDateOfPay") as DateTime?;
                    if (!closeDate.HasValue)
                    {
                        ChangeCloseDateForm form = new ChangeCloseDateForm();
                        if (form.ShowDialog() == DialogResult.OK)
                            closeDate = form.Date;
                        else
                            closeDate = null;

                        process.GetHeadProcess().SetParameterValue("SetDateOfPay", closeDate);
                    }

                    if (closeDate.HasValue)
                    {
                        // A single act gets the date and is saved. A main act first loads its
                        // children, gives each the same date, sets its own, and then only the main
                        // act's Update is called.
                        if (expObject is MEDICAL_ACT)
                        {
                            MEDICAL_ACT act = (MEDICAL_ACT)expObject;
                            act.DateOfPay.SetValue(closeDate.Value);
                            act.Update();
                        }
                        else if (expObject is MAIN_MEDICAL_ACT)
                        {
                            MAIN_MEDICAL_ACT act = (MAIN_MEDICAL_ACT)expObject;
                            act.DefinitionExpression.AddSelectItem(MAIN_MEDICAL_ACT.sicMedicalActs);
                            act.FillDataSet();
                            foreach (MEDICAL_ACT subAct in act.MedicalActs)
                            {
                                subAct.DateOfPay.SetValue(closeDate.Value);
                            }
                            act.DateOfPay.SetValue(closeDate.Value);
                            act.Update();
                        }
                    }

                    process.SendOnServer = false;
                    break;

                case "printRequest":
                    // The cast throws if the command is bound to another type. The report name is
                    // the folder's ReportPrefix followed by Request, so a prefix P selects report
                    // PRequest. The request ID is passed as the last argument to Utils.Show.
                    MEDICAL_REQUEST printreq = (MEDICAL_REQUEST)expObject;
                    DefinitionExpression prinreqDAMRReport = new DefinitionExpression();
                    prinreqDAMRReport.AddSelectItem(new Path(MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaReportPrefix));
                    printreq.SetDataSet(prinreqDAMRReport);
                    printreq.UseDataSetForAllData = false;
                    Utils.Show(printreq, $"{printreq.MedicalExpertise.MedicalExpertiseFolder.ReportPrefix.GetStringValue()}Request", true, false, printreq.MedicalRequestID.GetGuidValue());

                    process.SendOnServer = false;
                    break;

                case "printRequestReestr":
                    MEDICAL_REQUEST restrReqObject = (MEDICAL_REQUEST)expObject;
                    DefinitionExpression restrReqReport = new DefinitionExpression();
                    restrReqReport.AddSelectItem(new Path(MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaCode));
                    // MedicalRequestSchets is loaded along with the folder code for the register
                    // report.
                    restrReqReport.AddSelectItem(MEDICAL_REQUEST.sicMedicalRequestSchets);
                    restrReqObject.SetDataSet(restrReqReport);
                    restrReqObject.UseDataSetForAllData = false;

                    // Folder code 1 picks the Hospitalreestr report; every other code picks
                    // Ambulatoryreestr.
                    if (restrReqObject.MedicalExpertise.MedicalExpertiseFolder.Code.GetValue() == 1)
                        Utils.Show(restrReqObject, "Hospitalreestr", true, false, restrReqObject.MedicalRequestID.GetGuidValue());
                    else
                        Utils.Show(restrReqObject, "Ambulatoryreestr", true, false, restrReqObject.MedicalRequestID.GetGuidValue());

                    process.SendOnServer = false;
                    break;

                case "printAct":
                    MEDICAL_ACT printact = (MEDICAL_ACT)expObject;
                    DefinitionExpression prinactDAMReport = new DefinitionExpression();
                    prinactDAMReport.AddSelectItem(new Path(MEDICAL_ACT.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaCode));
                    // MedicalActType 1 selects the MEE act report, and every other value the EKMP
                    // one. The folder code is loaded through the request chain alongside it.
                    prinactDAMReport.AddSelectItem(MEDICAL_ACT.sichMedicalActType);
                    printact.SetDataSet(prinactDAMReport);
                    printact.UseDataSetForAllData = false;
                    if (printact.MedicalActType.GetIntValue() == 1)
                        Utils.Show(printact, "MEE_ACT_MED", true, false, printact.MedicalActID.GetGuidValue());
                    else
                        Utils.Show(printact, "EKMP_ACT_MED", true, false, printact.MedicalActID.GetGuidValue());

                    process.SendOnServer = false;
                    break;

                case "printMainAct":
                    MAIN_MEDICAL_ACT prinactMa = (MAIN_MEDICAL_ACT)expObject;
                    DefinitionExpression prinactMaReport = new DefinitionExpression();
                    // Same rule for main acts, read from MainActType.
                    prinactMaReport.AddSelectItem(MAIN_MEDICAL_ACT.sichMainActType);
                    prinactMa.SetDataSet(prinactMaReport);
                    prinactMa.UseDataSetForAllData = false;
                    if (prinactMa.MainActType.GetIntValue() == 1)
                        Utils.Show(prinactMa, "MEE_MAIN_ACT_MED", true, false, prinactMa.MainMedicalActID.GetGuidValue());
                    else
                        Utils.Show(prinactMa, "EKMP_MAIN_ACT_MED", true, false, prinactMa.MainMedicalActID.GetGuidValue());

                    process.SendOnServer = false;
                    break;

                case "printExpertReport":
                case "printMedicalPersonReport":
                    MEDICAL_REQUEST printExpertObject = (MEDICAL_REQUEST)expObject;
                    // savePath comes from the head process if a caller set it there; null means
                    // the user is asked. Three outcomes follow. NO previews the reports. An empty
                    // string, from a cancelled folder dialog, does nothing. Any other value is a
                    // folder to write files into.
                    string savePath = process.GetHeadProcess().GetParameterValue("savePath") as string;
                    if (savePath == null)
                    {
                        if (MessageBox.Show(@"Сохранить в папку?", @"Формирование экспертных заключений", MessageBoxButtons.YesNo) ==
                            DialogResult.Yes)
                        {
                            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
                            // The start folder is the last one picked in this run, else the
                            // printExpertReportPath app setting, else the dialog's own default.
                            string path = lastPrintExpertReportPath ?? ConfigurationManager.AppSettings?["printExpertReportPath"];

                            if (path != null && !string.IsNullOrEmpty(path))
                                folderDlg.SelectedPath = path;

                            if (folderDlg.ShowDialog() == DialogResult.OK)
                            {
                                // The chosen folder is kept in memory so the next
                                // dialog in this session opens there.
                                lastPrintExpertReportPath = folderDlg.SelectedPath;
                                savePath = folderDlg.SelectedPath;
                            }
                            else
                            {
                                savePath = string.Empty;
                            }
                        }
                        else
                        {
                            // NO marks the user declining to save, which later selects the preview
                            // branch.
                            savePath = "NO";
                        }
                    }

                    if (savePath == "NO")
                    {
                        // Preview loads all request items and copies them into an array, which
                        // Utils.Show renders as one PERSON_REPORT or EXPERT_REPORT depending on
                        // the command name. No MEE or EKMP flag filter applies here.
                        printExpertObject.SetDataSet(new DefinitionExpression(new Path(MEDICAL_REQUEST.sicMedicalRequestItems)));
                        printExpertObject.FillDataSet();

                        MEDICAL_REQUEST_ITEM[] items = new MEDICAL_REQUEST_ITEM[printExpertObject.MedicalRequestItems.Count];
                        int i = 0;
                        foreach (MEDICAL_REQUEST_ITEM mri in printExpertObject.MedicalRequestItems)
                        {
                            items[i] = mri;
                            i++;
                        }

                        Utils.Show(items, process.Name == "printMedicalPersonReport" ? "PERSON_REPORT" : "EXPERT_REPORT", true, false, printExpertObject.MedicalRequestID.GetGuidValue());
                    }
                    else if (savePath.Length > 0)
                    {
                        // Folder mode loads, for each item, FIO, IDCASE, the IsMEE and IsEKMP
                        // flags, USL_OK, DR and the bill number. FIO, DR and the bill number are
                        // loaded both through the accomplished case's own SchetZap and through its
                        // SchetSluchs, matching the fallback below.
                        printExpertObject.SetDataSet(new DefinitionExpression(new Path(MEDICAL_REQUEST.sicMedicalRequestItems,
                            MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.siaFIO)));
                        printExpertObject.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                        printExpertObject.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.siaIsMEE));
                        printExpertObject.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.siaIsEKMP));
                        printExpertObject.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.sipUSL_OK));
                        printExpertObject.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.siaDR));
                        printExpertObject.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaNSCHET));
                        printExpertObject.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.siaDR));
                        printExpertObject.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.siaFIO));
                        printExpertObject.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaNSCHET));
                        printExpertObject.FillDataSet(true, true);
                        foreach (MEDICAL_REQUEST_ITEM mri in printExpertObject.MedicalRequestItems)
                        {
                            SCHET_ZAP schZap;
                            // The record comes from the accomplished case directly, or, when that
                            // link is null, from its first SchetSluch.
                            if (mri.SchetSluchAccomplished.SchetZap != null)
                                schZap = mri.SchetSluchAccomplished.SchetZap;
                            else
                                schZap = ((SCHET_SLUCH)mri.SchetSluchAccomplished.SchetSluchs[0]).SchetZap;

                            // Person reports go only to items whose IsMEE is set and true, and
                            // expert reports only to items whose IsEKMP is set and true. A null
                            // flag counts as false, so such items produce no file.
                            if (process.Name == "printMedicalPersonReport" && !mri.IsMEE.IsNull() && mri.IsMEE.GetValue() ||
                                process.Name == "printExpertReport" && !mri.IsEKMP.IsNull() && mri.IsEKMP.GetValue())
                            {
                                // USL_OK of 1 or 2 gives STAC, and any other value or a missing
                                // USL_OK gives POLY. So an EKMP item with USL_OK 3 uses report
                                // EXPERT_REPORT_POLY.
                                string lpuType = mri.SchetSluchAccomplished.USL_OK == null
                                    ? "POLY"
                                    : mri.SchetSluchAccomplished.USL_OK.GetStringValue() == "1" ||
                                    mri.SchetSluchAccomplished.USL_OK.GetStringValue() == "2"
                                        ? "STAC"
                                        : "POLY";

                                // GenerateReport yields a list of results, and each result becomes
                                // one file in the chosen folder.
                                foreach (ReportResult reportResult in (List<ReportResult>)Utils.GenerateReport(new[] { mri }, (process.Name == "printMedicalPersonReport" ? "PERSON_REPORT_" : "EXPERT_REPORT_") + lpuType, true))
                                {
                                    char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();
                                    // File name is FIO, IDCASE and bill number joined by
                                    // underscores, then the report's own file name, with invalid
                                    // characters replaced by underscores.
                                    string fileName =
                                        $"{schZap.GetStringValue(SCHET_ZAP.siaFIO)}_{mri.SchetSluchAccomplished.GetStringValue(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE)}_{schZap.Schet.NSCHET.GetValue()}_{reportResult.FileName}";
                                    foreach (char c in invalidChars) fileName = fileName.Replace(c, '_');
                                    // On a name clash the item's GUID is put in front once; if
                                    // that name also exists, WriteAllBytes replaces the file.
                                    if (File.Exists(System.IO.Path.Combine(savePath, fileName)))
                                        fileName = $"{mri.MedicalRequestItemID.GetGuidValue()}_{fileName}";
                                    File.WriteAllBytes(System.IO.Path.Combine(savePath, fileName), reportResult.Content);
                                }
                            }
                        }
                    }

                    process.SendOnServer = false;
                    break;

                case "SetIsSended":
                    // Marks acts as sent by storing a copy of the current worker. An account
                    // without a worker only gets an error box, and nothing changes.
                    if (IXRARIX.Entities.LocalConfiguration.CurrentWorker != null)
                    {
                        if (expObject is MEDICAL_ACT)
                        {
                            MEDICAL_ACT act = (MEDICAL_ACT)expObject;
                            act.Worker = IXRARIX.Entities.LocalConfiguration.CurrentWorker.SafeCopy<IXRARIX.Entities.WORKER>();
                            act.Update();
                        }
                        else if (expObject is MAIN_MEDICAL_ACT)
                        {
                            // For a main act the worker copy goes onto each loaded child; the main
                            // act's own Worker is left as is, and only the main act's Update is
                            // called.
                            MAIN_MEDICAL_ACT act = (MAIN_MEDICAL_ACT)expObject;
                            act.DefinitionExpression.AddSelectItem(MAIN_MEDICAL_ACT.sicMedicalActs);
                            act.FillDataSet();
                            foreach (MEDICAL_ACT subAct in act.MedicalActs)
                            {
                                subAct.Worker = IXRARIX.Entities.LocalConfiguration.CurrentWorker.SafeCopy<IXRARIX.Entities.WORKER>();
                            }
                            act.Update();
                        }
                    }
                    else
                    {
                        MessageBox.Show("У вашей учетной записи не указан сотрудник", "Ошибка");
                    }

                    process.SendOnServer = false;
                    break;

                case "UnSetIsSended":
                    // Clearing works like SetIsSended with a null worker and needs no worker on
                    // the account.
                    if (expObject is MEDICAL_ACT)
                    {
                        MEDICAL_ACT act = (MEDICAL_ACT)expObject;
                        act.Worker = null;
                        act.Update();
                    }
                    else if (expObject is MAIN_MEDICAL_ACT)
                    {
                        MAIN_MEDICAL_ACT act = (MAIN_MEDICAL_ACT)expObject;
                        act.DefinitionExpression.AddSelectItem(MAIN_MEDICAL_ACT.sicMedicalActs);
                        act.FillDataSet();
                        foreach (MEDICAL_ACT subAct in act.MedicalActs)
                        {
                            subAct.Worker = null;
                        }
                        act.Update();
                    }

                    process.SendOnServer = false;
                    break;

                case "GoToRequest":
                    // Opens a copy of the linked request in its form through an OpenFormProcess
                    // sub-process. A missing link shows an error box instead, and other object
                    // types do nothing.
                    if (expObject is MEDICAL_ACT)
                    {
                        MEDICAL_ACT act = (MEDICAL_ACT)expObject;
                        act.DefinitionExpression.AddSelectItem(MEDICAL_ACT.sipMedicalRequest);
                        act.FillDataSet();
                        if (act.MedicalRequest != null)
                        {
                            process.Add(OpenFormProcess.Create(act.MedicalRequest.SafeCopy<MEDICAL_REQUEST>()));
                        }
                        else
                        {
                            MessageBox.Show("Отсутствует ссылка на заявку", "Ошибка");
                        }
                    }
                    else if (expObject is MAIN_MEDICAL_ACT)
                    {
                        MAIN_MEDICAL_ACT act = (MAIN_MEDICAL_ACT)expObject;
                        // Same lookup for a main act through its own MedicalRequest link.
                        act.DefinitionExpression.AddSelectItem(MAIN_MEDICAL_ACT.sipMedicalRequest);
                        act.FillDataSet();
                        if (act.MedicalRequest != null)
                        {
                            process.Add(OpenFormProcess.Create(act.MedicalRequest.SafeCopy<MEDICAL_REQUEST>()));
                        }
                        else
                        {
                            MessageBox.Show("Отсутствует ссылка на заявку", "Ошибка");
                        }
                    }

                    process.SendOnServer = false;
                    break;

                case "SetIsProcessed":
                    if (IXRARIX.Entities.LocalConfiguration.CurrentWorker != null)
                    {
                        // The item is resolved from the selected object by GetMedicalRequestItem,
                        // then stamped with a copy of the current worker and saved.
                        MEDICAL_REQUEST_ITEM setIsProcessed = GetMedicalRequestItem(expObject);
                        setIsProcessed.Worker = IXRARIX.Entities.LocalConfiguration.CurrentWorker.SafeCopy<IXRARIX.Entities.WORKER>();
                        setIsProcessed.Update();
                    }
                    else
                    {
                        MessageBox.Show("У вашей учетной записи не указан сотрудник", "Ошибка");
                    }

                    process.SendOnServer = false;
                    break;

                case "UnSetIsProcessed":
                    // Clears the processed mark by nulling the worker, with no worker check.
                    MEDICAL_REQUEST_ITEM unSetIsProcessed = GetMedicalRequestItem(expObject);
                    unSetIsProcessed.Worker = null;
                    unSetIsProcessed.Update();

                    process.SendOnServer = false;
                    break;

                case "SelectSMOError":
                    // Cleared first, so every early return below still keeps the command local.
                    process.SendOnServer = false;
                    MEDICAL_REQUEST_ITEM item = GetMedicalRequestItem(expObject);
                    item.DefinitionExpression.AddSelectItem(MEDICAL_REQUEST_ITEM.siaSMOFineSum);
                    item.DefinitionExpression.AddSelectItem(MEDICAL_REQUEST_ITEM.siaSmoStrafOsn);
                    item.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                    item.FillDataSet();

                    // If an SMO error code is already set, only a Yes answer continues; No or
                    // Cancel leave the item unchanged.
                    if (!item.SmoStrafOsn.IsNull() &&
                        MessageBox.Show(@"Ошибка СМО уже добавлена, хотите выбрать другую?", @"Внимание", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) !=
                        DialogResult.Yes) return;

                    // The user picks one SMO_ERRORS entry. Its StrafeType, StrafeValue,
                    // PercentType, SumLexem and Code are loaded with the list so the calculation
                    // below can read them.
                    OwnerListParameters par = new OwnerListParameters
                    {
                        ListEntityID = "IXRARIX.SMO_ERRORS",
                        OwnerProperties = new DefinitionExpression()
                    };
                    par.OwnerProperties.AddSelectItem(SMO_ERRORS.sichStrafeType);
                    par.OwnerProperties.AddSelectItem(SMO_ERRORS.siaStrafeValue);
                    par.OwnerProperties.AddSelectItem(SMO_ERRORS.sichPercentType);
                    par.OwnerProperties.AddSelectItem(SMO_ERRORS.siaSumLexem);
                    par.OwnerProperties.AddSelectItem(SMO_ERRORS.siaCode);
                    Entity ent = ClientUtils.SelectFromList(par);

                    // Cancelling the list leaves the item untouched.
                    if (ent == null) return;
                    SMO_ERRORS ose = (SMO_ERRORS)ent;
                    // The code is set before the sum is worked out. If a lookup below fails and
                    // the user chooses to go on, the item is saved with the new code and its old
                    // fine sum.
                    item.SmoStrafOsn.SetValue(ose.Code.GetStringValue());
                    int Type = ose.StrafeType.GetIntValue();
                    // StrafeType chooses how the fine sum is derived. A value outside 0 to 4
                    // changes only the code before the save.
                    switch (Type)
                    {
                        case 0:   //Вычет               
                            // Type 0 uses the strafe value itself as the fine.
                            item.SMOFineSum.SetValue(ose.StrafeValue.GetDecimalValue());
                            break;
                        case 1: //Вычет из суммы по подушевому тарифу      
                            // Type 1 reads SOUL_TARIFF rows whose DateBegin is on or before the
                            // case end date DATE_Z_2, sorted on DateBegin with property template
                            // 1. The fine is then computed by ExpertiseHelper.CalcSmoFineSum from
                            // the strafe type, strafe value and Tariff.
                            EntityCollection soultariff = new EntityCollection("IXRARIX.SOUL_TARIFF");
                            soultariff.OutputProperties.AddSelectItem(SOUL_TARIFF.siaTariff);
                            soultariff.EntityFilter = new SimpleExpressionLeaf(SOUL_TARIFF.siaDateBegin, new Constant(item.SchetSluchAccomplished.DATE_Z_2.GetValue()), RelationType.LessOrEqual);
                            soultariff.DefaultPropertyTemplateID = 1;
                            soultariff.AddSortedColumn(SOUL_TARIFF.siaDateBegin, true);
                            var data = soultariff.GetDataSet();
                            // Exactly one row is needed. Zero or several rows go to
                            // IsBreakOnMissingSum with a message, and a true answer leaves without
                            // saving.
                            if (data.Count == 1)
                            {
                                SOUL_TARIFF tariff = (SOUL_TARIFF)data[0];
                                item.SMOFineSum.SetValue(IXRARIX.Entities.ExpertiseHelper.CalcSmoFineSum(ose.StrafeType.GetIntValue(), ose.StrafeValue.GetDecimalValue(), tariff.Tariff.GetDecimalValue()));
                            }
                            else if (IsBreakOnMissingSum("Не найден подушевой норматив на дату окончания лечения")) return;
                            break;
                        case 2: //Вычет из суммы по средней стоимости     
                            // Type 2 does the same lookup on SMO_FINANCE and uses its Price as the
                            // base.
                            EntityCollection SMO_FINANCE = new EntityCollection("IXRARIX.SMO_FINANCE");
                            SMO_FINANCE.OutputProperties.AddSelectItem(IXRARIX.Entities.SMO_FINANCE.siaPrice);
                            SMO_FINANCE.EntityFilter = new SimpleExpressionLeaf(IXRARIX.Entities.SMO_FINANCE.siaDateBegin, new Constant(item.SchetSluchAccomplished.DATE_Z_2.GetValue()), RelationType.LessOrEqual);
                            SMO_FINANCE.DefaultPropertyTemplateID = 1;
                            SMO_FINANCE.AddSortedColumn(IXRARIX.Entities.SMO_FINANCE.siaDateBegin, true);
                            var data1 = SMO_FINANCE.GetDataSet();
                            if (data1.Count == 1)
                            {
                                IXRARIX.Entities.SMO_FINANCE tariff = (IXRARIX.Entities.SMO_FINANCE)data1[0];
                                item.SMOFineSum.SetValue(IXRARIX.Entities.ExpertiseHelper.CalcSmoFineSum(ose.StrafeType.GetIntValue(), ose.StrafeValue.GetDecimalValue(), tariff.Price.GetDecimalValue()));
                            }
                            else if (IsBreakOnMissingSum("Не найдена информация о финансировании СМО пациента на дату окончания лечения")) return;
                            break;
                        case 3: //Вычет из суммы на день обнаружения нарушения в процентах ставок рефинансирования ЦБР     
                            // Type 3 uses the MIN_CBRF Price, with the same date rule plus a
                            // filter on CbrfType code 3.
                            EntityCollection MIN_CBRF = new EntityCollection("IXRARIX.MIN_CBRF");
                            MIN_CBRF.OutputProperties.AddSelectItem(IXRARIX.Entities.MIN_CBRF.siaPrice);
                            ConjunctionExpressionLeaf arr = new ConjunctionExpressionLeaf();
                            arr.Add(new SimpleExpressionLeaf(IXRARIX.Entities.MIN_CBRF.siaDateBegin, new Constant(item.SchetSluchAccomplished.DATE_Z_2.GetValue()), RelationType.LessOrEqual));
                            arr.Add(new SimpleExpressionLeaf(new Path(IXRARIX.Entities.MIN_CBRF.sipCbrfType, CBRF_TYPE.siaCode), new Constant(3)));
                            MIN_CBRF.EntityFilter = arr;
                            MIN_CBRF.DefaultPropertyTemplateID = 1;
                            MIN_CBRF.AddSortedColumn(IXRARIX.Entities.MIN_CBRF.siaDateBegin, true);
                            var data2 = MIN_CBRF.GetDataSet();
                            if (data2.Count == 1)
                            {
                                IXRARIX.Entities.MIN_CBRF tariff = (IXRARIX.Entities.MIN_CBRF)data2[0];
                                item.SMOFineSum.SetValue(IXRARIX.Entities.ExpertiseHelper.CalcSmoFineSum(ose.StrafeType.GetIntValue(), ose.StrafeValue.GetDecimalValue(), tariff.Price.GetDecimalValue()));
                            }
                            else if (IsBreakOnMissingSum("Не найдена ставка рефинансирование ЦБ на дату окончания лечения")) return;
                            break;
                        case 4:   //Выражение
                            // Type 4 evaluates the error's compiled condition against the item.
                            // Every path the expression uses is collected, loaded into the item's
                            // data set, and then the expression is evaluated on the item.
                            ProviderDataSetContainer pdset = new ProviderDataSetContainer();
                            DefinitionExpression srcDotNetExpression = new DefinitionExpression();
                            ose.CompiledCondition.AddExpressionPaths(srcDotNetExpression);
                            if (srcDotNetExpression.GetEntryCount() != 0)
                            {
                                foreach (Path p in srcDotNetExpression.GetSelectItems())
                                {
                                    pdset.Add(p);
                                }
                            }
                            DefinitionExpression dExpr = new DefinitionExpression();
                            foreach (Path p in pdset)
                            {
                                dExpr.AddSelectItem(new Path(p));
                            }
                            item.SetDataSet(dExpr);
                            item.UseDataSetForAllData = false;
                            object obj = ose.CompiledCondition.Evaluate(item);
                            // A constant result is unwrapped. An int is passed on as int, and any
                            // other value is cast to decimal.
                            if (obj is IConstant)
                                obj = ((IConstant)obj).Value;
                            if (obj is int)
                                item.SMOFineSum.SetValue((int)obj);
                            else
                                item.SMOFineSum.SetValue(((decimal)obj));
                            break;
                    }
                    // Reached for every strafe type except the early returns above, so the code
                    // and sum are saved together.
                    item.Update();
                    break;

                case "DeleteSMOError":
                    MEDICAL_REQUEST_ITEM item2 = GetMedicalRequestItem(expObject);
                    // Removes the SMO error by nulling its code and setting the fine sum to zero.
                    item2.SmoStrafOsn.SetIsNull(true);
                    item2.SMOFineSum.SetValue(0.0M);
                    item2.Update();
                    process.SendOnServer = false;
                    break;

                case "DeleteMedicalRequestItemErrors":
                case "DeleteMedicalRequestSubItemErrors":
                case "DeleteSankPreviewMedicalError":
                    // These three commands act once per head process. The first call sets a data
                    // flag named after the command and replaces process.Object with the primary
                    // keys of all selected objects. Later calls under the same head return at
                    // once. SendOnServer is left as it was.
                    if (process.GetHeadProcess().GetDataValue(process.Name) != null)
                        return;
                    process.GetHeadProcess().SetDataValue(process.Name, true);
                    List<Guid> mriObjects = new List<Guid>();
                    foreach (Entity mriObject in process.GetSelectedObjects<Entity>())
                    {
                        // Primary keys are cast to Guid, so every selected entity must have a Guid
                        // key.
                        mriObjects.Add((Guid)mriObject.PrimaryKey);
                    }
                    process.Object = mriObjects;
                    break;

                case "DeleteRequestItemAndMedicalExpertiseItem":
                    process.SendOnServer = false;
                    MEDICAL_REQUEST_ITEM requestItem = GetMedicalRequestItem(expObject);
                    // Only the link to the expertise item is loaded. When it exists, its delete
                    // process is added before the request item's own delete process.
                    requestItem.SetDataSet(new DefinitionExpression(new Path(MEDICAL_REQUEST_ITEM.sipMedicalExpertiseItem)));
                    requestItem.UseDataSetForAllData = false;
                    MEDICAL_EXPERTISE_ITEM mei = requestItem.GetValue(new Path(MEDICAL_REQUEST_ITEM.sipMedicalExpertiseItem)) as MEDICAL_EXPERTISE_ITEM;
                    if (mei != null)
                        process.Add(DeleteItemProcess.Create(mei));

                    process.Add(DeleteItemProcess.Create(requestItem));
                    break;

                case MARKING_OFFENSE:
                    process.SendOnServer = false;
                    Entity offenseObject = process.Object as Entity;
                    if (offenseObject == null)
                        return;
                    process.SendOnServer = false;
                    process.StopProcessing = true;
                    // The expertise type comes from the caption of the list parameters: МЭЭ gives
                    // MEE, ЭКМП gives ECMP, and any other start stays MEK.
                    string slMeKmp = (process.GetParameterValue("ListFormParametersParamName") as OwnerListParameters)?.Caption;
                    IXRARIX.Entities.ExpertiseHelper.ExpertiseType type = IXRARIX.Entities.ExpertiseHelper.ExpertiseType.MEK;
                    if (slMeKmp.StartsWith("МЭЭ")) type = IXRARIX.Entities.ExpertiseHelper.ExpertiseType.MEE;
                    else if (slMeKmp.StartsWith("ЭКМП")) type = IXRARIX.Entities.ExpertiseHelper.ExpertiseType.ECMP;
                    else if (slMeKmp.StartsWith("МЭК")) type = IXRARIX.Entities.ExpertiseHelper.ExpertiseType.MEK;

                    MEDICAL_REQUEST_EXPERT expert = null;
                    MEDICAL_REQUEST_ITEM offenseItem = offenseObject as MEDICAL_REQUEST_ITEM;
                    // A request item that already has MDEKMP facts needs an expert. The user picks
                    // from MEDICAL_REQUEST_EXPERT entries whose item facts point at this item, and
                    // cancelling ends the command with no form. Items without facts, and other
                    // object types, pass a null expert.
                    if (offenseItem != null)
                    {
                        offenseItem.SetDataSet(new DefinitionExpression(new Path(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts)));
                        offenseItem.FillDataSet();
                        if (offenseItem.MDEKMPFacts.Count > 0)
                        {
                            ConjunctionExpressionLeaf medExpFilter = new ConjunctionExpressionLeaf();
                            PropertyHolderDefinition holder = new PropertyHolderDefinition();
                            holder.BaseProperty = new Path(MEDICAL_REQUEST_EXPERT.sicMedicalRequestItemFacts);
                            holder.HolderEntityID = MEDICAL_REQUEST_ITEM_FACT.entityId;
                            holder.EntityFilter = new SimpleExpressionLeaf(new Path(MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.siaMedicalRequestItemID), new Constant(offenseItem.GetStringValue()));
                            medExpFilter.Add(holder);

                            OwnerListParameters par2 = new OwnerListParameters
                            {
                                ListEntityID = "IXRARIX.MEDICAL_REQUEST_EXPERT",
                                Required = true,
                                RequiredMessage = @"Укажите эксперта экспертной группы",
                                Filter = medExpFilter,
                                OwnerProperties = new DefinitionExpression()
                            };
                            par2.OwnerProperties.AddSelectItem(MEDICAL_REQUEST_EXPERT.sipF004Expert);
                            expert = ClientUtils.SelectFromList(par2) as MEDICAL_REQUEST_EXPERT;
                            if (expert == null)
                                return;
                        }
                    }
                    // The view model gets the entity description, all selected objects, the type,
                    // IsManyMEE and the chosen expert. It then restores its saved item state and
                    // is shown in the WPF offense form.
                    DenyReasonsViewModel viewModel = new DenyReasonsViewModel
                        (offenseObject.Description, process.GetSelectedObjects<Entity>(), type, IsManyMEE, null, expert, true, false);
                    viewModel.LoadItemsState(offenseObject.Description);
                    OpenFormProcess.Run(new DataForms.Medical_Expertise_Forms.WPF.SchetSluchOffenseWpfForm(viewModel), true);
                    break;

                case "SelectExpert":
                    MEDICAL_REQUEST_ITEM objectToSet = GetMedicalRequestItem(expObject);
                    // The F004 expert is cached on the head process, so a multi-item command asks
                    // once. A cancelled pick stores null and sets nothing, and the next item asks
                    // again.
                    IXRARIX.Entities.F004_EXPERT f004 = process.GetHeadProcess().GetParameterValue("F004_EXPERT") as IXRARIX.Entities.F004_EXPERT;
                    if (f004 == null)
                    {
                        OwnerListParameters f004Parameters = new OwnerListParameters
                        {
                            ListEntityID = "IXRARIX.F004_EXPERT"
                        };
                        f004 = (IXRARIX.Entities.F004_EXPERT)ClientUtils.SelectFromList(f004Parameters);
                        process.GetHeadProcess().SetParameterValue("F004_EXPERT", f004);
                    }

                    if (f004 != null)
                    {
                        objectToSet.Expert = f004;
                        objectToSet.Update();
                    }
                    process.SendOnServer = false;
                    break;

                case "SetExpertСonclusion":
                    process.SendOnServer = false;
                    MEDICAL_REQUEST_ITEM objectToSet1 = GetMedicalRequestItem(expObject);
                    // One string input named after the field is requested. A null result or a
                    // count mismatch means it was not completed, so a retry message appears and
                    // nothing is saved.
                    List<EntityProperty> plist = new List<EntityProperty> { new EntityProperty(DataType.STRING, "Заключение эксперта") };
                    Dictionary<string, ExpressionLeaf> prlist = EntityProperty.CollectOperationInputParameters(plist);
                    if (prlist == null || plist.Count != prlist.Count)
                    {
                        MessageBox.Show(@"Повторите попытку, заполнив поле.");
                        return;
                    }

                    string expertConlustion = (string)((Constant)prlist["Заключение эксперта"]).Value;
                    // An empty answer clears the conclusion instead of storing an empty string.
                    if (string.IsNullOrEmpty(expertConlustion))
                        objectToSet1.ExpertConclusion.SetIsNull(true);
                    else
                        objectToSet1.ExpertConclusion.SetValue(expertConlustion);
                    objectToSet1.Update();
                    break;

                case "COEF_EXPERT":
                    // The coefficient comes as an int parameter. -1 clears the field, and any
                    // other value is stored, so 0 is kept as a real value.
                    int coefVal = (int)process.GetParameterValue("ExpertiseCoef");
                    MEDICAL_REQUEST_ITEM mriExp = GetMedicalRequestItem(expObject);

                    if (coefVal == -1)
                        mriExp.ExpertiseCoef.SetIsNull(true);
                    else
                        mriExp.ExpertiseCoef.Value = coefVal;
                    mriExp.Update();

                    process.SendOnServer = false;
                    break;

                case "COEF_DOC":
                    // Same rule for DocCoef: -1 clears the field, any other value is stored.
                    int coefVal1 = (int)process.GetParameterValue("DocCoef");
                    MEDICAL_REQUEST_ITEM mriExpDoc = GetMedicalRequestItem(expObject);

                    if (coefVal1 == -1)
                        mriExpDoc.DocCoef.SetIsNull(true);
                    else
                        mriExpDoc.DocCoef.Value = coefVal1;
                    mriExpDoc.Update();

                    process.SendOnServer = false;
                    break;

                case "QualityAnswer":
                    process.SendOnServer = false;
                    MEDICAL_REQUEST_ITEM ri = GetMedicalRequestItem(expObject);
                    // The item's QualityQuestionGroup with all its questions and its name, plus
                    // the existing answers with their questions, are loaded in one fill.
                    ri.DefinitionExpression.AddSelectItem(new Path(new PropertyItem("QualityQuestionGroup"), QUALITY_QUESTION_GROUP.sicQualityQuestions, PropertyName.All));
                    ri.DefinitionExpression.AddSelectItem(new Path(new PropertyItem("QualityQuestionGroup"), QUALITY_QUESTION_GROUP.siaName));
                    ri.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST_ITEM.sicQaulityQuestionAnswers, QAULITY_QUESTION_ANSWER.sipQualityQuestion, PropertyName.All));
                    ri.FillDataSet();
                    object qqg = ri.GetProperty(new PropertyItem("QualityQuestionGroup"));
                    if (qqg != null)
                    {
                        List<QAULITY_QUESTION_ANSWER> qqas = new List<QAULITY_QUESTION_ANSWER>();
                        QUALITY_QUESTION_GROUP qqgt = (QUALITY_QUESTION_GROUP)qqg;
                        // Existing answers are shown as they are. With none, one new answer per
                        // group question is created in the item's answer collection with Result
                        // preset to true.
                        if (ri.QaulityQuestionAnswers.Count > 0)
                        {
                            foreach (QAULITY_QUESTION_ANSWER qqa in ri.QaulityQuestionAnswers)
                            {
                                qqas.Add(qqa);
                            }
                        }
                        else
                        {
                            foreach (QUALITY_QUESTION qq in qqgt.QualityQuestions)
                            {
                                QAULITY_QUESTION_ANSWER qqa = (QAULITY_QUESTION_ANSWER)ri.QaulityQuestionAnswers.CreateNewEntity();
                                qqa.QualityQuestion = qq;
                                qqa.Result.SetValue(true);
                                qqas.Add(qqa);
                            }
                        }

                        if (qqas.Count > 0)
                        {
                            // Answers are ordered by their question's Order before the dialog
                            // opens; a group with no questions opens no dialog.
                            qqas.Sort((qqa1, qqa2) => qqa1.QualityQuestion.Order.GetValue().CompareTo(qqa2.QualityQuestion.Order.GetValue()));
                            QualityAnswersForm qaf = new QualityAnswersForm(qqas, qqgt.Name.GetStringValue());
                            qaf.ShowDialog();
                        }
                    }
                    break;

                case "WriteDescription":
                    MEDICAL_REQUEST_ITEM medReqItem = GetMedicalRequestItem(expObject);
                    // Opens the item with the EDIT_DESCRIPTION context, which COMMAND_OPEN_FORM
                    // maps to the description form.
                    process.Add(OpenFormProcess.Create(medReqItem, true, "EDIT_DESCRIPTION"));
                    process.SendOnServer = false;
                    break;

                case "MDE_EKMP_FACT":
                    process.SendOnServer = false;
                    MEDICAL_REQUEST_ITEM medReqItem1 = GetMedicalRequestItem(expObject);
                    // A fresh data set loads NHISTORY and DS1 of the accomplished case's
                    // SchetSluchs, the MDEKMP facts with their expert and case, and the subitems
                    // with their main flag and case.
                    medReqItem1.SetDataSet(new DefinitionExpression());
                    medReqItem1.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaNHISTORY));
                    medReqItem1.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaDS1));
                    medReqItem1.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts, MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert));
                    medReqItem1.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts, MEDICAL_REQUEST_ITEM_FACT.sipSchetSluch));
                    medReqItem1.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.siaMainSubItem));
                    medReqItem1.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.sipSchetSluch));

                    medReqItem1.UseDataSetForAllData = false;
                    SCHET_SLUCH sluch = null;
                    MEDICAL_REQUEST_SUBITEM subItem = expObject as MEDICAL_REQUEST_SUBITEM;
                    // Started on a subitem, the subitem must not be marked non-main. MainSubItem
                    // set to false shows an error and stops, while null or true goes on with that
                    // subitem's case.
                    if (subItem != null)
                    {
                        subItem.SetDataSet(new DefinitionExpression());
                        subItem.DefinitionExpression.AddSelectItem(new Path(MEDICAL_REQUEST_SUBITEM.siaMainSubItem));
                        subItem.FillDataSet();
                        if (!subItem.MainSubItem.IsNull() && !subItem.MainSubItem.GetValue()) { MessageBox.Show("Факт ЭКМП проставлен на другой случай лечения, добавляйте нарушение на случай по которому был проставлен факт.", "Ошибка"); return; }
                        sluch = subItem.SchetSluch;
                    }
                    else
                    {
                        // Otherwise the case comes from the first subitem marked main. Failing
                        // that, a lone SchetSluch is used directly, and with several the user must
                        // pick one, filtered to this accomplished case. With no cases at all,
                        // sluch stays null.
                        sluch =
                            medReqItem1.MedicalReqestSubitems.Cast<MEDICAL_REQUEST_SUBITEM>().
                                Where(si => !si.MainSubItem.IsNull() && si.MainSubItem.GetValue()).
                                Select(si => si.SchetSluch).FirstOrDefault();
                        if (sluch == null && medReqItem1.SchetSluchAccomplished.SchetSluchs.Count > 0)
                        {
                            if (medReqItem1.SchetSluchAccomplished.SchetSluchs.Count == 1)
                                sluch = medReqItem1.SchetSluchAccomplished.SchetSluchs[0] as SCHET_SLUCH;
                            else
                            {
                                ConjunctionExpressionLeaf def = new ConjunctionExpressionLeaf();
                                def.Add(new SimpleExpressionLeaf(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID), new Constant(medReqItem1.SchetSluchAccomplished.SchetSluchAccomplishedID.GetGuidValue())));

                                OwnerListParameters lp = new OwnerListParameters()
                                {
                                    ListEntityID = "IXRARIX.SCHET_SLUCH",
                                    Required = true,
                                    RequiredMessage = @"Укажите случай по которому проставляется факт",
                                    Filter = def
                                };
                                sluch = ClientUtils.SelectFromList(lp) as SCHET_SLUCH;
                            }
                        }
                    }
                    // Without a case the command ends with no message.
                    if (sluch == null)
                        return;
                    MedicalRequestItemEKMPFactsForm factForm = new MedicalRequestItemEKMPFactsForm(sluch);
                    factForm.Data = medReqItem1;
                    // The form returns the edited item, or null when closed without one. On a
                    // result, the request's relation data set is refreshed with the item and the
                    // request is saved.
                    medReqItem1 = OpenFormProcess.Run(factForm, true, data: this) as MEDICAL_REQUEST_ITEM;
                    if (medReqItem1 != null)
                    {
                        medReqItem1.MedicalRequest.UpdateRelationDataSet(medReqItem1, DataSetUpdateBehavior.AutoLoadData, null);
                        medReqItem1.MedicalRequest.Update();
                    }
                    break;
                case "COMMAND_OPEN_FORM":
                    // Context is an optional process parameter that picks between forms for the
                    // same entity type.
                    string context = process.GetParameter("Context") as string;
                    IForm form2 = null;
                    // Forms are chosen by entity description name. Unlisted types leave form2
                    // null, so nothing opens.
                    switch (expObject.Description.Name)
                    {
                        case MEDICAL_EXPERTISE.entityId:
                            MEDICAL_EXPERTISE me = (MEDICAL_EXPERTISE)expObject;
                            // A new expertise opened with a context gets the first active folder,
                            // from an owner-only query, whose Context matches, and copies that
                            // folder's IsReexpertise. With no match the expertise keeps its folder
                            // unchanged.
                            if (me.IsNew && context != null)
                            {
                                EntityCollection expCollection = new EntityCollection("IXRARIX.MEDICAL_EXPERTISE_FOLDER");
                                expCollection.owner_only = true;
                                expCollection.SetOutputProperties(new DefinitionExpression(PropertyName.All));
                                expCollection.EntityFilter = new SimpleExpressionLeaf(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new Constant(true));
                                foreach (MEDICAL_EXPERTISE_FOLDER fld in expCollection.GetDataSet())
                                {
                                    if (fld.Context.GetStringValue() == context)
                                    {
                                        me.MedicalExpertiseFolder = fld;
                                        me.IsReexpertise.SetValue(fld.IsReexpertise.GetValue());
                                        break;
                                    }
                                }
                            }
                            form2 = new MedicalExpertiseForm();
                            break;

                        case MEDICAL_EXPERTISE_SCHET.entityId:
                            form2 = new MedicalExpertiseSchetForm();
                            break;

                        case MEDICAL_REQUEST.entityId:
                            form2 = new MedicalRequestForm();
                            break;

                        case SCHET.entityId:
                            form2 = new SchetForm();
                            break;

                        case MEDICAL_REQUEST_ITEM.entityId:
                            // COST_CORRECT and EDIT_DESCRIPTION open forms on the item itself.
                            // Otherwise a copy of its accomplished case is opened directly, and
                            // form2 stays null.
                            if (context == "COST_CORRECT")
                                form2 = new SchetSluchCostCorrectForm();
                            else if (context == "EDIT_DESCRIPTION")
                                form2 = new SchetSluchDescriptionForm();
                            else
                            {
                                MEDICAL_REQUEST_ITEM expObject1 = (MEDICAL_REQUEST_ITEM)process.Object;
                                expObject1.SetDataSet(new DefinitionExpression(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished));
                                expObject1.UseDataSetForAllData = false;
                                OpenFormProcess.Run(expObject1.SchetSluchAccomplished.SafeCopy<SCHET_SLUCH_ACCOMPLISHED>(), true, data: this);
                            }
                            break;

                        case MEDICAL_REQUEST_ITEM_FACT.entityId:
                            form2 = new MRIFactCommentForm();
                            break;

                        case MEDICAL_REQUEST_SUBITEM.entityId:
                            // A subitem never opens a form of its own. Both contexts open a copy
                            // of its request item with that context, and anything else opens a
                            // copy of its SchetSluch.
                            MEDICAL_REQUEST_SUBITEM expObject2 = (MEDICAL_REQUEST_SUBITEM)process.Object;
                            expObject2.SetDataSet(new DefinitionExpression(new Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch)));
                            expObject2.DefinitionExpression.AddSelectItem(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem);
                            expObject2.UseDataSetForAllData = false;
                            if (context == "COST_CORRECT")
                                OpenFormProcess.Run(expObject2.MedicalRequestItem.SafeCopy<MEDICAL_REQUEST_ITEM>(),
                                    true, context, this);
                            else if (context == "EDIT_DESCRIPTION")
                                OpenFormProcess.Run(expObject2.MedicalRequestItem.SafeCopy<MEDICAL_REQUEST_ITEM>(),
                                    true, context, this);
                            else
                                OpenFormProcess.Run(expObject2.SchetSluch.SafeCopy<SCHET_SLUCH>(), true, data: this);
                            break;

                        case OMS_SCHET_ZAP.entityId:
                            form2 = new SchetZapForm();
                            break;

                        case OMS_SCHET_SLUCH.entityId:
                            form2 = new OmsSchetSluchForm();
                            break;

                        case SCHET_SLUCH_ACCOMPLISHED.entityId:
                            form2 = new SchetSluchAccomplishedForm();
                            break;

                        // SCHET_SLUCH uses the same form as OMS_SCHET_SLUCH.
                        case SCHET_SLUCH.entityId:
                            form2 = new OmsSchetSluchForm();
                            break;

                        case SCHET_USL.entityId:
                            form2 = new SchetUslForm();
                            break;

                        case MTR_SCHET_ZAP.entityId:
                            form2 = new SchetZapForm();
                            break;

                        case MTR_SCHET_SLUCH.entityId:
                            form2 = new MtrSchetSluchForm();
                            break;

                        case MEDICAL_ACT.entityId:
                            form2 = new MedicalActForm();
                            break;

                        case MAIN_MEDICAL_ACT.entityId:
                            form2 = new MainMedicalActForm();
                            break;

                        case MEDICAL_DESCRIPTION.entityId:
                            form2 = new MedicalDescriptionForm();
                            break;

                        case MEDICAL_ERROR_DESCRIPTION.entityId:
                            form2 = new MedicalErrorDescriptionAdditionalForm();
                            break;

                        case MEDICAL_ERROR.entityId:
                            form2 = new MedicalErrorDescriptionForm();
                            break;

                        case EXPERTISE_TYPE_PODVID.entityId:
                            form2 = new AutoDataForm();
                            break;

                        default:
                            break;
                    }

                    if (form2 != null)
                    {
                        // The chosen form gets the entity as data and this module as schema
                        // component. It is opened through a nested COMMAND_OPEN_FORM process that
                        // carries the form object.
                        form2.Data = expObject;
                        form2.SchemaComponent = this;
                        process.Add(new Process("COMMAND_OPEN_FORM", form2));
                    }
                    process.SendOnServer = false;
                    break;

                //Повторная экспертиза
                case "ReExpMismatch": //Повторная экспертиза с расхождениями
                    // Both re-expertise commands run PrepareReExp on the selected objects first;
                    // only this mismatch path uses the expertise type it returns.
                    IEnumerable<Entity> mris = process.GetSelectedObjects<Entity>();
                    IXRARIX.Entities.ExpertiseHelper.ExpertiseType reExpType = PrepareReExp(mris, process);
                    DenyReasonsViewModel reExpMismatchModel = new DenyReasonsViewModel(Entity.GetDescription(MEDICAL_REQUEST_ITEM.entityId), process.GetSelectedObjects<Entity>(), reExpType, IsManyMEE, null, null, false, false);
                    reExpMismatchModel.LoadItemsState(Entity.GetDescription(MEDICAL_REQUEST_ITEM.entityId));
                    DataForms.Medical_Expertise_Forms.WPF.SchetSluchOffenseWpfForm form4 = new DataForms.Medical_Expertise_Forms.WPF.SchetSluchOffenseWpfForm(reExpMismatchModel);
                    // The offense form runs first. If its Data comes back as 2, nothing is saved;
                    // otherwise SaveReExpResult records code 3 for the selection.
                    OpenFormProcess.Run(form4, true);
                    if ((int)form4.Data == 2) return;
                    SaveReExpResult(mris, 3);
                    break;
                case "ReExpMatch": //Повторная экспертиза без расхождений
                    IEnumerable<Entity> mris1 = process.GetSelectedObjects<Entity>();
                    PrepareReExp(mris1, process);
                    // Without mismatches no form is shown, and SaveReExpResult records code 1 for
                    // the selection.
                    SaveReExpResult(mris1, 1);
                    break;
            }
        }
    }
}
