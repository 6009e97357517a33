using System;
using System.Linq;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Common;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;
using Tests.Launcher;
using Xunit;

namespace Tests.IesClient
{
    /// <summary>
    /// 009's modules CancerReestr and DnList, started by the client starter under their keys as the
    /// IES schema starter registers them, then run through their own menus and processes.
    /// </summary>
    [Collection("client UI")]
    public class CancerAndDnRegistryModulesTests : IDisposable
    {
        class IesModules : SchemaStarter
        {
            public IesModules(Starter starter) : base(starter) { }

            public override string Name { get { return "IES"; } }

            public override void BeforeStart()
            {
                SchemaEntities.RegisterObjectTypes(starter);
            }

            public override void Start()
            {
                foreach (string name in new[] { "CancerReestrClientModule", "DnListClientModule" })
                    starter.AddComponent(new ComponentKey(Name, name), typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client." + name, true));
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);

        public CancerAndDnRegistryModulesTests()
        {
            MainForm.CreateMain();
            starter.AddClientModule(new IesModules(starter));
            starter.Start();
        }

        public void Dispose()
        {
            starter.Stop(false);
            foreach (Form form in Ui.OpenForms())
                form.Close();
            typeof(MainForm).GetProperty("Form").SetValue(null, null);
        }

        static string[] Menu(ToolStripItemCollection items, params string[] path)
        {
            ToolStripMenuItem item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == path[0]);
            return path.Length == 1 ? item.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray() : Menu(item.DropDownItems, path.Skip(1).ToArray());
        }

        [Fact]
        public void CancerAndDnRegistriesListTheirFilesAndAskForTheFileToLoad()
        {
            var items = MainForm.Form.MainMenu.Items;
            Assert.Equal(new[] { "Загруженные файлы", "Записи" }, Menu(items, "Онкобольные"));
            Assert.Equal(new[] { "Загруженные файлы", "Сведения о ДН", "Записи о застрахованном", "Записи о фактах диспансерного наблюдения" }, Menu(items, "Диспансерное наблюдение"));
            Assert.Equal(new[] { "Загрузить файл со сведениями о онкобольных", "Загрузить файл сведений о диспансерном наблюдении" }, Menu(items, "Модуль реэкспертизы", "Сервис", "Загрузка"));

            var process = new Process("ManualLoadCancerFile");
            Assert.Single(Ui.CloseWindows(() => ClientModulesProcessor.Run(process)));   // the file dialog, cancelled: nothing to import
            Assert.Empty(process.Processes);
            Assert.False(process.SendOnServer);
        }
    }
}
