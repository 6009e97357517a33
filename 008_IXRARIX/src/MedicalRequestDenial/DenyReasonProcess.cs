/*
 * Assigns a main deny reason, plus any additional deny reasons, to selected medical request items
 * or subitems inside a denial process. ExecuteDenial runs the base denial step first, and
 * continues only when HasRight returns true for the SetDenyReasonProcess parameter that
 * GetDenyReasonParameters declares. It then builds an attribute lookup and loads the selected
 * records with it. For each loaded record it resolves an expertise type, rejects conflicting
 * states, zeroes the three cost attributes and attaches medical errors through
 * SetDenyReasonToMedicalItemAndRequestItem. GetKernelUpdateParameters registers the two entity
 * names that this work loads and changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.BusinessProccessManagement;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Expressions;
using WELTELIN.Server;
using RaldaVia.Security;
using IXRARIX.Entities;
using IXRARIX.Entities.ExpertiseHelper;

namespace MedicalRequestDenial
{
    /// <summary>
    /// Builds on ProcessHandlerBase, which supplies PrimarySession, HasRight, Deserialize, the
    /// deny-reason helpers and UpdateMEKAttributes used below.
    /// </summary>
    public class DenyReasonProcess : ProcessHandlerBase
    {
        /// <summary>
        /// Keeps every base parameter and adds a SetDenyReasonProcess entry with a null value;
        /// ExecuteDenial checks HasRight against this same string, so the two names must stay
        /// identical.
        /// </summary>
        public override List<ProcessParameter> GetDenyReasonParameters()
        {
            List<ProcessParameter> parameters = base.GetDenyReasonParameters();
            parameters.Add(new ProcessParameter("SetDenyReasonProcess", (string)null));
            return parameters;
        }

        /// <summary>
        /// Keeps the base list and adds two KERNEL_UPDATE entries, one for each entity type that
        /// ExecuteDenial loads and saves: request items and request subitems.
        /// </summary>
        public override List<ProcessParameter> GetKernelUpdateParameters()
        {
            List<ProcessParameter> keys = base.GetKernelUpdateParameters();
            keys.Add(new ProcessParameter("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_ITEM"));
            keys.Add(new ProcessParameter("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_SUBITEM"));
            return keys;
        }

        /// <summary>
        /// The base denial runs unconditionally before anything else; all deny-reason work below is
        /// skipped when the right check fails.
        /// </summary>
        public override void ExecuteDenial(Process process, ProcessOutput output)
        {
            base.ExecuteDenial(process, output);

            if (HasRight(process, "SetDenyReasonProcess"))
            {
                // All selected entries are expected to share one type: the type of items[0]
                // chooses the loading branch, and the whole array is then cast to that type.
                var items = process.GetParameterValue<ContextHolder.EntityItem[]>("MEDICAL_REQUEST_ITEMS");
                var denyReasons = process.GetParameterValue<F014_DENY_REASON[]>("F014_DENY_REASONS");
                // Only the first reason flagged IsOsn becomes the main one; any other reason,
                // including a second IsOsn reason, is later attached as an additional one.
                var mainDenyReason = denyReasons.FirstOrDefault(x => x.IsOsn);
                if (mainDenyReason == null)
                {
                    throw new ClientInformationException("Не выбрано основное нарушение", "Выставление причины отказа");
                }
                // prequest lists the attributes to load for a request item; prequestItem starts
                // empty and is used only when subitems are selected, with the item attributes
                // nested under the subitem's item reference.
                var prequest = new LookupFactory.LookupArguments();
                var prequestItem = new LookupFactory.LookupArguments();
                // The flags and costs are read by the expertise checks and are overwritten with
                // zero inside the loop.
                prequest.AddAttribute(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsMEK);
                prequest.AddAttribute(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsMEE);
                prequest.AddAttribute(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsEKMP);
                prequest.AddAttribute(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEKcost);
                prequest.AddAttribute(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEEcost);
                prequest.AddAttribute(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaEKMPcost);
                // The date and the two control-type paths let the loop fall back to the request's
                // control type, and then to its expertise's control type, without another query.
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                    IXRARIX.Entities.MEDICAL_REQUEST.siaDate));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                    IXRARIX.Entities.MEDICAL_REQUEST.siaDateActs));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                    IXRARIX.Entities.MEDICAL_REQUEST.sipF006ControlType,
                    F006_CONTROL_TYPE.sichControlType));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                    IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType,
                    F006_CONTROL_TYPE.sichControlType));
                // Case fields, including IDCASE, which is quoted in the duplicate-deny message.
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                // The case's medical errors, with their main flag, owning item and request number,
                // feed the check that rejects a case already denied through another item.
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                   SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequestItem));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                   SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequest, MEDICAL_REQUEST.siaNumber));
                // Costs of items reached through the act in sipMedicalActMEE are fetched together
                // with the item.
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalActMEE,
                    MEDICAL_ACT.sicMedicalRequestItemsMEK, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEKcost));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalActMEE,
                    MEDICAL_ACT.sicMedicalRequestItemsMEE, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEEcost));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalActMEE,
                    MEDICAL_ACT.sicMedicalRequestItemsEKMP, IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaEKMPcost));
                // The item's own medical errors, with sanction percentages and sums, sanction
                // type, case, expert and the deny reason's siaOsn, are loaded for the error
                // updates in the loop.
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.siaIsMainError));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.siaSupposedSankPerc));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.siaSupposedSankSum));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.siaSupposedStrafePerc));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.siaSupposedStrafeSum));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.sichSanctionType));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.sipSchetSluch));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.sipMedicalRequestExpert));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.sipDenyReason,
                    IXRARIX.Entities.F014_DENY_REASON.siaOsn));
                // Subitems with their case and MainSubItem flag; the item branch pairs each item
                // with its first subitem.
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems,
                    MEDICAL_REQUEST_SUBITEM.sipSchetSluch));
                prequest.AddAttribute(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems,
                    MEDICAL_REQUEST_SUBITEM.siaMainSubItem));

                // errorText is filled by GetAdditiveAttributesFromDenyReasons; the deny types of
                // all chosen reasons are flattened into one sequence, and the returned attributes
                // are merged into the case part of prequest so they load with the case.
                string errorText = null;
                Deserialize(prequest[IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished],
                    GetAdditiveAttributesFromDenyReasons(denyReasons.SelectMany(x => x.DenyTypes.Cast<F014_DENY_TYPE>()), ref errorText));
                // Runs after the merge above, so the nested copy under the subitem's item
                // reference already contains the deny-type attributes.
                if (items[0] is MEDICAL_REQUEST_SUBITEM) Deserialize(prequestItem[IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem], prequest);
                // Any attribute-collection problem aborts the process here, before any record is
                // loaded or changed.
                if (errorText != null)
                {
                    throw new ClientInformationException(errorText, "Сбор атрибутов с лексем удержания");
                }
                LoadProcedure loadProcedure = new LoadProcedure();
                var tokens = new EntityCollection();
                IEnumerable<(MEDICAL_REQUEST_ITEM, MEDICAL_REQUEST_SUBITEM)> requestItems;
                // Item branch: filters by the selected MedicalRequestItemID values and pairs each
                // loaded item with its first subitem, or with null when it has none.
                if (items[0] is MEDICAL_REQUEST_ITEM)
                {
                    this.PrimarySession.SetEntityName(loadProcedure, "IES.MEDICAL_REQUEST_ITEM");
                    loadProcedure.filter = tokens.AddToken(MEDICAL_REQUEST_ITEM.siaMedicalRequestItemID, new ConstantValue(items.Cast<MEDICAL_REQUEST_ITEM>().Select(x => (Guid)x.MedicalRequestItemID).ToArray()));
                    this.PrimarySession.Load(loadProcedure, prequest);
                    loadProcedure.unlim = true;
                    this.PrimarySession.Save(loadProcedure);
                    // The Select is lazy, so the tuples are built while the foreach enumerates the
                    // loaded collection.
                    requestItems = this.PrimarySession.Save(loadProcedure).Cast<MEDICAL_REQUEST_ITEM>().Select(x => (x, x.MedicalReqestSubitems.Count > 0 ? (MEDICAL_REQUEST_SUBITEM)x.MedicalReqestSubitems[0] : null));
                }
                else
                {
                    // Subitem branch: filters by the selected subitem IDs and loads with
                    // prequestItem, so the item attributes arrive through MedicalRequestItem.
                    this.PrimarySession.SetEntityName(loadProcedure, "IES.MEDICAL_REQUEST_SUBITEM");
                    loadProcedure.filter = tokens.AddToken(MEDICAL_REQUEST_SUBITEM.siaMedicalReqestSubitemID, new ConstantValue(items.Cast<MEDICAL_REQUEST_SUBITEM>().Select(x => (Guid)x.MedicalReqestSubitemID).ToArray()));
                    this.PrimarySession.Load(loadProcedure, prequestItem);
                    loadProcedure.unlim = true;
                    this.PrimarySession.Save(loadProcedure);
                    // Each subitem is paired with its parent item, so two selected subitems of one
                    // item produce two passes over the same item.
                    requestItems = this.PrimarySession.Save(loadProcedure).Cast<MEDICAL_REQUEST_SUBITEM>().Select(x => (x.MedicalRequestItem, x));
                }
                foreach ((MEDICAL_REQUEST_ITEM, MEDICAL_REQUEST_SUBITEM) keyValuePair in requestItems)
                {
                    var currentMedicalRequestItem = keyValuePair.Item1;
                    var currentMedicalRequestSubitem = keyValuePair.Item2;
                    // The item's MEK cost is cleared and all three cost attributes are set to zero
                    // before the expertise type is resolved and the checks run.
                    ClearMEKCost(currentMedicalRequestItem);
                    currentMedicalRequestItem.SetAttributeValue(MEDICAL_REQUEST_ITEM.siaMEKcost, Decimal.Zero);
                    currentMedicalRequestItem.SetAttributeValue(MEDICAL_REQUEST_ITEM.siaMEEcost, Decimal.Zero);
                    currentMedicalRequestItem.SetAttributeValue(MEDICAL_REQUEST_ITEM.siaEKMPcost, Decimal.Zero);
                    // A ControlType constant that is already an ExpertiseType wins. Otherwise the
                    // request's control type is used, then the expertise's control type; for
                    // example, a null request type and an expertise type of 2 give
                    // (ExpertiseType)2.
                    object controlType = process.GetConstant("ControlType");

                    ExpertiseType expertiseType;
                    if (controlType is ExpertiseType)
                        expertiseType = (ExpertiseType)controlType;
                    else
                    {
                        int? controlTypeId = currentMedicalRequestItem.EvaluateExpression(new FieldSelectorFactory.FieldList(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest, IXRARIX.Entities.MEDICAL_REQUEST.sipF006ControlType, F006_CONTROL_TYPE.sichControlType)) as int?;
                        if (!controlTypeId.HasValue)
                        {
                            int? expertControlTypeId = currentMedicalRequestItem.EvaluateExpression(new FieldSelectorFactory.FieldList(
                                    IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                                    IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise,
                                    IXRARIX.Entities.MEDICAL_EXPERTISE.sipF006ControlType,
                                    IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType))
                                as int?;
                            // With neither control type present there is no way to choose the
                            // checks below, so the process stops with a client message.
                            if (!expertControlTypeId.HasValue)
                                throw new ClientInformationException("Не удалось определить тип экспертизы",
                                    "Выставление причины отказа");
                            else
                                expertiseType = (ExpertiseType) expertControlTypeId.Value;
                        }
                        else
                            expertiseType = (ExpertiseType) controlTypeId.Value;
                    }
                    // Finds a main error of type 0 or 1 on the same case that belongs to a
                    // different request item; finding one means the case is already denied
                    // elsewhere.
                    MEDICAL_ERROR denyMedicalError =
                        currentMedicalRequestItem.SchetSluchAccomplished.MedicalErrors.Cast<MEDICAL_ERROR>()
                            .Where(x =>
                                x.IsMainError == true &&
                                (x.MedicalErrorTypeID == 0 || x.MedicalErrorTypeID == 1) &&
                                !Equals(x.MedicalRequestItem, currentMedicalRequestItem)).FirstOrDefault();
                    // The message quotes the case's IDCASE and the number of the request that owns
                    // the conflicting error.
                    if (denyMedicalError != null) 
                        throw new ClientInformationException(
                            $"По случаю {currentMedicalRequestItem.SchetSluchAccomplished.GetAttributeValue(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE)} уже был проставлен отказ. См. заявку номер {denyMedicalError.MedicalRequest.Number}",
                            "Выставление причины отказа");

                    switch (expertiseType)
                    {
                        // For MEK, the item must not carry a non-empty, non-zero MEKcost and must
                        // have IsMEE equal to true; MEE and EKMP add no check here.
                        case ExpertiseType.MEK:
                            if ((!currentMedicalRequestItem.MEKcost.IsNullOrEmpty() &&
                                 !Convert.ToDecimal(currentMedicalRequestItem.MEKcost).EqualTo(Decimal.Zero)))
                                throw new ClientInformationException("Сумма уже удержана по п.МЭК.", "Выставление причины отказа");
                            else if (!currentMedicalRequestItem.IsMEE.EqualTo(true))
                                throw new ClientInformationException("На записи отсутствует факт проведения МЭЭ", "Выставление причины отказа");
                            break;
                        case ExpertiseType.MEE:
                            break;
                        case ExpertiseType.EKMP:
                            break;
                    }
                    // A subitem whose IsMEE is set but not true blocks the denial; an empty IsMEE
                    // passes, and so does a null subitem.
                    if (currentMedicalRequestSubitem != null && !currentMedicalRequestSubitem.IsMEE.IsNullOrEmpty()
                        && !currentMedicalRequestSubitem.IsMEE.EqualTo(true))
                    {
                        throw new ClientInformationException("Факт МЭЭ проставлен на другой случай лечения, добавляйте нарушение на случай по которому проставлен факт.", "Выставление причины отказа");
                    }
                    // Only the first company settings entry is read; its ControlMEK value decides
                    // the final MEK update.
                    COMPANY_SETTINGS settings = CompanySettingsHolder.CurrentHolder.GetProperties()[0];
                    MEDICAL_ERROR m = null;
                    // The main reason is attached with the flag set to true, and m receives the
                    // medical error it placed; the additional reasons are handled only when this
                    // call returns true.
                    if (SetDenyReasonToMedicalItemAndRequestItem(currentMedicalRequestItem, mainDenyReason,
                        expertiseType, currentMedicalRequestSubitem?.SchetSluch, true, ref m))
                    {
                        // If m already points to the main reason, its additive attributes are
                        // refreshed; otherwise its deny-reason links are removed and the current
                        // time is stamped in siaAddDenyReasonTimestamp.
                        if (Equals(m.F014_DENY_REASON, mainDenyReason))
                            UpdateMedicalErrorAdditiveAttrsFromDenyReason(currentMedicalRequestItem, m, expertiseType);
                        else
                        {
                            m.MEDICAL_ERROR_F014_DENY_REASON.RemoveAll();
                            m.SetAttributeValue(MEDICAL_ERROR.siaAddDenyReasonTimestamp, DateTime.Now);
                        }
                        // One additionalError variable is passed by ref to every additional call,
                        // so each call sees the error left by the call before it.
                        MEDICAL_ERROR additionalError = null;
                        denyReasons.Where(x => !Equals(x, mainDenyReason)).ForEach(x =>
                        {
                            SetDenyReasonToMedicalItemAndRequestItem(currentMedicalRequestItem, x, expertiseType,
                                currentMedicalRequestSubitem?.SchetSluch, false, ref additionalError);
                        });
                    }
                    // The base MEK attribute update runs only when the company ControlMEK value
                    // equals the request's IsControlMek value, for example when both are false.
                    if (settings.ControlMEK == currentMedicalRequestItem.MedicalRequest.IsControlMek)
                        base.UpdateMEKAttributes(process, currentMedicalRequestItem);
                }
            }
        }
    }
}
