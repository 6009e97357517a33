/*
 * Adds a job list to the client and lets the user run a selected job locally. The list-side
 * DefineCommands places a tasks entry and a list item for RaldaVia.JOB. The object-side
 * DefineCommands adds the Execute_Job command to each JOB. RunProcess handles that command by
 * passing the job to JobSchedulerProcess.RunJob.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using GEst.Client.ClientModules;
using GEst.Client.Configuration;
using GEst.Processes.UI;
using GEst.UI.Attributes;
using GEst.UI.Common;
using GEst.Entities;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using IXRARIX.Processes;

namespace IXRARIX.Client
{
    class JobExecutorClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
    {
        /// <summary>
        /// True when ClientModulesProcessor reports the IES module entry ContractClientModule as
        /// loaded.
        /// </summary>
        public static bool IsLoaded
        {
            get 
            {
                return ClientModulesProcessor.IsModuleLoaded(new ModuleEntry("IES", "ContractClientModule"));
            }
        }

        /// <summary>
        /// Places the tasks entry under SetTreeLinks and adds a JOB list item with an in-list
        /// button, coloured by COLOR_TYPE.
        /// </summary>
        public override void DefineCommands(SDCommandCollection commands, Hashtable features)
        {
            CommandPlacements.Add(new CommandPlacement("Задания", "SetTreeLinks", string.Empty));

            DatabaseItem job = new DatabaseItem();
            job.Header = "Задания";
            job.Path = "RaldaVia.JOB";
            job.inListButton = true;
            job.Context = Context;
            job.ImageColorType = "COLOR_TYPE";            

            commands.Add(new SDCommand(job));
        }

        /// <summary>
        /// Adds VMPLoad and Execute_Job to the view modules from the base class.
        /// </summary>
        public override List<ViewModuleItem> DefineViewModules()
        {
            List<ViewModuleItem> modules = base.DefineViewModules();
            modules.Add(new ViewModuleItem("VMPLoad", null));
            modules.Add(new ViewModuleItem("Execute_Job", null));
            return modules;
        }

        public override void RunProcess(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                // Runs on the client only. A process object that is not a JOB is ignored without
                // error.
                case "Execute_Job":
                    process.SendOnServer = false;
                    RaldaVia.Entities.JOB job = process.Object as RaldaVia.Entities.JOB;
                    if (job != null)
                        JobSchedulerProcess.RunJob(job);
                    break;
            }
        }

        public void DefineCommands(SDCommandCollection collection, RaldaVia.Client.ObjectProxy bo, string context, RaldaVia.Client.EditRequestType requestType)
        {
            // Export, import and edit-info commands are removed from JOB objects unless the
            // administration module is loaded. The Execute command is always added and is handled
            // by RunProcess.
            if (bo is RaldaVia.Entities.JOB)
            {
                if (!AdministrationClientModule.IsLoaded())
                {
                    collection.RemoveCommand(ObjectProxy.CommandExport);
                    collection.RemoveCommand(ObjectProxy.CommandImport);
                    collection.RemoveCommand(ObjectProxy.CommandOpenEditInfoList);
                }

                collection.Add(new SDCommand(new RaldaVia.Entities.DatabaseItem("Выполнить", "Execute_Job")));
            }
        }
    }
}
