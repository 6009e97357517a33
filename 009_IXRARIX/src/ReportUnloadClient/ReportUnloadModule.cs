/*
 * Adds two report entries to the client menu, binds command names to handlers, and runs those
 * handlers on the client when a matching process arrives. ProcessClientSide branches on the
 * process name, and each branch returns when it is done. The unload branch loads the selected
 * object, asks the user for query parameters and sometimes an output folder, then starts the
 * server process "ReportUnloadProcess". The generate-and-save branch builds report results and
 * stores each one as a saved report file. InitializeModule sets the flag that AddContextMenuItems
 * later reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Windows.Forms;
using GEst.UI.Common;
using OperationModels;
using ParameterFactory;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Expressions;

namespace ReportUnloadClient
{
	public partial class ReportUnloadModule : ClientModuleBase, IClientModule2
	{
		public override void InitializeModule(MenuNode menu, Hashtable settings)
		{
			// Only the presence of the key matters: any non-null value turns on the
			// generate-and-save context button, including a value of "false".
			addGenerateAndSaveButton = settings["addGenerateAndSaveButton"] != null;
			// Both new entries are added under the existing submenu found by this caption.
			MenuNode reportsMenu = menu.FindSubItems("Отчеты");
			MenuEntry entry = new MenuEntry();
			entry.Name = "Выгрузка отчетов";
			((ICodedObject)entry).Command = "IXRARIX.REPORT_UNLOAD";
			// Only the first entry is marked as a menu. The second entry keeps the default.
			entry.IsMenu = true;
			reportsMenu.Add((IMenuEntry)MenuEntry.Factory.CreateFromBaseMenuAndButtonItem(entry.ToBaseItem()));
			entry = new MenuEntry();
			entry.Name = "Сформированные отчёты";
			((ICodedObject)entry).Command = "IXRARIX.REPORT_SAVED_FILE";
			reportsMenu.Add((IMenuEntry)MenuEntry.Factory.CreateFromBaseMenuAndButtonItem(entry.ToBaseItem()));
		}

		public override List<CommandBinding> GetCommandMappings()
		{
			// The base bindings are extended, not replaced. The process names added here are the
			// same strings that ProcessClientSide compares against, so a rename must be made in
			// both places.
			List<CommandBinding> list = base.GetCommandMappings();
			list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IXRARIX.REPORT_UNLOAD_SIMPLE"));
			list.Add(new CommandBinding("COMMAND_OPEN_FORM", "IXRARIX.REPORT_UNLOAD_GENERIC"));
			list.Add(new CommandBinding("ReportUnloadClientProcess", (string)null));
			list.Add(new CommandBinding("OpenSavedReport", "IXRARIX.REPORT_SAVED_FILE"));
			list.Add(new CommandBinding("GenerateAndSaveReport", "RaldaVia.BaseReport"));
			list.Add(new CommandBinding("GenerateAndSaveReport", "RaldaVia.GENERIC_REPORT_FOR_USER"));
			return list;
		}

		public override void ProcessClientSide(Process process, ProcessOutput output)
		{
			process.GetParameterOrKey("Context");
			BusinessObject entity = null;
			if (process.GetObject() is BusinessObject)
			{
				entity = (BusinessObject)process.GetObject();
			}
			// Each name below selects one branch that ends in a return. A name that matches no
			// branch does nothing.
			string name = process.GetName();

			if (name == "ReportUnloadClientProcess")
			{
				process.ShowLoadBarWhileProcess(false);
				Process unloadProcess = new Process("ReportUnloadProcess", process.GetObject());
				// This cast happens whatever the subtype is. The result is used further down,
				// where its output folder and file name decide whether to ask for a folder.
				UnloadProcessItem unloadItem = (UnloadProcessItem)(object)entity;
				// Edit access is requested for both object kinds. Subtype-specific attributes are
				// added to the rule before the object is loaded.
				ActAttributeRule rule = new ActAttributeRule();
				rule.Add(AccessLevel.Edit);
				ReportUnloadSimple reportUnloadSimple = (object)entity as ReportUnloadSimple;
				if (reportUnloadSimple != null)
				{
					rule.Add(ReportUnloadSimple.FilterType);
					rule.Add(ReportUnloadSimple.FilterTypeTemp);
					reportUnloadSimple.AttachFilter(rule);
					reportUnloadSimple.Load();
					List<UserQuery> queries = new List<UserQuery>();
					// Source is either an expression, which is resolved through SourceQuery, or a
					// plain code that is looked up by its string form.
					AccessRightItem sourceQuery = Expression.IsExpression(reportUnloadSimple.Source)
						? UserQueryCatalog.FindByExpression(reportUnloadSimple.SourceQuery)
						: (AccessRightItem)UserQueryCatalog.Find(Convert.ToString(reportUnloadSimple.Source));
					if (sourceQuery != null)
					{
						sourceQuery.AddTo(queries);
					}
					// Parameters are resolved only when a query was found. If RESOLVE_USER_QUERIES
					// returns no dictionary, the method returns and the server process never
					// starts.
					if (queries.Count > 0)
					{
						Process resolveProcess = new Process("RESOLVE_USER_QUERIES", (object)queries);
						Dictionary<string, AccessRightItem> dictionary = resolveProcess.Execute().GetResult(resolveProcess) as Dictionary<string, AccessRightItem>;
						if (dictionary == null)
						{
							return;
						}
						unloadProcess.SafeSetParameter("ClientParameters", dictionary);
					}
				}
				else
				{
					UnloadableReport unloadableReport = (object)entity as UnloadableReport;
					if (unloadableReport != null)
					{
						// These paths set what Refresh loads: the template's child nodes, the
						// report access field with edit rights, and the fields' filters, groupings
						// and result values and formats. They match the paths in GetUserQueries,
						// but here they start from Reports.
						rule.AddPath(new AccessList(new AccessRightItem[] { UnloadableReport.TemplateNode, ReportNode.Children }));
						rule.AddPath(new AccessList(new AccessRightItem[] { UnloadableReport.Reports, ReportField.AccessField, AccessLevel.Edit }));
						rule.AddPath(new AccessList(new AccessRightItem[] { UnloadableReport.Reports, ReportField.Fields, FilterOperator.Default }));
						rule.AddPath(new AccessList(new AccessRightItem[] { UnloadableReport.Reports, ReportField.Fields, FilterOperator.Nested, ReportFieldKind.Grouping, GroupingKind.Default, SortKind.Default, new ConstantValue("RaldaVia.GENERIC_REPORT_GROUPBY"), GroupByKind.Default }));
						rule.AddPath(new AccessList(new AccessRightItem[] { UnloadableReport.Reports, ReportField.Fields, FilterOperator.Nested, ReportFieldKind.Grouping, GroupingKind.Default, SortKind.Default, new ConstantValue("RaldaVia.STATIC_GROUPS"), StaticGroupKind.Default }));
						rule.AddPath(new AccessList(new AccessRightItem[] { UnloadableReport.Reports, ReportField.Fields, FilterOperator.Nested, ReportFieldKind.Result, ResultKind.Value }));
						rule.AddPath(new AccessList(new AccessRightItem[] { UnloadableReport.Reports, ReportField.Fields, FilterOperator.Nested, ReportFieldKind.Result, ResultKind.Format }));
						unloadableReport.AttachFilter(rule);
						unloadableReport.Refresh(false);
						List<UserQuery> reportQueries = unloadableReport.Parameters.GetUserQueryParametersOnly(false);
						// Where-clause values that are expressions are skipped. Plain codes are
						// looked up in the catalog, and the queries found are appended to the
						// report's own query parameters.
						foreach (ReportNode whereClause in unloadableReport.WhereClause)
						{
							if (!Expression.IsExpression(whereClause.Value))
							{
								QueryCollection whereQuery = (QueryCollection)UserQueryCatalog.Find(Convert.ToString(whereClause.Value));
								if (whereQuery != null)
								{
									whereQuery.AddTo(reportQueries);
								}
							}
						}
						Dictionary<string, AccessRightItem> parameters = UserQueryDialog.Resolve(reportQueries);
						// A null result stops the run only when there were queries to resolve.
						// With an empty list the run goes on and ClientParameters is set to null.
						if (parameters == null && reportQueries.Count > 0)
						{
							return;
						}
						unloadProcess.SafeSetParameter("ClientParameters", parameters);
					}
				}
				// A folder is asked for only when an output folder is set and the output file name
				// is an expression.
				if (!EString.IsNullOrEmpty(unloadItem.OutputFolder) && Expression.IsExpression(unloadItem.OutputFileName))
				{
					FolderBrowserDialog folderDialog = new FolderBrowserDialog();
					NameValueCollection appSettings = ConfigurationManager.AppSettings;
					// The last chosen folder is read from the app settings to preselect the
					// dialog. After OK it is written back, so the next run starts there; Cancel
					// returns without starting the unload.
					string savePath = (appSettings == null) ? null : appSettings["ReportUnloadClientProcessPath"];
					if (savePath != null && !string.IsNullOrEmpty(savePath))
					{
						folderDialog.SelectedPath = savePath;
					}
					folderDialog.Description = "Укажите путь для выгрузки результата...";
					if (folderDialog.ShowDialog() == DialogResult.OK)
					{
						AppSettingsWriter.Save(ConfigurationManager.AppSettings, "ReportUnloadClientProcessPath", folderDialog.SelectedPath);
						unloadProcess.AddParameter("SAVE_PATH", folderDialog.SelectedPath);
					}
					else
					{
						return;
					}
				}
				unloadProcess.ShowLoadBarWhileProcess(true, true, false, 1500, "Формирование выгрузки...");
				// The process runs on the server with the main form as owner, and this method
				// returns at once. OnUnloadCompleted is called when the process finishes.
				unloadProcess.ExecuteOnServer(RaldaVia.Client.UserInterface.MainForm.Form, new CompletionCallback(OnUnloadCompleted), new SendRequestSettings(ShowMessageHandler.ServerMessageEvent), null);
				return;
			}

			if (name == "COMMAND_OPEN_FORM")
			{
				// If the entity is null or its form code matches neither form, nothing opens, but
				// the load bar is still hidden.
				IForm form = null;
				if (entity != null)
				{
					string formCode = Convert.ToString(entity.FormCode);
					if (formCode == "IXRARIX.REPORT_UNLOAD_SIMPLE")
					{
						form = new ReportUnloadFormSimple();
					}
					else if (formCode == "IXRARIX.REPORT_UNLOAD_GENERIC")
					{
						form = new ReportUnloadFormGeneric();
					}
				}
				if (form != null)
				{
					FormManager.InitializeForm(form, entity);
					process.AddProcessToEnd(FormManager.OpenFormProcess(form, true));
				}
				process.ShowLoadBarWhileProcess(false);
				return;
			}

			if (name == "GenerateAndSaveReport")
			{
				SavableReport savableReport = (object)entity as SavableReport;
				if (savableReport != null)
				{
					// The REPORT_CREATE result must be a Process whose object is ReportResults.
					// Any other shape means nothing is saved.
					Process createProcess = new Process("REPORT_CREATE", (BusinessObject)savableReport);
					Process createdProcess = createProcess.Execute().GetResult(createProcess) as Process;
					if (createdProcess != null)
					{
						ReportResults reportResults = createdProcess.GetObject() as ReportResults;
						if (reportResults != null)
						{
							foreach (ReportResult result in reportResults)
							{
								// Each result becomes a new saved file record. The file name is
								// also used as the title, and the current user is set as author.
								SavedReportFile savedFile = (SavedReportFile)(object)Factory.GetInstance("IXRARIX.REPORT_SAVED_FILE", true);
								savedFile.FileData.Value = result.Content;
								savedFile.FileName.Value = result.FileName;
								savedFile.Title.Value = result.FileName;
								savedFile.SetAuthor(UserContext.CurrentUserId);
								savedFile.Save();
							}
						}
					}
				}
				else
				{
					GenericReport genericReport = (object)entity as GenericReport;
					if (genericReport != null)
					{
						// Only the access field attributes are loaded before the templates are
						// read.
						genericReport.AttachFilter(new ActAttributeRule());
						genericReport.AttributeRule.AddPath(new AccessList((AccessLevel)ReportField.AccessField));
						genericReport.Load();
						// The array is sized to the template count. With more than one template it
						// is replaced by the user's choice; for example, picking 2 of 3 templates
						// gives an array of length 2. With one template, slot 0 is filled; with
						// none, a message is shown and the method stops.
						ReportTemplate[] templates = new ReportTemplate[genericReport.ReportTemplates.Count];
						if (genericReport.ReportTemplates.Count > 1)
						{
							GenericReportTemplateChooseForm templateChooseForm = new GenericReportTemplateChooseForm(genericReport.ReportTemplates);
							if (templateChooseForm.ShowDialog() == DialogResult.OK)
							{
								templates = (ReportTemplate[])templateChooseForm.GetSelectedTemplates();
								if (templates.Length == 0)
								{
									CustomMessageBox.Show("Не выбран не один из предложенных шаблонов", "Формирование шаблона", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
									return;
								}
							}
							else
							{
								return;
							}
						}
						else if (genericReport.ReportTemplates.Count == 1)
						{
							templates.SetValue(genericReport.ReportTemplates[0], 0);
						}
						else
						{
							CustomMessageBox.Show("Отчет не имеет шаблона!", "Формирование шаблона", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return;
						}
						List<UserQuery> userQueries = GetUserQueries(genericReport);
						Dictionary<string, AccessRightItem> queryParameters = UserQueryDialog.Resolve(userQueries);
						if (queryParameters == null && userQueries.Count > 0)
						{
							return;
						}
						// An empty dictionary is substituted here, so the generator never gets
						// null parameters.
						if (queryParameters == null)
						{
							queryParameters = new Dictionary<string, AccessRightItem>();
						}
						// Results are generated on the client from the report's entity list and
						// the chosen templates.
						ReportResults generatedResults = (ReportResults)ReportGenerator.GenerateReportResults(genericReport.GetEntityList(), templates, queryParameters, false, null);
						if (generatedResults != null)
						{
							foreach (ReportResult result in generatedResults)
							{
								// Unlike the SavableReport branch, each result is also handed to
								// SaveAttachment before it is stored as a saved report record.
								AttachmentHelper.SaveAttachment(result.FileName, result.Content, AttachmentHelper.RemoteLoadType, false, false);
								SavedReportFile savedFile = (SavedReportFile)(object)Factory.GetInstance("IXRARIX.REPORT_SAVED_FILE", true);
								savedFile.FileData.Value = result.Content;
								savedFile.FileName.Value = result.FileName;
								savedFile.Title.Value = result.FileName;
								savedFile.SetAuthor(UserContext.CurrentUserId);
								savedFile.Save();
							}
						}
					}
				}
				// The load bar is hidden after both branches, and also when the entity is neither
				// type.
				process.ShowLoadBarWhileProcess(false);
				return;
			}

			if (name == "OpenSavedReport")
			{
				process.ShowLoadBarWhileProcess(false);
				// The entity is cast without a type check. AddContextMenuItems offers this command
				// only for SavedReportFile objects.
				SavedReportFile savedReport = (SavedReportFile)(object)entity;
				savedReport.AttachFilter(new ActAttributeRule());
				// The content and the full path are loaded. When the file data is empty, nothing
				// is passed to SaveAttachment.
				savedReport.AttributeRule.Add(SavedReportFile.ContentField);
				savedReport.AttributeRule.Add(PathKind.Full);
				savedReport.Load();
				if (!savedReport.FileData.IsEmpty)
				{
					AttachmentHelper.SaveAttachment(Convert.ToString(savedReport.FileName), (byte[])savedReport.FileData.Value, AttachmentHelper.RemoteLoadType, false, false);
				}
			}
		}

		/// <summary>
		/// Shown when the server unload finishes. The process output is not inspected.
		/// </summary>
		private void OnUnloadCompleted(Process process, ProcessOutput result)
		{
			CustomMessageBox.Show("Все отчеты успешно сформированы!", "Выгрузка отчетов", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Loads the field filters, groupings and results with Refresh(false) after attaching the
		/// rule, so that CollectUserQueries can see them.
		/// </summary>
		private List<UserQuery> GetUserQueries(ReportField report)
		{
			ActAttributeRule rule = new ActAttributeRule();
			rule.AddPath(new AccessList(new AccessRightItem[] { ReportField.Fields, FilterOperator.Default }));
			rule.AddPath(new AccessList(new AccessRightItem[] { ReportField.Fields, FilterOperator.Nested, ReportFieldKind.Grouping, GroupingKind.Default, SortKind.Default, new ConstantValue("RaldaVia.GENERIC_REPORT_GROUPBY"), GroupByKind.Default }));
			rule.AddPath(new AccessList(new AccessRightItem[] { ReportField.Fields, FilterOperator.Nested, ReportFieldKind.Grouping, GroupingKind.Default, SortKind.Default, new ConstantValue("RaldaVia.STATIC_GROUPS"), StaticGroupKind.Default }));
			rule.AddPath(new AccessList(new AccessRightItem[] { ReportField.Fields, FilterOperator.Nested, ReportFieldKind.Result, ResultKind.Value }));
			rule.AddPath(new AccessList(new AccessRightItem[] { ReportField.Fields, FilterOperator.Nested, ReportFieldKind.Result, ResultKind.Format }));
			report.AttachFilter(rule);
			report.Refresh(false);
			return CollectUserQueries(report);
		}

		public void AddContextMenuItems(MenuNode menu, BusinessObject entity, string name, ActionContext context)
		{
			// Only the generate-and-save button depends on the setting flag. The other items are
			// added whenever their type matches.
			if (addGenerateAndSaveButton)
			{
				if ((object)entity is SavableReport || (object)entity is GenericReport)
				{
					menu.AddItem(MenuButton.Create("Сформировать и сохранить", "GenerateAndSaveReport"), null, null);
				}
			}
			if ((object)entity is SavedReportFile)
			{
				// Three standard items are hidden for saved files before the open command is
				// added.
				menu.HideItem(BusinessObject.Expertise2);
				menu.HideItem(BusinessObject.ObjectDeleted);
				menu.HideItem(BusinessObject.Monitor);
				menu.AddItem(MenuButton.Create("Открыть сохранённый отчёт", "OpenSavedReport"), null, null);
			}
			if ((object)entity is UnloadProcessItem)
			{
				// Adds the command that starts the ReportUnloadClientProcess branch of
				// ProcessClientSide.
				menu.AddItem(MenuButton.Create("Запустить выгрузку", "ReportUnloadClientProcess"), null, null);
			}
		}
	}
}
