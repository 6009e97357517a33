/*
 * Registers this client module's navigation commands, maps entity type codes to the processes that
 * open them, and handles those processes on the client. DeclareCommands builds the command tree
 * once. The access filters in it read the current branch and user at that moment, so they keep
 * those values for the session. GetTypesFormGeneratedObjects and DefineCommands name the process
 * codes "COMMAND_OPEN_FORM" and "CreateClaim", and ProcessObject dispatches on those same strings.
 * A new type or process must therefore be added to the matching switch as well.
 */
using GEst.ClassifierSelectors.XRefs;
using GEst.Client.ClientModules;
using GEst.Expression;
using GEst.ListForms;
using IXRARIX.Entities;
using IXRARIX.Processes;

using PTDownload.ClientModules;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities.Common.Collections;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;

namespace IXRARIX.Client
{
	class MedicalExpertiseComplaintsClientModule : ClientModuleBase, ISupportsCommandGeneration
	{
		/// <summary>
		/// Загружен ли клиентский модуль
		/// </summary>
		public static bool IsLoaded
		{
			get
			{
				// The key is built from "IES" and nameof of this class, so renaming the class
				// changes the key that is looked up.
				return ClientModulesProcessor.IsModuleLoaded(new ClassKey("IES", nameof(MedicalExpertiseComplaintsClientModule)));
			}
		}

		/// <summary>
		/// Определение команд приложения
		/// </summary>
		/// <param name="commands">Список команд</param>
		/// <param name="features">Установленные в приложении особенности</param>
		public override void DeclareCommands(CommandsCollection commands, Hashtable features)
		{
			// The claim, complaint and request lists are added to this group, and the archive list
			// goes into a subgroup created below.
			CommandsCollection complaintGroup = commands.AddCommandsGroup("Медицинская экспертиза");

			DataSelectionCommand complaintsSelection = new DataSelectionCommand();
			complaintsSelection.CommandTitle = "Претензии";
			complaintsSelection.Type = "IES.CLAIM";
			complaintsSelection.ElementsView = "IES.CLAIM";
			// Unlike the request lists further down, these two lists set FilterOnLoad to false and
			// are given no search conditions.
			complaintsSelection.FilterOnLoad = false;
			complaintGroup.Add(CommandsHelper.Prepare(Command.Create(complaintsSelection)));

			DataSelectionCommand expertiseComplaintSelection = new DataSelectionCommand();
			expertiseComplaintSelection.CommandTitle = "Жалобы";
			expertiseComplaintSelection.Type = "IES.EXPERTISE_COMPLAINT";
			expertiseComplaintSelection.ElementsView = "IES.EXPERTISE_COMPLAINT";
			expertiseComplaintSelection.FilterOnLoad = false;
			complaintGroup.Add(CommandsHelper.Prepare(Command.Create(expertiseComplaintSelection)));
			
			//Общие условия для всех заявок на МЭ
			DictionarySearchConditions common = new DictionarySearchConditions();

			// This OR group treats a request as not archived when siaIsArchive is false or has no
			// value, so requests whose flag was never set still appear in the main list.
			var expertiseCond = new DictionarySearchConditions(SearchConditionsOperator.Or);
			expertiseCond.AddSearchCondition(new SearchCondition(Entities.MEDICAL_REQUEST.siaIsArchive, new AttributeValue(false)));
			// The cast to AttributeValue makes the compiler pick the overload that takes an
			// AttributeValue, so the condition compares with a null value.
			expertiseCond.AddSearchCondition(new SearchCondition(Entities.MEDICAL_REQUEST.siaIsArchive, new AttributeValue((AttributeValue)null)));

			// The OR group goes into common as one nested condition, next to the expertise path
			// condition and the optional access condition.
			common.AddSearchCondition(expertiseCond);
			common.AddSearchCondition(new SearchCondition(new Path(Entities.MEDICAL_REQUEST.sipMedicalExpertise), new AttributeValue("IES.MEDICAL_EXPERTISE", null, null)));

			//Право доступа
			if (!MainOfficeClientModule.IsLoaded())
			{
				var branch = LocalConfiguration.CurrentBrunch;
				if (branch != null && branch.Company != null)
					common.AddSearchCondition(new SearchCondition(new Path(Entities.MEDICAL_REQUEST.sipUsers, Entities.USERS.sipBranch, Entities.BRANCH.sipCompany), new AttributeValue(branch.Company)));
				else
					common.AddSearchCondition(new SearchCondition(new Path(Entities.MEDICAL_REQUEST.sipUsers), new AttributeValue(LocalConfiguration.CurrentUser)));
			}

			//Условия для новых заявок
			DictionarySearchConditions medicalNewItemCondition = new DictionarySearchConditions();
			// This is a separate object from the search filter and is assigned to RecordCondition,
			// not to search.
			medicalNewItemCondition.AddSearchCondition(new SearchCondition(new Path(Entities.MEDICAL_REQUEST.sipUsers), new AttributeValue(LocalConfiguration.CurrentUser)));

			DataSelectionCommand complaintClaim = new DataSelectionCommand();
			complaintClaim.CommandTitle = "Заявки по жалобам и претензиям";
			complaintClaim.Type = "IES.MEDICAL_REQUEST";
			complaintClaim.ElementsView = "IES.MEDICAL_REQUEST";
			complaintClaim.ColorAttributeCode = "COLOR_TYPE";
			complaintClaim.FilterOnLoad = true;
			complaintClaim.search = common;
			complaintClaim.RecordCondition = medicalNewItemCondition;
			complaintGroup.Add(CommandsHelper.Prepare(Command.Create(complaintClaim)));

			// The variable is reassigned to the nested "Архив" group, so every later Add in this
			// method targets the archive subgroup.
			complaintGroup = complaintGroup.AddCommandsGroup("Архив");
			
			DictionarySearchConditions medicalNewItemConditionArchive = new DictionarySearchConditions();
			// The archive needs siaIsArchive to be exactly true, so requests with no flag value
			// appear only in the main list.
			medicalNewItemConditionArchive.AddSearchCondition(new SearchCondition(Entities.MEDICAL_REQUEST.siaIsArchive, new AttributeValue(true)));
			medicalNewItemConditionArchive.AddSearchCondition(new SearchCondition(new Path(Entities.MEDICAL_REQUEST.sipMedicalExpertise), new AttributeValue("IES.MEDICAL_EXPERTISE", null, null)));

			// This access filter repeats the one used for the main list, and a change to one
			// should be mirrored in the other.
			if (!MainOfficeClientModule.IsLoaded())
			{
				var branch = LocalConfiguration.CurrentBrunch;
				if (branch != null && branch.Company != null)
					medicalNewItemConditionArchive.AddSearchCondition(new SearchCondition(new Path(Entities.MEDICAL_REQUEST.sipUsers, Entities.USERS.sipBranch, Entities.BRANCH.sipCompany), new AttributeValue(branch.Company)));
				else
					medicalNewItemConditionArchive.AddSearchCondition(new SearchCondition(new Path(Entities.MEDICAL_REQUEST.sipUsers), new AttributeValue(LocalConfiguration.CurrentUser)));
			}

			// This is a new instance with the same condition as medicalNewItemCondition, so the
			// two commands do not share one conditions object.
			DictionarySearchConditions newItemCondition = new DictionarySearchConditions();
			newItemCondition.AddSearchCondition(new SearchCondition(new Path(Entities.MEDICAL_REQUEST.sipUsers), new AttributeValue(LocalConfiguration.CurrentUser)));

			DataSelectionCommand medicalComplaintArchive = new DataSelectionCommand();
			medicalComplaintArchive.CommandTitle = "Заявки по жалобам и претензиям";
			medicalComplaintArchive.Type = "IES.MEDICAL_REQUEST";
			// The archive uses the same type as the main list but a different view code.
			medicalComplaintArchive.ElementsView = "IES.MEDICAL_REQUEST_archive";
			medicalComplaintArchive.ColorAttributeCode = "COLOR_TYPE";
			medicalComplaintArchive.FilterOnLoad = true;
			medicalComplaintArchive.search = medicalNewItemConditionArchive;
			medicalComplaintArchive.RecordCondition = newItemCondition;
			complaintGroup.Add(CommandsHelper.Prepare(Command.Create(medicalComplaintArchive)));

			//Счет-реестры
			CommandsCollection invoiceRegisterGroup = commands.AddCommandsGroup("Счета-реестры");

			DataSelectionCommand addedSchet = new DataSelectionCommand();
			addedSchet.CommandTitle = "Добавленные счета";
			addedSchet.Type = "IES.ADDED_SCHET";
			addedSchet.ElementsView = "IES.ADDED_SCHET";
			addedSchet.FilterOnLoad = false;
			invoiceRegisterGroup.Add(CommandsHelper.Prepare(Command.Create(addedSchet)));

		}

		/// <summary>
		/// Здесь можно описать типы и список форм для порожденных объектов
		/// </summary>
		/// <returns>Список форм для порожденных объектов</returns>
		public override List<FormActiveObjectType> GetTypesFormGeneratedObjects()
		{
			// Each pair is a process name and a type code. Every COMMAND_OPEN_FORM type here has a
			// case in ProcessObject, and the two CreateClaim types are the act types that
			// DefineCommands checks.
			List<FormActiveObjectType> result = base.GetTypesFormGeneratedObjects();
			result.Add(new FormActiveObjectType("COMMAND_OPEN_FORM", "IES.CLAIM_STATUS"));
			result.Add(new FormActiveObjectType("COMMAND_OPEN_FORM", "IES.CLAIM"));
			result.Add(new FormActiveObjectType("COMMAND_OPEN_FORM", "IES.CLAIM_ATTACHMENT_DOC"));
			result.Add(new FormActiveObjectType("COMMAND_OPEN_FORM", "IES.EXPERTISE_ATTACHMENT_DOC"));
			result.Add(new FormActiveObjectType("COMMAND_OPEN_FORM", "IES.EXPERTISE_COMPLAINT"));
			result.Add(new FormActiveObjectType("COMMAND_OPEN_FORM", "IES.EXPERTISE_COMPLAINT_DECLARANT"));
			result.Add(new FormActiveObjectType("COMMAND_OPEN_FORM", "IES.ADDED_SCHET"));
			result.Add(new FormActiveObjectType("CreateClaim", "IES.MAIN_SMO_ACT"));
			result.Add(new FormActiveObjectType("CreateClaim", "IES.SMO_ACT"));
			return result;
		}

		/// <summary>
		/// Обработка процессов объекта конфигурационной БД
		/// </summary>
		/// <param name="process"></param>
		/// <param name="processOutput"></param>
		public override void ProcessObject(Process process, ProcessOutput processOutput)
		{
			// The cast runs before the switch on the process name, so process.Object must be an
			// Entity for every process, or an InvalidCastException is thrown.
			Entity entity = (Entity)process.Object;

			switch (process.Name)
			{

				case "COMMAND_OPEN_FORM":

					process.GetParameter("Context");
					GEst.UI.Common.IForm form = null;

					// Type names with no case leave form null, so no form is opened, yet
					// SendOnServer is still set to false.
					switch (entity.Description.Name)
					{
						case "IES.CLAIM":
							form = new ClaimForm();
							break;
						case "IES.CLAIM_STATUS":
							form = new ClaimStatusForm();
							break;
						case "IES.EXPERTISE_COMPLAINT":
							form = new ExpertiseComplaintForm();
							break;
						case "IES.CLAIM_ATTACHMENT_DOC":
							form = new ClaimAttachmentDocForm();
							break;
						case "IES.EXPERTISE_ATTACHMENT_DOC":
							form = new ExpertiseAttachmentDocForm();
							break;
						case "IES.EXPERTISE_COMPLAINT_DECLARANT":
							form = new AutoDataForm();
							break;
						case "IES.ADDED_SCHET":
							form = new AddedSchetForm();
							break;
					}

					if (form != null)
					{
						form.Data = entity;
						form.SchemaComponent = this;
						// The chosen form is not shown here. It gets the entity and this module,
						// and is attached to the current process as a nested COMMAND_OPEN_FORM
						// process.
						process.Add(new Process("COMMAND_OPEN_FORM", form));
					}

					process.SendOnServer = false;
					break;
				case "CreateClaim":
					process.SendOnServer = false;

					// An SMO_ACT goes through the pattern match. Any other object is cast to
					// MAIN_SMO_ACT, which throws for types other than the two that DefineCommands
					// offers the command for.
					if (process.Object is SMO_ACT SmoQueryAct)
						CreateMedicalRequestsProcess.Run(SmoQueryAct, null);
					else
						CreateMedicalRequestsProcess.Run((MAIN_SMO_ACT)process.Object, null);

					// The message appears only after Run returns without an exception, and it does
					// not report what was created.
					System.Windows.Forms.MessageBox.Show("Выполнено! Проверьте результат!", "Формирование претензий");
					break;
			}
		}
		/// <summary>
		/// Добавление команд, формируемых динамически на основе типа объекта
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="bo">Объект, вызвавший команду контекстного меню</param>
		/// <param name="context">Контекст команды контекстного меню</param>
		/// <param name="requestType">Режим запуска команды контекстного меню</param>
		public void DefineCommands(CommandsCollection collection, Entity bo, string context, RequestType_enum requestType)
		{
			// The command is offered only for these two act types. Its process name "CreateClaim"
			// must match the case in ProcessObject.
			if (bo is MAIN_SMO_ACT || bo is SMO_ACT)
			{
				Command command = Command.CreateProcess("Отобрать для претензии", "CreateClaim");
				command.Enabled = true;
				collection.Add(command, null, null);
			}
		}

	}
}
