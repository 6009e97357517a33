using System;
using GEst.Common;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>The item's errors found by MEK, MEE and EKMP (MedicalRequestsProcessHandler reads them on update).</summary>
    public partial class MEDICAL_REQUEST_ITEM
    {
        public const string pMEKError = "MEKError";
        public const string pMEEError = "MEEError";
        public const string pEKMPError = "EKMPError";

        // defines static all steps with field MEKError
        public static readonly GEst.Expression.StepString sipMEKError = new GEst.Expression.StepString("MEKError");
        // defines static all steps with field MEEError
        public static readonly GEst.Expression.StepString sipMEEError = new GEst.Expression.StepString("MEEError");
        // defines static all steps with field EKMPError
        public static readonly GEst.Expression.StepString sipEKMPError = new GEst.Expression.StepString("EKMPError");

        // Defines parent MEKError
        public EXPERTISE_ERROR MEKError
        {
            get
            {
                return (EXPERTISE_ERROR)(Fields["MEKError"].Value);
            }
            set
            {
                this.Fields["MEKError"].Value = value;
            }
        }

        // Defines parent MEEError
        public EXPERTISE_ERROR MEEError
        {
            get
            {
                return (EXPERTISE_ERROR)(Fields["MEEError"].Value);
            }
            set
            {
                this.Fields["MEEError"].Value = value;
            }
        }

        // Defines parent EKMPError
        public EXPERTISE_ERROR EKMPError
        {
            get
            {
                return (EXPERTISE_ERROR)(Fields["EKMPError"].Value);
            }
            set
            {
                this.Fields["EKMPError"].Value = value;
            }
        }
    }
}
