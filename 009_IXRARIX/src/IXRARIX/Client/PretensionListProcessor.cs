// Claims ("претензии") made from an inspection act, as the complaints module's "Отобрать для претензии"
// runs it (MedicalExpertiseComplaintsClientModule.4); no file held it.
using System;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    internal static class PretensionListProcessor
    {
        /// <summary>A new claim on the act (and the request, when given), dated now, saved.</summary>
        public static CLAIM CreateClaims(SMO_ACT act, MEDICAL_REQUEST request)
        {
            CLAIM claim = CLAIM.GetInstance(true, act.Apartment);
            claim.SmoAct = act;
            return Save(claim, request);
        }

        public static CLAIM CreateClaims(MAIN_SMO_ACT act, MEDICAL_REQUEST request)
        {
            CLAIM claim = CLAIM.GetInstance(true, act.Apartment);
            claim.MainSmoAct = act;
            return Save(claim, request);
        }

        static CLAIM Save(CLAIM claim, MEDICAL_REQUEST request)
        {
            claim.MedicalRequest = request;
            claim.DateCreate.Value = DateTime.Now;
            claim.Save();
            return claim;
        }
    }
}
