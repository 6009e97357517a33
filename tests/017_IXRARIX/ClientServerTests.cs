using System;
using System.Collections;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Processes.UI;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using Tests.ServerApp;
using Xunit;

namespace Tests.Launcher
{
    /// <summary>
    /// The client with the server app 014 running: a data form saves its object on 014 once its validation
    /// passes, and a handler's message reaches the client's error box.
    /// </summary>
    [Collection("IXRARIX server")]
    public class ClientServerTests : IClassFixture<ServerAppFixture>, IDisposable
    {
        readonly ServerAppFixture app;
        readonly IApplicationServer runner = RaldaVia.Common.Process.Runner;

        public ClientServerTests(ServerAppFixture app)
        {
            this.app = app;
            if (!RemotingConfiguration.GetRegisteredWellKnownClientTypes().Any())
                RemotingConfiguration.RegisterWellKnownClientType(typeof(IApplicationServer), "tcp://127.0.0.1:8085/" + ApplicationServerInfo.ObjectUri);
            SchemaEntities.RegisterObjectTypes(new Starter());
            RaldaVia.Common.Process.Runner = ClientModulesProcessor.Runner;
        }

        public void Dispose()
        {
            RaldaVia.Common.Process.Runner = runner;
            foreach (Form form in Ui.OpenForms())
                form.Close();
        }

        int Saves
        {
            get { return app.LogText.Split('\n').Count(line => line.Contains("Процесс Save")); }
        }

        [Fact]
        public void FormSavesItsObjectOnTheServerOnlyOnceValidated()
        {
            BaseObject range = BaseObject.GetInstance(CERTIFICATE_NUMBER_RANGE._Entity, true);
            OpenFormProcess.Run(range, false);
            Form host = Ui.OpenForms().Single(f => f.Controls.OfType<AutoDataForm>().Any(form => form.Data == range));
            ToolStripItem save = host.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Сохранить");
            host.Controls.Find("StartsOn", true).Single().Text = "0300";
            host.Controls.Find("EndsOn", true).Single().Text = "0200";
            int before = Saves;
            Assert.Contains("Период задан не верно", Assert.Single(Ui.CloseWindows(() => save.PerformClick())));
            host.Controls.Find("StartsOn", true).Single().Text = "0100";
            save.PerformClick();
            SpinWait.SpinUntil(() => Saves > before, 10000);
            Assert.Equal(before + 1, Saves);
        }

        [Fact]
        public void AWorkersFormMakesItsUserInTheChildListWithTheWorkerReferenceShown()
        {
            var worker = (WORKER)BaseObject.GetInstance(WORKER._Entity, true);
            OpenFormProcess.Run(worker, false);
            Form host = Ui.OpenForms().Single(f => f.Controls.OfType<AutoDataForm>().Any(form => form.Data == worker));
            var shown = new System.Collections.Generic.List<Control>();
            Ui.CloseWindows(() => ((Button)host.Controls.Find("UserssCreate", true).Single()).PerformClick(),
                f => { shown.AddRange(f.Controls.Find("Worker", true)); return f.Modal; });
            var user = (USERS)Assert.Single(worker.Userss);
            Assert.Same(worker, user.Worker);
            Assert.Equal(worker.ToString(), Assert.Single(shown).Text);
            Assert.Single(((ListView)host.Controls.Find("Userss", true).Single()).Items);
        }

        [Fact]
        public void HandlersMessageReachesTheClientsErrorBox()
        {
            var process = new RaldaVia.Common.Process("UnloadProvideMedicalAssistanceProcessClient");
            process.SetParameterValue("UQO_PARAM", new Hashtable());
            var error = Assert.Throws<ClientInformationException>(() => process.Run());
            string shown = Assert.Single(Ui.CloseWindows(() => IXRARIX.Client._App.CatchException(error)));
            Assert.StartsWith("Ошибка выполнения операции|", shown);
            Assert.Contains("Необходимо указать отчетный год", shown);
        }

        [Fact]
        public void AnErrorTheServerAnswersIsShownOnceAndTheBlankPingAnswersNone()
        {
            string shown = Assert.Single(Ui.CloseWindows(() => new RaldaVia.Common.Process("ImportOuterInfoProcess").Run()));
            Assert.Contains("Не найден обработчик процесса ImportOuterInfoProcess", shown);
            Assert.Empty(Ui.CloseWindows(() => new RaldaVia.Common.Process("BLANK_PROCESS").Run()));
        }
    }
}
