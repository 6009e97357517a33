/*
 * Publishes the re-expertise commands for menus, the toolbar and the act tree, declares which
 * process names the module serves, runs those processes, and trims the command list of individual
 * objects. DefineMetadataCommands reads the feature table and company settings. It picks the SMO
 * or TFOMS suffix used in captions and tree names, and records in canDeleteSmoAct whether deletion
 * is allowed, which DefineCommands later consults. GetProcessHandlers lists the names that
 * ProcessHandler's switch serves. Most branches finish on the client by clearing SendOnServer,
 * open forms through child COMMAND_OPEN_FORM processes, or queue a status save. The two selection
 * branches instead fill the process with a chosen folder and a list of keys and leave SendOnServer
 * unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GEst.UI.Entities;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Expressions;
using GEst.CLib.Common;
using GEst.Client.Configuration;
using GEst.Client.ClientModules;
using GEst.Client.Vocabulary;
using GEst.Entities;
using GEst.Loader;
using GEst.Utils;
using GEst.Errors;
using IES.Laboratory;
using IXRARIX.Entities.CustomDataProcessor;
using GEst.Client;
using GEst.Client.ClientExceptions;
using GEst.Server;

// Reexpertise
namespace IXRARIX.Client
{
	internal partial class ReExpertiseClientModule : RaldaVia.Client.ClientModuleBase, ICommandDefiner
	{
		/// <summary>
		/// Asks the module registry on every read whether the module with identity IES /
		/// ReExpertiseClientModule is loaded.
		/// </summary>
		public static bool IsLoaded
		{
			get { return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new GEst.CLib.Common.ModuleIdentity("IES", "ReExpertiseClientModule")); }
		}

		/// <summary>
		/// A feature counts as enabled when its key maps to any non-null value. The company type
		/// decides the caption suffix and the tree placement name, so the placement registered
		/// below and the command collection fetched by the same name must stay in step.
		/// </summary>
		override public void DefineMetadataCommands(DataBase.Schema.CommandCollection commands, System.Collections.Hashtable features)
		{
			// коллекция комманд в панели операторов
			DataBase.Schema.CommandCollection operatorsCommands = commands["ТулбарДляОператоров"];
			// коллекция комманд Модуль реэкспертизы/Сервис/Загрузка для запуска диалога загрузки
			DataBase.Schema.CommandCollection reExpertiseCommandsServiceIMPORT = commands["Модуль реэкспертизы/Сервис/Загрузка"];

			// Keeps its initial value for company types other than SMO and TFOMS, and that value
			// flows into every caption and placement name built below.
			string tFOMSsmo = string.Empty;
			// Only the first entry of the settings holder is consulted.
			IXRARIX.Entities.COMPANY_SETTINGS companySettings = IXRARIX.Entities.CompanySettingsHolder.CurrentHolder[0];
			// возможность импорта обработки файлов реэкспертизы от больницы
			if (companySettings.Company.CompanyType.ToEnum() == (int)IXRARIX.Entities.CompanyTypeEnum.SMO)
			{
				tFOMSsmo = "СМО";
				// The toolbar button for importing re-expertise results depends on this feature.
				if (features["loadReExpertise"] != null)
				{
					operatorsCommands.Add
						((new RaldaVia.Common.Command("Импортировать результаты реэкспертизы", "loadReExpertise")),
						"IES.Client",
						"IES.Client.Resources.document_revert.ico",
						GEst.CLib.Common.ImageSize.Small);
				}
				// Added for every SMO without a feature check; its handler is the ManualLoadBank
				// branch of ProcessHandler.
				reExpertiseCommandsServiceIMPORT.Add(new Command("Загрузить сведения об исполнении по банку", "ManualLoadBank"));
			}
			else if (companySettings.Company.CompanyType.ToEnum() == (int)IXRARIX.Entities.CompanyTypeEnum.TFOMS)
			{
				tFOMSsmo = "ТФОМС";
			}

			// The three selection commands are added for every company type. Each name matches a
			// ProcessHandler branch that opens a SchetSelectionForm for a different entity.
			DataBase.Schema.CommandCollection reExpertiseCommandsServiceSELECTION = commands["Модуль реэкспертизы/Сервис/Выбрать для реэкспертизы"];
			reExpertiseCommandsServiceSELECTION.Add(new Command("Создать отбор по элементам акта экспертизы", "SmoActSelectionProcess"));
			reExpertiseCommandsServiceSELECTION.Add(new Command("Создать отбор по законченным случаям", "SchetSluchAccSelectionProcess"));
			reExpertiseCommandsServiceSELECTION.Add(new Command("Создать отбор по сведениям о случае", "SchetSluchSelectionProcess"));

			// This method only ever sets the flag to true; DefineCommands reads it to decide
			// whether SMO_EXPERTISE_ACT objects keep their delete command.
			if (features["CanDeleteSmoAct"] != null)
			{
				canDeleteSmoAct = true;
			}

			// Загрузить акт экспертизы от СМО или ТФОМС
			if (features["ManualLoadSmoAct"] != null)
			{
				// Only the toolbar button depends on the feature; the same command goes into the
				// service import menu unconditionally just below.
				operatorsCommands.Add
					((new RaldaVia.Common.Command("Загрузить акт экспертизы от " + tFOMSsmo, "ManualLoadSmoAct")),
					"IES.Client",
					"IES.Client.Resources.document_revert.ico",
					GEst.CLib.Common.ImageSize.Small);
			}

			reExpertiseCommandsServiceIMPORT.Add(new Command("Загрузить акт экспертизы от " + tFOMSsmo, "ManualLoadSmoAct"));

			// Registers a tree placement named like the collection fetched on the next line, so
			// the navigator commands added there appear under that node.
			GEst.Client.Configuration.CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement("Акты от " + tFOMSsmo, "SetTreeLinks", string.Empty));
			DataBase.Schema.CommandCollection content = commands["Акты от " + tFOMSsmo]; // коллекция комманд Акты от ФОМС или Акты от СМО для активации списка
			GEst.Loader.FindFilter searchComponent = new FindFilter("Акты экспертизы", true);
			// Companies flagged to create main acts browse MAIN_SMO_ACT objects; a null, unset or
			// false flag falls back to SMO_ACT. Rule name and rule path both get the same default
			// path.
			if (companySettings != null && !companySettings.IsCreateMainSmoActs.IsNull() && companySettings.IsCreateMainSmoActs.IsTrue())
			{
				searchComponent.RuleName = IXRARIX.Entities.MAIN_SMO_ACT.DefaultPath.ToString();
				searchComponent.RulePath = IXRARIX.Entities.MAIN_SMO_ACT.DefaultPath.ToString();
			}
			else
			{
				searchComponent.RuleName = IXRARIX.Entities.SMO_ACT.DefaultPath.ToString();
				searchComponent.RulePath = IXRARIX.Entities.SMO_ACT.DefaultPath.ToString();
			}

			// The filter is wrapped in a navigator and then a reference command, which makes the
			// act list openable from the tree node.
			content.Add(RaldaVia.Client.ReferenceCommandBuilder.Create(new GEst.Command.NavigatorCommand(RaldaVia.Client.NavigatorFactory.Create(searchComponent))));
			// The second tree entry lists act files for every company setting.
			searchComponent = new FindFilter("Файлы актов", true);
			searchComponent.RuleName = IXRARIX.Entities.SMO_EXPERTISE_ACT.DefaultPath.ToString();
			searchComponent.RulePath = IXRARIX.Entities.SMO_EXPERTISE_ACT.DefaultPath.ToString();
			content.Add(RaldaVia.Client.ReferenceCommandBuilder.Create(new GEst.Command.NavigatorCommand(RaldaVia.Client.NavigatorFactory.Create(searchComponent))));
		}

		#region override methods (summary)
		/// <summary>
		/// Регистрация обработчиков процессов
		/// </summary>
		public override List<RaldaVia.Client.ProcessHandlerInfo> GetProcessHandlers()
		{
			// Starts from the base class list and appends this module's entries. Entries given a
			// default path pair the process name with that entity type.
			List<RaldaVia.Client.ProcessHandlerInfo> handlers = base.GetProcessHandlers();
			// добавить тип объекта и наименлвание корневой папки
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("COMMAND_OPEN_FORM", IXRARIX.Entities.MAIN_SMO_ACT.DefaultPath));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("COMMAND_OPEN_FORM", IXRARIX.Entities.SMO_ACT.DefaultPath));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("COMMAND_OPEN_FORM", IXRARIX.Entities.SMO_ACT_DOCUMENT.DefaultPath));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("COMMAND_OPEN_FORM", IXRARIX.Entities.SMO_EXPERTISE_ACT.DefaultPath));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("COMMAND_OPEN_FORM", IXRARIX.Entities.SMO_EXPERTISE_DOCUMENT.DefaultPath));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("COMMAND_OPEN_FORM", IXRARIX.Entities.SMO_ACT_ITEM.DefaultPath));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("DropReExpertise", IXRARIX.Entities.MEDICAL_REQUEST.DefaultPath));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("ManualLoadSmoAct"));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("ManualLoadBank"));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("loadReExpertise"));
			// NewSelection and NewSelectionMain are the names DefineCommands attaches to SMO_ACT
			// and MAIN_SMO_ACT objects.
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("NewSelection"));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("NewSelectionMain"));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("NewSelectionFromSmoAct"));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("NewSelectionFromSchetSluch"));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("NewSelectionFromSchetSluchAccomplished"));

			// DoOpen and DoClose apply to act file objects and switch the status of the act's
			// file.
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("DoOpen", IXRARIX.Entities.SMO_EXPERTISE_ACT.DefaultPath));
			handlers.Add(new RaldaVia.Client.ProcessHandlerInfo("DoClose", IXRARIX.Entities.SMO_EXPERTISE_ACT.DefaultPath));
			handlers.Add(new ProcessHandlerInfo("SmoActSelectionProcess"));
			handlers.Add(new ProcessHandlerInfo("SchetSluchAccSelectionProcess"));
			handlers.Add(new ProcessHandlerInfo("SchetSluchSelectionProcess"));

			return handlers;
		}

		/// <summary>
		/// Branches that finish on the client clear SendOnServer. The NewSelection branches leave
		/// it unchanged once a folder and keys are prepared.
		/// </summary>
		public override void ProcessHandler(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			IXRARIX.Entities.BaseObject baseObject = (IXRARIX.Entities.BaseObject)process.Object;
			switch (process.Name)
			{
				case "COMMAND_OPEN_FORM":
					process.GetParameter("Context");
					GEst.UI.Common.IForm form = null;
					// The description name is compared with the entity default paths. A name
					// matching no case leaves form null, so nothing opens.
					switch (baseObject.Description.Name)
					{
						case IXRARIX.Entities.SMO_ACT_DOCUMENT.DefaultPath:
						case IXRARIX.Entities.SMO_EXPERTISE_DOCUMENT.DefaultPath:
							// Document types have no form: the stored file is fetched and, when
							// present, handed to the client file opener.
							GEst.CLib.Common.File file = IXRARIX.Entities.Utils.OpenDocument((IXRARIX.Entities.DOCUMENT_MAIN)baseObject);
							if (file != null)
							{
								GEst.Client.ClientFile.OpenFileSimple(file.Path, file.Data, null, false);
							}

							break;
						case IXRARIX.Entities.SMO_EXPERTISE_ACT.DefaultPath:
							form = new IXRARIX.Client.SmoExpertiseActForm();
							break;
						case IXRARIX.Entities.MAIN_SMO_ACT.DefaultPath:
							form = new MainSmoActForm();
							break;
						case IXRARIX.Entities.SMO_ACT.DefaultPath:
							form = new SmoActForm();
							break;
						case IXRARIX.Entities.SMO_ACT_ITEM.DefaultPath:
							form = new SmoActItemForm();
							break;
					}

					if (form != null)
					{
						// Data and SchemaComponent are set before the child process is queued, so
						// the form gets its object and this module as owner.
						form.Data = baseObject;
						form.SchemaComponent = this;
						process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
					}

					// Opening a form or file is client work, so the process is kept off the
					// server.
					process.SendOnServer = false;
					break;
				case "ManualLoadSmoAct":
					// The three loaders differ in file filter, numeric argument and the two flags.
					// ManualLoadBank also passes a dialog caption.
					Utils.LoadSelectedFile("ZIP файл (*.zip)|*.zip", DataBase.Schema.DataTypeEnum.UNDEFINED, 4, false, false);
					process.SendOnServer = false;
					break;
				case "loadReExpertise":
					Utils.LoadSelectedFile("EXCEL файлы |*.xls;*.xlsx", DataBase.Schema.DataTypeEnum.UNDEFINED, 34, true, true);
					process.SendOnServer = false;
					break;
				case "DropReExpertise":
					// On No nothing is changed, but the process is still kept on the client.
					if (System.Windows.Forms.MessageBox.Show("Вы точно хотите удалить файлы с обработкой заявки?", "Удаление реэкспертизы", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
					{
						// Удаление ссылки из 1
						MEDICAL_REQUEST medicalRequest = (MEDICAL_REQUEST)process.Object;
						// The back link and children are loaded before ExpertRequest is set to
						// null and the request is saved.
						medicalRequest.LoadLinkBack(MEDICAL_REQUEST.silExpertRequest);

						// удалим дочерние 
						medicalRequest.LoadChildren();

						medicalRequest.ExpertRequest = null;
						medicalRequest.Save();
					}

					process.SendOnServer = false;
					break;
				case "ManualLoadBank":
					Utils.LoadSelectedFile("ZIP файл (*.zip)|*.zip", DataBase.Schema.DataTypeEnum.UNDEFINED, 12, false, false, null, "Загрузка сведений об исполнении по банку");
					process.SendOnServer = false;
					break;
				case "NewSelection":
				case "NewSelectionMain":
					// The head process keeps one flag per process name, so a repeated NewSelection
					// or NewSelectionMain under the same head returns at once. The flag is set
					// before the folder dialog, so a cancelled dialog also blocks a retry within
					// that head.
					if (process.GetHeadProcess().GetDataValue(process.Name) != null)
					{
						return;
					}

					process.GetHeadProcess().SetDataValue(process.Name, true);
					GEst.Loader.FindFilter searchComponent = new GEst.Loader.FindFilter("Выберите папку для отбора");
					// The rule name comes from the Context parameter and is null when that
					// parameter is not a string.
					searchComponent.RuleName = process.GetParameter("Context") as string;
					searchComponent.RulePath = IXRARIX.Entities.MEDICAL_EXPERTISE_FOLDER.DefaultPath;
					searchComponent.IsMultipleSelect = false;
					IXRARIX.Client.ReEpertiseFolderSelectionTableLoader tableLoader = new IXRARIX.Client.ReEpertiseFolderSelectionTableLoader();
					// Only folders flagged both as re-expertise and as active are offered, and
					// only one can be picked.
					tableLoader.ConditionGroup.Add(IXRARIX.Entities.Utils.CreateCondition(IXRARIX.Entities.MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise, true));
					tableLoader.ConditionGroup.Add(IXRARIX.Entities.Utils.CreateCondition(IXRARIX.Entities.MEDICAL_EXPERTISE_FOLDER.siaIsActive, true));
					searchComponent.TableLoader = tableLoader;
					// The result is null when nothing is picked or the pick is not a
					// MEDICAL_EXPERTISE_FOLDER, which takes the else branch.
					IXRARIX.Entities.MEDICAL_EXPERTISE_FOLDER medicalExpertiseFolder = IXRARIX.Loader.GetDataFromTableLoader(searchComponent) as IXRARIX.Entities.MEDICAL_EXPERTISE_FOLDER;
					if (medicalExpertiseFolder != null)
					{
						process.SetParameterValue("MedicalExpertiseFolder", medicalExpertiseFolder);
					}
					else
					{
						process.SendOnServer = false;
						System.Windows.Forms.MessageBox.Show("Операция не выполнена. Не выбрана папка для сохранение отбора!", "Создание отбора на реэкспертизу");
						return;
					}

					System.Collections.Generic.List<System.Guid> guids = new System.Collections.Generic.List<System.Guid>();
					// Collects the primary keys of the objects in the process. Each key is cast to
					// Guid, so a key of another type throws. For example, three selected items
					// become a list of three Guids that replaces process.Object.
					foreach (IXRARIX.Entities.BaseObject item in Common.GetObjects<IXRARIX.Entities.BaseObject>(process, null))
					{
						guids.Add((Guid)item.PrimaryKey);
					}

					process.Object = guids;
					break;
				case "DoOpen":
					IXRARIX.Entities.SMO_EXPERTISE_ACT smoExertiseAct = (IXRARIX.Entities.SMO_EXPERTISE_ACT)baseObject;
					// DoOpen sets the file status to IN_WORK on the act file as already loaded and
					// queues a save process.
					smoExertiseAct.SmoExpertiseActFile.Status.SetValue((int)IXRARIX.Entities.ActFileStatusEnum.IN_WORK);
					process.SendOnServer = false;
					process.Add(SchemaHelper.SaveObject(smoExertiseAct.SmoExpertiseActFile));
					break;
				case "DoClose":
					IXRARIX.Entities.SMO_EXPERTISE_ACT smoExertiseAct1 = (IXRARIX.Entities.SMO_EXPERTISE_ACT)baseObject;
					// Unlike DoOpen, DoClose loads the back link, the act file child and the
					// remaining children before setting status SENT and queuing the save.
					smoExertiseAct1.LoadLinkBack();
					smoExertiseAct1.LoadChildren(IXRARIX.Entities.SMO_EXPERTISE_ACT.silSmoExpertiseActFile);
					smoExertiseAct1.LoadChildren();
					smoExertiseAct1.SmoExpertiseActFile.Status.SetValue((int)IXRARIX.Entities.ActFileStatusEnum.SENT);
					process.SendOnServer = false;
					process.Add(SchemaHelper.SaveObject(smoExertiseAct1.SmoExpertiseActFile));
					break;
				case "SmoActSelectionProcess":

					process.SendOnServer = false;

					// Unlike the other two selection branches, this form is opened by running an
					// OpenFormProcess directly instead of adding a child process.
					var formElement = new SchetSelectionForm(IXRARIX.Entities.SMO_ACT_ITEM.DefaultPath, "Создать отбор по элементам акта экспертизы");
					formElement.SchemaComponent = this;

					GEst.Processes.UI.OpenFormProcess.Create(formElement).Run();

					break;
				case "SchetSluchAccSelectionProcess":
					process.SendOnServer = false;
					IXRARIX.Client.SchetSelectionForm slfa = new IXRARIX.Client.SchetSelectionForm(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.DefaultPath, "Создать отбор по законченным случаям");
					slfa.SchemaComponent = this;
					process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", slfa));
					break;
				case "SchetSluchSelectionProcess":
					process.SendOnServer = false;
					IXRARIX.Client.SchetSelectionForm slf = new IXRARIX.Client.SchetSelectionForm(IXRARIX.Entities.SCHET_SLUCH.DefaultPath, "Создать отбор по сведениям о случае");
					slf.SchemaComponent = this;
					process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", slf));
					break;
			}
		}
		#endregion

		#region public methods (summary)
		/// <summary>
		/// Adjusts one object's command list. Acts lose update and delete and may gain a selection
		/// command; medical requests may gain the drop command; act files get Open or Close by
		/// status.
		/// </summary>
		public void DefineCommands(DataBase.Schema.CommandCollection collection, BaseObject bo, string context, MEDICAL_REQUEST_TYPE requestType)
		{
			if (bo is IXRARIX.Entities.MAIN_SMO_ACT || bo is IXRARIX.Entities.SMO_ACT)
			{
				collection.Remove(DataBase.Schema.CommandNames.UPDATE_ACTION_COMMAND);
				collection.Remove(DataBase.Schema.CommandNames.DELETE_ACTION_COMMAND);

				// Selection commands appear only when the medical expertise module allows
				// re-expertise. Each act type gets the command name whose branch suits its kind.
				if (MedicalExpertiseClientModule.CanReExpertise)
				{
					if (bo is IXRARIX.Entities.SMO_ACT)
					{
						collection.Add(new Command("Создать отбор", "NewSelection"));
					}

					if (bo is IXRARIX.Entities.MAIN_SMO_ACT)
					{
						collection.Add(new Command("Создать отбор", "NewSelectionMain"));
					}
				}
			}
			else if (bo is IXRARIX.Entities.MEDICAL_REQUEST)
			{
				// For CHECK the drop command is always offered; otherwise it is offered only when
				// an expert request is linked.
				if (requestType == MEDICAL_REQUEST_TYPE.CHECK)
				{
					collection.Add(new Command("Удалить импортированную обработку", "DropReExpertise"));
				}
				else
				{
					if (((IXRARIX.Entities.MEDICAL_REQUEST)bo).ExpertRequest != null)
					{
						collection.Add(new Command("Удалить импортированную обработку", "DropReExpertise"));
					}
				}
			}

			IXRARIX.Entities.SMO_EXPERTISE_ACT smoExpertiseAct = bo as IXRARIX.Entities.SMO_EXPERTISE_ACT;
			if (smoExpertiseAct != null)
			{
				// Update is always removed for act files. Delete is removed only when
				// canDeleteSmoAct was not set in DefineMetadataCommands.
				collection.Remove(DataBase.Schema.CommandNames.UPDATE_ACTION_COMMAND);
				if (canDeleteSmoAct == false)
				{
					collection.Remove(DataBase.Schema.CommandNames.DELETE_ACTION_COMMAND);
				}

				// In CHECK mode both Open and Close are inserted. Otherwise a SENT file offers
				// Open, any other or null status offers Close, and a missing file offers neither.
				if (requestType == MEDICAL_REQUEST_TYPE.CHECK)
				{
					collection.Insert(new Command("Открыть", "DoOpen"));
					collection.Insert(new Command("Закрыть", "DoClose"));
				}
				else
				{
					if (smoExpertiseAct.SmoExpertiseActFile != null)
					{
						if (smoExpertiseAct.SmoExpertiseActFile.Status.IsNull() == false && smoExpertiseAct.SmoExpertiseActFile.Status.ToEnum() == (int)IXRARIX.Entities.ActFileStatusEnum.SENT)
						{
							collection.Insert(new Command("Открыть", "DoOpen"));
						}
						else
						{
							collection.Insert(new Command("Закрыть", "DoClose"));
						}
					}
				}
			}
		}
		#endregion
	}
}
