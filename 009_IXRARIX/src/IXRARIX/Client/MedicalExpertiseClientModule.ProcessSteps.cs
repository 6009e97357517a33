/*
 * Helpers for a medical expertise client module. One picks a subitem of a medical request item,
 * showing a picker form only when there is more than one. Another closes a medical act inside a
 * process, using a close date kept as the parameter "CloseSchetDate" on the head process. A third
 * asks the user whether to continue when a sum is missing.
 */
using System;
using System.Linq;
using RaldaVia.Client;
using IXRARIX.Entities;
using System.Windows.Forms;
using RaldaVia.Entities;
using RaldaVia.Common;
using WELTELIN.Client;
using RaldaVia.Expressions;
using GEst.Client;
using System.Data;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule : ClientModuleBase
    {
        /// <summary>
        /// Only the siblings under mri's request item are considered. An empty list gives null, and
        /// a single entry is returned without showing any form.
        /// </summary>
        internal static MEDICAL_REQUEST_SUBITEM SelectExpertiseFact(MEDICAL_REQUEST_SUBITEM mri)
        {
            if(mri.MedicalRequestItem.MedicalReqestSubitems.Count == 0)
            {
                return null;
            }

            if(mri.MedicalRequestItem.MedicalReqestSubitems.Count == 1)
            {
                return (MEDICAL_REQUEST_SUBITEM)mri.MedicalRequestItem.MedicalReqestSubitems[0];
            }

            SelectExpertiseFactForm frm = new SelectExpertiseFactForm();
            frm.Nomenclator = "IES.MEDICAL_REQUEST_SUBITEM";            
            frm.AnamnezCheckBox.Checked = true;
            frm.InfoLabel.Text = "Укажите случай по которому проставляется нарушение";
            frm.Filter = "mrsi_selection";
            // Restricts the picker's list to subitems whose request item matches the primary key
            // of mri's request item.
            frm.ListPanel.Filter = new GEst.Expression.Criterion(new GEst.Expression.Path(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem), new GEst.Expression.ConstOperand(mri.MedicalRequestItem.PrimaryKey));

            // The "as" cast yields null whenever the form's result is not a
            // MEDICAL_REQUEST_SUBITEM.
            return frm.AddToParentSelect(mri.MedicalRequestItem.MedicalReqestSubitems.ToList()) as MEDICAL_REQUEST_SUBITEM;
        }

        internal static void CloseAct(Process process, GEst.Common.BaseObject bo)
        {
            // The date is shared through the head process, so every act closed under it after the
            // first uses the same date.
            DateTime? closeDate = process.GetHeadProcess().GetParameterValue("CloseSchetDate") as DateTime?;

            if (!closeDate.HasValue)
            {
                ChangeCloseDateForm frm = new ChangeCloseDateForm();

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    closeDate = frm.Date;
                }

                // A cancelled dialog stores null, so the next call prompts again.
                process.GetHeadProcess().SetParameterValue("CloseSchetDate", closeDate);
            }

            // Without a date, or for objects other than the two act types, nothing happens.
            if (closeDate != null)
            {
                if(bo is MEDICAL_ACT || bo is MAIN_MEDICAL_ACT)
                {
                    // An act without a date is never closed; the user is told to fill it in
                    // instead, and the act keeps its changes.
                    if (!bo.Fields["DatePost"].IsNull)
                    {
                        // The object is marked unmodified only when it is closed.
                        foreach (GEst.Common.Fields.ObjectField field in bo.Fields)
                            field.IsModified = false;
                        process.Add(IXRARIX.Processes.OpenOrCloseMedicalActProcess.Create(bo, "CloseMedicalActProcess", closeDate.Value, LightCloseMedicalAct));
                    }
                    else
                    {
                        MessageBox.Show("Заполните атрибут дата акта", "Ошибка");
                    }
                }
            }
        }

        /// <summary>
        /// Only a Yes answer returns false. No and Cancel both return true, which tells the caller
        /// to break.
        /// </summary>
        private static bool IsBreakOnMissingSum(string message)
        {
            if (MessageBox.Show(message + "\r\n Установить код ошибки без вычисления штрафа?", "Ошибка", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand) == DialogResult.Yes)
            {
                return false;
            }

            return true;
        }
    }
}
