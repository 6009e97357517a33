/*
 * Loads an account's files for a process whose object is SchetLoadData. Prepare bulk-copies every
 * load file into a temporary database and schema and requests a transaction. Execute holds a lock
 * keyed by SchetID, runs the main stored procedure with SchetID, type and worker parameters, then
 * runs FLK checking and deletes older versions of the account. The lock is taken with Wait and
 * released with Set in a finally block, so it is freed on both success and exception.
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
using Configuration = IXRARIX.Entities.Configuration;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Entities.Holders;
using IXRARIX.Processes;
using RaldaVia.Common;
using RaldaVia.Server.Holders;

namespace IXRARIX.Server.Handlers.SchetLoadXml;

internal class SchetLoadBulkXmlHandler : BaseHandler
{
	/// <summary>
	/// Название процесса
	/// </summary>
	public const string ProcessName = "SchetLoadBulkXmlProcess";

	#region Holders

	/// <summary>
	/// Resolved in Initialize and passed to LoadFileDatasToSQLItems in Prepare, so Prepare depends
	/// on Initialize having run first.
	/// </summary>
	private ComponentInfo _tempFileHolder;

	#endregion

	#region BaseHandler

	public override void Initialize(ComponentInfo info)
	{
		base.Initialize(info);
		#region Holders

		_tempFileHolder = info.Provider.GetComponentInfo(TempFileHolder.Key);

		#endregion
	}

	/// <summary>
	/// Adds ProcessName to the base keys so this handler is registered for that process.
	/// </summary>
	public override List<ProcessKey> GetProcessKeys()
	{
		var result = base.GetProcessKeys();
		result.Add(new ProcessKey(ProcessName));
		return result;
	}

	/// <summary>
	/// Declares TempFileHolder as a dependency, matching the lookup done in Initialize.
	/// </summary>
	public override IList<ComponentKey> GetReferences()
	{
		var result = base.GetReferences();
		result.Add(TempFileHolder.Key);
		return result;
	}

	/// <summary>
	/// Objects that are not SchetLoadData are ignored here and no transaction is requested. The
	/// bulk copy runs whatever sld.IsBulk says, unlike the expertise-act handler, which checks
	/// IsBulk first.
	/// </summary>
	public override void Prepare(Process process, ProcessOutput processOutput)
	{
		//Выбираем объект
		if (process.Object is SchetLoadData sld)
		{
			sld.StatusSender?.Invoke(20, $"Загрузка {DataLoadUtils.GetProcessCaption(sld.Schet.DataName)}");
			var tempDb = Configuration.TempLoadDbName;
			// Falls back to the "dbo" schema when the TEMP_LOAD_SCHEME app setting is absent.
			var tempScheme = System.Configuration.ConfigurationManager.AppSettings["TEMP_LOAD_SCHEME"] ?? "dbo";

			BulkLoadFilesToDbProcess.Run(DataLoadUtils.LoadFileDatasToSQLItems(sld.LoadFiles, _tempFileHolder),
				tempDb,
				tempScheme);

			process.NeedTransaction = true;
		}
	}

	public override void Execute(Process process, ProcessOutput processOutput)
	{
		//Выбираем объект
		if (process.Object is SchetLoadData sld)
		{
			// Wait and the Set in the finally block share the SchetID key, so two loads of the
			// same account run one at a time.
			SchetReestrProcessHandler.SchetBDLocker.Wait(sld.Schet.SchetID.Value);
			try
			{
				var num = 1;
				sld.StatusSender?.Invoke(60, "Обработка данных...");
				//Подготавливаем параметры для вызова хранимой процедуры
				var spParams = new List<IDbDataParameter>
				{
					Parser.Current.CreateParameter(sld.Schet.SchetID.Description, "SchetID", sld.Schet.SchetID.Value),
					Parser.Current.CreateParameter("type", sld.Schet.DataIndex, System.Data.DbType.Int32)
				};

				IAttributeDescription workerIdDesription = BaseObject.GetAttributeDescription(
					WORKER._Entity,
					new Path(WORKER.siaWorkerID));
				// The locally configured worker takes precedence; otherwise the
				// "WorkerDiagrammProcess" parameter is used if it is a WORKER. If neither exists,
				// the Worker parameter gets a null value.
				var currentWorker = LocalConfiguration.CurrentWorker ?? process.GetParameter("WorkerDiagrammProcess") as WORKER;
				spParams.Add(Parser.Current.CreateParameter(
					workerIdDesription,
					"Worker",
					currentWorker?.WorkerID?.Value));

				// A missing or unparsable "IsAdditional" value gives false; "True" gives true. Any
				// "SchetUpdateId" key then forces true whatever "IsAdditional" said.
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
					Procedure = sld.MainProcedure,
					IsBulkMode = sld.IsBulk,
					Parameters = spParams.ToDictionary(p => p.ParameterName, p => p),
					LoadErrors = sld.LoadErrors,
					FileName = sld.FileName,
					DataName = sld.Schet.DataName,
					Pio = sld.ProcessImportObject,
					StatusSender = sld.StatusSender,
					IsAdditional = isAdditionalBool
				});

#pragma warning disable 618
				// Uses Windows-1251 when the parameter is missing or is not an Encoding.
				Encoding encoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding
								?? IesConst.Encoding.Windows1251;
#pragma warning restore 618
				//Запускаем ФЛК контроль
				var flk_result = DataLoadUtils.FLKProcessing(
					DataLoadUtils.GetPartOfPathSchet(sld.Schet.DataName, sld.SchetData),
					sld.SchetLoadHistory,
					encoding,
					sld.LoadErrors);
				// A null FLK result counts as success. On failure the exception carries the
				// result, the finally block still releases the lock, and no success output is
				// written.
				if (flk_result is not null && !flk_result.Success)
				{
					throw new QueueResultException(flk_result, null, "Обнаружены ошибки при загрузке через процедуру");
				}

				//Запускаем процесс удаления старых версий
				if (sld.OldSchetIds != null)
				{
					sld.StatusSender?.Invoke(70, string.Format("Удаление старых версий счета реестра...", DataLoadUtils.GetProcessCaption(sld.Schet.DataName, num)));
					// For each old id, the load history is marked as reloaded, the SCHET of the
					// same DataIndex is loaded, and a kernel delete is run with IsFull = 1. An
					// empty list leaves IsReloaded unchanged.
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

				// The success result is stored under this process and carries the load history's
				// KernelId.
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

	#endregion
}
