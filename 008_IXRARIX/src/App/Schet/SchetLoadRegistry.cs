/*
 * Keeps named load commands in the inherited innerHashtable and manages their lifecycle.
 * Configuration initializes every stored command once the base configuration has run, and release
 * stops processing and then deinitializes each command. RunLoad adds a new command and initializes
 * it under the processing lock. The SchetLoadCommand process is registered without an entity type.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Common.Security;
using RaldaVia.Server;
using RaldaVia.Tools;
using FOMS.Internals;
using RaldaVia.Entities;
using IXRARIX.Entities;

namespace App.Schet
{
    /// <summary>
    /// Кэширующий процессор команд загрузки счетов
    /// </summary>
    public sealed class SchetLoadRegistry : SettingsRuntime.SettingsMap<string, object>
    {
        public static SchetLoadRegistry Instance;

        public SchetLoadRegistry()
        {
            Instance = this;
        }

        public void RunLoad(string name)
        {
            // The lock covers both adding and initializing the command, and it is released in
            // finally even if either step throws.
            LockProcessing();
            try
            {
                InitDataLoadCommand(name).OnInitialize();
            }
            finally
            {
                UnlockProcessing();
            }
        }

        protected override void ApplyConfiguration(Dictionary<string, object> additionalParams)
        {
            // Commands are initialized only after the base configuration has completed.
            base.ApplyConfiguration(additionalParams);
            foreach (CacheEntry command in this.innerHashtable.Values)
            {
                command.OnInitialize();
            }
        }

        protected override void ReleaseResources()
        {
            // Processing is stopped before any command is deinitialized.
            StopProcessing();
            foreach (CacheEntry command in this.innerHashtable.Values)
            {
                command.OnDeinitialize();
            }
        }

        //Этот процессор обрабатывает свои процессы, поэтому если метод не переопределяется, то используются реализации по умолчанию
        public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
        {
            List<ProcessModel.ProcessDescriptor> processHandlers = base.GetProcessDescriptors();
            processHandlers.Add(new ProcessModel.ProcessDescriptor("SchetLoadCommand", null));
            return processHandlers;
        }

        private CacheEntry InitDataLoadCommand(string name)
        {  
            CacheEntry comm = new CacheEntry(name);
            innerHashtable.Add(name, comm);
            return comm;
        }
    }
}
