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
    /// 009's modules (c009i's part of the list), started by the client starter under their keys as the
    /// IES schema starter registers them, then run through their own menus and processes.
    /// </summary>
    [Collection("client UI")]
    public class ModulesTests_i : IDisposable
    {
        static readonly string[] Names = { "SurveyClientModule" };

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
                foreach (string name in Names)
                    starter.AddComponent(new ComponentKey(Name, name), typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client." + name, true));
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);

        public ModulesTests_i()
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

        [Fact]
        public void SurveyShowsItsMenuAndOpensASurveyInAGeneratedFormOnTheClient()
        {
            Assert.Contains("Анкетирование", MainForm.Form.MainMenu.Items.OfType<ToolStripMenuItem>().Select(i => i.Text));
            var survey = SURVEY.GetInstance(true, new Apartment());
            var process = new Process("COMMAND_OPEN_FORM", survey);
            ClientModulesProcessor.Run(process);
            Assert.False(process.SendOnServer);
            var form = Assert.IsType<AutoDataForm>(process.Processes.Single().Object);
            Assert.Same(survey, form.Data);
        }
    }
}
