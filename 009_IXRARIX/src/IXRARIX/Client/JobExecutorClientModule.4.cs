using GEst.Client.ClientModules;
using GEst.Client.Configuration;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    /// <summary>
    /// Client module that adds a jobs command to the tree and opens a job's form when the
    /// "Execute_Job" process runs on the client.
    /// </summary>
    internal class JobExecutorClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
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
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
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

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> cProcs = base.GetProcessKeys();
            cProcs.Add(new ProcessKey("VMPLoad"));
            cProcs.Add(new ProcessKey("Execute_Job"));
            return cProcs;
        }

        /// <summary>
        /// Handles "Execute_Job" entirely on the client. The process is never sent on, even when
        /// the object is not a Job.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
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
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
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
