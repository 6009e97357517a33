using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using IXRARIX.Entities.ViewModels;
using IXRARIX.Server.Handlers;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The expertise and act handlers run by the server's process dispatch on objects kept in its store, added as
	/// components under their keys, as SchemaServerStarter adds them.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ExpertiseActsTests
	{
		static ExpertiseActsTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void StartServer(params Type[] handlers)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new GEst.Processes.KernelProcessHandler());
			var starter = new ModuleStarter();
			foreach (var type in handlers)
				starter.AddComponent((ComponentKey)type.GetField("Key").GetValue(null), type);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static T Insert<T>(T bo) where T : BaseObject
		{
			KernelInsertProcess.Create(bo).Run();
			return bo;
		}

		private static T Stored<T>(T bo) where T : BaseObject
		{
			return (T)Apartment.Root.GetObjects(bo.DataName).First(o => Equals(o.PrimaryKey, bo.PrimaryKey));
		}

		private static MEDICAL_REQUEST_ITEM ItemOfCaseEnding(DateTime end)
		{
			var accomplished = (SCHET_SLUCH_ACCOMPLISHED)BaseObject.GetInstance(SCHET_SLUCH_ACCOMPLISHED._Entity, true);
			accomplished.DATE_Z_2.Value = end;
			var item = MEDICAL_REQUEST_ITEM.GetInstance(true, new Apartment());
			item.SchetSluchAccomplished = Insert(accomplished);
			return Insert(item);
		}

		private static SMO_ERRORS SmoError(string code, int strafeType, decimal value)
		{
			var error = SMO_ERRORS.GetInstance(true, new Apartment());
			error.Code.Value = code;
			error.StrafeType.Value = strafeType;
			error.StrafeValue.Value = value;
			return error;
		}

		[Fact]
		public void AnSmoDefectSetsItsCodeAndFineOnTheItems()
		{
			StartServer(typeof(SetSmoErrorProcessHandler));
			var item = ItemOfCaseEnding(new DateTime(2024, 3, 10));

			SetSmoErrorProcess.Create(new BaseObject[] { item }, SmoError("5.1.1", StrafeType.ТочнаяСумма, 1500m), false).Run();
			Assert.Equal("5.1.1", Stored(item).SmoStrafOsn.Value);
			Assert.Equal(1500m, Stored(item).SMOFineSum.Value);

			// Without the delete flag an item that has a code keeps it.
			SetSmoErrorProcess.Create(new BaseObject[] { item }, SmoError("5.2.1", StrafeType.ТочнаяСумма, 10m), false).Run();
			Assert.Equal("5.1.1", Stored(item).SmoStrafOsn.Value);

			// A percent of the per-capita tariff takes the rate in force on the case's end date (the list is newest
			// first): 30 % of 2000, not of the 1000 that starts later.
			var rates = new StrafeInfoList(new List<StrafeInfo>
			{
				new StrafeInfo(new DateTime(2024, 6, 1), 1000m, 1),
				new StrafeInfo(new DateTime(2024, 1, 1), 2000m, 1),
			});
			SetSmoErrorProcess.Create(new BaseObject[] { item }, SmoError("5.3.1", StrafeType.Процент, 30m), true, rates).Run();
			Assert.Equal("5.3.1", Stored(item).SmoStrafOsn.Value);
			Assert.Equal(600m, Stored(item).SMOFineSum.Value);

			// A multiple of the minimum rate.
			var minimum = new StrafeInfoList(new List<StrafeInfo> { new StrafeInfo(new DateTime(2024, 1, 1), 250m, 3) });
			SetSmoErrorProcess.Create(new BaseObject[] { item }, SmoError("5.4.1", StrafeType.МногократноПерезакрытие, 2m), true, minimum).Run();
			Assert.Equal(500m, Stored(item).SMOFineSum.Value);
		}
	}
}
