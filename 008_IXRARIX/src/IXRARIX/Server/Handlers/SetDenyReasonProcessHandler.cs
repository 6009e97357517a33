/*
 * Records deny reasons as MEDICAL_ERROR rows on medical request items, whether the caller passes
 * items or subitems. Prepare checks and resolves the chosen reasons and builds one attribute path
 * set covering everything it later reads or writes. It then loads the target items in a single
 * query. For each item it clears the existing errors and costs, works out the expertise type,
 * rejects conflicting main errors, optionally sets the expertise flag, re-adds the main and
 * secondary reasons through ExpertiseHelper, and queues a SaveProcess when the item changed. The
 * key methods register the process name and the KERNEL_UPDATE notifications it reacts to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes.SetDenyReasonProcess;
using RaldaVia;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.Lexem;
using static IXRARIX.Entities.ExpertiseHelper;
using Path = GEst.Expression.Path;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Server handler for SetDenyReasonProcess. All work happens in Prepare, and only when the
    /// process name matches.
    /// </summary>
    public class SetDenyReasonProcessHandler : BaseHandler
    {
        #region ProcessHandler members

        /// <summary>
        /// Keeps the base keys and adds SetDenyReasonProcess with no second key part.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey("SetDenyReasonProcess", null));
            return keys;
        }

        /// <summary>
        /// Adds KERNEL_UPDATE notifications for both the item entity and the subitem entity, on top
        /// of the base keys.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys()
        {
            var keys = base.GetNotifyKeys();
            keys.Add(new ProcessKey("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_ITEM"));
            keys.Add(new ProcessKey("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_SUBITEM"));
            return keys;
        }

        /// <summary>
        /// base.Prepare runs for every process. The rest runs only for SetDenyReasonProcess.
        /// </summary>
        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            base.Prepare(process, processOutput);
            if (process.Name == "SetDenyReasonProcess")
            {
                // This parameter holds either MEDICAL_REQUEST_ITEM or MEDICAL_REQUEST_SUBITEM
                // objects. The branch further down picks the query by the type of the first
                // element.
                var subitems = process.GetParameterValue<IEnumerable>("MEDICAL_REQUEST_ITEMS");
                var denyReasons = process.GetParameterValue<IEnumerable>("F014_DENY_REASONS");
                var lexems = process.GetParameterValue("F014_DENY_LEXEM") as Dictionary<string, ILexem>;
                var expert = process.GetParameterValue<MEDICAL_REQUEST_EXPERT>("MEDICAL_REQUEST_EXPERT");
                // A missing or non-int parameter becomes 0, so every later flag test is false.
                var flags = (SetDenyReasonFlags)(process.GetParameter("SetDenyReasonFlagsParam") as int?).GetValueOrDefault();
                // Unboxing fails if this parameter is absent. When it is true, no reasons are
                // collected and the item loop only clears errors and costs.
                var deleteReasons = (bool)process.GetParameterValue("IsDeleteReasons")!;

                var reasons = new List<F014_DENY_REASON>();
                // The main reason is the first one with IsKeySelected. It is only required when
                // adding reasons.
                var mainReason = denyReasons.OfType<F014_DENY_REASON>().FirstOrDefault(x => x.IsKeySelected);
                const string processName = "Выставление причины отказа";
                if (!deleteReasons)
                {
                    if (mainReason == null)
                        throw new ClientInformationException("Не выбрано основное нарушение", processName);
                    // Swaps in the holder's instance by F014DenyReasonID, so every entry in the
                    // list comes from the holder and carries DenyTypes. The main reason sits at
                    // index 0 and the others follow in input order.
                    mainReason = F014DenyReasonHolder.CurrentHolder[mainReason.F014DenyReasonID.Value];
                    reasons.Add(mainReason);
                    foreach (F014_DENY_REASON item in denyReasons)
                    {
                        if (!BaseObject.Equals(mainReason, item))
                            reasons.Add(F014DenyReasonHolder.CurrentHolder[item.F014DenyReasonID.Value]);
                    }
                }

                // Gathers every path the item loop touches, so that one query loads all of it.
                // notifyAttributes reuses the same set beneath the subitem's item reference.
                var queryAttributes = new PathsCollection();
                var notifyAttributes = new PathsCollection();
                var copyContext = new CopyFieldsContext { Context = "update" };
                queryAttributes.Add(MEDICAL_REQUEST_ITEM.siaIsMEK);
                queryAttributes.Add(MEDICAL_REQUEST_ITEM.siaIsMEE);
                queryAttributes.Add(MEDICAL_REQUEST_ITEM.siaIsEKMP);
                queryAttributes.Add(MEDICAL_REQUEST_ITEM.siaMEKcost);
                queryAttributes.Add(MEDICAL_REQUEST_ITEM.siaMEEcost);
                queryAttributes.Add(MEDICAL_REQUEST_ITEM.siaEKMPcost);
                queryAttributes.Add(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts);
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaIsMultiEKMP));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType, F006_CONTROL_TYPE.sichControlType));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType, F006_CONTROL_TYPE.sichControlType));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequestItem));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequest, MEDICAL_REQUEST.siaNumber));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.sicMedicalRequestItemsMEK, MEDICAL_REQUEST_ITEM.siaMEKcost));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.sicMedicalRequestItemsMEE, MEDICAL_REQUEST_ITEM.siaMEEcost));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.sicMedicalRequestItemsEKMP, MEDICAL_REQUEST_ITEM.siaEKMPcost));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.sipSchetSluch));
                queryAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.siaMainSubItem));
                // Nested attributes for each item's MedicalErrors. They include the required
                // attributes for the "update" copy context, which is the same context CopyFields
                // uses later when deleted errors are restored.
                var errorsAttr = queryAttributes.GetCollection(MEDICAL_REQUEST_ITEM.sicMedicalErrors);
                errorsAttr.Add(MEDICAL_ERROR.GetRequiredAttributes("IES.MEDICAL_ERROR", copyContext));
                errorsAttr.Add(MEDICAL_ERROR.sipSchetSluch);
                errorsAttr.Add(MEDICAL_ERROR.sipMedicalRequestExpert);
                errorsAttr.Add(new Path(MEDICAL_ERROR.sipDenyReason, F014_DENY_REASON.siaOsn));
                // Adds the lexem attributes needed by the deny types of all chosen reasons under
                // SchetSluchAccomplished. In delete mode reasons is empty, so no deny types are
                // passed. A non-null errorCollection signals failure and is thrown just below,
                // before any query runs.
                queryAttributes.GetCollection(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished).Add(F014DenyReasonHolder.GetDenyLexemAttributes(reasons.SelectMany(r => r.DenyTypes.Cast<F014_DENY_TYPE>()), out var errorCollection));
                // Only filled when subitems were passed. It nests the whole item attribute set
                // under the subitem's MedicalRequestItem, so the subitem query loads the same item
                // data.
                if (subitems.OfType<MEDICAL_REQUEST_SUBITEM>().FirstOrDefault() != null)
                    notifyAttributes.GetCollection(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem).Add(queryAttributes);

                if (errorCollection != null)
                    throw new ClientInformationException(errorCollection, "Сбор атрибутов с лексем удержания", MessageBoxIcon.Error);

                var query = new Query();
                var collection = new QueryResult();
                IEnumerable<(MEDICAL_REQUEST_ITEM x, MEDICAL_REQUEST_SUBITEM y)> items;
                // An empty input makes both OfType checks null, so control falls to the subitem
                // branch with an empty ID array. Cast throws if item and subitem types are mixed.
                if (subitems.OfType<MEDICAL_REQUEST_ITEM>().FirstOrDefault() != null)
                {
                    query.EntityName = "IES.MEDICAL_REQUEST_ITEM";
                    query.Condition = MEDICAL_REQUEST_ITEM.siaMedicalRequestItemID
                        .In(new ConstOperand(subitems.Cast<MEDICAL_REQUEST_ITEM>().Select(m => m.MedicalRequestItemID.Value).ToArray()));
                    query.ReturnAttributes = queryAttributes;
                    query.TempTableMode = true;
                    collection = query.Run();
                    // Pairs each loaded item with its first subitem, or null if it has none. The
                    // subitem's SchetSluch is handed to TryAddReason. The sequence is lazy and is
                    // enumerated once by the loop.
                    items = collection
                        .Cast<MEDICAL_REQUEST_ITEM>()
                        .Select(x => (
                            x:
                            x,
                            y:
                            x.MedicalReqestSubitems.Count > 0 ?
                                (MEDICAL_REQUEST_SUBITEM)x.MedicalReqestSubitems[0] :
                                null));
                }
                else
                {
                    query.EntityName = "IES.MEDICAL_REQUEST_SUBITEM";
                    query.Condition = MEDICAL_REQUEST_SUBITEM.siaMedicalReqestSubitemID
                        .In(new ConstOperand(subitems.Cast<MEDICAL_REQUEST_SUBITEM>().Select(m => m.MedicalReqestSubitemID.Value).ToArray()));
                    query.ReturnAttributes = notifyAttributes;
                    query.TempTableMode = true;
                    collection = query.Run();

                    // Each loaded subitem is paired with its parent item, which carries the nested
                    // attributes.
                    items = collection
                        .Cast<MEDICAL_REQUEST_SUBITEM>()
                        .Select(x => (x: x.MedicalRequestItem, y: x));
                }

                foreach (var (mri, mrsi) in items)
                {
                    // Clearing the errors and the three costs makes the result reflect only the
                    // current selection. The removed errors stay in DeletedItems, where the
                    // UpdateDate step looks for them.
                    mri.MedicalErrors.RemoveAll();
                    mri.MEKcost.Value = decimal.Zero;
                    mri.EKMPcost.Value = decimal.Zero;
                    mri.MEEcost.Value = decimal.Zero;
                    MEDICAL_ERROR? main;
                    ExpertiseType expertiseType;
                    // A ControlType parameter holding an ExpertiseType wins. Otherwise the
                    // request's own control type is used, then the control type of its expertise.
                    // If neither has a value, the process stops with an exception.
                    var ctx = process.GetParameterValue("ControlType");
                    if (ctx is ExpertiseType et)
                        expertiseType = et;
                    else
                    {
                        var val = mri.GetAttribute(new Path(
                            MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                            MEDICAL_REQUEST.sipF006ControlType,
                            F006_CONTROL_TYPE.sichControlType)) as int?;
                        if (val is null)
                        {
                            var val1 = (mri.GetAttribute(new Path(
                                MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                                MEDICAL_REQUEST.sipMedicalExpertise,
                                MEDICAL_EXPERTISE.sipF006ControlType,
                                F006_CONTROL_TYPE.sichControlType)) as int?).HasValue ?
                                ((mri.GetAttribute(new Path(
                                    MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                                    MEDICAL_REQUEST.sipMedicalExpertise,
                                    MEDICAL_EXPERTISE.sipF006ControlType,
                                    F006_CONTROL_TYPE.sichControlType)) as int?).Value
                                )
                                : throw new ClientInformationException("Не удалось определить тип экспертизы", processName);
                            expertiseType = (ExpertiseType)val1;
                        }
                        else expertiseType = (ExpertiseType)val;
                    }

                    // For multi-EKMP requests an expert must be supplied before any error can be
                    // written.
                    if (mri.MedicalRequest.IsMultiEKMP.Value)
                    {
                        if (expert == null)
                            throw new ClientInformationException("Невозможно проставить описания нарушений МДЭ, так как не указан эксперт.", processName);
                    }
                    // Looks for an unsanctioned main error (SanctionType 0) on the same case that
                    // belongs to a different item. For example, if another request's item already
                    // holds such an error for this IDCASE, the process fails and the message names
                    // that request's number.
                    main = mri.SchetSluchAccomplished.MedicalErrors.Cast<MEDICAL_ERROR>().Where(x => x.IsMainError.Value && x.SanctionType.Value == 0 && !BaseObject.Equals(x.MedicalRequestItem, mri)).FirstOrDefault();
                    if (main != null)
                    {
                        throw new ClientInformationException(
                            $"По случаю {mri.SchetSluchAccomplished.GetAttributeAsString(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE)} уже был проставлен отказ МЭК. См. заявку номер {main.MedicalRequest.Number.Value}",
                            processName);
                    }

                    // With PaySetted, the flag matching the expertise type is set. For MDEKMP it
                    // is set only if the item has no MDEKMPFacts. Other expertise types change no
                    // flag.
                    if ((flags & SetDenyReasonFlags.PaySetted) > 0)
                    {
                        switch (expertiseType)
                        {
                            case ExpertiseType.MEK:
                                if (!mri.IsMEK.Value)
                                {
                                    mri.IsMEK.Value = true;
                                }
                                break;

                            case ExpertiseType.MEE:
                                if (!mri.IsMEE.Value)
                                {
                                    mri.IsMEE.Value = true;
                                }
                                break;

                            case ExpertiseType.MDEKMP:
                                if (!mri.IsEKMP.Value && mri.MDEKMPFacts.Count == 0)
                                {
                                    mri.IsEKMP.Value = true;
                                }
                                break;
                        }
                    }
                    var company = CompanySettingsHolder.CurrentHolder.GetValues()[0];

                    // Tries the main reason with the main marker set. Secondary reasons are added
                    // only if this succeeds. If the returned error's DenyReason equals the main
                    // reason, it is promoted via SelectAsMain; otherwise it is marked non-main and
                    // stamped with the current user.
                    if (!deleteReasons && ExpertiseHelper.TryAddReason(mri, mainReason, expertiseType, mrsi?.SchetSluch, true, out MEDICAL_ERROR resultMainReason, expert, lexems))
                    {
                        if (BaseObject.Equals(resultMainReason.DenyReason, mainReason))
                            ExpertiseHelper.SelectAsMain(mri, resultMainReason, expertiseType);
                        else
                        {
                            resultMainReason.IsMainError.Value = false;
                            resultMainReason.Users = LocalConfiguration.CurrentUser;
                        }
                        foreach (var item in reasons.Where(reason => !BaseObject.Equals(reason, mainReason)))
                            ExpertiseHelper.TryAddReason(mri, item, expertiseType, mrsi?.SchetSluch, false, out MEDICAL_ERROR _, expert, lexems);
                    }
                    // Only changed items are saved, so an item whose result matches its stored
                    // state produces no SaveProcess.
                    if (mri.IsModified(true))
                    {
                        // With UpdateDate, each new error is matched against a deleted one with
                        // the same main flag, deny reason and case. On a match, CopyFields runs
                        // between the two and the deleted object replaces the new one in the
                        // collection. ToArray takes a snapshot because the loop edits the
                        // collection.
                        if ((flags & SetDenyReasonFlags.UpdateDate) > 0)
                        {
                            foreach (MEDICAL_ERROR medicalError in mri.MedicalErrors.ToArray<BaseObject>())
                            {
                                var medicalErrors = mri.MedicalErrors.DeletedItems
                                        .Cast<MEDICAL_ERROR>()
                                        .Where(
                                            e =>
                                            e.IsMainError.Value == medicalError.IsMainError
                                            .Value && BaseObject.Equals(e.DenyReason, medicalError.DenyReason)
                                            && BaseObject.Equals(e.SchetSluchAccomplished, medicalError.SchetSluchAccomplished));

                                var me = medicalErrors.FirstOrDefault<MEDICAL_ERROR>();

                                if (me != null)
                                {
                                    Utilities.CopyFields(medicalError, me, false, copyContext);
                                    mri.MedicalErrors.Remove(medicalError);
                                    mri.MedicalErrors.Add(me);
                                }
                            }
                        }
                        // Queues a SaveProcess for the modified item on the current process.
                        process.Add(SaveProcess.Create(mri));
                    }
                }
            }
        }
        #endregion
    }
}
