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
    /// 009's medical expertise modules (MedicalExpertise, ReExpertise, MedicalExpertiseComplaints) started
    /// under their keys as the IES schema registers them, run through their own menus and commands.
    /// </summary>
    [Collection("client UI")]
    public class MedicalExpertiseTests : IDisposable
    {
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

        /// <summary>Takes the processes sent to the server, as 008's handlers would get them.</summary>
        class ServerProcesses : ClientModuleBase
        {
            public static readonly List<Process> Sent = new List<Process>();
            public static string[] Names = new string[0];

            public override List<ProcessKey> GetProcessKeys()
            {
                return Names.Select(n => new ProcessKey(n)).ToList();
            }

            public override void Prepare(Process process, ProcessOutput processOutput)
            {
                Sent.Add(process);
                process.SendOnServer = false;
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);

        void Start(string[] serverProcesses, params string[] modules)
        {
            MainForm.CreateMain();
            starter.AddClientModule(new IesModules(starter, modules));
            starter.Start();
            ServerProcesses.Names = serverProcesses;
            ClientModulesProcessor.Load(new ServerProcesses());
            MainForm.Form.Show();
        }

        public void Dispose()
        {
            starter.Stop(false);
            ServerProcesses.Sent.Clear();
            foreach (Form form in Ui.OpenForms())
                form.Close();
            typeof(MainForm).GetProperty("Form").SetValue(null, null);
        }

        static IEnumerable<string> MenuTexts(params string[] path)
        {
            ToolStripItemCollection items = MainForm.Form.MainMenu.Items;
            foreach (string text in path)
                items = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text).DropDownItems;
            return items.Cast<ToolStripItem>().Select(i => i.Text);
        }

        [Fact]
        public void ComplaintsListsClaimsAndMakesAClaimFromAnInspectionAct()
        {
            Start(new[] { BaseObject.SaveProcessName }, "MedicalExpertiseComplaintsClientModule");
            Assert.Equal(new[] { "Претензии", "Жалобы", "Заявки по жалобам и претензиям", "Архив" }, MenuTexts("Медицинская экспертиза"));
            Assert.Equal(new[] { "Заявки по жалобам и претензиям" }, MenuTexts("Медицинская экспертиза", "Архив"));
            Assert.Equal(new[] { "Добавленные счета" }, MenuTexts("Счета-реестры"));

            var act = (SMO_ACT)BaseObject.GetInstance(SMO_ACT._Entity, true);
            Assert.Contains("CreateClaim", act.GetCommands(null, GEst.CommandsRequestType.Menu).OfType<ProcessCommand>().Select(c => c.ProcessName));
            Assert.DoesNotContain("CreateClaim", BaseObject.GetInstance(CLAIM._Entity, true).GetCommands(null, GEst.CommandsRequestType.Menu).OfType<ProcessCommand>().Select(c => c.ProcessName));

            var process = new Process("CreateClaim", act);
            var shown = Ui.CloseWindows(() => ClientModulesProcessor.Run(process));
            Assert.False(process.SendOnServer);
            Assert.Single(shown, s => s.StartsWith("Формирование претензий|"));
            var claim = (CLAIM)ServerProcesses.Sent.Single().Object;
            Assert.Same(act, claim.SmoAct);
            Assert.False(claim.DateCreate.IsNull);
        }
    }
}
