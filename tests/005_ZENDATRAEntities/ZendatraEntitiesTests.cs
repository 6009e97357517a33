using System;
using System.Linq;
using GEst.Common;
using ZENDATRA.Entities;
using Xunit;

namespace Tests.ZendatraEntities
{
	public class ZendatraEntitiesTests
	{
		static ZendatraEntitiesTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		[Fact]
		public void NewLoadSettingsGetsItsDefaultsAndIsKeptByKey()
		{
			var apartment = new Apartment();
			DateTime before = DateTime.Now;
			LOAD_SETTINGS ls = LOAD_SETTINGS.GetInstance(true, apartment);

			Assert.True(ls.IsNew);
			Assert.InRange(ls.CreateData.Value, before, DateTime.Now);
			Assert.NotEqual(Guid.Empty, ls.LoadSettingsID.Value);
			Assert.True(ls.Name.IsNull);
			Assert.Same(ls, LOAD_SETTINGS.GetInstance((object)ls.LoadSettingsID.Value, apartment));
		}

		[Fact]
		public void PatternLinkedToSettingsAppearsInItsChildList()
		{
			var apartment = new Apartment();
			LOAD_SETTINGS ls = LOAD_SETTINGS.GetInstance(true, apartment);
			LOAD_SETTINGS_PATTERNS link = LOAD_SETTINGS_PATTERNS.GetInstance(true, apartment);

			link.LoadSettings = ls;
			Assert.Contains(link, ls.LoadSettingsPatternss);

			link.LoadSettings = null;
			Assert.Empty(ls.LoadSettingsPatternss);
		}

		[Fact]
		public void QueueHistoryRecordsOfferTheHistoryCommands()
		{
			BaseObject record = BaseObject.GetInstance(INTEGRATION_QUEUE_HISTORY._Entity, true);
			Assert.IsType<ObjectHistoryRecord>(record);

			CommandCollection commands = record.GetCommands(null, GEst.CommandsRequestType.All);
			Assert.Equal(new[] { "ShowChangesetDetails", "ShowHistoryForm" }, commands.Cast<ProcessCommand>().Select(c => c.ProcessName));
			Assert.True(commands[0].Default);
			Assert.All(commands, c => Assert.True(c.RequiresExternalObject));
		}
	}
}
