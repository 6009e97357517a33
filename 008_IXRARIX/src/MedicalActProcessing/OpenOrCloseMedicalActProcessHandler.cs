/*
 * Opens or closes a medical act for the process code "OpenOrCloseMedicalActProcess", moving the
 * act's sanction amounts into or back out of the linked accomplished cases and their SCHET totals.
 * For a single MEDICAL_ACT, Handle loads a wide entity graph in one query and flips IsClosed and
 * IsConfirm. It then walks each MEDICAL_REQUEST_ITEM, choosing the owning SCHET and an optional
 * mirrored LPU-side accomplished case, applying or reversing sums, creating or deleting
 * SCHET_SLUCH_SANK rows, setting OPLATA and adjusting SCHET totals through RecalculateSanctions.
 * For a MAIN_MEDICAL_ACT it sets only its own flags and queues one output per child act, built by
 * CommonFunctions with the same action.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ContextNamespace;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using static IXRARIX.Entities.ExpertiseHelper;

namespace MedicalActProcessing
{
    /// <summary>
    /// Process handler that is registered through GetRequiredProcesses and picks its branch in
    /// Handle from the runtime type of process.Object.
    /// </summary>
    internal class OpenOrCloseMedicalActProcessHandler : ProcessHandlerBase
    {
        /// <summary>
        /// Registers the same process code for two entity names, "IES.MEDICAL_ACT" and
        /// "IES.MAIN_MEDICAL_ACT", which match the two type branches in Handle; a new entity type
        /// would need an entry here and a branch there.
        /// </summary>
        public override List<EventHandlerInfo> GetRequiredProcesses()
        {
            List<EventHandlerInfo> messageChain = new List<EventHandlerInfo>();
            messageChain.Add(new EventHandlerInfo("OpenOrCloseMedicalActProcess", "IES.MEDICAL_ACT"));
            messageChain.Add(new EventHandlerInfo("OpenOrCloseMedicalActProcess", "IES.MAIN_MEDICAL_ACT"));
            return messageChain;
        }

        /// <summary>
        /// Reads the parameters Action, ConfirmDate and LightCloseOrOpenMedicalActFeature by direct
        /// cast, so each must be present with that type. A process with another code, or with an
        /// object of neither act type, falls through both branches and changes nothing.
        /// </summary>
        public override void Handle(Process process, ProcessOutput processOutput)
        {
            // Single-act branch: everything below, up to the final Save, works on this one act and
            // the entities reached from it.
            if (process.Code.Equals("OpenOrCloseMedicalActProcess") && process.Object is MEDICAL_ACT)
            {
                MEDICAL_ACT act = (MEDICAL_ACT)process.Object;
                string action = (string)process.GetParameter("Action");
                DateTime confirmDate = (DateTime)process.GetParameter("ConfirmDate");
                // When the light feature is true, the check against cases in closed SCHETs at the
                // start of each item is skipped, and so is the refusal for outgoing SCHETs with
                // RealType 0.
                bool lightCloseOrOpenMedicalActFeature = (bool)process.GetParameter("LightCloseOrOpenMedicalActFeature");
                // DateTime.MinValue means no date was supplied and is replaced by the current
                // local time; only the close path stores the date, in IsConfirm.
                if (confirmDate == DateTime.MinValue)
                {
                    confirmDate = DateTime.Now;
                }
                // Any other Action value leaves the act untouched and queues no generated objects.
                if (action.Equals("CloseMedicalActProcess") || action.Equals("OpenMedicalActProcess"))
                {
                    // Builds one load query for everything the item loop reads or writes: the
                    // items and their errors, the cases those errors point to, the accomplished
                    // cases with their sub-cases, the SCHETs with their sum and sanction fields,
                    // the sanction rows with their act links, and the expert records used when
                    // sanctions are built.
                    EntityQuery query = new EntityQuery();
                    query.Add(OrderDirection.All);
                    query.Add(MEDICAL_ACT.sipSchet);
                    query.Add(MEDICAL_ACT.siaIsConfirm);
                    query.Add(new Path(MEDICAL_ACT.sipSchet, SCHET.sichSchetKind));
                    query.Add(new Path(MEDICAL_ACT.sipMedicalRequest, MEDICAL_REQUEST.siaDescription));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, OrderDirection.All));
                    // Expert numbers reached through the MDEKMP facts feed the EKMP branch of
                    // CreateAndSaveActSanks, which writes one expert row per fact.
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMDEKMPFacts, MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert, MEDICAL_REQUEST_EXPERT.sipF004Expert, F004_EXPERT.siaN_EXPERT));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipExpert, F004_EXPERT.siaSNILS));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipExpert, F004_EXPERT.siaN_EXPERT));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sichGeneratedBy));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipExpert, F004_EXPERT.siaSNILS));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipExpert, F004_EXPERT.siaN_EXPERT));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sicSchetSluchSanks));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_MEE));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_EKMP));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_IT));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSUMV));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSUMP));
                    // Paths through the IES.OMS_SCHET_SLUCH alias reach an error case's
                    // MtrSchetSluch mirror, its accomplished case and that case's SCHET, matching
                    // the OMS_SCHET_SLUCH and MtrSchetSluch casts used in the loop and in
                    // DistributeErrors.
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK_POVT));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichOPLATA));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSUMMAV));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSUMMAP));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEK_POVT));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEK));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEE));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_EKMP));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipDenyReason, F014_DENY_REASON.siaCode));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, OrderDirection.All));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, OrderDirection.All));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_IT));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichOPLATA));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichSchetKind));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichSchetKind));
                    // RealType of an outgoing SCHET is read by the IDCASE refusal below and by the
                    // IsPosled choice in CreateAndSaveActSanks.
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, new EntityAlias("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new EntityAlias("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMP));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSUMV));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSUMP));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_MEK_POVT));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_MEK));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_MEE));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_EKMP));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaIDCASE));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_IT));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sichOPLATA));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sicSchetSluchSankExps));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.silMedicalActSanks, MEDICAL_ACT_SANKS.sipMedicalAct));
                    // Close info of the SCHET behind each sub-case's mirror is what the full-mode
                    // check at the start of each item inspects.
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichMedicalExpertiseStatus));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType));
                    query.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType));
                    // Load applies the query to the act, then Refresh re-reads it under
                    // ReadUncommitted, which lets the read see rows other transactions have
                    // written but not yet committed.
                    act.Load(query);
                    act.Refresh(true, true, IsolationLevel.ReadUncommitted);
                    if (action.Equals("CloseMedicalActProcess"))
                    {
                        // Closing an act that is already closed returns at once, before any sum,
                        // sanction or generated object changes, so a repeated close does not apply
                        // the sanctions a second time.
                        if (!act.IsClosed.IsNull && act.IsClosed.BoolVal)
                        {
                            return;
                        }
                        // IsConfirm must be set before the loop because CreateAndSaveActSanks
                        // copies it into each new sanction's DSCH_SANK.
                        act.IsClosed.BoolVal = true;
                        act.IsConfirm.DateVal = confirmDate;
                    }
                    else if (action.Equals("OpenMedicalActProcess"))
                    {
                        // Opening is a no-op unless IsClosed is explicitly true; a null flag
                        // counts as already open.
                        if (act.IsClosed.IsNull || !act.IsClosed.BoolVal)
                        {
                            return;
                        }
                        act.IsClosed.BoolVal = false;
                        // Clearing the confirm date sets IsConfirm to null rather than to a date
                        // value.
                        act.IsConfirm.IsNull = true;
                    }
                    EntityCollection items = (EntityCollection)act.GetAttributeValue(MEDICAL_ACT.sicMedicalRequestItems);
                    // Only the first COMPANY_SETTINGS record is read; its flags
                    // ALLOW_NOT_DISTRIBUTED_CASES, TFOMS_RESOURCE, OMS_RESOURCE and SET_OMS_OPLATA
                    // steer the branches below.
                    COMPANY_SETTINGS primaryCompanySettingsRecord = ((SettingsDictionary<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetRecords()[0];
                    // True when ALLOW_NOT_DISTRIBUTED_CASES is null or false; it turns on the
                    // check that an item's fact does not exceed the case's SUMP.
                    bool isThrowsInNoDistributed = primaryCompanySettingsRecord.ALLOW_NOT_DISTRIBUTED_CASES.IsNull || !primaryCompanySettingsRecord.ALLOW_NOT_DISTRIBUTED_CASES.BoolVal;
                    // A set, so a SCHET shared by several items is queued once at the end even
                    // though RecalculateSanctions adjusts it once per item.
                    HashSet<SCHET> changedSchets = new HashSet<SCHET>();
                    foreach (MEDICAL_REQUEST_ITEM item in items)
                    {
                        // In full mode, a sub-case whose mirrored SCHET has any close info aborts
                        // the whole process with an exception; the act is already changed in
                        // memory at that point, but act.Save has not run.
                        if (!lightCloseOrOpenMedicalActFeature)
                        {
                            foreach (SCHET_SLUCH schetSluch in item.SchetSluchAccomplished.SchetSluchs)
                            {
                                if (schetSluch.GetPathValue(new Path(new EntityAlias("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.silReestrCloseInfo)) != null)
                                {
                                    throw new Exception("Ошибка акта! В акте присутствуют случаи раскассированные в закрытые счета на другие территории");
                                }
                            }
                        }
                        // The owning SCHET comes from the accomplished case's own SchetZap or,
                        // when that is null, from the first sub-case's SchetZap.
                        SCHET schet = null;
                        SCHET_SLUCH_ACCOMPLISHED schetSluchAccomplishedPatient = item.SchetSluchAccomplished;
                        SCHET_SLUCH_ACCOMPLISHED schetSluchAccomplishedPatientLPU = null;

                        if (schetSluchAccomplishedPatient.SchetZap != null)
                        {
                            schet = schetSluchAccomplishedPatient.SchetZap.Schet;
                        }
                        else if (schetSluchAccomplishedPatient.SchetSluchs.Count > 0)
                        {
                            schet = ((SCHET_SLUCH)schetSluchAccomplishedPatient.SchetSluchs[0]).SchetZap.Schet;
                        }
                        // Loads the SCHET's sanction fields and SUMMAP before RecalculateSanctions
                        // reads and rewrites them at the end of this item.
                        schet.LoadQuery.Add(SCHET.siaSANK_EKMP);
                        schet.LoadQuery.Add(SCHET.siaSANK_MEE);
                        schet.LoadQuery.Add(SCHET.siaSANK_MEK);
                        schet.LoadQuery.Add(SCHET.siaSANK_MEK_POVT);
                        schet.LoadQuery.Add(SCHET.siaSUMMAP);
                        schet.LoadAttributes(false);
                        // The LPU-side twin is set only for an MTR_SCHET_LPU whose first sub-case
                        // is an OMS_SCHET_SLUCH with a mirror and when OMS_RESOURCE is on; it is
                        // the mirror's accomplished case. Otherwise it stays null and every twin
                        // step below is skipped.
                        if (schet is MTR_SCHET_LPU)
                        {
                            OMS_SCHET_SLUCH omsSchetSluch = schetSluchAccomplishedPatient.SchetSluchs[0] as OMS_SCHET_SLUCH;
                            if (omsSchetSluch != null && omsSchetSluch.MtrSchetSluch != null && primaryCompanySettingsRecord.OMS_RESOURCE.BoolVal)
                            {
                                schetSluchAccomplishedPatientLPU = omsSchetSluch.MtrSchetSluch.SchetSluchAccomplished;
                                // Loads the twin's SCHET fields for the second
                                // RecalculateSanctions call, and its sub-cases' SUMP and OPLATA
                                // for the zeroing step.
                                schetSluchAccomplishedPatientLPU.LoadQuery.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_EKMP));
                                schetSluchAccomplishedPatientLPU.LoadQuery.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEE));
                                schetSluchAccomplishedPatientLPU.LoadQuery.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEK));
                                schetSluchAccomplishedPatientLPU.LoadQuery.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEK_POVT));
                                schetSluchAccomplishedPatientLPU.LoadQuery.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSUMMAP));
                                schetSluchAccomplishedPatientLPU.LoadQuery.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMP));
                                schetSluchAccomplishedPatientLPU.LoadQuery.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
                                schetSluchAccomplishedPatientLPU.LoadAttributes(false);
                            }
                        }

                        // An act whose request description contains "Claim" (case-sensitive) skips
                        // all sum distribution and SCHET recalculation, yet still has sanction
                        // rows created or deleted and OPLATA set.
                        bool isClaim = false;
                        if (!act.MedicalRequest.Description.IsNull)
                        {
                            isClaim = act.MedicalRequest.Description.StringVal.Contains("Claim");
                        }
                        // The item attribute that holds this act's amount, picked from the act's
                        // ExpertiseType by the helper extension.
                        OrderDirection fact = ((ExpertiseType)act.ExpertiseType.IntVal).GetFactAttribute();
                        // Apply branch: it runs only when closing and the item has a value in the
                        // fact attribute, or, for a non-zero act type, the item's ExpertiseType is
                        // exactly one less than the act's and PreviousExpertiseSum is positive.
                        // Example: act type 2, item type 1, PreviousExpertiseSum 150 gives apply
                        // with no fact value. Every opening, and every closing that fails this
                        // test, takes the reversing else branch.
                        if (action.Equals("CloseMedicalActProcess")
                            && (item.GetAttributeValue(fact) != null || act.ExpertiseType.IntVal != 0 && !item.ExpertiseType.IsNull
                                && item.ExpertiseType.IntVal == act.ExpertiseType.IntVal - 1 && item.PreviousExpertiseSum.DecimalVal > 0))
                        {
                            // When not-distributed cases are disallowed, a decimal fact larger
                            // than the case's SUMP aborts with the case's IDCASE in the message.
                            // Example: fact 500 with SUMP 300 throws; fact 300 with SUMP 300
                            // passes. A fact that is not a decimal skips the check.
                            if (isThrowsInNoDistributed)
                            {
                                object value = item.GetAttributeValue(fact);
                                if (value is decimal)
                                {
                                    decimal fvalue = (decimal)value;
                                    if (fvalue > schetSluchAccomplishedPatient.SUMP.DecimalVal)
                                    {
                                        throw new Exception(String.Format("Ошибка закрытия акта! В случае сумма принятая к оплате меньше Удержания по акту.(Законченный случай номер {0})", item.SchetSluchAccomplished.GetAttributeValue(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE)));
                                    }
                                }
                            }
                            if (!isClaim)
                            {
                                // Non-zero types go through DistributeErrors with isReverse false,
                                // which adds the fact to the sanction field for that type.
                                if (act.ExpertiseType.IntVal != 0)
                                    DistributeErrors(item, schetSluchAccomplishedPatient, schetSluchAccomplishedPatientLPU, false, primaryCompanySettingsRecord, (ExpertiseType)act.ExpertiseType.IntVal);
                                else
                                {
                                    // Type 0 is handled inline: the item's MEKcost replaces,
                                    // rather than adds to, SANK_MEK and SANK_IT on the
                                    // accomplished case.
                                    decimal totalSum = GetFact(item, MEDICAL_REQUEST_ITEM.siaMEKcost);
                                    schetSluchAccomplishedPatient.SANK_MEK.DecimalVal = totalSum;
                                    // With TFOMS_RESOURCE on and a positive SUMV, SUMP becomes
                                    // SUMV minus the cost. Example: SUMV 1000, MEKcost 1000 gives
                                    // SUMP 0, which zeroes SUMP on every sub-case and sets its
                                    // OPLATA to 2 unless the SCHET is an OMS_SCHET with
                                    // SET_OMS_OPLATA off.
                                    if (primaryCompanySettingsRecord.TFOMS_RESOURCE.BoolVal && schetSluchAccomplishedPatient.SUMV.DecimalVal > 0)
                                    {
                                        schetSluchAccomplishedPatient.SUMP.DecimalVal = schetSluchAccomplishedPatient.SUMV.DecimalVal - totalSum;
                                        if (schetSluchAccomplishedPatient.SUMP.DecimalVal == 0)
                                        {
                                            foreach (SCHET_SLUCH schetSluch in schetSluchAccomplishedPatient.SchetSluchs)
                                            {
                                                schetSluch.SUMP.DecimalVal = 0;
                                                if (!(schet is OMS_SCHET) || primaryCompanySettingsRecord.SET_OMS_OPLATA.BoolVal)
                                                {
                                                    schetSluch.OPLATA.IntVal = 2;
                                                }
                                                // Each zeroed sub-case is queued as a generated
                                                // object of the process.
                                                process.AddGeneratedObject(schetSluch.ToGeneratedObject());
                                            }
                                        }
                                    }
                                    schetSluchAccomplishedPatient.SANK_IT.DecimalVal = totalSum;
                                    if (schetSluchAccomplishedPatientLPU != null)
                                    {
                                        // The twin receives the same MEK amount as the
                                        // patient-side case.
                                        schetSluchAccomplishedPatientLPU.SANK_MEK.DecimalVal = totalSum;
                                        if (primaryCompanySettingsRecord.TFOMS_RESOURCE.BoolVal)
                                        {
                                            // Every LPU case is zeroed when TFOMS_RESOURCE is
                                            // set and the patient-side SUMP is 0.
                                            schetSluchAccomplishedPatientLPU.SUMP.DecimalVal = schetSluchAccomplishedPatient.SUMP.DecimalVal;
                                            if (schetSluchAccomplishedPatient.SUMP.DecimalVal == 0)
                                            foreach (SCHET_SLUCH schetSluch in schetSluchAccomplishedPatientLPU.SchetSluchs)
                                            {
                                                schetSluch.SUMP.DecimalVal = 0;
                                                if (!(schet is OMS_SCHET) || primaryCompanySettingsRecord.SET_OMS_OPLATA.BoolVal)
                                                {
                                                    schetSluch.OPLATA.IntVal = 2;
                                                }
                                                process.AddGeneratedObject(schetSluch.ToGeneratedObject());
                                            }
                                        }
                                        // SANK_IT on the twin is copied from the patient side,
                                        // which was just set to totalSum.
                                        schetSluchAccomplishedPatientLPU.SANK_IT.DecimalVal = schetSluchAccomplishedPatient.SANK_IT.DecimalVal;
                                    }

                                    // Only the first main error of type 0 is touched: its case
                                    // gets totalSum in SANK_MEK and SANK_IT and, under
                                    // TFOMS_RESOURCE with a positive SUMV, SUMP equal to SUMV
                                    // minus the total. Its sub-cases are not zeroed and its OPLATA
                                    // is not set here.
                                    MEDICAL_ERROR error = ((IEnumerable<ChildItem>)item.MedicalErrors).FirstOrDefault(a => ((MEDICAL_ERROR)a).IsMainError.BoolVal && ((MEDICAL_ERROR)a).ExpertiseType.IntVal == 0) as MEDICAL_ERROR;
                                    if (error != null && error.SchetSluch != null)
                                    {
                                        error.SchetSluch.SANK_MEK.DecimalVal = totalSum;
                                        if (primaryCompanySettingsRecord.TFOMS_RESOURCE.BoolVal && error.SchetSluch.SUMV.DecimalVal > 0)
                                        {
                                            error.SchetSluch.SUMP.DecimalVal = error.SchetSluch.SUMV.DecimalVal - totalSum;
                                        }
                                        error.SchetSluch.SANK_IT.DecimalVal = totalSum;
                                    }
                                }
                            }

                            // Sanction rows are created only when the SCHET is an OMS_SCHET or an
                            // MTR_SCHET_OUT; a SCHET of neither type gets its sums changed but no
                            // sanction rows.
                            if (schet is OMS_SCHET)
                            {
                                CreateAndSaveActSanksForOmsSchet(act, schet, item, schetSluchAccomplishedPatient, schetSluchAccomplishedPatientLPU, (ExpertiseType)act.ExpertiseType.IntVal);
                            }
                            else if (schet is MTR_SCHET_OUT)
                            {
                                // For an outgoing SCHET whose RealType is 0, a full-mode close is
                                // refused with the case's IDCASE in the message; the (int) cast
                                // needs the path value to be a boxed int.
                                if ((int)schet.GetPathValue(new Path(new EntityAlias("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType)) == 0 && !lightCloseOrOpenMedicalActFeature)
                                {
                                    throw new Exception(String.Format("Ошибка закрытия акта! Случай уже перемещен в исходящий счет. (Случай номер {0})", item.SchetSluchAccomplished.GetAttributeValue(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE)));
                                }
                                CreateAndSaveActSanksForOmsSchet(act, schet, item, schetSluchAccomplishedPatient, schetSluchAccomplishedPatientLPU, (ExpertiseType)act.ExpertiseType.IntVal);
                            }
                        }
                        else
                        {
                            // Reverse branch. Non-zero types go through DistributeErrors with
                            // isReverse true, which subtracts the fact; type 0 clears SANK_MEK and
                            // SANK_IT and restores SUMP to SUMV without checking TFOMS_RESOURCE,
                            // whereas the close path checks it.
                            if (!isClaim)
                            {
                                if (act.ExpertiseType.IntVal != 0)
                                    DistributeErrors(item, schetSluchAccomplishedPatient, schetSluchAccomplishedPatientLPU, true, primaryCompanySettingsRecord, (ExpertiseType)act.ExpertiseType.IntVal);
                                else
                                {
                                    schetSluchAccomplishedPatient.SANK_MEK.DecimalVal = 0;
                                    schetSluchAccomplishedPatient.SUMP.DecimalVal = schetSluchAccomplishedPatient.SUMV.DecimalVal;
                                    schetSluchAccomplishedPatient.SANK_IT.DecimalVal = 0;
                                    if (schetSluchAccomplishedPatientLPU != null)
                                    {
                                        schetSluchAccomplishedPatientLPU.SANK_MEK.DecimalVal = 0;
                                        schetSluchAccomplishedPatientLPU.SUMP.DecimalVal = schetSluchAccomplishedPatient.SUMP.DecimalVal;
                                        schetSluchAccomplishedPatientLPU.SANK_IT.DecimalVal = 0;
                                    }
                                    // The first main error of type 0 has its case reset the same
                                    // way and, with OMS_RESOURCE on, its MTR mirror's SANK_MEK
                                    // cleared and SUMP copied from the case.
                                    MEDICAL_ERROR error = ((IEnumerable<ChildItem>)item.MedicalErrors).FirstOrDefault(a => ((MEDICAL_ERROR)a).IsMainError.BoolVal && ((MEDICAL_ERROR)a).ExpertiseType.IntVal == 0) as MEDICAL_ERROR;
                                    if (error != null && error.SchetSluch != null)
                                    {
                                        error.SchetSluch.SANK_MEK.DecimalVal = 0;
                                        error.SchetSluch.SUMP.DecimalVal = error.SchetSluch.SUMV.DecimalVal;
                                        error.SchetSluch.SANK_IT.DecimalVal = 0;
                                        OMS_SCHET_SLUCH omsSchetSluch = error.SchetSluch as OMS_SCHET_SLUCH;
                                        if (omsSchetSluch != null && omsSchetSluch.MtrSchetSluch != null && primaryCompanySettingsRecord.OMS_RESOURCE.BoolVal)
                                        {
                                            omsSchetSluch.MtrSchetSluch.SANK_MEK.DecimalVal = 0;
                                            omsSchetSluch.MtrSchetSluch.SUMP.DecimalVal = error.SchetSluch.SUMP.DecimalVal;
                                        }
                                    }
                                }
                            }

                            if (schet is OMS_SCHET)
                            {
                                // DeleteActSanks removes the sanction rows for this item and
                                // expertise type that CreateAndSaveActSanksForOmsSchet would
                                // create on close.
                                DeleteActSanks(item, schetSluchAccomplishedPatient, act, (ExpertiseType)act.ExpertiseType.IntVal);
                            }
                            else if (schet is MTR_SCHET_OUT)
                            {
                                DeleteActSanks(item, schetSluchAccomplishedPatient, act, (ExpertiseType)act.ExpertiseType.IntVal);
                                // For an outgoing SCHET the case's MedicalExpertiseStatus goes
                                // back to 0; the close path sets it to 1 further down.
                                schetSluchAccomplishedPatient.MedicalExpertiseStatus.IntVal = 0;
                            }
                        }
                        // OPLATA follows from the final sums unless the SCHET is an OMS_SCHET with
                        // SET_OMS_OPLATA off: 1 when SUMP equals SUMV, 2 when SUMP is 0, 3
                        // otherwise. Example with SUMV 1000: SUMP 1000 gives 1, 0 gives 2, 400
                        // gives 3. A case with SUMV 0 and SUMP 0 matches the first test and gets
                        // 1.
                        if (!(schet is OMS_SCHET) || primaryCompanySettingsRecord.SET_OMS_OPLATA.BoolVal)
                        {
                            if (schetSluchAccomplishedPatient.SUMP.DecimalVal == schetSluchAccomplishedPatient.SUMV.DecimalVal)
                            {
                                schetSluchAccomplishedPatient.OPLATA.IntVal = 1;
                            }
                            else if (schetSluchAccomplishedPatient.SUMP.DecimalVal == 0)
                            {
                                schetSluchAccomplishedPatient.OPLATA.IntVal = 2;
                            }
                            else
                            {
                                schetSluchAccomplishedPatient.OPLATA.IntVal = 3;
                            }
                        }
                        if (schetSluchAccomplishedPatientLPU != null)
                        {
                            // The twin copies OPLATA even when the test above left the
                            // patient-side value unchanged, and is then queued.
                            schetSluchAccomplishedPatientLPU.OPLATA.IntVal = schetSluchAccomplishedPatient.OPLATA.IntVal;
                            process.AddGeneratedObject(schetSluchAccomplishedPatientLPU.ToGeneratedObject());
                        }
                        if (schet is MTR_SCHET_OUT && action.Equals("CloseMedicalActProcess"))
                        {
                            // Closing an item in an outgoing SCHET sets the case's
                            // MedicalExpertiseStatus to 1.
                            schetSluchAccomplishedPatient.MedicalExpertiseStatus.IntVal = 1;
                        }
                        if (!isClaim)
                        {
                            // All three costs are read whatever the expertise type, and each
                            // defaults to 0 when unset. minusCoeff is -1 on close and 1 on open:
                            // closing with MEK 100, MEE 0 and EKMP 50 lowers SUMMAP by 150 (under
                            // TFOMS_RESOURCE) and raises SANK_MEK_POVT by 100 and SANK_EKMP by 50,
                            // and opening reverses exactly that.
                            decimal meekCost = GetFact(item, MEDICAL_REQUEST_ITEM.siaMEKcost);
                            decimal meeCost = GetFact(item, MEDICAL_REQUEST_ITEM.siaMEEcost);
                            decimal eKMPCost = GetFact(item, MEDICAL_REQUEST_ITEM.siaEKMPcost);
                            int minusCoeff = action.Equals("CloseMedicalActProcess") ? -1 : 1;
                            RecalculateSanctions(schet, meekCost, meeCost, eKMPCost, minusCoeff, primaryCompanySettingsRecord.TFOMS_RESOURCE.BoolVal);

                            changedSchets.Add(schet);

                            // The twin's SCHET, when the twin has a SchetZap, gets the same
                            // adjustment and is queued too.
                            if (schetSluchAccomplishedPatientLPU != null && schetSluchAccomplishedPatientLPU.SchetZap != null)
                            {
                                SCHET schetLPU = schetSluchAccomplishedPatientLPU.SchetZap.Schet;
                                RecalculateSanctions(schetLPU, meekCost, meeCost, eKMPCost, minusCoeff, primaryCompanySettingsRecord.TFOMS_RESOURCE.BoolVal);

                                changedSchets.Add(schetLPU);
                            }
                        }
                    }

                    // The act is saved once, after every item; only a successful save queues the
                    // act itself, while the changed SCHETs are queued either way.
                    if (act.Save(true))
                    {
                        process.AddGeneratedObject(act.ToGeneratedObject());
                    }
                    foreach (SCHET changedSchet in changedSchets)
                    {
                        process.AddGeneratedObject(changedSchet.ToGeneratedObject());
                    }
                }
            }
            else if (process.Code.Equals("OpenOrCloseMedicalActProcess") && process.Object is MAIN_MEDICAL_ACT)
            {
                // Main-act branch: child acts are not processed inline here; each becomes a
                // separate output from CommonFunctions that is queued as a generated object.
                string action = (string)process.GetParameter("Action");
                DateTime confirmDate = (DateTime)process.GetParameter("ConfirmDate");
                bool lightCloseOrOpenMedicalActFeature = (bool)process.GetParameter("LightCloseOrOpenMedicalActFeature");

                // Same MinValue replacement as in the single-act branch, so the closing children
                // and the main act share one resolved date.
                if (confirmDate == DateTime.MinValue)
                {
                    confirmDate = DateTime.Now;
                }

                MAIN_MEDICAL_ACT mainAct = (MAIN_MEDICAL_ACT)process.Object;
                // Child acts are loaded before the loops below read MedicalActs.
                mainAct.LoadQuery.Add(MAIN_MEDICAL_ACT.sicMedicalActs);
                mainAct.LoadAttributes();
                // Any Action other than "OpenMedicalActProcess" is treated as a close here, while
                // the single-act branch ignores unknown actions.
                if (action.Equals("OpenMedicalActProcess"))
                {
                    foreach (MEDICAL_ACT act in mainAct.MedicalActs)
                    {
                        // Openings pass DateTime.MinValue for the date, since an opening stores no
                        // confirm date.
                        process.AddGeneratedObject(CommonFunctions.GetProcessOutputForOpenOrCloseMedicalAct(act, "OpenMedicalActProcess", DateTime.MinValue, lightCloseOrOpenMedicalActFeature));
                    }
                    // The main act's flags are set with no already-open or already-closed check,
                    // unlike the single-act branch.
                    mainAct.IsClosed.BoolVal = false;
                    mainAct.IsConfirm.IsNull = true;
                }
                else
                {
                    foreach (MEDICAL_ACT act in mainAct.MedicalActs)
                    {
                        // Closings pass the resolved confirmDate, the same value stored on the
                        // main act below.
                        process.AddGeneratedObject(CommonFunctions.GetProcessOutputForOpenOrCloseMedicalAct(act, "CloseMedicalActProcess", confirmDate, lightCloseOrOpenMedicalActFeature));
                    }
                    mainAct.IsClosed.BoolVal = true;
                    mainAct.IsConfirm.DateVal = confirmDate;
                }
                // The main act is queued whether it was opened or closed.
                process.AddGeneratedObject(mainAct.ToGeneratedObject());
            }
        }

        /// <summary>
        /// Creates one sanction row on the patient case for each error of the act's type that
        /// points to a case; for an MTR_SCHET_LPU with a twin, a second row on the twin is linked
        /// to the error case's MTR mirror. Errors of other types, or without a case, get no row.
        /// </summary>
        private static void CreateAndSaveActSanksForOmsSchet(MEDICAL_ACT act, SCHET schet, MEDICAL_REQUEST_ITEM item, SCHET_SLUCH_ACCOMPLISHED patient, SCHET_SLUCH_ACCOMPLISHED patientLpu, ExpertiseType type)
        {
            foreach (MEDICAL_ERROR error in item.MedicalErrors)
            {
                if (error.ExpertiseType.IntVal == (int)type && error.SchetSluch != null)
                {
                    CreateAndSaveActSanks(item, patient, act, error, error.SchetSluch, schet, type);

                    if (patientLpu != null && schet is MTR_SCHET_LPU)
                    {
                        OMS_SCHET_SLUCH lpuSluch = error.SchetSluch as OMS_SCHET_SLUCH;
                        if (lpuSluch != null && lpuSluch.MtrSchetSluch != null)
                        {
                            CreateAndSaveActSanks(item, patientLpu, act, error, lpuSluch.MtrSchetSluch, schet, type);
                        }
                    }
                }
            }

            /* Если нет расхождения, то флаг будет описывать запись на уровне случая */
            if (item.MedicalErrors.Count == 0)
            {
                // The "as bool?" cast yields null for a missing or non-bool value, and
                // GetValueOrDefault turns that into false, so only an explicit true creates the
                // case-level row, which has no error and no case.
                if ((item.GetAttributeValue(type.GetExpertiseTypeDependentAttribute()) as bool?).GetValueOrDefault())
                {
                    CreateAndSaveActSanks(item, patient, act, null, null, schet, type);
                }
            }
        }

        /// <summary>
        /// Reverses the sanction rows for one item and expertise type; a null act throws
        /// ArgumentNullException before anything is deleted.
        /// </summary>
        private static void DeleteActSanks(MEDICAL_REQUEST_ITEM item, SCHET_SLUCH_ACCOMPLISHED patient, MEDICAL_ACT act, ExpertiseType type)
        {
            if (act == null)
            {
                throw new ArgumentNullException("act", "Акт пустой!");
            }

            // Case-level rows: when the item has no errors and its type flag is true, only patient
            // sanctions whose MEDICAL_ACT_SANKS link points to this very act object are removed;
            // the comparison is by reference.
            if (item.MedicalErrors.Count == 0)
            {
                bool? isMarked = item.GetAttributeValue(type.GetExpertiseTypeDependentAttribute()) as bool?;
                if (isMarked.GetValueOrDefault())
                {
                    // The sanctions are copied to a list first so deleting them does not change
                    // the collection while it is being enumerated.
                    List<SCHET_SLUCH_SANK> patientSanctions = new List<SCHET_SLUCH_SANK>();
                    foreach (SCHET_SLUCH_SANK sanction in patient.SchetSluchSanks)
                    {
                        patientSanctions.Add(sanction);
                    }
                    foreach (SCHET_SLUCH_SANK sanction in patientSanctions)
                    {
                        MEDICAL_ACT_SANKS sankInfo = sanction.MedicalActSanks;
                        MEDICAL_ACT sanctionAct;
                        // A sanction without an act link gets a null act, which never equals the
                        // non-null act checked above, so it is kept.
                        if (sankInfo == null)
                        {
                            sanctionAct = null;
                        }
                        else
                        {
                            sanctionAct = sankInfo.MedicalAct;
                        }
                        if (sanctionAct == act)
                        {
                            // Deletion order: expert rows, then the act link, then the sanction
                            // itself.
                            sanction.SchetSluchSankExps.DeleteAll();
                            sanction.MedicalActSanks.Delete();
                            sanction.Delete();
                        }
                    }
                }
            }

            // Error-level rows: every sanction under each error of this type is deleted, whichever
            // act created it, together with its expert rows.
            foreach (MEDICAL_ERROR error in item.MedicalErrors)
            {
                if (error.ExpertiseType.IntVal == (int)type)
                {
                    List<SCHET_SLUCH_SANK> sanctions = new List<SCHET_SLUCH_SANK>();
                    foreach (SCHET_SLUCH_SANK sanction in error.SchetSluchSanks)
                    {
                        sanctions.Add(sanction);
                    }
                    foreach (SCHET_SLUCH_SANK sanction in sanctions)
                    {
                        sanction.SchetSluchSankExps.DeleteAll();
                        sanction.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Adds (isReverse false) or subtracts (true) the item's fact to the type's sanction field,
        /// then rebuilds SANK_IT as SANK_EKMP plus SANK_MEE and, under TFOMS_RESOURCE, SUMP as SUMV
        /// minus both. Example, if the field is SANK_EKMP: SUMV 1000, SANK_MEE 0, SANK_EKMP 100,
        /// fact 200 gives SANK_EKMP 300, SANK_IT 300, SUMP 700; reversing gives 100, 100, 900.
        /// SANK_MEK is in neither total.
        /// </summary>
        private static void DistributeErrors(MEDICAL_REQUEST_ITEM item, SCHET_SLUCH_ACCOMPLISHED patient, SCHET_SLUCH_ACCOMPLISHED patientLpu, bool isReverse, COMPANY_SETTINGS settings, ExpertiseType type)
        {
            int sign = isReverse ? -1 : 1;
            decimal factValue = GetFact(item, type.GetFactAttribute());
            SumField sanctionField = type.GetSanctionSumField();
            // GetFact reads an unset sanction field as 0, so the first application starts from
            // zero.
            patient.SetAttributeValue(sanctionField, GetFact(patient, sanctionField) + factValue * sign);
            if (settings.TFOMS_RESOURCE.BoolVal)
            {
                patient.SUMP.DecimalVal = patient.SUMV.DecimalVal - GetFact(patient, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP) - GetFact(patient, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE);
            }
            patient.SANK_IT.DecimalVal = GetFact(patient, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP) + GetFact(patient, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE);
            // The twin copies the sanction field, SUMP and SANK_IT from the patient case rather
            // than recomputing them.
            if (patientLpu != null)
            {
                patientLpu.SetAttributeValue(sanctionField, patient.GetAttributeValue(sanctionField));
                patientLpu.SUMP.DecimalVal = patient.SUMP.DecimalVal;
                patientLpu.SANK_IT.DecimalVal = patient.SANK_IT.DecimalVal;
            }
            // Only the first main error of this type is adjusted, with the same arithmetic on its
            // case's fields; that case's MTR mirror gets the sanction field and SUMP copied, but
            // only when a twin exists.
            MEDICAL_ERROR error = ((IEnumerable<ChildItem>)item.MedicalErrors).FirstOrDefault(a => ((MEDICAL_ERROR)a).IsMainError.BoolVal && ((MEDICAL_ERROR)a).ExpertiseType.IntVal == (int)type) as MEDICAL_ERROR;
            if (error != null && error.SchetSluch != null)
            {
                SCHET_SLUCH sluch = error.SchetSluch;
                sluch.SetAttributeValue(sanctionField, GetFact(sluch, sanctionField) + factValue * sign);
                if (settings.TFOMS_RESOURCE.BoolVal)
                {
                    sluch.SUMP.DecimalVal = sluch.SUMV.DecimalVal - GetFact(sluch, SCHET_SLUCH.siaSANK_MEE) - GetFact(sluch, SCHET_SLUCH.siaSANK_EKMP);
                }
                sluch.SANK_IT.DecimalVal = GetFact(sluch, SCHET_SLUCH.siaSANK_EKMP) + GetFact(sluch, SCHET_SLUCH.siaSANK_MEE);
                if (patientLpu != null)
                {
                    OMS_SCHET_SLUCH omsSchetSluch = sluch as OMS_SCHET_SLUCH;
                    if (omsSchetSluch != null && omsSchetSluch.MtrSchetSluch != null)
                    {
                        omsSchetSluch.MtrSchetSluch.SetAttributeValue(sanctionField, sluch.GetAttributeValue(sanctionField));
                        omsSchetSluch.MtrSchetSluch.SUMP.DecimalVal = sluch.SUMP.DecimalVal;
                    }
                }
            }
        }

        /// <summary>
        /// SUMMAP moves by the sum of all three costs times minusCoeff, while each sanction field
        /// moves the opposite way by its own cost; SUMMAP changes only when recalculateSum is true,
        /// and unset fields start from 0.
        /// </summary>
        private static void RecalculateSanctions(SCHET schet, decimal meekCost, decimal meeCost, decimal eKMPCost, int minusCoeff, bool recalculateSum)
        {
            if (recalculateSum)
            {
                schet.SUMMAP.DecimalVal = GetFact(schet, SCHET.siaSUMMAP) + (meekCost + meeCost + eKMPCost) * minusCoeff;
            }
            schet.SANK_MEK_POVT.DecimalVal = GetFact(schet, SCHET.siaSANK_MEK_POVT) - meekCost * minusCoeff;
            schet.SANK_MEE.DecimalVal = GetFact(schet, SCHET.siaSANK_MEE) - meeCost * minusCoeff;
            schet.SANK_EKMP.DecimalVal = GetFact(schet, SCHET.siaSANK_EKMP) - eKMPCost * minusCoeff;
        }

        /// <summary>
        /// Adds a new SCHET_SLUCH_SANK under the given accomplished case and fills it from the act,
        /// the item, the optional error and the optional case, then returns it; the callers here do
        /// not use the return value.
        /// </summary>
        private static SCHET_SLUCH_SANK CreateAndSaveActSanks(MEDICAL_REQUEST_ITEM item, SCHET_SLUCH_ACCOMPLISHED _patient, MEDICAL_ACT act, MEDICAL_ERROR error, SCHET_SLUCH sluch, SCHET schet, ExpertiseType type)
        {
            SCHET_SLUCH_SANK addedSanction = (SCHET_SLUCH_SANK)_patient.SchetSluchSanks.AddNew();
            // S_CODE takes the decimal text of SanctionNumber as it stands right after AddNew.
            addedSanction.S_CODE.StringVal = addedSanction.SanctionNumber.LongVal.ToString();
            // The control type comes from the item's request, falling back to the request's
            // expertise when the first value unproxies to null.
            addedSanction.F006Type = CastHelper.Unproxy<F006_CONTROL_TYPE>(item.MedicalRequest.F006ControlType, null)
                ?? CastHelper.Unproxy<F006_CONTROL_TYPE>(item.MedicalRequest.MedicalExpertise.F006ControlType, null);
            // Only a main error carries money: S_SUM copies the accomplished case's sanction field
            // for this type, which on the non-claim close path has just been updated, and the row
            // is flagged for transfer. Non-main errors and case-level rows (error null) get S_SUM
            // 0 and the flag false.
            if (error != null && error.IsMainError.BoolVal)
            {
                addedSanction.SetAttributeValue(SCHET_SLUCH_SANK.siaS_SUM, _patient.GetAttributeValue(type.GetSanctionSumField()));
                addedSanction.IsNeedToTransferToSperateTable.BoolVal = true;
            }
            else
            {
                addedSanction.S_SUM.DecimalVal = 0;
                addedSanction.IsNeedToTransferToSperateTable.BoolVal = false;
            }
            if (error != null)
            {
                addedSanction.MedicalError = CastHelper.Unproxy<MEDICAL_ERROR>(error, null);
                addedSanction.DenyReason = CastHelper.Unproxy<F014_DENY_REASON>(error.DenyReason, null);
            }
            // IsPosled is 3 for an outgoing SCHET with RealType 1 and 1 for every other SCHET.
            if (schet is MTR_SCHET_OUT && schet.RealType.IntVal == 1)
            {
                addedSanction.IsPosled.IntVal = 3;
            }
            else
            {
                addedSanction.IsPosled.IntVal = 1;
            }
            // The MEDICAL_ACT_SANKS link, created in the sanction's own context, ties the row to
            // this act; DeleteActSanks compares against this link when reversing case-level rows.
            MEDICAL_ACT_SANKS addedSanctionInfo = MEDICAL_ACT_SANKS.Create(true, addedSanction.Context);
            addedSanctionInfo.MedicalAct = CastHelper.Unproxy<MEDICAL_ACT>(act, null);
            addedSanctionInfo.SchetSluchSanks = CastHelper.Unproxy<SCHET_SLUCH_SANK>(addedSanction, null);
            addedSanction.DSCH_SANK.DateVal = act.IsConfirm.DateVal;
            addedSanction.NUM_ACT.StringVal = act.ActNumber.StringVal;
            addedSanction.MedicalActSanks = addedSanctionInfo;
            // The case link is set only when a case is given; case-level rows leave it empty.
            if (sluch != null)
            {
                addedSanction.SchetSluch = CastHelper.Unproxy<SCHET_SLUCH>(sluch, null);
            }

            // For EKMP with MDEKMP facts, one expert row is added per fact, each with that fact's
            // expert N_EXPERT and no SNILS.
            if (type == ExpertiseType.EKMP && ((IEnumerable<ChildItem>)item.MDEKMPFacts).Count() > 0)
            {
                foreach (MEDICAL_REQUEST_ITEM_FACT fact in item.MDEKMPFacts)
                {
                    SCHET_SLUCH_SANK_EXP expertInfo = (SCHET_SLUCH_SANK_EXP)addedSanction.SchetSluchSankExps.AddNew();
                    expertInfo.CODE_EXP.StringVal = fact.MedicalRequestExpert.F004Expert.N_EXPERT.StringVal;
                }
            }
            else
            {
                // Otherwise there is at most one expert, the item's own or else the request's, and
                // it fills both EXPERT_SNILS and a single expert row; with no expert on either, no
                // expert row is added.
                F004_EXPERT expert = item.GetExpert() ?? item.MedicalRequest.GetExpert();
                if (expert != null)
                {
                    addedSanction.EXPERT_SNILS.StringVal = expert.SNILS.StringVal;
                    SCHET_SLUCH_SANK_EXP expertInfo = (SCHET_SLUCH_SANK_EXP)addedSanction.SchetSluchSankExps.AddNew();
                    expertInfo.CODE_EXP.StringVal = expert.N_EXPERT.StringVal;
                }
            }

            return addedSanction;
        }

        /// <summary>
        /// Returns the attribute as a decimal, or 0 when the entity is null or the value is null or
        /// not a decimal; the sum arithmetic above relies on this to treat unset fields as 0.
        /// </summary>
        private static decimal GetFact(ChildItem entity, SumField attribute)
        {
            return ((entity != null ? entity.GetAttributeValue(attribute) : null) as decimal?).GetValueOrDefault();
        }

        /// <summary>
        /// Static handler identifier built from the "IES" name and this class's name, shared by
        /// every instance of the handler.
        /// </summary>
        private static volatile ProcessHandlerId logger = new ProcessHandlerId("IES", "OpenOrCloseMedicalActProcessHandler");
    }
}
