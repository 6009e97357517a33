using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GEst.Common;
using GEst.Processes;
using GEst.Server;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using IXRARIX.Entities;
using IXRARIX.Server;
using IXRARIX.Server.Holders.SchetWatcherInterceptors;
using Xunit;
using File = System.IO.File;

namespace Tests.IesServer
{
	public class ImportDataTests
	{
		static ImportDataTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static Type ServerType(string name)
		{
			return typeof(CoefficentInfo).Assembly.GetType(name, true);
		}

		private static void StartComponents(params (ComponentKey key, Type type)[] components)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var starter = new ModuleStarter();
			foreach (var component in components)
				starter.AddComponent(component.key, component.type);
			starter.StartSchemas();
			ProcessManager.Start();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static PROCESS_IMPORT_OBJECT ImportObject(string process, string fileName, string filePath)
		{
			var apartment = new Apartment();
			var pio = PROCESS_IMPORT_OBJECT.GetInstance(true, apartment);
			pio.ImportRecord = IMPORT_RECORD.GetInstance(true, apartment);
			pio.ImportRecord.ProcessName.Value = process;
			pio.Filename.Value = fileName;
			pio.FilePath.Value = filePath;
			pio.LoadFrom.Value = 1;
			return pio;
		}

		// An import handler (ImportDataHandler's Prepare) keeps a load history of the file before its own work:
		// the package import unpacks the archive into the answer's files.
		[Fact]
		public void PackageImportAnswersWithTheArchiveFilesAndKeepsItsLoadHistory()
		{
			StartComponents(
				(RaldaVia.Server.Holders.TempFileHolder.Key, typeof(RaldaVia.Server.Holders.TempFileHolder)),
				(new ComponentKey("IES", "UnZipFilesProcessHandler"), ServerType("IXRARIX.Server.Handlers.UnZipFilesProcessHandler")),
				(new ComponentKey("IES", "ImportPackageUnzipProcessHandler"), ServerType("IXRARIX.Server.Handlers.ImportDataHandlers.ImportPackageUnzipProcessHandler")));
			string zip = Path.GetTempFileName();
			using (var archive = ZipFile.Open(zip, ZipArchiveMode.Update))
			{
				using (var writer = new StreamWriter(archive.CreateEntry("HM42.XML").Open()))
					writer.Write("<ZL_LIST/>");
				using (var writer = new StreamWriter(archive.CreateEntry("LM42.XML").Open()))
					writer.Write("<PERS_LIST/>");
			}
			var process = new Process("ImportPackageUnzipProcess", ImportObject("ImportPackageUnzipProcess", "PACK42.ZIP", zip));

			var output = process.Run();

			Assert.Empty(output.Errors);
			var answer = Assert.IsType<QueueResult>(output[process]);
			Assert.Equal("PACK42.ZIP", answer.ZipName);
			Assert.Equal(new[] { "<ZL_LIST/>", "<PERS_LIST/>" }, answer.Files.OrderBy(f => f.Key).Select(f => File.ReadAllText((string)f.Value.File)));
			var history = Assert.IsType<LOAD_HISTORY>(Assert.Single(Apartment.Root.GetObjects(LOAD_HISTORY._Entity)));
			Assert.Equal(("PACK42.ZIP", "ImportPackageUnzipProcess", (int)LOAD_HISTORY.FileLoadResultS.NoErrors),
				(history.PackageDescr.Value, history.ImportRecordName.Value, history.FileLoadResult.Value));
			File.Delete(zip);
		}

		// A federal reference's import is its own handler's only (the history handler takes only its history process):
		// a file with no update settings is answered with its FLK protocol and one load history.
		[Fact]
		public void AFederalReferenceIsImportedByItsOwnHandlerOnly()
		{
			StartComponents(
				(RaldaVia.Server.Holders.TempFileHolder.Key, typeof(RaldaVia.Server.Holders.TempFileHolder)),
				(new ComponentKey("IES", "ImportHistoryDictionaryProcessHandler"), ServerType("IXRARIX.Server.Handlers.ImportDataHandlers.ImportHistoryDictionaryProcessHandler")),
				(new ComponentKey("IES", "DownloadFederalReferenceProcessHandler"), ServerType("IXRARIX.Server.Handlers.ImportDataHandlers.DownloadFederalReferenceProcessHandler")));
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			var process = new Process("DownloadFederalReference", ImportObject("DownloadFederalReference", "SPR01.XML", null));

			var answer = Assert.IsType<QueueResult>(process.Run()[process]);

			Assert.Contains("Не найдена запись с настройками обновлений для наименования SPR01", System.Text.Encoding.GetEncoding(1251).GetString(answer.Files["FLK_SPR01.XML"].FileContent));
			Assert.Single(Apartment.Root.GetObjects(LOAD_HISTORY._Entity));
		}

		// Loaded by its settings record's ID (OuterID), a federal reference that no record has is answered with its FLK protocol.
		[Fact]
		public void AFederalReferenceOfAnUnknownSettingsIdIsAnsweredWithItsProtocol()
		{
			StartComponents(
				(RaldaVia.Server.Holders.TempFileHolder.Key, typeof(RaldaVia.Server.Holders.TempFileHolder)),
				(new ComponentKey("IES", "DownloadFederalReferenceProcessHandler"), ServerType("IXRARIX.Server.Handlers.ImportDataHandlers.DownloadFederalReferenceProcessHandler")));
			var pio = ImportObject("DownloadFederalReference", "SPR01.XML", null);
			pio.LoadFrom.Value = 0;
			pio.OuterID.Value = Guid.NewGuid().ToString();
			var process = new Process("DownloadFederalReference", pio);

			var answer = Assert.IsType<QueueResult>(process.Run()[process]);

			Assert.Contains("Не найдена запись с настройками обновлений для идентификатора " + pio.OuterID.Value, System.Text.Encoding.GetEncoding(1251).GetString(answer.Files["FLK_SPR01.XML"].FileContent));
		}

		// A file of an integration queue that the company settings no longer hold is imported, its file kept in its load history.
		[Fact]
		public void AFileOfAQueueNoLongerSetIsImportedWithItsFile()
		{
			StartComponents(
				(RaldaVia.Server.Holders.TempFileHolder.Key, typeof(RaldaVia.Server.Holders.TempFileHolder)),
				(new ComponentKey("IES", "UnZipFilesProcessHandler"), ServerType("IXRARIX.Server.Handlers.UnZipFilesProcessHandler")),
				(new ComponentKey("IES", "ImportPackageUnzipProcessHandler"), ServerType("IXRARIX.Server.Handlers.ImportDataHandlers.ImportPackageUnzipProcessHandler")),
				(new ComponentKey("IES", "TempFileRepairingHandler"), ServerType("IXRARIX.Server.Handlers.TempFileRepairingHandler")));
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			string zip = Path.GetTempFileName();
			using (var archive = ZipFile.Open(zip, ZipArchiveMode.Update))
			using (var writer = new StreamWriter(archive.CreateEntry("HM42.XML").Open()))
				writer.Write("<ZL_LIST/>");
			var pio = ImportObject("ImportPackageUnzipProcess", "PACK42.ZIP", zip);
			pio.IntegrationQueueKey.Value = Guid.NewGuid();
			var process = new Process("ImportPackageUnzipProcess", pio);

			Assert.Empty(process.Run().Errors);
			var history = Assert.IsType<LOAD_HISTORY>(Assert.Single(Apartment.Root.GetObjects(LOAD_HISTORY._Entity)));
			Assert.NotNull(history.FileLoadHistory);
			File.Delete(zip);
		}

		// A failure in an importer's preparation is written to its load history (result Error, the exception's text)
		// and thrown again under the process's name; the history it saved stays in the store (the import asked for no transaction).
		[Fact]
		public void AFailedImportMarksItsLoadHistoryAsAnError()
		{
			StartComponents(
				(RaldaVia.Server.Holders.TempFileHolder.Key, typeof(RaldaVia.Server.Holders.TempFileHolder)),
				(new ComponentKey("IES", "UnZipFilesProcessHandler"), ServerType("IXRARIX.Server.Handlers.UnZipFilesProcessHandler")),
				(new ComponentKey("IES", "ImportPackageUnzipProcessHandler"), ServerType("IXRARIX.Server.Handlers.ImportDataHandlers.ImportPackageUnzipProcessHandler")));
			string notZip = Path.GetTempFileName();
			File.WriteAllText(notZip, "not an archive");
			var process = new Process("ImportPackageUnzipProcess", ImportObject("ImportPackageUnzipProcess", "BAD.ZIP", notZip));

			var error = Assert.ThrowsAny<Exception>(() => process.Run());

			Assert.Equal("Prepare_ImportPackageUnzipProcess", error.Message);
			var history = Assert.IsType<LOAD_HISTORY>(Assert.Single(Apartment.Root.GetObjects(LOAD_HISTORY._Entity)));
			Assert.Equal((int)LOAD_HISTORY.FileLoadResultS.Error, history.FileLoadResult.Value);
			Assert.False(history.ErrorDescription.IsNull);
			File.Delete(notZip);
		}

		// A treasury file that fails to load keeps no file record, so that the same file name can be loaded again.
		[Fact]
		public void ATreasuryFileThatFailsToLoadIsNotKept()
		{
			StartComponents(
				(RaldaVia.Server.Holders.TempFileHolder.Key, typeof(RaldaVia.Server.Holders.TempFileHolder)),
				(new ComponentKey("IES", "TreasuryPaymentsProcessHandler"), ServerType("IXRARIX.Server.Handlers.ImportDataHandlers.TreasuryPaymentsProcessHandler")),
				(new ComponentKey("IES", "TempFileRepairingHandler"), ServerType("IXRARIX.Server.Handlers.TempFileRepairingHandler")));
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			string notXlsx = Path.GetTempFileName();
			File.WriteAllText(notXlsx, "not a spreadsheet");
			var process = new Process("TreasuryPayments", ImportObject("TreasuryPayments", "PP01.XLSX", notXlsx));

			Assert.ThrowsAny<Exception>(() => process.Run());

			Assert.Empty(Apartment.Root.GetObjects("IES.PAYMENT_TREASURE_FILE"));
			File.Delete(notXlsx);
		}

		// A process diagram asks to load a file again: the holder writes the file back into its queue's input folder once
		// the watcher has taken the old one away, and the watcher's next import of that name is marked as the reload.
		[Fact]
		public async Task AResetFileIsWrittenBackAndItsImportIsMarkedAsAReload()
		{
			StartComponents((ResetProcessObjectHolder.Key, typeof(ResetProcessObjectHolder)));
			string input = Path.Combine(Path.GetTempPath(), "queue" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(input);
			var apartment = new Apartment();
			var settings = COMPANY_SETTINGS.GetInstance(true, apartment);
			settings.Company = COMPANY.GetInstance(true, apartment);
			var queue = (INTEGRATION_QUEUE)settings.IntegrationQueues.AddNewChild();
			queue.Input.Value = input;
			apartment.Commit();
			new CompanySettingsHolder().Load();
			var holder = ProcessManager.Handlers.OfType<ResetProcessObjectHolder>().Single();
			var pio = ImportObject("OmsSchetImport", "HM42.ZIP", null);
			pio.IntegrationQueueKey.Value = queue.IntegrationQueueID.Value;
			File.WriteAllBytes(Path.Combine(input, "HM42.ZIP"), new byte[] { 1 });
			var reset = new Process(ResetProcessObjectHolder.ResetProcessObjectProcess, new ProcessObject { Object = pio });
			reset.SetParameterValue("file", new byte[] { 80, 75 });

			Assert.Empty(reset.Run().Errors);
			File.Delete(Path.Combine(input, "HM42.ZIP"));
			var found = ImportObject("OmsSchetImport", "HM42.ZIP", null);
			bool intercepted = await ((ISchetWatcherInterceptor)holder).TryInterceptImportAsync(new SchetInterceptorKey(Guid.Empty, "HM42.ZIP"), found, CancellationToken.None);

			Assert.True(intercepted);
			Assert.Equal(4, found.LoadFrom.Value);
			Assert.Equal(new byte[] { 80, 75 }, File.ReadAllBytes(Path.Combine(input, "HM42.ZIP")));
			Assert.False(await ((ISchetWatcherInterceptor)holder).TryInterceptImportAsync(new SchetInterceptorKey(Guid.Empty, "HM42.ZIP"), found, CancellationToken.None));
			Directory.Delete(input, true);
		}

		// Deleting in turn two redirects of the same pair leaves the source's other targets in the holder's map.
		[Fact]
		public void DeletingARedirectTwiceKeepsTheSourcesOtherTargets()
		{
			StartComponents((RedirectImportDataHolder.Key, typeof(RedirectImportDataHolder)));
			var holder = ProcessManager.Handlers.OfType<RedirectImportDataHolder>().Single();
			var apartment = new Apartment();
			var from = FOLDER_QUEUE.GetInstance(true, apartment);
			var to = FOLDER_QUEUE.GetInstance(true, apartment);
			var other = FOLDER_QUEUE.GetInstance(true, apartment);
			FOLDER_REDIRECT Redirect(FOLDER_QUEUE target)
			{
				var redirect = FOLDER_REDIRECT.GetInstance(true, apartment);
				redirect.FolderQueueFrom = from;
				redirect.FolderQueueTo = target;
				GEst.Processes.LowLevel.KernelInsertProcess.Create(redirect).Run();
				return redirect;
			}
			var first = Redirect(to);
			var second = Redirect(to);
			Redirect(other);

			GEst.Processes.LowLevel.KernelDeleteProcess.Create(FOLDER_REDIRECT.GetInstance(first.PrimaryKey)).Run();
			GEst.Processes.LowLevel.KernelDeleteProcess.Create(FOLDER_REDIRECT.GetInstance(second.PrimaryKey)).Run();
			var map = (System.Collections.Concurrent.ConcurrentDictionary<Guid, HashSet<Guid>>)typeof(RedirectImportDataHolder)
				.GetField("_integrationQueueRedirects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(holder);
			Assert.Equal(new[] { other.IntegrationQueueID.Value }, map[from.IntegrationQueueID.Value]);
		}

		// An answer redirected into a queue's input folder replaces an older, longer file of its name.
		[Fact]
		public async Task ARedirectedAnswerReplacesAnOlderFileOfItsName()
		{
			string input = Path.Combine(Path.GetTempPath(), "queue" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(input);
			Apartment.ResetRoot();
			var apartment = new Apartment();
			var settings = COMPANY_SETTINGS.GetInstance(true, apartment);
			settings.Company = COMPANY.GetInstance(true, apartment);
			var from = FOLDER_QUEUE.GetInstance(true, apartment);
			var to = FOLDER_QUEUE.GetInstance(true, apartment);
			to.Input.Value = input;
			settings.IntegrationQueues.Add(to);
			apartment.Commit();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var starter = new ModuleStarter();
			starter.AddComponent(CompanySettingsHolder.Key, typeof(CompanySettingsHolder));
			starter.AddComponent(RedirectImportDataHolder.Key, typeof(RedirectImportDataHolder));
			starter.StartSchemas();
			ProcessManager.Start();
			Process.Runner = new ApplicationServer(new string[0]);
			var holder = ProcessManager.Handlers.OfType<RedirectImportDataHolder>().Single();
			var redirect = FOLDER_REDIRECT.GetInstance(true, apartment);
			redirect.FolderQueueFrom = from;
			redirect.FolderQueueTo = to;
			GEst.Processes.LowLevel.KernelInsertProcess.Create(redirect).Run();
			File.WriteAllBytes(Path.Combine(input, "A.XML"), new byte[] { 1, 2, 3 });
			var answer = new QueueResult((KernelId)null) { Success = true };
			answer.Files.Add("A.XML", new SingleResult(new byte[] { 9 }));

			Assert.NotNull(await ((ISchetWatcherInterceptor)holder).InterceptAnswerAsync(new SchetInterceptorKey(from.IntegrationQueueID.Value, "A.XML"), answer, CancellationToken.None));
			Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(Path.Combine(input, "A.XML")));
			Directory.Delete(input, true);
		}

		// A bill uploaded through the web API (WebCreateObjectProcess of an OMS bill with its file) is imported at once
		// by its import record's process, as the file's content with its name; a bill without a file is refused.
		[Fact]
		public void AWebUploadedBillIsImportedByItsImportRecord()
		{
			var import = new ImportProbe();
			StartComponents(
				(RaldaVia.Server.Holders.TempFileHolder.Key, typeof(RaldaVia.Server.Holders.TempFileHolder)),
				(IXRARIX.Entities.Holders.ImportRecordHolder.Key, typeof(IXRARIX.Entities.Holders.ImportRecordHolder)),
				(RaldaVia.WebApi.Holders.EntitiesWebAliasHolder.Key, typeof(RaldaVia.WebApi.Holders.EntitiesWebAliasHolder)),
				(RaldaVia.WebApi.Holders.WebApiHolder.Key, ServerType("IXRARIX.Server.Holders.WebApiHolder")),
				(new ComponentKey("IES", "SchetInitializer"), ServerType("IXRARIX.Server.Handlers.Web.SchetInitializer")));
			ProcessManager.AddHandler(import);
			var apartment = new Apartment();
			IMPORT_RECORD.GetInstance(true, apartment).ProcessName.Value = "OmsSchetImport";
			apartment.Commit();
			ProcessManager.Handlers.OfType<IXRARIX.Entities.Holders.ImportRecordHolder>().Single().Load();
			var schet = (OMS_SCHET)BaseObject.GetInstance("IES.OMS_SCHET");
			schet.SchetFile = (SCHET_FILE)schet.Apartment.GetInstance(SCHET_FILE._Entity, true);
			schet.SchetFile.Name.Value = "/upload/HM42.ZIP";
			schet.SchetFile.SetContent(new byte[] { 80, 75, 5, 6 });

			// (the web API's own creating of the object is the host's, not here: only the plug-in's notification runs)
			new Process("WebCreateObjectProcess", schet).Run();

			var pio = Assert.IsType<PROCESS_IMPORT_OBJECT>(Assert.Single(import.Objects));
			Assert.Equal(("HM42.ZIP", 0), (pio.Filename.Value, pio.LoadFrom.Value));
			Assert.Equal(new byte[] { 80, 75, 5, 6 }, File.ReadAllBytes(pio.FilePath.Value));
			var refused = Assert.ThrowsAny<Exception>(() => new Process("WebCreateObjectProcess", BaseObject.GetInstance("IES.OMS_SCHET")).Run());
			Assert.Contains("Не передан файл счёт-реестра", refused.ToString());
		}

		// An expertise the web API initialises in a folder of a re-expertise type (not 0), as the folder holder has it,
		// is a re-expertise; in an inactive folder, which the folder holder does not keep, it is left as it is.
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void AWebExpertiseInAReexpertiseFolderIsAReexpertise(bool folderIsActive)
		{
			StartComponents(
				(IXRARIX.Entities.Holders.MedicalExpertiseFolderHolder.Key, typeof(IXRARIX.Entities.Holders.MedicalExpertiseFolderHolder)),
				(new ComponentKey("IES", "MedicalExpertiseInitializer"), ServerType("IXRARIX.Server.Handlers.WebExpertise.MedicalExpertiseInitializer")));
			var apartment = new Apartment();
			var folder = (MEDICAL_EXPERTISE_FOLDER)apartment.GetInstance(MEDICAL_EXPERTISE_FOLDER._Entity, true);
			folder.IsActive.Value = folderIsActive;
			folder.FolderType.Value = 1;
			apartment.Commit();
			ProcessManager.Handlers.OfType<IXRARIX.Entities.Holders.MedicalExpertiseFolderHolder>().Single().Load();
			ProcessManager.AddHandler(new GenerateNumberHandler());
			var expertise = (MEDICAL_EXPERTISE)BaseObject.GetInstance(MEDICAL_EXPERTISE._Entity);
			expertise.MedicalExpertiseFolder = (MEDICAL_EXPERTISE_FOLDER)expertise.Apartment.GetInstance(MEDICAL_EXPERTISE_FOLDER._Entity, folder.MedExpFolderId.Value);

			new Process("WebInitObjectProcess", expertise).Run();

			Assert.Equal(folderIsActive, expertise.IsReexpertise.Value);
		}

		/// <summary>The import record's process: keeps the load objects handed to it.</summary>
		private class ImportProbe : BaseHandler
		{
			public readonly List<object> Objects = new List<object>();

			public override List<ProcessKey> GetProcessKeys()
			{
				return new List<ProcessKey> { new ProcessKey("OmsSchetImport", null) };
			}

			public override void Prepare(Process process, ProcessOutput processOutput)
			{
				lock (Objects)
					Objects.Add(process.Object);
			}
		}

		// A process object travels between services as JSON (its PROCESS_OBJECT's attributes and the two ids) and
		// comes back with the same values; the message's item id is the one the object keeps.
		[Fact]
		public void AProcessObjectComesBackFromItsJson()
		{
			var po = new ProcessObject { Object = ImportObject("OmsSchetImport", "HM42.ZIP", "/in/HM42.ZIP"), ProcessID = Guid.NewGuid(), ProcessItemID = Guid.NewGuid() };

			var json = Newtonsoft.Json.JsonConvert.SerializeObject(po.GetJsonObject());
			var back = new ProcessObject();
			back.FillFromJsonObject(Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(json));

			var pio = Assert.IsType<PROCESS_IMPORT_OBJECT>(back.Object);
			Assert.Equal(("HM42.ZIP", "/in/HM42.ZIP", 1), (pio.Filename.Value, pio.FilePath.Value, pio.LoadFrom.Value));
			Assert.Equal((po.ProcessID, po.ProcessItemID, po.ProcessItemID), (back.ProcessID, back.ProcessItemID, pio.ProcessItemID.Value));
			Assert.Equal(po.GetID(), back.GetID());
		}
	}
}
