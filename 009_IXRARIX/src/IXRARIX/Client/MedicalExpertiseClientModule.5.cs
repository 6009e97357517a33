/*
 * Provides helpers for the medical expertise client module. They resolve a medical request item
 * from either a subitem or the item itself, and test whether the item carries any medical act.
 * They also look for main errors, split by whether the sanction type is zero or not, and add a
 * pair of re-expertise comparison commands to a command factory. Activation and command loading
 * are both gated on the same client module access check.
 */
namespace IXRARIX.Client
{
    using GDiag.Processing.Client;
    using GEst.Client.ClientModules;
    using IXRARIX.Entities;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Entities;

    internal class MedicalExpertiseClientModule : ClientModuleBase, IClientModuleActivating, ICommandsLoading, ICommandEditing
    {
        /// <summary>
        /// True only when at least one of the three act references is set and the inherited
        /// ExpertizeWithoutCheck flag is false. Passing a null item throws when the first property
        /// is read.
        /// </summary>
        private bool IsExistAnyMedicalAct(IXRARIX.Entities.MEDICAL_REQUEST_ITEM mri) => 
            (((mri.MedicalActMEE != null) || (mri.MedicalActEKMP != null)) || (mri.MedicalActMEK != null)) && !base.ExpertizeWithoutCheck;

        private IXRARIX.Entities.MEDICAL_REQUEST_ITEM GetMedicalRequestItem(GEst.Entities.BaseObject bo)
        {
            MEDICAL_REQUEST_SUBITEM item = bo as MEDICAL_REQUEST_SUBITEM;
            if (item != null)
            {
                // The relation path to the parent item is registered as an including before
                // MedicalRequestItem is read. SuppressEvents(false) follows, the same order
                // PolicyClientModule uses before reading a related object.
                item.AddIncluding(new GEst.Entities.MetadataExpanding.SingleRelationIncluding(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem)));
                item.SuppressEvents(false);
                return item.MedicalRequestItem;
            }
            // Any other object type, or null, yields null here.
            IXRARIX.Entities.MEDICAL_REQUEST_ITEM item2 = bo as IXRARIX.Entities.MEDICAL_REQUEST_ITEM;
            return item2;
        }

        /// <summary>
        /// For a subitem, scans its parent item's errors; for an item, scans its own errors. With
        /// isMek true, the first main error whose SanctionType converts to 0 returns true. With
        /// isMek false, the first main error with a nonzero sanction type returns true. Example:
        /// errors {sanction 0, main} and {sanction 2, not main} give true for isMek and false
        /// otherwise. Any other object yields false.
        /// </summary>
        private bool ExistsErr(GEst.Entities.BaseObject bo, bool isMek)
        {
            MEDICAL_REQUEST_SUBITEM item = bo as MEDICAL_REQUEST_SUBITEM;
            if (item != null)
            {
                using (IEnumerator<IXRARIX.Entities.MEDICAL_ERROR> enumerator = item.MedicalRequestItem.MedicalErrors.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        IXRARIX.Entities.MEDICAL_ERROR current = enumerator.Current;
                        if (current.SanctionType.ToInt32() == 0)
                        {
                            if (current.IsMainError.ToBool() && isMek)
                            {
                                return true;
                            }
                            continue;
                        }
                        if (current.IsMainError.ToBool() && !isMek)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                IXRARIX.Entities.MEDICAL_REQUEST_ITEM item2 = bo as IXRARIX.Entities.MEDICAL_REQUEST_ITEM;
                if (item2 != null)
                {
                    using (IEnumerator<IXRARIX.Entities.MEDICAL_ERROR> enumerator2 = item2.MedicalErrors.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            IXRARIX.Entities.MEDICAL_ERROR current = enumerator2.Current;
                            if (current.SanctionType.ToInt32() == 0)
                            {
                                if (current.IsMainError.ToBool() && isMek)
                                {
                                    return true;
                                }
                                continue;
                            }
                            if (current.IsMainError.ToBool() && !isMek)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds two commands whose processes are named ReExpMatch and ReExpMismatch, passing null
        /// for both extra arguments.
        /// </summary>
        private static void GetReExpCompareResultCommands(ICommandFactory cf, IXRARIX.Entities.MEDICAL_REQUEST_ITEM mri)
        {
            Process process = new Process("ReExpMatch");
            cf.AddCommand(NetCommand.FromProcess("Совпало", process), null, null);
            Process process2 = new Process("ReExpMismatch");
            cf.AddCommand(NetCommand.FromProcess("Не cовпало", process2), null, null);
        }

        /// <summary>
        /// Activation and command loading use the same access check.
        /// </summary>
        bool IClientModuleActivating.CanActivating() => 
            Utils.TryClientModuleAccess();

        /// <summary>
        /// Looks the module up by its module key and class name.
        /// </summary>
        public static bool IsLoaded() => 
            ClientModulesProcessor.IsModuleLoaded(new NameKey("IXRARIX", "MedicalExpertiseClientModule"));

        bool ICommandsLoading.CanLoadingCommands() => 
            Utils.TryClientModuleAccess();
    }
}
