/*
 * Runs the FLK-type technical expertise on the account held by a PROCESS_OBJECT_SCHET and turns
 * the result into a queue result. The criteria filter adds expertise type 0 to the base filter,
 * and Prepare passes the account to the shared ExpertiseMain with act recreation on. An act
 * returned by the expertise is turned into an answer; a null result counts as success without one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.LogFile;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using IXRARIX.Server.Holders;
using IXRARIX.Server.Expertise;
using IXRARIX.Server.Holders.Logging;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using GEst.Server.Processing;
using System.Collections.Concurrent;
using GEst.Processes;
using System.Diagnostics;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Extensions;
using RaldaVia.Extensions.Lexem;
using RaldaVia.Server.ProcessTaskExtensions;
using RaldaVia.Diagnostics;


namespace IXRARIX.Server.Handlers.Expertise
{
	class ExpertiseSchetAsFlkProcessHandler : BaseExpertiseProcessHandler
    {
		public static ComponentKey Key = new ComponentKey("IES", "ExpertiseSchetAsFlkProcessHandler");

		public ExpertiseSchetAsFlkProcessHandler()
		{ }

		public override List<ProcessKey> GetProcessKeys()
		{
			return new List<ProcessKey>() { new ProcessKey("ExpertiseSchetAsFlkProcessName", "IES.PROCESS_OBJECT_SCHET") };
		}

		protected override Criteria GetCriteriaGroupsFilter(RaldaVia.Common.Process process)
		{
			Criteria crit = base.GetCriteriaGroupsFilter(process);
			crit.Add(CRITERIA_GROUP.sichExpertiseType.Equality(new ConstOperand(0)));
			return crit;
		}

		public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			// Nothing happens unless the process name, the object type and a non-null account all
			// match.
			if ((process.Name == "ExpertiseSchetAsFlkProcessName") && (process.Object is PROCESS_OBJECT_SCHET) && ((process.Object as PROCESS_OBJECT_SCHET).Schet != null))
			{
				PROCESS_OBJECT_SCHET obj = process.Object as PROCESS_OBJECT_SCHET;
				SCHET schet = obj.Schet;
				LogObject logObjAttr = new LogObject(schet.DataName, schet.PrimaryKey, null);
				using (MedicalExpertiseLogContext log = GetLogContext(process, logObjAttr))
				{
					try
					{
						process.SetProcesStatus(0, "Подготовка фильтров для проведения МЭК");

						object forProcOutput = ExpertiseMain(schet, process, true);

						switch (forProcOutput)
						{
							case SCHET_ACT actFromTemplate:
								QueueResult generationResult = GenerateAnswerFromActProcess.Run(actFromTemplate, obj, ExpertiseIsolationLevel);
								processOutput[process] = generationResult;
								// When answer generation fails, diagram processing is told to stop
								// and the account is deleted.
								if (!generationResult.Success)
								{
									processOutput["TERMINATE_DIAGRAM_PROCESSING"] = true;
									schet.Delete();
								}
								break;

							case null:
								// With no act there is nothing to answer, so success is reported
								// against the load history's kernel id.
								processOutput[process] = new IXRARIX.Entities.QueueResult(obj.LoadHistory.KernelId) { Success = true };
								break;

							case MEDICAL_REQUEST _:
							// A MEDICAL_REQUEST or any other result type throws, and the catch
							// below wraps that exception too, so callers see it as the inner
							// exception of the generic error.
							default:
								throw new NotImplementedException($"Процесс {process.Name} не поддерживает работу с реэкспертизой");

						}
					}
					catch (Exception e)
					{
						string mess = @"Ошибка при проведении технической экспертизы счёта по критериям ФЛК";
						log.LogError(e, mess);
						throw new Exception(mess, e);
					}
				}
			}
		}
	}
}
