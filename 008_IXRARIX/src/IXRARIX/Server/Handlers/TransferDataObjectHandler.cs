/*
 * Completes a TransferDataObjectImportProcess by reporting criteria groups whose filter items
 * could not be restored. When the current process finishes, it reads the imported objects and the
 * serializer from process data. For criteria-group imports it strips lexem items that point to
 * expertise errors the serializer could not resolve, and stores a message under errorMessage. When
 * all processes finish, a stored message becomes a GenerateMessageBoxOnClient process in the
 * output.
 */
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
	/// <summary>
	/// Handler of the TransferDataObjectImportProcess.
	/// </summary>
	class TransferDataObjectHandler : BaseHandler
	{
		public static ComponentKey Key = new ComponentKey("IES", "TransferDataObjectHandler");

		public override List<ProcessKey> GetNotifyKeys()
		{
			List<ProcessKey> processKeys = base.GetNotifyKeys();

			processKeys.Add(new ProcessKey("TransferDataObjectImportProcess", null));

			return processKeys;
		}

		public override void Notify(NotifyStage stage, RaldaVia.Common.Process process, ProcessOutput processOutput)
		{
			switch (stage)
			{
				case NotifyStage.FinishCurrentProccess:
					List<BaseObject> importObjects = (List<BaseObject>)process.GetDataValue("importObjects");
					BaseObjectHRSerializer serializer = (BaseObjectHRSerializer)process.GetDataValue("serializer");
					
					BaseObject firstObject = importObjects.First();
					// Only the first object's type is checked; when it is a CRITERIA_GROUP, every
					// imported object is cast to that type, and other types leave nothing to
					// report.
					switch (firstObject)
					{
						case CRITERIA_GROUP _:
							List<CRITERIA_GROUP> criteria = importObjects.Cast<CRITERIA_GROUP>().ToList();
							List<string> notInstalledEEGroups = new List<string>();

							foreach(var unknownKernel in serializer.UnknownKernelIds)
							{
								if(unknownKernel.Entity == "IES.EXPERTISE_ERROR")
								{
									foreach (var cg in criteria)
									{
										// Matching items are collected into a list before removal,
										// so CriteriaItems is not changed while it is being
										// enumerated.
										var lexems = cg.CriteriaItems.OfType<CRITERIA_ITEM_LEXEM>().Where(cil => Equals(cil.ExpertiseError.PrimaryKey, unknownKernel.ObjectId)).ToList();
										if (lexems.Count > 0)
											notInstalledEEGroups.Add(cg.Name.Value);

										lexems.ForEach(cil => cg.CriteriaItems.Remove(cil));
									}
								}
							}

							if(notInstalledEEGroups.Count > 0)
							{
								// Group names are deduplicated and listed one per line after a
								// dash; for groups A and B the text ends with "- A", a newline,
								// then "- B".
								var groupsString = "Загрузка данных завершена, но не удалось автоматически (в связи с невозможностью разрешения ошибки экспертизы) установить критерии, описываемые фильтром, для следующих групп:\n" + "- " + string.Join("\n- ", notInstalledEEGroups.Distinct());
								process.SetDataValue("errorMessage", groupsString);
							}

							break;
					}
					break;
				case NotifyStage.FinishAll:
					// errorMessage comes from process data set at the FinishCurrentProccess stage;
					// an empty or missing value shows nothing.
					var errorMessage = (string)process.GetDataValue("errorMessage");
					if (!string.IsNullOrEmpty(errorMessage))
					{
						var generateInfoProcess = new RaldaVia.Common.Process("GenerateMessageBoxOnClient",
								new ClientMessageBoxInfo
								{
									Buttons = MessageBoxButtons.Ok,
									Caption = "Загрузка данных",
									Icon = MessageBoxIcon.Exclamation,
									Text = errorMessage
								});

						processOutput[process] = generateInfoProcess;
					}

					break;
			}
			base.Notify(stage, process, processOutput);
		}
	}
}
