using System;
using RaldaVia.Client;
using IXRARIX.Entities;
using System.Windows.Forms;
using RaldaVia.Entities;
using GS.Client.Views;
using IXRARIX.Client.Views.Customizations;
using RaldaVia.WinForms.Controls.OperOut.Actions;
using RaldaVia.WinForms.Controls.Icons;
using RaldaVia.WinForms.Forms;
using RaldaVia.BusinessObjectActions;
using RaldaVia.WinForms.Controls.OperOut;
using IXRARIX.Entities.BO;
using RaldaVia.Common;
using RaldaVia.Client.CommonLogic;
using System.Windows.Forms.Integration;
using IXRARIX.Client.Views;
using RaldaVia.WinForms.Controls.CommandLine;
using IES.CustomActions;
using IXRARIX.Entities.Finansy;
using IXRARIX.Entities.Enums;
using WELTELIN.Client;
using RaldaVia.Expressions;
using RaldaVia.Expressions.Expressions;
using RaldaVia.Expressions.Functions;
using GEst.Client;
using IXRARIX.Client.Views.WorkList;
using IES.Printing;
using System.Data;
using IES.CustomFactories;
using RaldaVia.Client.Printing;
using IES.SD;
using RaldaVia.SDProcessing.Importing;
using IES.SD.Importing;
using RaldaVia.XmlDataAccess;
using RaldaVia.XmlDataAccess.Extensions;
using IXRARIX.Client.Reports;
using RaldaVia.SDProcessing.Exporting;
using IES.SD.Exporting;
using IXRARIX.Client.Utils;
using RaldaVia.WinForms.Forms.ReportControl;
using RaldaVia.Reporting;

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
