/*
 * Loads an account for a SchetLoadData process without bulk staging. Prepare only requests a
 * transaction. Execute holds the per-SchetID lock and calls each load file's own stored procedure,
 * passing that file's XML text as a parameter, with one DBLoadRun per file. When all files are
 * loaded, it runs FLK checking once and deletes older account versions, as the bulk handler does.
 * On a PostgreSQL dialect an extra in/out parameter is added before each call.
 */
using System.Data;
using System.Text;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Parsing;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using Configuration = GEst.Server.Configuration;
using IXRARIX.Entities.Common_Classes;
using Npgsql;
using NpgsqlTypes;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers.SchetLoadXml;

internal class SchetLoadDirectXmlHandler : BaseHandler
{
	/// <summary>
	/// Название процесса
	/// </summary>
	public const string ProcessName = "SchetLoadDirectXmlProcess";

	public override List<ProcessKey> GetProcessKeys()
	{
		var result = base.GetProcessKeys();
		result.Add(new ProcessKey(ProcessName));
		return result;
	}

	/// <summary>
	/// Does no data work; it only asks for a transaction for SchetLoadData objects.
	/// </summary>
	public override void Prepare(Process process, ProcessOutput processOutput)
	{
		//Выбираем объект
		if (process.Object is SchetLoadData)
		{
			process.NeedTransaction = true;
		}
	}

	public override void Execute(Process process, ProcessOutput processOutput)
	{
		//Выбираем объект
		if (process.Object is SchetLoadData sld)
		{
			// The Set in the finally block releases this lock even when a file load or the FLK
			// check throws.
			SchetReestrProcessHandler.SchetBDLocker.Wait(sld.Schet.SchetID.Value);
			try
			{
				var num = 0;
				// Each file gets new parameter objects, and ToDictionary keyed by ParameterName
				// throws on duplicate names, so every parameter name must be unique.
				foreach (LoadFileData xmlData in sld.LoadFiles)
				{
					//Подготавливаем параметры для вызова хранимой процедуры
					var spParams = new List<IDbDataParameter>
					{
						Parser.Current.CreateParameter(sld.Schet.SchetID.Description, "SchetID", sld.Schet.SchetID.Value),
						Parser.Current.CreateParameter("xml", xmlData._xml, System.Data.DbType.AnsiString),
						Parser.Current.CreateParameter("type", sld.Schet.DataIndex, System.Data.DbType.Int32)
					};

					IAttributeDescription workerIdDesription = BaseObject.GetAttributeDescription(
						WORKER._Entity,
						new Path(WORKER.siaWorkerID));
					var currentWorker = LocalConfiguration.CurrentWorker ?? process.GetParameter("WorkerDiagrammProcess") as WORKER;
					spParams.Add(Parser.Current.CreateParameter(
						workerIdDesription,
						"Worker",
						currentWorker?.WorkerID?.Value));

					// Configuration here is GEst.Server.Configuration. Only the exact string
					// "POSTGRE" adds the ErrorFLK parameter.
					if (Configuration.SqlDialect == "POSTGRE")
					{
						//Для генерации файла из базы необходимо добавить две модификации
						AddInOutParameters(spParams);
					}

					// Progress is 20 + num * 40; with num at 0 this reports 20 for every file.
					sld.StatusSender?.Invoke(20 + num * 40,
						$"Загрузка {DataLoadUtils.GetProcessCaption(sld.Schet.DataName, num)}");
					// IsAdditional follows the same rule as in the bulk handler: a parsed
					// "IsAdditional" value or false, forced to true by any "SchetUpdateId". It is
					// recomputed per file from the same SchetData.
					if (!(sld.SchetData.TryGetValue("IsAdditional", out var isAdditionalStr)
						  && bool.TryParse(isAdditionalStr, out var isAdditionalBool)))
					{
						isAdditionalBool = false;
					}

					if (sld.SchetData.ContainsKey("SchetUpdateId"))
					{
						isAdditionalBool = true;
					}

					//Загружаем данные
					DataLoadUtils.DBLoadRun(new DataLoadUtils.DBLoadRunOptions()
					{
						Procedure = xmlData._procedureName,
						IsBulkMode = false,
						Parameters = spParams.ToDictionary(p => p.ParameterName, p => p),
						LoadErrors = sld.LoadErrors,
						FileName = sld.FileName,
						DataName = sld.Schet.DataName,
						Pio = sld.ProcessImportObject,
						StatusSender = sld.StatusSender,
						MultiFile = sld.MultiFile,
						XmlFileName = xmlData._filename,
						IsAdditional = isAdditionalBool
					});
				}

#pragma warning disable 618
				Encoding encoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding
								?? IesConst.Encoding.Windows1251;
#pragma warning restore 618
				//Запускаем ФЛК контроль
				var flk_result = DataLoadUtils.FLKProcessing(
					DataLoadUtils.GetPartOfPathSchet(sld.Schet.DataName, sld.SchetData),
					sld.SchetLoadHistory,
					encoding,
					sld.LoadErrors);
				// A null FLK result counts as success. A failure throws, and the finally block
				// releases the lock.
				if (flk_result is not null && !flk_result.Success)
				{
					throw new QueueResultException(flk_result, null, "Обнаружены ошибки при загрузке через процедуру");
				}

				//Запускаем процесс удаления старых версий
				if (sld.OldSchetIds != null)
				{
					// Each old id marks the history as reloaded and runs a full kernel delete of
					// that SCHET.
					sld.StatusSender?.Invoke(70, string.Format("Удаление старых версий счета реестра...", DataLoadUtils.GetProcessCaption(sld.Schet.DataName, num)));
					foreach (Guid sc in sld.OldSchetIds)
					{
						TraceWrapper.WriteLine($"Счёт удалён: {sc}", "Критерии удаления", RaldaVia.Common.Logging.LogLevel.Info);
						sld.SchetLoadHistory.IsReloaded.Value = true;
						SCHET sc_del = (SCHET)BaseObject.GetInstance(sld.Schet.DataIndex, sc);
						Process p = KernelDeleteProcess.Create(sc_del);
						p.SetParameterValue("Params", new System.Collections.Hashtable() { { "IsFull", 1 } });
						p.Run();
					}
				}

				// The success result is keyed by this process and carries the history's KernelId.
				processOutput[process] = new QueueResult(sld.SchetLoadHistory.KernelId)
				{
					Success = true,
				};
			}
			finally
			{
				SchetReestrProcessHandler.SchetBDLocker.Set(sld.Schet.SchetID.Value);
			}
		}
	}

	#region Support methods

	/// <summary>
	/// Adds a nullable Npgsql text parameter named ErrorFLK with InputOutput direction and an
	/// empty-string initial value, so the procedure can return text through it. This requires the
	/// Npgsql provider.
	/// </summary>
	private static void AddInOutParameters(List<IDbDataParameter> spParams)
	{
		var paramErrorFLK = new NpgsqlParameter("ErrorFLK", NpgsqlDbType.Text)
		{
			Direction = ParameterDirection.InputOutput,
			IsNullable = true,
			Value = string.Empty
		};
		spParams.Add(paramErrorFLK);
	}

	#endregion
}
