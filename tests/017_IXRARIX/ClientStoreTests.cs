using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Forms;
using GEst.Common;
using GEst.Common.UI;
using GEst.UI;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using Tests.Launcher;
using Tests.ServerApp;
using Xunit;
using ZENDATRA.Entities;

namespace Tests.ClientStore
{
    /// <summary>
    /// A client started against the server app 014 (not local), signed in as the tests' App.config names (admin):
    /// what it reads is 014's store.
    /// </summary>
    [Collection("IXRARIX server")]
    public class ClientStoreTests : IClassFixture<ServerAppFixture>, IDisposable
    {
        readonly ClientStarter starter = new ClientStarter(false);

        public ClientStoreTests(ServerAppFixture app)
        {
            if (!RemotingConfiguration.GetRegisteredWellKnownClientTypes().Any())
                RemotingConfiguration.RegisterWellKnownClientType(typeof(IApplicationServer), "tcp://127.0.0.1:8085/" + ApplicationServerInfo.ObjectUri);
            starter.AddClientModule(new ZENDATRA.Client.SchemaClientStarter(starter));
            IXRARIX.Entities.SchemaEntities.RegisterObjectTypes(starter);
            starter.Start();
        }

        public void Dispose()
        {
            starter.Stop(false);
        }

        [Fact]
        public void TheClientsPickListShowsWhatTheServerStoresAndNotAnUnsavedObject()
        {
            string name = "Шаблон " + Guid.NewGuid();
            var saved = (VERIFICATION_PATTERN)BaseObject.GetInstance(VERIFICATION_PATTERN._Entity, true);
            saved.NamePattern.Value = name;
            saved.Save();
            var unsaved = (VERIFICATION_PATTERN)BaseObject.GetInstance(VERIFICATION_PATTERN._Entity, true);
            unsaved.NamePattern.Value = name;

            using (var list = new StandardListForm { Parameters = new StandardListFormParameters { Entity = VERIFICATION_PATTERN._Entity } })
            {
                list.Show();
                var shown = list.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => (VERIFICATION_PATTERN)i.Tag)
                    .Where(p => p.NamePattern.Value == name).ToList();
                // the server's copy of the saved one
                Assert.Equal(saved.PrimaryKey, Assert.Single(shown).PrimaryKey);
                Assert.NotSame(saved, shown[0]);
            }
        }

        [Fact]
        public void AListWindowsRowShowsTheSavedWorkersName()
        {
            string name = "Иванов " + Guid.NewGuid();
            var worker = (WORKER)BaseObject.GetInstance(WORKER._Entity, true);
            worker.LastName.Value = name;
            worker.Save();

            using (var list = new StandardListForm { Parameters = new StandardListFormParameters { Entity = WORKER._Entity } })
            {
                list.Show();
                var row = list.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single(i => worker.PrimaryKey.Equals(((WORKER)i.Tag).PrimaryKey));
                Assert.Contains(name, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            }
        }

        [Fact]
        public void AFilePatternsVerificationPatternPickedInItsLinkBoxIsSavedOnTheServer()
        {
            var pattern = (VERIFICATION_PATTERN)BaseObject.GetInstance(VERIFICATION_PATTERN._Entity, true);
            pattern.Save();
            var file = (FILE_PATTERN)BaseObject.GetInstance(FILE_PATTERN._Entity, true);
            new Process("COMMAND_OPEN_FORM", file).Run();
            Form host = Ui.OpenForms().Single(f => f.Controls.OfType<ZENDATRA.Client.FilePatternForm>().Any());
            var link = (DbcLinkBox)host.Controls.Find("VerificationPatternRaldaViaLinkBox", true).Single();
            // the user's click on the link box's pick button, then the pattern's row chosen in the list it opens
            var onClick = typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Ui.CloseWindows(() => onClick.Invoke(link.Controls["Pick"], new object[] { EventArgs.Empty }), f => ChooseRow(f, pattern.PrimaryKey));
            host.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Сохранить").PerformClick();
            host.Close();

            var stored = (FILE_PATTERN)BaseObject.GetInstance(FILE_PATTERN._Entity, file.PrimaryKey);
            Assert.Equal(pattern.PrimaryKey, stored.VerificationPattern.PrimaryKey);
            var storedPattern = (VERIFICATION_PATTERN)BaseObject.GetInstance(VERIFICATION_PATTERN._Entity, pattern.PrimaryKey);
            Assert.Contains(file.PrimaryKey, storedPattern.FilePatterns.Cast<BaseObject>().Select(p => p.PrimaryKey));
        }

        /// <summary>In the pick list that opened, the row of the object of that key chosen.</summary>
        static bool ChooseRow(Form f, object key)
        {
            var rows = (f as StandardListForm)?.Controls.OfType<ListView>().Single();
            rows?.Items.Cast<ListViewItem>().Single(i => ((BaseObject)i.Tag).PrimaryKey.Equals(key)).Selected = true;
            (f as StandardListForm)?.Choose();
            return false;
        }

        [Fact]
        public void ARowAddedByAVerificationPatternListsOwnAddButtonIsSavedWithThePatternPicked()
        {
            var pattern = (VERIFICATION_PATTERN)BaseObject.GetInstance(VERIFICATION_PATTERN._Entity, true);
            pattern.Save();
            new Process("COMMAND_OPEN_FORM", BaseObject.GetInstance(VERIFICATION_PATTERN._Entity, pattern.PrimaryKey)).Run();
            Form host = Ui.OpenForms().Single(f => f.Controls.OfType<ZENDATRA.Client.VerificationPatternForm>().Any());
            var list = host.Controls.Find("FilePatternsDbcListView2", true).Single();
            // OnAdd: the shown pattern chosen in the list it opens, another copy of it read from the server
            Ui.CloseWindows(() => ((Button)list.Controls.Find("Add", true).Single()).PerformClick(), f => ChooseRow(f, pattern.PrimaryKey));
            host.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Сохранить").PerformClick();
            host.Close();

            var stored = (VERIFICATION_PATTERN)BaseObject.GetInstance(VERIFICATION_PATTERN._Entity, pattern.PrimaryKey);
            Assert.Equal(pattern.PrimaryKey, ((FILE_PATTERN)stored.FilePatterns.Single()).VerificationPattern.PrimaryKey);
            Assert.Empty(stored.LoadSettingsPatternss);
        }

        [Fact]
        public void CloseSchetSentByTheClientClosesTheStoredInvoiceWithItsCloseInfo()
        {
            var schet = (OMS_SCHET)BaseObject.GetInstance(OMS_SCHET._Entity, true);
            schet.Save();
            var close = new Process("CloseSchet", BaseObject.GetInstance(OMS_SCHET._Entity, schet.PrimaryKey));
            close.SetParameterValue("CloseDate", new DateTime(2024, 3, 5));
            Assert.Empty(close.Run().Errors);

            var closed = (OMS_SCHET)BaseObject.GetInstance(OMS_SCHET._Entity, schet.PrimaryKey);
            Assert.Equal(1, closed.Status.Value);
            Assert.Equal(new DateTime(2024, 3, 5), closed.ReestrCloseInfo.CloseDate.Value);
        }

        [Fact]
        public void AComplaintSavedByTheClientIsLastEditedOnTheServerByItsSignedInUser()
        {
            var complaint = (COMPLAINT)BaseObject.GetInstance(COMPLAINT._Entity, true);
            complaint.CreationDate.Value = DateTime.Today;
            complaint.Save();
            // 008's SaveNotifyHandler stamps the server's current user, the one the save was sent by
            var stored = (COMPLAINT)BaseObject.GetInstance(COMPLAINT._Entity, complaint.PrimaryKey);
            Assert.Equal("admin", stored.LastEditedUser.Login.Value);
        }

        // EconomistOMS's mass report unload: 014's export first asks for its parameters (DateBegin, DateEnd), which
        // the process carries; then the period's invoice reports open on the client, or the export's own message shows
        [Fact]
        public void AMassReportUnloadSentByTheClientOpensThePeriodsReportsOrSaysThereAreNone()
        {
            var schet = (OMS_SCHET)BaseObject.GetInstance(OMS_SCHET._Entity, true);
            schet.FILENAME.Value = "HM" + Guid.NewGuid().ToString("N");
            schet.Save();
            var close = new Process("CloseSchet", BaseObject.GetInstance(OMS_SCHET._Entity, schet.PrimaryKey));
            close.SetParameterValue("CloseDate", new DateTime(2023, 7, 14));
            close.Run();
            Func<int, Process> unload = day =>
            {
                var process = new Process("MassReportUnload");
                process.SetParameterValue("DateBegin", new DateTime(2023, 7, day));
                process.SetParameterValue("DateEnd", new DateTime(2023, 7, day));
                return process;
            };

            unload(14).Run();
            var report = Ui.OpenForms().Single(f => f.Text == schet.FILENAME.Value + ".XLS");
            Assert.StartsWith("reestr_pechat", report.Controls["Content"].Text);
            report.Close();
            Assert.Contains("Не обнаружены данные для заданной выгрузки", Assert.Single(Ui.CloseWindows(() => unload(15).Run())));
        }
    }
}
