/*
 * Loads expertise-act XML for a process whose object is SmoExpertiseActLoadData, choosing one of
 * two paths from IsBulk. In bulk mode, Prepare stages the files into a temporary database and
 * Execute then calls the main procedure once. Otherwise Execute calls each file's own procedure
 * with its XML text. Both paths finish with FLK checking. There is no lock and no deletion of old
 * versions. The Worker parameter is the current worker's id, or a DBNull Guid when there is none.
 */
using System.Data;
using System.Text;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Parsing;
using GEst.Server;
using IXRARIX.Entities;
using Configuration = IXRARIX.Entities.Configuration;
using RaldaVia.Common;
using RaldaVia.Server.Holders;

namespace IXRARIX.Server.Handlers.SchetLoadXml;

internal class SmoExpertiseActLoadXmlHandler : BaseHandler
{
	/// <summary>
	/// Название процесса
	/// </summary>
	public const string ProcessName = "SmoExpertiseActLoadXmlProcess";

	#region Holders

	/// <summary>
	/// Resolved in Initialize and used only by the bulk staging in Prepare.
	/// </summary>
	private ComponentInfo _tempFileHolder;

	#endregion

	public override void Initialize(ComponentInfo info)
	{
		base.Initialize(info);
		#region Holders

		_tempFileHolder = info.Provider.GetComponentInfo(TempFileHolder.Key);

		#endregion
	}

	public override List<ProcessKey> GetProcessKeys()
	{
		var result = base.GetProcessKeys();
		result.Add(new ProcessKey(ProcessName, null));
		return result;
	}

	public override IList<ComponentKey> GetReferences()
	{
		var result = base.GetReferences();
		result.Add(TempFileHolder.Key);
		return result;
	}

	/// <summary>
	/// A transaction is requested in both modes; staging happens only when IsBulk is true.
	/// </summary>
	public override void Prepare(Process process, ProcessOutput processOutput)
	{
		//Выбираем объект
		if (process.Object is SmoExpertiseActLoadData smoData)
		{
			if (smoData.IsBulk)
			{
				smoData.StatusSender?.Invoke(20, $"Загрузка {DataLoadUtils.GetProcessCaption(smoData.SmoExpAct.DataName)}");
				var tempDb = Configuration.TempLoadDbName;
				var tempScheme = System.Configuration.ConfigurationManager.AppSettings["TEMP_LOAD_SCHEME"] ?? "dbo";

				BulkLoadFilesToDbProcess.Run(DataLoadUtils.LoadFileDatasToSQLItems(smoData.LoadFiles, _tempFileHolder),
					tempDb,
					tempScheme);
			}
			process.NeedTransaction = true;
		}
	}

	public override void Execute(Process process, ProcessOutput processOutput)
	{
		//Выбираем объект
		if (process.Object is SmoExpertiseActLoadData smoData)
		{
			// Stays 0, so each file reports a progress of 20.
			var num = 0;
			// Must take the same path that Prepare chose. Both read IsBulk from the same LoadData
			// dictionary.
			if (!smoData.IsBulk)
			{
				foreach (LoadFileData xmlData in smoData.LoadFiles)
				{
					//Подготавливаем параметры для вызова хранимой процедуры
					var spParams = new List<IDbDataParameter>
					{
						Parser.Current.CreateParameter("ActID", smoData.SmoExpAct.SmoexpertiseactID.Value, System.Data.DbType.Guid),
						Parser.Current.CreateParameter("xml", xmlData._xml, System.Data.DbType.AnsiString)
					};
					// Unlike the account handlers, there is no fallback to a process parameter;
					// without a current worker a typed DBNull Guid is sent.
					if (LocalConfiguration.CurrentWorker != null)
					{
						spParams.Add(Parser.Current.CreateParameter(LocalConfiguration.CurrentWorker.WorkerID.Description, "Worker",
							LocalConfiguration.CurrentWorker.WorkerID.Value));
					}
					else
					{
						spParams.Add(Parser.Current.CreateParameter("Worker", System.DBNull.Value, System.Data.DbType.Guid));
					}

					smoData.StatusSender?.Invoke(20 + num * 40,
						$"Загрузка {DataLoadUtils.GetProcessCaption(smoData.SmoExpAct.DataName, num)}");

					//Загружаем данные
					DataLoadUtils.DBLoadRun(new DataLoadUtils.DBLoadRunOptions()
					{
						Procedure = xmlData._procedureName,
						IsBulkMode = false,
						Parameters = spParams.ToDictionary(p => p.ParameterName, p => p),
						LoadErrors = smoData.LoadErrors,
						FileName = smoData.FileName,
						DataName = smoData.SmoExpAct.DataName,
						Pio = smoData.ProcessImportObject,
						StatusSender = smoData.StatusSender
					});
				}
			}
			else
			{
				// The bulk path sends no xml parameter and calls MainProcedure once, with
				// IsBulkMode true here.
				smoData.StatusSender?.Invoke(60, "Обработка данных...");
				var spParams = new List<IDbDataParameter>
				{
					Parser.Current.CreateParameter("ActID", smoData.SmoExpAct.SmoexpertiseactID.Value, System.Data.DbType.Guid)
				};

				if (LocalConfiguration.CurrentWorker != null)
				{
					spParams.Add(Parser.Current.CreateParameter(LocalConfiguration.CurrentWorker.WorkerID.Description, "Worker",
						LocalConfiguration.CurrentWorker.WorkerID.Value));
				}
				else
				{
					spParams.Add(Parser.Current.CreateParameter("Worker", System.DBNull.Value, System.Data.DbType.Guid));
				}

				//Загружаем данные
				DataLoadUtils.DBLoadRun(new DataLoadUtils.DBLoadRunOptions()
				{
					Procedure = smoData.MainProcedure,
					IsBulkMode = smoData.IsBulk,
					Parameters = spParams.ToDictionary(p => p.ParameterName, p => p),
					LoadErrors = smoData.LoadErrors,
					FileName = smoData.FileName,
					DataName = smoData.SmoExpAct.DataName,
					Pio = smoData.ProcessImportObject,
					StatusSender = smoData.StatusSender
				});
			}
#pragma warning disable 618
			Encoding encoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding
								?? IesConst.Encoding.Windows1251;
#pragma warning restore 618
			//Запускаем ФЛК контроль
			var flk_result = DataLoadUtils.FLKProcessing(string.Empty, smoData.LoadHistory, encoding, smoData.LoadErrors);
			if (flk_result is not null && !flk_result.Success)
			{
				throw new QueueResultException(flk_result, null, "Обнаружены ошибки при загрузке через процедуру");
			}

			// The success result is keyed by this process and carries the load history's KernelId.
			processOutput[process] = new QueueResult(smoData.LoadHistory.KernelId)
			{
				Success = true,
			};
		}
	}
}
