using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The IES server's holders answering after the saves they hear of, its lexem templates and its plan cut keys.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ServerHoldersTests_d
	{
		private static readonly System.Reflection.Assembly Server = typeof(IXRARIX.Server.Holders.DataAccessEntryHolder).Assembly;

		static ServerHoldersTests_d()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
			Starter.CurrentStarter.RegisterObjectType(ENTITIES._Entity, typeof(ENTITIES));
			Starter.CurrentStarter.RegisterObjectType(DATA_ACCESS._Entity, typeof(DATA_ACCESS));
		}

		[Fact]
		public void AccessRulesAreReadAnewOncePerHeadProcessThatSavesOrDeletesThem()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var holder = new IXRARIX.Server.Holders.DataAccessEntryHolder();
			ProcessManager.AddHandler(holder);
			Process.Runner = new ApplicationServer(new string[0]);
			holder.Load();
			int index = BaseObject.GetObjectDescription(REGRESSION_ACTION._Entity).Index;
			var entity = ENTITIES.GetInstance((object)index, new Apartment());
			KernelInsertProcess.Create(entity).Run();

			DATA_ACCESS Rule(string name)
			{
				var rule = DATA_ACCESS.GetInstance((object)Guid.NewGuid(), new Apartment());
				rule.Name.Value = name;
				rule.Entities = entity;
				return rule;
			}
			var isDelete = Rule("IsDelete");
			var head = new Process("Batch");
			head.Add(SaveProcess.Create(isDelete));
			head.Add(SaveProcess.Create(Rule("Region")));
			ProcessManager.Run(head);
			// one reading per head process: the first save of the batch reads the rules
			Assert.True(holder[index].ContainsKey("IsDelete"));
			Assert.False(holder[index].ContainsKey("Region"));

			DeleteProcess.Run(isDelete);
			Assert.Equal(new[] { "Region" }, holder[index].Keys.ToArray());
		}

		private static string Fill(string template)
		{
			var type = Server.GetType("IXRARIX.Server.Handlers.LexemProcessing.InjectedLexemString", true);
			var injected = Activator.CreateInstance(type, template);
			return (string)type.GetMethod("Process").Invoke(injected, new object[] { new RaldaVia.Common.Collections.ReportResult("a.xlsx", new byte[0]) });
		}

		[Fact]
		public void FileNameTemplatesTakeTheValuesOfTheirLexems()
		{
			Assert.Equal("act_2024_01.xml", Fill("act_%%2024%%_%%'01'%%.xml"));
			// a lexem filling the whole template gives its value as it is; unpaired separators stay
			Assert.Equal("15", Fill("%%15%%"));
			Assert.Equal("a%%b", Fill("a%%b"));
			Assert.Equal("plain.xml", Fill("plain.xml"));
			Assert.StartsWith("x_Ошибка в лексеме", Fill("x%%a + b%%"));
		}

		private static object RestKey(int level, params (Path, int, object)[] keys)
		{
			var type = Server.GetType("IXRARIX.Server.Handlers.PlanCut.RestKey", true);
			return Activator.CreateInstance(type, level, (IEnumerable<(Path path, int level, object value)>)keys);
		}

		[Fact]
		public void RestKeysCompareOnlyTheirEntriesUpToTheirLevel()
		{
			var smo = new Path(new StepString("Smo"));
			var mo = new Path(new StepString("Mo"));
			var profile = new Path(new StepString("Profile"));
			Assert.Equal(RestKey(2, (smo, 1, "A"), (mo, 2, "M1"), (profile, 3, "P1")), RestKey(2, (mo, 2, "M1"), (smo, 1, "A"), (profile, 3, "P2")));
			Assert.NotEqual(RestKey(2, (smo, 1, "A"), (mo, 2, "M1")), RestKey(2, (smo, 1, "A"), (mo, 2, "M2")));
			Assert.NotEqual(RestKey(1, (smo, 1, "A"), (mo, 2, "M1")), RestKey(2, (smo, 1, "A"), (mo, 2, "M1")));
			var error = Assert.Throws<System.Reflection.TargetInvocationException>(() => RestKey(1));
			Assert.IsType<InvalidOperationException>(error.InnerException);

			// a rest field steps to the next lower and the previous higher of the levels checked
			var fieldType = Server.GetType("IXRARIX.Server.Handlers.PlanCut.RestFieldByLevel", true);
			var field = Activator.CreateInstance(fieldType, 3, "Sum", RestKey(3, (smo, 1, "A"), (mo, 2, "M1"), (profile, 3, "P1")), new[] { 5, 4, 2, 1 });
			Assert.Equal("Sum с уровня 2", fieldType.GetMethod("GetNextLevelField").Invoke(field, null).ToString());
			Assert.Equal("Sum с уровня 4", fieldType.GetMethod("GetPrevLevelField").Invoke(field, null).ToString());
			var lowest = Activator.CreateInstance(fieldType, 1, "Sum", RestKey(1, (smo, 1, "A")), new[] { 5, 4, 2, 1 });
			Assert.Null(fieldType.GetMethod("GetNextLevelField").Invoke(lowest, null));
		}
	}
}
