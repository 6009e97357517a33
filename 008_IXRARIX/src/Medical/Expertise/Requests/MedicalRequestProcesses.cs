using RaldaVia.Utilities.Applied;

namespace IXRARIX.Server
{
	using System.Data;
	using System.Threading;
	using System.Collections.Generic;
	using IXRARIX.Entities;
	using RaldaVia.Common;
	using RaldaVia.Entities;
	using RaldaVia.Entities.Reflection;
	using RaldaVia.Expressions;
	using RaldaVia.SDProcessing.Common;
	using RaldaVia.Expressions.Common;
	using RaldaVia.Utilities;
	using RaldaVia.Utilities.DataBase;
	
	/// <summary>
	/// Registers the request-creation and error-deletion processes, and hooks kernel updates of
	/// request items and sub-items to reset the stored main sub-item links.
	/// </summary>
	class MedicalRequestsProcessHandler : BaseHandler
	{
		/// <summary>Список обрабатываемых событий</summary>
		public override List<ProcessKey> GetProcessKeys()
		{
			var result = base.GetProcessKeys();
			result.Add(new ProcessKey("CreateMedicalRequestsProcess", "IES.MEDICAL_EXPERTISE"));
			result.Add(new ProcessKey("CreateFromClaimMedicalRequestsProcess", "IES.MAIN_SMO_ACT"));
			result.Add(new ProcessKey("CreateFromClaimMedicalRequestsProcess", "IES.SMO_ACT"));
			result.Add(new ProcessKey("CreateFromComplaintMedicalRequestsProcess", "IES.EXPERTISE_COMPLAINT"));
			result.Add(new ProcessKey("DeleteMedicalRequestItemErrors", null));
			result.Add(new ProcessKey("DeleteMedicalRequestSubItemErrors", null));
			result.Add(new ProcessKey("DeleteSankPreviewMedicalError", null));

			return result;
		}
		/// <summary>Список обрабатываемых событий ядром</summary>
		public override List<ProcessKey> GetNotifyKeys()
		{
			var result = base.GetNotifyKeys();

			result.Add(new ProcessKey("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_ITEM"));
			result.Add(new ProcessKey("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_SUBITEM"));

			return result;
		}

		/// <summary>Обработка успешного вызова процессов ядра портала</summary>
		/// <param name="moment">Момент вызова, на котором процессор может влиять на результат обработки</param>
		/// <param name="process">Данные о процессе, который будет выполняться</param>
		public override void Notify(NotifyStage moment, Process process, ProcessOutput output)
		{
			var ct = new CancellationToken();
			if (moment != NotifyStage.BeforeRun)
				return;
			// Only kernel updates are handled here, and only before they run, so the link reset
			// goes into the same transaction as the update.
			if (process.Name != "KERNEL_UPDATE")
				return;
			string sqlUpdate = null;
			var subItem = conn.Manager("IES.MEDICAL_REQUEST_SUBITEM");
			switch (process.Object)
			{
				// An item is handled only when at least one of its MEK, MEE or EKMP error fields
				// is filled; other items fall through with no SQL.
				case MEDICAL_REQUEST_ITEM medicalRequestItem
					when medicalRequestItem.MEKError.IsNotEmpty() ||
					     medicalRequestItem.MEEError.IsNotEmpty() ||
					     medicalRequestItem.EKMPError.IsNotEmpty():
				{
					var oldItem = medicalRequestItem;
					var before = new AttributeList();
					before.AddAttr(MEDICAL_REQUEST_ITEM.siaIsMEK);
					before.AddAttr(MEDICAL_REQUEST_ITEM.siaIsMEE);
					before.AddAttr(MEDICAL_REQUEST_ITEM.siaIsEKMP);
					// Merges the MEK, MEE and EKMP flags into the item before it is marked not
					// loaded.
					oldItem.MergeWithAttrs(before);

					medicalRequestItem.SetLoaded(false);
					// This repeats the case guard, so for items reaching here it never breaks
					// early.
					if (medicalRequestItem.MEKError.IsEmpty() &&
						medicalRequestItem.MEEError.IsEmpty() &&
						medicalRequestItem.EKMPError.IsEmpty())
						break;
					// Clears MainSubItem on every sub-item of this request item; the ID is put
					// into the SQL text, not passed as a parameter.
					sqlUpdate = $@"
update {subItem.GetTable()}
set {subItem.GetRef("MainSubItem").GetField()} = null
where {subItem.GetRef("MedicalRequestItem").GetField()} = '{medicalRequestItem.ID.ToString()}';";
					break;
				}
				case MEDICAL_REQUEST_SUBITEM medicalSubRequestItem:
				{
					// если в подитеме стояла ссылка на Мэку и она теперь пуста или ссылается на неактивная mainsubitem, то сбросим её
					if (medicalSubRequestItem.MainSubItemID.IsNotEmpty() && medicalSubRequestItem.MainSubItem == null)
					{
						// Loads the MedicalRequestItem path first, because the update below reads
						// MedicalRequestItem.ID.
						medicalSubRequestItem.MergeWithAttrs(
							new AttributeList((ExpressionRoot.PathSegment) MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem));
						medicalSubRequestItem.SetLoaded(false);
						// Here the link is set to '0', not null, for all sub-items of the same
						// request item.
						sqlUpdate = $@"
update {subItem.GetTable()}
set {subItem.GetRef("MainSubItem").GetField()} = '0'
where {subItem.GetRef("MedicalRequestItem").GetField()} = '{medicalSubRequestItem.MedicalRequestItem.ID.ToString()}'";
					}
					break;
				}
			}

			// Nothing matched, so no command is sent.
			if (sqlUpdate.IsEmpty()) return;
			// Runs on the connection's current transaction, so the reset commits or rolls back
			// with the kernel update.
			var tr = conn.GetTransaction(ref ct);
			using (var cmd = DBManager.CreateCommand())
			{
				cmd.Connection = tr.Connection;
				cmd.Transaction = tr;
				cmd.CommandType = CommandType.Text;
				cmd.CommandTimeout = DbSettings.CommandTimeout;
				cmd.CommandText = sqlUpdate;
				cmd.Execute(CommandBehavior2.NonQuery, ct);
			}
		}
	}
}
