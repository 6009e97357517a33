using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using Xunit;

namespace Tests.Update
{
    /// <summary>
    /// Starts 015's program (mono) on loopback ports with a folder of versions holding IXRARIX 1.1.
    /// </summary>
    public class UpdateServerProcess : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
        public readonly int HttpPort = FreePort(), TcpPort = FreePort();
        private readonly Process server;

        public UpdateServerProcess()
        {
            string folder = Path.Combine(Root, "server");
            Copy(BinFolder("015_IXRARIXUpdateServer"), folder);
            EditConfig(Path.Combine(folder, "IXRARIX.UpdateServer.exe.config"), doc =>
            {
                ((XmlElement)doc.SelectSingleNode("//add[@key='HttpHostUrl']")).SetAttribute("value", $"http://127.0.0.1:{HttpPort}/");
                ((XmlElement)doc.SelectSingleNode("//channel")).SetAttribute("port", TcpPort.ToString());
            });
            UpdateServerTests.AddVersion(Path.Combine(folder, "versions", "IXRARIX"), "1.1",
                "<item handler='FileUpdate' name='version.txt'/><item handler='FileUpdate' name='IXRARIX.txt'/>" +
                "<item handler='FileDelete' name='old.txt'/>" +
                "<item handler='XmlUpdate' file='IXRARIX.exe.config' xpath=\"/configuration/appSettings/add[@key='Server']/@value\" action='UpdateAttribute' value='new'/>",
                "version.txt", "IXRARIX.txt");
            server = Process.Start(new ProcessStartInfo("mono", "IXRARIX.UpdateServer.exe") { WorkingDirectory = folder, UseShellExecute = false });
            for (int i = 0; ; i++)
            {
                try
                {
                    new WebClient().DownloadString($"http://127.0.0.1:{HttpPort}/checkupdates?version=1.0&appname=IXRARIX");
                    break;
                }
                catch (WebException) when (i < 60)
                {
                    Thread.Sleep(500);
                }
            }
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Root, true);
        }

        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The part's own build output, beside this test build (tests/bin/Debug → 015.../bin/Debug).</summary>
        public static string BinFolder(string part)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            return Path.Combine(bin, "..", "..", "..", part, "bin", Path.GetFileName(bin));
        }

        public static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
        }

        public static void EditConfig(string path, Action<XmlDocument> edit)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            edit(doc);
            doc.Save(path);
        }
    }

    public class UpdateUtilityTests : IClassFixture<UpdateServerProcess>
    {
        private const string Config = "<configuration><appSettings><add key=\"Server\" value=\"old\" /></appSettings></configuration>";
        private readonly UpdateServerProcess server;
        private readonly string app;

        public UpdateUtilityTests(UpdateServerProcess server)
        {
            this.server = server;
            app = Path.Combine(server.Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(app);
            File.WriteAllText(Path.Combine(app, "version.txt"), "1.0");
            File.WriteAllText(Path.Combine(app, "IXRARIX.txt"), "1.0");
            File.WriteAllText(Path.Combine(app, "old.txt"), "1.0");
            File.WriteAllText(Path.Combine(app, "IXRARIX.exe.config"), Config);
            File.WriteAllText(Path.Combine(app, "IXRARIX.exe"), "#!/bin/sh\necho started > \"$(dirname \"$0\")/started.txt\"\n");
            Process.Start("chmod", "+x " + Path.Combine(app, "IXRARIX.exe")).WaitForExit();
        }

        /// <summary>Starts 016 from app/updater under xvfb-run; returns its trace output once it ends or has logged an error.</summary>
        private string RunUpdateUtility(bool http, string args, int retries = 3)
        {
            string folder = Path.Combine(app, "updater");
            UpdateServerProcess.Copy(UpdateServerProcess.BinFolder("016_IXRARIXUpdateUtility"), folder);
            UpdateServerProcess.EditConfig(Path.Combine(folder, "IXRARIX.UpdateUtility.exe.config"), doc =>
            {
                var address = (XmlElement)doc.SelectSingleNode("//add[@key='ServerAddress']");
                if (http)
                    address.SetAttribute("value", $"http://127.0.0.1:{server.HttpPort}");
                else
                    address.ParentNode.RemoveChild(address);
                ((XmlElement)doc.SelectSingleNode("//add[@key='ServerUri']")).SetAttribute("value", $"tcp://127.0.0.1:{server.TcpPort}/UpdateServer.rem");
                ((XmlElement)doc.SelectSingleNode("//add[@key='DownloadBlockSize']")).SetAttribute("value", "100");
            });
            var info = new ProcessStartInfo("setsid", "xvfb-run -a mono IXRARIX.UpdateUtility.exe " + args)
            { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            info.EnvironmentVariables["MONO_TRACE_LISTENER"] = "Console.Out";
            var output = new StringBuilder();
            using (var process = Process.Start(info))
            {
                process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // An error is shown in a message box that waits for the user: its log line ends the wait.
                for (int i = 0; i < 120 && !process.WaitForExit(500); i++)
                {
                    lock (output)
                        if (output.ToString().Contains("An unhandled exception occurred trying to update"))
                            break;
                }
                if (!process.HasExited)
                {
                    Thread.Sleep(500);
                    Process.Start("kill", "-TERM -- -" + process.Id).WaitForExit();
                }
                process.WaitForExit();
            }
            // Another xvfb-run of this machine may have taken the same display: start again.
            if (output.ToString().Contains("Xvfb failed to start") && retries > 0)
                return RunUpdateUtility(http, args, retries - 1);
            return output.ToString();
        }

        private string Read(string name) => File.ReadAllText(Path.Combine(app, name)).Trim();

        private void AssertUpdated()
        {
            Assert.Equal("1.1", Read("version.txt"));
            Assert.Equal("1.1", Read("IXRARIX.txt"));
            Assert.False(File.Exists(Path.Combine(app, "old.txt")));
            var doc = new XmlDocument();
            doc.Load(Path.Combine(app, "IXRARIX.exe.config"));
            Assert.Equal("new", doc.SelectSingleNode("//add[@key='Server']/@value").Value);
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(app, "updater", "UpdateTemp")));
        }

        [Fact]
        public void OverHttp_UpdatesTheInstalledFolderAndRestartsTheApplication()
        {
            RunUpdateUtility(true, "");

            AssertUpdated();
            for (int i = 0; i < 20 && !File.Exists(Path.Combine(app, "started.txt")); i++)
                Thread.Sleep(250);
            Assert.True(File.Exists(Path.Combine(app, "started.txt")));
        }

        [Fact]
        public void OverRemoting_DownloadsInBlocksAndUpdatesTheInstalledFolder()
        {
            RunUpdateUtility(false, "/silent");

            AssertUpdated();
        }

        [Fact]
        public void OverRemoting_ResumesAPartlyDownloadedPackage()
        {
            byte[] package = new WebClient().DownloadData($"http://127.0.0.1:{server.HttpPort}/getupdatefrom?version=1.0&appname=IXRARIX");
            string temp = Path.Combine(app, "updater", "UpdateTemp");
            Directory.CreateDirectory(temp);
            File.WriteAllBytes(Path.Combine(temp, "update.zip.part"), package.Take(150).ToArray());
            File.WriteAllText(Path.Combine(temp, "download.status"), $"<status updateId=\"IXRARIX_1.0_1.1\" updateSize=\"{package.Length}\" />");

            RunUpdateUtility(false, "/silent");

            AssertUpdated();
        }

        [Fact]
        public void FailingItem_RollsTheFolderBack()
        {
            // The XML item, the last one, can not load a broken file: the three items before it are undone.
            File.WriteAllText(Path.Combine(app, "IXRARIX.exe.config"), "<configuration>");

            string output = RunUpdateUtility(true, "/silent");

            Assert.Contains("System.Xml.XmlException", output);
            Assert.Equal("1.0", Read("version.txt"));
            Assert.Equal("1.0", Read("IXRARIX.txt"));
            Assert.Equal("1.0", Read("old.txt"));
            Assert.Equal("<configuration>", Read("IXRARIX.exe.config"));
        }

        [Fact]
        public void NoNewerVersion_ChangesNothing()
        {
            File.WriteAllText(Path.Combine(app, "version.txt"), "1.1");

            RunUpdateUtility(false, "/silent");

            Assert.Equal("1.1", Read("version.txt"));
            Assert.Equal("1.0", Read("IXRARIX.txt"));
            Assert.Equal("1.0", Read("old.txt"));
            Assert.Equal(Config, Read("IXRARIX.exe.config"));
        }
    }
}
