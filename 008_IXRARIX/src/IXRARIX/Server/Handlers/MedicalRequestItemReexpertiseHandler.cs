/*
 * Runs the re-expertise step when a MEDICAL_REQUEST_ITEM is saved with an edited, non-null
 * ReExpCompareResult. In the Before stage, Notify gathers fetch paths, some of them from
 * GetDenyLexemEvalutePaths. It then loads the item, its request and its accomplished case with
 * their errors and sanctions, checks the request's control type and sets the MEE and EKMP flags
 * from it. A requested result of 1 rebuilds the item's medical errors from the case's sanctions of
 * the same control type. A requested result of 3 recomputes ReExpCompareResult by comparing the
 * item's main error with the case's penalty sanction. Every rejection is a
 * ClientInformationException, and base.Notify runs last for every stage.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Exceptions;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Обработчик МЭК, выполняющий действия при сохранении объекта MEDICAL_REQUEST_ITEM.
    /// </summary>
    internal class MedicalRequestItemReexpertiseHandler : BaseHandler
    {
        /// <summary>
        /// Component identifier built from the "IES" prefix and the handler's name as a literal
        /// string.
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IES", "MedicalRequestItemReexpertiseHandler");

        /// <summary>
        /// Определяет возможные значения ключа, для которых обработчик уведомления выполняется.
        /// </summary>
        /// <returns>Колекция ключей</returns>
        public override List<ProcessKey> GetNotifyKeys()
        {
            // The list holds a single key, so the handler reacts only to the Save process of
            // IES.MEDICAL_REQUEST_ITEM.
            List<ProcessKey> keys = new List<ProcessKey>();
            keys.Add(new ProcessKey("Save", "IES.MEDICAL_REQUEST_ITEM"));
            return keys;
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.Before:
                    // Saves that leave ReExpCompareResult untouched, or set it to null, skip all
                    // of the work below and go straight to base.Notify.
                    if (process.Object is MEDICAL_REQUEST_ITEM object_ && object_.ReExpCompareResult.WasEdited && !object_.ReExpCompareResult.IsNull)
                    {
                        // This is evaluated before any other path is added, so a failure to
                        // collect the deny-lexem attributes aborts the save before anything is
                        // fetched.
                        PathsCollection fetchAttributes = GetDenyLexemEvalutePaths();
                        PathsCollection paths = new PathsCollection {
                                MEDICAL_ERROR.siaIsMainError,
                                MEDICAL_ERROR.sipSchetSluch,
                                MEDICAL_ERROR.siaSupposedStrafeSum,
                                MEDICAL_ERROR.siaSupposedStrafePerc,
                                MEDICAL_ERROR.sichSanctionType,
                                MEDICAL_ERROR.sipMedicalRequestItem,
                                new Path(MEDICAL_ERROR.sipDenyReason, F014_DENY_REASON.siaOsn),
                                new Path(MEDICAL_ERROR.sipMedicalRequest, MEDICAL_REQUEST.siaNumber)
                            };
                        // The same collection instance is attached under two parents below: the
                        // item's own errors and the accomplished case's errors.
                        PathsCollection errorPaths = paths;
                        // Any fetch attributes already set on the object are replaced, so only the
                        // paths gathered here are requested by the fetch below.
                        object_.FetchAttributes = new PathsCollection();

                        object_.FetchAttributes.Add(fetchAttributes);

                        object_.FetchAttributes.Add(MEDICAL_REQUEST_ITEM.siaIsMEE);
                        object_.FetchAttributes.Add(MEDICAL_REQUEST_ITEM.siaIsEKMP);
                        object_.FetchAttributes.Add(MEDICAL_REQUEST_ITEM.siaEKMPcost);
                        object_.FetchAttributes.Add(MEDICAL_REQUEST_ITEM.siaMEEcost);
                        object_.FetchAttributes.Add(MEDICAL_REQUEST_ITEM.siaMEKcost);
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sichReExpCompareResult));
                        // Error fields are requested for the item's own errors, which the result-3
                        // branch and SelectAsMain matching read, and for the case's errors, which
                        // the check for another item's main error reads.
                        object_.FetchAttributes.GetCollection(MEDICAL_REQUEST_ITEM.sicMedicalErrors).Add(errorPaths);
                        object_.FetchAttributes.GetCollection(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalErrors)).Add(errorPaths);
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaExpertiseStop));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType, F006_CONTROL_TYPE.sichControlType));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.siaIS_SANK));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.siaS_SUM));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipS_OSN));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipS_TIP_F006, F006_CONTROL_TYPE.sichControlType));
                        object_.FetchAttributes.Add(new Path(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sipSchetSluch));

                        // The requested result is kept in a local before fetching; the branches
                        // below decide by this local and then overwrite the field with the
                        // computed result.
                        int requestExpertiseResult = object_.ReExpCompareResult.Value;

                        // One fetch loads every path gathered above under snapshot isolation; all
                        // later reads of the request, the case, its sanctions and its errors
                        // depend on it.
                        object_.Fetch(true, true, IsolationLevel.Snapshot);

                        if (object_.MedicalRequest.F006ControlType.ControlType.IsNull)
                            throw new ClientInformationException("Тип контроля вида экспертизы заявки не заполнен (F006_CONTROL_TYPE.ControlType is null).",
                                "Ошибка проведения реэкспертизы", MessageBoxIcon.Error);

                        // ControlType is known to be non-null here because of the check above;
                        // only values 1 (MEE) and 2 (EKMP) pass the next check, e.g. 3 is
                        // rejected.
                        int requestControlType = object_.MedicalRequest.F006ControlType.ControlType.Value;
                        bool isMee = requestControlType == 1;
                        bool isEkmp = requestControlType == 2;

                        if (!(isMee || isEkmp))
                            throw new ClientInformationException("Тип контроля вида экспертизы заявки содержит недопустимое знаечение (F006_CONTROL_TYPE.ControlType).",
                                "Ошибка проведения реэкспертизы", MessageBoxIcon.Error);

                        // Для заявки устанавливаются признаки МЭЭ и ЭКМП в зависимости от типа контроля.
                        object_.IsMEE.Value = isMee;
                        // Exactly one of the two flags is true after this point.
                        object_.IsEKMP.Value = isEkmp;

                        // если совпали, то нужно откопировать все санкции.
                        // Если их не было - то ReExpCompareResult выставится в 0.
                        if (requestExpertiseResult == 1)
                        {
                            // Sanctions are kept only when their control type matches the
                            // request's and they carry a reason; e.g. with control type 2,
                            // sanctions of types 2, 1 and 2 without S_OSN leave one. The query is
                            // lazy and is re-evaluated by each Count() and by the loop.
                            var l = object_.SchetSluchAccomplished.SchetSluchSanks.OfType<SCHET_SLUCH_SANK>().Where(s => s.S_TIP_F006.ControlType.Value == requestControlType && s.S_OSN != null);
                            // The item's errors are cleared before copying, so the result reflects
                            // only the selected sanctions.
                            object_.MedicalErrors.RemoveAll();
                            if (l.Count() == 0)
                                object_.ReExpCompareResult.Value = 0;
                            else if (l.Count() > 0)
                            {
                                // The loop can still abort the save with an exception, in which
                                // case this value is not persisted.
                                object_.ReExpCompareResult.Value = 1;
                                foreach (SCHET_SLUCH_SANK z in l)
                                {
                                    // A sanction without its own case is attached to the first
                                    // case of the accomplished case; if that case has none, the
                                    // save fails.
                                    SCHET_SLUCH sl = z.SchetSluch ?? GetFirstSlFromZsl(object_);
                                    if (sl == null)
                                    {
                                        throw new ClientInformationException("Ошибка при копировании санкии. В законченном случае нет случаев.",
                                            "Ошибка проведения реэкспертизы", MessageBoxIcon.Error);
                                    }
                                    // The reason entity is taken from the holder's cache by the
                                    // sanction's reason ID, not from the fetched S_OSN reference.
                                    F014_DENY_REASON denyReason = F014DenyReasonHolder.CurrentHolder[z.S_OSN.F014DenyReasonID.Value];
                                    // Checks that apply only when the sanction is a penalty:
                                    // another item's main error with sanction type 0 on the same
                                    // case, or an already withheld sum under MEK, or under the
                                    // other expertise type, rejects the save.
                                    if (z.IS_SANK.Value)
                                    {
                                        MEDICAL_ERROR existOtherMainError = object_.SchetSluchAccomplished.MedicalErrors.Cast<MEDICAL_ERROR>().FirstOrDefault(m => m.IsMainError.Value && m.SanctionType.Value == 0 && !m.MedicalRequestItem.Equals(object_));
                                        if (existOtherMainError != null)
                                            throw new ClientInformationException($"Законченный случай отклонён по п.МЭК. См. заявку номер {existOtherMainError.MedicalRequest.Number.Value}",
                                                "Ошибка проведения реэкспертизы", MessageBoxIcon.Error);

                                        // проверка 5.4 - Применено удержание по МЭК.
                                        if (!object_.MEKcost.IsNull && object_.MEKcost.Value > 0)
                                            throw new ClientInformationException("Сумма уже удержана по п.МЭК. Добавление нарушений запрещено!",
                                                "Ошибка проведения реэкспертизы", MessageBoxIcon.Error);

                                        // проверка 5.2 - Применено удержание по ЭКМП.
                                        if (isMee && !object_.EKMPcost.IsNull && object_.EKMPcost.Value > 0)
                                            throw new ClientInformationException("Сумма уже удержана по ЭКМП. Добавление нарушений запрещено",
                                                "Ошибка проведения реэкспертизы", MessageBoxIcon.Error);

                                        // проверка 5.3 - Применено удержание по МЭЭ.
                                        if (isEkmp && !object_.MEEcost.IsNull && object_.MEEcost.Value > 0)
                                            throw new ClientInformationException("Сумма уже удержана по МЭЭ. Добавление нарушений запрещено",
                                                "Ошибка проведения реэкспертизы", MessageBoxIcon.Error);
                                    }

                                    // The copied error is marked main only when TryAddReason
                                    // reports success and the sanction is a penalty; the loop
                                    // below takes the first error whose reason ID equals the
                                    // sanction's.
                                    if (ExpertiseHelper.TryAddReason(object_, denyReason, isMee ? ExpertiseHelper.ExpertiseType.MEE : ExpertiseHelper.ExpertiseType.EKMP, sl) &&
                                        z.IS_SANK.Value)
                                    {
                                        foreach (MEDICAL_ERROR e in object_.MedicalErrors)
                                        {
                                            if (e.DenyReason.F014DenyReasonID.Value == denyReason.F014DenyReasonID.Value)
                                            {
                                                ExpertiseHelper.SelectAsMain(object_, e, isMee ? ExpertiseHelper.ExpertiseType.MEE : ExpertiseHelper.ExpertiseType.EKMP);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        else if (requestExpertiseResult == 3)
                        {
                            // Null when the item has no error flagged as main.
                            MEDICAL_ERROR mainError = (MEDICAL_ERROR)object_.MedicalErrors.FirstOrDefault(i => ((MEDICAL_ERROR)i).IsMainError.Value.Equals(true));
                            // The first sanction of the request's control type that is a penalty
                            // with a positive sum; null when there is none.
                            SCHET_SLUCH_SANK responsibleSank = object_.SchetSluchAccomplished.SchetSluchSanks
                                .OfType<SCHET_SLUCH_SANK>()
                                .Where(s => !s.S_SUM.IsNull && s.S_SUM.Value > 0)
                                .Where(s => s.IS_SANK.Value && s.S_TIP_F006.ControlType.Value == requestControlType)
                                .FirstOrDefault();

                            // Outcomes: neither a sanction nor a main error gives 3, only a main
                            // error gives 2, only a sanction gives 3, and both are compared by
                            // reason below.
                            if (responsibleSank == null && mainError == null)
                                object_.ReExpCompareResult.Value = 3;

                            else if (responsibleSank == null && mainError != null)
                                object_.ReExpCompareResult.Value = 2;

                            else if (responsibleSank != null && mainError == null)
                                object_.ReExpCompareResult.Value = 3;
                            
                            else if (responsibleSank != null && mainError != null)
                            {
                                // When both exist and their reasons match, the result is 1; when
                                // they differ, or the penalty has no reason, it is 4.
                                if (responsibleSank.S_OSN != null && responsibleSank.S_OSN.F014DenyReasonID.Value == mainError.DenyReason.F014DenyReasonID.Value)
                                    object_.ReExpCompareResult.Value = 1;
                                // Отличается основание сущ.санкции и предлагаемой.
                                else
                                    object_.ReExpCompareResult.Value = 4;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // The base handler runs after the re-expertise work for every stage; an exception
            // thrown above prevents it from running.
            base.Notify(stage, process, processOutput);
        }

        /// <summary>
        /// Collects the deny-lexem attribute paths from the reason holder and nests them under the
        /// accomplished-case reference, so they are fetched relative to the item.
        /// </summary>
        private PathsCollection GetDenyLexemEvalutePaths()
        {
            PathsCollection paths = new PathsCollection();
            paths.GetCollection(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished).Add(F014DenyReasonHolder.CurrentHolder.GetDenyLexemAttributes(out string err));
            // A non-null error text from the holder aborts the save, and that text is appended to
            // the message.
            if (err != null)
            {
                throw new ClientInformationException($"Ошибка при сборе атрибутов для Условия применения удержания (F014_DENY_LEXEM)\r\n" + err,
                      "Ошибка проведения реэкспертизы", MessageBoxIcon.Error);
            }
            return paths;
        }

        /// <summary>
        /// Returns the first case of the item's accomplished case, or null when the case list is
        /// empty; the caller turns null into an error.
        /// </summary>
        private SCHET_SLUCH GetFirstSlFromZsl(MEDICAL_REQUEST_ITEM mri)
        {
            if (mri.SchetSluchAccomplished.SchetSluchs.Count > 0)
                return (SCHET_SLUCH)mri.SchetSluchAccomplished.SchetSluchs[0];
            return null;
        }
    }
}
