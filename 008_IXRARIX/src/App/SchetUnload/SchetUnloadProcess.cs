using GEst.Expression;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXRARIX.Entities;
using RaldaVia.Entities;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using RaldaVia.SDProcessing;

namespace App.SchetUnload
{
    partial class SchetUnloadProcess : ProcessBase
    {
        static SchetUnloadProcess()
        {
            // Every run of this process is dispatched through this one handler; GetProcessSteps
            // lists the step kinds that handleProcess switches on.
            processHandlerId = new HolderReference("IES", "SchetUnloadToDataBusProcessHandler");
        }

        public override List<ProcessStep> GetProcessSteps()
        {
            return new List<ProcessStep>
            {
                new ProcessStep("SchetUnloadToDataBus", "IES.OMS_SCHET"),
                new ProcessStep("UnloadSchetsProcess", null),
                new ProcessStep("UnloadActsProcess", null)
            };
        }

        public override void handleProcess(Process process, ProcessOutput processOutput)
        {
            if ("SchetUnloadToDataBus".Equals(process.getKind()) && process.getCurrentRootObject() is OMS_SCHET)
            {
                OMS_SCHET schet = (OMS_SCHET)process.getCurrentRootObject();
                objectsAssistant.fillProperty(schet, new DiagramContext(new Path(SCHET.silSchetFile, FILE.siaName)));
                filePathUtils.fixUnixPath(schet, OMS_SCHET.siaFILENAME);
                schetsAssistant.setPersSchetFileNamePars(schet);
                ReportJob reportJob = new ReportJob();
                reportJob.kind = "SMOUnload";
                reportJob.fileInfo = new ReportFileInfo();
                reportJob.fileInfo.zipArchiveName = schet.getSCCODE() + ".zip";
                string sp_name = ServersUtils.getStoreProcedureName(WellKnownSchema.IES, "sp_GetSchetOmsXml");
                // The final argument is false here, but true in the batch unload, which then
                // renames the archive after the first generated file.
                List<FileCreateStruct> fileStructs = dataAssistantXml.fillCreateFileStructs(schet, sp_name, reportJob.fileInfo.zipArchiveName, false);
                reportJob.fileInfo.addReportUse(fileStructs);
                FileCreatorHelper fileCreatorHelper = new FileCreatorHelper();
                COMPANY_SETTINGS companySettings = ((DiagramTable<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).getEntity(ServerContext.getCurrent().getCompanyId().ToString());
                // The sender is the company's own code and the receiver is the data-bus insurer;
                // the file is marked PROCESSED as soon as it is created.
                fileCreatorHelper.createFile(companySettings.getSenderCode(), FileCreatorHelper.getDataBusSmo().getSMOCOD(), reportJob, "Schet", true, ProcessStatusEnum.PROCESSED);
            }

            else if ("UnloadSchetsProcess".Equals(process.getKind()))
            {
                processAssistant.setCurrentAction(process, 0, "Выгрузка счетов...");
                DateTime dt1 = (DateTime)processAssistant.getParameterValue(process, "DateBegin");
                DateTime dt2 = (DateTime)processAssistant.getParameterValue(process, "DateEnd");
                ChangeContext query = new ChangeContext("IES.OMS_SCHET");
                GroupExpression expr = new GroupExpression();
                expr.add(new CompareExpression(SCHET.sichSchetType, new IdFilter(693)));
                expr.add(new CompareExpression(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new IdFilter(dt1.Date), CompareOperator.GreaterOrEqual));
                // The upper bound is the day after DateEnd with a strict Less, so closings on the
                // end day itself are included. Example: DateEnd 31.01 14:00 gives the bound 01.02
                // 14:00; DateBegin is cut to midnight by .Date, but DateEnd keeps its time of day.
                expr.add(new CompareExpression(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new IdFilter(dt2.AddDays(1)), CompareOperator.Less));
                query.selectionExpression = expr;
                DiagramContext da = new DiagramContext(new Path(OMS_SCHET.sipPLAT, F002_SMO.siaSMOCOD));
                da.add(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                da.add(new Path(OMS_SCHET.siaFILENAME));
                query.addToSelection(da);
                // Grouping by payer and clinic makes the rows arrive grouped, so each clinic's
                // archives are added one after another.
                query.groupingProperties.Add(OMS_SCHET.sipPLAT);
                query.groupingProperties.Add(OMS_SCHET.sipCODE_MO);
                Hashtable map = new Hashtable();
                Session list = query.elements();
                int index = 0;
                foreach (OMS_SCHET schet in list)
                {
                    index++;
                    // Progress is computed after incrementing, so the last invoice reports exactly
                    // 100. Integer division: 3 of 7 gives 42.
                    int procent = (index * 100) / list.Count;
                    // Invoices without a clinic or a payer are skipped silently and get no entry
                    // in the result.
                    if (schet.getCODE_MO() != null && schet.getOMS_PLAT() != null)
                    {
                        String recvSmoCod = schet.getOMS_PLAT().getSMOCOD();
                        processAssistant.setCurrentAction(process, procent, "Выгрузка счетов... " + schet.getOMS_PLAT().getSMOCOD() + " -> " + schet.getCODE_MO().getMCOD());
                        Hashtable stb;
                        Hashtable filesHtb;
                        if (!map.ContainsKey(recvSmoCod))
                        {
                            filesHtb = new Hashtable();
                            stb = new Hashtable() { { "REPORT", null }, { "FILES", filesHtb } };
                            map.Add(recvSmoCod, stb);
                        }
                        else
                        {
                            stb = (Hashtable)map[recvSmoCod];
                            filesHtb = (Hashtable)stb["FILES"];
                        }
                        ReportJob reportJob = new ReportJob();
                        reportJob.kind = "SMOUnload";
                        reportJob.fileInfo = new ReportFileInfo();
                        reportJob.fileInfo.zipArchiveName = schet.getSCCODE() + ".zip";
                        string sp_name = ServersUtils.getStoreProcedureName(WellKnownSchema.IES, "sp_GetSchetOmsXml");
                        List<FileCreateStruct> fileStructs = dataAssistantXml.fillCreateFileStructs(schet, sp_name, reportJob.fileInfo.zipArchiveName, true);
                        // The archive name first set from SCCODE is replaced by the name of the
                        // first generated file. This assumes fillCreateFileStructs returns at
                        // least one entry, or indexing [0] throws.
                        reportJob.fileInfo.zipArchiveName = System.IO.Path.GetFileNameWithoutExtension(fileStructs[0].fileName) + ".zip";
                        reportJob.fileInfo.addReportUse(fileStructs);
                        List<DictionaryEntry> list2 = null;
                        if (!filesHtb.ContainsKey(schet.getCODE_MO().ToString()))
                        {
                            list2 = new List<DictionaryEntry>();
                            filesHtb.Add(schet.getCODE_MO().ToString(), list2);
                        }
                        else
                        {
                            list2 = (List<DictionaryEntry>)filesHtb[schet.getCODE_MO().ToString()];
                        }
                        // Result shape: map[insurer SMOCOD] -> { "REPORT": null, "FILES": { clinic
                        // key -> list of (archive name, file content) } }. Each clinic's archives
                        // keep their query order.
                        list2.Add(new DictionaryEntry(reportJob.fileInfo.zipArchiveName, fileHandler.openFile(reportJob.fileInfo)));
                    }
                }
                processAssistant.setCurrentAction(process, 100, "Процесс завершен!");
                outputAssistant.addEntry(processOutput, process, map);
            }

            else if ("UnloadActsProcess".Equals(process.getKind()))
            {
                // Acts take the medical-organisation type from the first company settings entry,
                // while the data-bus step looks settings up by the current company id.
                COMPANY_SETTINGS cs = ((DiagramTable<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).getEntities()[0];
                processAssistant.setCurrentAction(process, 0, "Выгрузка актов...");
                DateTime dt1 = (DateTime)processAssistant.getParameterValue(process, "DateBegin");
                DateTime dt2 = (DateTime)processAssistant.getParameterValue(process, "DateEnd");
                ChangeContext query = new ChangeContext("IES.OMS_SCHET");
                GroupExpression expr = new GroupExpression();
                expr.add(new CompareExpression(SCHET.sichSchetType, new IdFilter(693)));
                expr.add(new CompareExpression(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new IdFilter(dt1.Date), CompareOperator.GreaterOrEqual));
                expr.add(new CompareExpression(new Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate), new IdFilter(dt2.AddDays(1)), CompareOperator.Less));
                query.selectionExpression = expr;
                DiagramContext da = new DiagramContext();
                da.add(new Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                da.add(new Path(OMS_SCHET.siaFILENAME));
                da.add(new Path(SCHET.siaNSCHET));
                query.addToSelection(da);
                query.groupingProperties.Add(OMS_SCHET.sipCODE_MO);
                Session list1 = query.elements();
                Hashtable map = new Hashtable();
                int count = 0;
                foreach (OMS_SCHET sc in list1)
                {
                    // Here count is read before it is incremented, and it only grows for invoices
                    // with a clinic, so progress stays below 100 until the final call after the
                    // loop.
                    var procent = (count * 100) / list1.Count;
                    if (sc.getCODE_MO() != null)
                    {
                        processAssistant.setCurrentAction(process, procent, "Выгрузка акта в МО " + sc.getCODE_MO().getMCOD() + " для счета № " + sc.getNSCHET());
                        string zapType = string.Empty;
                        // The first letter of SCCODE selects the protocol label; any other letter,
                        // or an empty code, leaves the label empty.
                        if (!string.IsNullOrEmpty(sc.getSCCODE()) && sc.getSCCODE()[0] == 'T')
                        {
                            zapType = " ВМП";
                        }
                        else if (!string.IsNullOrEmpty(sc.getSCCODE()) && sc.getSCCODE()[0] == 'D')
                        {
                            zapType = " Диспансеризация";
                        }
                        else if (!string.IsNullOrEmpty(sc.getSCCODE()) && sc.getSCCODE()[0] == 'C')
                        {
                            zapType = " ЗНО";
                        }
                        // count is added to the name so that two invoices with the same clinic and
                        // number still produce different archive names; map.Add would throw on a
                        // duplicate key.
                        string acFileName = $"{sc.getCODE_MO().getMCOD()}-№{sc.getNSCHET()}-{count} Протокол{zapType}";
                        ReportJob actReportJob = new ReportJob();
                        actReportJob.kind = "SMOUnload";
                        actReportJob.fileInfo = new ReportFileInfo();
                        actReportJob.fileInfo.zipArchiveName = acFileName + ".zip";
                        Dictionary<string, byte[]> dicSred = dataAssistantXml.getSchetActXml(sc, cs.getMO_MOTYPE().getCODE(), null);
                        // An act that comes back with more than one part fails the whole unload
                        // instead of being skipped. Exactly one part is then expected, and First()
                        // reads it.
                        if (dicSred.Count > 1)
                        {
                            throw new Exception("Акт с дополнительными суммами не должен выгружаться");
                        }
                        actReportJob.fileInfo.fileBaseName.Add(new FileCreateStruct($"A{sc.getSCCODE()}.zip", dicSred.First().Value));
                        // The MEK protocol spreadsheet takes its base name from the act XML key,
                        // so the two files pair up inside the package.
                        actReportJob.fileInfo.fileBaseName.Add(new FileCreateStruct(System.IO.Path.GetFileNameWithoutExtension(dicSred.First().Key) + ".xls", fileHandler.openFile(sc, "SCHET_ACT_MEK")));
                        actReportJob.fileInfo.fileBaseName.Add(new FileCreateStruct("PersSchet.xls", fileHandler.openFile(sc, "SchetReeMain")));
                        map.Add(actReportJob.fileInfo.zipArchiveName, fileHandler.openFile(actReportJob.fileInfo));
                        count++;
                    }
                }
                processAssistant.setCurrentAction(process, 100, "Процесс завершен!");
                outputAssistant.addEntry(processOutput, process, map);
            }
        }
    }
}
