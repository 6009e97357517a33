/*
 * Resolves the MEDICAL_REQUEST_ITEM behind a selected object, which is either a
 * MEDICAL_REQUEST_SUBITEM or the item itself, and tests that item's main errors. The two resolver
 * methods declare dependent paths with WithDependent and only then clear FreezeRefDependent and
 * return the item, so values used later are requested together before the reference is read.
 * ExistsErr divides the item's main errors into two groups by whether SanctionType is 0, and the
 * isMek flag chooses the group. GetReExpCompareResultCommands fills a command collection with two
 * process commands that are bound to processes by name.
 */
using System.Windows.Forms;
using System.Windows;
using RaldaVia.Common;
using RaldaVia.Expressions;
using GEst.Client;
using IXRARIX.Entities;
using Draw = System.Drawing;
using GEst.Expression;
using System.Windows.Media;
using RaldaVia.Client;
using GEst.Client.ClientModules;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule
    {        
        /// <summary>
        /// Returns the owning item for a subitem, or the object itself when it is an item. Any
        /// other type, or null, gives null because both `as` casts fail. For a subitem, only the
        /// item reference is declared as a dependent before it is read.
        /// </summary>
        MEDICAL_REQUEST_ITEM GetMedicalRequestItem(GEst.Common.BaseObject bo)
        {
            var msi = bo as MEDICAL_REQUEST_SUBITEM;
            if (msi != null)
            {
                msi.WithDependent(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem);
                // The flag is cleared after the dependents are declared and before the reference
                // is read. All three returning branches in this file keep that order.
                msi.FreezeRefDependent = false;
                return msi.MedicalRequestItem;
            }
            var mri = bo as MEDICAL_REQUEST_ITEM;
            if (mri != null)
            {
                return mri;
            }
            return null;
        }

        /// <summary>
        /// Resolves the item like GetMedicalRequestItem but declares a much wider set of dependents
        /// first. These cover the MEK, MEE and EKMP act confirmations, the errors' sanction type,
        /// main flag and expert, and the accomplished case with its SUMP and dates. They also cover
        /// the request's date, stop flag, act date and multi flag, the folder's reexpertise flag,
        /// and the compare result.
        /// </summary>
        MEDICAL_REQUEST_ITEM GetMedicalRequestItem_PAST(GEst.Common.BaseObject bo)
        {
            var msi = bo as MEDICAL_REQUEST_SUBITEM;
            if (msi != null)
            {
                // Every path in this group starts from the subitem's sipMedicalRequestItem, so the
                // chains are resolved from the subitem through its item.
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.siaIsMEE));                
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipMedicalRequestExpert));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.siaIsEKMP));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.siaIsMEK));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.sipWorker));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.siaSmoStrafOsn));
                msi.WithDependent(
                    new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                        MEDICAL_REQUEST_ITEM.sipMedicalActMEK, MEDICAL_ACT.siaIsConfirm));
                msi.WithDependent(
                    new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                        MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.siaIsConfirm));
                msi.WithDependent(
                    new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                        MEDICAL_REQUEST_ITEM.sipMedicalActEKMP, MEDICAL_ACT.siaIsConfirm));
                msi.WithDependent(new GEst.Expression.Path(
                    MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished));
                msi.WithDependent(new GEst.Expression.Path(
                    MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                msi.WithDependent(new GEst.Expression.Path(
                    MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_1));
                msi.WithDependent(new GEst.Expression.Path(
                    MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                msi.WithDependent(new GEst.Expression.Path(
                    MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                    IXRARIX.Entities.MEDICAL_REQUEST.siaIsMultiEKMP));
                msi.WithDependent(new GEst.Expression.Path(
                    MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem, MEDICAL_REQUEST_ITEM.sicMDEKMPFacts,
                    MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert));
                // These three paths start from the subitem's own sipSchetSluch instead of from the
                // item. The item branch below has no counterpart for them.
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch, SCHET_SLUCH.siaDATE_1));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch, SCHET_SLUCH.siaDATE_2));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipSchetSluch, SCHET_SLUCH.sicMedicalErrors));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem, 
                    MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise,
                    MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDate));

                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaExpertiseStop));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaDateActs));
                msi.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem,
                    MEDICAL_REQUEST_ITEM.sichReExpCompareResult));


                // Clearing the flag comes after every WithDependent call; a path added after this
                // line would come after the clear.
                msi.FreezeRefDependent = false;
                return msi.MedicalRequestItem;
            }
            var mri1 = bo as MEDICAL_REQUEST_ITEM;
            if (mri1 != null)
            {
                // When an item is passed directly, the paths start at the item itself. Compared
                // with the subitem branch, this set leaves out siaIsMEE, siaIsEKMP, siaIsMEK,
                // sipWorker, siaSmoStrafOsn and the DATE_Z_1/DATE_Z_2 dates. A caller that needs
                // those values on an item must add them here.
                mri1.WithDependent(MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.sichSanctionType);
                mri1.WithDependent(MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMP);
                mri1.WithDependent(MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.siaIsMainError);
                mri1.WithDependent(MEDICAL_REQUEST_ITEM.sicMedicalErrors,
                    MEDICAL_ERROR.sipMedicalRequestExpert);
                mri1.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.siaIsMultiEKMP));
                mri1.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_ITEM.sicMDEKMPFacts, MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert));
                mri1.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEK, MEDICAL_ACT.siaIsConfirm));
                mri1.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_ITEM.sipMedicalActMEE, MEDICAL_ACT.siaIsConfirm));
                mri1.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_ITEM.sipMedicalActEKMP, MEDICAL_ACT.siaIsConfirm));
                mri1.WithDependent(new GEst.Expression.Path(
                    MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise,
                    MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise));
                mri1.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                    MEDICAL_REQUEST.siaDate));
                    mri1.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                    MEDICAL_REQUEST.siaExpertiseStop));
                mri1.WithDependent(new GEst.Expression.Path(MEDICAL_REQUEST_ITEM.sipMedicalRequest,
                    MEDICAL_REQUEST.siaDateActs));
                mri1.WithDependent(MEDICAL_REQUEST_ITEM.sichReExpCompareResult);

                mri1.FreezeRefDependent = false;
                return mri1;
            }
            return null;
        }

        /// <summary>
        /// Reports whether the item has at least one main error of the requested group. With isMek
        /// true, only main errors whose SanctionType value is 0 count; with isMek false, only main
        /// errors with any other value count. Example: a single main error with SanctionType 2
        /// gives false for isMek true and true for isMek false. Errors that are not main never
        /// count, and an object of another type returns false.
        /// </summary>
        bool ExistsErr(GEst.Common.BaseObject bo, bool isMek)
        {
            var msi = bo as MEDICAL_REQUEST_SUBITEM;
            if (msi != null)
            {
                // The subitem's MedicalRequestItem is dereferenced directly, so a subitem without
                // an item would throw here rather than return false.
                foreach (MEDICAL_ERROR err in msi.MedicalRequestItem.MedicalErrors)
                {
                    // The loop returns as soon as one match is found. An empty error collection
                    // reaches the final false.
                    if (err.SanctionType.Value == 0) 
                    {
                        if (err.IsMainError.Value == true && isMek) return true ; 
                    }
                    else
                    {
                        if (err.IsMainError.Value == true && !isMek) return true;
                    }
                }
            }
            // The same test as above, applied to an item's own MedicalErrors without going through
            // a subitem.
            var mri = bo as MEDICAL_REQUEST_ITEM;
            if (mri != null)
            {
                foreach (MEDICAL_ERROR err in mri.MedicalErrors)
                {
                    if (err.SanctionType.Value == 0) 
                    {
                        if (err.IsMainError.Value == true && isMek) return true;
                    }
                    else
                    {
                        if (err.IsMainError.Value == true && !isMek) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds two process commands labeled "Совпало" and "Не cовпало" to every list in cc through
        /// AddToAll. Each command is bound by name to a new Process, "ReExpMatch" or
        /// "ReExpMismatch", so a handler must use the same process names.
        /// </summary>
        static void GetReExpCompareResultCommands(GEst.Common.CommandCollection cc, MEDICAL_REQUEST_ITEM mri)
        {
            var cpReExpMach = new RaldaVia.Common.Process("ReExpMatch");
            cc.AddToAll(GEst.Common.ProcessCommand.CreateForObject(string.Format("Совпало"), cpReExpMach.Name), null, null);
            var cpReExpMismatch = new RaldaVia.Common.Process("ReExpMismatch");
            cc.AddToAll(GEst.Common.ProcessCommand.CreateForObject(string.Format("Не cовпало"), cpReExpMismatch.Name), null, null);
        }
    }
}
