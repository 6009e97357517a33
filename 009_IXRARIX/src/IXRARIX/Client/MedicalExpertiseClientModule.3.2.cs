/*
 * Runs the client side of named commands on medical expertise entities: Execute reads the target
 * entity from process.Object and switches on process.Name, with one branch per command. A typical
 * branch first registers the attribute paths it needs (GetChildProperyy, ExecuteStructure) and
 * binds them (InflateDataBinding, AcceptChanges), because later reads depend on that data being
 * loaded. It then changes values, shows dialogs or reports, writes files, or queues child
 * processes with process.Add. State shared across calls lives in the static last-folder field and
 * in parameters kept on the head process, so a command run over several selected rows asks some
 * questions once. The two re-expertise commands compare expert errors with SMO sanctions and
 * record the outcome as a ReExpCompareResult code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Configuration;
using RaldaVia.Client;
using IXRARIX.Entities;
using RaldaVia.Entities;
using RaldaVia.Common;
using GEst.Common;
using System.Windows.Forms;
using RaldaVia.Common.Collections;
using System.IO;
using System.Linq;
using GEst.UI;
using IXRARIX.Entities.ViewModels;
using GEst.Expression;
using IXRARIX.Processes;
using WELTELIN.Client;
using GEst.UI.Common;
using IXRARIX.Client.DataForms.Medical_Expertise_Forms.WPF;
using RaldaVia.Reporting;
using GEst.Common.Collections;
using IXRARIX.Client.DataForms.Medical_Expertise_Forms.WPF.SchetSluchOffense.HospitalNoConfirmNeedFAP;
using GEst.Expression.Methods;
using Path = System.IO.Path;
using AttributePath = GEst.Expression.Path;

namespace IXRARIX.Client
{
    /// <summary>   Medical expertise client module.</summary>
    internal partial class MedicalExpertiseClientModule : ClientModuleBase, IMedicalExpertiseModule
    {
        /// <summary>
        /// Holds the folder last chosen in the expert-report folder dialog. Because it is static,
        /// every instance of the module shares it for the life of the process. While it is null,
        /// the dialog falls back to the printExpertReportPath application setting.
        /// </summary>
        private static string lastPrintExpertReportPath;

        /// <summary>   Executes the process described by process.</summary>
        ///
        /// <param name="process">  The process.</param>
        /// <param name="processOutput"></param>
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            // The target is cast with as, so it is null when Object is not an Entity. Branches
            // that cast it directly then throw. DoArchive and UndoArchive send a null target to
            // their type-error exception.
            var item = process.Object as Entity;

            // Each case is one user command. Most cases set SendOnServer to false before they
            // leave. The three error-deletion cases leave that flag untouched and replace
            // process.Object with a list of keys instead.
            switch (process.Name)
            {
                // Archiving sets the archive flag to true and queues the process built by
                // Out.CreateProcess for the changed entity.
                case "DoArchive":
                    if (item is MEDICAL_EXPERTISE || item is MEDICAL_REQUEST || item is MEDICAL_ACT)
                    {
                        // One attribute path, built from MEDICAL_EXPERTISE_ITEM.siaIsArchive, is
                        // written on all three entity types. WriteValue resolves that path against
                        // whichever entity is given.
                        item.WriteValue(new AttributePath(MEDICAL_EXPERTISE_ITEM.siaIsArchive), true);
                        process.SendOnServer = false;
                        process.Add(Out.CreateProcess(item));
                    }
                    else if (item is MAIN_MEDICAL_ACT)
                    {
                        var mainMedicalAct = item as MAIN_MEDICAL_ACT;
                        // The child act collection is requested and bound before the loop, so
                        // MedicalActs already holds every child when each child's archive flag is
                        // set.
                        mainMedicalAct.GetChildProperyy(MAIN_MEDICAL_ACT.sicMedicalActs);
                        mainMedicalAct.InflateDataBinding();
                        foreach (var itemMedicalAct in mainMedicalAct.MedicalActs)
                        {
                            ((MEDICAL_ACT)itemMedicalAct).IsArchive.SetValueCore(true);
                        }
                        // The main act is flagged after its children, and only the main act is
                        // passed to Out.CreateProcess. No separate process is queued for any child
                        // act.
                        mainMedicalAct.IsArchive.SetValueCore(true);
                        process.Add(Out.CreateProcess(mainMedicalAct));
                        process.SendOnServer = false;
                    }
                    else
                    {
                        // Any target that is not one of the four act or expertise types stops the
                        // command with an exception.
                        throw new Exception("Не верный тип объекта!");
                    }

                    break;
                // Reverses DoArchive by writing false to the same archive flag.
                case "UndoArchive":
                    if (item is MEDICAL_EXPERTISE || item is MEDICAL_REQUEST || item is MEDICAL_ACT)
                    {
                        item.WriteValue(new AttributePath(MEDICAL_EXPERTISE_ITEM.siaIsArchive), false);
                        process.SendOnServer = false;
                        process.Add(Out.CreateProcess(item));
                    }
                    else if (item is MAIN_MEDICAL_ACT)
                    {
                        // For a main act, the children are loaded and cleared first and the main
                        // act after them. Unlike DoArchive, this branch commits with AcceptChanges
                        // and queues no Out process. The single-entity branch above still queues
                        // one.
                        var mainMedicalAct = item as MAIN_MEDICAL_ACT;
                        mainMedicalAct.GetChildProperyy(MAIN_MEDICAL_ACT.sicMedicalActs);
                        mainMedicalAct.InflateDataBinding();
                        foreach (var itemMedicalAct in mainMedicalAct.MedicalActs)
                        {
                            ((MEDICAL_ACT)itemMedicalAct).IsArchive.SetValueCore(false);
                        }
                        mainMedicalAct.IsArchive.SetValueCore(false);
                        mainMedicalAct.AcceptChanges();
                        process.SendOnServer = false;
                    }
                    else
                    {
                        throw new Exception("Не верный тип объекта!");
                    }
                    break;
                // Exports acts. With the company setting IsIntegrationBus off, the XML produced by
                // GetMedicalActXmlProcess is written as zip files into a chosen folder. With it
                // on, the process is only run and its result is not used here. In both modes the
                // act then receives the current worker and is handed to SendEntityProcess.
                case "unloadAct":
                    if (item is MEDICAL_ACT || item is MAIN_MEDICAL_ACT)
                    {
                        // The company settings are looked up by the primary key of the company of
                        // the current branch.
                        if (!CompanySettingsHolder.CurrentHolder[LocalConfiguration.CurrentBrunch.Company.PrimaryKey].IsIntegrationBus)
                        {
                            // The folder is read from the process parameter unloadActPath. An
                            // empty string is treated as a cancel: the case returns with no file
                            // written and nothing sent.
                            string outputPath = Utils.GetPathParamFromProcess(process, "unloadActPath", out _);

                            if (outputPath == String.Empty)
                            {
                                process.SendOnServer = false;
                                return;
                            }

                            MEDICAL_ACT medicalAct = item as MEDICAL_ACT;
                            if (medicalAct != null)
                            {
                                // Each act gets its own GetMedicalActXmlProcess. Run returns a
                                // result map keyed by process, and the entry for this process is
                                // the generated content.
                                Process processGetMedicalActXmlProcess = new Process("GetMedicalActXmlProcess", medicalAct);
                                var result = processGetMedicalActXmlProcess.Run()[processGetMedicalActXmlProcess];
                                // A file is written only when the result is a byte array. Any
                                // other result skips the file but still reaches the send step
                                // below.
                                if (result is Byte[])
                                {

                                    // The invoice date and number, and the OMS_SCHET payer and
                                    // code references, are loaded only after the content exists.
                                    // They are used solely to build the file name.
                                    ExecuteStructure executeStructure = new ExecuteStructure();
                                    executeStructure.AddExecute(new AttributePath(MEDICAL_ACT.sipSchet, SCHET.siaDSCHET));
                                    executeStructure.AddExecute(new AttributePath(MEDICAL_ACT.sipSchet, SCHET.siaNSCHET));
                                    executeStructure.AddExecute(new  AttributePath(MEDICAL_ACT.sipSchet, new RelatedEntity("IXRARIX.OMS_SCHET"), OMS_SCHET.sipCODE_MO));
                                    executeStructure.AddExecute(new AttributePath(MEDICAL_ACT.sipSchet, new RelatedEntity("IXRARIX.OMS_SCHET"), OMS_SCHET.sipPLAT));
                                    medicalAct.InflateDataBinding(executeStructure);
                                    medicalAct.AcceptChanges();

                                    char[] invalidFileNameChars = Path.GetInvalidFileNameChars();

                                    // A null invoice number becomes an empty string. The loop then
                                    // replaces every character that Path.GetInvalidFileNameChars
                                    // reports with '_'.
                                    var fileName = medicalAct.Schet.NSCHET.Value ?? string.Empty;
                                    foreach (char c in invalidFileNameChars)
                                    {
                                        fileName = fileName.Replace(c, '_');
                                    }
                                    // The name pattern is RS{payer key}M{code key}_{invoice date
                                    // as yyMMdd}{number}.zip. For example, payer key 7, code key
                                    // 12 and number 12/3 give RS7M12_, then six date digits, then
                                    // 12_3.zip. The casts require the invoice to be an OMS_SCHET.
                                    // File.WriteAllBytes replaces any existing file with the same
                                    // name.
                                    File.WriteAllBytes(Path.Combine(outputPath, string.Format("RS{0}M{1}_{2:yyMMdd}{3}.zip",
                                        ((OMS_SCHET)medicalAct.Schet).PLAT.PrimaryKey,
                                        ((OMS_SCHET)medicalAct.Schet).CODE_MO.PrimaryKey,
                                        medicalAct.Schet.DSCHET.Value,
                                        fileName
                                        )), result as Byte[]);
                                }
                                // The worker is set whether or not a file was written, so a
                                // non-byte result still leads to the send step.
                                medicalAct.Worker = LocalConfiguration.CurrentWorker;
                                process.Add((ProcessNames.SendEntityProcess as MedicalExpertiseOutProcess).Create(medicalAct));
                            }
                            else
                            {
                                // A main act loads the same four invoice attributes for all of its
                                // child acts through one ExecuteStructure, before the loop instead
                                // of once per child.
                                MAIN_MEDICAL_ACT mainMedicalAct = (MAIN_MEDICAL_ACT)item;
                                ExecuteStructure executeStructure = new ExecuteStructure();
                                executeStructure.AddExecute(new AttributePath(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, SCHET.siaDSCHET));
                                executeStructure.AddExecute(new AttributePath(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, SCHET.siaNSCHET));
                                executeStructure.AddExecute(new AttributePath(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, new RelatedEntity("IXRARIX.OMS_SCHET"), OMS_SCHET.sipCODE_MO));
                                executeStructure.AddExecute(new AttributePath(MAIN_MEDICAL_ACT.sicMedicalActs, MEDICAL_ACT.sipSchet, new RelatedEntity("IXRARIX.OMS_SCHET"), OMS_SCHET.sipPLAT));
                                mainMedicalAct.InflateDataBinding(executeStructure);
                                mainMedicalAct.AcceptChanges();

                                // Each child act gets its own GetMedicalActXmlProcess run, and
                                // children without a byte-array result are skipped. Two children
                                // with the same payer, code, date and number produce the same file
                                // name, so the later write replaces the earlier one.
                                foreach (MEDICAL_ACT childMedicalAct in mainMedicalAct.MedicalActs)
                                {
                                    Process processGetMedicalActXmlProcess = new Process("GetMedicalActXmlProcess", childMedicalAct);
                                    var result = processGetMedicalActXmlProcess.Run()[processGetMedicalActXmlProcess];
                                    if (result is Byte[])
                                    {
                                        // For a main act, each child act is written to its own
                                        // file using the same pattern. As in the single-act path,
                                        // invalid file-name characters in the number become '_'.
                                        File.WriteAllBytes(Path.Combine(outputPath, string.Format("RS{0}M{1}_{2:yyMMdd}{3}.zip",
                                            ((OMS_SCHET)childMedicalAct.Schet).PLAT.PrimaryKey,
                                            ((OMS_SCHET)childMedicalAct.Schet).CODE_MO.PrimaryKey,
                                            childMedicalAct.Schet.DSCHET.Value,
                                            string.Join("_", (childMedicalAct.Schet.NSCHET.Value ?? string.Empty).Split(Path.GetInvalidFileNameChars()))
                                            )), result as Byte[]);
                                    }
                                }
                                // Only the main act receives the worker and is queued for sending.
                                // Its children are not queued separately.
                                mainMedicalAct.Worker = LocalConfiguration.CurrentWorker;
                                process.Add((ProcessNames.SendEntityProcess as MedicalExpertiseOutProcess).Create(mainMedicalAct));
                            }
                        }
                        else
                        {
                            // With the integration bus on, no folder is asked for and the XML
                            // process results are discarded. Only the runs and the send step
                            // remain.
                            if (item is MEDICAL_ACT)
                            {
                                MEDICAL_ACT medicalAct = (MEDICAL_ACT)item;
                                Process processGetMedicalActXmlProcess = new Process("GetMedicalActXmlProcess", medicalAct);
                                processGetMedicalActXmlProcess.Run();

                                medicalAct.Worker = LocalConfiguration.CurrentWorker;
                                process.Add((ProcessNames.SendEntityProcess as MedicalExpertiseOutProcess).Create(medicalAct));
                            }
                            else
                            {
                                MAIN_MEDICAL_ACT mainMedicalAct = (MAIN_MEDICAL_ACT)item;
                                ExecuteStructure executeStructure = new ExecuteStructure();
                                // Only the child collection is loaded here, because no file name
                                // has to be built.
                                executeStructure.AddExecute(new AttributePath(MAIN_MEDICAL_ACT.sicMedicalActs));
                                mainMedicalAct.InflateDataBinding(executeStructure);
                                mainMedicalAct.AcceptChanges();
                                foreach (MEDICAL_ACT childMedicalAct in mainMedicalAct.MedicalActs)
                                {
                                    Process processGetMedicalActXmlProcess = new Process("GetMedicalActXmlProcess", childMedicalAct);
                                    processGetMedicalActXmlProcess.Run();
                                }

                                mainMedicalAct.Worker = LocalConfiguration.CurrentWorker;
                                process.Add((ProcessNames.SendEntityProcess as MedicalExpertiseOutProcess).Create(mainMedicalAct));
                            }
                        }
                    }
                    // Every unloadAct path reaches this line except the early cancel return, which
                    // sets the flag itself. Targets that are not acts do nothing else.
                    process.SendOnServer = false;
                    break;
                // Exports a whole invoice. GetMedicalActXmlProcess runs on the OMS_SCHET itself,
                // and one zip file is written. Targets that are not OMS_SCHET do nothing except
                // set SendOnServer to false.
                case "unloadSchetAct":
                    OMS_SCHET schetAct = item as OMS_SCHET;
                    if (schetAct != null)
                    {
                        if (!CompanySettingsHolder.CurrentHolder[LocalConfiguration.CurrentBrunch.Company.PrimaryKey].IsIntegrationBus)
                        {
                            // The folder is read under its own parameter name, unloadSchetActPath.
                            // As in unloadAct, an empty result ends the command with nothing
                            // written.
                            string outputPath = Utils.GetPathParamFromProcess(process, "unloadSchetActPath", out _);

                            if (outputPath == String.Empty)
                            {
                                process.SendOnServer = false;
                                return;
                            }

                            Process processGetMedicalActXmlProcess = new Process("GetMedicalActXmlProcess", schetAct);
                            if (!CompanySettingsHolder.CurrentHolder[LocalConfiguration.CurrentBrunch.Company.PrimaryKey].IsIntegrationBus)
                            {
                                var result = processGetMedicalActXmlProcess.Run()[processGetMedicalActXmlProcess];
                                if (result is Byte[])
                                {
                                    // These attribute paths start at the invoice itself, unlike
                                    // unloadAct, which reaches the invoice through
                                    // MEDICAL_ACT.sipSchet.
                                    ExecuteStructure executeStructure = new ExecuteStructure();
                                    executeStructure.AddExecute(new AttributePath(SCHET.siaDSCHET));
                                    executeStructure.AddExecute(new AttributePath(SCHET.siaNSCHET));
                                    executeStructure.AddExecute(new AttributePath(new RelatedEntity("IXRARIX.OMS_SCHET"), OMS_SCHET.sipCODE_MO));
                                    executeStructure.AddExecute(new AttributePath(new RelatedEntity("IXRARIX.OMS_SCHET"), OMS_SCHET.sipPLAT));

                                    schetAct.InflateDataBinding(executeStructure);
                                    schetAct.AcceptChanges();

                                    // Same RS…M…_yyMMdd….zip pattern. Here the number is split on
                                    // invalid characters and rejoined with '_', which matches the
                                    // Replace loop used for single acts. For example, A:B becomes
                                    // A_B and A//B becomes A__B.
                                    File.WriteAllBytes(Path.Combine(outputPath, string.Format("RS{0}M{1}_{2:yyMMdd}{3}.zip",
                                        ((OMS_SCHET)schetAct).PLAT.PrimaryKey,
                                        ((OMS_SCHET)schetAct).CODE_MO.PrimaryKey,
                                        schetAct.DSCHET.Value,
                                        string.Join("_", (schetAct.NSCHET.Value ?? string.Empty).Split(Path.GetInvalidFileNameChars()))
                                        )), result as Byte[]);
                                }
                            }
                            else
                            {
                                processGetMedicalActXmlProcess.Run();
                            }
                        }
                        else
                        {
                            // With the integration bus on, the XML process for the invoice is only
                            // run.
                            new Process("GetMedicalActXmlProcess", schetAct).Run();
                        }
                    }
                    process.SendOnServer = false;
                    break;
                case "openAct":
                    if (item is MEDICAL_ACT || item is MAIN_MEDICAL_ACT)
                    {
                        // Queues an OpenOrCloseMedicalActProcess named OpenMedicalActProcess, with
                        // DateTime.MinValue as its date and LightOpenMedicalAct passed along.
                        // Targets that are neither acts nor main acts queue nothing.
                        process.Add(OpenOrCloseMedicalActProcess.Create(item, "OpenMedicalActProcess", DateTime.MinValue, LightOpenMedicalAct));
                    }
                    process.SendOnServer = false;
                    break;
                case "closeAct":
                    // All closing logic is delegated to CloseAct. This case only sets SendOnServer
                    // to false afterwards.
                    CloseAct(process, item);
                    process.SendOnServer = false;
                    break;
                case "SetDateOfPay":
                    // The date is cached on the head process under SetDateOfPay. When the command
                    // runs over several selected acts, the dialog is shown once and the same date
                    // is applied to each act.
                    DateTime? dateOfPay = process.GetHeadProcess().GetParameterValue("SetDateOfPay") as DateTime?;
                    if (!dateOfPay.HasValue)
                    {
                        var changeCloseDateForm = new ChangeCloseDateForm();
                        if (changeCloseDateForm.ShowDialog() == DialogResult.OK)
                        {
                            dateOfPay = changeCloseDateForm.Date;
                        }
                        else
                        {
                            // A cancelled dialog stores null. Because a null parameter reads back
                            // as having no value, the next act in the same run shows the dialog
                            // again.
                            dateOfPay = null;
                        }
                        process.GetHeadProcess().SetParameterValue("SetDateOfPay", dateOfPay);
                    }
                    if (dateOfPay.HasValue)
                    {
                        // A single act gets the date and is committed at once. Targets of any
                        // other type are left unchanged.
                        if (item is MEDICAL_ACT)
                        {
                            MEDICAL_ACT medicalAct = item as MEDICAL_ACT;
                            medicalAct.DateOfPay.SetValueCore(dateOfPay.Value);
                            medicalAct.AcceptChanges();
                        }
                        else if (item is MAIN_MEDICAL_ACT)
                        {
                            MAIN_MEDICAL_ACT medicalAct = item as MAIN_MEDICAL_ACT;
                            // For a main act, the children are loaded first. Each child and the
                            // main act then receive the same date, followed by one AcceptChanges
                            // on the main act.
                            medicalAct.GetChildProperyy(MAIN_MEDICAL_ACT.sicMedicalActs);
                            medicalAct.InflateDataBinding();
                            foreach (var cMedicalAct in medicalAct.MedicalActs)
                            {
                                ((MEDICAL_ACT)cMedicalAct).DateOfPay.SetValueCore(dateOfPay.Value);
                            }
                            medicalAct.DateOfPay.SetValueCore(dateOfPay.Value);
                            medicalAct.AcceptChanges();
                        }
                    }
                    process.SendOnServer = false;
                    break;
                case "printRequest":
                    // The direct cast throws when the target is not a MEDICAL_REQUEST.
                    MEDICAL_REQUEST medicalRequest = (MEDICAL_REQUEST)item;
                    ExecuteStructure executeForRequest = new ExecuteStructure();
                    // The report name needs the folder's ReportPrefix, reached through request,
                    // expertise and folder. The path is bound before the name is built.
                    executeForRequest.AddExecute(new AttributePath(
                        MEDICAL_REQUEST.sipMedicalExpertise,
                        MEDICAL_EXPERTISE.sipMedicalExpertiseFolder,
                        MEDICAL_EXPERTISE_FOLDER.siaReportPrefix));
                    medicalRequest.InflateDataBinding(executeForRequest);
                    medicalRequest.AcceptChanges(false);
                    // The report name is the prefix followed by Request, so a prefix X selects the
                    // report XRequest. The request ID goes in as the last argument.
                    Utils.Show(medicalRequest, String.Format("{0}Request", medicalRequest.MedicalExpertise.MedicalExpertiseFolder.ReportPrefix.Value), true, false, medicalRequest.MedicalRequestID.Value);
                    process.SendOnServer = false;
                    break;
                case "printRequestReestr":
                    MEDICAL_REQUEST request = (MEDICAL_REQUEST)item;
                    var executeRequestReestr = new ExecuteStructure();
                    executeRequestReestr.AddExecute(new AttributePath(
                        MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaCode));
                    // The request's invoice collection is loaded along with the folder code,
                    // before the register report is shown.
                    executeRequestReestr.AddExecute(MEDICAL_REQUEST.sicMedicalRequestSchets);
                    request.InflateDataBinding(executeRequestReestr);
                    request.AcceptChanges(false);
                    // Folder code 1 selects the Hospitalreestr report. Any other code value
                    // selects Ambulatoryreestr.
                    if (request.MedicalExpertise.MedicalExpertiseFolder.Code.Value == 1)
                    {
                        Utils.Show(request, "Hospitalreestr", true, false, request.MedicalRequestID.Value);
                    }
                    else
                    {
                        Utils.Show(request, "Ambulatoryreestr", true, false, request.MedicalRequestID.Value);
                    }
                    process.SendOnServer = false;
                    break;
                case "printAct":
                    MEDICAL_ACT act = (MEDICAL_ACT)item;
                    var executeStructureAct = new ExecuteStructure();
                    // The folder code is loaded here, but the report choice below reads only
                    // MedicalActType.
                    executeStructureAct.AddExecute(new AttributePath(
                        MEDICAL_ACT.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaCode));
                    executeStructureAct.AddExecute(MEDICAL_ACT.sichMedicalActType);
                    act.InflateDataBinding(executeStructureAct);
                    act.AcceptChanges(false);
                    // Act type 1 selects MEE_ACT_MED. Any other value selects EKMP_ACT_MED.
                    if (act.MedicalActType.Value == 1)
                    {
                        Utils.Show(act, "MEE_ACT_MED", true, false, act.MedicalActID.Value);
                    }
                    else
                    {
                        Utils.Show(act, "EKMP_ACT_MED", true, false, act.MedicalActID.Value);
                    }
                    process.SendOnServer = false;
                    break;
                case "printMainAct":
                    MAIN_MEDICAL_ACT mMainMedicalAct = (MAIN_MEDICAL_ACT)item;
                    ExecuteStructure executeStructureMainAct = new ExecuteStructure();
                    // Only the main act type is loaded, since it alone decides the report.
                    executeStructureMainAct.AddExecute(MAIN_MEDICAL_ACT.sichMainActType);
                    mMainMedicalAct.InflateDataBinding(executeStructureMainAct);
                    mMainMedicalAct.AcceptChanges(false);
                    // Main act type 1 selects MEE_MAIN_ACT_MED. Any other value selects
                    // EKMP_MAIN_ACT_MED.
                    if (mMainMedicalAct.MainActType.Value == 1)
                    {
                        Utils.Show(mMainMedicalAct, "MEE_MAIN_ACT_MED", true, false, mMainMedicalAct.MainMedicalActID.Value);
                    }
                    else
                    {
                        Utils.Show(mMainMedicalAct, "EKMP_MAIN_ACT_MED", true, false, mMainMedicalAct.MainMedicalActID.Value);
                    }
                    process.SendOnServer = false;
                    break;
                case "printExpertReport":
                case "printMedicalPersonReport":
                    // Two commands share this code. printExpertReport covers request items marked
                    // IsEKMP, and printMedicalPersonReport covers items marked IsMEE. Reports are
                    // either shown on screen or written one file per report into a folder.
                    MEDICAL_REQUEST mMedReq = (MEDICAL_REQUEST)item;

                    // A savePath parameter on the head process skips the question. Null means ask.
                    // NO means show on screen. An empty string means the folder dialog was
                    // cancelled and nothing is produced. Any other text is the target folder.
                    var savePath = process.GetHeadProcess().GetParameterValue("savePath") as String;

                    if (savePath == null)
                    {
                        if (MessageBox.Show("Сохранить в папку?", "Формирование экспертных заключений",
                                MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            var folderDialog = new FolderBrowserDialog();
                            // The folder chosen last in this session wins over the configured
                            // printExpertReportPath. The null-conditional operator gives null when
                            // AppSettings is null.
                            var pathT = lastPrintExpertReportPath ?? System.Configuration.ConfigurationManager.AppSettings?["printExpertReportPath"];
                            if (pathT != null && !String.IsNullOrEmpty(pathT))
                            {
                                folderDialog.SelectedPath = pathT;
                            }

                            // Only a confirmed dialog updates the remembered folder.
                            if (folderDialog.ShowDialog() == DialogResult.OK)
                            {
                                // The chosen folder is kept in memory only, so it is suggested
                                // again for the rest of the session.
                                lastPrintExpertReportPath = folderDialog.SelectedPath;
                                savePath = folderDialog.SelectedPath;
                            }
                            else
                            {
                                // Cancelling the folder dialog leaves an empty path. The length
                                // check below then produces nothing at all.
                                savePath = string.Empty;
                            }
                        }
                        else
                        {
                            // Answering No maps to the marker NO, which selects on-screen display.
                            savePath = "NO";
                        }
                    }

                    if (savePath == "NO")
                    {
                        // Screen mode loads the request items and copies them in collection order
                        // into an array sized to their count, since Utils.Show is called with an
                        // array.
                        mMedReq.GetChildProperyy(MEDICAL_REQUEST.sicMedicalRequestItems);
                        mMedReq.AcceptChanges();

                        MEDICAL_REQUEST_ITEM[] items = new MEDICAL_REQUEST_ITEM[mMedReq.MedicalRequestItems.Count];
                        int i = 0;
                        foreach (MEDICAL_REQUEST_ITEM mrit in mMedReq.MedicalRequestItems)
                        {
                            items[i] = mrit;
                            i++;
                        }

                        // In screen mode every item of the request goes into one report,
                        // PERSON_REPORT or EXPERT_REPORT by command. The IsMEE and IsEKMP filter
                        // applies only in file mode.
                        Utils.Show(items,
                       process.Name == "printMedicalPersonReport" ? "PERSON_REPORT" : "EXPERT_REPORT",
                       true, false, mMedReq.MedicalRequestID.Value);
                    }
                    else if (savePath.Length > 0)
                    {
                        string path = savePath;

                        // File mode loads, through the accomplished case, the patient name, case
                        // ID, MEE and EKMP flags, USL_OK, birth date and invoice number. Patient
                        // data is read both from the case's own SCHET_ZAP and from the SCHET_ZAP
                        // of each of its SCHET_SLUCH entries.
                        mMedReq.InflateDataBinding(new ExecuteStructure(new AttributePath(
                            MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.siaFIO)));
                        mMedReq.GetChildProperyy(
                            new AttributePath(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                                SCHET_SLUCH_ACCOMPLISHED.siaIDCASE),
                            new AttributePath(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.siaIsMEE),
                            new AttributePath(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.siaIsEKMP),
                            new AttributePath(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                                SCHET_SLUCH_ACCOMPLISHED.sipUSL_OK),
                            new AttributePath(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                                SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.siaDR),
                            new AttributePath(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                                SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaNSCHET),
                            new AttributePath(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                                SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.siaDR),
                            new AttributePath(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                                SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.siaFIO),
                            new AttributePath(MEDICAL_REQUEST.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                                SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaNSCHET));
                        mMedReq.AcceptChanges(true, true);

                        foreach (IXRARIX.Entities.MEDICAL_REQUEST_ITEM mri in mMedReq.MedicalRequestItems)
                        {
                            // The patient record comes from the accomplished case's SchetZap link.
                            // When that link is null, it comes from the first SCHET_SLUCH of the
                            // case, so that case needs at least one entry.
                            SCHET_ZAP schetZap = mri.SchetSluchAccomplished.SchetZap != null
                                ? mri.SchetSluchAccomplished.SchetZap
                                : ((SCHET_SLUCH)mri.SchetSluchAccomplished.SchetSluchs[0]).SchetZap;

                            // Заключения ЭКСПЕРТА по ПЕРСОНЕ
                            if (
                    (process.Name == "printMedicalPersonReport" &&
                     !mri.IsMEE.IsNull() &&
                     mri.IsMEE.Value == true) ||
                    (process.Name == "printExpertReport" &&
                     !mri.IsEKMP.IsNull() &&
                     mri.IsEKMP.Value == true)
                   )
                            {
                                // file_type is POLY when USL_OK is null, STAC when USL_OK is 1 or
                                // 2, and POLY otherwise. It completes the report name, for example
                                // EXPERT_REPORT_STAC or PERSON_REPORT_POLY.
                                string file_type = mri.SchetSluchAccomplished.USL_OK == null
                                    ? "POLY"
                                    : mri.SchetSluchAccomplished.USL_OK.Value == "1" ||
                                      mri.SchetSluchAccomplished.USL_OK.Value == "2"
                                        ? "STAC"
                                        : "POLY";
                                // One request item is passed at a time, and each ReportResult
                                // returned becomes its own file.
                                foreach (ReportResult reportResult in
                                         Utils.GenerateReport(new IXRARIX.Entities.MEDICAL_REQUEST_ITEM[] {mri},
                                             (process.Name == "printMedicalPersonReport"
                                                 ? "PERSON_REPORT_"
                                                 : "EXPERT_REPORT_") + file_type, true))
                                {
                                    // The file name is FIO_IDCASE_invoice number_report file name.
                                    // For example, name A B, case 42, number 12/3 and report r.pdf
                                    // give A B_42_12/3_r.pdf, which the next loop turns into A
                                    // B_42_12_3_r.pdf.
                                    string fileName =
                                        String.Format("{0}_{1}_{2}_{3}",
                                            schetZap.GetAttribueValue(
                                                SCHET_ZAP.siaFIO),
                                            mri.SchetSluchAccomplished.GetAttribueValue(SCHET_SLUCH_ACCOMPLISHED
                                                .siaIDCASE),
                                            schetZap.Schet.NSCHET.Value, reportResult.FileName);
                                    char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                    foreach (char c in invalidFileNameChars)
                                    {
                                        fileName = fileName.Replace(c, '_');
                                    }

                                    // When a file with that name already exists, the item ID is
                                    // put in front once. If the longer name also exists,
                                    // WriteAllBytes replaces that file.
                                    if (File.Exists(Path.Combine(path, fileName)))
                                    {
                                        fileName = $"{mri.MedicalRequestItemID.Value}_{fileName}";
                                    }

                                    File.WriteAllBytes(Path.Combine(path, fileName), reportResult.Content);
                                }
                            }
                        }
                    }
                    process.SendOnServer = false;
                    break;

                case "SetIsSended":
                    // Marking acts as sent stores a clone of the current worker on each act.
                    // Without a current worker, only an error box is shown.
                    if (IXRARIX.Entities.LocalConfiguration.CurrentWorker != null)
                    {
                        if (item is MEDICAL_ACT)
                        {

                            MEDICAL_ACT medicalAct = item as MEDICAL_ACT;
                            // The worker is cloned, so each act holds its own worker object rather
                            // than the shared configuration instance.
                            medicalAct.Worker = (WORKER)LocalConfiguration.CurrentWorker.Clone();
                            medicalAct.AcceptChanges();
                        }
                        else if (item is MAIN_MEDICAL_ACT)
                        {
                            MAIN_MEDICAL_ACT medicalAct = item as MAIN_MEDICAL_ACT;

                            // For a main act, only the children receive a worker. The main act
                            // itself is then committed with one AcceptChanges.
                            medicalAct.GetChildProperyy(MAIN_MEDICAL_ACT.sicMedicalActs);
                            medicalAct.InflateDataBinding();
                            foreach (var cMedicalAct in medicalAct.MedicalActs)
                            {
                                ((MEDICAL_ACT)cMedicalAct).Worker = (WORKER)LocalConfiguration.CurrentWorker.Clone();
                            }
                            medicalAct.AcceptChanges();
                        }
                    }
                    else
                    {
                        MessageBox.Show("У вашей учетной записи не указан сотрудник", "Ошибка");
                    }
                    process.SendOnServer = false;
                    break;
                case "UnSetIsSended":

                    // Clearing the worker needs no current-worker check, since nothing is
                    // assigned. A main act clears the worker of each child act.
                    if (item is MEDICAL_ACT)
                    {

                        MEDICAL_ACT medicalAct = item as MEDICAL_ACT;
                        medicalAct.Worker = null;
                        medicalAct.AcceptChanges();
                    }
                    else if (item is MAIN_MEDICAL_ACT)
                    {
                        MAIN_MEDICAL_ACT medicalAct = item as MAIN_MEDICAL_ACT;

                        medicalAct.GetChildProperyy(MAIN_MEDICAL_ACT.sicMedicalActs);
                        medicalAct.InflateDataBinding();
                        foreach (var cMedicalAct in medicalAct.MedicalActs)
                        {
                            ((MEDICAL_ACT)cMedicalAct).Worker = null;
                        }
                        medicalAct.AcceptChanges();
                    }

                    process.SendOnServer = false;
                    break;
                // Opens the linked request for editing, passing Clone(false) of it rather than the
                // loaded reference. Targets other than the two act types do nothing.
                case "GoToRequest":
                    
                    if (item is MEDICAL_ACT)
                    {
           
                        MEDICAL_ACT medicalAct = item as MEDICAL_ACT;
                        medicalAct.GetChildProperyy(MEDICAL_ACT.sipMedicalRequest);
                        medicalAct.InflateDataBinding();
                        // Without a linked request, an error box is shown and no process is
                        // queued.
                        if (medicalAct.MedicalRequest != null)
                        {
                                process.Add(ProcessNames.EditEntityProcess.Create(
                                medicalAct.MedicalRequest.Clone(false)));
                        }
                        else
                        {
                            MessageBox.Show("Отсутствует ссылка на заявку", "Ошибка");
                        }
                    }
                    else if (item is MAIN_MEDICAL_ACT)
                    {

                        MAIN_MEDICAL_ACT medicalAct = item as MAIN_MEDICAL_ACT;
                        medicalAct.GetChildProperyy(MAIN_MEDICAL_ACT.sipMedicalRequest);
                        medicalAct.InflateDataBinding();
                        if (medicalAct.MedicalRequest != null)
                        {
                        
                            process.Add(ProcessNames.EditEntityProcess.Create(
                                medicalAct.MedicalRequest.Clone(false)));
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
                        // The target is turned into a request item by GetMedicalRequestItem. A
                        // clone of the current worker is stored on it, or an error box appears
                        // when there is no worker.
                        var medicalRequestItem = GetMedicalRequestItem(item);
                        medicalRequestItem.Worker = (WORKER)LocalConfiguration.CurrentWorker.Clone();
                        medicalRequestItem.AcceptChanges();
                    }
                    else
                    {
                        MessageBox.Show("У вашей учетной записи не указан сотрудник", "Ошибка");
                    }
                    process.SendOnServer = false;
                    break;
                case "UnSetIsProcessed":
                    // Clears the worker on the request item resolved from the target. No
                    // current-worker check is made.
                    var medicalRequestItem2 = GetMedicalRequestItem(item);
                    medicalRequestItem2.Worker = null;
                    medicalRequestItem2.AcceptChanges();
                    process.SendOnServer = false;
                    break;

                // Lets the user pick an SMO_ERRORS entry and computes the fine for the request
                // item. StrafeType decides the source of the amount, and table rates are taken as
                // of the case end date DATE_Z_2.
                case "SelectSMOError":
                                       process.SendOnServer = false;
                    var medicalRequestItem3 = GetMedicalRequestItem(item);
                    // The current error code, fine and case end date are loaded first. The code
                    // decides whether to ask for confirmation, and the end date fixes the rate
                    // date used below.
                    medicalRequestItem3.GetChildProperyy(
                        MEDICAL_REQUEST_ITEM.siaSMOFineSum,
                        MEDICAL_REQUEST_ITEM.siaSmoStrafOsn);
                    medicalRequestItem3.GetChildProperyy(
                        new AttributePath(
                            MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2)
                        );
                    medicalRequestItem3.AcceptChanges();
                    // When an error code is already set, only Yes continues. No or Cancel leave
                    // the item unchanged.
                    if (!medicalRequestItem3.SmoStrafOsn.IsNull())
                    {
                        if (MessageBox.Show("Ошибка СМО уже добавлена, хотите выбрать другую?",
                                "Внимание",
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    Condition smoErrorsCondition = new Condition("IXRARIX.SMO_ERRORS");
                    // The selection list preloads strafe type, strafe value, percent type, sum
                    // lexem and code, so the chosen entry already carries everything the
                    // computation reads.
                    smoErrorsCondition.GetPrecondition().GetChildProperyy(
                        SMO_ERRORS.sichStrafeType,
                        SMO_ERRORS.siaStrafeValue,
                        SMO_ERRORS.sichPercentType,
                        SMO_ERRORS.siaSumLexem,
                        SMO_ERRORS.siaCode);

                    object smoObj = Utils.SelectItem(smoErrorsCondition);
                    // A cancelled selection returns null, and the item is left as it was.
                    if (smoObj != null)
                    {
                        SMO_ERRORS smoError = smoObj as SMO_ERRORS;


                        // The error code is written before the fine is computed, so the code is
                        // already in memory even if a rate lookup below ends the command.
                        medicalRequestItem3.SmoStrafOsn.SetValueCore(smoError.Code.Value);

                        switch (smoError.StrafeType.Value)
                        {
                            case (int)StrenghtType.Mail:
                                // Fixed fine: StrafeValue is stored as the sum without change.
                                medicalRequestItem3.SMOFineSum.SetValueCore(smoError.StrafeValue.Value);
                                break;
                            case (int)StrenghtType.UnitCost:
                                // Picks the SOUL_TARIFF with the latest DateBegin not after
                                // DATE_Z_2. The filter keeps DateBegin on or before the end date,
                                // the sort is descending by DateBegin, and PathTop limits the
                                // result to one row. For example, with rows starting at d1 < d2 ≤
                                // end date, the d2 row is used.
                                Condition precendCondition = new Condition("IXRARIX.SOUL_TARIFF");
                                precendCondition.GetPrecondition()
                                    .GetChildProperyy(SOUL_TARIFF.siaTariff);
                                precendCondition.Path = new ConditionClause(
                                    SOUL_TARIFF.siaDateBegin,
                                    new Constant(
                                        medicalRequestItem3.SchetSluchAccomplished.DATE_Z_2.Value),
                                    ComparisonSigns.LessOrEqual);
                                precendCondition.PathTop = 1;
                                precendCondition.IsAscending = false;
                                precendCondition.Paths.Add(SOUL_TARIFF.siaDateBegin);
                                var soulTariffs = precendCondition.GetEntityList();
                                // One row means a rate was found. Zero rows means no tariff starts
                                // on or before the end date.
                                if (soulTariffs.Count == 1)
                                {
                                    SOUL_TARIFF soulTariff = soulTariffs[0] as SOUL_TARIFF;
                                    medicalRequestItem3.SMOFineSum.SetValueCore(ExpertiseHelper.CalcSmoFineSum(
                                        smoError.StrafeType.Value,
                                        smoError.StrafeValue.Value,
                                        soulTariff.Tariff.Value));
                                }
                                else
                                {
                                    // When IsBreakOnMissingSum returns true, the command returns
                                    // before the final AcceptChanges. Otherwise it goes on with
                                    // the fine left as it was.
                                    if (IsBreakOnMissingSum(
                                        "Не найден подушевой норматив на дату окончания лечения"))
                                    {
                                        return;
                                    }
                                }
                                break;
                            case (int)StrenghtType.Value:
                                // Same latest-row-on-or-before lookup, on SMO_FINANCE. Its Price
                                // is passed to CalcSmoFineSum together with the strafe type and
                                // value.
                                precendCondition = new Condition("IXRARIX.SMO_FINANCE");
                                precendCondition.GetPrecondition()
                                    .GetChildProperyy(SMO_FINANCE.siaPrice);
                                precendCondition.Path = new ConditionClause(
                                    SMO_FINANCE.siaDateBegin,
                                    new Constant(
                                        medicalRequestItem3.SchetSluchAccomplished.DATE_Z_2.Value),
                                    ComparisonSigns.LessOrEqual);
                                precendCondition.PathTop = 1;
                                precendCondition.IsAscending = false;
                                precendCondition.Paths.Add(SMO_FINANCE.siaDateBegin);
                                var smoFinList = precendCondition.GetEntityList();
                                if (smoFinList.Count == 1)
                                {
                                    SMO_FINANCE smoFinance = smoFinList[0] as SMO_FINANCE;
                                    medicalRequestItem3.SMOFineSum.SetValueCore(ExpertiseHelper.CalcSmoFineSum(
                                        smoError.StrafeType.Value,
                                        smoError.StrafeValue.Value,
                                        smoFinance.Price.Value));
                                }
                                else
                                {
                                    // A missing SMO_FINANCE row is handled the same way as a
                                    // missing tariff.
                                    if (IsBreakOnMissingSum(
                                        "Не найдена информация о финансировании СМО пациента на дату окончания лечения"))
                                    {
                                        return;
                                    }
                                }
                                break;
                            case (int)StrenghtType.RefinancingRate:
                                // MIN_CBRF rows must both start on or before the end date and have
                                // a CBRF_TYPE code of 3. The latest such row supplies the Price.
                                precendCondition = new Condition("IXRARIX.MIN_CBRF");
                                precendCondition.GetPrecondition()
                                    .GetChildProperyy(MIN_CBRF.siaPrice);
                                ConditionGroup conditionGroupForCbrf = new ConditionGroup();
                                conditionGroupForCbrf.Add(
                                    new ConditionClause(
                                        MIN_CBRF.siaDateBegin,
                                        new Constant(
                                            medicalRequestItem3.SchetSluchAccomplished.DATE_Z_2.Value),
                                        ComparisonSigns.LessOrEqual)
                                    );
                                conditionGroupForCbrf.Add(
                                    new ConditionClause(
                                        new AttributePath(
                                            MIN_CBRF.sipCbrfType,
                                            CBRF_TYPE.siaCode),
                                        new Constant(3)
                                        )
                                    );
                                precendCondition.Path = conditionGroupForCbrf;
                                precendCondition.PathTop = 1;
                                precendCondition.IsAscending = false;
                                precendCondition.Paths.Add(MIN_CBRF.siaDateBegin);
                                var minCbrfList = precendCondition.GetEntityList();
                                if (minCbrfList.Count == 1)
                                {
                                    MIN_CBRF minCbrf = minCbrfList[0] as MIN_CBRF;
                                    medicalRequestItem3.SMOFineSum.SetValueCore(ExpertiseHelper.CalcSmoFineSum(
                                        smoError.StrafeType.Value,
                                        smoError.StrafeValue.Value,
                                        minCbrf.Price.Value));
                                }
                                else
                                {
                                    // A missing MIN_CBRF row is handled the same way as the other
                                    // missing rates.
                                    if (IsBreakOnMissingSum(
                                        "Не найдена ставка рефинансирование ЦБ на дату окончания лечения"))
                                    {
                                        return;
                                    }
                                }
                                break;
                            // Formula: the error's compiled condition is evaluated on the request
                            // item. CompileHelper.FillExecuteStructure gathers the condition's
                            // attribute paths, which are copied into a ConditionGroup and then
                            // into a fresh ExecuteStructure. They are bound on the item so the
                            // formula can read them.
                            case (int)StrenghtType.Formula:
                                ConditionGroup cbrfGroup = new ConditionGroup();
                                ExecuteStructure executeCbrfGroup = new ExecuteStructure();
                                CompileHelper.FillExecuteStructure(smoError.CompiledCondition, executeCbrfGroup);
                                if (executeCbrfGroup.Count != 0)
                                {
                                    foreach (AttributePath path in executeCbrfGroup.Paths)
                                    {
                                        cbrfGroup.Add(path);
                                    }
                                }

                                ExecuteStructure executionStructure = new ExecuteStructure();
                                foreach (AttributePath attributePath in cbrfGroup.Paths)
                                {
                                    executionStructure.AddExecute(new AttributePath(attributePath));
                                }

                                medicalRequestItem3.InflateDataBinding(executionStructure);
                                medicalRequestItem3.AcceptChanges(false);

                                // GetValue runs the formula with the request item as context. A
                                // ValueHolderWUnit result is unwrapped to its inner value before
                                // storing.
                                var value = smoError.CompiledCondition.GetValue(medicalRequestItem3, null);
                                if (value is ValueHolderWUnit)
                                {
                                    value = ((ValueHolderWUnit)value).Value;
                                }

                                // An int result is stored directly. Any other value goes through
                                // Convert.ToDecimal, so 12.5 becomes 12.5m and a null result
                                // becomes 0.
                                if (value is int)
                                {
                                    medicalRequestItem3.SMOFineSum.SetValueCore((int)value);
                                }
                                else
                                {
                                    medicalRequestItem3.SMOFineSum.SetValueCore(System.Convert.ToDecimal(value));
                                }
                                break;
                        }
                        // The error code and the fine are committed together. A strafe type that
                        // matches no case keeps the old fine but still commits the new code.
                        medicalRequestItem3.AcceptChanges();
                    }
                    break;
                case "DeleteSMOError":
                    var medicalRequestItem4 =
                        GetMedicalRequestItem(item);
                    // Removing the SMO error sets the code to null and the fine to zero, then
                    // commits both.
                    medicalRequestItem4.SmoStrafOsn.IsNull(true);
                    medicalRequestItem4.SMOFineSum.SetValueCore(0m);
                    medicalRequestItem4.AcceptChanges();
                    process.SendOnServer = false;
                    break;
                case "DeleteMedicalRequestItemErrors":
                case "DeleteMedicalRequestSubItemErrors":
                case "DeleteSankPreviewMedicalError":
                    // Three commands share this guard. The head process keeps a data value under
                    // the command name, so in a multi-row run only the first call collects the
                    // keys of all selected rows, and later calls return at once.
                    if (process.GetHeadProcess().GetDataValue(process.Name) != null)
                    {
                        return;
                    }
                    process.GetHeadProcess().SetDataValue(process.Name, true);
                    List<Guid> itemsId = new List<Guid>();
                    foreach (Entity medicalRequestItemForDelete in
                             Utils.GetSelectItems<Entity>(process))
                    {
                        // Every selected entity's primary key is cast to Guid, so each must be a
                        // Guid.
                        itemsId.Add((Guid)medicalRequestItemForDelete.PrimaryKey);
                    }
                    // process.Object is replaced by the key list, and SendOnServer is not touched
                    // in this case.
                    process.Object = itemsId;
                    break;
                case "DeleteRequestItemAndMedicalExpertiseItem":
                    process.SendOnServer = false;
                    var medicalExpertiseItem = GetMedicalRequestItem(item);
                    // The link to the expertise item is loaded before it is read.
                    medicalExpertiseItem.GetChildProperyy(MEDICAL_REQUEST_ITEM.sipMedicalExpertiseItem);
                    medicalExpertiseItem.AcceptChanges();
                    var targetMedicalExpertiseItem = medicalExpertiseItem.GetAttribueValue(
                        new AttributePath(MEDICAL_REQUEST_ITEM.sipMedicalExpertiseItem)
                        ) as MEDICAL_EXPERTISE_ITEM;
                    // When the request item links to a MEDICAL_EXPERTISE_ITEM, its deletion is
                    // queued before the request item's own deletion.
                    if (targetMedicalExpertiseItem != null)
                    {
                        process.Add(ProcessNames.DeleteEntityProcess.Create(
                            targetMedicalExpertiseItem));
                    }
                    process.Add(ProcessNames.DeleteEntityProcess.Create(
                        medicalExpertiseItem));
                    break;
                // Opens the offense form for the target. Both the SendOnServer and StopProcessing
                // flags are set.
                case MARKING_OFFENSE:
                    process.SendOnServer = false;
                    var obj = process.Object as Entity;
                    if (obj == null)
                    {
                        break;
                    }
                    process.SendOnServer = false;
                    process.StopProcessing = true;
                    // The expertise type comes from the caption of the list-form parameters. A
                    // caption starting with МЭЭ gives MEE and one starting with ЭКМП gives EKMP.
                    // МЭК or any other caption gives None.
                    var report = (process.GetParameterValue("ListFormParametersParamName") as ListFormParameters)?.Caption;
                    var exerciseType = ExpertiseHelper.ExpertiseType.None;
                    if (report.StartsWith("МЭЭ"))
                    {
                        exerciseType = ExpertiseHelper.ExpertiseType.MEE;
                    }
                    else if (report.StartsWith("ЭКМП"))
                    {
                        exerciseType = ExpertiseHelper.ExpertiseType.EKMP;

                    }
                    else if (report.StartsWith("МЭК"))
                    {
                        exerciseType = ExpertiseHelper.ExpertiseType.None;

                    }
                    MEDICAL_REQUEST_EXPERT medicalRequestExpert = null;
                    var medicalRequest3 = obj as MEDICAL_REQUEST_ITEM;
                    if (medicalRequest3 != null)
                    {
                        // For a request item with EKMP facts, an expert must be picked first.
                        // Cancelling that selection ends the command.
                        medicalRequest3.GetChildProperyy(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts);
                        medicalRequest3.AcceptChanges();
                        if (medicalRequest3.MDEKMPFacts.Count > 0)
                        {
                            var precondition3 = new ConditionGroup();
                            Condition condition3 = new Condition(
                                new AttributePath(
                                    MEDICAL_REQUEST_EXPERT.sicMedicalRequestItemFacts));
                            condition3.ExecuteStructure.AddExecute("IXRARIX.MEDICAL_REQUEST_ITEM_FACT");
                            // The choice is limited to experts whose MedicalRequestItemFacts
                            // include a fact pointing at this request item's ID.
                            condition3.Path = new ConditionClause(
                                new AttributePath(MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestItem,
                                    MEDICAL_REQUEST_ITEM.siaMedicalRequestItemID),
                                new Constant((Guid)medicalRequest3.PrimaryKey));
                            precondition3.Add(condition3);

                            Condition mniCondition = new Condition("IXRARIX.MEDICAL_REQUEST_EXPERT");
                            // With an empty search path, the selection lists every expert that
                            // passes the precondition. Each expert's F004 expert record is
                            // preloaded.
                            mniCondition.IsSearchAllWhenEmptyPath = true;
                            mniCondition.Message = "Укажите эксперта экспертной группы";
                            mniCondition.Precondition = precondition3;
                            mniCondition.GetPrecondition().GetChildProperyy(MEDICAL_REQUEST_EXPERT.sipF004Expert);
                            medicalRequestExpert = Utils.SelectItem(mniCondition) as MEDICAL_REQUEST_EXPERT;
                            if (medicalRequestExpert == null)
                            {
                                return;
                            }
                        }
                    }

                    // The view model receives the target's description, all selected entities, the
                    // expertise type, IsManyMEE and the chosen expert. The expert is null when no
                    // choice was needed. LoadItemsState fills the model before the form is shown.
                    DenyReasonsViewModel denyReUi = new DenyReasonsViewModel(obj.Description,
                                     Utils.GetSelectItems<Entity>(process),
                                     exerciseType, IsManyMEE, null, medicalRequestExpert);
                    denyReUi.LoadItemsState(obj.Description);
                    Utils.Show(new SchetSluchOffenseWpfForm(denyReUi), true);
                    break;
                case "SelectExpert":
                    var medicalRequestItem5 = GetMedicalRequestItem(item);
                    // The chosen F004_EXPERT is cached on the head process under F004_EXPERT, so a
                    // multi-row run asks once. A cancelled pick stores null, and the next row asks
                    // again.
                    var f004Expert = process.GetHeadProcess().GetParameterValue("F004_EXPERT") as F004_EXPERT;
                    if (f004Expert == null)
                    {

                        var precondition4 = new Condition("IXRARIX.F004_EXPERT");
                        f004Expert = Utils.SelectItem(precondition4) as F004_EXPERT;
                        process.GetHeadProcess().SetParameterValue("F004_EXPERT", f004Expert);
                    }

                    // The expert is assigned and committed only when one was chosen.
                    if (f004Expert != null)
                    {
                        medicalRequestItem5.Expert = f004Expert;
                        medicalRequestItem5.AcceptChanges();
                    }

                    process.SendOnServer = false;
                    break;
                case "SetExpertСonclusion":
                    process.SendOnServer = false;
                    var medicalRequestItem6 = GetMedicalRequestItem(item);

                    // One text field is requested. A null result, or a count that differs from the
                    // one parameter asked for, shows a retry message and ends the command.
                    var parameters = new List<DataParameter>
                    {
                        new DataParameter(DataType.Text, "Заключение эксперта")
                    };
                    var paramsT = DataParameter.GetParametersValues(parameters);
                    if (paramsT == null || parameters.Count != paramsT.Count)
                    {
                        MessageBox.Show("Повторите попытку, заполнив поле.");
                        return;
                    }

                    string conclusion = ((Constant)paramsT["Заключение эксперта"]).Value as string;
                    // An empty or null text sets ExpertConclusion to null instead of storing an
                    // empty string.
                    if (string.IsNullOrEmpty(conclusion))
                    {
                        medicalRequestItem6.ExpertConclusion.IsNull(true);
                    }
                    else
                    {
                        medicalRequestItem6.ExpertConclusion.SetValueCore(conclusion);
                    }
                    medicalRequestItem6.AcceptChanges();
                    break;
                case "COEF_EXPERT":
                    
                    // The ExpertiseCoef parameter is unboxed as an int. A value of -1 sets the
                    // coefficient to null, and any other value is stored, so 3 stores 3.
                    int intConEx = (int)(process.GetParameterValue("ExpertiseCoef"));
                    var medicalRequestItem7 = GetMedicalRequestItem(item);
                    if (intConEx == -1)
                    {
                        medicalRequestItem7.ExpertiseCoef.IsNull(true);
                    }
                    else
                    {
                        medicalRequestItem7.ExpertiseCoef.SetValueCore(intConEx);
                    }
                    medicalRequestItem7.AcceptChanges();
                    process.SendOnServer = false;
                    break;
                case "COEF_DOC":
                    

                        // Same rule for DocCoef: -1 sets it to null, and any other int is stored.
                        int intConDoc = (int)(process.GetParameterValue("DocCoef"));
                        var medicalRequestItem8 = GetMedicalRequestItem(item);
                        if (intConDoc == -1)
                        {
                            medicalRequestItem8.DocCoef.IsNull(true);
                        }
                        else
                        {
                            medicalRequestItem8.DocCoef.SetValueCore(intConDoc);
                        }
                        medicalRequestItem8.AcceptChanges();
                    process.SendOnServer = false;
                    break;
                case "QualityAnswer":
                    process.SendOnServer = false;
                        var medicalRequestItem9 = GetMedicalRequestItem(item);
                        // Loads the question group reached through QualityQuestionGroup, with its
                        // questions and name, plus the item's existing answers and their
                        // questions' groups. Without a group, the command ends.
                        medicalRequestItem9.GetChildProperyy(
                            new AttributePath(QualityQuestionGroup, QUALITY_QUESTION_GROUP.sicQualityQuestions, QUALITY_QUESTION.sipQualityQuestionGroup),
                            new AttributePath(QualityQuestionGroup, QUALITY_QUESTION_GROUP.siaName),
                            new AttributePath(
                            MEDICAL_REQUEST_ITEM.sicQaulityQuestionAnswers,
                            QAULITY_QUESTION_ANSWER.sipQualityQuestion,
                             QUALITY_QUESTION.sipQualityQuestionGroup));
                        medicalRequestItem9.AcceptChanges();
                        var qualityGroup = medicalRequestItem9.GetAttribueValue(QualityQuestionGroup);
                        if (qualityGroup == null) { break; }

                        List<QAULITY_QUESTION_ANSWER> answers = new List<QAULITY_QUESTION_ANSWER>();

                        var qqGroup = (QUALITY_QUESTION_GROUP)qualityGroup;
                        // Saved answers are reused when there are any. Otherwise one new answer
                        // per question of the group is added to the item, with Result preset to
                        // true.
                        if (medicalRequestItem9.QaulityQuestionAnswers.Count > 0)
                        {
                            foreach (QAULITY_QUESTION_ANSWER answer in medicalRequestItem9.QaulityQuestionAnswers)
                            {
                                answers.Add(answer);
                            }
                        }
                        else
                        {
                            foreach (QUALITY_QUESTION qq in qqGroup.QualityQuestions)
                            {
                                var answer = (QAULITY_QUESTION_ANSWER)medicalRequestItem9.QaulityQuestionAnswers.AddNewEntity();
                                answer.QualityQuestion = qq;
                                answer.Result.SetValueCore(true);
                                answers.Add(answer);
                            }
                        }

                        // A group without questions and an item without answers give an empty
                        // list, and no form is shown.
                        if (answers.Count <= 0) { break; }
                        // Answers are shown in ascending order of their question's Order, so
                        // orders 3, 1, 2 become 1, 2, 3.
                        answers.Sort((QAULITY_QUESTION_ANSWER q1, QAULITY_QUESTION_ANSWER q2) =>
                        q1.QualityQuestion.Order.Value.CompareTo(q2.QualityQuestion.Order.Value));
                        var questionsForm = new QualityAnswersForm(answers, qqGroup.Name.Value);

                        // The form receives the answer list and the group name. This case makes no
                        // AcceptChanges call on the item.
                        questionsForm.ShowDialog();
                    break;
                case "WriteDescription":
                    
                        var medicalItemDescription = GetMedicalRequestItem(item);
                        // Opens the request item's edit form with the context EDIT_DESCRIPTION.
                        // COMMAND_OPEN_FORM maps that same context to SchetSluchDescriptionForm
                        // for request items.
                        process.Add(MedicalExpertiseOutProcess.OpenEditForm(
                            medicalItemDescription, true, "EDIT_DESCRIPTION"));
                    process.SendOnServer = false;
                    break;
                // Opens the EKMP facts form for one SCHET_SLUCH of the item's accomplished case.
                // Afterwards, the request's accounting state for the item is set to MEE.
                case "MDE_EKMP_FACT":
                    process.SendOnServer = false;
                    var medicalRequestItemFact = GetMedicalRequestItem(item);

                    medicalRequestItemFact.InflateDataBinding(new ExecuteStructure());
                    // Loaded up front: the history number and diagnosis of each case entry, the
                    // existing facts with their experts and entries, and the subitems with their
                    // main flag and entry.
                    medicalRequestItemFact.GetChildProperyy(
                        new AttributePath(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaNHISTORY),
                        new AttributePath(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                            SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaDS1),
                        new AttributePath(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts,
                            MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert),
                        new AttributePath(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts,
                            MEDICAL_REQUEST_ITEM_FACT.sipSchetSluch),
                        new AttributePath(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems,
                            MEDICAL_REQUEST_SUBITEM.siaMainSubItem),
                        new AttributePath(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems,
                            MEDICAL_REQUEST_SUBITEM.sipSchetSluch));
                    medicalRequestItemFact.AcceptChanges(false);

                    SCHET_SLUCH factSchetSluch = null;

                    MEDICAL_REQUEST_SUBITEM mrsi = item as MEDICAL_REQUEST_SUBITEM;
                    if (mrsi != null)
                    {
                        mrsi.GetChildProperyy(MEDICAL_REQUEST_SUBITEM.sipSchetSluch);
                        mrsi.GetChildProperyy(MEDICAL_REQUEST_SUBITEM.siaMainSubItem);
                        mrsi.AcceptChanges();
                        // When the target is a subitem, its own entry is used. A MainSubItem flag
                        // that is explicitly false stops the command with a message, while a null
                        // flag is accepted.
                        if (!mrsi.MainSubItem.IsNull() && !mrsi.MainSubItem.Value)
                        {
                            MessageBox.Show("Факт ЭКМП проставлен на другой случай лечения, добавляйте нарушение на случай по которому был проставлен факт.", "Ошибка");
                            return;
                        }
                        factSchetSluch = mrsi.SchetSluch;
                    }
                    else
                    {
                        // For any other target, the entry of the first subitem flagged as main is
                        // used.
                        factSchetSluch = medicalRequestItemFact.MedicalReqestSubitems
                                         .Cast<MEDICAL_REQUEST_SUBITEM>()
                                         .Where(si => !si.MainSubItem.IsNull() && si.MainSubItem.Value)
                                         .Select(si => si.SchetSluch)
                                         .FirstOrDefault();

                        // Without a main subitem, a case with one entry uses that entry. A case
                        // with several asks the user, limited to entries of this accomplished
                        // case. A case with none leaves factSchetSluch null, and no form opens.
                        if (factSchetSluch == null && medicalRequestItemFact.SchetSluchAccomplished.SchetSluchs.Count > 0)
                        {
                            if (medicalRequestItemFact.SchetSluchAccomplished.SchetSluchs.Count == 1)
                            {
                                factSchetSluch = medicalRequestItemFact.SchetSluchAccomplished.SchetSluchs[0] as SCHET_SLUCH;
                            }
                            else
                            {
                                var condition = new Condition("IXRARIX.SCHET_SLUCH");
                                condition.IsSearchAllWhenEmptyPath = true;
                                condition.Message = "Укажите случай по которому проставляется факт";
                                condition.Precondition = new ConditionGroup(
                                    new ConditionClause(
                                        new AttributePath(SCHET_SLUCH.sipSchetSluchAccomplished,
                                            SCHET_SLUCH_ACCOMPLISHED
                                                .siaSchetSluchAccomplishedID),
                                        new Constant(medicalRequestItemFact.SchetSluchAccomplished
                                            .SchetSluchAccomplishedID.Value)));
                                factSchetSluch = Utils.SelectItem(condition) as SCHET_SLUCH;
                            }
                        }
                    }

                    if (factSchetSluch != null)
                    {
                        MedicalRequestItemEKMPFactsForm medReqItemForm = new MedicalRequestItemEKMPFactsForm(factSchetSluch);
                        medReqItemForm.Data = medicalRequestItemFact;
                        // Utils.Show returns the edited item. A null result ends the case without
                        // changing the accounting state.
                        medicalRequestItemFact = Utils.Show(medReqItemForm, true, null, this) as MEDICAL_REQUEST_ITEM;
                        if (medicalRequestItemFact == null)
                            break;
                        // SetAccountingState is called on the item's request with
                        // AccountingState.MEE, and the request is committed.
                        medicalRequestItemFact.MedicalRequest.SetAccountingState((MEDICAL_REQUEST_ITEM)medicalRequestItemFact,
                            AccountingState.MEE, null);
                        medicalRequestItemFact.MedicalRequest.AcceptChanges();
                    }
                    break;
                // Maps the entity's Description.Name to an edit form. A chosen form gets the
                // entity as Data and is wrapped in a child COMMAND_OPEN_FORM process. Some types
                // show a related entity directly and leave commandForm null, and unknown names
                // open nothing.
                case "COMMAND_OPEN_FORM":
                    string context = process.GetParameter("Context") as string;
                    IForm commandForm = null;
                    switch (item.Description.Name)
                    {
                        case "IXRARIX.MEDICAL_EXPERTISE":
                            // A new expertise opened with a context is bound to the first active
                            // folder whose Context equals that context, and copies the folder's
                            // IsReexpertise value. With no matching folder, it stays unbound.
                            if (((MEDICAL_EXPERTISE)item).IsNew && context != null)
                            {
                                MEDICAL_EXPERTISE_FOLDER medExpertiseFolder = new MEDICAL_EXPERTISE_FOLDER();
                                medExpertiseFolder.IsObserved = true;
                                medExpertiseFolder.GetChildProperyy(MEDICAL_EXPERTISE_FOLDER.siaReportTitle);
                                medExpertiseFolder.Filter = new ConditionClause(
                                    MEDICAL_EXPERTISE_FOLDER.siaIsActive,
                                    new Constant(true));

                                foreach (var m_e_folder in medExpertiseFolder.GetEntityList())
                                {
                                    if (((MEDICAL_EXPERTISE_FOLDER)m_e_folder).Context.Value == context)
                                    {
                                        ((MEDICAL_EXPERTISE)item).MedicalExpertiseFolder = (MEDICAL_EXPERTISE_FOLDER)m_e_folder;
                                        ((MEDICAL_EXPERTISE)item).IsReexpertise.SetValueCore(((MEDICAL_EXPERTISE_FOLDER)m_e_folder).IsReexpertise.Value);
                                        break;
                                    }
                                }
                            }
                            commandForm = new MedicalExpertiseForm();
                            break;
                        case "IXRARIX.MEDICAL_EXPERTISE_SCHET":
                            commandForm = new MedicalExpertiseSchetForm();
                            break;
                        case "IXRARIX.MEDICAL_REQUEST":
                            commandForm = new MedicalRequestForm();
                            break;
                        case "IXRARIX.SCHET":
                            commandForm = new SchetForm();
                            break;
                        case "IXRARIX.MEDICAL_REQUEST_ITEM":
                            // For request items, the context selects the form: COST_CORRECT and
                            // EDIT_DESCRIPTION each have their own form. Any other context shows a
                            // clone of the accomplished case instead and sets no commandForm.
                            if (context == "COST_CORRECT")
                            {
                                commandForm = new SchetSluchCostCorrectForm();
                            }
                            else if (context == "EDIT_DESCRIPTION")
                            {
                                commandForm = new SchetSluchDescriptionForm();
                            }
                            else
                            {
                                var medicalRequestItem10 = (MEDICAL_REQUEST_ITEM)process.Object;
                                medicalRequestItem10.GetChildProperyy(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished);
                                medicalRequestItem10.AcceptChanges();
                                Utils.Show(medicalRequestItem10.SchetSluchAccomplished.Clone(false), true, null, this);
                            }
                            break;
                        case "IXRARIX.MEDICAL_REQUEST_ITEM_FACT":
                            commandForm = new MRIFactCommentForm();
                            break;
                        case "IXRARIX.MEDICAL_REQUEST_SUBITEM":
                            // A subitem shows its request item, passing the context on, for
                            // COST_CORRECT or EDIT_DESCRIPTION. For any other context it shows its
                            // SCHET_SLUCH. In both cases commandForm stays null.
                            var medicalRequestSubItem = ((MEDICAL_REQUEST_SUBITEM)(process.Object));
                            medicalRequestSubItem.GetChildProperyy(
                                MEDICAL_REQUEST_SUBITEM.sipSchetSluch,
                                MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem);
                            medicalRequestSubItem.AcceptChanges();
                            if (context == "COST_CORRECT")
                            {
                                Utils.Show(medicalRequestSubItem.MedicalRequestItem.Clone(false), true, context, this);
                            }
                            else if (context == "EDIT_DESCRIPTION")
                            {
                                Utils.Show(medicalRequestSubItem.MedicalRequestItem.Clone(false), true, context, this);
                            }
                            else
                            {
                                Utils.Show(medicalRequestSubItem.SchetSluch.Clone(false), true, null, this);
                            }
                            break;
                        // OMS_SCHET_ZAP and MTR_SCHET_ZAP share SchetZapForm. OMS_SCHET_SLUCH and
                        // SCHET_SLUCH share OmsSchetSluchForm.
                        case "IXRARIX.OMS_SCHET_ZAP":
                            commandForm = new SchetZapForm();
                            break;
                        case "IXRARIX.OMS_SCHET_SLUCH":
                            commandForm = new OmsSchetSluchForm();
                            break;
                        case "IXRARIX.SCHET_SLUCH_ACCOMPLISHED":
                            commandForm = new SchetSluchAccomplishedForm();
                            break;
                        case "IXRARIX.SCHET_SLUCH":
                            commandForm = new OmsSchetSluchForm();
                            break;
                        case "IXRARIX.SCHET_USL":
                            commandForm = new SchetUslForm();
                            break;
                        case "IXRARIX.MTR_SCHET_ZAP":
                            commandForm = new SchetZapForm();
                            break;
                        case "IXRARIX.MTR_SCHET_SLUCH":
                            commandForm = new MtrSchetSluchForm();
                            break;

                        case "IXRARIX.MEDICAL_ACT":
                            commandForm = new MedicalActForm();
                            break;
                        case "IXRARIX.MAIN_MEDICAL_ACT":
                            commandForm = new MainMedicalActForm();
                            break;
                        case "IXRARIX.MEDICAL_DESCRIPTION":
                            commandForm = new MedicalDescriptionForm();
                            break;
                        case "IXRARIX.MEDICAL_ERROR_DESCRIPTION":
                            commandForm = new MedicalErrorDescriptionAdditionalForm();
                            break;
                        case "IXRARIX.MEDICAL_ERROR":
                            commandForm = new MedicalErrorDescriptionForm();
                            break;
                        case "IXRARIX.EXPERTISE_TYPE_PODVID":
                            commandForm = new AutoDataForm();
                            break;

                    }
                    if (commandForm != null)
                    {
                        // The form is given the entity itself, not a clone, before it is wrapped
                        // in the child process.
                        commandForm.Data = item;
                        process.Add(new Process("COMMAND_OPEN_FORM", commandForm));
                    }

                    process.SendOnServer = false;
                    break;
                // Records that the expert agrees with the SMO in a re-expertise. SMO sanctions on
                // the accomplished case become errors on the request item, and ReExpCompareResult
                // becomes 0 when there are none and 1 otherwise. The request's F006 control type
                // decides between MEE and EKMP.
                case "ReExpMatch":
                    MEDICAL_REQUEST_ITEM medReqItem;
                    process.SendOnServer = false;
                    ExecuteStructure execStruct = new ExecuteStructure();
                    // Attributes needed by the deny-reason lexems are added under the accomplished
                    // case. A collection error is shown only as a warning, and the command
                    // continues.
                    execStruct.GetOrAddExecute(
                        new AttributePath(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished)
                        ).AddExecute(
                        F014DenyReasonHolder.CurrentHolder.GetDenyLexemAttributes(
                            out String attributesError));
                    if (attributesError != null)
                    {
                        MessageBox.Show(attributesError,
                                       "Сбор атрибутов с лексем удержания",
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Warning);
                    }

                    // The item is resolved with GetMedicalRequestItem_PAST. All the paths below
                    // are registered first, then bound by one InflateDataBinding and a
                    // Snapshot-isolated AcceptChanges.
                    medReqItem = GetMedicalRequestItem_PAST(item);

                    medReqItem.GetChildProperyy(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished);
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks,
                        SCHET_SLUCH_SANK.sipS_TIP));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks,
                        SCHET_SLUCH_SANK.sipS_OSN,
                        F014_DENY_REASON.siaF014DenyReasonID));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks,
                        SCHET_SLUCH_SANK.siaIS_SANK));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks,
                        SCHET_SLUCH_SANK.sipSchetSluch));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
                        MEDICAL_ERROR.siaIsMainError));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
                        MEDICAL_ERROR.sichSanctionType));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
                        MEDICAL_ERROR.sipMedicalRequestItem));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
                        MEDICAL_ERROR.sipMedicalRequest,
                        MEDICAL_REQUEST.siaNumber));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.siaMEKcost));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.siaMEEcost));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.siaEKMPcost));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        MEDICAL_REQUEST.siaDate));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        MEDICAL_REQUEST.siaDateActs));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        MEDICAL_REQUEST.sipF006ControlType,
                        F006_CONTROL_TYPE.sichControlType));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems,
                        SMO_ACT_ITEM.sipOmsSchetSluch));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems,
                        SMO_ACT_ITEM.sipSmoAct,
                        SMO_ACT.sichActType));
                    medReqItem.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems,
                        MEDICAL_REQUEST_SUBITEM.sipSchetSluch));
                    medReqItem.InflateDataBinding(execStruct);
                    medReqItem.AcceptChanges(true, true, IsolationLevel.Snapshot);

                    // A missing control type stops the command with an exception.
                    if (medReqItem.MedicalRequest.F006ControlType.ControlType.IsNull())
                    {
                        throw new Exception("В справочнике F006_CONTROL_TYPE не заполнено поле вид экспертизы. Заполните поле согласно справочнику F006");
                    }

                    bool isMee = false;

                    // Control type 1 sets isMee and 2 keeps EKMP. Any other value ends the case
                    // with nothing changed.
                    if (!medReqItem.MedicalRequest.F006ControlType.ControlType.Value.Equals(1))
                    {
                        if (!medReqItem.MedicalRequest.F006ControlType.ControlType.Value.Equals(2))
                        {
                            break;
                        }
                    }
                    else
                    {
                        isMee = true;
                    }

                    IEnumerable<Entity> smoErrors;

                    if (isMee)
                    {
                        // SMO sanctions are selected by the first character of their S_TIP code
                        // and must have an S_OSN reason. MEE takes codes starting with 2 or 5, and
                        // EKMP codes starting with 3, 4, 7 or 8. For example, code 31 counts for
                        // EKMP and 21 for MEE.
                        smoErrors = medReqItem.SchetSluchAccomplished.SchetSluchSanks.Where(s => (((SCHET_SLUCH_SANK)s).S_TIP.Code.Value.ToString()[0].Equals('2') || ((SCHET_SLUCH_SANK)s).S_TIP.Code.Value.ToString()[0].Equals('5')) && (!Object.Equals(((SCHET_SLUCH_SANK)s).S_OSN, null)));

                    }
                    else
                    {
                        smoErrors = medReqItem.SchetSluchAccomplished.SchetSluchSanks.Where(s => (((SCHET_SLUCH_SANK)s).S_TIP.Code.Value.ToString()[0].Equals('3') || ((SCHET_SLUCH_SANK)s).S_TIP.Code.Value.ToString()[0].Equals('4') ||
                            ((SCHET_SLUCH_SANK)s).S_TIP.Code.Value.ToString()[0].Equals('7') || ((SCHET_SLUCH_SANK)s).S_TIP.Code.Value.ToString()[0].Equals('8')) && (!Object.Equals(((SCHET_SLUCH_SANK)s).S_OSN, null)));
                    }

                    // With no matching sanction, the result is 0. The entry to mark as main
                    // subitem comes from the first SMO act item that IsF003Item accepts, or else
                    // from the only entry of a one-entry case.
                    if (smoErrors.Count() == 0)
                    {
                        medReqItem.ReExpCompareResult.SetValueCore(0);
                        SCHET_SLUCH schetSluch = null;
                        SMO_ACT_ITEM smoActItem =
                            medReqItem
                                .SchetSluchAccomplished
                                .SmoActItems.Cast<SMO_ACT_ITEM>()
                                .FirstOrDefault(smoActItem_ => IsF003Item(smoActItem_));

                        if (smoActItem != null && smoActItem.OmsSchetSluch != null)
                        {
                            schetSluch = smoActItem.OmsSchetSluch;
                        }

                        if (schetSluch == null
                            && medReqItem.SchetSluchAccomplished.SchetSluchs.Count == 1)
                        {
                            schetSluch = medReqItem.SchetSluchAccomplished.SchetSluchs[0] as SCHET_SLUCH;
                        }

                        if (isMee)
                        {
                            // The MEE or EKMP flag is set in both branches, even when no SMO
                            // sanction was found.
                            medReqItem.IsMEE.SetValueCore(true);
                        }
                        else
                        {
                            medReqItem.IsEKMP.SetValueCore(true);
                        }

                        //добавляем ПС выбранного случая
                        medReqItem.MedicalReqestSubitems
                            .GetEntity(
                                schetSluch,
                                new AttributePath(MEDICAL_REQUEST_SUBITEM.sipSchetSluch)
                            )?.WriteValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);

                        // Printing.UpdateMEK runs after the flags and the main subitem are set.
                        Printing.UpdateMEK(medReqItem);


                    }
                    else if (smoErrors.Count() > 0)
                    {

                        // schetSluch is assigned only while it is still null. It becomes the first
                        // sanction's own entry if that sanction has one, else the case's first
                        // entry, and stays the same for all later sanctions.
                        SCHET_SLUCH schetSluch = null;
                        foreach (Entity item_ in smoErrors)
                        {
                            SCHET_SLUCH_SANK scSk = (SCHET_SLUCH_SANK)item_;

                            if ((schetSluch == null) && (scSk.SchetSluch != null))
                            {
                                schetSluch = scSk.SchetSluch;
                            }
                            if ((schetSluch == null) && (medReqItem.SchetSluchAccomplished.SchetSluchs.Count != 0))
                            {
                                schetSluch = medReqItem.SchetSluchAccomplished.SchetSluchs[0] as SCHET_SLUCH;
                            }
                            // The F014 reason is taken from the cached holder by the sanction's
                            // reason ID.
                            F014_DENY_REASON denyReason = F014DenyReasonHolder.CurrentHolder[scSk.S_OSN.F014DenyReasonID.Value];
                            // For a withholding sanction, each check below ends the whole command
                            // with a message. The checks are: a case error whose request item is
                            // not MEE when the current worker IsLPU, a MEK cost above zero, an
                            // EKMP cost above zero under MEE, or an MEE cost above zero under
                            // EKMP. Reasons added for earlier sanctions stay in memory.
                            if (scSk.IS_SANK.Value == true)
                            {
                                MEDICAL_ERROR mekError = medReqItem.SchetSluchAccomplished.MedicalErrors.Cast<MEDICAL_ERROR>().Where(me => !me.MedicalRequestItem.IsMEE.Value && IXRARIX.Entities.LocalConfiguration.CurrentWorker.IsLPU).FirstOrDefault();
                                if (mekError != null)
                                {
                                    MessageBox.Show(string.Format("По случаю {0} уже был проставлен отказ МЭК. См. заявку номер {1}", medReqItem.SchetSluchAccomplished.GetAttribueValue(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE), mekError.MedicalRequest.Number.Value), "Ошибка");
                                    return;
                                }
                                if (!medReqItem.MEKcost.IsNull() && medReqItem.MEKcost.Value > 0)
                                {
                                    MessageBox.Show("Сумма уже удержана по п.МЭК. Добавление нарушений запрещено!", "Ошибка");
                                    return;
                                }
                                if (isMee && !medReqItem.EKMPcost.IsNull() && medReqItem.EKMPcost.Value > 0)
                                {
                                    MessageBox.Show("Сумма уже удержана по ЭКМП. Добавление нарушений запрещено!", "Ошибка");
                                    return;
                                }
                                if (!isMee && !medReqItem.MEEcost.IsNull() && medReqItem.MEEcost.Value > 0)
                                {
                                    MessageBox.Show("Случай удержан по МЭЭ! Добавление нарушений запрещено!", "Ошибка");
                                    return;
                                }
                            }
                            if (schetSluch != null)
                            {
                                // TryAddReason is called with false as its last argument. When it
                                // succeeds for a withholding sanction, the first item error with
                                // the same F014 reason ID is made the main error.
                                if (ExpertiseHelper.TryAddReason(
                                    medReqItem,
                                    denyReason,
                                    isMee ? ExpertiseHelper.ExpertiseType.MEE : ExpertiseHelper.ExpertiseType.EKMP,
                                    schetSluch,
                                    false))
                                {
                                    if (scSk.IS_SANK.Value == true)
                                    {
                                        foreach (MEDICAL_ERROR me in medReqItem.MedicalErrors)
                                        {
                                            if (me.DenyReason.F014DenyReasonID.Value == denyReason.F014DenyReasonID.Value)
                                            {
                                                ExpertiseHelper.SelectAsMain(medReqItem, me, isMee ? ExpertiseHelper.ExpertiseType.MEE : ExpertiseHelper.ExpertiseType.EKMP);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When no entry could be found, the sanction is skipped with an
                                // error box and the loop continues.
                                MessageBox.Show("Не указан случай лечения", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        // After the loop, the result is 1 and the item is flagged MEE or EKMP.
                        medReqItem.ReExpCompareResult.SetValueCore(1);
                        if (isMee)
                        {
                            medReqItem.IsMEE.SetValueCore(true);
                            if (medReqItem.MedicalActMEE != null)
                            {
                                // The act sum is recomputed as the sum of MEEcost over every item
                                // of the MEE act, so item costs of 100 and 250 give 350.
                                medReqItem.MedicalActMEE.ActSum.SetValueCore(medReqItem.MedicalActMEE.MedicalRequestItemsMEE.Sum(mrimee => ((MEDICAL_REQUEST_ITEM)mrimee).MEEcost.Value));
                                medReqItem.MedicalActMEE.AcceptChanges();
                            }
                        }
                        else
                        {
                            medReqItem.IsEKMP.SetValueCore(true);
                            if (medReqItem.MedicalActEKMP != null)
                            {
                                // Same recomputation for the EKMP act, summing EKMPcost.
                                medReqItem.MedicalActEKMP.ActSum.SetValueCore(medReqItem.MedicalActEKMP.MedicalRequestItemsEKMP.Sum(mrimee => ((MEDICAL_REQUEST_ITEM)mrimee).EKMPcost.Value));
                                medReqItem.MedicalActEKMP.AcceptChanges();
                            }
                        }

                        //добавляем ПС выбранного случая
                        medReqItem.MedicalReqestSubitems
                            .GetEntity(
                                schetSluch,
                                new AttributePath(MEDICAL_REQUEST_SUBITEM.sipSchetSluch)
                            )?.WriteValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);

                        // As in the no-sanction branch, the entry's subitem is marked main before
                        // UpdateMEK runs.
                        Printing.UpdateMEK(medReqItem);
                    }
                    break;

                // Records that the expert disagrees with the SMO. The data loaded mirrors
                // ReExpMatch, plus the history number and diagnosis of the sanction and act-item
                // entries. ReExpCompareResult ends at 2, 3 or 4, or for EKMP also 1, depending on
                // whether an SMO sanction and an expert error exist and match.
                case "ReExpMismatch":
                    process.SendOnServer = false;
                    ExecuteStructure execStruct1 = new ExecuteStructure();
                    execStruct1.GetOrAddExecute(
                        new AttributePath(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished)
                        ).AddExecute(
                        F014DenyReasonHolder.CurrentHolder.GetDenyLexemAttributes(
                            out String mismatchAttributesError));
                    if (mismatchAttributesError != null)
                    {
                        MessageBox.Show(mismatchAttributesError,
                                       "Сбор атрибутов с лексем удержания",
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Warning);
                    }
                    MEDICAL_REQUEST_ITEM medReqItem1 = GetMedicalRequestItem_PAST(item);
                    medReqItem1.GetChildProperyy(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished);
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks,
                        SCHET_SLUCH_SANK.sipS_TIP));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks,
                        SCHET_SLUCH_SANK.sipS_OSN));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks,
                        SCHET_SLUCH_SANK.siaIS_SANK));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks,
                        SCHET_SLUCH_SANK.sipSchetSluch,
                        SCHET_SLUCH.siaNHISTORY));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks,
                        SCHET_SLUCH_SANK.sipSchetSluch,
                        SCHET_SLUCH.siaDS1));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
                        MEDICAL_ERROR.siaIsMainError));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
                        MEDICAL_ERROR.sichSanctionType));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
                        MEDICAL_ERROR.sipMedicalRequestItem));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors,
                        MEDICAL_ERROR.sipMedicalRequest,
                        MEDICAL_REQUEST.siaNumber));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.siaMEKcost));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.siaMEEcost));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.siaEKMPcost));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        MEDICAL_REQUEST.siaDate));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        MEDICAL_REQUEST.siaDateActs));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                        MEDICAL_REQUEST.sipF006ControlType,
                        F006_CONTROL_TYPE.sichControlType));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems,
                        SMO_ACT_ITEM.sipOmsSchetSluch,
                        SCHET_SLUCH.siaNHISTORY));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems,
                        SMO_ACT_ITEM.sipOmsSchetSluch,
                        SCHET_SLUCH.siaDS1));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                        SCHET_SLUCH_ACCOMPLISHED.sicSmoActItems,
                        SMO_ACT_ITEM.sipSmoAct,
                        SMO_ACT.sichActType));
                    medReqItem1.GetChildProperyy(new AttributePath(
                        MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems,
                        MEDICAL_REQUEST_SUBITEM.sipSchetSluch));

                    medReqItem1.InflateDataBinding(execStruct1);
                    medReqItem1.AcceptChanges(true, true, IsolationLevel.Snapshot);

                    // The first company settings entry supplies AutoSelectMainError. Any non-zero
                    // value is passed to TryAddReason as true.
                    COMPANY_SETTINGS cs = CompanySettingsHolder.CurrentHolder.List.First();
                    // A missing control type stops the command with an exception. Control type 1
                    // takes the MEE path and 2 the EKMP path. Any other value changes nothing.
                    if (medReqItem1.MedicalRequest.F006ControlType.ControlType.IsNull())
                    {
                        throw new Exception("В справочнике EXPERTISE_TYPE не заполнено поле вид экспертизы. Заполните поле согласно справочнику F006");
                    }
                    else if (medReqItem1.MedicalRequest.F006ControlType.ControlType.Value.Equals(1))
                    {
                        // MEE path: the SMO sanction is the first withholding sanction whose S_TIP
                        // code starts with 2 or 5.
                        SCHET_SLUCH_SANK smoSanction = medReqItem1.SchetSluchAccomplished.SchetSluchSanks.Cast<SCHET_SLUCH_SANK>().FirstOrDefault(
                            s => s.IS_SANK.Value &&
                            (s.S_TIP.Code.Value.ToString()[0].Equals('2') || s.S_TIP.Code.Value.ToString()[0].Equals('5'))
                            );
                        // The date from getDateForMedicalExpertiseItem bounds which reasons are
                        // offered.
                        DateTime date = CompanySettingsHolder.CurrentHolder.getDateForMedicalExpertiseItem(medReqItem1);

                        // Offered reasons have deny type code 2, begin on or before the date, and
                        // either end after the date or have no end. For example, a reason whose
                        // DATEEND equals the date is excluded, and one with a null DATEEND is
                        // kept.
                        Condition condition = new Condition(F014_DENY_REASON.siaDenyTypeCode, new Constant(2), ComparisonSigns.Equal, LogicalOperator.And) &
                                new Condition(F014_DENY_REASON.siaDATEBEG, new Constant(date), ComparisonSigns.LessOrEqual) &
                                (
                                new Condition(F014_DENY_REASON.siaDATEEND, new Constant(date), ComparisonSigns.Great)
                                |
                                new Condition(F014_DENY_REASON.siaDATEEND, new Constant(null))
                                );

                        // With no SMO sanction, the expert may pick any valid reason. Cancelling
                        // ends the case with nothing changed.
                        if (smoSanction == null)
                        {
                            var selConditionMed = new Condition("IXRARIX.F014_DENY_REASON");
                            selConditionMed.IsSearchAllWhenEmptyPath = true;
                            selConditionMed.Message = "Укажите нарушение";
                            selConditionMed.Precondition = condition;
                            F014_DENY_REASON denyReason =
                                Utils.SelectItem(selConditionMed) as F014_DENY_REASON;
                            if (denyReason != null)
                            {
                                // The chosen reason is fully loaded, with its deny types and their
                                // deny and sum lexems, before it is added.
                                denyReason.InflateDataBinding(new ExecuteStructure(EntityAttribute.All));
                                denyReason.GetChildProperyy(
                                    new AttributePath(F014_DENY_REASON.sicDenyTypes, EntityAttribute.All),
                                    new AttributePath(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, EntityAttribute.All),
                                    new AttributePath(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, EntityAttribute.All));
                                denyReason.AcceptChanges(false);

                                SCHET_SLUCH schetSluch = null;
                                // The entry is the first SMO act item of act type 1, else a
                                // non-withholding MEE sanction's entry, else the case's first
                                // entry. In a case with no entries it stays null.
                                SMO_ACT_ITEM smoActItem = medReqItem1.SchetSluchAccomplished.SmoActItems.Cast<SMO_ACT_ITEM>().FirstOrDefault(
                                     s => (s.SmoAct.ActType.Value.Equals(1))
                                    );

                                if (smoActItem != null && smoActItem.OmsSchetSluch != null)
                                {
                                    schetSluch = smoActItem.OmsSchetSluch;
                                }
                                else
                                {
                                    SCHET_SLUCH_SANK sanctionMee = medReqItem1.SchetSluchAccomplished.SchetSluchSanks.Cast<SCHET_SLUCH_SANK>().FirstOrDefault(
                                        s => !s.IS_SANK.Value &&
                                        (s.S_TIP.Code.Value.ToString()[0].Equals('2') || s.S_TIP.Code.Value.ToString()[0].Equals('5')));

                                    if (sanctionMee != null && sanctionMee.SchetSluch != null)
                                    {
                                        schetSluch = sanctionMee.SchetSluch;
                                    }
                                    else if (medReqItem1.SchetSluchAccomplished.SchetSluchs.Count != 0)
                                    {
                                        schetSluch = medReqItem1.SchetSluchAccomplished.SchetSluchs[0] as SCHET_SLUCH;
                                    }
                                }

                                // On success, the matching error becomes main, the result is set
                                // to 2, and the entry's subitem is marked main. A false return
                                // shows that the reason was already added.
                                if (ExpertiseHelper.TryAddReason(medReqItem1, denyReason, ExpertiseHelper.ExpertiseType.MEE, schetSluch, cs.AutoSelectMainError.Value != 0))
                                {
                                    foreach (MEDICAL_ERROR me in medReqItem1.MedicalErrors)
                                    {
                                        if (me.DenyReason.F014DenyReasonID.Value == denyReason.F014DenyReasonID.Value)
                                        {
                                            ExpertiseHelper.SelectAsMain(medReqItem1, me, ExpertiseHelper.ExpertiseType.MEE);
                                            break;
                                        }
                                    }

                                    medReqItem1.ReExpCompareResult.SetValueCore(2);
                                    medReqItem1.IsMEE.SetValueCore(true);
                                    medReqItem1.MedicalReqestSubitems
                                        .GetEntity(
                                            schetSluch,
                                            new AttributePath(MEDICAL_REQUEST_SUBITEM.sipSchetSluch)
                                        )?.WriteValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);

                                    Printing.UpdateMEK(medReqItem1);
                                }
                                else
                                {
                                    MessageBox.Show("Вы уже добавили такой дефект", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        else
                        {
                            // With an SMO sanction, a clause on the sanction's own reason ID is
                            // joined to the reason filter before the selection is shown.
                            condition = condition & new Condition(F014_DENY_REASON.siaF014DenyReasonID, new Constant(smoSanction.S_OSN.F014DenyReasonID.Value), true);
                            var selConditionMed = new Condition("IXRARIX.F014_DENY_REASON");
                            selConditionMed.IsSearchAllWhenEmptyPath = true;
                            selConditionMed.Message = "Укажите нарушение";
                            selConditionMed.Precondition = condition;
                            F014_DENY_REASON denyReason =
                                Utils.SelectItem(selConditionMed) as F014_DENY_REASON;

                            // If no reason is picked, the result is 3. The entry is the sanction's
                            // own or the case's first, and its subitem is marked main when such an
                            // entry exists.
                            if (denyReason == null)
                            {
                                medReqItem1.ReExpCompareResult.SetValueCore(3);
                                medReqItem1.IsMEE.SetValueCore(true);
                                SCHET_SLUCH schetSluch = smoSanction.SchetSluch ?? medReqItem1.SchetSluchAccomplished.SchetSluchs.Cast<SCHET_SLUCH>().FirstOrDefault();
                                if (schetSluch != null)
                                {
                                    medReqItem1.MedicalReqestSubitems
                                        .GetEntity(
                                            schetSluch,
                                            new AttributePath(MEDICAL_REQUEST_SUBITEM.sipSchetSluch)
                                        )?.WriteValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);
                                }

                                Printing.UpdateMEK(medReqItem1);
                            }
                            else
                            {
                                // A picked reason is added on the sanction's entry, or else the
                                // case's first. Success gives result 4, and a case with no entries
                                // only shows an error box.
                                denyReason.InflateDataBinding(new ExecuteStructure(EntityAttribute.All));
                                denyReason.GetChildProperyy(
                                    new AttributePath(F014_DENY_REASON.sicDenyTypes, EntityAttribute.All),
                                    new AttributePath(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, EntityAttribute.All),
                                    new AttributePath(F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, EntityAttribute.All));
                                denyReason.AcceptChanges(false);

                                SCHET_SLUCH schetSluch = null;
                                if (smoSanction.SchetSluch != null)
                                {
                                    schetSluch = smoSanction.SchetSluch;
                                }
                                else if (medReqItem1.SchetSluchAccomplished.SchetSluchs.Count != 0)
                                {
                                    schetSluch = medReqItem1.SchetSluchAccomplished.SchetSluchs[0] as SCHET_SLUCH;
                                }

                                if (schetSluch != null)
                                {
                                    if (ExpertiseHelper.TryAddReason(medReqItem1, denyReason, ExpertiseHelper.ExpertiseType.MEE, schetSluch, cs.AutoSelectMainError.Value != 0))
                                    {
                                        foreach (MEDICAL_ERROR me in medReqItem1.MedicalErrors)
                                        {
                                            if (me.DenyReason.F014DenyReasonID.Value == denyReason.F014DenyReasonID.Value)
                                            {
                                                ExpertiseHelper.SelectAsMain(medReqItem1, me, ExpertiseHelper.ExpertiseType.MEE);
                                                break;
                                            }
                                        }

                                        medReqItem1.ReExpCompareResult.SetValueCore(4);
                                        medReqItem1.IsMEE.SetValueCore(true);
                                        medReqItem1.MedicalReqestSubitems
                                            .GetEntity(
                                                schetSluch,
                                                new AttributePath(MEDICAL_REQUEST_SUBITEM.sipSchetSluch)
                                            )?.WriteValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);

                                        Printing.UpdateMEK(medReqItem1);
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
                    else if (medReqItem1.MedicalRequest.F006ControlType.ControlType.Value.Equals(2))
                    {
                        // EKMP path: the SMO sanction is the first withholding sanction whose
                        // S_TIP code starts with 3, 4, 7 or 8.
                        SCHET_SLUCH_SANK sanction = medReqItem1.SchetSluchAccomplished.SchetSluchSanks.Cast<SCHET_SLUCH_SANK>().FirstOrDefault(
                            s => s.IS_SANK.Value ? (s.S_TIP.Code.Value.ToString()[0].Equals('3') ||
                            s.S_TIP.Code.Value.ToString()[0].Equals('4') ||
                            s.S_TIP.Code.Value.ToString()[0].Equals('7') ||
                            s.S_TIP.Code.Value.ToString()[0].Equals('8')) : false);

                        // The entry is the sanction's own, else the first SMO act item of act type
                        // 2, else a non-withholding EKMP sanction's entry, else the case's first
                        // entry.
                        SCHET_SLUCH schetSluch = null;

                        if (sanction != null && sanction.SchetSluch != null)
                        {
                            schetSluch = sanction.SchetSluch;
                        }
                        else
                        {
                            SMO_ACT_ITEM smoActItem = medReqItem1.SchetSluchAccomplished.SmoActItems.Cast<SMO_ACT_ITEM>().FirstOrDefault(
                                 s => (s.SmoAct.ActType.Value.Equals(2))
                                );

                            if (smoActItem != null && smoActItem.OmsSchetSluch != null)
                            {
                                schetSluch = smoActItem.OmsSchetSluch;
                            }
                            else
                            {
                                SCHET_SLUCH_SANK sanctionEK = medReqItem1.SchetSluchAccomplished.SchetSluchSanks.Cast<SCHET_SLUCH_SANK>().FirstOrDefault(
                                    s => s.IS_SANK.Value ? false : (s.S_TIP.Code.Value.ToString()[0].Equals('3') ||
                                    s.S_TIP.Code.Value.ToString()[0].Equals('4') ||
                                    s.S_TIP.Code.Value.ToString()[0].Equals('7') ||
                                    s.S_TIP.Code.Value.ToString()[0].Equals('8')));

                                if (sanctionEK != null && sanctionEK.SchetSluch != null)
                                {
                                    schetSluch = sanctionEK.SchetSluch;
                                }
                                else if (medReqItem1.SchetSluchAccomplished.SchetSluchs.Count != 0)
                                {
                                    schetSluch = medReqItem1.SchetSluchAccomplished.SchetSluchs[0] as SCHET_SLUCH;
                                }
                            }
                        }

                        // The expert enters errors in SchetSluchEKMPForm, opened as a WPF window
                        // on the chosen entry with the request item as data. The code below reads
                        // the item's errors after Run.
                        SchetSluchEKMPForm schetForm = new SchetSluchEKMPForm(schetSluch);
                        schetForm.DataObject = medReqItem1;
                        var firstWindow = schetForm.CreateWpfWindow(true);
                        firstWindow.Run();

                        if (medReqItem1.MedicalActEKMP != null)
                        {
                            // The EKMP act sum is recomputed as the sum of EKMPcost over every
                            // item of the act.
                            medReqItem1.MedicalActEKMP.ActSum.SetValueCore(medReqItem1.MedicalActEKMP.MedicalRequestItemsEKMP.Sum(mriekmp => ((MEDICAL_REQUEST_ITEM)mriekmp).EKMPcost.Value));
                            medReqItem1.MedicalActEKMP.AcceptChanges();
                        }

                        // defect is the first item error flagged as main. It is null when the
                        // expert set no main error.
                        MEDICAL_ERROR defect = medReqItem1.MedicalErrors.Cast<MEDICAL_ERROR>().FirstOrDefault(i => (i.IsMainError.Value).Equals(true));

                        // Without an SMO sanction, a main error gives result 2. With no main
                        // error, nothing is set or updated.
                        if (sanction == null)
                        {
                            if (defect != null)
                            {
                                medReqItem1.ReExpCompareResult.SetValueCore(2);
                                medReqItem1.IsEKMP.SetValueCore(true);
                                //Добавляем ПС выбранного случая
                                medReqItem1.MedicalReqestSubitems
                                    .GetEntity(
                                        schetSluch,
                                        new AttributePath(MEDICAL_REQUEST_SUBITEM.sipSchetSluch)
                                    )?.WriteValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);
                                Printing.UpdateMEK(medReqItem1);
                            }
                        }
                        else
                        {
                            // With an SMO sanction but no main error, the result is 3. The entry's
                            // subitem is still marked, and UpdateMEK still runs.
                            if (defect == null)
                            {
                                medReqItem1.ReExpCompareResult.SetValueCore(3);
                                medReqItem1.IsEKMP.SetValueCore(true);
                            }
                            else
                            {
                                // The reasons are compared by primary key. The result is 1 (shown
                                // as "Совпало") only when the main error holds the same reason
                                // as the sanction, and 4 otherwise.
                                if (!Object.Equals(defect.DenyReason?.PrimaryKey, sanction.S_OSN?.PrimaryKey))
                                {
                                    medReqItem1.ReExpCompareResult.SetValueCore(4);
                                }
                                else
                                {
                                    medReqItem1.ReExpCompareResult.SetValueCore(1);
                                    MessageBox.Show("Добавленное нарушение совпадает с нарушением СМО. Результат сравнения - Совпало", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }

                                medReqItem1.IsEKMP.SetValueCore(true);
                            }
                            //добавляем ПС выбранного случая
                            medReqItem1.MedicalReqestSubitems
                                .GetEntity(
                                    schetSluch,
                                    new AttributePath(MEDICAL_REQUEST_SUBITEM.sipSchetSluch)
                                )?.WriteValue(MEDICAL_REQUEST_SUBITEM.siaMainSubItem, true);

                            Printing.UpdateMEK(medReqItem1);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true when the act item's SMO act has ActType 1. ReExpMatch uses it to pick the
        /// entry of a case without matching sanctions.
        /// </summary>
        private static bool IsF003Item(SMO_ACT_ITEM smoActItem_)
        {
            return smoActItem_.SmoAct.ActType.Value.Equals(1);
        }
    }
}
