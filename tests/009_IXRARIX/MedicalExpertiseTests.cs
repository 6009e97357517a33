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
            foreach (BaseObject bo in added)
                Apartment.Root.Remove(bo);
            CanReExpertise(false);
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

        [Fact]
        public void ComplaintRequestListAndItsArchivePickDifferentRequestsOfTheUsersCompany()
        {
            var company = COMPANY.GetInstance(true);
            LocalConfiguration.CurrentUser = USERS.GetInstance(true);
            LocalConfiguration.CurrentUser.Branch = BRANCH.GetInstance(true);
            LocalConfiguration.CurrentUser.Branch.Company = company;
            Func<bool?, MEDICAL_REQUEST> request = archived =>
            {
                var r = MEDICAL_REQUEST.GetInstance(true);
                r.Users = LocalConfiguration.CurrentUser;
                if (archived.HasValue)
                    r.IsArchive.Value = archived.Value;
                Apartment.Root.Add(r);
                added.Add(r);
                return r;
            };
            try
            {
                MEDICAL_REQUEST current = request(false), unflagged = request(null), archive = request(true), expertise = request(false);
                expertise.MedicalExpertise = MEDICAL_EXPERTISE.GetInstance(Guid.NewGuid());
                request(false).Users = USERS.GetInstance(true);
                Start(new string[0], "MedicalExpertiseComplaintsClientModule");
                Func<Action, IEnumerable<object>> shown = open =>
                {
                    open();
                    var list = Ui.OpenForms().Concat(MainForm.Form.MdiChildren.SelectMany(f => f.Controls.OfType<Form>())).OfType<GEst.UI.StandardListForm>().Last();
                    var objects = list.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Tag).ToList();
                    list.Close();
                    return objects;
                };
                Func<string, Action> menu = archiveGroup => () =>
                {
                    ToolStripItemCollection items = MainForm.Form.MainMenu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Медицинская экспертиза").DropDownItems;
                    if (archiveGroup != null)
                        items = items.OfType<ToolStripMenuItem>().Single(i => i.Text == archiveGroup).DropDownItems;
                    items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Заявки по жалобам и претензиям").PerformClick();
                };
                Assert.Equal(new object[] { current, unflagged }, shown(menu(null)));
                Assert.Equal(new object[] { archive }, shown(menu("Архив")));

                // the expertise module's own request lists (called directly: its access check refuses it)
                var commands = new RaldaVia.Commands.Commands("");
                var module = (ClientModuleBase)Activator.CreateInstance(typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.MedicalExpertiseClientModule", true), true);
                module.InitializeModule(commands, new System.Collections.Hashtable());
                Assert.Equal(new object[] { expertise }, shown(commands["Медицинская экспертиза"].FindCommand("Заявки").Execute));
                Assert.Empty(shown(commands["Медицинская экспертиза/Архив"].FindCommand("Заявки").Execute));
            }
            finally
            {
                LocalConfiguration.CurrentUser = null;
            }
        }

        readonly List<BaseObject> added = new List<BaseObject>();

        /// <summary>The expertise module's feature CanReExpertise (kept by the module for its siblings).</summary>
        static void CanReExpertise(bool on)
        {
            typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.MedicalExpertiseClientModule", true)
                .GetField("CanReExpertise", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, on);
        }

        MEDICAL_EXPERTISE_FOLDER Folder(string caption, int code, bool reexpertise)
        {
            var folder = MEDICAL_EXPERTISE_FOLDER.GetInstance(true);
            folder.Caption.Value = caption;
            folder.Code.Value = code;
            folder.IsReexpertise.Value = reexpertise;
            Apartment.Root.Add(folder);
            added.Add(folder);
            return folder;
        }

        static IEnumerable<string> Texts(RaldaVia.Commands.Commands menu)
        {
            return menu.Cast<RaldaVia.Commands.Command>().Select(c => c.Text);
        }

        [Fact]
        public void ExpertiseModuleIsRefusedByTheAccessCheckAndListsReExpertiseFoldersOnlyWithItsFeature()
        {
            Type type = typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.MedicalExpertiseClientModule", true);
            var module = (ClientModuleBase)Activator.CreateInstance(type, true);
            Assert.False(((GEst.Client.ClientModules.ILoadableClientModule)module).CanLoad());

            Folder("МЭЭ", 2, false);
            Folder("Реэкспертиза", 1, true);
            Folder("Закрытая", 3, false).IsActive.Value = false;
            var commands = new RaldaVia.Commands.Commands("");
            module.InitializeModule(commands, new System.Collections.Hashtable());
            Assert.Equal(new[] { "МЭЭ", "Заявки", "Медицинские акты", "Архив" }, Texts(commands["Медицинская экспертиза"]));
            Assert.Equal(new[] { "Реэкспертиза", "МЭЭ", "Заявки", "Медицинские акты" }, Texts(commands["Медицинская экспертиза/Архив"]));
            Assert.Contains(module.GetProcessKeys(), k => k.ProcessName == "closeAct" && k.EntityName == "IES.MEDICAL_ACT");

            commands = new RaldaVia.Commands.Commands("");
            module.InitializeModule(commands, new System.Collections.Hashtable { { "CanReExpertise", true } });
            Assert.Equal(new[] { "Реэкспертиза", "МЭЭ", "Заявки", "Медицинские акты", "Архив" }, Texts(commands["Медицинская экспертиза"]));
        }

        [Fact]
        public void ActOffersClosingUntilConfirmedThenArchiveUnloadAndThePayDateForAnInsurer()
        {
            Type type = typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.MedicalExpertiseClientModule", true);
            var module = (IContextCommandProvider)Activator.CreateInstance(type, true);
            var act = MEDICAL_ACT.GetInstance(true);
            Func<IEnumerable<string>> processes = () =>
            {
                var collection = new CommandCollection();
                module.DefineCommands(collection, act, "IES.MEDICAL_ACT", GEst.CommandsRequestType.Toolbar);
                return collection.OfType<ProcessCommand>().Select(c => c.ProcessName);
            };
            Assert.Equal(new[] { "printAct", "closeAct", "GoToRequest" }, processes());

            var company = COMPANY.GetInstance(true);
            company.CompanyType.Value = (int)COMPANY_TYPE.ctSMO;
            LocalConfiguration.CurrentUser = USERS.GetInstance(true);
            LocalConfiguration.CurrentUser.Branch = BRANCH.GetInstance(true);
            LocalConfiguration.CurrentUser.Branch.Company = company;
            try
            {
                act.IsConfirm.Value = true;
                Assert.Equal(new[] { "DoArchive", "printAct", "SetDateOfPay", "unloadAct", "SetIsSended", "GoToRequest" }, processes());
            }
            finally
            {
                LocalConfiguration.CurrentUser = null;
            }
        }

        [Fact]
        public void ClosingAnActWithoutItsDateIsRefusedAndTheActKeepsItsChanges()
        {
            var module = (ClientModuleBase)Activator.CreateInstance(typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.MedicalExpertiseClientModule", true), true);
            var act = MEDICAL_ACT.GetInstance(true);
            act.DatePost.SetNull();
            act.IsConfirm.Value = true;   // an edit not saved yet
            var close = new Process("closeAct", act);
            close.SetParameterValue("CloseSchetDate", new DateTime(2024, 3, 1));
            Assert.Contains("Заполните атрибут дата акта", Assert.Single(Ui.CloseWindows(() => module.Prepare(close, new ProcessOutput()))));
            Assert.Empty(close.Processes);
            Assert.True(act.Fields["IsConfirm"].IsModified);
        }

        [Fact]
        public void GoToRequestOfAnActOpensACopyOfItsRequestOnTheClient()
        {
            Type type = typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.MedicalExpertiseClientModule", true);
            var module = (ClientModuleBase)Activator.CreateInstance(type, true);
            var act = MEDICAL_ACT.GetInstance(true);
            act.MedicalRequest = MEDICAL_REQUEST.GetInstance(true);
            act.MedicalRequest.Number.Value = 7;

            var process = new Process("GoToRequest", act);
            module.Prepare(process, new ProcessOutput());
            Assert.False(process.SendOnServer);
            Process open = process.Processes.Single();
            Assert.Equal("COMMAND_OPEN_FORM", open.Name);
            var shown = (MEDICAL_REQUEST)open.Object;
            Assert.NotSame(act.MedicalRequest, shown);
            Assert.Equal(7, shown.Number.Value);
        }

        [Fact]
        public void ExpertReportsOfARequestGoIntoTheChosenFolderWhichTheConfigKeeps()
        {
            Start(new[] { BaseObject.SaveProcessName });
            Type type = typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.MedicalExpertiseClientModule", true);
            var module = (ClientModuleBase)Activator.CreateInstance(type, true);
            string folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"))).FullName;

            var process = new Process("printExpertReport", MEDICAL_REQUEST.GetInstance(true));
            Ui.CloseWindows(() => module.Prepare(process, new ProcessOutput()), form =>
            {
                var dialog = form.GetType().GetField("owner", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(form) as FolderBrowserDialog;
                Button ok = dialog == null ? form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Yes") : (Button)typeof(FolderBrowserDialog).GetField("okButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
                if (ok == null)
                    return form.Modal;
                if (dialog != null)
                    dialog.SelectedPath = folder;
                ok.PerformClick();
                return false;
            });
            Assert.False(process.SendOnServer);
            Assert.Equal(folder, System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings["printExpertReportPath"].Value);
        }

        [Fact]
        public void ReExpertiseSelectionFromAnActGoesToTheServerWithTheChosenReExpertiseFolder()
        {
            var company = COMPANY.GetInstance(true);
            company.CompanyType.Value = (int)COMPANY_TYPE.ctSMO;
            LocalConfiguration.CurrentUser = USERS.GetInstance(true);
            LocalConfiguration.CurrentUser.Branch = BRANCH.GetInstance(true);
            LocalConfiguration.CurrentUser.Branch.Company = company;
            try
            {
                Start(new[] { "NewSelection" }, "ReExpertiseClientModule");
                Assert.Equal(new[] { "Загрузить сведения об исполнении по банку", "Загрузить акт экспертизы от СМО" }, MenuTexts("Модуль реэкспертизы", "Сервис", "Загрузка"));
                Assert.Equal(new[] { "Акты экспертизы", "Файлы актов" }, MenuTexts("Акты от СМО"));
            }
            finally
            {
                LocalConfiguration.CurrentUser = null;
            }

            var act = SMO_ACT.GetInstance(true);
            act.SmoActID.Value = Guid.NewGuid();
            Func<IEnumerable<string>> commands = () => act.GetCommands(null, GEst.CommandsRequestType.Menu).Select(c => c.Name);
            Assert.DoesNotContain("Создать отбор", commands());
            CanReExpertise(true);
            Assert.Contains("Создать отбор", commands());
            CanReExpertise(false);

            Folder("Экспертиза", 1, false);
            var folder = Folder("Реэкспертиза", 2, true);
            var process = new Process("NewSelection", act);
            string[] offered = null;
            Ui.CloseWindows(() => ClientModulesProcessor.Run(process), f =>
            {
                var list = f.Controls.OfType<ListBox>().SingleOrDefault();
                if (list == null)
                    return false;
                offered = list.Items.Cast<object>().Select(o => ((MEDICAL_EXPERTISE_FOLDER)o).Caption.Value).ToArray();
                list.SelectedIndex = 0;
                f.DialogResult = DialogResult.OK;
                return false;
            });
            Assert.Equal(new[] { "Реэкспертиза" }, offered);
            Process sent = ServerProcesses.Sent.Single();
            Assert.Equal(new[] { act.SmoActID.Value }, (List<Guid>)sent.Object);
            Assert.Same(folder, sent.GetParameter("MedicalExpertiseFolderParam"));
        }
    }
}
