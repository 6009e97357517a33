using System;
using System.Linq;
using System.Windows.Forms;
using GEst;
using GEst.Client.ClientModules;
using GEst.Common;
using IXRARIX.Client;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Entities.Components;
using Tests.Launcher;
using Xunit;

namespace Tests.IesClient
{
    /// <summary>
    /// 009's modules (c009c's part of the list), each started by the client starter under its key as
    /// the IES schema starter registers it, then run through its own commands and processes.
    /// </summary>
    [Collection("client UI")]
    public class ModulesTests_c : IDisposable
    {
        /// <summary>Registers the IES entities and the named modules as SchemaClientStarter does.</summary>
        class ModulesStarter : ClientSchemaStarter
        {
            readonly Type[] modules;

            public ModulesStarter(ClientStarter starter, Type[] modules) : base(starter)
            {
                this.modules = modules;
            }

            public override string SchemaName { get { return "IES"; } }

            public override void RegisterClassTypes()
            {
                ObjectType.RegisterObjectTypes(SchemaEntities.ClassConductor);
            }

            public override void ClientModuleSchemaSpecificReg()
            {
                foreach (Type module in modules)
                    RegisterObjectType(new ObjectId(SchemaName, module.Name), module);
            }
        }

        readonly ClientStarter starter = new ClientStarter(true);

        public ModulesTests_c()
        {
            starter.AddClientModule(new ModulesStarter(starter, new[] { typeof(OncologyClientModule), typeof(TFomsImportClientModule) }));
            starter.Start();
        }

        public void Dispose()
        {
            starter.Stop(false);
            foreach (Form form in Ui.OpenForms())
                form.Close();
        }

        /// <summary>Runs the process and answers the data form it opened, closing its window.</summary>
        static RaldaViaDataForm Open(BaseObject bo)
        {
            ClientModulesProcessor.Run(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", bo));
            Form host = Ui.OpenForms().Last();
            var form = host.Controls.OfType<RaldaViaDataForm>().Single();
            host.Close();
            return form;
        }

        static string[] Captions(BaseObject bo, CommandsRequestType requestType)
        {
            return bo.GetCommands(null, requestType).Select(c => c.Caption).ToArray();
        }

        [Fact]
        public void OncologyOpensTheMonitorReadOnlyAndOffersExpertiseOnlyForACaseNotYetSent()
        {
            Assert.True(OncologyClientModule.IsLoaded());
            var form = Open(ONCOLOGY_MONITOR.GetInstance(true, new Apartment()));
            Assert.IsType<OncologyMonitorForm>(form);
            Assert.True(form.ForceReadOnly);

            var sluch = ONCOLOGY_SLUCH.GetInstance(true, new Apartment());
            sluch.SchetSluch = SCHET_SLUCH.GetInstance(true, sluch.Apartment);
            Assert.Contains("Выставить на экспертизу", Captions(sluch, CommandsRequestType.Toolbar));
            sluch.SchetSluch.IsToExpertise.Value = true;
            Assert.DoesNotContain("Выставить на экспертизу", Captions(sluch, CommandsRequestType.Toolbar));
            Assert.Contains("Выставить на экспертизу", Captions(sluch, CommandsRequestType.ListContextMenu));
        }

        [Fact]
        public void TFomsImportOpensAStoredStopListAndAsksForTheFileOfANewReport()
        {
            Assert.IsType<StopListForm>(Open(STOP_LIST.GetInstance(false, new Apartment())));
            Assert.Contains("Выгрузить стоп-лист", Captions(STOP_LIST.GetInstance(false, new Apartment()), CommandsRequestType.Toolbar));

            var process = new RaldaVia.Common.Process("COMMAND_OPEN_FORM", REP_LIST.GetInstance(true, new Apartment()));
            var shown = Ui.CloseWindows(() => ClientModulesProcessor.Run(process));
            Assert.Single(shown);          // the file dialog, cancelled: nothing to import
            Assert.Empty(process.Processes);
            Assert.False(process.SendOnServer);
        }
    }
}
