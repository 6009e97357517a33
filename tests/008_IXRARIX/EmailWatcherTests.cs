using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using GEst.Common;
using GEst.Server;
using RaldaVia.Common;
using RaldaVia.Server.BL;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Server;
using Xunit;

namespace Tests.IesServer
{
	public class EmailWatcherTests
	{
		static EmailWatcherTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		// The e-mail queue's watcher reads the mailbox over POP3 (SSL) on 127.0.0.1, hands a mail whose subject
		// matches the filter to its import record's process with the attachment as the file, and deletes the mail.
		[Fact]
		public void WatcherImportsTheAttachmentOfAMatchingMailAndDeletesIt()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			var import = new ImportProbe();
			ProcessManager.AddHandler(import);
			ProcessManager.AddHandler(new RaldaVia.Server.Holders.TempFileHolder());
			Process.Runner = new ApplicationServer(new string[0]);
			var apartment = new Apartment();
			IMPORT_RECORD.GetInstance(true, apartment).ProcessName.Value = "MailProbeImport";
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			new ImportRecordHolder().Load();
			var holder = new EmailLoadHolder();
			holder.Load();

			// The POP3 server's self-signed certificate (openssl), trusted by this user while the test runs.
			string pfx = Path.GetTempFileName(), pem = pfx + ".pem";
			Run("openssl", "req -x509 -newkey rsa:2048 -nodes -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 -days 1 -keyout " + pem + " -out " + pem + ".crt");
			Run("openssl", "pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -in " + pem + ".crt -inkey " + pem + " -passout pass:p -out " + pfx);
			var certificate = new X509Certificate2(pfx, "p");
			string trust = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "new-certs", "Trust");
			Directory.CreateDirectory(trust);
			trust = Path.Combine(trust, Run("openssl", "x509 -hash -noout -in " + pem + ".crt").Trim() + ".0");
			System.IO.File.Copy(pem + ".crt", trust, true);
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var commands = new List<string>();
			var mail = "From: lpu@example.org\r\nSubject: SCHET 42\r\nContent-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n--b1\r\nContent-Type: text/plain\r\n\r\nсчёт\r\n" +
				"--b1\r\nContent-Type: application/zip; name=\"HM42.ZIP\"\r\nContent-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"HM42.ZIP\"\r\n\r\n" +
				Convert.ToBase64String(new byte[] { 80, 75, 1, 2 }) + "\r\n--b1--\r\n";
			var server = new Thread(() => Serve(listener, certificate, mail, commands)) { IsBackground = true };
			server.Start();

			var queue = EMAIL_QUEUE.GetInstance(true, new Apartment());
			queue.HostNamePop.Value = "127.0.0.1";
			queue.PortPop.Value = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
			queue.HostNameSmtp.Value = "127.0.0.1";
			queue.PortSmtp.Value = "1";
			queue.Input.Value = "ies@example.org";
			queue.Password.Value = "secret";
			queue.Filter.Value = "^SCHET";
			queue.AdminEmail.Value = "admin@example.org";
			queue.ImportRecordName.Value = "MailProbeImport";
			try
			{
				holder.StartQueue(queue);
				for (int i = 0; i < 100 && !commands.Contains("DELE 1"); i++)
					Thread.Sleep(100);
				holder.StopQueue(queue.IntegrationQueueID.Value);
			}
			finally
			{
				foreach (var file in new[] { trust, pfx, pem, pem + ".crt" })
					System.IO.File.Delete(file);
				listener.Stop();
			}
			var pio = Assert.IsType<PROCESS_IMPORT_OBJECT>(Assert.Single(import.Objects));
			Assert.Equal(("HM42.ZIP", LoadSource.Email), (pio.Filename.Value, pio.LoadFrom.Value));
			Assert.Equal(new byte[] { 80, 75, 1, 2 }, System.IO.File.ReadAllBytes(pio.FilePath.Value));
			Assert.Equal(new[] { "USER ies@example.org", "PASS secret", "STAT", "RETR 1", "DELE 1" }, commands.GetRange(0, 5).ToArray());
		}

		private static void Serve(TcpListener listener, X509Certificate2 certificate, string mail, List<string> commands)
		{
			using (var client = listener.AcceptTcpClient())
			using (var ssl = new SslStream(client.GetStream()))
			{
				ssl.AuthenticateAsServer(certificate);
				var reader = new StreamReader(ssl, Encoding.UTF8);
				Action<string> send = line => { var b = Encoding.UTF8.GetBytes(line + "\r\n"); ssl.Write(b, 0, b.Length); ssl.Flush(); };
				send("+OK POP3");
				string command;
				while ((command = reader.ReadLine()) != null)
				{
					lock (commands) commands.Add(command);
					send(command == "STAT" ? "+OK 1 " + mail.Length : command == "RETR 1" ? "+OK\r\n" + mail + "." : "+OK");
					if (command == "QUIT") break;
				}
			}
		}

		private static string Run(string file, string arguments)
		{
			using (var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
			{
				process.ErrorDataReceived += (s, e) => { };
				process.BeginErrorReadLine();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		/// <summary>The import record's process: keeps the load objects handed to it.</summary>
		private class ImportProbe : BaseHandler
		{
			public readonly List<object> Objects = new List<object>();

			public override List<ProcessKey> GetProcessKeys()
			{
				return new List<ProcessKey> { new ProcessKey("MailProbeImport", null) };
			}

			public override void Prepare(Process process, ProcessOutput processOutput)
			{
				lock (Objects)
					Objects.Add(process.Object);
			}
		}
	}
}
