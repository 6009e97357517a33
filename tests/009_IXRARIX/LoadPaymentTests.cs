using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Expression;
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
    /// 009's LoadPayment module (payments), started by the client starter under its key as the IES schema starter
    /// registers it, then run from the main window's menu and its processes.
    /// </summary>
    [Collection("client UI")]
    public class LoadPaymentTests : IDisposable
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
                RegisterObjectType(new ObjectId(SchemaName, "LoadPaymentClientModule"), typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.LoadPaymentClientModule", true));
            }
        }

        /// <summary>Takes the processes the module sends to the server; answers the conversion with the orders' count, the unload with a file.</summary>
        class ServerSide : ClientModuleBase
        {
            public static readonly List<Process> Sent = new List<Process>();

            public override List<ProcessKey> GetProcessKeys()
            {
                return new List<ProcessKey> { new ProcessKey("PaymentConvertProcess"), new ProcessKey("UnloadPaymentOrderName") };
            }

            public override void Prepare(Process process, ProcessOutput processOutput)
            {
                Sent.Add(process);
                processOutput[process] = process.Name == "UnloadPaymentOrderName" ? new Dictionary<string, byte[]> { { "PP.xml", new byte[] { 1 } } } : ((QueryResult)process.Object).Count;
                process.SendOnServer = false;
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);
        readonly List<BaseObject> stored = new List<BaseObject>();

        public LoadPaymentTests()
        {
            MainForm.CreateMain();
            starter.AddClientModule(new ModulesStarter(starter));
            starter.Start();
            // the insurer's settings, as the client's settings holder loads them (a new federal payment reads them)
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
            foreach (Form form in Ui.OpenForms())
                form.Close();
            typeof(MainForm).GetProperty("Form").SetValue(null, null);
        }

        PAYMENT_ORDER Order(FOMS_PAYMENT payment)
        {
            var order = (PAYMENT_ORDER)BaseObject.GetInstance(PAYMENT_ORDER._Entity, true);
            order.FomsPayment = payment;
            Apartment.Root.Add(order);
            stored.Add(order);
            return order;
        }

        [Fact]
        public void OnlyOrdersWithoutAFederalPaymentAreConvertedAndTheirCountShown()
        {
            ToolStripItemCollection items = MainForm.Form.MainMenu.Items;
            foreach (string text in new[] { "Счета-реестры", "Межтерриториальные счета", "Платежные поручения" })
                items = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text).DropDownItems;
            Assert.Equal(new[] { "Платежные поручения входящие", "Платежные поручения исходящие" }, items.OfType<ToolStripItem>().Select(i => i.Text));

            var free = Order(null);
            Order((FOMS_PAYMENT)BaseObject.GetInstance(FOMS_PAYMENT._Entity, true));
            var convert = new Process("ConvertToFomsPayment");
            var shown = Ui.CloseWindows(() => ClientModulesProcessor.Run(convert));

            Assert.False(convert.SendOnServer);
            Assert.Equal(new BaseObject[] { free }, (QueryResult)Assert.Single(ServerSide.Sent).Object);
            Assert.Contains(shown, s => s.Contains("Создано 1 Федеральных платёжных поручений"));
        }

        [Fact]
        public void OrdersAreUnloadedIntoTheChosenFolder()
        {
            string folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "orders-" + Guid.NewGuid().ToString("N"))).FullName;
            Order(null);
            var shown = Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("UnloadPaymentPackFile")), form =>
            {
                var dialog = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as FolderBrowserDialog;
                if (dialog == null)
                    return form.Modal;
                dialog.SelectedPath = folder;
                ((Button)typeof(FolderBrowserDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                return false;
            });
            Assert.Equal(new byte[] { 1 }, System.IO.File.ReadAllBytes(System.IO.Path.Combine(folder, "PP.xml")));
            Assert.Contains(shown, s => s.Contains("Выгружено 1 платёжных поручений"));
        }

        [Fact]
        public void AFederalPaymentOpensInItsForm()
        {
            var payment = (FOMS_PAYMENT)BaseObject.GetInstance(FOMS_PAYMENT._Entity, true);
            ClientModulesProcessor.Run(new Process("COMMAND_OPEN_FORM", payment));
            var form = Assert.Single(MainForm.Form.MdiChildren).Controls.OfType<IXRARIX.Client.PaymentFomsForm>().Single();
            Assert.Same(payment, form.Data);
        }
    }
}
