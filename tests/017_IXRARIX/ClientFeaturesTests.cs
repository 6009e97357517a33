using System;
using System.IO;
using System.Linq;
using GEst.Common;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities.Components;
using Xunit;

namespace Tests.Launcher
{
    /// <summary>
    /// The features the client reads from its exe.config (the GEst.Client section's features, 017's IXRARIX.exe.config)
    /// and hands its modules: the client runs in a domain of its own that reads the config file given.
    /// </summary>
    public class ClientFeaturesTests
    {
        public class Client : MarshalByRefObject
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
                    RegisterObjectType(new ObjectId(SchemaName, "EconomistClientModule"), typeof(IXRARIX.Client.Settings).Assembly.GetType("IXRARIX.Client.EconomistClientModule", true));
                }
            }

            /// <summary>The processes on an open OMS invoice's context menu in the operators' list, Economist started by the client starter.</summary>
            public string[] InvoiceCommands()
            {
                var starter = new ClientStarter(true);
                starter.AddClientModule(new ModulesStarter(starter));
                starter.Start();
                var settings = COMPANY_SETTINGS.GetInstance(true);
                settings.Company = COMPANY.GetInstance(true);
                Apartment.Root.Add(settings);
                new CompanySettingsHolder().Load();
                var schet = (OMS_SCHET)BaseObject.GetInstance(OMS_SCHET._Entity, true);
                return schet.GetCommands("operator", GEst.CommandsRequestType.ListContextMenu).OfType<ProcessCommand>().Select(c => c.ProcessName).ToArray();
            }
        }

        static string[] InvoiceCommands(string config)
        {
            var domain = AppDomain.CreateDomain("client", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                return ((Client)domain.CreateInstanceAndUnwrap(typeof(Client).Assembly.FullName, typeof(Client).FullName)).InvoiceCommands();
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void AnInvoicesRecalculationShowsOnlyWhileItsFeatureIsInTheExeConfig()
        {
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IXRARIX.exe.config");
            Assert.Contains("Recalc", InvoiceCommands(shipped));

            string without = Path.Combine(Path.GetTempPath(), "IXRARIX-without-RecalcSchet.exe.config");
            File.WriteAllLines(without, File.ReadAllLines(shipped).Where(line => !line.Contains("\"RecalcSchet\"")));
            var commands = InvoiceCommands(without);
            Assert.DoesNotContain("Recalc", commands);
            Assert.Contains("ReestrReMek", commands);   // the invoice's re-MEK, its features still there
        }
    }
}
