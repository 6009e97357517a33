/*
 * Fills two combo boxes from Main.MedicalErrors by sanction type, then walks the shared editor's
 * selected act items, choosing them by whether the current entity is under material control.
 */
using System;
using System.Linq;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client {
    internal partial class MedicalExpertiseClientModule : ClientModuleBase, IClientModuleView, IEntityEditorHost, IModuleActivation {

        #region Нарушения
        private void LoadErrorComboBox() {
            // Types 0 and 1 share _DefectsComboBox, and type 0 entries are added first, so they
            // head the list; object.Equals matches only a boxed int of that value.
            foreach (MEDICAL_ERROR me in Main.MedicalErrors.Where(me => Equals(me.GetValue(MEDICAL_ERROR.sichSanctionType), 0))) {
                _DefectsComboBox.Items.Add(me);
            }

            foreach (MEDICAL_ERROR me in Main.MedicalErrors.Where(me => Equals(me.GetValue(MEDICAL_ERROR.sichSanctionType), 1))) {
                _DefectsComboBox.Items.Add(me);
            }

            // Only type 2 errors go to _ThingsComboBox.
            foreach (MEDICAL_ERROR me in Main.MedicalErrors.Where(me => Equals(me.GetValue(MEDICAL_ERROR.sichSanctionType), 2))) {
                _ThingsComboBox.Items.Add(me);
            }
        }

        #endregion
        private void SaveServices() {
            bool isMEE = _SharedEditor.CurrentEntity.IsMaterialControl.ToBool();

            // Because && binds tighter than ||, this reads (isMEE and ActType 1) or (not isMEE and
            // ActType 2); any other ActType is never chosen.
            foreach (SMO_ACT_ITEM s in _SmoActItemGrid.SelectedItems.Where(s => (isMEE && ((SMO_ACT_ITEM)s).SmoAct.ActType.ToInt().Equals(1) ||
                                                                                                                 !isMEE && ((SMO_ACT_ITEM)s).SmoAct.ActType.ToInt().Equals(2)))) {
            }
        }
    }
}
