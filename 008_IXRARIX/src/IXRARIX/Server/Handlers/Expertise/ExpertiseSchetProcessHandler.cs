/*
 * Runs the full technical expertise on a SCHET, choosing criteria groups by expertise type.
 * Prepare always asks ExpertiseMain to recreate the act and stores its result as the process
 * output.
 */
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Processes;
using IXRARIX.Server.Holders.Logging;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers.Expertise
{
	class ExpertiseSchetProcessHandler : BaseExpertiseProcessHandler
	{
		public static ComponentKey Key = new ComponentKey("IES", "ExpertiseSchetProcessHandler");

		public ExpertiseSchetProcessHandler()
		{ }

		public override List<ProcessKey> GetProcessKeys()
		{
			return new List<ProcessKey>() { new ProcessKey("ExpertiseSchet", "IES.SCHET") };
		}

		protected override Criteria GetCriteriaGroupsFilter(RaldaVia.Common.Process process)
		{
			Criteria crit = base.GetCriteriaGroupsFilter(process);
			// A run started from ReestrReMek or ReExpertiseSluch counts as a repeat expertise; a
			// missing parent name counts as a normal run.
			string parentName = (string)process.GetParameterValue("ParentProcessName");
			bool fromRepeatExpertise = parentName == "ReestrReMek" || parentName == "ReExpertiseSluch";
			// The types are joined with OR and added to the base filter as one group. Repeat runs
			// take only type 7; normal runs take 1, 2 and 6, plus 5 for an OMS_SCHET that is not a
			// TEMP_SCHET when IsCreateMedicalExpertiseByMek is on.
			Criteria typeCrit = new Criteria(ConditionType.Or);
			if (fromRepeatExpertise)
			{
				typeCrit.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand(7)));
			}
			else
			{
				typeCrit.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand(1)));
				typeCrit.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand(2)));
				if (process.Object is OMS_SCHET && !(process.Object is TEMP_SCHET) && CompanySettingsProcess.GetBoolParamValue("IsCreateMedicalExpertiseByMek"))
				{
					typeCrit.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand(5)));
				}
				typeCrit.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand(6)));
			}
			crit.Add(typeCrit);
			return crit;
		}

		public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			if ((process.Name == "ExpertiseSchet") && (process.Object is SCHET))
			{
				SCHET schet = process.Object as SCHET;
				LogObject logObjAttr = new LogObject(schet.DataName, schet.PrimaryKey, null);
				using (MedicalExpertiseLogContext log = GetLogContext(process, logObjAttr))
				{
					try
					{
						process.SetProcesStatus(0, "Подготовка фильтров для проведения МЭК счёту");
						// The recreate argument is fixed to true here, while the by-group handler
						// reads it from ReCreateActParam.
						processOutput[process] = ExpertiseMain(schet, process, true);
					}
					catch (Exception e)
					{
						string mess = @"Ошибка при проведении технической экспертизы счёта";
						log.LogError(e, mess);
						throw new Exception(mess, e);
					}
				}
			}
		}
	}
}
