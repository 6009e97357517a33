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
using RaldaVia.Expressions;
using Tests.Launcher;
using Xunit;

namespace Tests.IesClient
{
    /// <summary>
    /// 009's modules Survey, TarifAgreement, DispDirect, Lists and VCRS, started by the client starter under their keys as the
    /// IES schema starter registers them, then run through their own menus and processes.
    /// </summary>
    [Collection("client UI")]
    public class SurveyTariffDispModulesTests : IDisposable
    {
        static readonly string[] Names = { "SurveyClientModule", "TarifAgreementClientModule", "DispDirectClientModule", "ListsClientModule", "VCRSClientModule" };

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

        /// <summary>Takes the saves and the central-server report runs the modules send to the server.</summary>
        class ServerSide : ClientModuleBase
        {
            public static readonly List<Process> Sent = new List<Process>();

            public override List<ProcessKey> GetProcessKeys()
            {
                return new List<ProcessKey> { new ProcessKey(BaseObject.SaveProcessName), new ProcessKey("GenerateGenericReportFromVCRS") };
            }

            public override void Prepare(Process process, ProcessOutput processOutput)
            {
                Sent.Add(process);
                process.SendOnServer = false;
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);

        readonly List<BaseObject> stored = new List<BaseObject>();

        public SurveyTariffDispModulesTests()
        {
            StoreDispensaryRecords();
            MainForm.CreateMain();
            starter.AddClientModule(new IesModules(starter));
            starter.Start();
            ClientModulesProcessor.Load(new ServerSide());
        }

        /// <summary>Stores the dispensary records of 2023 (quarters 2 and 3) of an insured person of the current company's TFOMS.</summary>
        void StoreDispensaryRecords()
        {
            var tfoms = (F001_TFOMS)BaseObject.GetInstance(F001_TFOMS._Entity, false);
            tfoms.TF_KOD.Value = "50";
            var company = (COMPANY)BaseObject.GetInstance(COMPANY._Entity, false);
            company.CompanyID.Value = Guid.NewGuid();
            company.Tfoms = tfoms;
            var smo = (F002_SMO)BaseObject.GetInstance(F002_SMO._Entity, false);
            smo.SetAttribute(F002_SMO.sipF001Tfoms, tfoms);
            var policy = (INSURED_POLICY)BaseObject.GetInstance(INSURED_POLICY._Entity, false);
            policy.SMO = smo;
            var insured = (INSURED)BaseObject.GetInstance(INSURED._Entity, false);
            insured.ActualInsuredPolicy = policy;
            stored.Add(company);
            foreach (int quarter in new[] { 2, 3 })
            {
                var record = (DISP_DIRECT)BaseObject.GetInstance(DISP_DIRECT._Entity, false);
                record.DispDirectID.Value = Guid.NewGuid();
                record.YEAR.Value = 2023;
                record.Quarter.Value = quarter;
                record.Insured = insured;
                stored.Add(record);
            }
            foreach (BaseObject bo in stored)
                Apartment.Root.Add(bo);
            VariableExpression.Values["CURRENT_INSURANCE"] = company.CompanyID.Value;
        }

        public void Dispose()
        {
            starter.Stop(false);
            ServerSide.Sent.Clear();
            foreach (BaseObject bo in stored)
                Apartment.Root.Remove(bo);
            VariableExpression.Values.Clear();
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
            Assert.Equal("", form.Controls.Find("DateCreate", true).Single().Text);   // unset: empty, not the type's default
        }

        static ToolStripMenuItem Menu(string text)
        {
            return MainForm.Form.MainMenu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
        }

        [Fact]
        public void TarifAgreementListsItsPricingEntitiesAndCopiesAnAgreementWithItsCoefficientsAndGroups()
        {
            Assert.Equal(new[] { "Тарифные соглашения", "Годовые подушевые нормативы", "Финансирование СМО на ведение дел", "Статичные суммы, установленные РФ" },
                Menu("Ценообразование").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

            var agreement = TARIFF_AGREEMENT.GetInstance(true, new Apartment());
            agreement.Code.Value = "TA-1";
            agreement.Name.Value = "Соглашение";
            var coefficient = (AGREEMENT_COEFFICIENT)agreement.AgreementCoefficients.AddNewChild();
            coefficient.Name.Value = "КСЛП";
            var group = (TARIFF_GROUP)agreement.TariffGroups.AddNewChild();
            group.Name.Value = "Группа";
            ((AGREEMENT_TARIFF)group.AgreementTariffs.AddNewChild()).Name.Value = "Тариф";
            var commands = agreement.GetCommands(null, GEst.CommandsRequestType.ListContextMenu).Select(c => c.Name).ToArray();
            Assert.Contains("Копировать", commands);
            Assert.DoesNotContain(BaseObject.DeleteObjectCommandName, commands);   // no administration module

            var process = new Process("CopyTariffAgreement", agreement);
            ClientModulesProcessor.Run(process);
            Assert.False(process.SendOnServer);
            var copy = Assert.IsType<TARIFF_AGREEMENT>(Assert.Single(ServerSide.Sent).Object);
            Assert.NotSame(agreement, copy);
            Assert.Equal("TA-1", copy.Code.Value);
            Assert.StartsWith("Соглашение (Копия от ", copy.Name.Value);
            Assert.Equal("КСЛП", ((AGREEMENT_COEFFICIENT)copy.AgreementCoefficients.Cast<BaseObject>().Single()).Name.Value);
            var copiedGroup = (TARIFF_GROUP)copy.TariffGroups.Cast<BaseObject>().Single();
            Assert.Equal("Группа", copiedGroup.Name.Value);
            Assert.Equal("Тариф", ((AGREEMENT_TARIFF)copiedGroup.AgreementTariffs.Cast<BaseObject>().Single()).Name.Value);

            var open = new Process("COMMAND_OPEN_FORM", BaseObject.GetInstance(SOUL_TARIFF._Entity, true));   // named IXRARIX.SOUL_TARIFF
            ClientModulesProcessor.Run(open);
            Assert.IsType<AutoDataForm>(open.Processes.Single().Object);
        }

        [Fact]
        public void TarifAgreementCopiesACoefficientWithItsCalculateAndNotMultiplyFlag()
        {
            var agreement = TARIFF_AGREEMENT.GetInstance(true, new Apartment());
            var coefficient = (AGREEMENT_COEFFICIENT)agreement.AgreementCoefficients.AddNewChild();
            coefficient.Name.Value = "КСЛП";
            coefficient.IsCalculateAndNotMultiply.Value = true;

            ClientModulesProcessor.Run(new Process("CopyCoefficient", coefficient));

            var saved = Assert.IsType<TARIFF_AGREEMENT>(Assert.Single(ServerSide.Sent).Object);
            var copy = saved.AgreementCoefficients.Cast<AGREEMENT_COEFFICIENT>().Single(c => c != coefficient);
            Assert.Equal("КСЛП", copy.Name.Value);
            Assert.True(copy.IsCalculateAndNotMultiply.Value);
        }

        [Fact]
        public void DispDirectListsItsRecordsByYearAndQuarter()
        {
            var menu = Menu("Диспансерное наблюдение");
            Assert.Equal(new[] { "Все", "2023", "Не идентифицированные" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            var quarters = menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "2023");
            Assert.Equal(new[] { "1 квартал", "2 квартал", "3 квартал", "4 квартал" }, quarters.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

            MainForm.Form.Show();
            quarters.DropDownItems[1].PerformClick();
            var list = Ui.OpenForms().OfType<GEst.UI.StandardListForm>().Last();
            var shown = list.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => (DISP_DIRECT)i.Tag).ToArray();
            Assert.Equal(2, Assert.Single(shown).Quarter.Value);
            list.Close();
        }

        [Fact]
        public void DispDirectListsAsNotIdentifiedOnlyARecordWithNoInsuredPerson()
        {
            var unidentified = (DISP_DIRECT)BaseObject.GetInstance(DISP_DIRECT._Entity, false);
            unidentified.DispDirectID.Value = Guid.NewGuid();
            stored.Add(unidentified);
            Apartment.Root.Add(unidentified);

            MainForm.Form.Show();
            Menu("Диспансерное наблюдение").DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Не идентифицированные").PerformClick();
            var list = Ui.OpenForms().OfType<GEst.UI.StandardListForm>().Last();
            var shown = list.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => (DISP_DIRECT)i.Tag);
            Assert.Same(unidentified, Assert.Single(shown));
            list.Close();
        }

        [Fact]
        public void ListsOpensANewCustomFormOnTheFirstTemplateOfItsEntityAndRefusesOneWithout()
        {
            var custom = (CUSTOM_FORM_BASE)BaseObject.GetInstance(CUSTOM_FORM_BASE._Entity, true);
            var error = Assert.Throws<Exception>(() => ClientModulesProcessor.Run(new Process("COMMAND_OPEN_FORM", custom)));
            Assert.Equal("Нет формы для отображения данного объекта", error.Message);

            var template = (PROPERTY_CUSTOM_FORM_BASE)BaseObject.GetInstance(PROPERTY_CUSTOM_FORM_BASE._Entity, false);
            template.PropertyCustomFormBaseID.Value = Guid.NewGuid();
            template.Entities = (RaldaVia.Entities.ENTITIES)BaseObject.GetInstance(RaldaVia.Entities.ENTITIES._Entity, false);
            template.Entities.EntName.Value = CUSTOM_FORM_BASE._Entity;
            Apartment.Root.Add(template);
            stored.Add(template);
            var process = new Process("COMMAND_OPEN_FORM", custom);
            ClientModulesProcessor.Run(process);
            var form = Assert.IsType<IXRARIX.Client.CustomForm>(process.Processes.Single().Object);
            Assert.Same(custom, form.Data);
            Assert.Same(template, custom.PropertyCustomFormBase);
            Assert.Contains("Печать", custom.GetCommands(null, GEst.CommandsRequestType.ListContextMenu).Select(c => c.Name));
        }
    
        [Fact]
        public void VCRSRunsAReportMainOnTheCentralServerAndShowsTheReportConfiguredThere()
        {
            var grm = (RaldaVia.Entities.GENERIC_REPORT_MAIN)BaseObject.GetInstance(RaldaVia.Entities.GENERIC_REPORT_MAIN._Entity, true);
            var item = (RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM)BaseObject.GetInstance(RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM._Entity, true);
            grm.GenericReportMainID.Value = Guid.NewGuid();
            item.LinkName.Value = "Счета";
            item.GenericReport = (RaldaVia.Entities.GENERIC_REPORT)BaseObject.GetInstance(RaldaVia.Entities.GENERIC_REPORT._Entity, true);
            grm.GenericReportMainItems.Add(item);
            Assert.Contains("Выполнить на ЦС", grm.GetCommands(null, GEst.CommandsRequestType.ListContextMenu).Select(c => c.Name));
            Assert.DoesNotContain("Выполнить на ЦС", item.GetCommands(null, GEst.CommandsRequestType.ListContextMenu).Select(c => c.Name));

            var run = new Process("GenerateGenericReportFromVCRS", grm);
            ClientModulesProcessor.Run(run);
            Assert.Equal(new[] { BaseObject.SaveProcessName, "GenerateGenericReportFromVCRS" }, ServerSide.Sent.Select(p => p.Name));
            Assert.All(ServerSide.Sent, p => Assert.Same(grm, p.Object));
            Assert.Empty((Dictionary<string, Expression>)run.GetParameterValue("Params"));
            var main = (RaldaVia.SDProcessing.VCRSReport)run.GetParameterValue("RaldaVia.GENERIC_REPORT_MAIN");

            RaldaVia.SDProcessing.VCRSReport.Configured["vcrs-1"] = main;
            try
            {
                var view = new Process("ViewGenericReportFromVCRS", "vcrs-1");
                ClientModulesProcessor.Run(view);
                Assert.False(view.SendOnServer);
            }
            finally
            {
                RaldaVia.SDProcessing.VCRSReport.Configured.Clear();
            }
            var report = (RaldaVia.SDProcessing.GenericReport)MainForm.Form.MdiChildren
                .SelectMany(f => f.Controls.OfType<IXRARIX.Client.GenericReportViewerForm>()).Single().Data;
            Assert.Equal("Счета", report.Items.Single().Key);
        }

        [Fact]
        public void VCRSSendsEmptyParamsForAGeneratorParamWithoutUserValues()
        {
            var grm = (RaldaVia.Entities.GENERIC_REPORT_MAIN)BaseObject.GetInstance(RaldaVia.Entities.GENERIC_REPORT_MAIN._Entity, true);
            var item = (RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM)BaseObject.GetInstance(RaldaVia.Entities.GENERIC_REPORT_MAIN_ITEM._Entity, true);
            grm.GenericReportMainID.Value = Guid.NewGuid();
            item.GenericReport = (RaldaVia.Entities.GENERIC_REPORT)BaseObject.GetInstance(RaldaVia.Entities.GENERIC_REPORT._Entity, true);
            var param = (RaldaVia.Entities.GENERATOR_PARAMS)BaseObject.GetInstance(RaldaVia.Entities.GENERATOR_PARAMS._Entity, true);
            param.Name.Value = "Год";
            param.MakeUser.Value = true;
            param.Value.Value = GEst.Expression.XmlHRSerializer.WriteString(new GEst.Expression.ConstOperand(2024));
            item.GenericReport.GeneratorParams.Add(param);
            grm.GenericReportMainItems.Add(item);

            var run = new Process("GenerateGenericReportFromVCRS", grm);
            ClientModulesProcessor.Run(run);
            Assert.Empty((Dictionary<string, Expression>)run.GetParameterValue("Params"));
        }
    }
}
