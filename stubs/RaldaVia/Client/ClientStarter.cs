// Stand-in for the framework's client starter (RaldaVia.Client.ClientStarter): starts the schemas'
// client starters, loads the client modules they register, builds the main window's menus from them
// and sends processes through ClientModulesProcessor.
using System;
using System.Collections;
using System.Collections.Generic;
using GEst;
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

        readonly List<SchemaStarter> schemas = new List<SchemaStarter>();

        /// <summary>True when started without the server app (processes are not sent).</summary>
        public bool Local { get; private set; }

        public ClientStarter(bool local)
        {
            Local = local;
        }

        public void AddClientModule(SchemaStarter schemaStarter)
        {
            schemas.Add(schemaStarter);
        }

        public void Start()
        {
            if (!Local)
                ConfigureRemoting();
            Process.Runner = ClientModulesProcessor.Runner;
            foreach (SchemaStarter schema in schemas)
                schema.BeforeStart();
            foreach (SchemaStarter schema in schemas)
            {
                schema.Start();
                LoadModules(schema);
            }
            foreach (SchemaStarter schema in schemas)
                schema.AfterStart();
        }

        /// <summary>Makes each client module that the schema registered, and adds its menu.</summary>
        void LoadModules(SchemaStarter schema)
        {
            foreach (KeyValuePair<object, Type> component in ComponentsOf(schema))
            {
                if (!typeof(ClientModuleBase).IsAssignableFrom(component.Value) || ClientModulesProcessor.IsModuleLoaded(component.Key))
                    continue;
                var module = (ClientModuleBase)Activator.CreateInstance(component.Value, true);
                module.Key = component.Key;
                module.SchemaName = schema.Name;
                ClientModulesProcessor.Load(module);

                var commands = new RaldaVia.Commands.Commands("");
                var features = new Hashtable();
                module.InitializeModule(new CommandCollection(), features);
                module.FeatureSettingsInitialization(commands, features);
                RaldaVia.Commands.Commands forms = null;
                foreach (ProcessKey key in module.GetProcessKeys())
                    if (key.Name == "COMMAND_OPEN_FORM" && key.Entity != null)
                        (forms = forms ?? commands.AddCommand(schema.Name)).Add(new NewObjectFormCommand(key.Entity));
                if (MainForm.Form != null)
                    MainForm.Form.AddCommands(commands);
            }
        }

        public void Stop(bool force)
        {
            foreach (SchemaStarter schema in schemas)
                schema.BeforeStop();
            foreach (SchemaStarter schema in schemas)
                schema.Stop();
            ClientModulesProcessor.UnloadAll();
        }
    }
}
