/*
 * Splits an account root (OMS_SCHET) into per-insurer account copies for one of three operations,
 * chosen by the process's Operation string. Each branch loads the root with the relation paths it
 * needs, saves it, then walks the root's records and groups them by the region code of their
 * insurer into one copy per region, kept in a dictionary. Results for new copies, acts and records
 * are collected in one blank process, which is dispatched as a data signal only after the walk
 * ends. Completion templates for the copies are then sent, and each branch holds a keyed scope
 * named after its operation from start to end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia;
using RaldaVia.Common;
using RaldaVia.Expressions;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.SDProcessing.Server;
using System.Data;
using RaldaVia.Tools;
using FOMS_commons.Metadata.MetaTypes;
using System.Data.SqlClient;
using RaldaVia.Common.Exceptions;
using RaldaVia.Common.Logging;

namespace Cashiering
{
    /// <summary>
    /// Cashiering step that runs only when the process root is an OMS_SCHET; any other root, or an
    /// unknown operation name, leaves the method without doing anything.
    /// </summary>
    class SmoCashieringHandler : ValidationCore.ProcessBase
    {
        /// <summary>
        /// Keyed scopes, one key per operation name, shared by every call on this handler instance.
        /// </summary>
        private readonly KeyedLockManager<string> operationScopes;

        public SmoCashieringHandler()
        {
            operationScopes = new KeyedLockManager<string>();
        }

        /// <summary>
        /// Only one branch can match, since each compares the same Operation value against a
        /// different literal.
        /// </summary>
        public override void ProcessCashiering(Process process, ProcessOutput output)
        {
            if (process.Operation == "EconomistCashiering")
            {
                // The as cast yields null for roots of other types, which skips the whole branch.
                Entity entity = process.Root as OMS_SCHET;

                if (entity != null)
                {
                    try
                    {
                        // Exit sits in the finally block so the key is released even when loading,
                        // copying or dispatch throws.
                        operationScopes.Enter("EconomistCashiering");

                        OMS_SCHET schet = entity as OMS_SCHET;

                        // Lists the fields and relation paths to load: common fields, the active
                        // flag of each record's insurer, file, sum, act and close info, and per
                        // case its payment and act-item flag.
                        ColumnSet NWF = new ColumnSet();
                        NWF.Add(FieldReference.Common);

                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sipSMO, F002_SMO.siaIsActive));
                        NWF.Add(SCHET.silSchetFile);
                        NWF.Add(SCHET.silSchetSum);
                        NWF.Add(SCHET.silSchetAct);
                        NWF.Add(SCHET.silReestrCloseInfo);

                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));

                        // The load must come before the walk below, because the walk reads insurer
                        // activity and region from the loaded relations.
                        SDAccess.ServerSDAccess.Instance.GetEntityWithRelations(schet, NWF);
                        LinqSDAccess.Instance.UpdateEntity(schet, true, true, IsolationLevel.Snapshot);

                        // Collects every result of this run so that they go out as one signal
                        // after the loop.
                        Process copyprocess = new Process("BLANK_PROCESS");
                        Process_Common_Utils.WriteResult(copyprocess, true);

                        // Keyed by insurer region, so two insurers with the same region share one
                        // copy; for example insurers A and B both in region "X" give one entry and
                        // one copy.
                        Dictionary<string, OMS_SCHET> dd = new Dictionary<string, OMS_SCHET>();

                        // The root is enumerated as its records; an element of another type would
                        // make the cast throw and reach the catch block.
                        using (var p = schet.Cast<OMS_SCHET_ZAP>().GetEnumerator())
                        {
                            while (p.MoveNext())
                            {
                                OMS_SCHET_ZAP varOMS_SCHET_ZAP = p.Current;
                                // Records with a deletion mark set are left on the root.
                                if (!varOMS_SCHET_ZAP.siaDEL.HasValue)
                                {
                                    F002_SMO F002_SMO = varOMS_SCHET_ZAP.sipSMO;
                                    // IsActive is nullable, so both the null check and the
                                    // comparison with 1 are needed; records without an active
                                    // insurer stay on the root.
                                    if (F002_SMO != null && F002_SMO.siaIsActive != null && F002_SMO.siaIsActive == 1)
                                    {
                                        OMS_SCHET SCHET = null;
                                        if (!dd.TryGetValue(F002_SMO.siaSMOregion, out SCHET))
                                        {
                                            // The first record of a region creates the copy; later
                                            // records of that region reuse it from the dictionary.
                                            SCHET = (OMS_SCHET)SDAccess.ServerSDAccess.Instance.GetEntityCopy(schet, F002_SMO, "IES.OMS_SCHET");

                                            dd.Add(F002_SMO.siaSMOregion, SCHET);

                                            Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetSchetResult(SCHET));
                                        }

                                        // In this branch the record itself is moved onto the copy
                                        // by setting its parent account, rather than being copied.
                                        varOMS_SCHET_ZAP.sipSCHET = SCHET;

                                        Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetSchetRefsResult(varOMS_SCHET_ZAP));
                                    }
                                }
                            }
                        }

                        // Profiles and term list are added to the batch only when the root has
                        // them.
                        if (schet.sipSCHET_PROFILES != null)
                        {
                            Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetEntitiesResult(schet.sipSCHET_PROFILES));
                        }

                        if (schet.sipSROK_LIST != null)
                        {
                            Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetEntitiesResult(schet.sipSROK_LIST));
                        }

                        // The root's status history gets an EconomistCashiering entry, and its
                        // references are added last so they reflect the moved records.
                        SCHET_STATUS.CROSS.SetStatus(schet.siaStatusHist, SCHET_STATUS_HIST_TYPES.EconomistCashiering);
                        Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetSchetRefsResult(schet));

                        Async.DispatchDataSignal(copyprocess);
                        // The root is recalculated after dispatch, once its records have been
                        // moved to the copies.
                        SchetRelationsChecker.RecalculateOMS_SCHET(schet);

                        foreach (KeyValuePair<string, OMS_SCHET> item in dd)
                        {
                            // One completion template is sent per regional copy, identified by the
                            // copy's name.
                            ResultProcessor.SendToProcess(Templates.SCHET_COMPLETE(item.Value.siaNAME));
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Log(ex.ToBriefString(), "Ошибка раскасировки по СМО:", LogLevel.Fatal);
                        throw ex;
                    }
                    finally
                    {
                        operationScopes.Exit("EconomistCashiering");
                    }

                }
            }
            if (process.Operation == "CasheringBySMO")
            {
                Entity entity = process.Root as OMS_SCHET;

                if (entity != null)
                {
                    try
                    {
                        operationScopes.Enter("CasheringBySMO");

                        OMS_SCHET schet = entity as OMS_SCHET;

                        // Same load as the economist branch, plus the criteria of accomplished
                        // cases and of their act items, and the account of each record's
                        // accomplished case, which the record copy below can use.
                        ColumnSet NWF = new ColumnSet();
                        NWF.Add(FieldReference.Common);

                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sipSMO, F002_SMO.siaIsActive));
                        NWF.Add(SCHET.silSchetFile);
                        NWF.Add(SCHET.silSchetSum);
                        NWF.Add(SCHET.silSchetAct);
                        NWF.Add(SCHET.silReestrCloseInfo);

                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));

                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.silSchetSluchCrit));
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silSchetSluchCrit));
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchet));



                        SDAccess.ServerSDAccess.Instance.GetEntityWithRelations(schet, NWF);
                        LinqSDAccess.Instance.UpdateEntity(schet, true, true, IsolationLevel.Snapshot);

                        Process copyprocess = new Process("BLANK_PROCESS");
                        Process_Common_Utils.WriteResult(copyprocess, true);


                        Dictionary<string, OMS_SCHET> dd = new Dictionary<string, OMS_SCHET>();

                        using (var p = schet.Cast<OMS_SCHET_ZAP>().GetEnumerator())
                        {
                            while (p.MoveNext())
                            {
                                OMS_SCHET_ZAP varOMS_SCHET_ZAP = p.Current;
                                // Unlike the economist branch, deleted records are not skipped
                                // here.
                                F002_SMO F002_SMO = varOMS_SCHET_ZAP.sipSMO;
                                if (F002_SMO != null && F002_SMO.siaIsActive != null && F002_SMO.siaIsActive == 1)
                                {

                                    OMS_SCHET SCHET = null;
                                    if (!dd.TryGetValue(F002_SMO.siaSMOregion, out SCHET))
                                    {
                                        SCHET = (OMS_SCHET)SDAccess.ServerSDAccess.Instance.GetEntityCopy(schet, F002_SMO, "IES.OMS_SCHET");

                                        // The new copy is linked with the root, so the root keeps
                                        // a relation to each regional account.
                                        Relation.AttachChild(SCHET, schet);

                                        dd.Add(F002_SMO.siaSMOregion, SCHET);

                                        Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetSchetResult(SCHET));

                                        // Each new copy gets an act entry in its own status
                                        // history, and the act is written to the batch as well.
                                        SCHET_ACT item = SCHET_STATUS.CROSS.cAct(SCHET);

                                        SCHET.siaStatusHist.Add(item);

                                        Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetSchetResult(item));
                                    }
                                    // Records are copied into the regional account rather than
                                    // moved, and the root keeps its own records.
                                    CashieringUtils.CopySCHET_ZAPToSMO_SCHET(varOMS_SCHET_ZAP, SCHET, copyprocess, true);
                                }
                            }
                        }

                        Async.DispatchDataSignal(copyprocess);

                        foreach (KeyValuePair<string, OMS_SCHET> item in dd)
                        {
                            ResultProcessor.SendToProcess(Templates.SCHET_COMPLETE(item.Value.siaNAME));
                        }

                        // The root gets its own completion template after those of all the copies.
                        ResultProcessor.SendToProcess(Templates.SCHET_COMPLETE(schet.siaNAME));
                        // Returning here ends the call, since no later branch can match this
                        // operation anyway.
                        return;

                    }
                    catch (Exception ex)
                    {
                        log.Log(ex.ToBriefString(), "Ошибка раскасировки по СМО:", LogLevel.Fatal);
                        throw ex;
                    }
                    finally
                    {
                        operationScopes.Exit("CasheringBySMO");
                    }
                }
            }
            if (process.Operation == "FullTFOMSCashiering")
            {
                Entity entity = process.Root as OMS_SCHET;
                if (entity != null)
                {
                    try
                    {
                        operationScopes.Enter("FullTFOMSCashiering");

                        // Unboxing the local throws if WithErrors is missing or not a bool, and
                        // the exception goes to the catch block.
                        bool withErrors = (bool)process.Local("WithErrors");

                        OMS_SCHET schet = entity as OMS_SCHET;

                        ColumnSet NWF = new ColumnSet();
                        NWF.Add(FieldReference.Common);
                        NWF.Add(SCHET.silSchetAct);

                        // Besides the insurer flags, this load pulls the insurer OK flag,
                        // territory codes and the insurer of the last insurance affiliation for
                        // each record.
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, new EntityPathSegment("IES.OMS_SCHET_ZAP"), OMS_SCHET_ZAP.siaSMO_OK));
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sipSMO, F002_SMO.siaIsActive));
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.siaST_OKATO));
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.siaOKATOG));
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sipLastInsuranceAffilatiion, INSURANCE_AFFILATIION.sipSMO, F002_SMO.siaIsActive));

                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));

                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct));
                        NWF.Add(new Path(OMS_SCHET.sicSchetZaps, SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchet));

                        SDAccess.ServerSDAccess.Instance.GetEntityWithRelations(schet, NWF);
                        LinqSDAccess.Instance.UpdateEntity(schet, true, true, IsolationLevel.Snapshot);

                        Process copyprocess = new Process("BLANK_PROCESS");
                        Process_Common_Utils.WriteResult(copyprocess, true);
                        // Only this branch marks the batch to skip validation and recalculation.
                        Process_Common_Utils.WriteSkipValidation(copyprocess, true);
                        Process_Common_Utils.WriteSkipRecalc(copyprocess, true);

                        Dictionary<string, OMS_SCHET> dd = new Dictionary<string, OMS_SCHET>();
                        // A single out-of-territory account, created lazily and shared by every
                        // record routed to it.
                        MTR_SCHET_LPU newSchet = null;

                        // Takes the first company settings entry; an empty list would throw here
                        // and land in the catch block.
                        COMPANY_SETTINGS companySettings = CompanySettingsHolder.CurrentHolder.getCompanySettings()[0];

                        using (var p = schet.Cast<OMS_SCHET_ZAP>().GetEnumerator())
                        {
                            while (p.MoveNext())
                            {
                                OMS_SCHET_ZAP varOMS_SCHET_ZAP = p.Current;
                                // With WithErrors set, deleted records are processed too.
                                if (withErrors || !varOMS_SCHET_ZAP.siaDEL.HasValue)
                                {
                                    // The insurer's registry insurer, when present, replaces the
                                    // record's own insurer for grouping and activity checks.
                                    F002_SMO F002_SMO = varOMS_SCHET_ZAP.sipSMO != null && varOMS_SCHET_ZAP.sipSMO.sipREESTR_SMO != null ? varOMS_SCHET_ZAP.sipSMO.sipREESTR_SMO : varOMS_SCHET_ZAP.sipSMO;
                                    if (F002_SMO != null && F002_SMO.siaIsActive != null && F002_SMO.siaIsActive == 1)
                                    {
                                        OMS_SCHET SCHET = null;
                                        if (!dd.TryGetValue(F002_SMO.siaSMOregion, out SCHET))
                                        {
                                            SCHET = (OMS_SCHET)SDAccess.ServerSDAccess.Instance.GetEntityCopy(schet, F002_SMO, "IES.OMS_SCHET");

                                            dd.Add(F002_SMO.siaSMOregion, SCHET);

                                            Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetSchetResult(SCHET));
                                            Relation.AttachChild(SCHET, schet);

                                            // Regional copies start with the Downloads status,
                                            // while the out-of-territory account gets MTROut.
                                            SCHET_STATUS.CROSS.SetStatus(SCHET.siaSCHET_STATUS, SCHET_STATUS_TYPES.Downloads);

                                            SCHET_ACT item = SCHET_STATUS.CROSS.cAct(SCHET);

                                            SCHET.siaStatusHist.Add(item);

                                            Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetSchetResult(item));
                                        }
                                        // The WithErrors flag is passed through to the record
                                        // copy, where the other branch passes a constant true.
                                        CashieringUtils.CopySCHET_ZAPToSMO_SCHET(varOMS_SCHET_ZAP, SCHET, copyprocess, withErrors);
                                    } else if(withErrors || (F002_SMO != null && F002_SMO.siaIsActive != 1 ||
                                        (F002_SMO == null && !STR.IsNullOrBlank(varOMS_SCHET_ZAP.siaSMOkey) &&
                                        companySettings.sipOKATO != null && companySettings.sipOKATO.sipNationalTerritorial != null &&
                                        !STR.IsNullOrBlank(companySettings.sipOKATO.sipNationalTerritorial.siaCode) &&
                                        varOMS_SCHET_ZAP.siaSMOkey[0] == companySettings.sipOKATO.sipNationalTerritorial.siaCode[0]))
                                    )
                                    {
                                        // Reached when WithErrors is set, when the insurer exists
                                        // but IsActive is not 1 (a null flag counts, since null !=
                                        // 1 is true), or when there is no insurer and the first
                                        // character of the record's insurer key equals the first
                                        // character of the national territorial code, e.g. key
                                        // "45..." and code "4..." match on '4'.
                                        if (newSchet == null)
                                        {
                                            // The copy is made with a null insurer and the
                                            // MTR_SCHET_LPU type, unlike the regional copies.
                                            newSchet = (MTR_SCHET_LPU)SDAccess.ServerSDAccess.Instance.GetEntityCopy(schet, null, "IES.MTR_SCHET_LPU");

                                            Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetSchetResult(newSchet));
                                            Relation.AttachChild(newSchet, schet);

                                            SCHET_STATUS.CROSS.SetStatus(newSchet.siaSCHET_STATUS, SCHET_STATUS_TYPES.MTROut);

                                            SCHET_ACT item = SCHET_STATUS.CROSS.cAct(newSchet);
                                            newSchet.siaStatusHist.Add(item);

                                            Process_Common_Utils.WriteResult(copyprocess, Process_Common_Utils.GetSchetResult(item));
                                        }
                                        CashieringUtils.CopySCHET_ZAPToSMO_SCHET(varOMS_SCHET_ZAP, newSchet, copyprocess, withErrors);
                                    }
                                }
                            }
                        }

                        Async.DispatchDataSignal(copyprocess);

                        // Unlike the other branches, completions are gathered as child tasks of
                        // one root completion task and dispatched together in one signal.
                        Process copyprocess3 = ProcessUtils.CreateTask(Templates.SCHET_COMPLETE(schet.siaNAME), null);

                        if (newSchet != null)
                        {
                            Process_Common_Utils.WriteResult(copyprocess3, ProcessUtils.CreateTask(Templates.SCHET_COMPLETE(newSchet.siaNAME), null));
                        }

                        foreach (KeyValuePair<string, OMS_SCHET> item in dd)
                        {
                            Process_Common_Utils.WriteResult(copyprocess3, ProcessUtils.CreateTask(Templates.SCHET_COMPLETE(item.Value.siaNAME), null));
                        }

                        Async.DispatchDataSignal(copyprocess3);

                        // newSchet is passed as is and may be null when no record went out of
                        // territory.
                        ProcessUtils.CallTasks(output, process, newSchet);
                    }
                    catch (Exception ex)
                    {
                        log.Log(ex.ToBriefString(), "Ошибка полной раскасировки:", LogLevel.Fatal);
                        // The original exception is kept as the inner exception of the new one.
                        throw new Exception("Ошибка полной раскасировки =>", ex);
                    }
                    finally
                    {
                        operationScopes.Exit("FullTFOMSCashiering");
                    }
                }
            }

        }
    }
}
