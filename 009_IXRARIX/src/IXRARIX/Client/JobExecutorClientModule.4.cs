using GEst.Client.ClientModules;
using GEst.Client.Configuration;
using GEst.Common.Commands;
using IXRARIX.Common.Commands;
using IXRARIX.Common.Entities;
using IXRARIX.Entities.Filters;
using IXRARIX.Entities.Objects;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities.Objects;

namespace IXRARIX.Client
{
    /// <summary>
    /// Client module that adds a jobs command to the tree and opens a job's form when the
    /// "Execute_Job" process runs on the client.
    /// </summary>
    internal class JobExecutorClientModule : RaldaVia.Client.ClientModuleBase, IContextCommandsInitializer
    {
        public static bool IsLoaded
        {
            get
            {
                // This checks whether "ContractClientModule" is loaded, not this module, so the
                // value follows that module's load state.
                return ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ClientModuleInfo("IES", "ContractClientModule"));
            }
        }
        public override void InitializeModule(CommandCollection commands, Hashtable features)
        {
            Conf.CommandPlacements.Add(new CommandPlacement("Задания", "SetTreeLinks", string.Empty));
            TCCommand tCCommand = new TCCommand();
            tCCommand.Text = "Задания";
            // The command is bound to the "RaldaVia.JOB" object type, and its check state is driven
            // by the COLOR_TYPE attribute.
            tCCommand.ObjectID = JobExecutor.GetObjectID("RaldaVia.JOB");
            tCCommand.CheckState = true;
            tCCommand.CheckAttribute = "COLOR_TYPE";
            commands.Add(new ContextCommandGEst(tCCommand));
        }

        public override List<ClientModuleProcess> GetInitClientModuleProcesses()
        {
            List<ClientModuleProcess> cProcs = base.GetInitClientModuleProcesses();
            cProcs.Add(new ClientModuleProcess("VMPLoad"));
            cProcs.Add(new ClientModuleProcess("Execute_Job"));
            return cProcs;
        }

        /// <summary>
        /// Handles "Execute_Job" entirely on the client. The process is never sent on, even when
        /// the object is not a Job.
        /// </summary>
        public override void Execute_ProcessAfterOutputs(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "Execute_Job")
            {
                process.SendOnServer = false;
                Job capitation = process.Object as Job;
                if (capitation != null)
                {
                    UI.UIProcessor.ShowForm<RaldaVia.WinForms.DynamicFormForObject>(capitation);
                }
            }
        }
        public void InitializeContextCommands(CommandCollection collection, INotifiableObject bo, string context, RaldaVia.Common.Entities.RequestType requestType)
        {
            if (bo is Job)
            {
                // Delete, Copy and Paste are stripped from a job's menu unless the administration
                // module is loaded.
                if (!AdministrationClientModule.IsLoaded())
                {
                    collection.Remove(ClientCommandFactoryGEst.Delete);
                    collection.Remove(ClientCommandFactoryGEst.Copy);
                    collection.Remove(ClientCommandFactoryGEst.Paste);
                }

                collection.Add(new ContextCommandGEst("Выполнить", "Execute_Job", null,null));
            }
        }
    }
}
