/*
 * Registers this handler for request-creation and error-deletion processes and for kernel updates
 * of request items and subitems. Its Notify logic acts just before such a kernel update runs. For
 * an item with an MEK, MEE or EKMP error, or a subitem whose MainSubItem was just cleared, it
 * builds one SQL update over every subitem of the same request item. It then runs that update in
 * the server processor's current transaction, together with the kernel's own write.
 */
namespace IXRARIX.Server
{
	using System.Data;
	using System.Threading;
	using System.Collections.Generic;
	using GEst.Common;
	using GEst.Expression;
	using GEst.LogFile;
	using GEst.Parsing;
	using GEst.Server.Processing;
	using IXRARIX.Entities;
	using RaldaVia.Common;
	
	class MedicalRequestsProcessHandler : BaseHandler
	{
		/// <summary>Список обрабатываемых событий</summary>
		public override List<ProcessKey> GetProcessKeys()
		{
			// The base list is extended rather than replaced, so keys registered by BaseHandler
			// stay active.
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

			// Only kernel updates of these two object types reach Notify; other kernel processes
			// are not delivered here.
			result.Add(new ProcessKey("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_ITEM"));
			result.Add(new ProcessKey("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_SUBITEM"));

			return result;
		}

		/// <summary>Обработка успешного вызова процессов ядра портала</summary>
		/// <param name="moment">Момент вызова, на котором процессор может влиять на результат обработки</param>
		/// <param name="process">Данные о процессе, который будет выполняться</param>
		public override void Notify(NotifyStage moment, Process process, ProcessOutput output)
		{
			// Acting only at BeforeRun means the extra SQL runs before the kernel's update is
			// applied.
			if (moment != NotifyStage.BeforeRun)
				return;
			if (process.Name != "KERNEL_UPDATE")
				return;
			string sqlUpdate = null;
			// The entity description supplies the table and column names, so the SQL follows the
			// mapping instead of hard-coded names.
			var subItem = BaseObject.GetObjectDescription("IES.MEDICAL_REQUEST_SUBITEM");
			switch (process.Object)
			{
				// This case matches only when at least one of the three error references is set.
				case MEDICAL_REQUEST_ITEM medicalRequestItem
					when medicalRequestItem.MEKError != null ||
					     medicalRequestItem.MEEError != null ||
					     medicalRequestItem.EKMPError != null:
				{
					var oldItem = medicalRequestItem;
					// Loads the MEK, MEE and EKMP flag attributes into the object before the error
					// fields are checked again.
					var before = new PathsCollection(MEDICAL_REQUEST_ITEM.siaIsMEK, MEDICAL_REQUEST_ITEM.siaIsMEE, MEDICAL_REQUEST_ITEM.siaIsEKMP);
					oldItem.FetchAttributes = before;
					oldItem.Fetch();

					// If all three errors are empty after the fetch, sqlUpdate stays null and
					// nothing is executed.
					if (medicalRequestItem.MEKError == null &&
						medicalRequestItem.MEEError == null &&
						medicalRequestItem.EKMPError == null)
						break;
					// Clears MainSubItem on every subitem of this item, matched by the item's key;
					// for item key 42 the filter is MedicalRequestItem = '42'.
					sqlUpdate = $@"
update {subItem.MappingInfo.DefaultTable.Name}
set {subItem.Attributes["MainSubItem"].MappingInfo.WrappedName} = null
where {subItem.Attributes["MedicalRequestItem"].MappingInfo.WrappedName} = '{medicalRequestItem.PrimaryKey}';";
					break;
				}
				case MEDICAL_REQUEST_SUBITEM medicalSubRequestItem:
				{
					// если в подитеме стояла ссылка на Мэку и она теперь пуста или ссылается на неактивная mainsubitem, то сбросим её
					if (medicalSubRequestItem.MainSubItem.WasEdited && medicalSubRequestItem.MainSubItem.IsNull)
					{
						// The parent item is fetched because its primary key is needed in the
						// WHERE clause below.
						medicalSubRequestItem.FetchAttributes = new PathsCollection(MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem);
						medicalSubRequestItem.Fetch();
						// Sets MainSubItem to '0' on every subitem sharing the same request item,
						// this subitem included.
						sqlUpdate = $@"
update {subItem.MappingInfo.DefaultTable.Name}
set {subItem.Attributes["MainSubItem"].MappingInfo.WrappedName} = '0'
where {subItem.Attributes["MedicalRequestItem"].MappingInfo.WrappedName} = '{medicalSubRequestItem.MedicalRequestItem.PrimaryKey}'";
					}
					break;
				}
			}

			// Returns before touching the transaction when neither case built a statement.
			if (string.IsNullOrEmpty(sqlUpdate)) return;
			// The processor's transaction ties this update to the kernel update, so both commit or
			// roll back together; ct is passed on to the execution.
			var tr = ServerProcessor.GetTransaction(out var ct);
			using (var cmd = Parser.Current.GetCommand())
			{
				cmd.Connection = tr.Connection;
				cmd.Transaction = tr;
				cmd.CommandType = CommandType.Text;
				cmd.CommandTimeout = GEst.Server.Configuration.CommandTimeout;
				cmd.CommandText = sqlUpdate;
				cmd.ExecuteAndLog(SqlCommandType.Update, ct);
			}
		}
	}
}
