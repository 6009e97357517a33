/*
 * Adds a root entry for IES.POLICY_TASK, registers the ExecuteTask process, and runs tasks here by
 * collecting their IDs and passing them in a single call to PolicyTaskProcess.Run. When
 * ExecuteTask arrives under a GROUP parent, the first call gathers the IDs of all tasks in that
 * group. It stores the list as the head process's "Objects" parameter, and later calls that find
 * the list return early. OnCommandsRequest strips the reference-editing commands from tasks and
 * offers Execute only while a task has no DateExecute.
 */
namespace IXRARIX.Client
{
  using GEst;
  using GEst.Expression;
  using GEst.Types;
  using RaldaVia.Common;
  using IXRARIX.Entities;
  using GEst.Commands;
  using GEst.Types.Map;
  using RaldaVia.Client;
  using GEst.Client;
  using System.Windows.Forms;
  using System.IO;
  using GEst.Data;
  using GEst.Client.DataAccess;
  using GEst.Client.ClientModules;
  using GEst.Client.IFaces;
  using GEst.ClientServer;
  using System.Collections;
  using System.Collections.Generic;
  using GEst.Client.Commands;
  using GEst.Client.Configuration;
  using IXRARIX.Client.Properties;
  using GEst.Client.UI;
  using GEst.Client.UI.Find;
  using GEst.Commands.Filter;
  using GEst.Commands.Group;
  using GEst.Datasource;
  using GEst.Expression.Context;
  using GEst.Lookup;
  using GEst.Types.Constraint;
  using IES.Expressions;
  using IXRARIX.Processes;
  using RaldaVia.Commands;
  using RaldaVia.Commands.Filter;
  using RaldaVia.Commands.Filter.Predefined;
  using RaldaVia.Datasource;
  using RaldaVia.Expressions;
  using RaldaVia.Expressions.Functions;
  using RaldaVia.Processes;
  using GEst.Client.Configuration.CommandPlacement;
  using RaldaVia.Entities;
  using GEst.Client.UI.Controls.UserControls;
  using GEst.Client.UI.Controls.Toolstrip;
  using GEst.Commands.Edit;
  using GEst.Client.ClientServerExchange;
  using GEst.Client.UI.Controls;
  using GEst.Client.UI.Controls.Lookup;
  using GEst.Client.Messaging;
  using GEst.Client.ClientCommands;
  using GEst.Client.Macro;
  using GEst.Indy.Messaging;
  using IXRARIX.Client.PolicyTaskManage;
  
  
  class PolicyTaskManageClintModule : RaldaVia.Client.ClientModuleBase, IClientModule
  {
    
    public override void RegisterModels(CommandCollection commands, System.Collections.Hashtable features)
    {
      CommandCollection regionCommands = commands.GeRootCommand("Регистр полисов");
      BranchCommandBuilder model100 = new BranchCommandBuilder();
      model100.Caption = "Задачи регистра полисов";
      model100.Type = "IES.POLICY_TASK";
      model100.IsRoot = true;
      regionCommands.Add(WeltelinClientModule.OpenFormCommand(CommandFactory.CreateFromModel(model100)));
    }
    
    public override List<ProcessTypeRegistration> RegisterProcesses()
    {
      List<ProcessTypeRegistration> result = base.RegisterProcesses();
      result.Add(new ProcessTypeRegistration("ExecuteTask", "IES.POLICY_TASK"));
      return result;
    }
    
    public override void OnServerExecuteProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
    {
      process.GetParameter("Context");
      GEst.Entities.Entity context = null;
      if ((process.Object is GEst.Entities.Entity))
      {
        context = ((GEst.Entities.Entity)(process.Object));
      }
      // SendOnServer is cleared for every ExecuteTask process, even when its object is not a
      // POLICY_TASK and nothing runs.
      if ((process.Name == "ExecuteTask"))
      {
        process.SendOnServer = false;
        IXRARIX.Entities.POLICY_TASK ip = (context as IXRARIX.Entities.POLICY_TASK);
        if ((ip != null))
        {
          // The "Objects" list on the head process works as a run-once marker: if it already
          // exists, this call returns without running anything. Because the new list is stored
          // before the IDs are added, the marker is in place even if the group scan adds nothing.
          System.Collections.Generic.List<System.Guid> ids = (process.GetHeadProcess().GetParameterValue("Objects") as System.Collections.Generic.List<System.Guid>);
          if ((ids != null))
          {
            return;
          }
          ids = new System.Collections.Generic.List<System.Guid>();
          process.GetHeadProcess().SetParameterValue("Objects", ids);
          // Under a GROUP parent, each process in that group whose object is a POLICY_TASK
          // contributes its ID, and the others are skipped; e.g. a group of three processes, two
          // of them tasks, yields two IDs and one Run call.
          if (((process.ParentProcess != null) 
                && (process.ParentProcess.Name == "GROUP")))
          {
            System.Collections.IEnumerator enumerator = process.ParentProcess.GetEnumerator();
            for (
            ; enumerator.MoveNext(); 
            )
            {
              RaldaVia.Common.Process p = ((RaldaVia.Common.Process)(enumerator.Current));
              IXRARIX.Entities.POLICY_TASK task = (p.Object as IXRARIX.Entities.POLICY_TASK);
              if ((task != null))
              {
                ids.Add(task.PolicyTaskID.Value);
              }
            }
          }
          else
          {
            // Outside a group, only this task's ID is sent.
            ids.Add(ip.PolicyTaskID.Value);
          }
          IXRARIX.Processes.PolicyTaskProcess.Run(ids.ToArray());
        }
      }
    }
    
    public void OnCommandsRequest(CommandCollection collection, GEst.Entities.Entity bo, string context, GEst.Client.ClientModules.RequestType requestType)
    {
      IXRARIX.Entities.POLICY_TASK t = (bo as IXRARIX.Entities.POLICY_TASK);
      if ((t != null))
      {
        // These three commands are removed from every POLICY_TASK request, unlike the job module,
        // which removes them only when the administration module is not loaded.
        collection.Remove(GEst.Entities.Entity.COMMAND_DELETE_REFERENCED_ENTITY);
        collection.Remove(GEst.Entities.Entity.COMMAND_ADD_REFERENCED_ENTITY);
        collection.Remove(GEst.Entities.Entity.COMMAND_REMOVE_REFERENCED_ENTITY);
        if ((requestType == GEst.Client.ClientModules.RequestType.Model))
        {
          collection.AddCommand(CommandFactory.Create("Выполнить", "ExecuteTask"), "IES.Client", "IES.Client.Resources.next2.ico");
        }
        else
        {
          // For a concrete task, Execute is offered only while DateExecute is empty; Model
          // requests always get it.
          if (t.DateExecute.IsEmpty())
          {
            collection.AddCommand(CommandFactory.Create("Выполнить", "ExecuteTask"), "IES.Client", "IES.Client.Resources.next2.ico");
          }
        }
      }
    }
  }
}
