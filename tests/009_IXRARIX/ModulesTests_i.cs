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
    /// 009's modules (c009i's part of the list), started by the client starter under their keys as the
    /// IES schema starter registers them, then run through their own menus and processes.
    /// </summary>
    [Collection("client UI")]
    public class ModulesTests_i : IDisposable
    {
        static readonly string[] Names = { "SurveyClientModule", "TarifAgreementClientModule" };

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

        /// <summary>Takes the saves the modules send to the server.</summary>
        class ServerSide : ClientModuleBase
        {
            public static readonly List<Process> Sent = new List<Process>();

            public override List<ProcessKey> GetProcessKeys()
            {
                return new List<ProcessKey> { new ProcessKey(BaseObject.SaveProcessName) };
            }

            public override void Prepare(Process process, ProcessOutput processOutput)
            {
                Sent.Add(process);
                process.SendOnServer = false;
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);

        public ModulesTests_i()
        {
            MainForm.CreateMain();
            starter.AddClientModule(new IesModules(starter));
            starter.Start();
            ClientModulesProcessor.Load(new ServerSide());
        }

        public void Dispose()
        {
            starter.Stop(false);
            ServerSide.Sent.Clear();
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
        }
    }
}
