using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Linq;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes.MtrSchetOut;
using IXRARIX.Server.Handlers;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using RaldaVia.Server.Holders;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The handlers of Server/Handlers run by the server's process dispatch on objects kept in its store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ServerHandlersTests
	{
		static ServerHandlersTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		/// <summary>A server with the framework's object handler and temp files, and the named handlers of
		/// IES.Server added as components under their keys, as SchemaServerStarter adds them.</summary>
		private static void StartServer(params string[] handlers)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			ProcessManager.AddHandler(new RaldaVia.Processes.EmailNotifySendHandler());
			var starter = new ModuleStarter();
			starter.AddComponent(TempFileHolder.Key, typeof(TempFileHolder));
			foreach (var name in handlers)
			{
				var type = typeof(MtrSchetOutDeleteNotify).Assembly.GetType("IXRARIX.Server.Handlers." + name, true);
				starter.AddComponent((ComponentKey)type.GetField("Key")?.GetValue(null) ?? new ComponentKey("IES", name), type);
			}
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static T Insert<T>(T bo) where T : BaseObject
		{
			KernelInsertProcess.Create(bo).Run();
			return bo;
		}

		private static bool Stored(BaseObject bo)
		{
			return Apartment.Root.GetObjects(bo.DataName).Any(o => Equals(o.PrimaryKey, bo.PrimaryKey));
		}

		[Fact]
		public void DeletingARegressionActionTakesItsVictimsAndDefendantsAlong()
		{
			StartServer("RegressionActionDeleteNotifyHandler");
			// A new action takes its number from a stored procedure: this one is made with its key.
			var action = Insert(REGRESSION_ACTION.GetInstance(Guid.NewGuid(), new Apartment()));
			var victim = RA_VICTIM.GetInstance(true, new Apartment());
			victim.RegressionAction = action;
			Insert(victim);
			var defendant = RA_DEFENDANT.GetInstance(true, new Apartment());
			defendant.RegressionAction = action;
			defendant.RaExecution = Insert(RA_EXECUTION.GetInstance(true, new Apartment()));
			Insert(defendant);
			var otherVictim = Insert(RA_VICTIM.GetInstance(true, new Apartment()));

			// The client sends a copy of the action that holds none of its children.
			var output = DeleteProcess.Run((REGRESSION_ACTION)BaseObject.GetInstance(REGRESSION_ACTION._Entity, action.PrimaryKey));

			Assert.Empty(output.Errors);
			Assert.False(Stored(action));
			Assert.False(Stored(victim));
			Assert.False(Stored(defendant));
			Assert.True(Stored(otherVictim));
		}

		[Fact]
		public void DeletingALinkDeletesItsOutgoingInvoiceOnlyWhenAsked()
		{
			StartServer("MtrSchetOutDeleteNotify");
			var kept = Insert(MTR_SCHET_OUT.GetInstance(true, new Apartment()));
			var keptLink = MTR_SCHET_OUT_LINK.GetInstance(true, new Apartment());
			keptLink.MtrSchetOut = kept;
			Insert(keptLink);
			var dropped = Insert(MTR_SCHET_OUT.GetInstance(true, new Apartment()));
			var droppedLink = MTR_SCHET_OUT_LINK.GetInstance(true, new Apartment());
			droppedLink.MtrSchetOut = dropped;
			Insert(droppedLink);

			DeleteProcess.Run(keptLink);
			var delete = DeleteProcess.Create(droppedLink);
			delete.SetParameter("DeleteOutSchet", true);
			delete.Run();

			Assert.False(Stored(keptLink));
			Assert.True(Stored(kept));
			Assert.False(Stored(droppedLink));
			Assert.False(Stored(dropped));
		}

		[Fact]
		public void UnZipWritesEachEntryToATempFolderAndReadsNamesInTheGivenCodePage()
		{
			StartServer("UnZipFilesProcessHandler");
			var zip = new MemoryStream();
			using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true, Encoding.GetEncoding(866)))
			{
				foreach (var name in new[] { "Счёт.xml", "протоколы/ответ.txt", "протоколы/" })
					using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
						writer.Write(name.Length);
			}
			var unzip = new Process("UnZip", zip.ToArray());
			unzip.SetParameterValue("EncodingType", 866);

			var files = (Dictionary<string, string>)unzip.Run()[unzip];

			// The folder entry is skipped and the sub-folder's file lands beside the others.
			Assert.Equal(new[] { "Счёт.xml", "ответ.txt" }, files.Keys);
			Assert.Equal(Path.GetDirectoryName(files["Счёт.xml"]), Path.GetDirectoryName(files["ответ.txt"]));
			Assert.Equal("8", File.ReadAllText(files["Счёт.xml"]));
			Assert.Equal("19", File.ReadAllText(files["ответ.txt"]));

			var notZip = new Process("UnZip", 42);
			Assert.IsType<IXRARIX.Exceptions.UnZipException>(Record.Exception(() => notZip.Run()));
		}

		[Fact]
		public void SavingARequestTakesTheF042ExpertFromTheEditedF004Expert()
		{
			StartServer("F042toF004CompabilityHandler");
			var trekmp = F042_TREKMP.GetInstance(true, new Apartment());
			var linked = F004_EXPERT.GetInstance(true, new Apartment());
			linked.SetAttribute(F004_EXPERT.sipF042Trekmp, trekmp);
			var unlinked = F004_EXPERT.GetInstance(true, new Apartment());
			var request = MEDICAL_REQUEST.GetInstance(true, new Apartment());

			request.SetAttribute(MEDICAL_REQUEST.sipExpert, linked);
			SaveProcess.Run(request);
			Assert.Same(trekmp, request.F042Expert);

			// An expert with no F042 link leaves the F042 expert as it was; no expert clears it.
			request.SetAttribute(MEDICAL_REQUEST.sipExpert, unlinked);
			SaveProcess.Run(request);
			Assert.Same(trekmp, request.F042Expert);
			request.SetAttribute(MEDICAL_REQUEST.sipExpert, null);
			SaveProcess.Run(request);
			Assert.Null(request.F042Expert);
		}

		[Fact]
		public void ExportRecordsOfTheAskedTypeAreWrittenAsXml()
		{
			StartServer("ExportExportRecordHandler");
			var ids = new List<Guid>();
			foreach (var name in new[] { "SchetUnload", "ActUnload" })
			{
				var answer = EXPORT_RECORD_ANSWER.GetInstance(true, new Apartment());
				answer.ProcessName.Value = name;
				answer.ImportRecordName.Value = name + "Answer";
				ids.Add((Guid)Insert(answer).PrimaryKey);
			}
			var other = EXPORT_RECORD.GetInstance(true, new Apartment());
			other.ProcessName.Value = "Other";
			ids.Add((Guid)Insert(other).PrimaryKey);
			ids.Add(Guid.NewGuid());

			var export = new Process("ExportExportRecord", ids);
			export.SetParameterValue("ExportRecordType", "IES.EXPORT_RECORD_ANSWER");
			var xml = System.Xml.Linq.XDocument.Load(new MemoryStream((byte[])export.Run()[export]));

			var records = xml.Root.Elements("IES.EXPORT_RECORD_ANSWER").ToList();
			Assert.Equal("IES.EXPORT_RECORD_ANSWER_group", xml.Root.Name.LocalName);
			Assert.Equal(new[] { "SchetUnload", "ActUnload" }, records.Select(r => (string)r.Element("ProcessName")).OrderByDescending(n => n));
			Assert.Equal(new[] { "false", "false" }, records.Select(r => (string)r.Element("IsSystem")));
			Assert.Contains(records, r => (string)r.Element("ImportRecordName") == "ActUnloadAnswer");

			// Without a type nothing is written.
			var untyped = new Process("ExportExportRecord", ids);
			Assert.Null(untyped.Run()[untyped]);
		}

		/// <summary>An SMTP server on loopback that takes the given number of mails, each on its own connection.</summary>
		private static System.Threading.Tasks.Task<List<string>> ReceiveMails(System.Net.Sockets.TcpListener listener, int count)
		{
			return System.Threading.Tasks.Task.Run(() =>
			{
				var mails = new List<string>();
				while (mails.Count < count)
					using (var client = listener.AcceptTcpClient())
					using (var reader = new StreamReader(client.GetStream()))
					using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
					{
						writer.WriteLine("220 localhost");
						var mail = new StringBuilder();
						for (string line; (line = reader.ReadLine()) != null && !line.StartsWith("QUIT");)
						{
							if (line.StartsWith("DATA"))
							{
								writer.WriteLine("354 go on");
								for (string data; (data = reader.ReadLine()) != ".";)
									mail.AppendLine(data);
							}
							else if (line.StartsWith("RCPT"))
								mail.AppendLine(line);
							writer.WriteLine("250 OK");
						}
						writer.WriteLine("221 bye");
						mails.Add(mail.ToString());
					}
				return mails;
			});
		}

		[Fact]
		public void AnErrorIsMailedToEachAddressOfTheContactAndKept()
		{
			StartServer("ErrorMailForwardHandler");
			var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			RaldaVia.Processes.EmailNotifySendHandler.SmtpHost = "127.0.0.1";
			RaldaVia.Processes.EmailNotifySendHandler.SmtpPort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
			var received = ReceiveMails(listener, 2);
			var contact = RaldaVia.Entities.CONTACT.GetInstance(true, new Apartment());
			foreach (var address in new[] { "admin@tfoms.example", "duty@tfoms.example" })
			{
				var email = RaldaVia.Entities.EMAIL_ADDRESS.GetInstance(true, new Apartment());
				email.EMail.Value = address;
				email.Contact = contact;
			}
			var attachment = Path.GetTempFileName();
			File.WriteAllText(attachment, "протокол");

			var forward = new Process("MailForwardProcess", contact);
			forward.SetDataValue("Exception", new InvalidOperationException("Загрузка счёта прервана"));
			forward.SetDataValue("PathToContentEmailNotify", attachment);
			forward.Run();

			Assert.True(received.Wait(20000));
			listener.Stop();
			Assert.Contains(received.Result, m => m.Contains("<admin@tfoms.example>"));
			Assert.Contains(received.Result, m => m.Contains("<duty@tfoms.example>"));
			Assert.All(received.Result, m => Assert.Contains("content-disposition: attachment", m, StringComparison.OrdinalIgnoreCase));
			var kept = Apartment.Root.GetObjects(EMAIL_NOTIFY._Entity).Cast<EMAIL_NOTIFY>().ToList();
			Assert.Equal(new[] { "admin@tfoms.example", "duty@tfoms.example" }, kept.Select(n => n.EmailAddress.Value).OrderBy(a => a));
			Assert.All(kept, n => Assert.Equal("Загрузка счёта прервана", n.Subject.Value));
		}

		private static T Child<T>(T bo, string parent, BaseObject value) where T : BaseObject
		{
			bo.SetAttribute(parent, value);
			return Insert(bo);
		}

		[Fact]
		public void EmptyCasesRecordsAndOutgoingInvoicesAreDeletedInTurn()
		{
			StartServer("DeleteEmptySluchAccomplishedOutProcessHandler");
			var outgoing = Insert(MTR_SCHET_OUT.GetInstance(true, new Apartment()));
			var zap = Child(SCHET_ZAP.GetInstance(true, new Apartment()), SCHET_ZAP.pSchet, outgoing);
			var filled = Child(SCHET_SLUCH_ACCOMPLISHED.GetInstance(true, new Apartment()), SCHET_SLUCH_ACCOMPLISHED.pSchetZap, zap);
			var sluch = Child(SCHET_SLUCH.GetInstance(true, new Apartment()), SCHET_SLUCH.pSchetZap, zap);
			Child(sluch, SCHET_SLUCH.pSchetSluchAccomplished, filled);
			var empty = Child(SCHET_SLUCH_ACCOMPLISHED.GetInstance(true, new Apartment()), SCHET_SLUCH_ACCOMPLISHED.pSchetZap, zap);
			var emptyOutgoing = Insert(MTR_SCHET_OUT.GetInstance(true, new Apartment()));
			var emptyZap = Child(SCHET_ZAP.GetInstance(true, new Apartment()), SCHET_ZAP.pSchet, emptyOutgoing);
			var incoming = Insert(MTR_SCHET_IN.GetInstance(true, new Apartment()));
			var incomingZap = Child(SCHET_ZAP.GetInstance(true, new Apartment()), SCHET_ZAP.pSchet, incoming);

			var output = new Process("DeleteEmptySluchAccomplishedOut").Run();

			Assert.Empty(output.Errors);
			Assert.Equal((false, false, false), (Stored(empty), Stored(emptyZap), Stored(emptyOutgoing)));
			Assert.True(new BaseObject[] { outgoing, zap, filled, sluch, incoming, incomingZap }.All(Stored));
		}

		[Fact]
		public void ARequestItemIsNotSavedWithTwoKindsOfExpertise()
		{
			StartServer("MedicalRequestItemSaveNotifyHandler");
			var item = MEDICAL_REQUEST_ITEM.GetInstance(true, new Apartment());
			item.IsMEE.Value = true;
			Assert.Empty(SaveProcess.Run(item).Errors);

			// The client's copy holds only the flag it changed; the stored MEE flag is read in.
			var copy = MEDICAL_REQUEST_ITEM.GetInstance(false, new Apartment());
			copy.SetAttribute(item.Description.PrimaryKey.Name, item.PrimaryKey);
			copy.IsEKMP.Value = true;
			Assert.Throws<RaldaVia.Exceptions.ClientInformationException>(() => SaveProcess.Run(copy));
			Assert.False(item.IsEKMP.Value);
		}

		[Fact]
		public void SavingAnOutgoingInvoiceLinksItToEachSourceInvoiceOnce()
		{
			StartServer("SaveMtrSchetOutProcessHandler");
			var outgoing = Insert(MTR_SCHET_OUT.GetInstance(true, new Apartment()));
			var sources = new[] { Insert(MTR_SCHET_LPU.GetInstance(true, new Apartment())), Insert(MTR_SCHET_LPU.GetInstance(true, new Apartment())) };
			var save = SaveMtrSchetOutProcess.Create(outgoing, false);
			foreach (var source in sources.Concat(sources))
				save.PushSourceSchet(source);

			Assert.Empty(save.Run().Errors);

			var links = Apartment.Root.GetObjects(MTR_SCHET_OUT_LINK._Entity).Cast<MTR_SCHET_OUT_LINK>().ToList();
			Assert.Equal(2, links.Count);
			Assert.All(links, l => Assert.Same(outgoing, l.MtrSchetOut));
			Assert.Equal(sources.OrderBy(s => s.PrimaryKeyAsString), links.Select(l => l.MtrSchetLpu).OrderBy(s => s.PrimaryKeyAsString));
		}
	}
}
