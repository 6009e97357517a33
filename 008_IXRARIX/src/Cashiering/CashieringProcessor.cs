/*
 * Splits a loaded bill (OMS_SCHET) into new bills, one per active insurer found on its records.
 * The ProcessingType parameter picks one of three modes. Each mode follows the same path: it
 * builds a mapping of the data paths to load, loads the bill under snapshot isolation and opens a
 * second process in a transaction. It then walks the bill's records, creating a new bill for each
 * insurer code the first time that code is seen (through CreateSmoOmsSchet, plus an act from
 * CreateSchetAct in two modes). Each record is repointed at its new bill, and every create or
 * update state goes on the second process, which is queued asynchronously. Report-script requests
 * for the bills are logged or queued last, and operationGuard holds the mode name while its branch
 * runs.
 */
namespace Cashiering
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using GEst.Expression;
    using RaldaVia.Common;
    using RaldaVia.Common.Logging;
    using IXRARIX.Entities;

    // Раскассировка счетов по СМО
    internal class CashieringProcessor : ExportStepBase
    {
        /// <summary>
        /// Filled in the constructor; each branch adds its mode name before its work and removes it
        /// in its finally block, so a name stays in the list only while that branch runs.
        /// </summary>
        private readonly StringList<string> operationGuard;

        /// <summary>
        /// The three mode checks are separate ifs, not else-ifs, and each compares ProcessingType
        /// exactly and case-sensitively, so only a value equal to one of the three names does any
        /// work.
        /// </summary>
        public override void Execute(Process process, ProcessOutput outputParameters)
        {
            if (Convert.ToString(process.ProcessingParams["ProcessingType"]) == "EconomistCashiering")
            {
                // The pattern match skips the whole branch without error when ProcessingObject is
                // missing, null or not an OMS_SCHET.
                if (process.GetParameterOrDefault<object>("ProcessingObject") is OMS_SCHET omsSchet)
                {
                    try
                    {
                        // Added before any loading, so the finally block below removes it on both
                        // success and failure.
                        operationGuard.Add("EconomistCashiering");

                        #region Раскакиировка по СМО
                        // The paths cover what the loop below reads: each record's insurer and its
                        // IsActive flag, the bill file and sum that are saved with the source, the
                        // act and closing info, and each case's payments and act-item flag.
                        var dataDef = new EntityMapping();
                        dataDef.Add(EntityMeta.MappingKind.Standard);
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sipSMO,
                                                                     F002_SMO.siaIsActive }));
                        dataDef.Add(SCHET.silSchetFile);
                        dataDef.Add(SCHET.silSchetSum);
                        dataDef.Add(SCHET.silSchetAct);
                        dataDef.Add(SCHET.silReestrCloseInfo);
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sicSchetSluchs,
                                                                     SCHET_SLUCH.sichOPLATA }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sicSchetSluchs,
                                                                     SCHET_SLUCH.silSchetActItem,
                                                                     SCHET_ACT_ITEM.siaIsAddToAct }));

                        // The mapping is applied to the bill first, and only then is the data
                        // loaded into the object, under snapshot isolation.
                        CurrentContext.DataDefBuilder.loadObjectWithDefaultData(omsSchet, dataDef);
                        OmsSchemaContext.OmsRepository.LoadObjectsDataIntoDB(omsSchet, true, true, IsolationLevel.Snapshot);

                        // Changes are not written here; they are collected as states on this
                        // second process and handed over by AddProcessAsync further down.
                        var process_2 = new Process("BLANK_PROCESS");
                        ProcessingManager.StartTransact(process_2, true);
                        // Keyed by the insurer code from SmoSchema.GetSmoCode, so records of the
                        // same insurer share one new bill; for records with codes A, B, A, two
                        // bills are made, and the first and third records land on the same one.
                        var smos = new Dictionary<string, OMS_SCHET>(); //коды смо в раскассированных счетах
                        // Becomes true as soon as any record stays on the source bill, either
                        // because HasEf is true or because it has no active insurer; it decides
                        // whether the source is deleted below.
                        var keptOnSource = false;
                        foreach (OMS_SCHET_ZAP schetZap in omsSchet.JoinedOmsSchetZaps)
                        {
                            // In this mode, records for which HasEf is true are never moved.
                            if (schetZap.HasEf())
                            {
                                keptOnSource = true;
                                continue;
                            }
                            var smo = schetZap.GetMyF002_SMO();
                            // A null IsActive counts as inactive, so such records stay on the
                            // source bill.
                            if (smo != null && !smo.IsActive.IsNull && smo.IsActive.Value)
                            {
                                OMS_SCHET smoOmsSchet = null;
                                if (!smos.TryGetValue(SmoSchema.GetSmoCode(smo), out smoOmsSchet))
                                {
                                    // The create state is registered only once per insurer code,
                                    // right after the bill is made.
                                    smoOmsSchet = (OMS_SCHET)CreateSmoOmsSchet(omsSchet, smo, "IES.OMS_SCHET");
                                    smos.Add(SmoSchema.GetSmoCode(smo), smoOmsSchet);
                                    process_2.AddCurrentStates(ProcessingObjectState.ToCreateProcessingObjectState(smoOmsSchet));
                                }
                                // Only the record's bill reference is repointed here; unlike the
                                // other two modes, no act is created, no source reference is set
                                // and the record's accomplished part and act items are left
                                // unchanged.
                                OMS_SCHET_ZAPSchema.SetSchetRef(schetZap, smoOmsSchet);
                                process_2.AddCurrentStates(ProcessingObjectState.ToUpdateProcessingObjectState(schetZap));
                            }
                            else
                                keptOnSource = true;
                        }
                        // The file and sum objects of the source are saved in the same process as
                        // the moved records.
                        if (omsSchet.SchetFile != null)
                            process_2.AddCurrentStates(ProcessingObjectState.ToSaveProcessingObjectState(omsSchet.SchetFile));

                        if (omsSchet.SCHET_SUM != null)
                            process_2.AddCurrentStates(ProcessingObjectState.ToSaveProcessingObjectState(omsSchet.SCHET_SUM));

                        // ToSend is combined by OR into the source bill's cashiering status, and
                        // the update state carries that change.
                        SchetSchema.GetCashieringStatus(omsSchet).OR(SchetStatus.ToSend);
                        process_2.AddCurrentStates(ProcessingObjectState.ToUpdateProcessingObjectState(omsSchet));

                        // Queued asynchronously; Execute goes on without waiting for the changes
                        // to be applied.
                        ProcessingManager.AddProcessAsync(process_2);

                        // The source bill is deleted right after its changes are queued, unless
                        // records stay on it. The report jobs below use only the new bills.
                        if (!keptOnSource)
                            OmsSchemaContext.OmsRepository.DeleteObject(omsSchet);

                        // One report-script request is logged per new bill; in this mode none is
                        // made for the source bill.
                        foreach (var newSchetSmoR in smos)
                        {
                            OuterServicesSchema.LoggerService.SimpleLoggingAsync(ReportScriptRequest.Create(GetNewInsurerSchetSluchFilteringRejectReportScript(newSchetSmoR.Value)));
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // The error is logged with the exception message and then rethrown; the
                        // finally block still clears the guard.
                        ApplicationLoggingService.WriteToLog(ex.Message, "Ошибка раскасировки по СМО:", LogLevel.Error);
                        throw ex;
                    }
                    finally
                    {
                        operationGuard.Remove("EconomistCashiering");
                    }
                }
            }
            // The mode name must match this spelling exactly. Unlike the first mode, HasEf is not
            // checked, so every record with an active insurer moves. The source bill is never
            // deleted, and each new bill gets a source reference and its own act.
            if (Convert.ToString(process.ProcessingParams["ProcessingType"]) == "CasheringBySMO")
            {
                if (process.GetParameterOrDefault<object>("ProcessingObject") is OMS_SCHET omsSchet)
                {
                    try
                    {
                        // Same guard pattern as above, under this mode's name.
                        operationGuard.Add("CasheringBySMO");

                        #region Раскакиировка по СМО
                        #region получаем набор данных
                        var dataDef = new EntityMapping();
                        dataDef.Add(EntityMeta.MappingKind.Standard);
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sipSMO,
                                                                     F002_SMO.siaIsActive }));
                        dataDef.Add(SCHET.silSchetFile);
                        dataDef.Add(SCHET.silSchetSum);
                        dataDef.Add(SCHET.silSchetAct);
                        dataDef.Add(SCHET.silReestrCloseInfo);
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sicSchetSluchs,
                                                                     SCHET_SLUCH.sichOPLATA }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sicSchetSluchs,
                                                                     SCHET_SLUCH.silSchetActItem,
                                                                     SCHET_ACT_ITEM.siaIsAddToAct }));
                        // These extra paths load the record's accomplished part with all its
                        // properties, its act items and its bill reference, which
                        // CashieringOmsSchetZapOnSmoOmsSchet repoints.
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sicSchetSluchs,
                                                                     SCHET_SLUCH.sipSchetSluchAccomplished,
                                                                     new AnyPropertySegment() }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sicSchetSluchs,
                                                                     SCHET_SLUCH.sipSchetSluchAccomplished,
                                                                     SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems,
                                                                     new AnyPropertySegment() }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.silSchetSluchAccomplished,
                                                                     SCHET_SLUCH_ACCOMPLISHED.sipSchet }));
                        #endregion

                        // Loading follows the same order as the first mode: mapping first, then
                        // data under snapshot isolation.
                        CurrentContext.DataDefBuilder.loadObjectWithDefaultData(omsSchet, dataDef);
                        OmsSchemaContext.OmsRepository.LoadObjectsDataIntoDB(omsSchet, true, true, IsolationLevel.Snapshot);

                        var process_2 = new Process("BLANK_PROCESS");
                        ProcessingManager.StartTransact(process_2, true);
                        var smos = new Dictionary<string, OMS_SCHET>(); //коды смо в раскассированных счетах
                        // Records whose insurer is missing or inactive are simply skipped and stay
                        // on the source bill.
                        foreach (OMS_SCHET_ZAP schetZap in omsSchet.JoinedOmsSchetZaps)
                        {
                            var smo = schetZap.GetMyF002_SMO();
                            if (smo != null && !smo.IsActive.IsNull && smo.IsActive.Value)
                            {
                                OMS_SCHET smoOmsSchet = null;
                                if (!smos.TryGetValue(SmoSchema.GetSmoCode(smo), out smoOmsSchet))
                                {
                                    smoOmsSchet = (OMS_SCHET)CreateSmoOmsSchet(omsSchet, smo, "IES.OMS_SCHET");
                                    // Links the new bill back to the bill it was split from.
                                    SchetSchema.SetSourceSchet(smoOmsSchet, (SCHET)omsSchet.GetReference(null));
                                    smos.Add(SmoSchema.GetSmoCode(smo), smoOmsSchet);
                                    process_2.AddCurrentStates(ProcessingObjectState.ToCreateProcessingObjectState(smoOmsSchet));

                                    // The act is created after the bill because CreateSchetAct
                                    // builds its number counter from the bill's name. SetSchetAct
                                    // then links it, and CashieringOmsSchetZapOnSmoOmsSchet reads
                                    // that link through SCHET_ACT() when it moves act items.
                                    var schetAct = CreateSchetAct(smoOmsSchet);
                                    SchetSchema.SetSchetAct(smoOmsSchet, (SCHET_ACT)schetAct.GetReference(null));
                                    process_2.AddCurrentStates(ProcessingObjectState.ToCreateProcessingObjectState(schetAct));
                                }
                                // Passing true makes every act item of the record's accomplished
                                // part move into the new bill's act.
                                CashieringOmsSchetZapOnSmoOmsSchet(schetZap, smoOmsSchet, process_2, true);
                            }
                        }
                        ProcessingManager.AddProcessAsync(process_2);

                        // One report-script request per new bill, logged asynchronously.
                        foreach (var newSmoSchetMarkerPair in smos)
                        {
                            OuterServicesSchema.LoggerService.SimpleLoggingAsync(ReportScriptRequest.Create(GetNewInsurerSchetSluchFilteringRejectReportScript(newSmoSchetMarkerPair.Value)));
                        };

                        // The source bill also gets a report request after the new bills, since it
                        // is kept in this mode.
                        OuterServicesSchema.LoggerService.SimpleLoggingAsync(ReportScriptRequest.Create(GetNewInsurerSchetSluchFilteringRejectReportScript(omsSchet)));

                        #endregion
                    }
                    catch (Exception ex)
                    {
                        ApplicationLoggingService.WriteToLog(ex.Message, "Ошибка раскасировки по СМО:", LogLevel.Error);
                        throw ex;
                    }
                    finally
                    {
                        operationGuard.Remove("CasheringBySMO");
                    }
                }
            }
            // Full mode: records go to insurer bills or to one shared out-of-region bill,
            // depending on the insurer and the record's region code.
            if (Convert.ToString(process.ProcessingParams["ProcessingType"]) == "FullTFOMSCashiering")
            {
                if (process.GetParameterOrDefault<object>("ProcessingObject") is OMS_SCHET rOmsSchet)
                {
                    try
                    {
                        operationGuard.Add("FullTFOMSCashiering");

                        // A value that is not a boxed bool makes this cast throw inside the try,
                        // so it is logged and wrapped like any other failure.
                        bool withErrors = (bool)process.ProcessingParams["WithErrors"]; ;

                        #region Полная раскассировка
                        //Текущий набор данных для дробления по СМО
                        var dataDef = new EntityMapping();
                        // Beyond the common paths, this mapping loads SMO_OK on records of the
                        // OMS_SCHET_ZAP entity, the ST_OKATO and OKATOG region codes, and the
                        // insurer of the last insurance affiliation with its active flag.
                        dataDef.Add(EntityMeta.MappingKind.Standard);
                        dataDef.Add(SCHET.silSchetAct);
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     new EntityNameSegment("IES.OMS_SCHET_ZAP"),
                                                                     OMS_SCHET_ZAP.siaSMO_OK }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sipSMO,
                                                                     F002_SMO.siaIsActive }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.siaST_OKATO }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.siaOKATOG }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sipLastInsuranceAffilatiion,
                                                                     INSURANCE_AFFILATIION.sipSMO,
                                                                     F002_SMO.siaIsActive }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sicSchetSluchs,
                                                                     SCHET_SLUCH.sichOPLATA }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.sicSchetSluchs,
                                                                     SCHET_SLUCH.silSchetActItem,
                                                                     SCHET_ACT_ITEM.siaIsAddToAct }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.silSchetSluchAccomplished,
                                                                     SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems,
                                                                     SCHET_ACT_ITEM.siaIsAddToAct }));
                        dataDef.AddPath(new Path(new PathSegment[] { SCHET.sicSchetZaps,
                                                                     SCHET_ZAP.silSchetSluchAccomplished,
                                                                     SCHET_SLUCH_ACCOMPLISHED.sipSchet }));

                        // Each merge adds one path per plain property of the named entity under
                        // the given prefix, built by CreatePlainPropertiesDataDef.
                        dataDef.Merge(CreatePlainPropertiesDataDef("IES.OMS_SCHET_ZAP",
                                                                   SCHET.sicSchetZaps,
                                                                   new EntityNameSegment("IES.OMS_SCHET_ZAP")));
                        dataDef.Merge(CreatePlainPropertiesDataDef("IES.SCHET_SLUCH_ACCOMPLISHED",
                                                                   SCHET.sicSchetZaps,
                                                                   SCHET_ZAP.silSchetSluchAccomplished));
                        dataDef.Merge(CreatePlainPropertiesDataDef("IES.INSURANCE_AFFILATIION",
                                                                   SCHET.sicSchetZaps,
                                                                   SCHET_ZAP.sicInsuranceAffilatiions));

                        // Loading follows the same order as the other modes: mapping first, then
                        // data under snapshot isolation.
                        CurrentContext.DataDefBuilder.loadObjectWithDefaultData(rOmsSchet, dataDef);
                        OmsSchemaContext.OmsRepository.LoadObjectsDataIntoDB(rOmsSchet, true, true, IsolationLevel.Snapshot);

                        var process_2 = new Process("BLANK_PROCESS");
                        ProcessingManager.StartTransact(process_2, true);
                        // Only this mode turns on the state cache and simple-object keeping for
                        // the second process.
                        ProcessingManager.RegisterStateCache(process_2, true);
                        ProcessingManager.ProcessSimpleObjectsKeeping(process_2, true);

                        var newSmoSchets = new Dictionary<string, OMS_SCHET>(); //коды смо в раскассированных счетах
                        // Created lazily on the first record that qualifies, then shared by all
                        // such records; it stays null if none qualify.
                        MTR_SCHET_LPU nonSmoOmsSchet = null;

                        // The first settings item supplies the current LPU's region OKATO, which
                        // decides below whether a record without an insurer is out of region.
                        var companySettings = ((CompanySettingsSource<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetItems()[0];

                        foreach (OMS_SCHET_ZAP s in rOmsSchet.JoinedOmsSchetZaps)
                        {
                            // Becomes true only for records with HasEf that are processed because
                            // WithErrors is set; only for those are the act items moved into the
                            // new bill's act.
                            bool isManual = false;

                            if (s.HasEf())
                            {
                                // With WithErrors false, these records stay on the source bill
                                // untouched.
                                if (withErrors == false) //не производим раскассировку по ошибочным счетам
                                    continue;

                                isManual = true;
                            }

                            // The insurer of the last insurance affiliation wins when both it and
                            // its SMO are set; otherwise the record's own insurer from
                            // GetMyF002_SMO is used.
                            var smo = s.LastInsuranceAffilatiion != null && s.LastInsuranceAffilatiion.SMO != null ? s.LastInsuranceAffilatiion.SMO : s.GetMyF002_SMO();

                            // An insurer with a null active flag is not taken as active, as in the
                            // other two branches; here its records go to the out-of-region bill.
                            if (smo != null && !smo.IsActive.IsNull && smo.IsActive.Value)
                            {
                                OMS_SCHET smoOmsSchet = null;
                                if (!newSmoSchets.TryGetValue(SmoSchema.GetSmoCode(smo), out smoOmsSchet))
                                {
                                    // Bills are keyed by insurer code exactly as in the other
                                    // modes.
                                    smoOmsSchet = (OMS_SCHET)CreateSmoOmsSchet(rOmsSchet, smo, "IES.OMS_SCHET");
                                    newSmoSchets.Add(SmoSchema.GetSmoCode(smo), smoOmsSchet);
                                    process_2.AddCurrentStates(ProcessingObjectState.ToCreateProcessingObjectState(smoOmsSchet));

                                    SchetSchema.SetSourceSchet(smoOmsSchet, (SCHET)rOmsSchet.GetReference(null));

                                    // Adds the Cashiered flag on top of the ToSend status that
                                    // CreateSmoOmsSchet sets.
                                    SchetSchema.GetStatus(smoOmsSchet).OR(SchetStatus.Cashiered);

                                    var schetAct = CreateSchetAct(smoOmsSchet);
                                    SchetSchema.SetSchetAct(smoOmsSchet, (SCHET_ACT)schetAct.GetReference(null));

                                    process_2.AddCurrentStates(ProcessingObjectState.ToCreateProcessingObjectState(schetAct));
                                }

                                // Moves the record and its accomplished part, plus the act items
                                // when isManual is true.
                                CashieringOmsSchetZapOnSmoOmsSchet(s, smoOmsSchet, process_2, isManual);
                            }
                            else
                            if ((smo != null && (smo.IsActive.IsNull || !smo.IsActive.Value)) || (smo == null && !s.ST_OKATO.IsNull && companySettings.CurrentLpu != null && companySettings.CurrentLpu.Region != null && !companySettings.CurrentLpu.Region.OKATO.IsNull && companySettings.CurrentLpu.Region.OKATO.Value != s.ST_OKATO.Value))
                            {
                                // Reached for a record whose insurer is set but not active, or for
                                // a record with no insurer whose ST_OKATO differs from the LPU
                                // region's OKATO, both being non-null. For example, with region
                                // OKATO X and record ST_OKATO Y the record goes here, while
                                // ST_OKATO X leaves it on the source.
                                if (nonSmoOmsSchet == null)
                                {
                                    // With a null insurer, CreateSmoOmsSchet keeps the source file
                                    // name and sets no PLAT.
                                    nonSmoOmsSchet = (MTR_SCHET_LPU)CreateSmoOmsSchet(rOmsSchet, null, "IES.MTR_SCHET_LPU");
                                    process_2.AddCurrentStates(ProcessingObjectState.ToCreateProcessingObjectState(nonSmoOmsSchet));

                                    SchetSchema.SetSourceSchet(nonSmoOmsSchet, (SCHET)rOmsSchet.GetReference(null));

                                    // The out-of-region bill is flagged as Cashiered through its
                                    // own status field.
                                    nonSmoOmsSchet.MtrSchetStatus().OR(MtrSchetStatus.Cashiered);

                                    var schetAct = CreateSchetAct(nonSmoOmsSchet);
                                    SchetSchema.SetSchetAct(nonSmoOmsSchet, (SCHET_ACT)schetAct.GetReference(null));

                                    process_2.AddCurrentStates(ProcessingObjectState.ToCreateProcessingObjectState(schetAct));
                                }

                                CashieringOmsSchetZapOnSmoOmsSchet(s, nonSmoOmsSchet, process_2, isManual);
                            }

                        }

                        // All moves are queued before any report is scheduled.
                        ProcessingManager.AddProcessAsync(process_2);

                        // The report process starts from the source bill's script. Script
                        // processes for the out-of-region bill and for each new bill are attached
                        // as states, and the whole set is queued once below.
                        var reportProcess = ProcessingManager.CreateScriptProcess(ReportScriptRequest.Create(GetNewInsurerSchetSluchFilteringRejectReportScript(rOmsSchet)), null);

                        if (nonSmoOmsSchet != null)
                            reportProcess.AddCurrentStates(ProcessingManager.CreateScriptProcess(ReportScriptRequest.Create(GetNewInsurerSchetSluchFilteringRejectReportScript(nonSmoOmsSchet)), null));

                        foreach (var newSmoSchetMarkerPair in newSmoSchets)
                        {
                            reportProcess.AddCurrentStates(ProcessingManager.CreateScriptProcess(ReportScriptRequest.Create(GetNewInsurerSchetSluchFilteringRejectReportScript(newSmoSchetMarkerPair.Value)), null));
                        };

                        ProcessingManager.AddProcessAsync(reportProcess);

                        // The out-of-region bill is returned to the caller, or null when no record
                        // went to it.
                        outputParameters.SetReturnValue(process, nonSmoOmsSchet);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        ApplicationLoggingService.WriteToLog(ex.Message, "Ошибка полной раскасировки:", LogLevel.Error);
                        // The original exception is kept as the inner exception of the new one.
                        throw new Exception("Ошибка полной раскасировки =>", ex);
                    }
                    finally
                    {
                        // Clears the guard on both success and failure.
                        operationGuard.Remove("FullTFOMSCashiering");
                    }
                }
            }
        }

        // Набор путей ко всем простым свойствам сущности
        private static EntityMapping CreatePlainPropertiesDataDef(string entityName, params PathSegment[] pathPrefix)
        {
            // Builds one path per plain stored property: the prefix segments followed by the
            // property's name.
            var result = new EntityMapping();
            var entityDescriptor = Descriptors.SchemaProvider.GetEntityDescriptor(entityName);

            foreach (var property in entityDescriptor.Properties.ToList())
            {
                // Keys, references, collections, calculated, virtual and read-only properties are
                // skipped, so only plain writable values are loaded.
                if (property.IsKey || property.IsReference || property.IsCollection || property.IsCalculated || property.IsVirtual || property.IsReadOnly)
                    continue;

                // A fresh list is copied from the prefix on each pass so that paths never share a
                // segment list. For the prefix (sicSchetZaps, silSchetSluchAccomplished) and a
                // property named P, the path is sicSchetZaps / silSchetSluchAccomplished / P.
                var segments = new List<PathSegment>(pathPrefix);
                segments.Add(new PropertyNameSegment(property.Name));
                result.AddPath(new Path(segments.ToArray()));
            }

            return result;
        }

        private static SCHET CreateSmoOmsSchet(OMS_SCHET rOmsSchet, F002_SMO rMySmo, string rClassName)
        {
            // The new object takes the source's entity type with the given class name, so the same
            // method makes both insurer bills and the out-of-region bill.
            var result = (OMS_SCHET)CurrentContext.CreateObject(rOmsSchet.ReceiveEntityType(), rClassName, true);

            // Header fields are copied from the source one by one; status is reset to ToSend
            // instead of being copied.
            SchetSchema.SetCODE(result, rOmsSchet.GetCODE());
            SchetSchema.SetCOMENTS(result, rOmsSchet.GetCOMENTS());
            SchetSchema.SetDATA(result, rOmsSchet.GetDATA());
            SchetSchema.SetDSCHET(result, rOmsSchet.GetDSCHET());
            SchetSchema.SetNSCHET(result, rOmsSchet.GetNSCHET());
            SchetSchema.SetReceivedDate(result, rOmsSchet.GetReceivedDate());
            SchetSchema.SetReceivedTime(result, rOmsSchet.GetReceivedTime());
            SchetSchema.SetSchetMOID(result, rOmsSchet.GetSchetMOID());
            SchetSchema.SetVERSION(result, rOmsSchet.GetVERSION());
            SchetSchema.SetYEAR(result, rOmsSchet.GetYEAR());
            SchetSchema.SetMONTH(result, rOmsSchet.GetMONTH());
            SchetSchema.SetSchetKind(result, rOmsSchet.GetSchetKind());
            SchetSchema.SetStatus(result, SchetStatus.ToSend);

            OmsSchetSchema.SetCODE_MO(result, rOmsSchet.GetCODE_MO());
            OmsSchetSchema.SetDISP(result, rOmsSchet.GetDISP());
            if (rMySmo != null)
            {
                OmsSchetSchema.SetPLAT(result, rMySmo.GetReference(null));

                // Requires at least one '_' in the source file name, because lookups[1] is read
                // below; only the part between the first and second underscore is reused.
                string[] lookups = rOmsSchet.GetFILENAME().Split('_'); //выделяем св.ч.названия для построения имени файла СЧЕТа на основе присланного(например чтобы из неопозн.сделать Д)

                // Requires an 'M' in the source file name: when IndexOf returns -1, Substring
                // throws. The prefix before the first 'M' is kept.
                string svch = rOmsSchet.GetFILENAME().Substring(0, rOmsSchet.GetFILENAME().IndexOf('M')); // выделяем св.ч. из исх. имени файла для построения имени(чтобы оставить также и тип физ.лицо/юр.лицо)

                // Pattern: prefix + "M" + MCOD of the source's CODE_MO + "S" + insurer code + "_"
                // + lookups[1]. For file name "PM111_0101", MCOD "111" and insurer code "22", this
                // gives "PM111S22_0101".
                var file_name = string.Format("{3}M{0}S{1}_{2}", rOmsSchet.GetPathValue(new Path(new PathSegment[] { OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD })), SmoSchema.GetSmoCode(rMySmo), lookups[1], svch);
                OmsSchetSchema.SetFILENAME(result, file_name);
            }
            else
            {
                OmsSchetSchema.SetFILENAME(result, rOmsSchet.GetFILENAME());
            }

            // The worker is copied, and both totals start at zero; moving records here does not
            // recompute them.
            SchetSchema.SetWorker(result, rOmsSchet.GetWorker());

            SchetSchema.SetTOTAL_SUM(result, Decimal.Zero);
            SchetSchema.SetIR_TOTAL_SUM(result, Decimal.Zero);

            return result;
        }

        private static void CashieringOmsSchetZapOnSmoOmsSchet(OMS_SCHET_ZAP rOmsSchetZap, SCHET rOmsSchet, Process rProcess, bool rIsManual)
        {
            // The record and its accomplished part are both repointed to the target bill.
            // OMS_SCHET_ACCOMPLISHED() must return an object for the second call to work.
            OMS_SCHET_ZAPSchema.SetSchetRef(rOmsSchetZap, (SCHET)rOmsSchet.GetReference(null));

            SCHET_ACCOMPLISHEDSchema.SetSchetRef(rOmsSchetZap.OMS_SCHET_ACCOMPLISHED(), (SCHET)rOmsSchet.GetReference(null));

            // The target bill must already have an act set, which both callers do before calling,
            // since each act item is added to it.
            if (rIsManual == true)
            {
                foreach (SCHET_ACT_ITEM jour in rOmsSchetZap.OMS_SCHET_ACCOMPLISHED().JoinedSchetActItems)
                {
                    jour.AddToSchetAct((SCHET_ACT)rOmsSchet.SCHET_ACT().GetReference(null));
                    rProcess.AddCurrentStates(ProcessingObjectState.ToUpdateProcessingObjectState(jour));
                }
            }

            // Update states for the record and its accomplished part are registered last, after
            // all references are changed.
            rProcess.AddCurrentStates(ProcessingObjectState.ToUpdateProcessingObjectState(rOmsSchetZap));
            rProcess.AddCurrentStates(ProcessingObjectState.ToUpdateProcessingObjectState(rOmsSchetZap.OMS_SCHET_ACCOMPLISHED()));
        }

        // Методы для создания актов
        private static SCHET_ACT CreateSchetAct(SCHET rSchet)
        {
            // The counter key is the bill name joined to "IES.SCHET_ACT", so acts are numbered
            // separately per bill name; a bill named N uses the key "N-IES.SCHET_ACT".
            int vNum = CurrentContext.GetNextNum("IES.SCHET_ACT", String.Format("{0}-{1}", rSchet.GetName(), "IES.SCHET_ACT"));

            // The act starts with zero totals, the current local time, the next number and a
            // reference to its bill; the caller registers its create state.
            var result = (SCHET_ACT)CurrentContext.CreateObject("IES.SCHET_ACT", true);
            SCHET_ACTSchema.SetTOTAL_SUM(result, Decimal.Zero);
            SCHET_ACTSchema.SetIR_TOTAL_SUM(result, Decimal.Zero);
            SCHET_ACTSchema.SetNum(result, vNum);
            SCHET_ACTSchema.SetDATE(result, DateTime.Now);
            SCHET_ACTSchema.SetSchet(result, (SCHET)rSchet.GetReference(null));

            return result;
        }

        public CashieringProcessor()
        {
            // Each processor instance gets its own empty guard list.
            operationGuard = new StringList<string>();
        }
    }
}
