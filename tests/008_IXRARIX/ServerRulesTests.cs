using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using IXRARIX.Entities;
using IXRARIX.Server;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// IES.Server's own rules: coefficients, the expertise error codes by date, the error
	/// packets of the queues.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ServerRulesTests
	{
		static ServerRulesTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		[Fact]
		public void ComputedCoefficientBecomesFixedOrIgnoredOne()
		{
			var computed = new CoefficentInfo(0, false, false, false, "КСЛП", true, 2, true, new ConstOperand(1.15m), "info", "group");

			var fromString = computed.GetCoefficient(null);
			Assert.Equal((1.15m, false, false, "КСЛП"), (fromString.Coefficent, fromString.IsCalcCoefficent, fromString.IsIgnore, fromString.Name));
			Assert.Equal(1.5m, new CoefficentInfo(0, false, false, false, "K", false, 0, true, new ConstOperand(1.5d), null, null).GetCoefficient(null).Coefficent);

			var unknown = new CoefficentInfo(0, false, false, false, "K", false, 0, true, new ConstOperand(null), null, null).GetCoefficient(null);
			Assert.Equal((1m, true), (unknown.Coefficent, unknown.IsIgnore));

			var fixedOne = new CoefficentInfo(1.2m, false, false, false, "K", false, 0, false, new ConstOperand(2m), null, null).GetCoefficient(null);
			Assert.Equal((1.2m, false), (fixedOne.Coefficent, fixedOne.IsIgnore));
		}

		[Fact]
		public void ExpertiseErrorIsTheOneInForceOnTheDate()
		{
			var apartment = new Apartment();
			EXPERTISE_ERROR old = NewError(apartment, "5.1.1", new DateTime(2019, 1, 1), new DateTime(2020, 12, 31));
			EXPERTISE_ERROR current = NewError(apartment, "5.1.1", new DateTime(2021, 1, 1), null);
			NewError(apartment, "5.1.2", new DateTime(2022, 1, 1), null);
			apartment.Commit();

			var holderType = typeof(CoefficentInfo).Assembly.GetType("IXRARIX.Server.ExpertiseErrorsHolder", true);
			dynamic holder = Activator.CreateInstance(holderType, true);
			((CachedDataHolder<string, List<EXPERTISE_ERROR>>)holder).Load();
			Func<string, DateTime?, EXPERTISE_ERROR> find = (code, date) =>
				(EXPERTISE_ERROR)holderType.GetMethod("getExpertiseError").Invoke(holder, new object[] { code, date });

			Assert.Equal(old.PrimaryKey, find("5.1.1", new DateTime(2020, 6, 1)).PrimaryKey);
			Assert.Equal(current.PrimaryKey, find("5.1.1", new DateTime(2021, 1, 1)).PrimaryKey);
			Assert.Equal(current.PrimaryKey, find("5.1.1", null).PrimaryKey);
			Assert.Null(find("5.1.2", new DateTime(2021, 6, 1)));
			Assert.Null(find("9.9", null));
		}

		[Fact]
		public void ErrorPacketIsRoutedByTheProcessThatFailed()
		{
			Assert.Equal("SchetError", new ErrorPacket("MtrSchetInImport", false).TypeName);
			Assert.Equal("AttachmentCancelError", new ErrorPacket("AttachmentInfo", true).TypeName);
			Assert.Equal("AttachmentError", new ErrorPacket("AttachmentInfo", false).TypeName);
			Assert.Equal("Error", new ErrorPacket("PolicyPack", false).TypeName);

			var received = new ErrorPacket("OmsSchetImport", false);
			received.FillFromJsonObject(new Dictionary<string, object> { { "ID", "42" }, { "Error", "нет файла" } });
			Assert.Equal(("42", "нет файла", string.Empty), (received.ID, received.Error, received.Result));
		}

		[Fact]
		public void DbfFieldsBecomeTheColumnsOfTheLoadedTable()
		{
			var fields = new[] { ("NAME", 'C', 20, 0), ("SUMV", 'N', 10, 2), ("KOL", 'N', 5, 0), ("DATE_1", 'D', 8, 0), ("OK", 'L', 1, 0), ("ID", 'I', 4, 0) };
			var dbf = new System.IO.MemoryStream();
			var writer = new System.IO.BinaryWriter(dbf);
			writer.Write(new byte[] { 3, 120, 1, 1 });
			writer.Write(0);
			writer.Write((short)(33 + 32 * fields.Length));
			writer.Write((short)(1 + fields.Sum(f => f.Item3)));
			writer.Write(new byte[20]);
			foreach (var (name, type, length, decimals) in fields)
			{
				var descriptor = new byte[32];
				System.Text.Encoding.ASCII.GetBytes(name).CopyTo(descriptor, 0);
				descriptor[11] = (byte)type;
				descriptor[16] = (byte)length;
				descriptor[17] = (byte)decimals;
				writer.Write(descriptor);
			}
			writer.Write((byte)0x0D);
			dbf.Position = 0;

			var reader = new RaldaVia.DBF.DBFReader(dbf, System.Text.Encoding.ASCII);
			var handler = typeof(CoefficentInfo).Assembly.GetType("IXRARIX.Server.DBFLoadProcessHandler", true);
			var command = (string)handler.GetMethod("getCreateTableCmd", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
				.Invoke(null, new object[] { reader, "", "O'Neil]" });

			Assert.Contains("N'dbo.[O''Neil]]]')", command);
			string nl = Environment.NewLine;
			Assert.EndsWith("Create table .dbo.[O'Neil]]](" + nl + "\t[NAME] varchar(20)\n\t, [SUMV] decimal(12,2)\n\t, [KOL] int\n\t, [DATE_1] datetime\n\t, [OK] bit\n\t, [ID] bigint)" + nl, command);
		}

		[Fact]
		public void AudioFilesGoToTheCardOfTheirNumber()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var starter = new ModuleStarter();
			starter.AddComponent(new ComponentKey("IES", "CallCenterLoadAudioProcessHandler"), typeof(CoefficentInfo).Assembly.GetType("IXRARIX.Server.CallCenterLoadAudioProcessHandler", true));
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			// A new card takes its defaults from the signed-in branch: these are made with their keys.
			var card = CONTROL_REGISTRATION_CARD.GetInstance(Guid.NewGuid(), new Apartment());
			card.Number.Value = "123";
			KernelInsertProcess.Create(card).Run();
			var other = CONTROL_REGISTRATION_CARD.GetInstance(Guid.NewGuid(), new Apartment());
			other.Number.Value = "7";
			KernelInsertProcess.Create(other).Run();

			var load = new Process("LoadAudioFromFolderProcess");
			load.SetParameterValue("AudioFiles", new Dictionary<string, byte[]> {
				{ "123_вх.mp3", new byte[] { 1 } }, { "123_исх 2.mp3", new byte[] { 2, 2 } }, { "55_вх.mp3", new byte[] { 3 } } });
			var output = load.Run();

			Assert.Empty(output.Errors);
			var files = Apartment.Root.GetObjects(CALL_CENTER_AUDIO_FILE._Entity).Cast<CALL_CENTER_AUDIO_FILE>().OrderBy(f => f.MessageType.Value).ToList();
			Assert.Equal(new[] { ("123_вх", 0, "AQ=="), ("123_исх 2", 1, "AgI=") }, files.Select(f => (f.IDConnection.Value, f.MessageType.Value, f.ContentBase64.Value)));
			var message = (ClientMessageBoxInfo)((Process)output[load]).Object;
			Assert.Equal("Загружено 2 аудиозаписей. Для 1 обращений аудиозаписи не найдены.", message.Text);
		}

		[Fact]
		public void ASaveOfAnObjectWhoseKeyIsNotSetIsRefused()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			Process.Runner = new ApplicationServer(new string[0]);
			var smo = (F002_SMO)new Apartment().GetInstance(F002_SMO._Entity, true);
			smo.SetAttribute(F002_SMO._PrimaryKey, null);   // keyed by its code, left empty
			Assert.Contains("не задан ключ SMOCOD", Assert.Throws<InvalidOperationException>(() => new Process("Save", smo).Run()).Message);
			Assert.Empty(Apartment.Root.GetObjects(F002_SMO._Entity));
		}

		// a group of saves (as IMPORT_XML's under prUndoSaveAllOnError) whose second fails, run by a process that catches the
		// failure and completes: the group needs a transaction, so neither save is kept
		[Fact]
		public void AGroupOfSavesThatFailsKeepsNoneThoughTheProcessAroundItCompletes()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			ProcessManager.AddHandler((BaseHandler)Activator.CreateInstance(typeof(CoefficentInfo).Assembly.GetType("IXRARIX.Server.Handlers.SaveNotifyHandler", true), true));
			ProcessManager.AddHandler(new GroupRunner());
			Process.Runner = new ApplicationServer(new string[0]);
			((CachedDataHolder<string, List<EXPERTISE_ERROR>>)Activator.CreateInstance(typeof(CoefficentInfo).Assembly.GetType("IXRARIX.Server.ExpertiseErrorsHolder", true), true)).Load();
			// the second saved with its Code left empty: the expertise errors' holder, reloaded after the save, cannot key it
			var error = EXPERTISE_ERROR.GetInstance(true, new Apartment());
			error.DateAdd.Value = new DateTime(2024, 1, 1);
			new Process("GroupRunner", new List<BaseObject> { NewError(new Apartment(), "1", new DateTime(2024, 1, 1), null), error }).Run();
			Assert.Empty(Apartment.Root.GetObjects(EXPERTISE_ERROR._Entity));
		}

		[Fact]
		public void GosznakFilesGoToTheServerByTheirExtension()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			var received = new GosznakProbe();
			ProcessManager.AddHandler(received);
			Process.Runner = new ApplicationServer(new string[0]);
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gosznak" + Guid.NewGuid().ToString("N"));
			var watcherType = typeof(CoefficentInfo).Assembly.GetType("IXRARIX.Server.GosznakMessageWatcher", true);
			dynamic watcher = Activator.CreateInstance(watcherType, folder);
			System.IO.File.WriteAllBytes(System.IO.Path.Combine(folder, "0001.POLMES"), new byte[] { 5 });
			System.IO.File.WriteAllBytes(System.IO.Path.Combine(folder, "0002.txt"), new byte[] { 6 });
			try
			{
				watcherType.GetMethod("Start").Invoke(watcher, null);
				for (int i = 0; i < 100 && System.IO.Directory.GetFiles(folder).Length > 0; i++)
					System.Threading.Thread.Sleep(100);
			}
			finally
			{
				watcherType.GetMethod("Stop").Invoke(watcher, null);
			}

			Assert.Empty(System.IO.Directory.GetFiles(folder));
			var polmes = Assert.IsType<GOSZNAK_POLMES>(Assert.Single(received.Files));
			Assert.Equal("0001.POLMES", polmes.Name.Value);
			Assert.Equal(new byte[] { 5 }, polmes.GetContent());
			Assert.Equal(new byte[] { 6 }, System.IO.File.ReadAllBytes(System.IO.Path.Combine(folder, "Garbage", "0002.txt")));
			System.IO.Directory.Delete(folder, true);
		}

		/// <summary>The server's side of the Gosznak files: keeps the files handed to it.</summary>
		private class GosznakProbe : BaseHandler
		{
			public readonly List<object> Files = new List<object>();

			public override List<ProcessKey> GetProcessKeys()
			{
				return new List<ProcessKey> { new ProcessKey("GosZnakMessagesProcess", null) };
			}

			public override void Prepare(Process process, ProcessOutput processOutput)
			{
				lock (Files)
					Files.Add(process.Object);
			}
		}

		/// <summary>Saves its objects in one group and goes on when the group fails.</summary>
		private class GroupRunner : BaseHandler
		{
			public override List<ProcessKey> GetProcessKeys()
			{
				return new List<ProcessKey> { new ProcessKey("GroupRunner", null) };
			}

			public override void Prepare(Process process, ProcessOutput processOutput)
			{
				try
				{
					GroupProcess.Run(((List<BaseObject>)process.Object).Select(SaveProcess.Create));
				}
				catch (ArgumentNullException)
				{
				}
			}
		}

		private static EXPERTISE_ERROR NewError(Apartment apartment, string code, DateTime added, DateTime? removed)
		{
			EXPERTISE_ERROR error = EXPERTISE_ERROR.GetInstance(true, apartment);
			error.Code.Value = code;
			error.DateAdd.Value = added;
			if (removed.HasValue)
				error.DateRemove.Value = removed.Value;
			return error;
		}
	}
}
