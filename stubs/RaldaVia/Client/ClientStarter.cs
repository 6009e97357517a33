// Stand-in for the framework's client starter (RaldaVia.Client.ClientStarter): starts the schemas'
// client starters, signs in (against the server app), loads the client modules they register, builds the main
// window's menus from them and sends processes through ClientModulesProcessor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst;
using GEst.Authentication;
using GEst.Client.ClientModules;
using GEst.Client.Configuration;
using GEst.Common;
using RaldaVia.Client.UserInterface;
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public partial class ClientStarter : GESClientConfigurationSectionStarter
    {
        /// <summary>Where the client's code finds the running starter.</summary>
        public static class LocalClientStarter
        {
            public static Func<ClientStarter> NewInstance;
        }

        /// <summary>True when started without the server app (processes are not sent).</summary>
        public bool Local { get; private set; }

        public ClientStarter(bool local)
        {
            Local = local;
        }

        public void AddClientModule(SchemaStarter schemaStarter)
        {
            AddSchema(schemaStarter);
        }

        public void Start()
        {
            if (!Local)
            {
                ConfigureRemoting();
                Apartment.UseServerStore();   // the client reads the server app's store
            }
            Process.Runner = ClientModulesProcessor.Runner;
            StartSchemas();
        }

        /// <summary>Loads each client module that a schema registered, and adds its menu.</summary>
        protected override void OnComponentsCreated()
        {
            var main = GetComponent(MainForm.Key) as MainForm;
            if (main != null)
                MainForm.Form = main;   // a schema's own main window
            if (!Local)
                SignIn.Enter();   // the user the modules and holders read; an unknown login ends the start
            LoadHolders();
            foreach (ComponentInfo component in Components)
            {
                var module = component.Instance as ClientModuleBase;
                if (module == null || ClientModulesProcessor.IsModuleLoaded(component.Key))
                    continue;
                if (Components.SkipWhile(c => c != component).Skip(1).Any(c => c.ComponentType == component.ComponentType))
                    continue;   // a module registered again under another schema's key is loaded once, under the later key
                if (module is ILoadableClientModule && !((ILoadableClientModule)module).CanLoad())
                    continue;   // the module's access check refused it
                module.Key = component.Key;
                ClientModulesProcessor.Load(module);

                var commands = new RaldaVia.Commands.Commands("");
                var features = ClientSection.GetFeatures();   // the exe.config's features, the same for each module
                try
                {
                    module.InitializeModule(new CommandCollection(), features);
                    module.InitializeModule(commands, features);
                    module.FeatureSettingsInitialization(commands, features);
                }
                catch (Exception ex)
                {
                    // a module whose menu fails is logged; the others still load
                    TraceWrapper.WriteLine("On Start: " + ex, module.GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
                    continue;
                }
                RaldaVia.Commands.Commands forms = null;
                foreach (ProcessKey key in module.GetProcessKeys())
                    if (key.ProcessName == "COMMAND_OPEN_FORM" && key.EntityName != null)
                        (forms = forms ?? commands.AddCommand(key.EntityName.Split('.')[0])).Add(new NewObjectFormCommand(key.EntityName));
                if (MainForm.Form != null)
                    MainForm.Form.AddCommands(commands);
            }
        }

        public void Stop(bool force)
        {
            foreach (SchemaStarter schema in Schemas)
                schema.BeforeStop();
            foreach (SchemaStarter schema in Schemas)
                schema.Stop();
            ClientModulesProcessor.UnloadAll();
            if (!Local)
            {
                SignIn.Exit();
                Apartment.ResetRoot();   // the server app's store is no longer read
            }
        }
    }
}
