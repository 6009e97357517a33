using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GEst.Authentication;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// Plan and fact volumes: the plan cut's exclusions (ExcludeFromCutHandler) run by the server's process
	/// dispatch on objects kept in its store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class PlanAndFactTests
	{
		static PlanAndFactTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void StartServer(ComponentKey key, Type handler)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var starter = new ModuleStarter();
			starter.AddComponent(key, handler);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static T Insert<T>(T bo) where T : BaseObject
		{
			KernelInsertProcess.Create(bo).Run();
			return bo;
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
