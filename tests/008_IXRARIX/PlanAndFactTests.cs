using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GEst.Authentication;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Processes;
using IXRARIX.Processes.PlanFact;
using IXRARIX.Server;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// Plan and fact volumes: the plan sections' holder, the regrouping of fact periods, the plan cut's rests and its
	/// exclusions (ExcludeFromCutHandler) run by the server's process dispatch on objects kept in its store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class PlanAndFactTests
	{
		static PlanAndFactTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		/// <summary>The database's stored procedures: the names of those called.</summary>
		private class Procedures : BaseHandler
		{
			public readonly List<string> Called = new List<string>();

			public override List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey(ExecStoredProcedureProcess.Name, null));
				return keys;
			}

			public override void Execute(Process process, ProcessOutput processOutput)
			{
				Called.Add((string)process.GetParameterValue("ParamSPName"));
			}
		}

		private static ModuleStarter StartServer(ComponentKey key, Type handler, BaseHandler database = null)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			if (database != null)
				ProcessManager.AddHandler(database);
			var starter = new ModuleStarter();
			starter.AddComponent(key, handler);
			if (handler == typeof(PlanSectionHolder))
			{
				starter.AddComponent(IXRARIX.Server.Handlers.FactCalculation.UpdatePlanClassificationStructureProcessHandler.Key, typeof(IXRARIX.Server.Handlers.FactCalculation.UpdatePlanClassificationStructureProcessHandler));
				starter.AddComponent(IXRARIX.Server.Handlers.ExecuteRawSqlCommandProcessHandler.Key, typeof(IXRARIX.Server.Handlers.ExecuteRawSqlCommandProcessHandler));
			}
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			return starter;
		}

		/// <summary>The entity type record of an entity of schema IES.</summary>
		private static ENTITIES Entity(string name)
		{
			var schema = Insert(SCHEMAS.GetInstance(true, new Apartment()));
			schema.Name.Value = "IES";
			var entity = ENTITIES.GetInstance(true, new Apartment());
			entity.EntityID.Value = BaseObject.GetObjectDescription("IES." + name).Index;
			entity.EntName.Value = name;
			entity.Schema = schema;
			return Insert(entity);
		}

		private static PLAN_SECTION Section(string name, DateTime begin, DateTime? end)
		{
			var section = PLAN_SECTION.GetInstance(true, new Apartment());
			section.Name.Value = name;
			section.DateBegin.Value = begin;
			if (end != null)
				section.DateEnd.Value = end.Value;
			section.Entities = Entity("PLAN_DICTIONARY");
			section.ClassificationSettingEntity = Entity("PLAN_DICTIONARY_SETTING");
			return Insert(section);
		}

		[Fact]
		public void PlanSectionsInForceAreHeldByEntityAndNameTheirSettingsLink()
		{
			var database = new Procedures();
			var starter = StartServer(PlanSectionHolder.Key, typeof(PlanSectionHolder), database);
			Section("прошлый", DateTime.Today.AddYears(-2), DateTime.Today.AddYears(-1));
			Section("ранний", DateTime.Today.AddMonths(-6), null);
			Section("текущий", DateTime.Today.AddMonths(-1), DateTime.Today);
			Section("будущий", DateTime.Today.AddDays(1), null);
			var holder = (PlanSectionHolder)starter.GetComponent(PlanSectionHolder.Key);
			database.Called.Clear();

			holder.Load();

			// of the sections in force on the day, the one begun last is held for the entity
			Assert.Equal("текущий", holder.GetPlanSections().Single().Name.Value);
			// the database structure is brought in line with the sections as the holder starts
			Assert.Equal(new[] { "sp_PlanClassificationPrepare" }, database.Called);
			var link = ResolveClassificationSettingLink.Run(PLAN_DICTIONARY._Entity);
			Assert.Equal(BaseObject.GetObjectDescription(PLAN_DICTIONARY._Entity).Index, link.OdIndex);
			Assert.Equal(PLAN_DICTIONARY.lPlanDictionarySetting, link.LinkName);
		}

		private static T Insert<T>(T bo) where T : BaseObject
		{
			KernelInsertProcess.Create(bo).Run();
			return bo;
		}

		/// <summary>The grouping of plan and fact (its work is SQL): the flags and period it was asked for.</summary>
		private class Grouping : BaseHandler
		{
			public readonly List<Process> Asked = new List<Process>();

			public override List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey(GroupAndConnectPlanFactProcess.Name, null));
				return keys;
			}

			public override void Execute(Process process, ProcessOutput processOutput)
			{
				Asked.Add(process);
			}
		}

		[Fact]
		public void RegroupingAfterRecalculationTakesTheSettingsPeriodAndTheCutsState()
		{
			var grouping = new Grouping();
			var starter = StartServer(IXRARIX.Server.Handlers.FactCalculation.RecalculateFactPeriodsProcessHandler.Key,
				typeof(IXRARIX.Server.Handlers.FactCalculation.RecalculateFactPeriodsProcessHandler), grouping);
			var settings = new IXRARIX.Server.Holders.PlanFactCalculation.FactCalcSettingHolder();

			// no setting: nothing is regrouped and the user is told
			settings.Load();
			var none = new Process("RecalculateFactPeriodsProcess").Run();
			Assert.Empty(grouping.Asked);
			Assert.Equal("Не найдена настройка факта для перегруппировки значений",
				none.Keys.OfType<Guid>().Select(k => none[k]).OfType<Process>().Select(p => ((ClientMessageBoxInfo)p.Object).Text).Single());

			// a closed setting whose cut is final: the whole period, without transitions
			var cut = PLAN_CUT_DICTIONARY.GetInstance(true, new Apartment());
			cut.Status.Value = (int)IXRARIX.Entities.PlanFact.PlanCutStatus.Final;
			var closed = FACT_CALC_SETTING.GetInstance(true, new Apartment());
			closed.IsClosed.Value = true;
			closed.PeriodYear.Value = 2024;
			closed.PeriodValue.Value = 14;
			closed.PlanCutDictionary = Insert(cut);
			Insert(closed);
			settings.Load();
			new Process("RecalculateFactPeriodsProcess").Run();
			var asked = grouping.Asked.Single();
			Assert.Equal(2024, asked.Object);
			Assert.Equal(2, asked.GetParameterValue(GroupAndConnectPlanFactProcess.QuarterParam));
			Assert.Equal((int)(GroupingFlags.Full | GroupingFlags.NoTransitions), asked.GetParameterValue(GroupAndConnectPlanFactProcess.GroupingFlagsParam));
			Assert.Equal((int)(InclusivePeriod.Start | InclusivePeriod.End), asked.GetParameterValue(GroupAndConnectPlanFactProcess.InclusivePeriodParam));

			// an open setting is preferred: from the period's start only
			var open = FACT_CALC_SETTING.GetInstance(true, new Apartment());
			open.IsClosed.Value = false;
			open.PeriodYear.Value = 2024;
			open.PeriodValue.Value = 6;
			Insert(open);
			settings.Load();
			new Process("RecalculateFactPeriodsProcess").Run();
			asked = grouping.Asked.Last();
			Assert.Equal(6, asked.GetParameterValue(GroupAndConnectPlanFactProcess.MonthParam));
			Assert.Equal((int)GroupingFlags.Full, asked.GetParameterValue(GroupAndConnectPlanFactProcess.GroupingFlagsParam));
			Assert.Equal((int)InclusivePeriod.Start, asked.GetParameterValue(GroupAndConnectPlanFactProcess.InclusivePeriodParam));
		}

		[Fact]
		public void ThePlanCutRefusesWhatACaseWouldTakeBeyondTheRestOfAControlledField()
		{
			Apartment.ResetRoot();
			var cutId = Guid.NewGuid();
			var rests = new IXRARIX.Server.Handlers.PlanCut.RestValueCalcList(cutId, new List<IXRARIX.Server.Handlers.PlanCut.Mapper>(),
				new Dictionary<(int level, string keyField), IXRARIX.Server.Handlers.PlanCut.Mapper>());
			var key = new IXRARIX.Server.Handlers.PlanCut.RestKey(1, new[] { (new GEst.Expression.Path(ITEM_FACT.sipPlanClassificationNoFk), 1, (object)Guid.NewGuid()) });
			var controlled = new IXRARIX.Server.Handlers.PlanCut.RestFieldByLevel(1, "Sum", key, new[] { 1 });
			var uncontrolled = new IXRARIX.Server.Handlers.PlanCut.RestFieldByLevel(1, "Count", key, new[] { 1 });
			var fact = BaseObject.GetObjectDescription(SCHET_ITEM_FAKT_SLUCH._Entity);
			KernelId first = new KernelId(fact, Guid.NewGuid()), second = new KernelId(fact, Guid.NewGuid()), third = new KernelId(fact, Guid.NewGuid());

			Assert.False(rests.Cut(first, controlled, 5, 60m, true, rest: 100m));
			// 50 more would leave the plan below zero: refused, and the rest stays 40
			Assert.True(rests.Cut(second, controlled, 5, 50m, true));
			Assert.False(rests.Cut(third, controlled, 5, 30m, true));
			// a field out of the volume control only counts down, past zero
			Assert.False(rests.Cut(first, uncontrolled, null, 150m, false, rest: 100m));
			Assert.Throws<ArgumentException>(() => rests.Cut(first, new IXRARIX.Server.Handlers.PlanCut.RestFieldByLevel(1, "Other", key, new[] { 1 }), null, 1m, true, rest: 1m));

			var item = Assert.Single(rests.GetCutItems(new Apartment()));
			Assert.Equal(second.ObjectId, item.SchetItemFakt.PrimaryKey);
			Assert.Equal(cutId, item.PlanCutDictionary.PrimaryKey);
			Assert.Equal(5, item.F014DenyReason.PrimaryKey);
			Assert.Equal(100m, item.Rest.Value);
			Assert.Equal(10m, item.CalcRest.Value);
		}

		private static PLAN_CUT_ITEM CutItem(PLAN_CUT_DICTIONARY cut, int reason, int? lastReason = null)
		{
			var item = PLAN_CUT_ITEM.GetInstance(true, new Apartment());
			item.PlanCutDictionary = cut;
			item.CutReason.Value = reason;
			if (lastReason != null)
			{
				var history = Insert(PLAN_CUT_ITEM_HISTORY.GetInstance(true, new Apartment()));
				history.CutReason.Value = lastReason.Value;
				item.Fields[PLAN_CUT_ITEM.sipLastPlanCutItemHistory].Value = history;
			}
			return Insert(item);
		}

		private static PLAN_CUT_ITEM Stored(PLAN_CUT_ITEM item)
		{
			return Apartment.Root.GetObjects(PLAN_CUT_ITEM._Entity).Cast<PLAN_CUT_ITEM>().SingleOrDefault(o => Equals(o.PrimaryKey, item.PrimaryKey));
		}

		private static ProcessOutput Run(string name, PLAN_CUT_DICTIONARY cut, params PLAN_CUT_ITEM[] items)
		{
			var process = new Process(name, items.Select(i => i.PlanCutItemID.Value).ToList());
			process.SetParameterValue("Entity", PLAN_CUT_ITEM.EntityName);
			process.SetParameterValue("PlanCutDictionaryID", cut.PlanCutDictionaryID.Value);
			return process.Run();
		}

		[Fact]
		public void ExcludingCutItemsMarksThemExcludedByTheUserAndTellsTheClient()
		{
			StartServer(IXRARIX.Server.ExcludeFromCutHandler.Key, typeof(IXRARIX.Server.ExcludeFromCutHandler));
			var cut = Insert(PLAN_CUT_DICTIONARY.GetInstance(true, new Apartment()));
			var otherCut = Insert(PLAN_CUT_DICTIONARY.GetInstance(true, new Apartment()));
			var cutByPlan = CutItem(cut, 2);
			var ofOtherCut = CutItem(otherCut, 2);
			var user = new ConnectedUser("planner");
			var principal = Thread.CurrentPrincipal;
			Thread.CurrentPrincipal = user;
			try
			{
				Run("ExcludeFromCutGrouped", cut, cutByPlan, ofOtherCut);
			}
			finally
			{
				Thread.CurrentPrincipal = principal;
			}

			Assert.Equal(3, Stored(cutByPlan).CutReason.Value);
			// only the items of the cut named are excluded
			Assert.Equal(2, Stored(ofOtherCut).CutReason.Value);
			var notice = (KernelProcess)user.TakeSentProcesses().Single(p => p.Name == NotifyObjectsChangedProcess.Name).Object;
			Assert.Equal(new object[] { cut.PlanCutDictionaryID.Value }, notice["ExcludeFromCutGrouped"][PLAN_CUT_DICTIONARY._Entity].ToArray());
		}

		[Fact]
		public void CancellingAnExclusionRestoresTheLastReasonOrDropsTheItem()
		{
			StartServer(IXRARIX.Server.ExcludeFromCutHandler.Key, typeof(IXRARIX.Server.ExcludeFromCutHandler));
			var cut = Insert(PLAN_CUT_DICTIONARY.GetInstance(true, new Apartment()));
			var withHistory = CutItem(cut, 3, lastReason: 1);
			var withoutHistory = CutItem(cut, 3);
			var notExcluded = CutItem(cut, 2);

			Run("CancelExcludeFromCutGrouped", cut, withHistory, withoutHistory, notExcluded);

			Assert.Equal(1, Stored(withHistory).CutReason.Value);
			Assert.Null(Stored(withoutHistory));
			Assert.Equal(2, Stored(notExcluded).CutReason.Value);
		}
	}
}
