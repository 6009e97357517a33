/*
 * Runs the technical expertise on a SCHET using only the criteria groups the caller picked. The
 * filter replaces the base filter with an IN over the chosen group IDs, and Prepare passes the
 * ReCreateActParam choice to ExpertiseMain, logging and wrapping any failure.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Entities;
using GEst.Common.Fields;
using IXRARIX.Server.Holders.Logging;
using GEst.LogFile;



namespace IXRARIX.Server.Handlers.Expertise
{
	class ExpertiseSchetByGroupProcessHandler : BaseExpertiseProcessHandler
	{
		public static ComponentKey Key = new ComponentKey("IES", "ExpertiseSchetByGroupProcessHandler");

		public ExpertiseSchetByGroupProcessHandler()
		{ }

		public override List<ProcessKey> GetProcessKeys()
		{
			return new List<ProcessKey>() { new ProcessKey("ExpertiseSchetByGroup", "IES.SCHET") };
		}

		protected override Criteria GetCriteriaGroupsFilter(RaldaVia.Common.Process process)
		{
			// The CriteriaGroupsList parameter must be set, and each item is cast to
			// CRITERIA_GROUP; two chosen groups, for example, give an IN over two GUIDs.
			IList<BaseObject> lst = (process.GetParameterValue("CriteriaGroupsList") as IList<BaseObject>);
			Guid[] guids = new Guid[lst.Count];
			for (int i = 0; i < guids.Length; i++)
			{
				guids[i] = ((CRITERIA_GROUP)lst[i]).CriteriaGroupID.Value;
			}
			Criteria crit = new Criteria();
			crit.Add(new Criterion(CRITERIA_GROUP.siaCriteriaGroupID, new ConstOperand(guids), CriterionOperator.In));
			return crit;
		}

		public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			// Other process names or object types are ignored without output.
			if ((process.Name == "ExpertiseSchetByGroup") && (process.Object is SCHET))
			{
				SCHET schet = process.Object as SCHET;
				LogObject logObjAttr = new LogObject(schet.DataName, schet.PrimaryKey, null);
				using (MedicalExpertiseLogContext log = GetLogContext(process, logObjAttr))
				{
					try
					{
						process.SetProcesStatus(0, "Подготовка фильтров для проведения МЭК по группам");
						// The client sends ReCreateActParam as the string "true" or "false"; a missing one is treated as false.
						string reCreateActParam = process.GetParameterValue("ReCreateActParam") as string;
						bool recreate = reCreateActParam != null && reCreateActParam.Equals("true", StringComparison.InvariantCultureIgnoreCase);
						processOutput[process] = ExpertiseMain(schet, process, recreate);
					}
					catch (Exception e)
					{
						string mess = @"Ошибка при проведении технической экспертизы счёта по группам критерий";
						log.LogError(e, mess);
						throw new Exception(mess, e);
					}
				}
			}
		}
	}
}
