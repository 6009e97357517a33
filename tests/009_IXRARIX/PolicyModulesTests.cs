using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;
using Tests.Launcher;
using Xunit;

namespace Tests.IesClient
{
    /// <summary>
    /// 009's policy and claim modules (RegressionAction, ManagePolicyPacks) started under their keys as the IES
    /// schema registers them, run through their own menus and commands; a module the access check refuses is
    /// run behind it.
    /// </summary>
    [Collection("client UI")]
    public class PolicyModulesTests : IDisposable
    {
        class IesModules : SchemaStarter
        {
            readonly string[] modules;
            readonly Action typesRegistered;

            public IesModules(Starter starter, Action typesRegistered, params string[] modules) : base(starter)
            {
                this.modules = modules;
                this.typesRegistered = typesRegistered;
            }

            public override string Name { get { return "IES"; } }

            public override void BeforeStart()
            {
                SchemaEntities.RegisterObjectTypes(starter);
            }

            public override void Start()
            {
                typesRegistered?.Invoke();
                foreach (string name in modules)
                    starter.AddComponent(new ComponentKey(Name, name), Module(name));
            }
        }

        /// <summary>Takes the processes sent to the server, as 008's handlers would get them.</summary>
        class ServerProcesses : ClientModuleBase
        {
            public static readonly List<Process> Sent = new List<Process>();
            public static string[] Names = new string[0];
            public static object Reply;

            public override List<ProcessKey> GetProcessKeys()
            {
                return Names.Select(n => new ProcessKey(n)).ToList();
            }

            public override void Prepare(Process process, ProcessOutput processOutput)
            {
                Sent.Add(process);
                processOutput[process] = Reply;
                process.SendOnServer = false;
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);
        readonly List<BaseObject> kept = new List<BaseObject>();

        static Type Module(string name)
        {
            return typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client." + name, true);
        }

        void Start(string[] serverProcesses, Action typesRegistered, params string[] modules)
        {
            MainForm.CreateMain();
            starter.AddClientModule(new IesModules(starter, typesRegistered, modules));
            starter.Start();
            ServerProcesses.Names = serverProcesses;
            ClientModulesProcessor.Load(new ServerProcesses());
            MainForm.Form.Show();
        }

        T Keep<T>(T bo) where T : BaseObject
        {
            Apartment.Root.Add(bo);
            kept.Add(bo);
            return bo;
        }

        public void Dispose()
        {
            starter.Stop(false);
            ServerProcesses.Sent.Clear();
            ServerProcesses.Reply = null;
            foreach (BaseObject bo in kept)
                Apartment.Root.Remove(bo);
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

        static string[] Processes(BaseObject bo, string context)
        {
            return bo.GetCommands(context, GEst.CommandsRequestType.Menu).OfType<ProcessCommand>().Select(c => c.ProcessName).ToArray();
        }

        [Fact]
        public void RegressionActionIsRefusedByTheAccessCheckAndBehindItArchivesAClaimAsClosed()
        {
            Start(new[] { BaseObject.SaveProcessName, IXRARIX.Processes.ExecCustomGenerateNumberProcess.Name }, null, "RegressionActionClientModule");
            ServerProcesses.Reply = "1";   // a new claim's number
            Assert.DoesNotContain("Журнал \"Судебные иски\"", MainForm.Form.MainMenu.Items.Cast<ToolStripItem>().Select(i => i.Text));

            var module = (ClientModuleBase)Activator.CreateInstance(Module("RegressionActionClientModule"), true);
            typeof(ClientModuleBase).GetProperty("Key").SetValue(module, new ComponentKey("IES", "RegressionActionClientModule"));
            ClientModulesProcessor.Load(module);
            Assert.True((bool)Module("RegressionActionClientModule").GetProperty("IsLoaded").GetValue(null));   // its own key, not MedicalExpertise's
            var menu = new RaldaVia.Commands.Commands("");
            module.InitializeModule(menu, new Hashtable());
            var archive = (OpenListCommand)menu.AddCommand("Журнал \"Судебные иски\"").FindCommand("Архив");

            var closed = Keep((RAD_STATUS)BaseObject.GetInstance(RAD_STATUS._Entity, true));
            closed.Status.Value = "Закрыт";
            var claim = Keep((REGRESSION_ACTION)BaseObject.GetInstance(REGRESSION_ACTION._Entity, true));
            Assert.Contains("DoArchive", Processes(claim, "IES.REGRESSION_ACTION"));
            Assert.DoesNotContain(BaseObject.NewObjectCommandName, claim.GetCommands("IES.REGRESSION_ACTION", GEst.CommandsRequestType.Menu).Select(c => c.Name));
            Assert.Empty(new Query(REGRESSION_ACTION._Entity) { Condition = archive.Condition }.Run());

            ClientModulesProcessor.Run(new Process("DoArchive", claim));
            Assert.True(claim.IsArchive.Value);
            Assert.Same(closed, claim.RadStatus);
            Assert.Same(claim, ServerProcesses.Sent.Single(p => p.Name == BaseObject.SaveProcessName).Object);
            Assert.Same(claim, new Query(REGRESSION_ACTION._Entity) { Condition = archive.Condition }.Run().Single());
            Assert.Contains("UndoArchive", Processes(claim, "IES.REGRESSION_ACTION_archive"));
        }

        [Fact]
        public void PolicyPacksAreListedOpenAndClosedAndAnOpenPacksZp1IsSentAgain()
        {
            Start(new[] { "SendRequestByHand" }, delegate
            {
                // an insurer's settings (company type 0), as the client's settings holder loads them
                var settings = Keep(COMPANY_SETTINGS.GetInstance(true));
                settings.Company = Keep(COMPANY.GetInstance(true));
                new CompanySettingsHolder().Load();
            }, "ManagePolicyPacksClientModule");
            Assert.Equal(new[] { "Открытые", "Закрытые" }, MenuTexts("Регистр полисов", "Пакеты полисов"));
            Assert.Equal(new[] { "Создать пакеты полисов на даты", "Загрузка пакета полисов от СМО" }, MenuTexts("Действия"));

            var pack = (POLICY_PACK)BaseObject.GetInstance(POLICY_PACK._Entity, true);
            Assert.Equal(new[] { "A08ByHand", "ZP1ByHand", "ReplistByHand" }, Processes(pack, "Open").Intersect(new[] { "A08ByHand", "ZP1ByHand", "ReplistByHand" }));
            Assert.DoesNotContain("ZP1ByHand", Processes(pack, "Closed"));

            var zp1 = new Process("ZP1ByHand", pack);
            ClientModulesProcessor.Run(zp1);
            Assert.False(zp1.SendOnServer);
            Process sent = ServerProcesses.Sent.Single();
            Assert.Same(pack, sent.Object);
            Assert.Equal("ZP1", sent.GetParameterValue("RequestType"));

            ClientModulesProcessor.Run(new Process("COMMAND_OPEN_FORM", pack));
            var form = Assert.Single(MainForm.Form.MdiChildren).Controls.OfType<IXRARIX.Client.PolicyPackForm>().Single();
            Assert.True(form.IsSMO);
            Assert.Null(form.Data);
        }
    

        [Fact]
        public void PolicyIsRefusedByTheAccessCheckAndBehindItPrintsAPolicyAndOpensItsFormByContext()
        {
            Start(new[] { "CREATE_DOCUMENT" }, null, "PolicyClientModule");
            Assert.False(IXRARIX.Client.PolicyClientModule.IsLoaded());
            ClientModulesProcessor.Load(new IXRARIX.Client.PolicyClientModule());

            var policy = new INSURED_POLICY();   // a stored policy (a new one is filled from the dictionaries)
            ServerProcesses.Reply = new RaldaVia.Common.Collections.ReportResults { new RaldaVia.Common.Collections.ReportResult("POLICY_FORM.txt", System.Text.Encoding.UTF8.GetBytes("полис")) };
            ClientModulesProcessor.Run(new Process("PrintPolicy", policy));
            Process document = ServerProcesses.Sent.Single();
            Assert.Same(policy, document.Object);
            Assert.Equal("POLICY_FORM", document.GetParameterValue("Template"));
            Assert.Contains(Ui.OpenForms(), f => f.Text == "POLICY_FORM.txt");

            var open = new Process("COMMAND_OPEN_FORM", policy);
            open.SetParameterValue("Context", "PrInfo");
            ClientModulesProcessor.Run(open);
            Assert.False(open.SendOnServer);
            Assert.Contains(MainForm.Form.MdiChildren, f => f.Controls.OfType<IXRARIX.Client.PrInsuredForm>().Any());
        }
    

        [Fact]
        public void FssFilesAreListedAndClosingOneStampsTheUserAndOffersItsOpening()
        {
            Start(new[] { BaseObject.SaveProcessName }, null, "FSSClientModule");
            Assert.Contains("Данные от ФСС", MenuTexts("Импорт"));
            LocalConfiguration.CurrentUser = (USERS)BaseObject.GetInstance(USERS._Entity, true);
            try
            {
                var file = (FSS_FILE)BaseObject.GetInstance(FSS_FILE._Entity, true);
                file.Status.Value = 0;
                Assert.Contains("CloseFss", Processes(file, null));
                Assert.DoesNotContain("OpenFss", Processes(file, null));

                var close = new Process("CloseFss", file);
                ClientModulesProcessor.Run(close);
                Assert.False(close.SendOnServer);
                Assert.Equal(1, file.Status.Value);
                Assert.Equal(LocalConfiguration.GetDateTime().Date, file.CloseDate.Value);
                Assert.NotNull(file.Users);
                Assert.NotSame(LocalConfiguration.CurrentUser, file.Users);
                Assert.Same(file, ServerProcesses.Sent.Single().Object);
                Assert.Contains("OpenFss", Processes(file, null));
            }
            finally
            {
                LocalConfiguration.CurrentUser = null;
            }
        }
    

        [Fact]
        public void ErpJournalsListMessagesByTypeAndAnAMessageOpensTheAnalysisOfItsPolicy()
        {
            Start(new string[0], null, "FOMSPolicyPacketsClientModule");
            Assert.Equal(8, MenuTexts("Журналы", "Обмен с ЕРП").Count());
            Assert.Contains("ZP6-Запросы списка работающих застрахованных лиц", MenuTexts("Журналы", "Обмен с ЕРП"));

            var message = (FOMS_MESSAGE_TYPE_A)BaseObject.GetInstance(FOMS_MESSAGE_TYPE_A._Entity, true);
            message.InsuredPolicy = new INSURED_POLICY();
            var open = new Process("COMMAND_OPEN_FORM", message);
            ClientModulesProcessor.Run(open);
            Assert.False(open.SendOnServer);
            var form = MainForm.Form.MdiChildren.SelectMany(f => f.Controls.OfType<IXRARIX.Client.FomsPolicyAnalisationForm>()).Single();
            Assert.Same(message.InsuredPolicy, form.Data);

            // a message of another type (ZWI) opens in its own form
            var zwi = BaseObject.GetInstance(FOMS_MESSAGE_TYPE_ZWI._Entity, true);
            var openZwi = new Process("COMMAND_OPEN_FORM", zwi);
            ClientModulesProcessor.Run(openZwi);
            Assert.Same(zwi, ((AutoDataForm)Assert.Single(openZwi.Processes).Object).Data);
        }
    

        [Fact]
        public void ZagsPacksAreClosedAndSentToTheErzWhenNoPersonIsLeftUnderReview()
        {
            Start(new[] { BaseObject.SaveProcessName, IXRARIX.Processes.ImportOuterInfoProcess.Name }, null, "ImportClientModule");
            Assert.Equal(new[] { "Данные от ПФР", "Данные от ЗАГС" }, MenuTexts("Импорт"));

            var pack = (ZAGS_PACK)BaseObject.GetInstance(ZAGS_PACK._Entity, true);
            pack.Status.Value = ZAGS_PACK._Status._0;
            Assert.Equal(new[] { "PackClose" }, Processes(pack, null).Where(n => n.StartsWith("Pack")));
            ClientModulesProcessor.Run(new Process("PackClose", pack));
            Assert.Equal(ZAGS_PACK._Status._1, pack.Status.Value);
            Assert.Same(pack, ServerProcesses.Sent.Single().Object);
            Assert.Equal(new[] { "PackOpen", "PackProcessing" }, Processes(pack, null).Where(n => n.StartsWith("Pack")));

            var person = Keep((ZAGS_DEAD_INFO)BaseObject.GetInstance(ZAGS_DEAD_INFO._Entity, true));
            person.ZagsPack = pack;
            person.Status.Value = ZAGS_DEAD_INFO._Status._0;
            var shown = Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("PackProcessing", pack)));
            Assert.Single(shown, t => t.StartsWith("Внимание|"));
            Assert.Single(ServerProcesses.Sent);   // the warning closed: nothing sent

            person.Status.Value = ZAGS_DEAD_INFO._Status._1;
            ClientModulesProcessor.Run(new Process("PackProcessing", pack));
            Process toErz = ServerProcesses.Sent.Last();
            Assert.Same(pack, toErz.Object);
            Assert.Equal("DeadInfoToERZ", toErz.GetParameterValue(IXRARIX.Processes.ImportOuterInfoProcess.pInfoType));
        }
    

        [Fact]
        public void ErzRequestsAreListedByTypeAndAMessageIsProcessedByItsType()
        {
            Start(new[] { IXRARIX.Processes.ImportOuterInfoProcess.Name }, null, "PolicyERZClientModule");
            Assert.Equal(4, MenuTexts("Регистр полисов", "Запросы в ЕРП").Count());

            var message = (FOMS_MESSAGE_TYPE_ZP)BaseObject.GetInstance(FOMS_MESSAGE_TYPE_ZP._Entity, true);
            Assert.Contains("ProcessMessage", Processes(message, null));
            Assert.DoesNotContain("ProcessMessageCancel", Processes(message, null));
            message.MessageType.Value = 8;
            ClientModulesProcessor.Run(new Process("ProcessMessage", message));
            Process step = ServerProcesses.Sent.Single();
            Assert.Same(message, step.Object);
            Assert.Equal("ProcessingZAGS_ERZ", step.GetParameterValue(IXRARIX.Processes.ImportOuterInfoProcess.pInfoType));

            message.Status.Value = 1;
            Assert.Equal(new[] { "ProcessMessageCancel" }, Processes(message, null).Where(n => n.StartsWith("ProcessMessage")));
            message.MessageType.Value = 10;
            ClientModulesProcessor.Run(new Process("ProcessMessageCancel", message));
            Assert.Equal("ProcessingPFR_ERZ_UNDO", ServerProcesses.Sent.Last().GetParameterValue(IXRARIX.Processes.ImportOuterInfoProcess.pInfoType));
        }
    }
}
