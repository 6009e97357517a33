/*
 * Handles the ReloadSchet process by sending the stored file of each requested SCHET back through
 * the import pipeline and reporting the outcome. Prepare loads the SCHET records for the given ids
 * with their display name and file name. It sorts each record as having no file, empty content, or
 * being reloaded. For each reloaded record it builds a PROCESS_IMPORT_OBJECT whose import record
 * depends on the entity type, then starts the import. BuildSchetSummary turns the three lists into
 * text, which goes to web API callers as a process result and to other callers as a client message
 * box. Queue results from the started imports become the process output.
 */
using RaldaVia.Common;
using RaldaVia.Entities;
using System;
using System.Linq;
using IXRARIX.Entities.Holders;
using GEst.Common;
using GEst.Expression;
using GEst.Parsing;
using IXRARIX.Entities.Processes;
using GEst.Common.UI;
using GEst.Entities;
using IXRARIX.Processes;
using System.Collections.Generic;
using System.Text;

namespace IXRARIX.Server.Handlers
{
	class ReloadSchetProcessHandler : BaseHandler
	{
		public static ComponentKey Key = new ComponentKey("IES", "ReloadSchetProcessHandler");

		public override List<ProcessKey> GetProcessKeys()
		{
			var list = new List<ProcessKey>();
			list.Add(new ProcessKey("ReloadSchet", null));
			return list;
		}

        /// <summary>
        /// Sections appear in the order no file, empty file, reloaded, and an empty list produces
        /// no section, so three empty lists yield an empty string. Each section is a header with
        /// its count, one '- ' line per entry, and a blank line; for example, two reloaded entries
        /// give a header ending in (2) followed by two lines.
        /// </summary>
        String BuildSchetSummary(List<String> schetsWithEmptyFile, List<String> schetsWOSchetFile, List<String> schetsForReload)
        {
			StringBuilder result = new StringBuilder();
			var dict = new Dictionary<string, List<string>>()
			{
				{"Счета без файлов", schetsWOSchetFile },
				{"Счета с пустыми файлами", schetsWithEmptyFile },
				{"Счета отправленные на перезагрузку", schetsForReload },
			};

			foreach(var section in dict)
            {
				string sectionName = section.Key;
				List<string> sectionRecords = section.Value;

				if (sectionRecords.Count > 0)
                {
					result.AppendLine($"{sectionName} ({sectionRecords.Count}):");
					foreach (String schetInfo in section.Value)
					{
						result.AppendLine($"- {schetInfo}");
					}
					result.AppendLine();
				} 
				
			}

			return result.ToString();
        }

		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			if (process.Name == "ReloadSchet")
			{
				// process.Object must be a list of SCHET ids and FromWebApi must be a Boolean,
				// otherwise the cast or ToArray call throws.
				List<Guid> schetIds = process.Object as List<Guid>;
				Boolean fromWebApi = (Boolean)process.GetParameter("FromWebApi");
				Query query = new Query("IES.SCHET", new Criterion(IXRARIX.Entities.SCHET.siaSchetID, new ConstOperand(schetIds.ToArray()), CriterionOperator.In));
				query.ReturnAttributes = new PathsCollection(BaseObject.SSDisplayName);
				query.ReturnAttributes.Add(new Path(IXRARIX.Entities.SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
				QueryResult queryResult = query.Run();

				List<String> schetsWithEmptyFile = new List<string>();
				List<String> schetsForReload = new List<string>();
				List<String> schetsWOSchetFile = new List<string>();

				Dictionary<string, IXRARIX.Entities.SingleResult> singleResults = new Dictionary<string, IXRARIX.Entities.SingleResult>();
				List<IXRARIX.Entities.QueueResult> queueResults = new List<IXRARIX.Entities.QueueResult>();
				foreach (IXRARIX.Entities.SCHET schet in queryResult)
				{
					byte[] content = null;
					var piObject = (IXRARIX.Entities.PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
					// Records with no linked file, or whose file content comes back null, are only
					// listed and are not imported.
					if (schet.SchetFile == null)
					{
						schetsWOSchetFile.Add($"{schet.DisplayName} ({schet.SchetID.Value})");
						continue;
					}
					content = RaldaVia.Processes.GetFileContentProcess.Run(schet.SchetFile);
					if (content == null)
					{
						schetsWithEmptyFile.Add($"{schet.DisplayName} ({schet.SchetID.Value})");
						continue;
					}

					piObject.LoadFile(content, false);
					piObject.Filename.Value = System.IO.Path.GetFileName(schet.SchetFile.Name.Value);
					piObject.LoadFrom.Value = 0;
					piObject.User = IXRARIX.Entities.LocalConfiguration.CurrentUser;
					piObject.LoadType.Value = 0;


					// For entity types other than these four, no import record is assigned here.
					switch (schet.Description.Name)
					{
						case "IES.OMS_SCHET":
							piObject.ImportRecord = IXRARIX.Entities.Holders.ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName("OmsSchetImport");
							break;
						case "IES.MTR_SCHET_IN":
						case "IES.MTR_SCHET_CORRECT":
							piObject.ImportRecord = IXRARIX.Entities.Holders.ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName("MtrSchetInImport");
							break;
						case "IES.MTR_SCHET_LPU":
							piObject.ImportRecord = IXRARIX.Entities.Holders.ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName("MtrSchetLpuImport");
							break;
					}

					// The record is listed as reloaded before the import runs, so it appears even
					// when the import returns no queue result.
					schetsForReload.Add($"{schet.DisplayName} ({schet.SchetID.Value})");
					var queueResult = IXRARIX.Processes.ImportDataProcess.RunWithDefaultDeployer(piObject);
					if (queueResult != null) queueResults.Add(queueResult);
				}

				String schetSummary = BuildSchetSummary(schetsWithEmptyFile, schetsWOSchetFile, schetsForReload);

				if (fromWebApi)
					new ProcessResultInfo("Статистика по перезагружаемым счетам: " + schetSummary + ".").DefineFor(processOutput);
				else
				{
					ClientMessageBoxInfo messageBoxInfo = new ClientMessageBoxInfo();
                    messageBoxInfo.Text = schetSummary;
                    messageBoxInfo.Icon = MessageBoxIcon.Information;
                    messageBoxInfo.Caption = "Статистика по перезагружаемым счетам";
                    messageBoxInfo.Buttons = MessageBoxButtons.OK;

                    Process clientProcess = new Process("GenerateMessageBoxOnClient", messageBoxInfo);

                    processOutput[clientProcess] = clientProcess;
                }

				// The process output is set only if at least one import returned a queue result.
				if (queueResults.Count > 0)
				{
					processOutput[process] = new IXRARIX.Entities.QueueResultList(queueResults);
				}
			}
		}

	}
}
