using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using RaldaVia.Common;
using Xunit;

namespace Tests.ServerApp
{
    /// <summary>
    /// The server app 014 started as the README says (mono IXRARIX.ServerApp.exe, its exe.config beside it),
    /// reached the way the client reaches it: .NET Remoting to tcp://127.0.0.1:8085. It runs from a folder of links
    /// to the test's output with its own copy of the shipped data file, which it writes.
    /// </summary>
    public sealed class ServerAppFixture : IDisposable
    {
        public readonly List<string> Log = new List<string>();
        private System.Diagnostics.Process app;
        private readonly IChannel channel = new TcpClientChannel("ixrarix-tests-client", null);
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ixrarix-014-" + Guid.NewGuid().ToString("N"));

        public ServerAppFixture()
        {
            string output = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Folder);
            System.Diagnostics.Process.Start(new ProcessStartInfo("cp", "-rs \"" + Path.Combine(output, ".") + "\" \"" + Folder + "\"") { UseShellExecute = false }).WaitForExit();
            File.Delete(DataFile);
            File.Copy(Path.Combine(output, "IXRARIX.Data.xml"), DataFile);
            Start();
            ChannelServices.RegisterChannel(channel, false);
            Server = (IApplicationServer)Activator.GetObject(typeof(IApplicationServer), "tcp://127.0.0.1:8085/" + ApplicationServerInfo.ObjectUri);
        }

        public string DataFile { get { return Path.Combine(Folder, "IXRARIX.Data.xml"); } }

        private void Start()
        {
            var start = new ProcessStartInfo("mono", "IXRARIX.ServerApp.exe") { WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["LANG"] = "C.UTF-8";
            app = System.Diagnostics.Process.Start(start);
            var started = new ManualResetEventSlim();
            DataReceivedEventHandler read = (s, e) =>
            {
                lock (Log)
                    Log.Add(e.Data);
                if (e.Data == null || e.Data.Contains("сервер приложений запущен") || e.Data.Contains("Ошибка старта"))
                    started.Set();
            };
            app.OutputDataReceived += read;
            app.ErrorDataReceived += read;
            app.BeginOutputReadLine();
            app.BeginErrorReadLine();
            started.Wait(TimeSpan.FromSeconds(60));
        }

        /// <summary>Stops 014 and starts it again.</summary>
        public void Restart()
        {
            Stop();
            Start();
        }

        private void Stop()
        {
            if (!app.HasExited)
                app.Kill();
            app.WaitForExit(10000);
        }

        public IApplicationServer Server { get; }

        public string LogText
        {
            get { lock (Log) return string.Join(Environment.NewLine, Log); }
        }

        public void Dispose()
        {
            ChannelServices.UnregisterChannel(channel);
            Stop();
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("IXRARIX server")]
    public class ServerCollection { }

    [Collection("IXRARIX server")]
    public class ServerAppTests : IClassFixture<ServerAppFixture>
    {
        private readonly ServerAppFixture app;

        public ServerAppTests(ServerAppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// Runs a process by name as the client does: Process.Run through the Remoting proxy.
        /// </summary>
        private object Send(RaldaVia.Common.Process process)
        {
            var runner = RaldaVia.Common.Process.Runner;
            RaldaVia.Common.Process.Runner = app.Server;
            try
            {
                return process.Run()[process];
            }
            finally
            {
                RaldaVia.Common.Process.Runner = runner;
            }
        }

        [Fact]
        public void StartsPluginsAndAnswersServerConfigurationSentByName()
        {
            Assert.Contains("Схема ZENDATRA запущена", app.LogText);
            Assert.Contains("Модуль WELTELIN запущен", app.LogText);
            Assert.Contains("Схема IES запущена", app.LogText);
            // IES's plan section holder, reached by name, tells why it is not ready: it has no SQL Server here.
            Assert.Contains("планирования", (string)Send(new RaldaVia.Common.Process("CheckPlanClassificationHoldersState")));

            var now = Send(new RaldaVia.Common.Process("ServerConfigurationProcess", "GetDateTime"));
            Assert.InRange((DateTime)now, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            // Any other key is the server's appSettings value.
            Assert.Equal("http://127.0.0.1:8087/GetAllDownloadFileInfo", Send(new RaldaVia.Common.Process("ServerConfigurationProcess", "GAR_URI")));
            // A name no handler takes is answered with an error.
            Assert.Equal("Не найден обработчик процесса NoSuchProcess", Assert.Single(app.Server.Run(new RaldaVia.Common.Process("NoSuchProcess")).Errors));
        }

        /// <summary>
        /// Answers the GAR version list service's GET on the address of the server app's GAR_URI with body.
        /// </summary>
        private static void ServeGarVersions(int status, string body, Action run)
        {
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:8087/");
                listener.Start();
                listener.BeginGetContext(r =>
                {
                    var context = listener.EndGetContext(r);
                    Assert.Equal("/GetAllDownloadFileInfo", context.Request.Url.AbsolutePath);
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }, null);
                run();
            }
        }

        private static string Message(ProcessOutput output, string key)
        {
            var process = (RaldaVia.Common.Process)output[key];
            Assert.Equal("GenerateMessageBoxOnClient", process.Name);
            return ((GEst.Common.ClientMessageBoxInfo)process.Object).Text;
        }

        [Fact]
        public void WeltelinVersionsUpdateAddsOnlyNewVersions()
        {
            const string versions = @"[{""VersionId"":20210108,""TextVersion"":""БД ФИАС от 08.01.2021"",""GarXMLFullURL"":""http://127.0.0.1/gar_xml.zip"",""GarXMLDeltaURL"":""http://127.0.0.1/gar_delta_xml.zip"",""Date"":""2021-01-08""},
                {""VersionId"":20210105,""TextVersion"":""БД ФИАС от 05.01.2021"",""GarXMLFullURL"":""http://127.0.0.1/gar_xml.zip"",""GarXMLDeltaURL"":""http://127.0.0.1/gar_delta_xml.zip"",""Date"":""2021-01-05""}]";
            ProcessOutput output = null;
            ServeGarVersions(200, versions, () => output = app.Server.Run(new RaldaVia.Common.Process("WeltelinVersionsUpdate")));
            Assert.Contains("загружены данные о версиях ГАР ФИАС с 2021-01-05 по 2021-01-08", Message(output, "successMessage"));

            ServeGarVersions(200, versions, () => output = app.Server.Run(new RaldaVia.Common.Process("WeltelinVersionsUpdate")));
            Assert.Contains("текущие версии актуальны", Message(output, "successMessage"));

            ServeGarVersions(500, "", () => output = app.Server.Run(new RaldaVia.Common.Process("WeltelinVersionsUpdate")));
            Assert.StartsWith("Не удалось обновить данные", Message(output, "errorMessage"));
        }

        [Fact]
        public void KeepsASavedObjectAcrossARestart()
        {
            var worker = (IXRARIX.Entities.WORKER)new GEst.Common.Apartment().GetInstance(IXRARIX.Entities.WORKER._Entity, true);
            worker.LastName.Value = "Сохранённый";
            Send(new RaldaVia.Common.Process("Save", worker));
            app.Restart();
            var query = new GEst.Expression.Query(IXRARIX.Entities.WORKER._Entity) { Condition = new GEst.Expression.Criterion(new GEst.Expression.Path(IXRARIX.Entities.WORKER.siaLastName), new GEst.Expression.ConstOperand("Сохранённый")) };
            var found = (GEst.Expression.QueryResult)Send(GEst.Processes.ListDataRequestProcess.Create(GEst.Processes.ListDataRequestProcess.QMType.CreateQueryManage, query, false, null, null));
            Assert.Equal(worker.WorkerID.Value, ((IXRARIX.Entities.WORKER)Assert.Single(found)).WorkerID.Value);
        }

        [Fact]
        public void GenerateNumberGoesToTheDatabaseProcedure()
        {
            // WELTELIN's numbering (an entity no schema of the server describes): sp_GenerateNumber runs on the
            // settings' SQL Server, which this machine lacks.
            var process = new RaldaVia.Common.Process("GenerateNumberProcess");
            process.SetParameterValue("EntityID", 900000);
            process.SetParameterValue("NumberName", "SCHET");
            var ex = Assert.ThrowsAny<Exception>(() => Send(process));
            Assert.IsAssignableFrom<System.Data.Common.DbException>(ex);
        }
    }
}
