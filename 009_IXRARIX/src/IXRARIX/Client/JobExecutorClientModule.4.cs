/*
 * Adds a "Задания" list command for RaldaVia.JOB objects and a "Выполнить" context command on each
 * job. Running that command opens the job in an AutoDataForm on the client instead of sending the
 * process to the server. Delete, copy and paste are taken off a job's commands unless the
 * administration module is loaded.
 */
using GEst.Client.ClientModules;
using GEst.Client.Configuration;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    internal class JobExecutorClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        public static bool IsLoaded
        {
            get
            {
                return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "ContractClientModule"));
            }
        }
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            GEst.Client.Configuration.CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement("Задания", "SetTreeLinks", string.Empty));
            // The command lists the "RaldaVia.JOB" objects.
            commands.Add(new RaldaVia.Client.OpenListCommand("Задания", "RaldaVia.JOB"));
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> cProcs = base.GetProcessKeys();
            cProcs.Add(new ProcessKey("VMPLoad"));
            cProcs.Add(new ProcessKey("Execute_Job"));
            return cProcs;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Only Execute_Job is handled here. It is kept on the client, and for a JOB object it
            // adds a child process that opens the form bound to that job; for any other object it
            // does nothing.
            if (process.Name == "Execute_Job")
            {
                process.SendOnServer = false;
                RaldaVia.Entities.JOB capitation = process.Object as RaldaVia.Entities.JOB;
                if (capitation != null)
                {
                    process.Add(GEst.Processes.UI.OpenFormProcess.Create(new RaldaVia.Client.AutoDataForm { Data = capitation }));
                }
            }
        }
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            if (bo is RaldaVia.Entities.JOB)
            {
                // This removal depends only on whether the administration module is loaded, while
                // "Выполнить" is added for every job.
                if (!AdministrationClientModule.IsLoaded())
                {
                    collection.RemoveByName(BaseObject.DeleteObjectCommandName);
                    collection.RemoveByName("Copy");
                    collection.RemoveByName("Paste");
                }

                collection.AddToAll(ProcessCommand.CreateForObject("Выполнить", "Execute_Job"), null, null);
            }
        }
    }
}
