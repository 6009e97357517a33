using System;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The IES server's own rules of Server/: the holiday calendar.
	/// </summary>
	[Collection("IXRARIX server")]
	public class HolidayCalendarTests
	{
		private static readonly System.Reflection.Assembly Server = typeof(IXRARIX.Server.Holders.DataAccessEntryHolder).Assembly;

		static HolidayCalendarTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void Insert(BaseObject bo)
		{
			KernelInsertProcess.Create(bo).Run();
		}

		[Fact]
		public void HolidayCalendarCountsListedDaysOffTransfersAndTheWeekSchedule()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			RaldaVia.Common.Process.Runner = new ApplicationServer(new string[0]);
			var monday = DateTime.Today.AddDays(-30);
			while (monday.DayOfWeek != DayOfWeek.Monday)
				monday = monday.AddDays(1);
			var common = HOLIDAY.GetInstance(Guid.NewGuid(), new Apartment());
			common.HolidayDate.Value = monday;
			common.Type.Value = 0;
			Insert(common);
			var moved = HOLIDAY.GetInstance(Guid.NewGuid(), new Apartment());
			moved.HolidayDate.Value = monday.AddDays(1);
			moved.TransferDate.Value = monday.AddDays(5); // Saturday worked instead
			moved.Type.Value = 0;
			Insert(moved);

			var type = Server.GetType("IXRARIX.Server.HolidayHolder", true);
			var holder = Activator.CreateInstance(type, true);
			type.GetMethod("Load").Invoke(holder, null);
			var count = type.GetMethod("GetHolidaysCount");
			// the default calendar (Saturday and Sunday off): the listed Monday and Tuesday and the Sunday; the Saturday is worked instead of the Tuesday
			Assert.Equal(3, count.Invoke(holder, new object[] { monday, monday.AddDays(6), "", "D1" }));
			Assert.Equal(0, count.Invoke(holder, new object[] { monday, monday.AddDays(6), "M2", "" }));
			// working days, either order of the dates: Wednesday to Friday and the worked Saturday; the listed Monday and Tuesday and the Sunday off
			Assert.Equal(4, type.GetMethod("GetWorkDaysCount").Invoke(holder, new object[] { monday.AddDays(6), monday.AddDays(-1) }));
		}
	}
}
