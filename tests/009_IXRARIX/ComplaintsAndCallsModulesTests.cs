using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Common;
using IXRARIX.Client;
using IXRARIX.Entities;
using RaldaVia.Client.UserInterface;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities.Components;
using Tests.Launcher;
using Xunit;

namespace Tests.IesClient
{
    /// <summary>
    /// 009's modules InsuredRights, ControlRegistration, ControlRegistrationSecondLevel and CallCenterIntegration, started by the client starter
    /// under their keys as the IES schema starter registers them, then run from the main window's menus, their
    /// objects' commands and the processes they take part in.
    /// </summary>
    [Collection("client UI")]
    public class ComplaintsAndCallsModulesTests : IDisposable
    {
        class ModulesStarter : ClientSchemaStarter
        {
            public ModulesStarter(ClientStarter starter) : base(starter) { }

            public override string SchemaName { get { return "IES"; } }

            public override void RegisterClassTypes()
            {
                ObjectType.RegisterObjectTypes(SchemaEntities.ClassConductor);
            }

            public override void ClientModuleSchemaSpecificReg()
            {
                foreach (string name in new[] { "InsuredRightsClientModule", "ControlRegistrationClientModule", "ControlRegistrationClientModuleSecondLevel", "CallCenterIntegrationClientModule" })
                    RegisterObjectType(new ObjectId(SchemaName, name), typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client." + name, true));
            }
        }

        /// <summary>Takes the saves the modules send to the server, and the call centre's ping (sent by its thread at any
        /// time, so not recorded).</summary>
        class ServerSide : ClientModuleBase
        {
            public static readonly List<Process> Sent = new List<Process>();

            public override List<ProcessKey> GetProcessKeys()
            {
                return new List<ProcessKey> { new ProcessKey(BaseObject.SaveProcessName), new ProcessKey("BLANK_PROCESS") };
            }

            public override void Prepare(Process process, ProcessOutput processOutput)
            {
                if (process.Name != "BLANK_PROCESS")
                    Sent.Add(process);
                // the listener's thread runs a call's process: its card is taken here and not opened off the window's thread
                if (process.Name != "BLANK_PROCESS" && MainForm.Form.InvokeRequired)
                    throw new InvalidOperationException("saved on the listener's thread");
                process.SendOnServer = false;
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);
        readonly List<BaseObject> stored = new List<BaseObject>();

        public ComplaintsAndCallsModulesTests()
        {
            MainForm.CreateMain();
            starter.AddClientModule(new ModulesStarter(starter));
            starter.Start();
            ClientModulesProcessor.Load(new ServerSide());
            MainForm.Form.Show();
            // a new card takes its defaults from the signed-in user's branch company
            LocalConfiguration.CurrentUser = USERS.GetInstance(true);
            LocalConfiguration.CurrentUser.Branch = BRANCH.GetInstance(true);
            LocalConfiguration.CurrentUser.Branch.Company = COMPANY.GetInstance(true);
        }

        public void Dispose()
        {
            starter.Stop(false);
            foreach (BaseObject bo in stored)
                Apartment.Root.Remove(bo);
            ServerSide.Sent.Clear();
            LocalConfiguration.CurrentUser = null;
            object company;
            RaldaVia.Expressions.VariableExpression.Values.TryRemove("CURRENT_INSURANCE", out company);
            foreach (Form form in Ui.OpenForms())
                form.Close();
            typeof(MainForm).GetProperty("Form").SetValue(null, null);
        }

        T Store<T>(T bo) where T : BaseObject
        {
            Apartment.Root.Add(bo);
            stored.Add(bo);
            return bo;
        }

        static ToolStripMenuItem Menu(params string[] path)
        {
            ToolStripItemCollection items = MainForm.Form.MainMenu.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                items = item.DropDownItems;
            }
            return item;
        }

        static RaldaViaDataForm OpenedForm()
        {
            return MainForm.Form.MdiChildren.Last().Controls.OfType<RaldaViaDataForm>().Single();
        }

        [Fact]
        public void ComplaintsListShowsOnlyWorkingComplaintsAndOpensOneInItsForm()
        {
            var working = Store(COMPLAINT.GetInstance(true));
            working.IsArchive.Value = false;
            var archived = Store(COMPLAINT.GetInstance(true));
            archived.IsArchive.Value = true;

            Menu("Защита прав застрахованных", "Жалобы").PerformClick();
            var list = Ui.OpenForms().Concat(MainForm.Form.MdiChildren.SelectMany(f => f.Controls.OfType<Form>())).OfType<GEst.UI.StandardListForm>().Last();
            var shown = list.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Tag).ToList();
            Assert.Contains(working, shown);
            Assert.DoesNotContain(archived, shown);
            Assert.NotNull(Menu("Защита прав застрахованных", "Архив", "Жалобы"));
            Assert.NotNull(Menu("Модуль реэкспертизы", "Сервис", "Загрузка", "Загрузить файл обращений и жалоб граждан"));

            // InsuredRights takes the complaint's form; ControlRegistration leaves it to it
            var open = new Process("COMMAND_OPEN_FORM", working);
            ClientModulesProcessor.Run(open);
            Assert.False(open.SendOnServer);
            Assert.Same(working, ((ComplaintForm)Assert.Single(open.Processes).Object).Data);
        }

        [Fact]
        public void CloseOfAComplaintNeedsAUserAndSavesItClosedOnTheAskedDate()
        {
            var complaint = COMPLAINT.GetInstance(true);
            string[] commands = complaint.GetCommands(null, GEst.CommandsRequestType.Menu).OfType<ProcessCommand>().Select(c => c.ProcessName).ToArray();
            Assert.Contains("Close", commands);
            Assert.Contains("DoArchive", commands);
            Assert.DoesNotContain("Open", commands);
            Assert.DoesNotContain(BaseObject.DeleteObjectCommandName, commands);

            var user = LocalConfiguration.CurrentUser;
            LocalConfiguration.CurrentUser = null;
            var close = new Process("Close", complaint);
            Assert.Contains("не установлен пользователь", Assert.Single(Ui.CloseWindows(() => ClientModulesProcessor.Run(close))));
            Assert.Empty(ServerSide.Sent);

            LocalConfiguration.CurrentUser = user;
            close = new Process("Close", complaint);
            close.SetParameterValue("CloseDate", new DateTime(2024, 3, 1));
            ClientModulesProcessor.Run(close);
            Assert.Equal(new DateTime(2024, 3, 1), complaint.UserClosingDate.Value);
            Assert.Same(LocalConfiguration.CurrentUser, complaint.ClosingUser);
            Assert.Equal(1, Convert.ToInt32(complaint.WorkStatus.Value));
            Assert.Same(complaint, Assert.Single(ServerSide.Sent).Object);
            Assert.DoesNotContain("Close", complaint.GetCommands(null, GEst.CommandsRequestType.Menu).OfType<ProcessCommand>().Select(c => c.ProcessName));
        }

        static List<object> ListShown(params string[] menu)
        {
            Menu(menu).PerformClick();
            var list = Ui.OpenForms().Concat(MainForm.Form.MdiChildren.SelectMany(f => f.Controls.OfType<Form>())).OfType<GEst.UI.StandardListForm>().Last();
            return list.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Tag).ToList();
        }

        CONTROL_REGISTRATION_CARD Card(COMPANY company, bool? archived)
        {
            var card = CONTROL_REGISTRATION_CARD.GetInstance(false);
            card.ControlRegistrationCardID.Value = Guid.NewGuid();
            card.Company = company;
            if (archived.HasValue)
            {
                card.InsuredRigthProtect = INSURED_RIGTH_PROTECT.GetInstance(false);
                card.InsuredRigthProtect.InsuredRigthProtectID.Value = Guid.NewGuid();
                card.InsuredRigthProtect.IsArchive.Value = archived.Value;
            }
            return Store(card);
        }

        [Fact]
        public void SecondLevelJournalsShowTheInsurersCardsByArchiveAndArchiveOne()
        {
            COMPANY own = COMPANY.GetInstance(false), other = COMPANY.GetInstance(false);
            own.CompanyID.Value = Guid.NewGuid();
            other.CompanyID.Value = Guid.NewGuid();
            Store(own);
            Store(other);
            RaldaVia.Expressions.VariableExpression.Values["CURRENT_INSURANCE"] = own.CompanyID.Value;
            CONTROL_REGISTRATION_CARD working = Card(own, false), noRecord = Card(own, null), archived = Card(own, true), foreign = Card(other, false);

            var journal = ListShown("Защита прав застрахованных", "Электронный журнал");
            Assert.Contains(working, journal);
            Assert.Contains(noRecord, journal);
            Assert.DoesNotContain(archived, journal);
            Assert.DoesNotContain(foreign, journal);
            Assert.Equal(new object[] { archived }, ListShown("Защита прав застрахованных", "Архив", "Электронный журнал"));
            // the journal's Создать opens a card in the journal's context, the one the module opens cards in
            Menu("Защита прав застрахованных", "Электронный журнал").PerformClick();
            Ui.OpenForms().Concat(MainForm.Form.MdiChildren.SelectMany(f => f.Controls.OfType<Form>())).OfType<GEst.UI.StandardListForm>().Last().Create();
            Assert.IsType<ControlRegistrationForm>(OpenedForm());

            Assert.Contains("UndoArchive", archived.GetCommands("operatorSecondLevel_archive", GEst.CommandsRequestType.Menu).OfType<ProcessCommand>().Select(c => c.ProcessName));
            ClientModulesProcessor.Run(new Process("DoArchive", working));
            Assert.True(working.InsuredRigthProtect.IsArchive.Value);
            Assert.Same(working.InsuredRigthProtect, Assert.Single(ServerSide.Sent).Object);
            Assert.Contains("Невозможно отправить запись в архив", Assert.Single(Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("DoArchive", noRecord)))));
            // the return from the archive of a card without its record is refused with a message too
            Assert.Contains("Невозможно вернуть запись из архива", Assert.Single(Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("UndoArchive", noRecord)))));
        }

        [Fact]
        public void RegistrationOpensANewCardInTheCardForm()
        {
            var open = new Process("OpenForm");
            ClientModulesProcessor.Run(open);
            var form = (ControlRegistrationForm)Assert.Single(open.Processes).Object;
            Assert.IsType<CONTROL_REGISTRATION_CARD>(form.Data);
            Assert.True(((BaseObject)form.Data).IsNew);
        }

        [Fact]
        public void CallFromAKnownPhoneMakesACardOfItsInsuredAndOpensIt()
        {
            var policy = INSURED_POLICY.GetInstance(false);
            var insured = INSURED.GetInstance(false);
            insured.InsuredID.Value = Guid.NewGuid();
            insured.ActualInsuredPolicy = policy;
            var contact = INSURED_CONTACT.GetInstance(false);
            contact.InsuredContactID.Value = Guid.NewGuid();
            contact.CorrectNumber.Value = "89123456789";
            contact.Insured = Store(insured);
            Store(contact);

            // the listener hands each message it receives to this process (MainForm.RunProcessRequired)
            IXRARIX.UserArm.MainForm.RunProcessRequired("CallCenterMessageProcess", "+7 (912) 345-67-89;2101;S-17;op5");
            var card = (CONTROL_REGISTRATION_CARD)Assert.Single(ServerSide.Sent).Object;
            Assert.Same(policy, card.InsuredPolicyDeclarant);
            Assert.Equal("S-17", card.CallCenterInfo.SessionID.Value);
            Assert.Equal("+7 (912) 345-67-89", card.CallCenterInfo.AONPhone.Value);
            Assert.Same(card, OpenedForm().Data);

            IXRARIX.UserArm.MainForm.RunProcessRequired("CallCenterMessageProcess", "8-900-000-00-00;2101;S-18;op5");
            card = (CONTROL_REGISTRATION_CARD)ServerSide.Sent.Last().Object;
            Assert.Null(card.InsuredPolicyDeclarant);
            Assert.Equal("8-900-000-00-00", card.PhoneFreeDeclarant.Value);
        }

        /// <summary>Sends a message to the listener (port 11000 on the host's first address) from the given address, and
        /// waits till the listener is done with it (it closes the connection).</summary>
        static void SendToListener(IPAddress from, string message)
        {
            IPAddress listening = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0];
            for (int tries = 0; ; tries++)
                using (var socket = new Socket(listening.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
                {
                    socket.Bind(new IPEndPoint(from, 0));
                    try
                    {
                        socket.Connect(listening, 11000);
                    }
                    catch (SocketException) when (tries < 50)   // the listener's thread is starting
                    {
                        System.Threading.Thread.Sleep(100);
                        continue;
                    }
                    socket.Send(System.Text.Encoding.ASCII.GetBytes(message));
                    try
                    {
                        while (socket.Receive(new byte[1]) > 0) { }
                    }
                    catch (SocketException) { }   // closed with the message unread
                    return;
                }
        }

        [Fact]
        public void ListenerTakesCallsOnlyFromThisComputerAndTheCallCentreServer()
        {
            // the insurer's settings name the call centre's server (008's CallCenterProcess fetches the recordings there);
            // the holder reads the first settings, so those other tests left in the store are taken out
            foreach (BaseObject other in Apartment.Root.GetObjects(COMPANY_SETTINGS._Entity))
                Apartment.Root.Remove(other);
            var settings = Store(COMPANY_SETTINGS.GetInstance(true));
            settings.Company = COMPANY.GetInstance(true);
            settings.CallCenterServer.Value = "127.0.0.3:4055";
            new CompanySettingsHolder().Load();
            IPAddress thisComputer = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0];

            SendToListener(IPAddress.Parse("127.0.0.2"), "8-900-000-00-01;2101;S-19;op5");
            Assert.Empty(ServerSide.Sent);

            SendToListener(IPAddress.Parse("127.0.0.3"), "8-900-000-00-02;2101;S-20;op5");
            SendToListener(thisComputer, "8-900-000-00-03;2101;S-21;op5");
            Assert.Equal(new[] { "S-20", "S-21" }, ServerSide.Sent.Select(p => ((CONTROL_REGISTRATION_CARD)p.Object).CallCenterInfo.SessionID.Value));
        }

        [Fact]
        public void CallCenterInfoOpensReadOnlyAndCardsOfferTheAudioLoad()
        {
            var info = CALL_CENTER_INFO.GetInstance(true);
            var open = new Process("COMMAND_OPEN_FORM", info);
            ClientModulesProcessor.Run(open);
            var form = (AutoDataForm)Assert.Single(open.Processes).Object;
            Assert.True(form.ForceReadOnly);
            Assert.Same(info, form.Data);

            Assert.Contains("LoadAudio", CONTROL_REGISTRATION_CARD.GetInstance(true).GetCommands(null, GEst.CommandsRequestType.Menu).OfType<ProcessCommand>().Select(c => c.ProcessName));
            var card = CONTROL_REGISTRATION_CARD.GetInstance(true);
            Assert.Contains("отсутствует информация о звонках", Assert.Single(Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("LoadAudio", card)))));
        }
    }
}
