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
    /// 009's modules Oncology, TFomsImport and UniteObjects, each started by the client starter under its key as
    /// the IES schema starter registers it, then run through its own commands and processes.
    /// </summary>
    [Collection("client UI")]
    public class OncologyImportUniteModulesTests : IDisposable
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

        public OncologyImportUniteModulesTests()
        {
            starter.AddClientModule(new ModulesStarter(starter, new[] { typeof(OncologyClientModule), typeof(TFomsImportClientModule), typeof(OncologyClientModule).Assembly.GetType("IXRARIX.Client.UniteObjectsClientModule") }));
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

        /// <summary>A group of "Объединить" commands, one per object, as a list runs it for its selection.</summary>
        static RaldaVia.Common.Process UniteGroup(params BaseObject[] objects)
        {
            var group = new RaldaVia.Common.Process("GROUP");
            foreach (BaseObject bo in objects)
                group.Add(new RaldaVia.Common.Process("UniteObjectsProcess", bo));
            return group;
        }

        [Fact]
        public void UniteObjectsRefusesMixedEntitiesAndAsksForTheMainObjectWhenDuplicatesDiffer()
        {
            var mixed = UniteGroup(INSURED.GetInstance(true, new Apartment()), STOP_LIST.GetInstance(true, new Apartment()));
            ClientModulesProcessor.Run(mixed.Processes[0]);
            Assert.Equal("Попытка объединить объекты разных сущностей.", mixed.Processes[0].AbortMessage);

            INSURED first = INSURED.GetInstance(true, new Apartment()), second = INSURED.GetInstance(true, new Apartment());
            first.LastName.Value = "Иванов";
            second.LastName.Value = "Иванова";
            first.SNILS.Value = second.SNILS.Value = "112-233-445 95";
            Apartment.Root.Add(first);
            Apartment.Root.Add(second);
            var group = UniteGroup(first, second);
            string[] columns = null;
            int rows = 0;
            Ui.CloseWindows(() => ClientModulesProcessor.Run(group.Processes[0]), f =>
            {
                var list = f.Controls.Find("Duplicates", true).OfType<ListView>().SingleOrDefault();
                if (list == null)
                    return false;
                columns = list.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray();
                rows = list.Items.Count;
                return true;       // closed: the merge is cancelled
            });
            Assert.Equal(2, rows);
            var attributes = BaseObject.GetObjectDescription(INSURED._Entity).Attributes;
            Assert.Contains(attributes["LastName"].Caption ?? "LastName", columns);
            Assert.DoesNotContain(attributes["SNILS"].Caption ?? "SNILS", columns);
            Assert.Null(group.Processes[1].AbortMessage);
            Apartment.Root.Remove(first);
            Apartment.Root.Remove(second);
        }
    }
}
