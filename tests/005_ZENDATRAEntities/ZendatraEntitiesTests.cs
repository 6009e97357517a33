using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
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
			Assert.Same(ls, LOAD_SETTINGS.GetInstance(ls.LoadSettingsID.Value, apartment));
		}

		[Fact]
		public void CommittedQueueIsFoundByKeyFromAnotherApartment()
		{
			var apartment = new Apartment();
			INTEGRATION_QUEUE queue = INTEGRATION_QUEUE.GetInstance(true, apartment);
			queue.Name.Value = "Входящие";
			queue.State.Value = INTEGRATION_QUEUE._State._1;
			Guid key = queue.IntegrationQueueID.Value;

			Assert.True(INTEGRATION_QUEUE.GetInstance(key, new Apartment()).Name.IsNull);
			apartment.Commit();

			INTEGRATION_QUEUE found = INTEGRATION_QUEUE.GetInstance(key.ToString(), new Apartment());
			Assert.False(found.IsNew);
			Assert.Equal("Входящие", found.Name.Value);
			Assert.Equal(INTEGRATION_QUEUE._State._1, found.State.Value);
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
	

		[Fact]
		public void ObjectsCrossToTheOtherSideWithTheirValuesAndLinks()
		{
			var apartment = new Apartment();
			LOAD_SETTINGS ls = LOAD_SETTINGS.GetInstance(true, apartment);
			ls.Name.Value = "Ежедневная";
			LOAD_SETTINGS_PATTERNS link = LOAD_SETTINGS_PATTERNS.GetInstance(true, apartment);
			link.LoadSettings = ls;

			var copy = (LOAD_SETTINGS_PATTERNS)RoundTrip(link);
			Assert.Equal("Ежедневная", copy.LoadSettings.Name.Value);
			Assert.Equal(ls.CreateData.Value, copy.LoadSettings.CreateData.Value);
			Assert.IsType<ObjectHistoryRecord>(RoundTrip(BaseObject.GetInstance(INTEGRATION_QUEUE_HISTORY._Entity, true)));
		}

		private static object RoundTrip(object o)
		{
			var formatter = new BinaryFormatter();
			var stream = new MemoryStream();
			formatter.Serialize(stream, o);
			stream.Position = 0;
			return formatter.Deserialize(stream);
		}
	}
}
