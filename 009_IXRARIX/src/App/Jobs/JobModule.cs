/*
 * Client module for jobs: it adds a "Задания" menu entry and a command placement, registers job
 * commands, and runs a job when "Execute_Job" arrives with a Job in the process "Context" value.
 * AddMenuItems offers that execute command on every Job, along with extra commands when
 * Job.HasComModule() is false.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using GEst.UI.Common;
using GEst.Data;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using GEst.Client.ClientModules;
using CommandBinding = OperationModels.CommandBinding;
namespace App.Jobs
{
    using GEst.UI.Dialogs;
    class JobModule : ClientModuleBase, IClientModule2
    {
        public static bool IsAvailable()
        {
            // True only when the ContractClientModule of the IES module is loaded.
            return Api.Module.IsModuleLoaded(new ModuleInfo("IES", "ContractClientModule"));
        }

        public override void InitializeModule(MenuNode menu, Hashtable configuration)
        {
            Api.Command.CommandPlacements.Add(new CommandPlacement("Задания", "SetTreeLinks", string.Empty));

            MenuEntry m = new MenuEntry();
            m.Text = "Задания";
            ((ICodedObject)m).EntityName = "RaldaVia.JOB";
            m.AllowShortcuts = true;
            m.ColorKey = "COLOR_TYPE";
            menu.Add(new MenuEntry(m));
        }

        public override List<CommandBinding> GetCommands()
        {
            List<CommandBinding> list = base.CreateCommandEnumeration(this);
            // VMPLoad is registered but ExecuteCommand has no case for it, so running it does
            // nothing here.
            list.Add(new CommandBinding("VMPLoad", null));
            list.Add(new CommandBinding("Execute_Job", null));
            return list;
        }
        public override void ExecuteCommand(RaldaVia.Common.Process input, RaldaVia.Common.ProcessOutput output)
        {
            var _command = input.Command;
            switch (_command)
            {
                case "Execute_Job":
                    // The navigation frame is closed before the job runs, even when the context
                    // turns out not to be a Job.
                    Api.MDI.CloseNavigationFrame(input, false);
                    Job j = input.GetValue("Context") as Job;
                    if (j != null)
                    {
                        j.Execute();
                    }
                    break;
            }
        }

        #region IClientModule2 Members

        public void AddMenuItems(MenuNode m, BusinessObject c, string lang, ActionContext eventType)
        {
            if (c is Job)
            {
                // The monitor, expertise and deleted-object commands are added only when
                // Job.HasComModule() returns false.
                if (!Job.HasComModule())
                {
                    m.AddCommand(BusinessObject.Monitor);
                    m.AddCommand(BusinessObject.Expertise2);
                    m.AddCommand(BusinessObject.ObjectDeleted);
                }
                m.Add("Выполнить", "Execute_Job", null, null);
            }
        }
    }
    #endregion
}
