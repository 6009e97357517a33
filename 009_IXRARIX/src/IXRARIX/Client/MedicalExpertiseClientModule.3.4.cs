using System;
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
        /// Picks the case a violation applies to: null when there are no expertise facts, the
        /// single fact without asking when there is one, otherwise the user's choice from a form.
        /// </summary>
        internal static MedicalRequestSubItem SelectExpertiseFact(MedicalRequestSubItem mri)
        {
            if(mri.ExpertiseFacts.Count == 0)
            {
                return null;
            }

            if(mri.ExpertiseFacts.Count == 1)
            {
                return (MedicalRequestSubItem)mri.ExpertiseFacts[0];
            }

            SelectExpertiseFactForm frm = new SelectExpertiseFactForm();
            frm.Nomenclator = "IES.MEDICAL_REQUEST_SUBITEM";            
            frm.AnamnezCheckBox.Checked = true;
            frm.InfoLabel.Text = "Укажите случай по которому проставляется нарушение";
            frm.Filter = "mrsi_selection";
            // The selection list is limited to sub-items of the same request item as the given
            // one.
            frm.ListPanel.Filter = ExpressionItem.Equal(MedicalRequestSubItem.MedicalRequestItem, mri.MedicalRequestItem.ID);

            return (MedicalRequestSubItem)frm.AddToParentSelect(mri.ExpertiseFacts) as MedicalRequestSubItem;
        }

        internal static void CloseAct(Process process, IDataObject bo)
        {
            // The close date is kept on the head process, so once it is set or chosen here, later
            // acts in the same run reuse it without prompting.
            DateTime? closeDate = process.GetHeadProcess().GetParameterValue("CloseSchetDate") as DateTime?;

            if (!closeDate.HasValue)
            {
                ChangeCloseDateForm frm = new ChangeCloseDateForm();

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    closeDate = frm.Date;
                }

                // Stored even when the dialog was cancelled, so it is still null in that case and
                // the next call asks again.
                process.GetHeadProcess().SetParameterValue("CloseSchetDate", closeDate);
            }

            if (closeDate != null)
            {
                if(bo is IActProcessedObject || bo is ReportSource)
                {
                    // The object is made read-only and marked unmodified before the act date is
                    // checked, so this happens even when closing is refused.
                    bo.SetValue(IActProcessedObject.IsReadOnlyProperty, new ReadOnlyControlMod(IesPropertyWrapper.Customized.IsReadOnly));
                    bo.SetValue(ReportSource.IsModifiedProperty, false);

                    // An act without a date is never closed; the user is told to fill it in
                    // instead.
                    if (bo.GetValue(IActProcessedObject.DateProperty) != null)
                    {
                        process.Add(new CloseMedicalActProcess(bo, closeDate.Value, LightCloseMedicalAct));
                    }
                    else
                    {
                        MessageBox.Show("Заполните атрибут дата акта", "Ошибка");
                    }
                }
            }
        }

        private static bool IsBreakOnMissingSum(string message)
        {
            // Only Yes continues without a penalty; No, Cancel or closing the box all break.
            if (MessageBox.Show(message + "\r\n Установить код ошибки без вычисления штрафа?", "Ошибка", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand) == DialogResult.Yes)
            {
                return false;
            }

            return true;
        }
    }
}
