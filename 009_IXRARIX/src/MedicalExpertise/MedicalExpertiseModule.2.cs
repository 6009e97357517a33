/*
 * Static helpers for the module's medical-expertise workflow: choosing one request subitem,
 * closing a medical act and asking whether to stop after an error. CloseMedicalAct keeps the
 * chosen close date in the process data, so later calls in the same process reuse it without
 * asking again.
 */
using System;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using GEst.Client.ClientModules;

namespace MedicalExpertise
{
	
	internal partial class MedicalExpertiseModule : RaldaVia.Client.ClientModuleBase, GEst.Client.ClientModules.ILoadableClientModule, GEst.Client.ClientModules.IClientModule, IClientModule2
	{

		/// <summary>
		/// With no items this returns null, and with one item it returns that item without
		/// prompting. Otherwise the user picks from a menu filtered by the context's active flag,
		/// and Find maps the pick back to the context's own item.
		/// </summary>
		internal static MedicalRequestItem SelectMedicalRequestSubitem(MedicalRequestContext context)
		{
			if (context.Items.Count == 0)
			{
				return null;
			}
			if (context.Items.Count == 1)
			{
				return (MedicalRequestItem)context.Items[0];
			}
			MenuEntry selection = new MenuEntry();
			((ICodedObject)selection).SourceEntity = "IES.MEDICAL_REQUEST_SUBITEM";
			selection.MultiSelect = true;
			selection.Title = "Укажите случай по которому проставляется нарушение";
			((ICodedObject)selection).File = "mrsi_selection";
			selection.ViewData = new ItemCondition(MedicalRequestItem.ActiveField, new BoolValue(context.Filter.IsActive));
			MedicalRequestItem selected = selection.Show() as MedicalRequestItem;
			if (selected != null)
			{
				return (MedicalRequestItem)context.Items.Find(selected);
			}
			return null;
		}
		internal static void CloseMedicalAct(Process process, BusinessObject act)
		{
			System.DateTime? closeDate = process.SDProcessData["CloseSchetDate"] as System.DateTime?;
			if (!closeDate.HasValue)
			{
				CloseDateDialog dateDialog = new CloseDateDialog();
				if (dateDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					closeDate = new System.DateTime?(dateDialog.SelectedDate);
				}
				// If the dialog is cancelled, null is stored, so the next call prompts again.
				process.SDProcessData.SetValue("CloseSchetDate", closeDate);
			}
			if (closeDate.HasValue)
			{
				if (act is ActAttributes || act is MedicalActSubitem)
				{
					act.AddRule(new ActAttributeRule(ActAttributes.ActDate));
					// The act date must be filled in during this edit before the closing
					// subprocess is queued; if it is not, the user only gets a warning.
					act.Edit(false);
					if (act.GetValue(ActAttributes.ActDate) != null)
					{
						process.AddSubprocess(act.CreateProcess("CloseMedicalActProcess", closeDate.Value, CloseActParameter));
						return;
					}
					MessageBox.Show("Заполните атрибут дата акта", "Ошибка");
				}
			}
		}
		
		private static bool ShouldStopOnError(string message)
		{
			// Yes means continue and returns false; No or Cancel means stop.
			if (MessageBox.Show(message, "Ошибка", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error) == DialogResult.Yes)
			{
				return false;
			}
			return true;
		}
	}
}
