using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Windows.Forms;
using App.About;
using App.Main;
using GEst.Client.ClientModules;
using GEst.UI;
using GEst.UI.UserInterface;
using RaldaVia.Client;
using RaldaVia.Common;
using Tests.Launcher;
using Tests.ServerApp;
using Xunit;

namespace Tests.WeltelinClient
{
    /// <summary>
    /// 006's client starter, modules, main form and About box, with the server app 014 running.
    /// </summary>
    [Collection("IXRARIX server")]
    public class WeltelinClientTests : IClassFixture<ServerAppFixture>, IDisposable
    {
        readonly ServerAppFixture app;
        readonly ClientStarter starter = new ClientStarter(true);

        public WeltelinClientTests(ServerAppFixture app)
        {
            this.app = app;
            if (!RemotingConfiguration.GetRegisteredWellKnownClientTypes().Any())
                RemotingConfiguration.RegisterWellKnownClientType(typeof(IApplicationServer), "tcp://127.0.0.1:8085/" + ApplicationServerInfo.ObjectUri);
            starter.AddClientModule(new WELTELIN.Client.SchemaClientStarter(starter));
            starter.Start();
        }

        public void Dispose()
        {
            starter.Stop(false);
            ClientCommandUIHandler.CommandUIHandler = new ClientCommandUIHandler();
            foreach (Form form in Ui.OpenForms())
                form.Close();
        }

        [Fact]
        public void AdministratorOpensTheFiasRegistersReadOnly()
        {
            var stored = GEst.Common.BaseObject.GetInstance("WELTELIN.ADDROBJ", true);
            GEst.Common.Apartment.Root.Add(stored);
            foreach (string entity in new[] { "WELTELIN.ADDROBJ", "WELTELIN.HOUSE", "WELTELIN.NORMDOC", "WELTELIN.ROOM", "WELTELIN.STEAD" })
            {
                new OpenFormCommand(entity, entity).Execute();
                var form = Ui.OpenForms().SelectMany(f => f.Controls.OfType<AutoDataForm>()).Single();
                Assert.True(form.ForceReadOnly);
                var list = (ListView)form.Controls.Find("List", true).Single();
                Assert.NotEmpty(list.Columns);
                Assert.Equal(entity == "WELTELIN.ADDROBJ", list.Items.Cast<ListViewItem>().Any(i => i.Tag == stored));
                form.FindForm().Close();
            }
            GEst.Common.Apartment.Root.Remove(stored);
        }

        [Fact]
        public void LoadGarfiasRunsOnTheServerWithIsFullAndVersionId()
        {
            string folder = Path.Combine(Path.GetTempPath(), "gar-client-test");
            Directory.CreateDirectory(folder);
            GEst.Common.Apartment.Root.Add(GEst.Common.BaseObject.GetInstance("WELTELIN.GAR_VERSION", true));   // a stored version
            Exception answer = null;
            Ui.CloseWindows(() =>
            {
                try
                {
                    new CustomCommand("Загрузить ГАР ФИАС", "LoadGARFIAS_Client").Execute();
                }
                catch (Exception e)
                {
                    answer = e;
                }
            }, PickFolderAndVersion(folder));
            Assert.Null(answer);
            // the server's log reaches the test through its output stream, a moment after the answer
            System.Threading.SpinWait.SpinUntil(() => app.LogText.Contains("Процесс LoadGARFIAS"), 10000);
            Assert.Contains("Процесс LoadGARFIAS", app.LogText);
        }

        // chooses the folder in the folder dialog and the listed version in the GAR version list
        static Func<Form, bool> PickFolderAndVersion(string folder)
        {
            return f =>
            {
                var list = f as StandardListForm;
                var rows = list?.Controls.OfType<ListView>().Single();
                if (rows != null && rows.Items.Count > 0)
                {
                    rows.Items[0].Selected = true;
                    list.Choose();
                }
                var dialog = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as FolderBrowserDialog;
                if (dialog != null)
                {
                    object tree = typeof(FolderBrowserDialog).GetField("folderBrowserTreeView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    tree.GetType().GetProperty("SelectedPath").SetValue(tree, folder, null);
                    ((Button)typeof(FolderBrowserDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                    dialog.SelectedPath = folder;
                }
                return false;
            };
        }

        [Fact]
        public void MainFormOpensListsThroughTheWeltelinHandler()
        {
            using (var main = new WeltelinMainForm())
            {
                main.Show();
                Assert.StartsWith("ФИАС | ", main.Text);
                Assert.Equal("WELTELINClientCommandUIHandler", ClientCommandUIHandler.CommandUIHandler.GetType().Name);
                var process = new RaldaVia.Common.Process("COMMAND_OPEN_LIST");
                process.SetParameterValue("ParameterString", "WELTELIN.HOUSE");
                process.SetParameterValue("Context", "PLAIN_LIST");
                ClientModulesProcessor.Run(process);
                var list = Ui.OpenForms().OfType<StandardListForm>().Single();
                Assert.Equal("WELTELIN.HOUSE", list.Parameters.Entity);
                list.Close();
            }
        }

        [Fact]
        public void ReportServicePreviewsEachDocumentTheServerMade()
        {
            var show = typeof(AboutForm).Assembly.GetType("App.Reports.ReportService").GetMethod("ShowReport", BindingFlags.NonPublic | BindingFlags.Static);
            var version = GEst.Common.BaseObject.GetInstance("WELTELIN.GAR_VERSION", true);
            show.Invoke(null, new object[] { version, "Версии ГАР" });
            var preview = Ui.OpenForms().Single(f => f.Text == "Версии ГАР - print.preview.txt");
            Assert.StartsWith("Версии ГАР", preview.Controls.Find("Content", true).Single().Text);
            Assert.Contains("Процесс CREATE_DOCUMENT", app.LogText);
        }

        [Fact]
        public void AboutBoxAsksTheServerForItsVersion()
        {
            using (var about = new AboutForm())
            {
                about.Show();
                Assert.Null(about.BackgroundImage);
                string server = AssemblyName.GetAssemblyName(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IXRARIX.ServerApp.exe")).Version.ToString();
                Assert.Equal(server, about.Controls.Find("lblServerVersion", true).Single().Text);
                Assert.Equal(Environment.OSVersion.ToString(), about.Controls.Find("lblSystem", true).Single().Text);
            }
        }
    }
}
