/*
 * Turns OMS bills into zipped XML packages, either sending one bill to a data bus or building a
 * batch of downloadable archives, and builds per-bill act archives for a date range. Execute
 * checks the process type, and each branch builds its own query and output. Every package is
 * produced by UnloadPackageProcess.LoadPackageFileStream, fed by the stored procedure name that
 * SpReplaceDictionary maps from "sp_GetSchetOmsXml". The two batch branches report progress
 * through SetProcessStage and end by handing a name-to-bytes map to
 * ProcessUnloadHelper.SetContentProcessOutput.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using System.Threading;
using IXRARIX.Entities;
using IXRARIX.Entities.ViewModels;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Functions;
using IXRARIX.Entities.ViewModels.Exam;
using IXRARIX.Entities.ViewModels.UnloadSchet;
using IXRARIX.Entities.Barcode.Export;
using Barcode.Enum;
using IES.BarcodeLib.EAN128;
using RaldaVia.Tools.Transform;
using IXRARIX.Entities.Barcode.Scanner;
using IXRARIX.Entities.Barcode;
using IXRARIX.Entities.ViewModels.SMO;
using IXRARIX.Entities.FILE;
using IES.SchetUnloadPackage;
using IES.UnloadPackage;
using StoredProcedures;

namespace Processes.SchetUnload
{
    internal class SchetUnloadToDataBusHandler : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Declares the three process types this handler answers. Only SchetUnloadToDataBus is
        /// bound to the "IES.OMS_SCHET" entity type; the other two pass null.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessDefinitions()
        {
            return new List<ProcessModel.ProcessDescriptor>()
            {
                new ProcessModel.ProcessDescriptor("SchetUnloadToDataBus", "IES.OMS_SCHET"),
                new ProcessModel.ProcessDescriptor("UnloadSchetProcess", null),
                new ProcessModel.ProcessDescriptor("UnloadActsProcess", null)
            };
        }

        public override void Execute(RaldaVia.Common.Process InProcess, ProcessOutput InOutput)
        {
            // The branches are separate ifs rather than else-ifs, but each tests a different
            // ProcessType, so at most one runs. A SchetUnloadToDataBus process whose parameter is
            // not an OMS_SCHET does nothing.
            if (InProcess.ProcessType == "SchetUnloadToDataBus" && InProcess.ProcessParameter is OMS_SCHET)
            {
                OMS_SCHET schet = (OMS_SCHET)InProcess.ProcessParameter;

                // The attribute list is loaded and FILENAME added before Refresh, so that the
                // refresh fetches the values the archive name below depends on.
                schet.LoadAttributes(new AttributeList(new GEst.Expression.Path(IXRARIX.Entities.SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName)));

                schet.Attributes.Add(OMS_SCHET.siaFILENAME);

                schet.Refresh();

                ExportRequest request = new ExportRequest();

                request.ConfigSection = "SMOUnload";

                request.Archive = new ZipModel.ZipArchive();

                request.Archive.Filename = schet.FILENAME.Trim() + ".zip";

                string storedProcedure = SpReplaceDictionary.Instance.Replace("sp_GetSchetOmsXml");

                List<FileAttachment> files = UnloadPackageProcess.LoadPackageFileStream(schet, storedProcedure, request.Archive.Filename, false);

                UnloadPackageProcess.AddFilesToStream(request.Archive, files);

                DispatchContext dispatcher = new DispatchContext();

                // The company settings, and with them the data bus address, are looked up by the
                // name of the identity on the current thread.
                COMPANY_SETTINGS setting = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValue(Thread.CurrentPrincipal.Identity.Name);

                dispatcher.Send(setting.DataBusAddress.Trim(), ServerContext.Current.Name.Trim(), request, "Schet", true, Delivery.DeliveryMode.Default);
            }

            if (InProcess.ProcessType == "UnloadSchetProcess")
            {
                InProcess.SetProcessStage(0, "Выгрузка счетов...");

                UnloadSchetSettings unloadSettings = (UnloadSchetSettings)InProcess.GetArgument("UnloadSchetSettingsParam");

                // With nothing to unload, the branch returns before any output content is set.
                if (unloadSettings.TypeOfUnloadObjects == UnloadType.None)
                {
                    return;
                }

                if (unloadSettings.SchetType == null)
                {
                    // Gives a fallback bill type when the caller supplied none. The acts branch
                    // filters on the same constant, 693.
                    unloadSettings.SchetType = new UnloadSchetType(693, "ОМС счёт");
                }

                ConditionGroup filter = new ConditionGroup();

                filter.Add(new FilterModel.FilterCondition(
                            SCHET.sichSchetType,
                            new ValueModel.ConstantValue(unloadSettings.SchetType.Value)));

                filter.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(SCHET.silReestrCloseInfo,
                            REESTR_CLOSE_INFO.siaCloseDate), new ValueModel.ConstantValue(unloadSettings.CloseDateStart),
                        ComparisonOperator.GreaterThanOrEquals));

                // Adding one day to the end bound and comparing with <= keeps bills closed at any
                // time on the end day. The time of day in CloseDateEnd is kept, because no .Date
                // is applied here.
                filter.Add(new FilterModel.FilterCondition(
                            new GEst.Expression.Path(SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate),
                            new ValueModel.ConstantValue(unloadSettings.CloseDateEnd.AddDays(1)),
                                ComparisonOperator.LessThanOrEquals));

                if (!string.IsNullOrEmpty(unloadSettings.CombinationWordInFilter))
                {
                    ExpressionCore.PathSegment combinationFilter = GEst.Filter.CombinationFilterHelper.GetCombinationFilter(unloadSettings.CombinationWordInFilter);
                    // The caller's extra conditions become the children of the combination node,
                    // for example an AND or OR group, which is then added to the main filter.
                    combinationFilter.AddRange(unloadSettings.Parameters);

                    filter.Add(combinationFilter);
                }

                QueryModel.EntityQuery query = new QueryModel.EntityQuery(unloadSettings.SchetType.Value.Entity.EntityName, filter);

                AttributeList attributes = new AttributeList();

                // Both orderings can be applied. CODE_MO is added first when both flags are set.
                if (unloadSettings.isOnlyUnloadingWithExamCodes)
                {
                    query.Order(new GEst.Expression.Path(new EntityTypeLookup.EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO));
                }

                if (unloadSettings.isOnlyUnloadingWithVisitServiceCodes)
                {
                    query.Order(new GEst.Expression.Path(new EntityTypeLookup.EntityReference("IES.OMS_SCHET"), OMS_SCHET.sipPLAT));
                }

                attributes.AddRange(unloadSettings.GetGroupByColumns(null));

                attributes.Add(new GEst.Expression.Path(OMS_SCHET.siaFILENAME));

                query.Attributes = attributes;

                Dictionary<string, byte[]> content = new Dictionary<string, byte[]>();

                QueryResult collection = query.Select();

                int i = 0;

                foreach (OMS_SCHET item in collection)
                {
                    i++;
                    // i is incremented first, so progress reaches 100 on the last item. Integer
                    // division truncates: item 3 of 8 gives 37.
                    int percent = (i * 100) / collection.Count;

                    InProcess.SetProcessStage(percent, $"Выгрузка счетов... {item.FILENAME.Trim()}");

                    ZipModel.ZipArchive newFile = new ZipModel.ZipArchive();

                    newFile.Filename = item.FILENAME.Trim() + ".zip";

                    string storedProcedure = SpReplaceDictionary.Instance.Replace("sp_GetSchetOmsXml");

                    List<FileAttachment> firstFiles = UnloadPackageProcess.LoadPackageFileStream(item, storedProcedure, newFile.Filename, true);
                    // The archive is renamed after the first file the package returns, so
                    // LoadPackageFileStream must return at least one file here. The earlier name
                    // only served as input to that call.
                    newFile.Filename = Path.GetFileNameWithoutExtension(firstFiles[0].FileName) + ".zip";

                    UnloadPackageProcess.AddFilesToStream(newFile, firstFiles);

                    // One archive may be stored under several output names. Each name gets its own
                    // byte copy from ToArray.
                    foreach (string fileName in unloadSettings.GetUnloadFileNames(item, newFile.Filename))
                    {
                        string key = fileName;

                        // On a name clash, a timestamp is inserted before the extension, for
                        // example "x.zip" becoming "x - <now>.zip". The check repeats until the
                        // key is free.
                        while (content.ContainsKey(key))
                        {
                            key = $"{Path.GetFileNameWithoutExtension(key)} - {ProcessUnloadHelper.CurrentDateTimeNow()}{Path.GetExtension(key)}";
                        }

                        content.Add(key, newFile.ToArray());
                    }
                }

                InProcess.SetProcessStage(100, "Процесс завершен!");

                ProcessUnloadHelper.SetContentProcessOutput(InOutput, InProcess, content);
                return;
            }

            if (InProcess.ProcessType == "UnloadActsProcess")
            {
                // Unlike the data bus branch, this one takes the first company settings entry
                // rather than looking one up by user name.
                COMPANY_SETTINGS setting = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];

                InProcess.SetProcessStage(0, "Выгрузка актов...");

                DateTime DateBegin = (DateTime)InProcess.GetArgument("DateBegin");
                DateTime DateEnd = (DateTime)InProcess.GetArgument("DateEnd");

                QueryModel.EntityQuery coll = new QueryModel.EntityQuery("IES.OMS_SCHET");

                ConditionGroup filter = new ConditionGroup();
                filter.Add(new FilterModel.FilterCondition(IXRARIX.Entities.SCHET.sichSchetType, new ValueModel.ConstantValue(693)));

                filter.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.SCHET.silReestrCloseInfo,
                IXRARIX.Entities.REESTR_CLOSE_INFO.siaCloseDate), new ValueModel.ConstantValue(DateBegin.Date), ComparisonOperator.GreaterThanOrEquals));

                // Only DateBegin is cut to midnight. The end bound is DateEnd plus one day with
                // its time kept, compared with <=.
                filter.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.SCHET.silReestrCloseInfo,
                IXRARIX.Entities.REESTR_CLOSE_INFO.siaCloseDate), new ValueModel.ConstantValue(DateEnd.AddDays(1)), ComparisonOperator.LessThanOrEquals));

                coll.Filter = filter;

                AttributeList attributes = new AttributeList();
                attributes.Add(new GEst.Expression.Path(OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD));
                attributes.Add(new GEst.Expression.Path(OMS_SCHET.siaFILENAME));
                attributes.Add(new GEst.Expression.Path(IXRARIX.Entities.SCHET.siaNSCHET));

                coll.Attributes = attributes;

                // Sorting by CODE_MO groups the acts of the same medical organisation together in
                // the output.
                coll.Order(OMS_SCHET.sipCODE_MO);

                QueryResult list = coll.Select();

                Hashtable Content = new Hashtable();

                int i = 0;

                foreach (OMS_SCHET item in list)
                {
                    // Progress is computed before i is incremented, so the first act shows 0%. i
                    // only counts bills that have a CODE_MO, so it also serves as the sequence
                    // number in the archive name, starting at 0.
                    int percent = (i * 100) / list.Count;
                    if (item.CODE_MO != null)
                    {
                        InProcess.SetProcessStage(percent, $"Выгрузка акта в МО {item.CODE_MO.MCOD.Trim()} для счета № {item.NSCHET.Trim()}");

                        string isVMP = string.Empty;

                        // The first letter of the trimmed FILENAME picks a suffix for the protocol
                        // name. Any other letter, or an empty name, leaves the suffix empty.
                        if (!string.IsNullOrEmpty(item.FILENAME) && item.FILENAME.Trim()[0] == 'T')
                        {
                            isVMP = " ВМП";
                        }
                        else if (!string.IsNullOrEmpty(item.FILENAME) && item.FILENAME.Trim()[0] == 'D')
                        {
                            isVMP = " Диспансеризация";
                        }
                        else if (!string.IsNullOrEmpty(item.FILENAME) && item.FILENAME.Trim()[0] == 'C')
                        {
                            isVMP = " ЗНО";
                        }

                        string name = $"{item.CODE_MO.MCOD.Trim()}-№{item.NSCHET.Trim()}-{i} Протокол{isVMP}";

                        ExportRequest request = new ExportRequest();
                        request.ConfigSection = "SMOUnload";
                        request.Archive = new ZipModel.ZipArchive();
                        request.Archive.Filename = name + ".zip";

                        Dictionary<string, byte[]> actContent = Logic.GetOmsSchetPersonNominalActContents(
                            item,
                            Logic.GetUnloadSchetSettings(setting).SchetUnloadSettings,
                            null);

                        // An act that produces more than one content entry throws, which aborts
                        // the whole unload rather than skipping that bill.
                        if (actContent.Count > 1)
                        {
                            throw new Exception("Акт с дополнительными суммами не должен выгружаться");
                        }

                        // The act archive name uses FILENAME, which the checks above allow to be
                        // null; a null FILENAME gives the name "A.zip".
                        request.Archive.Files.Add(new FileAttachment($"A{item.FILENAME?.Trim()}.zip", actContent.First().Value));
                        // The spreadsheet is named after the act entry's key with its extension
                        // replaced by .xls. Its content is the string value of the bill's
                        // "SCHET_ACT_MEK" attribute.
                        request.Archive.Files.Add(new FileAttachment(Path.GetFileNameWithoutExtension(actContent.First().Key) + ".xls",
                                item.StringValue("SCHET_ACT_MEK")));
                        request.Archive.Files.Add(new FileAttachment("PersSchet.xls", item.StringValue("SchetReeMain")));

                        // Each finished act archive is stored in the shared Hashtable under the
                        // archive file name, and that table becomes the process output.
                        ProcessUnloadHelper.AddElementDictionary(Content, request.Archive.Filename, request.Archive.ToArray());

                        i++;
                    }
                }

                InProcess.SetProcessStage(100, "Процесс завершен!");

                ProcessUnloadHelper.SetContentProcessOutput(InOutput, InProcess, Content);
            }
        }
    }
}
