using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Common;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;
using RaldaVia.Entities.Components;
using Tests.Launcher;
using Xunit;

namespace Tests.IesClient
{
    /// <summary>
    /// 009's modules Economist, EconomistOMS and EconomistMTRext, started by the client starter under their keys as the IES
    /// schema starter registers them, then run from the main window's menus and their objects' processes.
    /// </summary>
    [Collection("client UI")]
    public class EconomistTests : IDisposable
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
                foreach (string name in new[] { "EconomistOMSClientModule", "EconomistMTRextClientModule", "EconomistClientModule", "EconomistMTRClientModule", "ViewForForeignSMOClientModule" })
                    RegisterObjectType(new ObjectId(SchemaName, name), typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client." + name, true));
            }
        }

        /// <summary>Takes the processes the modules send to the server.</summary>
        class ServerSide : ClientModuleBase
        {
            public static readonly List<Process> Sent = new List<Process>();
            public static Hashtable Unloaded;
            public static Dictionary<string, byte[]> Acts;

            public override List<ProcessKey> GetProcessKeys()
            {
                return new[] { "SchetZapIdentification", "IdentificationProcess", "SetHoldDate", "UnAcceptByHand", "UnloadSchetsProcess", IXRARIX.Processes.SchetActXmlProcesss.Name }.Select(name => new ProcessKey(name)).ToList();
            }

            public override void Prepare(Process process, ProcessOutput processOutput)
            {
                Sent.Add(process);
                processOutput[process] = process.Name == IXRARIX.Processes.SchetActXmlProcesss.Name ? Acts : Unloaded;
                process.SendOnServer = false;
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);
        readonly List<BaseObject> stored = new List<BaseObject>();

        /// <summary>An object kept in the client's store under a new key.</summary>
        T Stored<T>(string entity, object key) where T : BaseObject
        {
            var bo = (T)BaseObject.GetInstance(entity, true);
            bo.SetAttribute(bo.Description.PrimaryKey.Name, key);
            Apartment.Root.Add(bo);
            stored.Add(bo);
            return bo;
        }

        public EconomistTests()
        {
            MainForm.CreateMain();
            starter.AddClientModule(new ModulesStarter(starter));
            starter.Start();
            // the insurer's settings, as the client's settings holder loads them (Economist reads them for every object's commands)
            var settings = COMPANY_SETTINGS.GetInstance(true);
            settings.Company = COMPANY.GetInstance(true);
            Apartment.Root.Add(settings);
            stored.Add(settings);
            new CompanySettingsHolder().Load();
            ClientModulesProcessor.Load(new ServerSide());
            MainForm.Form.Show();
        }

        public void Dispose()
        {
            starter.Stop(false);
            foreach (BaseObject bo in stored)
                Apartment.Root.Remove(bo);
            ServerSide.Sent.Clear();
            ServerSide.Unloaded = null;
            ServerSide.Acts = null;
            LocalConfiguration.CurrentUser = null;
            foreach (Form form in Ui.OpenForms())
                form.Close();
            typeof(MainForm).GetProperty("Form").SetValue(null, null);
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

        [Fact]
        public void InvoiceMenusAndANewReportingPeriodIsStampedBeforeItsFormOpens()
        {
            Assert.NotNull(Menu("Счета-реестры", "Территориальные счета-реестры"));
            Assert.NotNull(Menu("Счета-реестры", "Межтерриториальные счета", "Удержано с МО"));
            Assert.NotNull(Menu("Модуль Администратора", "Сервис", "Выгрузка", "Выгрузка счетов-реестров"));

            LocalConfiguration.CurrentUser = (USERS)BaseObject.GetInstance(USERS._Entity, true);
            var period = (SCHET_PERIOD)BaseObject.GetInstance(SCHET_PERIOD._Entity, true);
            Assert.NotNull(Menu("Счета-реестры", "Отчётные периоды реестров счетов"));
            ClientModulesProcessor.Run(new Process("COMMAND_OPEN_FORM", period));
            Assert.Same(LocalConfiguration.CurrentUser, period.User);
            Assert.True(period.IsClosed.Value);
            var form = Assert.Single(MainForm.Form.MdiChildren).Controls.OfType<IXRARIX.Client.SchetPeriodForm>().Single();
            Assert.Same(period, form.Data);
        }

        [Fact]
        public void LoadingAnOmsInvoiceWithTheFileChoiceCancelledOpensNoForm()
        {
            // the toolbar's "Загрузить счёт ОМС": EconomistOMS loads a file for the new invoice and ViewForForeignSMO opens no form of it
            Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("DoNewRegistrMain")));
            Assert.Empty(MainForm.Form.MdiChildren);
        }

        /// <summary>The rows of the territorial invoices' list, opened from its menu.</summary>
        static ListView TerritorialInvoices()
        {
            Menu("Счета-реестры", "Территориальные счета-реестры").PerformClick();
            var list = MainForm.Form.MdiChildren.OfType<IXRARIX.Client.ReestrListForm>().Last();
            return list.Controls.OfType<ListView>().Single();
        }

        [Fact]
        public void TheTerritorialInvoicesListShowsTheStoredOmsInvoices()
        {
            var oms = Stored<OMS_SCHET>(OMS_SCHET._Entity, Guid.NewGuid());
            var temp = Stored<TEMP_SCHET>(TEMP_SCHET._Entity, Guid.NewGuid());
            var mtr = Stored<MTR_SCHET_OUT>(MTR_SCHET_OUT._Entity, Guid.NewGuid());
            var shown = TerritorialInvoices().Items.Cast<ListViewItem>().Select(i => i.Tag).ToList();
            Assert.Contains(oms, shown);
            Assert.Contains(temp, shown);
            Assert.DoesNotContain(mtr, shown);
        }

        [Fact]
        public void AStoredInvoiceOpensInOneFormThoughTwoModulesOpenIt()
        {
            var schet = Stored<OMS_SCHET>(OMS_SCHET._Entity, Guid.NewGuid());
            schet.DropIsNewFlag();
            new Process("COMMAND_OPEN_FORM", schet).Run();
            Assert.Single(MainForm.Form.MdiChildren.SelectMany(f => f.Controls.OfType<GEst.UI.Common.IForm>()), f => f.Data == schet);
        }

        [Fact]
        public void AnInvoicesContextMenuInTheListOpensItsActThroughTheEconomist()
        {
            var schet = Stored<OMS_SCHET>(OMS_SCHET._Entity, Guid.NewGuid());
            schet.SchetAct = Stored<SCHET_ACT>(SCHET_ACT._Entity, Guid.NewGuid());
            ListView rows = TerritorialInvoices();
            rows.Items.Cast<ListViewItem>().Single(i => i.Tag == schet).Selected = true;
            rows.ContextMenuStrip.Show(rows, System.Drawing.Point.Empty);
            // "Открыть акт" is the Economist's in its own (the list's) context only: a form's toolbar has none
            rows.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Открыть акт").PerformClick();
            Assert.Contains(MainForm.Form.MdiChildren.SelectMany(f => f.Controls.OfType<GEst.UI.Common.IForm>().Concat(new[] { f as GEst.UI.Common.IForm })),
                f => f != null && f.Data == schet.SchetAct);
        }

        [Fact]
        public void AnActItemOpensItsCaseWhoseRecordsListShowsTheirIdcase()
        {
            var item = Stored<SCHET_ACT_ITEM>(SCHET_ACT_ITEM._Entity, Guid.NewGuid());
            item.SchetSluchAccomplished = Stored<SCHET_SLUCH_ACCOMPLISHED>(SCHET_SLUCH_ACCOMPLISHED._Entity, Guid.NewGuid());
            var sluch = Stored<OMS_SCHET_SLUCH>(OMS_SCHET_SLUCH._Entity, Guid.NewGuid());
            sluch.SchetSluchAccomplished = item.SchetSluchAccomplished;
            sluch.SetAttribute(SCHET_SLUCH.aIDCASE, 1);
            ListView rows = null;
            Ui.CloseWindows(() => new Process("COMMAND_OPEN_FORM", item).Run(), form => (rows = rows ?? form.Controls.Find("SchetSluchs", true).OfType<ListView>().FirstOrDefault()) != null || form.Modal);
            var column = rows.Columns.Cast<ColumnHeader>().Single(c => c.Text == "IDCASE").Index;
            Assert.Equal("1", rows.Items.Cast<ListViewItem>().Single().SubItems[column].Text);
        }

        [Fact]
        public void IncomingMtrInvoicesFromMedicalOrganisationsListOnlyThoseNotWithheld()
        {
            var invoices = Enumerable.Range(0, 3).Select(i => MTR_SCHET_LPU.GetInstance(true)).ToList();
            stored.AddRange(invoices);
            invoices.ForEach(Apartment.Root.Add);
            invoices[0].IsHold.Value = false;
            invoices[2].IsHold.Value = true;
            Menu("Счета-реестры", "Межтерриториальные счета", "Входящие счета МТР от МО").PerformClick();
            var list = Ui.OpenForms().Concat(MainForm.Form.MdiChildren.SelectMany(f => f.Controls.OfType<Form>())).OfType<GEst.UI.StandardListForm>().Last();
            var shown = list.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => (MTR_SCHET_LPU)i.Tag);
            Assert.Equal(invoices.Take(2), shown.OrderBy(invoices.IndexOf));
        }

        [Fact]
        public void AnOutgoingMtrInvoiceGoesBackToWorkOnlyWhileItsRegisterIsOpen()
        {
            var schet = (MTR_SCHET_OUT)BaseObject.GetInstance(MTR_SCHET_OUT._Entity, true);
            stored.Add(schet);
            schet.SchetKind.Value = 3;
            Func<IEnumerable<string>> commands = () => schet.GetCommands("operator", GEst.CommandsRequestType.Menu).OfType<ProcessCommand>().Select(c => c.ProcessName);
            Assert.Equal(new[] { "CreateSchetOut", "SetIsPay", "BackToWork" }, commands().Intersect(new[] { "CreateSchetOut", "SetIsPay", "BackToWork", "DropMtrOutAct" }));

            stored.Add(schet.ReestrCloseInfo = (REESTR_CLOSE_INFO)BaseObject.GetInstance(REESTR_CLOSE_INFO._Entity, true));
            Assert.DoesNotContain("BackToWork", commands());
        }

        [Fact]
        public void ATemporaryInvoiceIsResentForIdentificationOnlyWhileOpen()
        {
            var temp = (TEMP_SCHET)BaseObject.GetInstance(TEMP_SCHET._Entity, true);
            temp.SchetID.Value = Guid.NewGuid();
            temp.ReestrCloseInfo = (REESTR_CLOSE_INFO)BaseObject.GetInstance(REESTR_CLOSE_INFO._Entity, true);
            temp.ReestrCloseInfo.CloseDate.Value = DateTime.Today;
            var shown = Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("TempSchetZpSendEnabled", temp)));
            Assert.Contains(shown, s => s.Contains("Счет закрыт!"));
            Assert.Empty(ServerSide.Sent);

            temp.ReestrCloseInfo.CloseDate.IsNull = true;
            ClientModulesProcessor.Run(new Process("TempSchetZpSendEnabled", temp));
            Assert.Equal(new[] { "SchetZapIdentification", "IdentificationProcess" }, ServerSide.Sent.Select(p => p.Name));
            Assert.Equal(temp.SchetID.Value, ServerSide.Sent[0].Object);
            Assert.Same(temp, ServerSide.Sent[1].Object);
        }

        [Fact]
        public void UnloadedInvoicesAreWrittenIntoTheChosenFolderWhichTheConfigKeeps()
        {
            string folder = Path.Combine(Path.GetTempPath(), "unload-" + Guid.NewGuid().ToString("N"));
            var zips = new Hashtable { { "01", new List<DictionaryEntry> { new DictionaryEntry("HM1.ZIP", new byte[] { 1 }) } } };
            ServerSide.Unloaded = new Hashtable { { "36001", new Hashtable { { "FILES", zips } } } };
            var shown = Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("UnloadSchetsProcessClient")), form =>
            {
                var dialog = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as FolderBrowserDialog;
                if (dialog == null)
                    return form is IXRARIX.Client.UnloadSchetsForm ? (form.DialogResult = DialogResult.OK) == DialogResult.OK : form.Modal;
                dialog.SelectedPath = folder;
                ((Button)typeof(FolderBrowserDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                return false;
            });
            Assert.Contains(shown, s => s.Contains("Все файлы выгружены!"));
            Assert.True(File.Exists(Path.Combine(folder, "SMO", "36001", "HM1.ZIP")) && File.Exists(Path.Combine(folder, "MO", "01", "HM1.ZIP")));
            Assert.Equal(folder, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["UnloadSchetsProcessPath"].Value);
        }

        [Fact]
        public void EveryActFileOfAnInvoiceIsWrittenUnderItsOwnName()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "acts-" + Guid.NewGuid().ToString("N"))).FullName;
            ServerSide.Acts = new Dictionary<string, byte[]> { { "A1.xml", new byte[] { 1 } }, { "A2.xml", new byte[] { 2 } } };
            var create = new Process("CreateSchetAct", Stored<MTR_SCHET_IN>(MTR_SCHET_IN._Entity, Guid.NewGuid()));
            create.SetParameterValue("CreateSchetActPath", folder);
            Ui.CloseWindows(() => ClientModulesProcessor.Run(create));
            Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Path.Combine(folder, "A1.xml")));
            Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(Path.Combine(folder, "A2.xml")));
        }

        [Fact]
        public void TheOldActChosenInABatchGivesAnInvoiceWithNoStoredActANewOne()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "acts-" + Guid.NewGuid().ToString("N"))).FullName;
            ServerSide.Acts = new Dictionary<string, byte[]> { { "N1.xml", new byte[] { 2 } }, { "N2.xml", new byte[] { 3 } } };
            var withAct = Stored<MTR_SCHET_IN>(MTR_SCHET_IN._Entity, Guid.NewGuid());
            withAct.SchetActFile = (SCHET_ACT_FILE)BaseObject.GetInstance(SCHET_ACT_FILE._Entity, true);
            withAct.SchetActFile.Name.Value = "OLD.xml";
            withAct.SchetActFile.Content.Value = new byte[] { 1 };
            var group = new Process("GROUP");
            group.SetParameterValue("CreateSchetActPath", folder);
            group.Add(new Process("CreateSchetAct", withAct));
            group.Add(new Process("CreateSchetAct", Stored<MTR_SCHET_IN>(MTR_SCHET_IN._Entity, Guid.NewGuid())));
            Ui.CloseWindows(() =>
            {
                foreach (Process create in group.Processes.ToList())
                    ClientModulesProcessor.Run(create);
            }, form =>
            {
                if (!(form is IXRARIX.Client.ButtonsForm))
                    return form.Modal;
                Buttons(form).Single(b => b.Text == "Сформировать старый акт").PerformClick();
                return false;
            });
            Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Path.Combine(folder, "OLD.xml")));
            Assert.True(File.Exists(Path.Combine(folder, "N1.xml")));
        }

        static IEnumerable<Button> Buttons(Control control)
        {
            return control.Controls.OfType<Button>().Concat(control.Controls.Cast<Control>().SelectMany(Buttons));
        }

        [Fact]
        public void ReloadingAnInvoiceWithNoSourceFileSaysTheFileIsNotFound()
        {
            var schet = Stored<OMS_SCHET>(OMS_SCHET._Entity, Guid.NewGuid());
            var shown = Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("ReloadSchet", schet)), form =>
            {
                Button yes = Buttons(form).FirstOrDefault(b => b.Text == "Yes");
                if (yes == null)
                    return form.Modal;
                yes.PerformClick();
                return false;
            });
            Assert.Contains(shown, s => s.Contains("Не найден исходный файл счета"));
        }

        static T Case<T>(SCHET schet) where T : BaseObject
        {
            var sluch = (T)BaseObject.GetInstance(typeof(T).GetField("_Entity").GetValue(null).ToString(), true);
            var zap = (SCHET_ZAP)BaseObject.GetInstance(SCHET_ZAP._Entity, true);
            zap.Schet = schet;
            sluch.SetAttribute("SchetZap", zap);
            return sluch;
        }

        [Fact]
        public void AnOutgoingMtrCaseIsMarkedDeniedWithItsAccomplishedCaseOnTheClient()
        {
            var sluch = Case<MTR_SCHET_SLUCH>((SCHET)BaseObject.GetInstance(MTR_SCHET_OUT._Entity, true));
            sluch.SchetSluchAccomplished = (SCHET_SLUCH_ACCOMPLISHED)BaseObject.GetInstance(SCHET_SLUCH_ACCOMPLISHED._Entity, true);
            Assert.Contains("MarkAsDenied", sluch.GetCommands("Work", GEst.CommandsRequestType.Menu).OfType<ProcessCommand>().Select(c => c.ProcessName));

            var mark = new Process("MarkAsDenied", sluch);
            ClientModulesProcessor.Run(mark);
            Assert.False(mark.SendOnServer);
            Assert.Equal(3, Convert.ToInt32(sluch.Corrected.Value));
            Assert.Equal(3, Convert.ToInt32(sluch.SchetSluchAccomplished.Corrected.Value));
        }

        [Fact]
        public void AHoldDateIsAskedOnceAndSentForACaseOfAnOmsInvoice()
        {
            var group = new Process("GROUP");
            var cases = Enumerable.Range(0, 2).Select(i => Case<OMS_SCHET_SLUCH>((SCHET)BaseObject.GetInstance(OMS_SCHET._Entity, true))).ToList();
            foreach (var sluch in cases)
                group.Add(new Process("SetHoldDateClient", sluch));
            var date = new DateTime(2021, 3, 15);
            var shown = Ui.CloseWindows(() =>
            {
                foreach (Process hold in group.Processes.ToList())
                    ClientModulesProcessor.Run(hold);
            }, form =>
            {
                var dialog = form as IXRARIX.Client.ChangeCloseDateForm;
                if (dialog == null)
                    return false;
                dialog.Date = date;
                dialog.DialogResult = DialogResult.OK;
                return true;
            });
            Assert.Single(shown);
            Assert.Equal(cases, ServerSide.Sent.Select(p => p.Object));
            Assert.All(ServerSide.Sent, p => Assert.Equal(date, p.GetParameterValue("HoldDate")));
        }

        [Fact]
        public void CasesAreRefusedByHandWithTheOnlyCurrentF014ReasonPickedOnce()
        {
            Assert.NotNull(Menu("Медицинская экспертиза", "Заявки"));
            F014_DENY_REASON closed = Stored<F014_DENY_REASON>(F014_DENY_REASON._Entity, 1), open = Stored<F014_DENY_REASON>(F014_DENY_REASON._Entity, 2);
            closed.DATEEND.Value = new DateTime(2020, 12, 31);
            var errors = new[] { closed, open, null }.Select((reason, i) =>
            {
                var error = Stored<EXPERTISE_ERROR>(EXPERTISE_ERROR._Entity, i + 1);
                error.F014DenyReason = reason;
                return error;
            }).ToList();

            var group = new Process("GROUP");
            var cases = Enumerable.Range(0, 2).Select(i => Case<SCHET_SLUCH>((SCHET)BaseObject.GetInstance(OMS_SCHET._Entity, true))).ToList();
            foreach (var sluch in cases)
                group.Add(new Process("UnAcceptByHand", sluch));
            foreach (Process refuse in group.Processes.ToList())
                ClientModulesProcessor.Run(refuse);

            Assert.Equal(cases, ServerSide.Sent.Select(p => p.Object));
            Assert.Same(errors[1], group.GetParameterValue("IES.EXPERTISE_ERROR"));
        }

        [Fact]
        public void AReasonByHandForAnAccomplishedCaseWithNoActItemIsNotSent()
        {
            Stored<EXPERTISE_ERROR>(EXPERTISE_ERROR._Entity, 1).F014DenyReason = Stored<F014_DENY_REASON>(F014_DENY_REASON._Entity, 1);
            var sluch = Stored<SCHET_SLUCH_ACCOMPLISHED>(SCHET_SLUCH_ACCOMPLISHED._Entity, Guid.NewGuid());
            foreach (string name in new[] { "AddReasonByHand", "ChangeReasonByHand" })
            {
                var reason = new Process(name, sluch);
                Ui.CloseWindows(() => ClientModulesProcessor.Run(reason), form =>
                {
                    Button ok = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                    if (ok == null)
                        return form.Modal;
                    ok.PerformClick();
                    return false;
                });
                Assert.False(reason.SendOnServer);
            }
        }

        [Fact]
        public void TheMainCaseCommandsOnACaseWithoutAMainCaseOpenNothing()
        {
            var sluch = Stored<SCHET_SLUCH>(SCHET_SLUCH._Entity, Guid.NewGuid());
            foreach (string name in new[] { "GoToSluchMain", "GoToSchetMain" })
            {
                Assert.Contains(name, sluch.GetCommands(null, GEst.CommandsRequestType.All).OfType<ProcessCommand>().Select(c => c.ProcessName));
                var main = new Process(name, sluch);
                ClientModulesProcessor.Run(main);
                Assert.False(main.SendOnServer);
                Assert.Empty(main.Processes);
            }
        }

        // the MEK by criteria groups with no active group to choose: the Economist stops the process, which goes no
        // further (nothing sent to a server, none registered here; "Не найден обработчик процесса ReestrBaseExpertise" on 014)
        [Fact]
        public void AMekByGroupWithNoCriteriaGroupToChooseIsStoppedOnTheClient()
        {
            var economist = ClientModulesProcessor.Modules.Single(m => m.GetType().FullName == "IXRARIX.Client.EconomistClientModule");
            economist.GetType().GetField("ExpertiseSchetByGroup", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(economist, true);
            var mek = new Process("ReestrBaseExpertise", Stored<OMS_SCHET>(OMS_SCHET._Entity, Guid.NewGuid()));

            Assert.Empty(Ui.CloseWindows(() => ClientModulesProcessor.Run(mek)));
            Assert.True(mek.StopProcessing);
        }
    }
}
