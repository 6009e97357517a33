/*
 * Builds a new SCHET_SLUCH_ACCOMPLISHED from an existing one inside the given Process. It queues
 * the new record for insertion and copies the case fields onto it. Each expertise item, request
 * item and error of the source is then linked to the new record through queued update steps. With
 * isPartPayment the source amounts are not copied; SUMV is instead rebuilt from the sanctions,
 * SUMP is zeroed and OPLATA is set to 2. The method adds steps to p and returns the new record.
 */
using GEst.Common;
using GEst.Common.Fields;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Tools;

namespace IXRARIX.Server;

internal partial class CreateMtrSchetOutProcessHandler : BaseHandler
{
    public static SCHET_SLUCH_ACCOMPLISHED CopyAccomplished(Apartment ap, Process p,
        SCHET_SLUCH_ACCOMPLISHED accomplishedSS, bool isPartPayment = false)
    {
        SCHET_SLUCH_ACCOMPLISHED newSchetSluchAccomplished =
            (SCHET_SLUCH_ACCOMPLISHED) ap.GetInstance("IES.SCHET_SLUCH_ACCOMPLISHED", true);
        // The insert step is added before any field is set. It holds the same object that is
        // filled in below and returned at the end.
        p.Add(KernelInsertProcess.Create(newSchetSluchAccomplished));

        // IDCASE and NPR_NUM are copied without a null check, unlike most value fields below.
        // Reference fields use ?. so that a missing reference on the source stays null on the
        // copy.
        newSchetSluchAccomplished.IDCASE.Value = accomplishedSS.IDCASE.Value;
        newSchetSluchAccomplished.USL_OK = accomplishedSS.USL_OK?.GetTheSame();
        newSchetSluchAccomplished.VIDPOM = accomplishedSS.VIDPOM?.GetTheSame();
        newSchetSluchAccomplished.FOR_POM = accomplishedSS.FOR_POM?.GetTheSame();
        newSchetSluchAccomplished.NPR_MO = accomplishedSS.NPR_MO?.GetTheSame();
        newSchetSluchAccomplished.RSLT = accomplishedSS.RSLT?.GetTheSame();
        newSchetSluchAccomplished.ISHOD = accomplishedSS.ISHOD?.GetTheSame();
        newSchetSluchAccomplished.NPR_NUM.Value = accomplishedSS.NPR_NUM.Value;

        // Value fields from here on are copied only when the source holds a value. A null source
        // field leaves the new field as GetInstance created it.
        if (!accomplishedSS.NPR_DATE.IsNull)
            newSchetSluchAccomplished.NPR_DATE.Value = accomplishedSS.NPR_DATE.Value;

        if (!accomplishedSS.P_DISP2.IsNull)
            newSchetSluchAccomplished.P_DISP2.Value = accomplishedSS.P_DISP2.Value;

        newSchetSluchAccomplished.LPU = accomplishedSS.LPU?.GetTheSame();

        if (!accomplishedSS.DATE_Z_1.IsNull)
            newSchetSluchAccomplished.DATE_Z_1.Value = accomplishedSS.DATE_Z_1.Value;

        if (!accomplishedSS.DATE_Z_2.IsNull)
            newSchetSluchAccomplished.DATE_Z_2.Value = accomplishedSS.DATE_Z_2.Value;

        if (!accomplishedSS.KD_Z.IsNull)
            newSchetSluchAccomplished.KD_Z.Value = accomplishedSS.KD_Z.Value;

        if (!accomplishedSS.VNOV_M.IsNull)
            newSchetSluchAccomplished.VNOV_M.Value = accomplishedSS.VNOV_M.Value;

        if (!accomplishedSS.OS_SLUCH.IsNull)
            newSchetSluchAccomplished.OS_SLUCH.Value = accomplishedSS.OS_SLUCH.Value;

        if (!accomplishedSS.VB_P.IsNull)
            newSchetSluchAccomplished.VB_P.Value = accomplishedSS.VB_P.Value;

        if (!accomplishedSS.RSLT_D_HIDDEN.IsNull)
            newSchetSluchAccomplished.RSLT_D_HIDDEN.Value = accomplishedSS.RSLT_D_HIDDEN.Value;

        if (!accomplishedSS.IDSP_HIDDEN.IsNull)
            newSchetSluchAccomplished.IDSP_HIDDEN.Value = accomplishedSS.IDSP_HIDDEN.Value;

        // In the part-payment case SUMV becomes the sum of the sanctions that are present and SUMP
        // stays zero. For example, SANK_MEK 100, SANK_MEE null and SANK_EKMP 50 give SUMV 150,
        // SUMP 0 and OPLATA 2. SANK_IT is not copied in this branch.
        if (isPartPayment)
        {
            // SUMV and SUMP are zeroed first because the += steps below add onto SUMV.
            newSchetSluchAccomplished.SUMV.Value = decimal.Zero;
            newSchetSluchAccomplished.SUMP.Value = decimal.Zero;

            newSchetSluchAccomplished.OPLATA.Value = 2;

            if (!accomplishedSS.SANK_MEK.IsNull)
            {
                newSchetSluchAccomplished.SUMV.Value += accomplishedSS.SANK_MEK.Value;
                newSchetSluchAccomplished.SANK_MEK.Value = accomplishedSS.SANK_MEK.Value;
            }

            if (!accomplishedSS.SANK_MEE.IsNull)
            {
                newSchetSluchAccomplished.SUMV.Value += accomplishedSS.SANK_MEE.Value;
                newSchetSluchAccomplished.SANK_MEE.Value = accomplishedSS.SANK_MEE.Value;
            }

            if (!accomplishedSS.SANK_EKMP.IsNull)
            {
                newSchetSluchAccomplished.SUMV.Value += accomplishedSS.SANK_EKMP.Value;
                newSchetSluchAccomplished.SANK_EKMP.Value = accomplishedSS.SANK_EKMP.Value;
            }
        }
        else
        {
            // Without part payment the amounts, sanctions, OPLATA and SANK_IT are copied one to
            // one, each only when set on the source.
            if (!accomplishedSS.SUMV.IsNull)
                newSchetSluchAccomplished.SUMV.Value = accomplishedSS.SUMV.Value;

            if (!accomplishedSS.SANK_MEK.IsNull)
                newSchetSluchAccomplished.SANK_MEK.Value = accomplishedSS.SANK_MEK.Value;

            if (!accomplishedSS.SANK_MEE.IsNull)
                newSchetSluchAccomplished.SANK_MEE.Value = accomplishedSS.SANK_MEE.Value;

            if (!accomplishedSS.SANK_EKMP.IsNull)
                newSchetSluchAccomplished.SANK_EKMP.Value = accomplishedSS.SANK_EKMP.Value;

            if (!accomplishedSS.OPLATA.IsNull)
                newSchetSluchAccomplished.OPLATA.Value = accomplishedSS.OPLATA.Value;

            if (!accomplishedSS.SUMP.IsNull)
                newSchetSluchAccomplished.SUMP.Value = accomplishedSS.SUMP.Value;

            if (!accomplishedSS.SANK_IT.IsNull)
                newSchetSluchAccomplished.SANK_IT.Value = accomplishedSS.SANK_IT.Value;
        }

        // TARIF is copied in both cases.
        if (!accomplishedSS.TARIF.IsNull)
            newSchetSluchAccomplished.TARIF.Value = accomplishedSS.TARIF.Value;

        // Each expertise item of the source gets its SchetSluchAccomplished link set to the new
        // record, and an update step is queued for it.
        foreach (MEDICAL_EXPERTISE_ITEM medicalExpertiseItem in accomplishedSS.MedicalExpertiseItems)
        {
            MEDICAL_EXPERTISE_ITEM newMedicalExpertiseItem = medicalExpertiseItem.GetTheSame();
            newMedicalExpertiseItem.SchetSluchAccomplished = newSchetSluchAccomplished.GetTheSame();
            p.Add(KernelUpdateProcess.Create(newMedicalExpertiseItem));
        }

        foreach (MEDICAL_REQUEST_ITEM medicalRequestItem in accomplishedSS.MedicalRequestItems)
        {
            MEDICAL_REQUEST_ITEM newMedicalRequestItem = medicalRequestItem.GetTheSame();
            newMedicalRequestItem.SchetSluchAccomplished = newSchetSluchAccomplished.GetTheSame();
            p.Add(KernelUpdateProcess.Create(newMedicalRequestItem));

            // Errors are read from the source request item. Each error is linked straight to the
            // new record, not to the request item, and gets its own update step.
            foreach (MEDICAL_ERROR error in medicalRequestItem.MedicalErrors)
            {
                MEDICAL_ERROR newError = error.GetTheSame();
                newError.SchetSluchAccomplished = newSchetSluchAccomplished.GetTheSame();
                p.Add(KernelUpdateProcess.Create(newError));
            }
        }

        // The returned record is the same one passed to the insert step at the top.
        return newSchetSluchAccomplished;
    }
}
