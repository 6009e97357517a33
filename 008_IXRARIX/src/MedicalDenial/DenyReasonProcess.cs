/*
 * Sets deny reasons on medical request records: for each selected record it rebuilds the record's
 * medical errors from one main deny reason and any number of secondary ones. Execute reads the
 * process parameters and reloads the chosen deny reasons. It then builds one load plan that the
 * later checks and the error creation read from, and queries the records either by item or by
 * subitem. For each record it clears and recreates the errors, applies or empties sanctions and
 * can swap new errors back to matching removed ones. Last, it resets the record's send counter and
 * date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using RaldaVia.Tools;
using IXRARIX.Entities.Processes.SetDenyReasonProcess;
using IXRARIX.Entities.ExpertiseHelper;
using PriteTra.Expression;
using Evaluation;

namespace MedicalDenial
{
    /// <summary>
    /// Process handler whose requirements and triggers extend those of the shared XML-send setup
    /// with its own deny-reason process.
    /// </summary>
    public class DenyReasonProcess : CutProcessBase
    {
        public override List<ProcessDescriptor> GetRequiredProcesses()
        {
            // Starts from the shared XML-send process list so those processes stay registered,
            // then appends this class's own process name.
            List<ProcessDescriptor> result = GetProcessesForCreateSendXMLToSmev(this);
            result.Add
            (
                new ProcessDescriptor("SetDenyReasonProcess", null)
            );
            return result;
        }
        public override List<ProcessDescriptor> GetTriggers()
        {
            // Adds triggers for kernel updates of both request items and request subitems on top
            // of the shared XML-send triggers.
            List<ProcessDescriptor> result = GetTriggersForCreateSendXMLToSmev(this);
            result.Add(new ProcessDescriptor("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_ITEM"));
            result.Add(new ProcessDescriptor("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_SUBITEM"));
            return result;
        }
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            // The base handling runs for every process name; only "SetDenyReasonProcess" continues
            // into the branch below.
            base.Execute(process, processOutput);

            if (VariousTools.Equals(process.ProcessName, "SetDenyReasonProcess"))
            {
                IEnumerable completedItems = process.GetParameterValue<IEnumerable>("MEDICAL_REQUEST_ITEMS");
                IEnumerable deniesReasons = process.GetParameterValue<IEnumerable>("F014_DENY_REASONS");

                // Read with an `as` cast, so a missing or differently typed parameter yields null,
                // and null is passed on unchanged to every CreateMedicalError call.
                Dictionary<string, CoefficientFunction> f014Lexems = process.GetParameterValue("F014_DENY_LEXEM") as Dictionary<string, CoefficientFunction>;

                MEDICAL_REQUEST_EXPERT expert = process.GetParameterValue<MEDICAL_REQUEST_EXPERT>("MEDICAL_REQUEST_EXPERT");

                // A missing or non-int parameter gives 0, i.e. no flags set, which skips both
                // flag-guarded blocks further down.
                SetDenyReasonFlags flags = (SetDenyReasonFlags)(process.GetParameterValue("SetDenyReasonFlagsParam") as int?).GetValueOrDefault();

                // The main deny reason is the first one passing IsDenyReasonIEMK; any later ones
                // that also pass are treated as secondary reasons.
                F014_DENY_REASON mainDr = deniesReasons.OfType<F014_DENY_REASON>().FirstOrDefault(a => F014DenyReasonHolder.IsDenyReasonIEMK(a));

                // With no main reason the whole process stops before anything is loaded or
                // changed.
                if (mainDr == null)
                    throw new ClientInformationException("Не выбрано основное нарушение", "Выставление причины отказа");
                else
                    mainDr = ((IValueHolder<int, F014_DENY_REASON>)F014DenyReasonHolder.CurrentHolder).GetValue(mainDr.DENY_REASONID); //делаем добор полей

                // The main reason is placed first, so typedDenyReasons[0] is always mainDr. For
                // input [A(main), B, C] the list becomes [A', B', C'], each reloaded from the
                // holder by DENY_REASONID. The foreach casts every element, so a
                // non-F014_DENY_REASON entry throws InvalidCastException.
                List<F014_DENY_REASON> typedDenyReasons = new();
                typedDenyReasons.Add(mainDr);
                foreach (F014_DENY_REASON typedDenyReason in deniesReasons)
                    if (!VariousTools.Equals(mainDr, typedDenyReason))
                        typedDenyReasons.Add(((IValueHolder<int, F014_DENY_REASON>)F014DenyReasonHolder.CurrentHolder).GetValue(typedDenyReason.DENY_REASONID));

                //собираем атрибуты с лексем удержания
                LoadPlan path = new();
                // Plan used only when loading by subitem; it gets the whole item plan nested under
                // the subitem's item.
                LoadPlan pathTo = new();
                // Update mode is shared by the medical-error subplan and by AddAndUpdateKmp during
                // reconciliation.
                UpdateOptions updateOptions = new() { Mode = "update" };

                // The fact flags feed the MEK/MEE/EKMP checks, and the three costs are loaded so
                // they can be zeroed per record.
                path.Add(MEDICAL_REQUEST_ITEM.siaIsMEK);
                path.Add(MEDICAL_REQUEST_ITEM.siaIsMEE);
                path.Add(MEDICAL_REQUEST_ITEM.siaIsEKMP);
                path.Add(MEDICAL_REQUEST_ITEM.siaMEKcost);
                path.Add(MEDICAL_REQUEST_ITEM.siaMEEcost);
                path.Add(MEDICAL_REQUEST_ITEM.siaEKMPcost);

                // Loaded for the EKMP check, which also accepts a record whose EKMP flag is false
                // if it has at least one such fact.
                path.Add(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts);

                // The two control-type paths are the same ones read later when no ControlType
                // parameter is given: the request's own type first, then the type of the request's
                // expertise.
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType, F006_CONTROL_TYPE.sichControlType));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType, F006_CONTROL_TYPE.sichControlType));

                // The case's medical errors, with main-error flag, sanction type, owning item and
                // request number, are loaded for the duplicate MEK-denial check.
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequestItem));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequest, MEDICAL_REQUEST.siaNumber));

                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.sicMedicalRequestItemsMEK, MEDICAL_REQUEST_ITEM.siaMEKcost));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.sicMedicalRequestItemsMEE, MEDICAL_REQUEST_ITEM.siaMEEcost));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.sicMedicalRequestItemsEKMP, MEDICAL_REQUEST_ITEM.siaEKMPcost));

                // Subitems are loaded so that, when querying by item, the first subitem can be
                // paired with its item.
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.sipSchetSluch));
                path.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.siaMainSubItem));

                // The item's current errors are loaded as updatable MEDICAL_ERROR objects, along
                // with their case, expert and deny reason basis, because they are cleared and
                // possibly restored later.
                LoadPlan pathToMedErrorOfMedRequestItem = path.Subpath(MEDICAL_REQUEST_ITEM.sicMedicalErrors);
                pathToMedErrorOfMedRequestItem.Add(LoadPlan.ForClass("IES.MEDICAL_ERROR", updateOptions));
                pathToMedErrorOfMedRequestItem.Add(MEDICAL_ERROR.sipSchetSluch);
                pathToMedErrorOfMedRequestItem.Add(MEDICAL_ERROR.sipMedicalRequestExpert);
                pathToMedErrorOfMedRequestItem.Add(new Path(MEDICAL_ERROR.sipDenyReason, F014_DENY_REASON.siaOsn));


                // Filled through ref by ToLoadPlan; any message it leaves aborts the process
                // before the query runs.
                string? errorMessage = null;

                // The attributes named by every deny type of every selected reason, secondary ones
                // included, are loaded under the accomplished case.
                path.Subpath(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished).Add
                (
                    typedDenyReasons.SelectMany(a => a.sicDeniesAttributes.Cast<F014_DENY_TYPE>()).ToLoadPlan(ref errorMessage)
                );

                // This runs after path is complete, so the nested plan includes the deny-type
                // attributes added just above.
                if (completedItems.OfType<MEDICAL_REQUEST_SUBITEM>().FirstOrDefault() != null)
                {
                    pathTo.Subpath(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem).Add(path);
                }

                //завершение сбора атрибутов с лексем удержания
                if (errorMessage != null)
                    throw new ClientInformationException(errorMessage, "Сбор атрибутов с лексем удержания");

                EntityQuery filter = new EntityQuery();
                IEnumerable<(MEDICAL_REQUEST_ITEM, MEDICAL_REQUEST_SUBITEM)> medReqItems;

                // The mode is chosen by the first element that is an item; the other elements are
                // then cast to the same type, so a mix of items and subitems throws
                // InvalidCastException. An empty input falls to the subitem branch with an empty
                // ID list.
                if (completedItems.OfType<MEDICAL_REQUEST_ITEM>().FirstOrDefault() != null)
                {
                    filter.ClassID = "IES.MEDICAL_REQUEST_ITEM";
                    filter.Filter = Filter.In(MEDICAL_REQUEST_ITEM.siaMedicalRequestItemID, completedItems.Cast<MEDICAL_REQUEST_ITEM>().Select(a => a.MedicalRequestItemID).ToArray());
                    filter.Populate(path);
                    filter.MakeLeftJoins = true;
                    // Each item is paired with its first subitem, or with null when it has none;
                    // the subitem supplies the conditions of provision.
                    medReqItems = filter.GetInstances().Cast<MEDICAL_REQUEST_ITEM>().Select
                    (
                        a =>
                        (
                            a,
                            a.sicMedicalReqestSubitems.Count > 0 ? (MEDICAL_REQUEST_SUBITEM)a.sicMedicalReqestSubitems[0] : null
                        )
                    );
                }
                else
                {
                    filter.ClassID = "IES.MEDICAL_REQUEST_SUBITEM";
                    filter.Filter = Filter.In(MEDICAL_REQUEST_SUBITEM.siaMedicalReqestSubitemID, completedItems.Cast<MEDICAL_REQUEST_SUBITEM>().Select(a => a.MedicalReqestSubitemID).ToArray());
                    filter.Populate(pathTo);
                    filter.MakeLeftJoins = true;
                    // Each subitem is paired with its parent item, so both branches yield the same
                    // (item, subitem) tuple shape.
                    medReqItems = filter.GetInstances().Cast<MEDICAL_REQUEST_SUBITEM>().Select
                    (
                        a =>
                        (
                            a.sipMedicalRequestItem,
                            a
                        )
                    );
                }

                // resultMedicalError is passed by ref and kept across records; voidMEDICAL_ERROR
                // only receives the secondary errors and is not read afterwards.
                MEDICAL_ERROR? resultMedicalError = null;
                MEDICAL_ERROR? voidMEDICAL_ERROR = null;

                foreach (var (medRequestItem, medReqestSubitem) in medReqItems)
                {
                    // Existing errors are cleared and costs zeroed so each run rebuilds them from
                    // scratch; the cleared errors stay reachable through GetRemovedItems for the
                    // reconciliation below.
                    medRequestItem.sicMedicalErrors.Clear();
                    medRequestItem.siaMEKcost.Value = decimal.Zero;
                    medRequestItem.siaMEEcost.Value = decimal.Zero;
                    medRequestItem.siaEKMPcost.Value = decimal.Zero;

                    //определяем тип экспертизы
                    ExpertiseType expertiseType;
                    // An ExpertiseType parameter overrides the record data; otherwise the
                    // control-type integer is cast straight to ExpertiseType.
                    object ct = process.GetParameterValue("ControlType");
                    if (ct is ExpertiseType)
                        expertiseType = (ExpertiseType)ct;
                    else
                    {
                        int? controlType = medRequestItem.GetValueOrDefault(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType, F006_CONTROL_TYPE.sichControlType)) as int?;
                        if (!controlType.HasValue)
                        {
                            int? helpedControlType = medRequestItem.GetValueOrDefault(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType, F006_CONTROL_TYPE.sichControlType)) as int?;
                            if (!helpedControlType.HasValue)
                                throw new ClientInformationException("Не удалось определить тип экспертизы", "Выставление причины отказа");
                            controlType = helpedControlType.Value;
                        }
                        expertiseType = (ExpertiseType)controlType.Value;
                    }

                    // Looks for a main error with sanction type 0 on the same accomplished case
                    // but owned by another item. If one exists, the message reports the case
                    // IDCASE and that error's request number.
                    MEDICAL_ERROR? sameMedicalError = medRequestItem.sipSchetSluchAccomplished.sicMedicalErrors.Cast<MEDICAL_ERROR>().Where
                    (
                        a => 
                            a.siaIsMainError.Value && a.sichSanctionType.Value == 0 && !VariousTools.Equals(a.sipMedicalRequestItem, medRequestItem)
                    )
                    .FirstOrDefault();

                    if (sameMedicalError != null)
                        throw new ClientInformationException
                        (
                            String.Format
                            (
                                "По случаю {0} уже был проставлен отказ МЭК. См. заявку номер {1}",
                                medRequestItem.sipSchetSluchAccomplished.GetValue(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE),
                                sameMedicalError.sipMedicalRequest.siaNumber.Value
                            ),
                            "Выставление причины отказа"
                        );

                    // Only when the MEKWasCarriedOut bit is set, each expertise type must have its
                    // fact recorded on the item; expertise types outside these three cases pass
                    // unchecked.
                    if
                    (
                        (((int)flags) & (int)SetDenyReasonFlags.MEKWasCarriedOut) > 0
                    )
                        switch (expertiseType)
                        {
                            case ExpertiseType.MEK:
                                if(!medRequestItem.siaIsMEK.Value)
                                    throw new ClientInformationException("На записи отсутствует факт проведения МЭК", "Выставление причины отказа");
                                break;
                            case ExpertiseType.MEE:
                                if(!medRequestItem.siaIsMEE.Value)
                                    throw new ClientInformationException("На записи отсутствует факт проведения МЭЭ", "Выставление причины отказа");
                                break;
                            case ExpertiseType.EKMP:
                                if (!medRequestItem.siaIsEKMP.Value &&
                                    medRequestItem.sicMDEKMPFacts.Count == 0)
                                    throw new ClientInformationException("На записи отсутствует факт проведения ЭКМП", "Выставление причины отказа");
                                break;
                        }

                    // The main error is created with the main flag true and, through ref, left in
                    // resultMedicalError for the branch below.
                    bool createResult = MEDICAL_ERRORExtension.CreateMedicalError
                    (
                        medRequestItem,
                        mainDr,
                        expertiseType,
                        medReqestSubitem != null ? medReqestSubitem.siaConditionsOfProvision : null,
                        true,
                        ref resultMedicalError,
                        expert,
                        f014Lexems
                    );
                    if (createResult)
                    {
                        // A sanction is added only if the created error's reason is still the main
                        // reason; otherwise the error is demoted and given an empty sanction.
                        if (VariousTools.Equals(resultMedicalError.sipDenyReason, mainDr))
                            SchetSluchAccomplishedHelper.AddOrUpdateFinancialSanctionMEK(medRequestItem, resultMedicalError, expertiseType);
                        else
                        {
                            resultMedicalError.siaIsMainError.Value = false;
                            resultMedicalError.SetSanction(SanctionHelper.CreateEmptySanction());
                        }

                        // Secondary errors are created only when the main one was, and are skipped
                        // entirely if CreateMedicalError returned false.
                        foreach (F014_DENY_REASON denyReason in typedDenyReasons.Where(a => !VariousTools.Equals(a, mainDr)))
                        {
                            MEDICAL_ERRORExtension.CreateMedicalError
                            (
                                medRequestItem,
                                denyReason,
                                expertiseType,
                                medReqestSubitem != null ? medReqestSubitem.siaConditionsOfProvision : null,
                                false,
                                ref voidMEDICAL_ERROR,
                                expert,
                                f014Lexems
                            );
                        }
                    }
                    // Reconciliation and the send reset happen only when CalculateHospResult(true)
                    // reports true.
                    if (medRequestItem.CalculateHospResult(true))
                    {
                        if ((((int)flags) & (int)SetDenyReasonFlags.NeedUpdateIferFLKS) > 0)
                        {
                            // The errors are copied to an array first because the loop removes and
                            // adds items in sicMedicalErrors while iterating.
                            EvaluationContext[] medErrors = ((IEnumerable<EvaluationContext>)medRequestItem.sicMedicalErrors).ToArray();
                            for (int i = 0; i < medErrors.Length; i++)
                            {
                                MEDICAL_ERROR x = (MEDICAL_ERROR)(object)medErrors[i];
                                // Matches a new error to one removed by the Clear above on main
                                // flag, deny reason and error key. When found, AddAndUpdateKmp is
                                // applied and the removed object replaces the new one in the
                                // collection.
                                MEDICAL_ERROR? existMedicalError = medRequestItem
                                    .sicMedicalErrors
                                    .GetRemovedItems()
                                    .Cast<MEDICAL_ERROR>()
                                    .Where
                                    (
                                        a =>
                                            a.siaIsMainError.Value == x.siaIsMainError.Value &&
                                            VariousTools.Equals(a.sipDenyReason, x.sipDenyReason) &&
                                            VariousTools.Equals(a.GetErrorKey(), x.GetErrorKey())
                                    ).FirstOrDefault();
                                if (existMedicalError != null)
                                {
                                    SchetSluchHelper.AddAndUpdateKmp(x, existMedicalError, false, updateOptions);
                                    medRequestItem.sicMedicalErrors.Remove(x);
                                    medRequestItem.sicMedicalErrors.Add(existMedicalError);
                                }
                            }
                        }
                        // Resets the send counter and date on the record's accomplished case.
                        CreateSendXMLToSmevProcessExtension.ResetSentCounterAndDate(process, medRequestItem.sipSchetSluchAccomplished);
                    }
                }
            }
        }
    }
}
