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
	public class HoldersAndTemplatesTests
	{
		private static readonly System.Reflection.Assembly Server = typeof(IXRARIX.Server.Holders.DataAccessEntryHolder).Assembly;

		static HoldersAndTemplatesTests()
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
			var entity = ENTITIES.GetInstance(index, new Apartment());
			KernelInsertProcess.Create(entity).Run();

			DATA_ACCESS Rule(string name)
			{
				var rule = DATA_ACCESS.GetInstance(Guid.NewGuid(), new Apartment());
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
			return Activator.CreateInstance(type, level, keys);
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

		[Fact]
		public void AnExpertiseErrorFromTheWebIsFiledUnderTheItemOfItsCase()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler((BaseHandler)Activator.CreateInstance(Server.GetType("IXRARIX.Server.Handlers.Web.MedicalExpertiseErrorInitializer", true), true));
			var store = new Apartment();
			var error426 = EXPERTISE_ERROR.GetInstance(true, store);
			error426.Code.Value = "426";
			error426.DateAdd.Value = new DateTime(2020, 1, 1);
			// a new expertise takes its number from a stored procedure: this one is made with its key
			var expertise = MEDICAL_EXPERTISE.GetInstance(Guid.NewGuid(), store);
			expertise.IsReexpertise.Value = true;
			var accomplished = SCHET_SLUCH_ACCOMPLISHED.GetInstance(true, store);
			var sluch = SCHET_SLUCH.GetInstance(true, store);
			sluch.SchetSluchAccomplished = accomplished;
			store.Commit();
			((CachedDataHolder<string, List<EXPERTISE_ERROR>>)Activator.CreateInstance(Server.GetType("IXRARIX.Server.ExpertiseErrorsHolder", true), true)).Load();

			MEDICAL_EXPERTISE_ERROR Init(SCHET_SLUCH of)
			{
				var error = MEDICAL_EXPERTISE_ERROR.GetInstance(true, expertise.Apartment);
				error.MedicalExpertise = expertise;
				error.SchetSluch = of;
				ProcessManager.Run(new Process("WebInitObjectProcess", error));
				return error;
			}
			var first = Init(sluch);
			Assert.Same(accomplished, first.MedicalExpertiseItem.SchetSluchAccomplished);
			Assert.Contains(first.MedicalExpertiseItem, expertise.MedicalExpertiseItems);
			// a re-expertise takes the case with the selection error 426
			Assert.Equal(("426", true, "ReExpertise"), (first.ExpertiseError.Code.Value, first.IsTaking.Value, first.Descr.Value));
			// a second error of the same case goes to the item made for the first
			Assert.Same(first.MedicalExpertiseItem, Init(sluch).MedicalExpertiseItem);
			Assert.Single(expertise.MedicalExpertiseItems);
			Assert.Throws<RaldaVia.Exceptions.ClientInformationException>(() => Init(null));
		}

		[Fact]
		public void AnExpertiseLogsItsObjectsIntoTheFileOfItsCategory()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			var holderType = Server.GetType("IXRARIX.Server.Holders.Logging.ExpertiseLogHolder", true);
			var holder = (BaseHandler)Activator.CreateInstance(holderType, true);
			string category = "ExpertiseLog_" + Guid.NewGuid().ToString("N");
			holderType.GetMethod("RegisterCategory").Invoke(holder, new object[] { new List<ProcessKey> { new ProcessKey("ExpertiseSchet", null) }, category });
			ProcessManager.AddHandler(holder);
			ProcessManager.Start();
			var contextType = Server.GetType("IXRARIX.Server.Holders.Logging.MedicalExpertiseLogContext", true);
			var logObjectType = Server.GetType("IXRARIX.Server.Holders.Logging.LogObject", true);
			var getContext = holderType.GetMethod("GetContext").MakeGenericMethod(contextType);
			IDisposable Context(Process process, string name)
			{
				return (IDisposable)getContext.Invoke(holder, new[] { process, Activator.CreateInstance(logObjectType, name, 7, null) });
			}
			void Log(IDisposable context, string level, string message)
			{
				contextType.GetMethod(level, new[] { typeof(string) }).Invoke(context, new object[] { message });
			}
			var expertise = new Process("ExpertiseSchet");
			using (var context = Context(expertise, "Счёт"))
			{
				Log(context, "LogInformation", "начат");
				// a context opened inside the process's own writes to the same log
				using (var inner = Context(expertise, "Случай"))
					Log(inner, "LogWarning", "ошибка 5.1.1");
				Log(context, "LogDebug", "ниже уровня журнала");
			}
			using (var other = Context(new Process("OtherProcess"), "Счёт"))
				Log(other, "LogError", "процесс без категории");
			ProcessManager.Stop();

			string folder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Server.Location), category);
			string[] lines = System.IO.File.ReadAllLines(System.IO.Directory.GetFiles(folder).Single());
			System.IO.Directory.Delete(folder, true);
			Assert.Equal(2, lines.Length);
			Assert.EndsWith("Счёт (7) : начат", lines[0]);
			Assert.EndsWith("Случай (7) : ошибка 5.1.1", lines[1]);
		}

		[Fact]
		public void InvoiceLoadsWaitTheirTurnHighPriorityFirst()
		{
			ProcessManager.Clear();
			var queue = new IXRARIX.Server.SchetQueueHolder();
			ProcessManager.AddHandler(queue);
			ProcessManager.Start();
			try
			{
				ProcessOutput Send(string name, object obj = null) => ProcessManager.Run(new Process(name, obj));
				Send(IXRARIX.Server.SchetQueueHolder.ClearAll);
				Send(IXRARIX.Server.SchetQueueHolder.LowLevelPriorityLoadQueue, "reestr1.xml");
				Assert.Equal("reestr1.xml", Send(IXRARIX.Server.SchetQueueHolder.GetLoadQueueInfo)["current"]);

				// while one load runs the next ones wait; a high priority load goes before a low one queued earlier
				var low = System.Threading.Tasks.Task.Run(() => Send(IXRARIX.Server.SchetQueueHolder.LowLevelPriorityLoadQueue, "reestr2.xml"));
				System.Threading.Thread.Sleep(300);
				var high = System.Threading.Tasks.Task.Run(() => Send(IXRARIX.Server.SchetQueueHolder.HighLevelPriorityLoadQueue, "mtr.xml"));
				System.Threading.Thread.Sleep(300);
				var info = Send(IXRARIX.Server.SchetQueueHolder.GetLoadQueueInfo);
				Assert.Equal(new[] { "reestr2.xml" }, (List<string>)info["LLPQ"]);
				Assert.Equal(new[] { "mtr.xml" }, (List<string>)info["HLPQ"]);

				Send(IXRARIX.Server.SchetQueueHolder.DropIsLoadingflag);
				Assert.True(high.Wait(5000));
				Assert.False(low.IsCompleted);
				Assert.Equal("mtr.xml", Send(IXRARIX.Server.SchetQueueHolder.GetLoadQueueInfo)["current"]);
				Send(IXRARIX.Server.SchetQueueHolder.DropIsLoadingflag);
				Assert.True(low.Wait(5000));
				Assert.Equal("reestr2.xml", Send(IXRARIX.Server.SchetQueueHolder.GetLoadQueueInfo)["current"]);
			}
			finally
			{
				ProcessManager.Run(new Process(IXRARIX.Server.SchetQueueHolder.ClearAll));
				ProcessManager.Stop();
			}
		}

		[Fact]
		public void PostponedDeletionTakesTheTriggersOfTheSettingsItDependsOn()
		{
			// the entities' metadata marks the flag column of each entity deleted later
			BaseObject.GetObjectDescription(SCHET_SLUCH._Entity).Attributes[SCHET_SLUCH.aIsToExpertise].Custom["IsDeleteAttribute"] = bool.TrueString;
			BaseObject.GetObjectDescription(SCHET_ZAP._Entity).Attributes[SCHET_ZAP.aN_ZAP].Custom["IsDeleteAttribute"] = bool.TrueString;
			var settingType = Server.GetType("IXRARIX.Server.Holders.PostponedDelete.PostponedDeleteSetting", true);
			var settings = Activator.CreateInstance(typeof(System.Collections.Concurrent.ConcurrentDictionary<,>).MakeGenericType(typeof(Guid), settingType));
			object Setting(string entity, string triggers, string dependent = null)
			{
				var record = POSTPONED_DELETE_ENTITY.GetInstance(true, new Apartment());
				record.PostponedDeleteEntityID.Value = Guid.NewGuid();
				record.Name.Value = entity;
				record.ParentTriggerPaths.Value = triggers;
				record.DependentPaths.Value = dependent;
				var setting = Activator.CreateInstance(settingType, record, settings);
				settings.GetType().GetMethod("TryAdd").Invoke(settings, new[] { record.PostponedDeleteEntityID.Value, setting });
				return setting;
			}
			string[] ParentPaths(object setting, string owner) =>
				((IEnumerable<Path>)settingType.GetMethod("GetParentPaths").Invoke(setting, new object[] { BaseObject.GetObjectDescription(owner) })).Select(p => p.ToString()).ToArray();

			var sluch = Setting(SCHET_SLUCH._Entity, "SchetZap", SCHET_ZAP._Entity + ": SchetZap");
			Setting(SCHET_ZAP._Entity, "Schet");
			Assert.Equal(new[] { "SchetZap" }, ParentPaths(sluch, SCHET_ZAP._Entity));
			// an invoice's deletion reaches its cases through the setting of its records
			Assert.Contains("SchetZap.Schet", ParentPaths(sluch, SCHET._Entity));
			var owners = (List<GEst.Description.IObjectDescription>)settingType.GetProperty("OwnerDescriptions").GetValue(sluch);
			Assert.Equal(new[] { SCHET_ZAP._Entity, SCHET._Entity }, owners.Select(o => o.Name).OrderByDescending(n => n.Length).ToArray());

			var error = Assert.Throws<System.Reflection.TargetInvocationException>(() => Setting(SCHET._Entity, "Schet"));
			Assert.StartsWith("Некорректная настройка отложенного удаления", error.InnerException.Message);
		}

		[Fact]
		public void AnOutgoingInvoiceRecordIsCopiedByTheTemplateOfItsEntity()
		{
			Apartment.ResetRoot();
			Starter.CurrentStarter.RegisterObjectType(OBJECT_COPY_TEMPLATE._Entity, typeof(OBJECT_COPY_TEMPLATE));
			var store = new Apartment();
			ENTITIES Entity(string name)
			{
				var entity = ENTITIES.GetInstance(BaseObject.GetObjectDescription(name).Index, store);
				entity.EntName.Value = name;
				return entity;
			}
			var template = (MTR_SCHET_OUT_COPY_TEMPLATE)store.GetInstance(MTR_SCHET_OUT_COPY_TEMPLATE._Entity, true);
			template.ObjectCopyTemplateID.Value = Guid.NewGuid();
			template.Entities = Entity(OMS_SCHET_ZAP._Entity);
			template.ResultEntity = Entity(MTR_SCHET_OUT_ZAP._Entity);
			template.CopyAttributes.Value = "NPOLIS, SPOLIS";
			store.Commit();
			var holder = new IXRARIX.Server.Holders.MtrSchetOutCopyHolder();
			holder.Load();

			var zap = (OMS_SCHET_ZAP)new Apartment().GetInstance(OMS_SCHET_ZAP._Entity, true);
			zap.NPOLIS.Value = "7700000000000001";
			zap.SPOLIS.Value = "ЕП";
			var target = new Apartment();
			Assert.True(holder.TryGetCopyObject(zap, OMS_SCHET_ZAP._Entity, out BaseObject copy, target));
			var outZap = Assert.IsType<MTR_SCHET_OUT_ZAP>(copy);
			Assert.Equal(("7700000000000001", "ЕП"), (outZap.NPOLIS.Value, outZap.SPOLIS.Value));
			Assert.Same(target, copy.Apartment);
			// an entity with no template is not copied
			Assert.False(holder.TryGetCopyObject(zap, SCHET_ZAP._Entity, out copy, target));
			Assert.Null(copy);
		}
	}
}
