/*
 * Private predicates and extractors over request items, medical errors and act items, which read
 * possibly-null fields as zero or false. Two of them also depend on module state: the isMee flag
 * and the current request item mri.
 */
namespace IXRARIX.Client
{
    using WELTELIN.Client;
    using IXRARIX.Entities;
    using MedicalExpertiseClient;
    using MedicalExpertiseClient.Entities;
    using MedicalExpertiseClient.Expressions;
    using MedicalExpertiseClient.Helper;
    using MedicalExpertiseClient.LocalInterface;
    using System;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;
    using RaldaVia.SDProcessing;
    using RaldaVia.WinForms.Controls;

    internal partial class MedicalExpertiseClientModule : ClientModuleBase, IExpertHelperPro, IExtendedCase, ICreateOurCase
    {
        /// <summary>
        /// The cast throws if the entity is not a MEDICAL_REQUEST_ITEM, and a missing cost counts
        /// as 0.
        /// </summary>
        private decimal GetEkmpCost(EntityBase mriekmp) =>
            ((MEDICAL_REQUEST_ITEM) mriekmp).EKMPcost.GetValueOrZero();

        private bool IsMainErrorItem(EntityBase i) => ((MEDICAL_ERROR) i).IsMainError.GetValueOrFalse().Equals(true);

        /// <summary>
        /// object.Equals compares boxed values, so this matches only when the property is boxed as
        /// an int, never a long or decimal zero.
        /// </summary>
        private bool HasSanctionType0(EntityBase me) =>
            object.Equals(me.GetProperty(MEDICAL_ERROR.sichSanctionType), 0);

        private bool HasSanctionType1(EntityBase me) =>
            object.Equals(me.GetProperty(MEDICAL_ERROR.sichSanctionType), 1);

        private bool HasSanctionType2(EntityBase me) =>
            object.Equals(me.GetProperty(MEDICAL_ERROR.sichSanctionType), 2);

        /// <summary>
        /// isMee selects ActType 1, otherwise ActType 2; a missing ActType reads as 0 and matches
        /// neither.
        /// </summary>
        private bool IsActOfCurrentKind(EntityBase s)
        {
            if (this.isMee)
            {
                return ((SMO_ACT_ITEM) s).SmoAct.ActType.GetValueOrZero() == 1;
            }
            return ((SMO_ACT_ITEM) s).SmoAct.ActType.GetValueOrZero() == 2;
        }

        /// <summary>
        /// Errors that belong to the request item held in mri are excluded.
        /// </summary>
        private bool IsOtherMainErrorWithoutSanction(MEDICAL_ERROR m)
        {
            return m.IsMainError.GetValueOrFalse()
                && m.SanctionType.GetValueOrZero() == 0
                && !m.MedicalRequestItem.Equals(this.mri);
        }
    }
}
