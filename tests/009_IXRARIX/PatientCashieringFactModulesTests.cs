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
using RaldaVia.Entities.Components;
using Tests.Launcher;
using Xunit;

namespace Tests.IesClient
{
    /// <summary>
    /// 009's modules Patient, EconomistCashiering, IEMK, SchetItemFactCalculating and ActsUnload, started by the client
    /// starter under their keys as the IES schema starter registers them, then run from the main window's
    /// menus and their objects' commands.
    /// </summary>
    [Collection("client UI")]
    public class PatientCashieringFactModulesTests : IDisposable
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
                foreach (string name in new[] { "PatientClientModule", "EconomistCashieringClientModule", "IEMKClientModule", "SchetItemFactCalculatingClientModule", "ActsUnloadClientModule", "SchetItemFactSettingsClientModule" })
                    RegisterObjectType(new ObjectId(SchemaName, name), typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client." + name, true));
                RegisterObjectType(new ObjectId(SchemaName, "FactCalcSettingHolder"), typeof(FactCalcSettingHolder));
                RegisterObjectType(new ObjectId(SchemaName, "MedicalExpertiseFolderHolder"), typeof(IXRARIX.Entities.Holders.MedicalExpertiseFolderHolder));
            }
        }

        /// <summary>Takes the processes the modules send to the server, answering each with Reply.</summary>
        class ServerSide : ClientModuleBase
        {
            public static readonly List<Process> Sent = new List<Process>();
            public static object Reply;

            public override List<ProcessKey> GetProcessKeys()
            {
                return new[] { "ITI-9", "EconomistCashiering", "CasheringBySMO", "CreateSchetItemFactsMass", "UnloadActsFormProcess", "UnloadSMOActsRBProcess", BaseObject.SaveProcessName }
                    .Select(name => new ProcessKey(name)).ToList();
            }

            public override void Prepare(Process process, ProcessOutput processOutput)
            {
                Sent.Add(process);
                processOutput[process] = Reply;
                process.SendOnServer = false;
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);
        readonly FACT_CALC_SETTING closedSetting = (FACT_CALC_SETTING)BaseObject.GetInstance(FACT_CALC_SETTING._Entity, false);
        readonly MEDICAL_EXPERTISE_FOLDER[] folders = { MEDICAL_EXPERTISE_FOLDER.GetInstance(false), MEDICAL_EXPERTISE_FOLDER.GetInstance(false) };

        public PatientCashieringFactModulesTests()
        {
            closedSetting.FactCalcSettingID.Value = Guid.NewGuid();
            closedSetting.IsClosed.Value = true;
            Apartment.Root.Add(closedSetting);
            foreach (MEDICAL_EXPERTISE_FOLDER folder in folders)
            {
                folder.MedExpFolderId.Value = Guid.NewGuid();
                folder.IsActive.Value = folder == folders[0];
                Apartment.Root.Add(folder);
            }
            MainForm.CreateMain();
            starter.AddClientModule(new ModulesStarter(starter));
            starter.Start();
            ClientModulesProcessor.Load(new ServerSide());
            MainForm.Form.Show();
        }

        public void Dispose()
        {
            starter.Stop(false);
            Apartment.Root.Remove(closedSetting);
            foreach (MEDICAL_EXPERTISE_FOLDER folder in folders)
                Apartment.Root.Remove(folder);
            ServerSide.Sent.Clear();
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

        static string[] Processes(BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            return bo.GetCommands(context, requestType).OfType<ProcessCommand>().Select(c => c.ProcessName).ToArray();
        }

        [Fact]
        public void MainWindowShowsThePatientMonitorAndAPatientOpensReadOnly()
        {
            Assert.NotNull(Menu("Мониторинг застрахованных"));
            Assert.NotNull(Menu("Ценообразование", "Планирование", "Контроль объемов"));

            var patient = BaseObject.GetInstance(PATIENT._Entity, true);
            var open = new Process("COMMAND_OPEN_FORM", patient);
            ClientModulesProcessor.Run(open);
            Assert.False(open.SendOnServer);
            var form = Assert.Single(MainForm.Form.MdiChildren).Controls.OfType<IXRARIX.Client.PatientForm>().Single();
            Assert.Same(patient, form.Data);
            Assert.True(form.ForceReadOnly);
        }

        [Fact]
        public void CashieringIsOfferedToOperatorsAndReachesTheServer()
        {
            var schet = (OMS_SCHET)BaseObject.GetInstance(OMS_SCHET._Entity, true);
            Assert.Contains("EconomistCashiering", Processes(schet, "operator", GEst.CommandsRequestType.Toolbar));
            Assert.DoesNotContain("EconomistCashiering", Processes(schet, null, GEst.CommandsRequestType.Toolbar));
            schet.PLAT = (F002_SMO)BaseObject.GetInstance(F002_SMO._Entity, true);
            Assert.DoesNotContain("EconomistCashiering", Processes(schet, "operator", GEst.CommandsRequestType.Toolbar));
            Assert.Contains("EconomistCashiering", Processes(schet, "operator", GEst.CommandsRequestType.Menu));

            ClientModulesProcessor.Run(new Process("EconomistCashiering", schet));
            Assert.Same(schet, Assert.Single(ServerSide.Sent).Object);
        }

        static SCHET_SLUCH Case(string snils, string mcod)
        {
            var sluch = (SCHET_SLUCH)BaseObject.GetInstance(SCHET_SLUCH._Entity, true);
            sluch.SchetZap = (SCHET_ZAP)BaseObject.GetInstance(SCHET_ZAP._Entity, true);
            sluch.SchetZap.SNILS.Value = snils;
            var schet = (OMS_SCHET)BaseObject.GetInstance(OMS_SCHET._Entity, true);
            schet.CODE_MO = (F003_MO)BaseObject.GetInstance(F003_MO._Entity, true);
            schet.CODE_MO.MCOD.Value = mcod;
            sluch.SchetZap.Schet = schet;
            return sluch;
        }

        [Fact]
        public void IemkDocumentsAreAskedByDigitsOfTheSnilsAndTheMoCode()
        {
            var shown = Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("OpenFormITI-9", Case("000-000-000 00", "630001"))));
            Assert.Contains(shown, s => s.Contains("Только для пациентов со СНИЛСом!"));
            Assert.Empty(ServerSide.Sent);

            var sluch = Case("123-456-789 01", "630001");
            Assert.Contains("OpenFormITI-9", Processes(sluch, null, GEst.CommandsRequestType.Menu));
            ServerSide.Reply = "<r><Result>P77</Result></r>";
            ClientModulesProcessor.Run(new Process("OpenFormITI-9", sluch));
            Process iti9 = Assert.Single(ServerSide.Sent);
            Assert.Equal("12345678901", iti9.GetParameterValue("snils"));
            Assert.Equal("630001", iti9.GetParameterValue("lpuCode"));
            var form = Assert.Single(MainForm.Form.MdiChildren).Controls.OfType<IXRARIX.Client.DataForms.IEMK.IEMKGetDocumentsForm>().Single();
            Assert.Equal("P77^^^&2.16.840.1.113883.12.203.80.84&ISO", form.PatientId);

            ServerSide.Reply = "<r><Error>нет доступа</Error><Result>P77</Result></r>";
            Assert.Equal("нет доступа", Assert.Throws<Exception>(() => ClientModulesProcessor.Run(new Process("OpenFormITI-9", sluch))).Message);
        }

        [Fact]
        public void FactRecalculationOfSelectedInvoicesSendsThemOnceForTheClosedSetting()
        {
            var schets = Enumerable.Range(0, 2).Select(i => (SCHET)BaseObject.GetInstance(OMS_SCHET._Entity, true)).ToList();
            var group = new Process("GROUP");
            foreach (SCHET schet in schets)
            {
                schet.SchetID.Value = Guid.NewGuid();
                group.Add(new Process("SchetItemFactCalculating", schet));
            }
            foreach (Process recalc in group.Processes)
                ClientModulesProcessor.Run(recalc);

            Process mass = Assert.Single(ServerSide.Sent);
            Assert.Equal(closedSetting.FactCalcSettingID.Value, ((FACT_CALC_SETTING)mass.Object).FactCalcSettingID.Value);
            Assert.Equal(schets.Select(s => s.SchetID.Value), (IEnumerable<Guid>)mass.GetParameterValue("FactCalculationSchetIdsParam"));
            Assert.Equal(true, mass.GetParameterValue("RECREATE"));
            Assert.Contains("SchetItemFactCalculating", Processes(schets[0], null, GEst.CommandsRequestType.ListContextMenu));
            Assert.DoesNotContain("SchetItemFactCalculating", Processes(schets[0], null, GEst.CommandsRequestType.Toolbar));
        }

        [Fact]
        public void TheFactSettingsMenuListsTheSettingsEachOpeningInItsForm()
        {
            Menu("Расчет фактов", "Настройки расчета фактов").PerformClick();
            var list = Ui.OpenForms().OfType<GEst.UI.StandardListForm>().Single();
            Assert.Contains(closedSetting, list.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Tag));
            var open = new Process("COMMAND_OPEN_FORM", closedSetting);
            ClientModulesProcessor.Run(open);
            Assert.IsType<IXRARIX.Client.FactCalculatingForm>(open.Processes.Single().Object);
        }

        [Fact]
        public void TheClientHoldsOnlyActiveExpertiseFolders()
        {
            var holder = IXRARIX.Entities.Holders.MedicalExpertiseFolderHolder.Current;
            Assert.NotNull(holder[folders[0].MedExpFolderId.Value]);
            Assert.Null(holder[folders[1].MedExpFolderId.Value]);
        }

        [Fact]
        public void AnActIsUnloadedIntoItsKindsFolderAndSaved()
        {
            var act = (MEDICAL_ACT)BaseObject.GetInstance(MEDICAL_ACT._Entity, true);
            act.MedicalActID.Value = Guid.NewGuid();
            act.MedicalActType.Value = 1;
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
            var unload = new Process("UnloadActProc", act);
            unload.SetParameterValue("UnloadActsPath", folder);
            ServerSide.Reply = new System.Collections.Hashtable { { "MEE", new List<System.Collections.DictionaryEntry> { new System.Collections.DictionaryEntry("act.xml", new byte[] { 1, 2 }) } } };
            ClientModulesProcessor.Run(unload);

            Assert.Equal(new[] { "UnloadActsFormProcess", BaseObject.SaveProcessName }, ServerSide.Sent.Select(p => p.Name));
            Assert.Equal(act.MedicalActID.Value, ServerSide.Sent[0].GetParameterValue("MedActID"));
            Assert.Equal(true, ServerSide.Sent[0].GetParameterValue("IsMEE"));
            Assert.Equal(new byte[] { 1, 2 }, System.IO.File.ReadAllBytes(System.IO.Path.Combine(folder, "MEE", "act.xml")));
            Assert.Same(act, ServerSide.Sent[1].Object);
            System.IO.Directory.Delete(folder, true);
        }

        [Fact]
        public void ACancelledParameterDialogAsksAgainAndSendsNothing()
        {
            var shown = Ui.CloseWindows(() => ClientModulesProcessor.Run(new Process("UnloadSMOActsRB")));
            Assert.Contains(shown, s => s.Contains("Повторите попытку, заполнив все поля."));
            Assert.Empty(ServerSide.Sent);
        }
    }
}
