using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Forms;
using IXRARIX.Entities;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;
using Tests.ServerApp;
using Xunit;

namespace Tests.Launcher
{
    /// <summary>
    /// 017's start (IXRARIX.Client._App) against the server app 014, under Xvfb: the client signs in (the tests'
    /// App.config names the login admin, the shipped data file's user) before its modules load.
    /// </summary>
    [Collection("IXRARIX server")]
    public class StartTests : IClassFixture<ServerAppFixture>
    {
        public StartTests(ServerAppFixture app)
        {
            if (!RemotingConfiguration.GetRegisteredWellKnownClientTypes().Any())
                RemotingConfiguration.RegisterWellKnownClientType(typeof(IApplicationServer), "tcp://127.0.0.1:8085/" + ApplicationServerInfo.ObjectUri);
        }

        [Fact]
        public void StartShowsTheModulesMenus()
        {
            Form main = IXRARIX.Client._App.Start();
            try
            {
                var menus = ((MainForm)main).MainMenu.Items.Cast<ToolStripMenuItem>().ToList();
                Assert.Contains(menus, m => m.Text == "ZENDATRA" && m.DropDownItems.Count == 6);
                Assert.Contains(menus, m => m.Text == "Модуль Администратора");
                var fias = menus.Single(m => m.Text == "Справочники").DropDownItems.Cast<ToolStripMenuItem>().Single(m => m.Text == "ФИАС");
                Assert.Equal(5, fias.DropDownItems.Count);
                Assert.IsType<IXRARIX.UserArm.MainForm>(main);   // IES's window, with its modules' menus
                Assert.Contains(menus, m => m.Text == "Онкобольные");
            }
            finally
            {
                IXRARIX.Client._App.Stop();
                main.Dispose();
            }
        }

        [Fact]
        public void StartSignsInAsTheConfiguredUserBeforeTheModulesLoad()
        {
            Form main = IXRARIX.Client._App.Start();
            try
            {
                Assert.Equal("admin", LocalConfiguration.CurrentUser.Login.Value);
                // the lists' session variable CURRENT_INSURANCE (Диспансерное наблюдение) is the user's company
                Assert.Equal(LocalConfiguration.CurrentBrunch.Company.CompanyID.Value, RaldaVia.Expressions.VariableExpression.Values["CURRENT_INSURANCE"]);
                // ReExpertise's menu is built from the signed-in user's company
                Assert.Contains(((MainForm)main).MainMenu.Items.Cast<ToolStripMenuItem>(), m => m.Text == "Модуль реэкспертизы");
            }
            finally
            {
                IXRARIX.Client._App.Stop();
                main.Dispose();
            }
        }
    }
}
