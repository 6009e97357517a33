/*
 * Packs a generic report definition, along with the values it refers to, into a process, and opens
 * a returned report in a viewer. CreateParts adds a menu command for GenericReportMain objects
 * that starts the "GenerateGenericReportFromVCRS" process. ExecuteProcess then loads the object
 * along a fixed set of property paths and serializes it into an ActionResult. It also attaches a
 * parameter dictionary that CollectUCOValues builds from the referenced objects. The
 * "ViewGenericReportFromVCRS" process rebuilds a GenericReport from the "Data" XML of a serialized
 * ActionResult and keeps the process on the client.
 */
namespace IXRARIX.Client
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using System.Windows.Forms;
	using GEst.Client;
	using GEst.Client.ClientModules;
	using GEst.Client.CommandManager;
	using RaldaVia.Common;
	using RaldaVia.Client;
	using IXRARIX.Entities;
	using RaldaVia.Client.Controls;
	using RaldaVia.Entities;
	using RaldaVia.Reporting;
	using RaldaVia.Expressions;
	using System.IO;
	using System.Xml;

	class VCRSClientModule : ClientModuleBase, IContractPartsCreator
	{
		public static bool IsLoaded
		{
			// The answer comes wholly from the shared ClientModulesProcessor for this fixed
			// identifier, so no instance of the module is needed.
			get { return ClientModulesProcessor.IsModuleLoaded(new ClientModuleIdentifier("IXRARIX", "ContractClientModule")); }
		}

		/// <summary>
		/// Registers no command handlers or features here; the only command this class adds comes
		/// from CreateParts.
		/// </summary>
		public override void InitializeModule(CommandHandlerCollection commands, Hashtable features)
		{

		}

		public override List<ClientAction> GetProcessActions()
		{
			// Starting from the base list keeps the actions that ClientModuleBase supplies.
			List<ClientAction> actions = base.GetProcessActions();

			// The second argument is the same key under which ExecuteProcess stores the serialized
			// ActionResult for this action.
			actions.Add(new ClientAction("GenerateGenericReportFromVCRS", "RaldaVia.GENERIC_REPORT_MAIN"));

			// The view action has no such key; its input arrives as the process object string.
			actions.Add(new ClientAction("ViewGenericReportFromVCRS", null));

			return actions;
		}

		public override void ExecuteProcess(Process process, ProcessOutput processOutput)
		{
			string type = process.Name;

			if (type == "GenerateGenericReportFromVCRS")
			{

				// The process object must be a GenericReportMain, or the cast throws before
				// anything is set; CreateParts only offers the command for that type.
				GenericReportMain grm = (GenericReportMain)process.Object;

				ReportParameterList report = new ReportParameterList();

				// Each entry is a property path from the report root downward: name, report type,
				// identifiers and their settings, authors, additional parameters and data sources.
				// These are the branches CollectUCOValues later walks.
				report.Add(new ReportParameterOR(NamedObject.NameMetadata));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.ReportTypeMetadata, NamedObject.NameMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.ReportTypeMetadata, ReportType.CategoryMetadata, ReportCategory.TitleMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.ReportTypeMetadata, ReportType.CodeMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.IdentificatorForReportIDMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.SortOrderMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, NamedObject.NameMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.AuthorMetadata, ReportUser.DisplayNameMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, NamedObject.NameMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, NamedObject.NameMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, ParameterContainer.AuthorMetadata, ReportUser.DisplayNameMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, AdditionalParameterContainer.ItemsMetadata, NamedObject.NameMetadata }));
				// Group-by and static-group items are picked out of the additional parameter
				// container by ParameterKey, so these paths reach into the item stored under that
				// key.
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, AdditionalParameterContainer.ItemsMetadata, new ParameterKey("RaldaVia.GENERIC_REPORT_GROUPBY"), ObjectParameter.ObjectValueMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, AdditionalParameterContainer.ItemsMetadata, new ParameterKey("RaldaVia.GENERIC_REPORT_GROUPBY"), ObjectParameter.ObjectTypeMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, AdditionalParameterContainer.ItemsMetadata, new ParameterKey("RaldaVia.GENERIC_REPORT_GROUPBY"), ObjectParameter.CaptionMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, AdditionalParameterContainer.ItemsMetadata, new ParameterKey("RaldaVia.STATIC_GROUPS"), StaticParameter.StaticParamObjectMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, AdditionalParameterContainer.ItemsMetadata, new ParameterKey("RaldaVia.STATIC_GROUPS"), StaticParameter.GroupNameMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, AdditionalParameterContainer.ItemsMetadata, new ParameterKey("RaldaVia.STATIC_GROUPS"), StaticParameter.CaptionMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, AdditionalParameterContainer.ItemsMetadata, GenericReportAdditionalParameter.NameMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, AdditionalParameterContainer.ItemsMetadata, GenericReportAdditionalParameter.ParameterTypeMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportAdditionalParamsMetadata, GenericReportAdditionalParam.AdditionalParamsMetadata, AdditionalParameterContainer.ItemsMetadata, GenericReportAdditionalParameter.SortOrderMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportDataSourcesMetadata, GenericReportDataSource.SourceObjectMetadata }));
				report.Add(new ReportParameterOR(new ParameterValue[] { GenericReportMain.IdentificatorsMetadata, GenericReportMainIdentificators.ReportSettingsMetadata, GenericReportSettings.GenericReportDataSourcesMetadata, GenericReportDataSource.AliasMetadata }));

				grm.SetReportParameters(report);
				// Loading after the paths are set lets CollectUCOValues find the referenced
				// objects; static and object values that are still unloaded are skipped there.
				grm.Load(true, true);

				// The XML snapshot is taken after loading, so it holds whatever the paths brought
				// in.
				string reportXml = new ObjectSerializer().Serialize(grm);

				// The result carries the object's ID and the report XML and is serialized into the
				// process further down.
				ActionResult result = ActionResult.Create("GENERIC_REPORT");
				result.SetGuid("ObjectID", (Guid)grm.ObjectID);
				result.SetString("Report", reportXml);

				try
				{
					List<DataRow> rows = CollectUCOValues(grm);
					Dictionary<string, ParameterValue> prms = DataRow.ToParameterValues(rows);

					// When the collected rows give no parameter set, the process ends here without
					// setting "Params" or the serialized report, and is kept from the server.
					if (prms == null && rows.Count > 0)
					{
						process.SendOnServer = false;
						return;
					}

					// With zero collected rows, an empty dictionary is still sent as "Params"
					// rather than stopping the process.
					if (prms == null)
					{
						prms = new Dictionary<string, ParameterValue>();
					}

					process.SetParameterValue("Params", prms);
				}
				catch (Exception ex)
				{
					// A failure while collecting is reported but does not stop the process:
					// "Params" may stay unset while the serialized result is still attached below.
					ExceptionHandler.Catch(ex);
				}

				process.SetParameterValue("RaldaVia.GENERIC_REPORT_MAIN", ActionResult.Serialize(result, ActionResult.SerializationMode.Default));

				// Returning here keeps the view branch from running; SendOnServer keeps whatever
				// value it already had.
				return;
			}

			if (type == "ViewGenericReportFromVCRS")
			{
				// process.Object must be the serialized ActionResult string; its "Data" value
				// holds the report XML.
				ActionResult ar = ActionResult.Parse((string)process.Object, ActionResult.SerializationMode.Default);

				GenericReport gr = new GenericReport();

				// Both readers are disposed as soon as ReadXml has consumed the XML.
				using (StringReader str = new StringReader(ar.GetValue("Data")))
				{
					using (XmlReader xr = XmlReader.Create(str))
					{
						gr.ReadXml(xr);
					}
				}

				if (gr != null)
				{
					GenericReportViewerForm grvf = new GenericReportViewerForm(gr);
					// The form is opened through a separate COMMAND_OPEN_FORM process.
					Process prp = new Process("COMMAND_OPEN_FORM", grvf);
					prp.Run();
				}

				// The view action is handled entirely on the client.
				process.SendOnServer = false;
			}
		}

		/// <summary>
		/// Only GenericReportMain objects get the command; context and requestType are not
		/// consulted. The command name matches the process name that ExecuteProcess handles.
		/// </summary>
		public void CreateParts(CommandHandlerCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
			if (bo is GenericReportMain)
			{
				collection.Add((CommandHandler)DropDownMenuCommand.CreateMainMenuCommand("Выполнить на ЦС", "GenerateGenericReportFromVCRS"), null, null);
			}
		}

		/// <summary>
		/// Gathers data rows for the objects the loaded report references into one dictionary keyed
		/// by row key, so a later row with the same key replaces an earlier one. For example, if an
		/// identifier yields a row with key "A" and an object parameter later yields another "A",
		/// only the second is returned.
		/// </summary>
		private static List<DataRow> CollectUCOValues(GenericReportMain grm)
		{
			// This list collects identifier rows across all identificators and is reused as the
			// result list at the end.
			List<DataRow> tables = new List<DataRow>();

			Dictionary<string, ParameterValue> values = new Dictionary<string, ParameterValue>();

			foreach (GenericReportMainIdentificators gri in grm.GenericReportMainIdentificators)
			{
				if (!gri.IdentificatorForReportID.IsNull)
				{
					// Fill appends to the list without clearing it, so each pass also re-stores
					// the rows of earlier identificators. These can overwrite values stored under
					// the same key by data sources or parameters in between.
					DataRow.Fill((ParameterValue)(ObjectReference)ObjectSerializer.ResolveKey(gri.IdentificatorForReportID.Key), tables);
					foreach (DataRow t in tables)
					{
						values[t.Key] = (ParameterValue)t;
					}
				}

				foreach (BusinessObject obj in gri.ReportSettings.GenericReportDataSources)
				{
					var gds = (GenericReportDataSource)obj;

					if (!gds.SourceObject.IsEmpty)
					{
						// Only the first filled row is used, stored under the data source's own ID
						// key rather than the row key. If Fill adds no row, dataRows[0] throws and
						// the caller's catch reports it.
						List<DataRow> dataRows = new List<DataRow>(1);
						DataRow.Fill((ParameterValue)(ObjectReference)ObjectSerializer.ResolveKey(gds.SourceObjectID.Key), dataRows);
						values[gds.DataSourceID.Key] = (ParameterValue)dataRows[0];
					}
				}

				foreach (BusinessObject dt in gri.ReportSettings.GenericReportAdditionalParams)
				{
					foreach (BusinessObject gap in ((GenericReportAdditionalParam)dt).AdditionalParams.GetItems())
					{
						GenericReportAdditionalParameter gp1 = (GenericReportAdditionalParameter)gap;

						// Items that are neither static nor object parameters add nothing.
						if (gp1 is StaticParameter)
						{
							var param = (StaticParameter)gp1;

							// A static object that is unloaded or null is skipped, so no rows are
							// filled for it.
							if (!param.StaticParamObject.IsUnloaded && !param.StaticParamObject.IsNull)
							{
								List<DataRow> prms = new List<DataRow>();
								DataRow.Fill((ParameterValue)(ObjectReference)ObjectSerializer.ResolveKey(param.StaticParamObject.Key), prms);
								foreach (DataRow row in prms)
								{
									values[row.Key] = (ParameterValue)row;
								}
							}
						}
						else if (gp1 is ObjectParameter)
						{
							var param = (ObjectParameter)gp1;

							// Like static parameters, unloaded or null object values are skipped.
							if (!param.ObjectValue.IsUnloaded && !param.ObjectValue.IsNull)
							{
								List<DataRow> prms = new List<DataRow>();
								DataRow.Fill((ParameterValue)(ObjectReference)ObjectSerializer.ResolveKey(param.ObjectValue.Key), prms);
								foreach (DataRow row in prms)
								{
									values[row.Key] = (ParameterValue)row;
								}
							}
						}
					}
				}
			}

			// The list is emptied and refilled from the dictionary, giving one row per distinct
			// key; the order follows the dictionary's enumeration, not the order of collection.
			tables.Clear();

			// The foreach casts each stored ParameterValue back to DataRow.
			foreach (DataRow dr in values.Values)
			{
				tables.Add(dr);
			}

			return tables;
		}
	}
}
