using System;
using System.Collections.Generic;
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
    /// 009's client modules loaded by the client starter as the IES schema registers them: their menus
    /// in the main window, their object commands, the forms they open and the processes they send.
    /// </summary>
    [Collection("client UI")]
    public class IesClientModulesTests : IDisposable
    {
        /// <summary>Registers the named IES client modules under ("IES", name), as SchemaClientStarter does.</summary>
        class IesModules : SchemaStarter
        {
            readonly string[] modules;

            public IesModules(Starter starter, params string[] modules) : base(starter)
            {
                this.modules = modules;
            }

            public override string Name { get { return "IES"; } }

            public override void BeforeStart()
            {
                SchemaEntities.RegisterObjectTypes(starter);
            }

            public override void Start()
            {
                foreach (string name in modules)
                    starter.AddComponent(new ComponentKey(Name, name), typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client." + name, true));
            }
        }

        /// <summary>Takes the processes a module sends to the server, as 008's handlers would get them.</summary>
        class ServerProcesses : ClientModuleBase
        {
            public static readonly List<Process> Sent = new List<Process>();

            public override List<ProcessKey> GetProcessKeys()
            {
                return new List<ProcessKey> { new ProcessKey("PolicyTaskProcess") };
            }

            public override void Prepare(Process process, ProcessOutput processOutput)
            {
                Sent.Add(process);
                process.SendOnServer = false;
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);

        void Start(params string[] modules)
        {
            MainForm.CreateMain();
            starter.AddClientModule(new IesModules(starter, modules));
            starter.Start();
            ClientModulesProcessor.Load(new ServerProcesses());
            MainForm.Form.Show();
        }

        public void Dispose()
        {
            starter.Stop(false);
            ServerProcesses.Sent.Clear();
            foreach (Form form in Ui.OpenForms())
                form.Close();
            typeof(MainForm).GetProperty("Form").SetValue(null, null);   // the next client starts without a main window
        }

        static ToolStripMenuItem Menu(ToolStripItemCollection items, params string[] path)
        {
            ToolStripMenuItem item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == path[0]);
            return path.Length == 1 ? item : Menu(item.DropDownItems, path.Skip(1).ToArray());
        }

        [Fact]
        public void FlkSchemaModuleAddsItsListsToTheMainMenuAndItsCommandsToSchemasOnly()
        {
            Start("FlkSchemaClientModule");
            var menu = Menu(MainForm.Form.MainMenu.Items, "Модуль Администратора", "Администрирование", "Настройка принятия");
            Assert.Equal(new[] { "Настройки загрузки", "ФЛК Схема" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

            Func<string, IEnumerable<string>> processes = entity => BaseObject.GetInstance(entity, true)
                .GetCommands(null, GEst.CommandsRequestType.Menu).OfType<ProcessCommand>().Select(c => c.ProcessName);
            Assert.Contains("RefreshFLK", processes(FLK_SCHEMA._Entity));
            Assert.Contains("LoadSchemaFile", processes(FLK_SCHEMA._Entity));
            Assert.DoesNotContain("RefreshFLK", processes(FLK_SCHEMA_ITEM._Entity));
        }

        [Fact]
        public void OpenFormOnAnotherInsurersInvoiceOpensTheInvoiceFormOnTheClient()
        {
            Start("ViewForForeignSMOClientModule");
            BaseObject schet = BaseObject.GetInstance(OMS_SCHET._Entity, true);
            var process = new Process("COMMAND_OPEN_FORM", schet);
            ClientModulesProcessor.Run(process);
            Assert.False(process.SendOnServer);
            Form host = MainForm.Form.MdiChildren.Single();
            Assert.Same(schet, host.Controls.OfType<IXRARIX.Client.SchetForm>().Single().Data);
        }

        [Fact]
        public void NewExpertiseErrorTakesTheNumberAfterTheHighestOne()
        {
            Start("ExpertiseFiltersEditiorClientModule");
            foreach (int key in new[] { 1234, 17 })
            {
                var stored = (EXPERTISE_ERROR)BaseObject.GetInstance(EXPERTISE_ERROR._Entity, true);
                stored.ExpertiseErrorID.Value = key;
                Apartment.Root.Add(stored);
            }
            // the list's "Создать" runs the entity's own new-object process
            new GEst.UI.StandardListForm { Parameters = new GEst.Common.UI.StandardListFormParameters { Entity = EXPERTISE_ERROR._Entity } }.Create();
            var form = MainForm.Form.MdiChildren.Single().Controls.OfType<IXRARIX.Client.ExpertiseErrorForm>().Single();
            Assert.Equal(1235, ((EXPERTISE_ERROR)form.Data).ExpertiseErrorID.Value);
        }

        [Fact]
        public void NamesakeSplitOnAGroupTakesTheFirstTwoInsuredOnceAndOpensThePair()
        {
            Start("AdministrationClientModule");
            Assert.NotNull(Menu(MainForm.Form.MainMenu.Items, "Модуль Администратора", "Администрирование", "Разъединение", "Застрахованные"));
            var insured = Enumerable.Range(0, 3).Select(i => BaseObject.GetInstance(INSURED._Entity, true)).ToList();
            var group = new Process("GROUP");
            foreach (BaseObject person in insured)
                group.Add(new Process("NamesakeInsuredSplitProcess", person));
            foreach (Process split in group.Processes)
                ClientModulesProcessor.Run(split);

            Form host = Assert.Single(MainForm.Form.MdiChildren);
            var pair = (NAMESAKE_INSURED)Assert.Single(host.Controls.OfType<RaldaViaDataForm>()).Data;
            Assert.Same(insured[0], pair.Namesake1);
            Assert.Same(insured[1], pair.Namesake2);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void JobsRunOnTheClientAndAreDeletedOnlyWithTheAdministrationModule(bool administration)
        {
            Start(administration ? new[] { "JobExecutorClientModule", "AdministrationClientModule" } : new[] { "JobExecutorClientModule" });
            BaseObject job = BaseObject.GetInstance(RaldaVia.Entities.JOB._Entity, true);
            var commands = job.GetCommands(null, GEst.CommandsRequestType.Menu);
            Assert.Contains(commands.OfType<ProcessCommand>(), c => c.ProcessName == "Execute_Job");
            Assert.Equal(administration, commands.Contains(BaseObject.DeleteObjectCommandName));

            var execute = new Process("Execute_Job", job);
            ClientModulesProcessor.Run(execute);
            Assert.False(execute.SendOnServer);
            Assert.Same(job, Assert.Single(MainForm.Form.MdiChildren).Controls.OfType<RaldaViaDataForm>().Single().Data);
        }

        [Fact]
        public void AttachmentFilesOpenReadOnlyAndLoseTheirEditAndDeleteCommands()
        {
            Start("AttachmentClientModule");
            BaseObject info = BaseObject.GetInstance(ATTACHMENT_INFO_FILE._Entity, true);
            Assert.False(info.GetCommands(null, GEst.CommandsRequestType.Menu).Contains(BaseObject.DeleteObjectCommandName));
            BaseObject insured = BaseObject.GetInstance(INSURED._Entity, true);
            Assert.True(insured.GetCommands(null, GEst.CommandsRequestType.Menu).Contains(BaseObject.DeleteObjectCommandName));
            Assert.False(insured.GetCommands("AttachmentClientModule", GEst.CommandsRequestType.Menu).Contains(BaseObject.DeleteObjectCommandName));

            ClientModulesProcessor.Run(new Process("COMMAND_OPEN_FORM", info));
            var form = Assert.Single(MainForm.Form.MdiChildren).Controls.OfType<IXRARIX.Client.AttachmentInfoFileForm>().Single();
            Assert.Same(info, form.Data);
            Assert.True(form.ForceReadOnly);
        }

        [Fact]
        public void ExecuteTaskOnAGroupSendsAllSelectedTasksToTheServerOnce()
        {
            Start("PolicyTaskManageClintModule");
            var tasks = new[] { (POLICY_TASK)BaseObject.GetInstance(POLICY_TASK._Entity, true), (POLICY_TASK)BaseObject.GetInstance(POLICY_TASK._Entity, true) };
            tasks[0].PolicyTaskID.Value = Guid.NewGuid();
            tasks[1].PolicyTaskID.Value = Guid.NewGuid();
            var group = new Process("GROUP");
            foreach (POLICY_TASK task in tasks)
                group.Add(new Process("ExecuteTask", task));
            foreach (Process execute in group.Processes)
                ClientModulesProcessor.Run(execute);

            Process sent = ServerProcesses.Sent.Single();
            Assert.Equal(tasks.Select(t => t.PolicyTaskID.Value), (Guid[])sent.Object);
            Assert.All(group.Processes, p => Assert.False(p.SendOnServer));
        }
    }
}
