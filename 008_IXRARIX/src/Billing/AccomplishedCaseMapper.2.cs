/*
 * Builds a new accomplished-case entity from an existing one and queues it, with copies of its
 * expertise items, requests and request errors, into the caller's process for commit. The single
 * static mapper creates the new case through the export context, queues its insert at once, and
 * then fills fields from the source. Money fields come either straight from the source or, when
 * the recalculation flag is set, from a fresh total built up from three component sums. Each child
 * copy is reassigned to the new case and queued after it, so the queue holds the case first and
 * its children in source order.
 */
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;
using RaldaVia.Expressions;
using RaldaVia.Server;
using RaldaVia;

namespace Billing
{
    /// <summary>
    /// Holds only the static mapper; nothing here uses instance state from the base step.
    /// </summary>
    internal class AccomplishedCaseMapper : ExportStepBase
    {

        #region Public functions

        /// <summary>
        /// Returns the new case; the source is only read, and all persistence is left to whoever
        /// commits the process queue.
        /// </summary>
        public static SCHET_SLUCH_ACCOMPLISHED MapAccomplishedCase(
            ExportContext exportContext,
            Process processContext,
            SCHET_SLUCH_ACCOMPLISHED source,
            bool Sums = false)
        {
            SCHET_SLUCH_ACCOMPLISHED copy = (SCHET_SLUCH_ACCOMPLISHED)exportContext.CreateEntity(
                "IES.SCHET_SLUCH_ACCOMPLISHED",
                true);

            // The insert is queued before any field is filled, so the case precedes every child
            // save queued below.
            processContext.AddCommitObject(AS.Insert(copy));

            copy.INVOICEGUID.SetValue(source.INVOICEGUID.Value);

            // Reference fields use the null-conditional call, so a missing source reference leaves
            // the copy's reference null instead of throwing.
            copy.MEDICAL_TERMS = (V006_MEDICAL_TERMS)source.MEDICAL_TERMS?.ToAttribute();
            copy.MEDICAL_TYPE = (V008_MEDICAL_TYPE)source.MEDICAL_TYPE?.ToAttribute();
            copy.MEDICAL_FORM = (V014_MEDICAL_FORM)source.MEDICAL_FORM?.ToAttribute();
            copy.LPU = (F003_MO)source.LPU?.ToAttribute();

            // Scalar fields are copied only when the source value is not empty; an empty one
            // leaves the new entity's own initial value in place.
            if (!ObjectAction.IsEmpty(source.DATE_DELIVERD))
            {
                copy.DATE_DELIVERD.SetValue(source.DATE_DELIVERD.Value);
            }

            if (!ObjectAction.IsEmpty(source.LPU_MI_CODE_NAME))
            {
                copy.LPU_MI_CODE_NAME.SetValue(source.LPU_MI_CODE_NAME.Value);
            }

            copy.LPU_MI_CODE = (F003_MO)source.LPU_MI_CODE?.ToAttribute();

            if (!ObjectAction.IsEmpty(source.DATE_1))
            {
                copy.DATE_1.SetValue(source.DATE_1.Value);
            }

            if (!ObjectAction.IsEmpty(source.DATE_2))
            {
                copy.DATE_2.SetValue(source.DATE_2.Value);
            }

            if (!ObjectAction.IsEmpty(source.NHISTORY))
            {
                copy.NHISTORY.SetValue(source.NHISTORY.Value);
            }

            if (!ObjectAction.IsEmpty(source.POCHTA))
            {
                copy.POCHTA.SetValue(source.POCHTA.Value);
            }

            copy.RESULT = (V009_RESULT)source.RESULT?.ToAttribute();
            copy.OUTCOME = (V012_OUTCOME)source.OUTCOME?.ToAttribute();

            if (!ObjectAction.IsEmpty(source.IDCASE))
            {
                copy.IDCASE.SetValue(source.IDCASE.Value);
            }

            if (!ObjectAction.IsEmpty(source.PayType))
            {
                copy.PayType.SetValue(source.PayType.Value);
            }

            if (!ObjectAction.IsEmpty(source.INSURANCE_TYPE))
            {
                copy.INSURANCE_TYPE.SetValue(source.INSURANCE_TYPE.Value);
            }

            if (!ObjectAction.IsEmpty(source.COMENTSL))
            {
                copy.COMENTSL.SetValue(source.COMENTSL.Value);
            }

            // With Sums set, the totals are rebuilt instead of copied: the case total starts at 0
            // and gains each non-empty component. For example REAB 100, SPEC 50 and an empty
            // OPLATA give a total of 150.
            if (Sums)
            {
                copy.SCHET_SLUCH_TOTAL_SUM.SetValue(0M);
                // In this mode ACT_TOTAL_SUM is zeroed and REJECTSUMMA is not copied at all.
                copy.ACT_TOTAL_SUM.SetValue(0M);
                // The fixed 2 is written whatever the source holds; the source KIRO_SUM is never
                // read on this path.
                copy.KIRO_SUM.SetValue(2);

                if (!ObjectAction.IsEmpty(source.REAB_SUM))
                {
                    // The running total is reread from the copy each time, so the order of the
                    // three additions does not change the result.
                    AmountValue totalSum = copy.SCHET_SLUCH_TOTAL_SUM;
                    totalSum.SetValue(totalSum.Value + source.REAB_SUM.Value);
                    copy.REAB_SUM.SetValue(source.REAB_SUM.Value);
                }

                if (!ObjectAction.IsEmpty(source.SPEC_SUM))
                {
                    AmountValue totalSum = copy.SCHET_SLUCH_TOTAL_SUM;
                    totalSum.SetValue(totalSum.Value + source.SPEC_SUM.Value);
                    copy.SPEC_SUM.SetValue(source.SPEC_SUM.Value);
                }

                if (!ObjectAction.IsEmpty(source.OPLATA_IN_ODDZR_SUMMAV))
                {
                    AmountValue totalSum = copy.SCHET_SLUCH_TOTAL_SUM;
                    totalSum.SetValue(totalSum.Value + source.OPLATA_IN_ODDZR_SUMMAV.Value);
                    copy.OPLATA_IN_ODDZR_SUMMAV.SetValue(source.OPLATA_IN_ODDZR_SUMMAV.Value);
                }
            }
            else
            {
                if (!ObjectAction.IsEmpty(source.SCHET_SLUCH_TOTAL_SUM))
                {
                    copy.SCHET_SLUCH_TOTAL_SUM.SetValue(source.SCHET_SLUCH_TOTAL_SUM.Value);
                }

                if (!ObjectAction.IsEmpty(source.REAB_SUM))
                {
                    copy.REAB_SUM.SetValue(source.REAB_SUM.Value);
                }

                if (!ObjectAction.IsEmpty(source.SPEC_SUM))
                {
                    copy.SPEC_SUM.SetValue(source.SPEC_SUM.Value);
                }

                if (!ObjectAction.IsEmpty(source.OPLATA_IN_ODDZR_SUMMAV))
                {
                    copy.OPLATA_IN_ODDZR_SUMMAV.SetValue(source.OPLATA_IN_ODDZR_SUMMAV.Value);
                }

                if (!ObjectAction.IsEmpty(source.KIRO_SUM))
                {
                    copy.KIRO_SUM.SetValue(source.KIRO_SUM.Value);
                }

                if (!ObjectAction.IsEmpty(source.ACT_TOTAL_SUM))
                {
                    copy.ACT_TOTAL_SUM.SetValue(source.ACT_TOTAL_SUM.Value);
                }

                if (!ObjectAction.IsEmpty(source.REJECTSUMMA))
                {
                    copy.REJECTSUMMA.SetValue(source.REJECTSUMMA.Value);
                }
            }

            // Copied in both modes, outside the Sums branch.
            if (!ObjectAction.IsEmpty(source.DEFECT_TOTALSUM))
            {
                copy.DEFECT_TOTALSUM.SetValue(source.DEFECT_TOTALSUM.Value);
            }

            foreach (MEDICAL_EXPERTISE_ITEM ee in source.SCHET_SLUCH_ACCOMPLISHED_ERRORS)
            {
                MEDICAL_EXPERTISE_ITEM eeExpertise = (MEDICAL_EXPERTISE_ITEM)ee.Copy();

                // Each child is linked to the shared instance of the new case, so every saved child
                // points at the queued case object.
                eeExpertise.SCHET_SLUCH = copy;

                processContext.AddCommitObject(AS.Save(eeExpertise));
            }

            foreach (MEDICAL_REQUEST_ITEM sluchItem in source.MEDICAL_REQUESTS)
            {
                MEDICAL_REQUEST_ITEM sluchCopyItem = (MEDICAL_REQUEST_ITEM)sluchItem.Copy();

                // The request copy points at the new case before its save is queued.
                sluchCopyItem.SCHET_SLUCH = copy;

                processContext.AddCommitObject(AS.Save(sluchCopyItem));

                // Nested errors are read from the source request, not its copy.
                foreach (MEDICAL_ERROR errorItem in sluchItem.MEDICAL_ERRORS)
                {
                    MEDICAL_ERROR errorCopyItem = (MEDICAL_ERROR)errorItem.Copy();

                    // Only the case link is reassigned on each nested error; the request copy is
                    // not set on it here.
                    errorCopyItem.SCHET_SLUCH = copy;

                    processContext.AddCommitObject(AS.Save(errorCopyItem));
                }
            }

            return copy;
        }

        #endregion

    }
}
