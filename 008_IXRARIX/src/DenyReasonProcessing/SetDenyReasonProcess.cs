/*
 * Sets deny reasons on a batch of medical request items or subitems chosen by the caller. Execute
 * reads the selected reasons and puts the one with Osn equal to 0 first as the main reason. It
 * then builds the column sets to load and selects the context records by ID. For each loaded item
 * it settles the expertise type, checks that no other item already holds a main MEK error on the
 * same case, and checks that the item carries the matching expertise fact. It then calls
 * MEDICAL_REQUEST_ITEM.SetMEK for the main reason and then for the others, and adds items whose
 * balance update returns true to the process.
 */
using System.Collections;
using System.Collections.Generic;
using IXRARIX.Entities;
using System.Linq;
using System.Linq.Expressions;
using GEst.Extension;
using GEst.Tools;
using RaldaVia.Common;
using GEst.Expression;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using WELTELIN;
using static IXRARIX.Entities.ExpertiseHelper;
using System.Transactions;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Security.Principal;
using static IXRARIX.Entities.MEDICAL_REQUEST;
using ValidationCore;
using Lexems;

namespace DenyReasonProcessing
{
    /// <summary>
	/// Процесс выставления причины отказа
	/// </summary>
    public class SetDenyReasonProcess : ProcessBase
    {
        /// <summary>
        /// Extends the base startup list with one more descriptor named SetDenyReasonProcess, after
        /// the entries the base returns.
        /// </summary>
        public override List<ActionDescriptor> GetStartupDependencies()
        {
            var parameters = base.GetStartupDependencies();

            parameters.Add(new ActionDescriptor("SetDenyReasonProcess"));

            return parameters;
        }

        /// <summary>
        /// Appends KERNEL_UPDATE targets for IES.MEDICAL_REQUEST_ITEM and
        /// IES.MEDICAL_REQUEST_SUBITEM, the two entity names Execute may query, after the base
        /// targets.
        /// </summary>
        public override List<ActionDescriptor> GetKernelUpdateTargets()
        {
            var parameters = base.GetKernelUpdateTargets();

            parameters.Add(new ActionDescriptor("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_ITEM"));
            parameters.Add(new ActionDescriptor("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_SUBITEM"));
            return parameters;
        }

        /// <summary>
        /// Runs the base step first and does its own work only when the process type name is
        /// SetDenyReasonProcess; any other type returns right after the base call. Each failed
        /// check throws ClientInformationException, which stops the rest of the batch at that item.
        /// </summary>
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            base.Execute(process, processOutput);

            if (process.ProcessType.ProcessTypeName == "SetDenyReasonProcess")
            {
                var context = process.GetParameterValue<CalcContext[]>("MEDICAL_REQUEST_ITEMS");
                var selectedDenyReasons = process.GetParameterValue<IXRARIX.Entities.F014_DENY_REASON[]>("F014_DENY_REASONS");
                var ex = process.GetParameterValue<IXRARIX.Entities.MEDICAL_REQUEST_EXPERT>("MEDICAL_REQUEST_EXPERT");
                // The main reason is the first selected reason whose Osn is 0; a second reason
                // with Osn 0 goes through the same path as the other, non-main reasons.
                var mainDenyReason = selectedDenyReasons.FirstOrDefault(o => o.Osn == 0);
                string attributeError = null;

                const string errorMessage = "Выставление причины отказа";

                if (mainDenyReason == null)
                {
                    throw new ClientInformationException("Не выбрано основное нарушение", errorMessage);
                }
                else
                {
                    // Swaps the selected reason for the instance that
                    // F014DenyReasonHolder.CurrentHolder keeps under the same RecordID, so the
                    // main reason used below comes from the holder rather than from the caller's
                    // array.
                    mainDenyReason = F014DenyReasonHolder.CurrentHolder[mainDenyReason.RecordID];
                }

                var denyReasons = new List<IXRARIX.Entities.F014_DENY_REASON>();
                denyReasons.Add(mainDenyReason);

                // The list keeps the main reason at index 0; each other selected reason that does
                // not Equal it is looked up in the holder by RecordID and appended in input order.
                foreach (var denyReason in selectedDenyReasons)
                {
                    if (!Equals(mainDenyReason, denyReason))
                    {
                        denyReasons.Add(F014DenyReasonHolder.CurrentHolder[denyReason.RecordID]);
                    }
                }

                // Items are loaded with the first set; the subitem set stays empty unless the
                // context holds subitems, in which case it receives the same columns nested under
                // the subitem's parent item.
                var denyItemsAttributeProvider = new ColumnSet();
                var denySubitemsAttributeProvider = new ColumnSet();

                denyItemsAttributeProvider.Add(MEDICAL_REQUEST_ITEM.siaIsMEK);
                denyItemsAttributeProvider.Add(MEDICAL_REQUEST_ITEM.siaIsMEE);
                denyItemsAttributeProvider.Add(MEDICAL_REQUEST_ITEM.siaIsEKMP);
                denyItemsAttributeProvider.Add(MEDICAL_REQUEST_ITEM.siaMEKcost);
                denyItemsAttributeProvider.Add(MEDICAL_REQUEST_ITEM.siaMEEcost);
                denyItemsAttributeProvider.Add(MEDICAL_REQUEST_ITEM.siaEKMPcost);
                // Both control-type paths are fetched because the expertise type is read from the
                // request's own control type and, when that is null, from its expertise's control
                // type.
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType, IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType, IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                // The case's medical errors are loaded with IsMainError, owning item and request
                // number, so the loop can reject a case already given a main MEK deny by another
                // item and name that request.
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequestItem));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequest, MEDICAL_REQUEST.siaNumber));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.sicMedicalRequestItemsMEK, MEDICAL_REQUEST_ITEM.siaMEKcost));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.sicMedicalRequestItemsMEE, MEDICAL_REQUEST_ITEM.siaMEEcost));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.sicMedicalRequestItemsEKMP, MEDICAL_REQUEST_ITEM.siaEKMPcost));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaSupposedSankPerc));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaSupposedSankSum));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaSupposedStrafePerc));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaSupposedStrafeSum));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequestExpert));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipDenyReason, F014_DENY_REASON.siaOsn));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.sipSchetSluch));
                denyItemsAttributeProvider.Add(new Path(MEDICAL_REQUEST_ITEM.sicMedicalReqestSubitems, MEDICAL_REQUEST_SUBITEM.siaMainSubItem));

                // Lexem columns for every deny type in the Kategs of every chosen reason go under
                // the accomplished case; GetLexemColumns reports a problem through attributeError,
                // which is checked only after the subitem columns are built.
                denyItemsAttributeProvider.GetChild(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished).AddRange(
                    F014_DENY_TYPE.GetLexemColumns(denyReasons.SelectMany(denyReason => denyReason.Kategs.Cast<IXRARIX.Entities.F014_DENY_TYPE>()), ref attributeError));

                // Only the first context element decides the kind, so an empty context array makes
                // this index throw IndexOutOfRangeException.
                if (context[0] is MEDICAL_REQUEST_SUBITEM)
                {
                    denySubitemsAttributeProvider.GetChild(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem).AddRange(denyItemsAttributeProvider);
                }

                // A non-null attributeError stops the process before any query runs.
                if (attributeError != null)
                {
                    throw new ClientInformationException(attributeError, "Сбор атрибутов с лексем удержания");
                }

                var query = new EntityQuery();
                // Each pair holds the item to change and the subitem whose SchetSluch goes to
                // SetMEK, or null when there is none.
                IEnumerable<(MEDICAL_REQUEST_ITEM Item, MEDICAL_REQUEST_SUBITEM Subitem)> contextBeans;

                if (context[0] is IXRARIX.Entities.MEDICAL_REQUEST_ITEM)
                {
                    query.EntityName = "IES.MEDICAL_REQUEST_ITEM";
                    query.Condition = MEDICAL_REQUEST_ITEM.siaMedicalRequestItemID.In(new ConstantValue(context.Cast<IXRARIX.Entities.MEDICAL_REQUEST_ITEM>().Select(o => o.MedicalRequestItemID).ToArray()));
                    query.Columns = denyItemsAttributeProvider;
                    query.Processed = true;
                    Dispatcher.Select(query);
                    // For item context the paired subitem is the item's first subitem, or null
                    // when it has none; an item with three subitems uses only the one at index 0.
                    // Cast and Select are deferred, so the tuples are built while the foreach
                    // enumerates.
                    contextBeans = Dispatcher.Select(query).Cast<MEDICAL_REQUEST_ITEM>().Select(o => (o, o.MedicalReqestSubitems.Count > 0 ? (MEDICAL_REQUEST_SUBITEM)o.MedicalReqestSubitems[0] : null));
                }
                else
                {
                    query.EntityName = "IES.MEDICAL_REQUEST_SUBITEM";
                    query.Condition = MEDICAL_REQUEST_SUBITEM.siaMedicalReqestSubitemID.In(new ConstantValue(context.Cast<MEDICAL_REQUEST_SUBITEM>().Select(o => o.MedicalReqestSubitemID).ToArray()));
                    query.Columns = denySubitemsAttributeProvider;
                    query.Processed = true;
                    Dispatcher.Select(query);
                    // For subitem context each subitem is paired with its parent item, so two
                    // subitems of one item send that item through the loop twice, once with each
                    // subitem.
                    contextBeans = Dispatcher.Select(query).Cast<MEDICAL_REQUEST_SUBITEM>().Select(o => (o.MedicalRequestItem, o));
                }

                // Both variables live outside the loop and go to SetMEK by ref, so whatever one
                // iteration leaves in them is what the next iteration's call receives.
                MEDICAL_ERROR mek = null;
                MEDICAL_ERROR subMEK = null;

                foreach (var contextBean in contextBeans)
                {
                    var medicalRequestItem = contextBean.Item;
                    var medicalRequestSubitem = contextBean.Subitem;

                    // The payment date is set on the request and the three cost fields are zeroed
                    // before any check below, so an item that then fails a check has already been
                    // reset in memory.
                    MEDICAL_REQUEST.SetDateOplata(medicalRequestItem.MedicalRequest);
                    AutoCalculate.SetFieldValue(medicalRequestItem, MEDICAL_REQUEST_ITEM.siaMEKcost, 0m);
                    AutoCalculate.SetFieldValue(medicalRequestItem, MEDICAL_REQUEST_ITEM.siaMEEcost, 0m);
                    AutoCalculate.SetFieldValue(medicalRequestItem, MEDICAL_REQUEST_ITEM.siaEKMPcost, 0m);

                    // An ExpertiseType attribute on the process wins. Otherwise the request's
                    // control type code is cast, then the expertise's: a request with a null
                    // control type whose expertise has a code uses that code. If both are null the
                    // batch stops.
                    var controlType = process.GetAttribute("ControlType");
                    ExpertiseType expertiseType;

                    if (controlType is ExpertiseType)
                    {
                        expertiseType = (ExpertiseType)controlType;
                    }
                    else
                    {
                        expertiseType = (ExpertiseType)(
                            (medicalRequestItem.GetFieldValue(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType, IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType)) as int?) 
                                ?? (medicalRequestItem.GetFieldValue(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType, IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType)) as int?) ?? 
                                    throw new ClientInformationException("Не удалось определить тип экспертизы", errorMessage));
                    }

                    // Looks for a main error with MEK facts on the same accomplished case that
                    // belongs to a different request item. The Equals test leaves out this item's
                    // own errors, so running again on the same item is not blocked.
                    var itemWithDenyMEK = medicalRequestItem.SchetSluchAccomplished.MedicalErrors.Cast<MEDICAL_ERROR>().Where(o => o.HasMEKFacts && o.IsMainError && !Equals(o.MedicalRequestItem, medicalRequestItem)).FirstOrDefault();

                    if (itemWithDenyMEK != null)
                    {
                        throw new ClientInformationException($"По случаю {medicalRequestItem.SchetSluchAccomplished.IDCASE} уже был проставлен отказ МЭК. См. заявку номер {itemWithDenyMEK.MedicalRequest.Number}", errorMessage);
                    }

                    // Each expertise type requires its fact on the item. EKMP also passes when
                    // MedicalRequestItemsMEK is non-empty, and values with no case here pass
                    // unchecked.
                    switch (expertiseType)
                    {
                        case ExpertiseType.MEK:
                            if (!medicalRequestItem.IsMEK)
                            {
                                throw new ClientInformationException("На записи отсутствует факт проведения МЭК", errorMessage);
                            }

                            break;
                        case ExpertiseType.MEE:
                            if (!medicalRequestItem.IsMEE)
                            {
                                throw new ClientInformationException("На записи отсутствует факт проведения МЭЭ", errorMessage);
                            }

                            break;
                        case ExpertiseType.EKMP:
                            if (!medicalRequestItem.IsEKMP && medicalRequestItem.MedicalRequestItemsMEK.Count == 0)
                            {
                                throw new ClientInformationException("На записи отсутствует факт проведения ЭКМП", errorMessage);
                            }

                            break;
                    }

                    {
                        // The main reason is set first, with true as the fifth argument and mek
                        // passed by ref; the other reasons are set only when this call returns
                        // true.
                        if (MEDICAL_REQUEST_ITEM.SetMEK(medicalRequestItem, mainDenyReason, expertiseType, medicalRequestSubitem?.SchetSluch, true, ref mek, ex))
                        {
                            // When the error left in mek carries the main reason, IncludeMEKInBase
                            // takes it into the base; otherwise it is marked as not main and its
                            // saldo timestamp is updated on ProcessInfo.Graph.
                            if (Equals(mek.DenyReason, mainDenyReason))
                            {
                                F005_DENY_TYPE.IncludeMEKInBase(medicalRequestItem, mek, expertiseType);
                            }
                            else
                            {
                                AutoCalculate.SetFieldValue(mek, MEDICAL_ERROR.siaIsMainError, false);
                                mek.UpdateSaldoTimestamp(ProcessInfo.Graph);
                            }

                            // The additional reasons share one subMEK variable by ref and pass
                            // false as the fifth argument; their return values are not used.
                            foreach (var denyReason in denyReasons.Where(o => !Equals(o, mainDenyReason)))
                            {
                                MEDICAL_REQUEST_ITEM.SetMEK(medicalRequestItem, denyReason, expertiseType, medicalRequestSubitem?.SchetSluch, false, ref subMEK, ex);
                            }
                        }

                        // Runs for every item that reaches this point, whether or not SetMEK
                        // returned true; only items for which UpdateBalance returns true are added
                        // to the process as task items.
                        if (MEDICAL_REQUEST_ITEM.UpdateBalance(medicalRequestItem, true))
                        {
                            process.AddItem(medicalRequestItem.ToTaskItem());
                        }
                    }
                }
            }
        }
    }
}
