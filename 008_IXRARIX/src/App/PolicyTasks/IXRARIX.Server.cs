/*
 * Registers one process definition and, when run for that process, sweeps IES.POLICY_TASK rows
 * whose IDs are not in the Guid array the process carries. Type 1 tasks are fetched and passed on
 * in one call with a remove subtype. Type 0 tasks are grouped into IES.STOP_LIST records keyed by
 * a value read through each task's policy, stamped with one shared time and logged to a background
 * process. GetTaskAttributes supplies the attributes for both queries, and AddPolicyPaths extends
 * them for the stop-list query. GetPolicyPackOutput reads one output value from the integration
 * queue.
 */
using System;

namespace App.PolicyTasks;

internal class PolicyTaskProcessor : ProcessCore.ProcessHandlerBase
{
	public override System.Collections.Generic.List<ProcessModel.ProcessDescriptor> GetProcessDefinitions()
	{
		// Starts from the list the base call returns, so earlier definitions are kept and this one
		// is appended after them.
		System.Collections.Generic.List<ProcessModel.ProcessDescriptor> definitions = Services2.bag.lnb(this);
		definitions.Add(new ProcessModel.ProcessDescriptor("PolicyTaskProcess", null));
		return definitions;
	}

	public override void ExecuteProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
	{
		// The sweep runs only when this check against the registered name passes; any other
		// process returns with no effect.
		if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), "PolicyTaskProcess"))
		{
			// The cast requires the process payload to be a Guid array. Both queries exclude these
			// IDs with NotIn, so the tasks listed here are left untouched.
			System.Guid[] array = (System.Guid[])Services2.baj.lnu(process);
			QueryModel.EntityQuery removeQuery = new QueryModel.EntityQuery("IES.POLICY_TASK");
			__nc71d2f65224ae68d3ccae2a8.ConditionGroup removeConditions = new __nc71d2f65224ae68d3ccae2a8.ConditionGroup();
			Services2.ahp.iry(removeConditions, new FilterModel.FilterCondition(IXRARIX.Entities.POLICY_TASK.siaPolicyTaskID, new ValueModel.ConstantValue(array), a532ab431d3b4adaab882f8baa423dd3.ComparisonOperator.NotIn));
			Services2.ahp.iry(removeConditions, new FilterModel.FilterCondition(IXRARIX.Entities.POLICY_TASK.sichTaskType, new ValueModel.ConstantValue(1)));
			((QueryCore.QueryOptions)removeQuery).c16b78cc2bc44c88983800d29c893abb = removeConditions;
			Services2.ahr.isc(removeQuery, GetTaskAttributes());
			// Type 1 tasks are fetched and handed on in this single call with the remove subtype;
			// nothing else in this method touches them.
			Services2.czc.a26a1359aad8405db6230aba8f1b87f8(Services2.ahu.isi(removeQuery), IXRARIX.Processes.FOMS_HL7_A08_Process.SubTypes.SENDING_OUT_POLICY_WITH_ATTACHINIG__IES_POLICY_REMOVE);
			QueryModel.EntityQuery stopListQuery = new QueryModel.EntityQuery("IES.POLICY_TASK");
			__nc71d2f65224ae68d3ccae2a8.ConditionGroup stopListConditions = new __nc71d2f65224ae68d3ccae2a8.ConditionGroup();
			Services2.ahp.iry(stopListConditions, new FilterModel.FilterCondition(IXRARIX.Entities.POLICY_TASK.siaPolicyTaskID, new ValueModel.ConstantValue(array), a532ab431d3b4adaab882f8baa423dd3.ComparisonOperator.NotIn));
			Services2.ahp.iry(stopListConditions, new FilterModel.FilterCondition(IXRARIX.Entities.POLICY_TASK.sichTaskType, new ValueModel.ConstantValue(0)));
			((QueryCore.QueryOptions)stopListQuery).c16b78cc2bc44c88983800d29c893abb = stopListConditions;
			// The stop-list query also loads the issuing-point code and the SMO code through the
			// policy, and the grouping loop below reads them.
			Services2.ahr.isc(stopListQuery, AddPolicyPaths(GetTaskAttributes()));
			__n30d149901c42fb4f7d907eb4.QueryResult tasks = Services2.ahu.isi(stopListQuery);
			RaldaVia.Common.Process logProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
			// logProcess is started before the loop and run after it, and it collects one entry
			// per task in between.
			Services2.bah.d65d086f4ae44f028d22c7dce4af5539(logProcess, Background: true);
			System.Collections.Generic.Dictionary<string, IXRARIX.Entities.STOP_LIST> dictionary = new System.Collections.Generic.Dictionary<string, IXRARIX.Entities.STOP_LIST>();
			// The time is read once, so every new stop list and every task in this run carries the
			// same value.
			System.DateTime value = Services2.Clock.hmc();
			IXRARIX.Entities.STOP_LIST stopList = null;
			using (System.Collections.Generic.IEnumerator<Evaluation.EntityItem> enumerator = Services2.aie.a6db4d72e8194dd393872a65e1ee92e9(tasks))
			{
				while (Services2.EnumeratorOps.e12fb570ed3f4e35951e34699e44ebb7(enumerator))
				{
					IXRARIX.Entities.POLICY_TASK entity = (IXRARIX.Entities.POLICY_TASK)(object)enumerator.Current;
					// Tasks with the same key share one stop list, and only the first task with a
					// new key creates it. For example, two tasks with key A and one with key B
					// yield two stop lists.
					if (!dictionary.TryGetValue(Services2.DateFormatter.iuw(Services2.ajl.jcm(Services2.ajk.jch(Services2.cdi.ofj(entity)))), out stopList))
					{
						stopList = (IXRARIX.Entities.STOP_LIST)(object)Services2.anf.jou("IES.STOP_LIST", UseMock: true);
						Services2.DateWriter.irn(Services2.brk.nel(stopList), Services2.DateFormatter.iuw(Services2.ajl.jcm(Services2.ajk.jch(Services2.cdi.ofj(entity)))));
						// Writes "0" when the value reached through the policy is null or fails
						// the check.
						Services2.DateWriter.irn(Services2.brk.nem(stopList), (Services2.ckd.pbe(Services2.cdi.ofj(entity)) != null && !Services2.NullCheck.itq(Services2.cke.pbg(Services2.ckd.pbe(Services2.cdi.ofj(entity))))) ? Services2.ExceptionFormatter.hfp(Services2.DateFormatter.iuw(Services2.cke.pbg(Services2.ckd.pbe(Services2.cdi.ofj(entity))))) : "0");
						Services2.StringWriter2.irw(Services2.bri.e1e0ed2a99834366a7a335d1a8d548df(stopList), value);
						// text joins the two-digit month with a value derived from the year
						// string. For example, March gives a month part of "03".
						string text = Services2.FileNameBuilder.hqx(value.Month.ToString("00"), Services2.agm.inx(value.Year.ToString(), 2));
						// The value returned for "StopList-" plus text is formatted with at least
						// four digits, so 7 becomes "0007".
						string arg = Services2.xg.bcfaddd8aa30448fbc8d549cb42f43fa("{0:0000}", Services2.bbe.lpz("IES.STOP_LIST", Services2.xg.bcfaddd8aa30448fbc8d549cb42f43fa("StopList-{0}", text)));
						// The name joins "S", the two fields set above, text and arg, in that
						// order.
						Services2.DateWriter.irn(Services2.brk.c4256b969cce42b09e6f92038e9af96e(stopList), Services2.aqi.bcfaddd8aa30448fbc8d549cb42f43fa("S{0}{1}{2}{3}", Services2.DateFormatter.iuw(Services2.brk.nel(stopList)), Services2.DateFormatter.iuw(Services2.brk.nem(stopList)), text, arg));
						Services2.NumberWriter.lqc(Services2.cze.db326fd23f8e4719906d64a5f85397c9(stopList), 0);
						// The stop list is stored under the same key used for the lookup, so later
						// tasks with that key reuse it.
						dictionary.Add(Services2.DateFormatter.iuw(Services2.ajl.jcm(Services2.ajk.jch(Services2.cdi.ofj(entity)))), stopList);
					}
					if (stopList == null)
					{
						Services2.czf.qhf(entity, ResultModel.__n167e9edae725ad6cddb201f0.__ndf4774ca97e9725ce58099a8<IXRARIX.Entities.STOP_LIST>(stopList, null));
					}
					else
					{
						Services2.czf.qhf(entity, stopList);
					}
					// Each task is stamped with the same shared time as the stop lists.
					Services2.StringWriter2.irw(Services2.cdl.ofo(entity), value);
					// A value reached from the task is checked against "П022" first and then
					// "П021", which sets "2.4" or "2.2". Any other value leaves the field
					// unchanged.
					if (Services2.xd.hlt(Services2.DateFormatter.iuw(Services2.cdk.ofm(Services2.cdj.f376bd1b84184de483240987f22be8e4(entity))), "П022"))
					{
						Services2.DateWriter.irn(Services2.czg.qhh(entity), "2.4");
					}
					else if (Services2.xd.hlt(Services2.DateFormatter.iuw(Services2.cdk.ofm(Services2.cdj.f376bd1b84184de483240987f22be8e4(entity))), "П021"))
					{
						Services2.DateWriter.irn(Services2.czg.qhh(entity), "2.2");
					}
					Services2.ProcessLog.lov(logProcess, Services2.ProcessLogMessages.lop(entity));
				}
			}
			// Runs only after every task is handled, and it runs even when no task matched.
			Services2.ProcessRunner.jqp(logProcess);
		}
	}

	/// <summary>
	/// Builds a new list on each call, because AddPolicyPaths adds to the list it receives. Sharing
	/// one instance would leak the policy paths into the remove query.
	/// </summary>
	private a407dd9bf20f41339904d9ff5f2a29b2.AttributeList GetTaskAttributes()
	{
		a407dd9bf20f41339904d9ff5f2a29b2.AttributeList attributes = new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList();
		Services2.amj.jlo(attributes, IXRARIX.Entities.POLICY_TASK.sipInsuredPolicy);
		Services2.amj.jlo(attributes, IXRARIX.Entities.POLICY_TASK.sipR001ChangeReason);
		Services2.amj.jlo(attributes, IXRARIX.Entities.POLICY_TASK.sichStatus);
		Services2.amj.jlo(attributes, IXRARIX.Entities.POLICY_TASK.sichTaskType);
		Services2.amj.jlo(attributes, IXRARIX.Entities.POLICY_TASK.siaDateExecute);
		Services2.amj.jlo(attributes, IXRARIX.Entities.POLICY_TASK.siaDateCreate);
		return attributes;
	}

	/// <summary>
	/// Adds to the list it is given and returns that same list rather than a copy.
	/// </summary>
	private a407dd9bf20f41339904d9ff5f2a29b2.AttributeList AddPolicyPaths(a407dd9bf20f41339904d9ff5f2a29b2.AttributeList attributes)
	{
		Services2.aht.isg(attributes, new GEst.Expression.Path(IXRARIX.Entities.POLICY_TASK.sipInsuredPolicy, IXRARIX.Entities.INSURED_POLICY.sipIssuingPoint, IXRARIX.Entities.F013_ISSUING_POINT.siaCODPVP));
		Services2.aht.isg(attributes, new GEst.Expression.Path(IXRARIX.Entities.POLICY_TASK.sipInsuredPolicy, IXRARIX.Entities.INSURED_POLICY.sipSMO, IXRARIX.Entities.F002_SMO.siaSMOCOD));
		return attributes;
	}

	private string GetPolicyPackOutput()
	{
		string result = null;
		QueryModel.EntityQuery query = new QueryModel.EntityQuery("IES.INTEGRATION_QUEUE");
		Services2.amj.jlo(Services2.ahs.ise(query), IXRARIX.Entities.INTEGRATION_QUEUE.siaOutput);
		__nc71d2f65224ae68d3ccae2a8.ConditionGroup conditions = new __nc71d2f65224ae68d3ccae2a8.ConditionGroup();
		// Keeps only queue rows whose entity type is the one resolved from "IES.POLICY_PACK".
		Services2.ahp.iry(conditions, new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.INTEGRATION_QUEUE.sipEntityType, RaldaVia.Entities.ENTITIES.siaEntityID), new ValueModel.ConstantValue(Services2.ani.jpa(Services2.anh.joy("IES.POLICY_PACK")))));
		((QueryCore.QueryOptions)query).c16b78cc2bc44c88983800d29c893abb = conditions;
		((QueryCore.QueryOptions)query).__n58e7cf01fe189fda0e8957fa = 1;
		__n30d149901c42fb4f7d907eb4.QueryResult queryResult = Services2.ahu.isi(query);
		// The result stays null unless exactly one row comes back. Otherwise it is the first row's
		// output converted to a string.
		if (Services2.ahv.isl(queryResult) == 1)
		{
			result = Services2.DateFormatter.iuw(Services2.awd.bb34359a3bf8474291b85bf747c92a64((IXRARIX.Entities.INTEGRATION_QUEUE)(object)Services2.ahw.d6b53041bce3481bbc18feacfcd814fa(queryResult, 0)));
		}
		return result;
	}
}
