/*
 * Adds a root entry for RaldaVia.JOB entities, registers the Execute_Job and VMPLoad process
 * names, and runs a job here when Execute_Job is dispatched. The Execute command offered in
 * OnCommandsRequest carries the same Execute_Job name that OnServerExecuteProcess checks.
 */
namespace IXRARIX.Client
{
  using RaldaVia.Common;
  using RaldaVia.Entities;
  using GEst.Commands;
  using RaldaVia.Client;
  using GEst.Client.ClientModules;
  using IXRARIX.Client.PolicyTaskManage;
  using GEst.DataSource;
  using GEst.Client;
  using GEst.Types.Constraint;
  using GEst.Client.ClientCommands;
  using GEst.Client.ClientServerExchange;
  using GEst.Client.ClientServer.Communication;
  using IXRARIX.Client.FlowSheetManage;
  
  class JobExecutorClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
  {
    
    /// <summary>
    /// True when the module registered under the full name ("IES", "ContractClientModule") is
    /// loaded.
    /// </summary>
    public static bool IsLoaded
    {
      get
      {
        return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new GEst.Client.ClientModules.FullClientModuleName("IES", "ContractClientModule"));
      }
    }
    
    public override void RegisterModels(CommandCollection commands, System.Collections.Hashtable features)
    {
      // Registers a command placement, then adds a top-level form entry for the JOB model (IsRoot
      // true).
      GEst.Client.Configuration.CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement("Задания", "SetTreeLinks", string.Empty));
      GEst.Client.Commands.BranchCommandBuilder model100 = new GEst.Client.Commands.BranchCommandBuilder();
      model100.Caption = "Задания";
      model100.Type = "RaldaVia.JOB";
      model100.IsRoot = true;
      model100.EntityReferencePrototypeCaption = "COLOR_TYPE";
      commands.Add(IXRARIX.Client.WeltelinClientModule.OpenFormCommand(GEst.Client.Commands.CommandFactory.CreateFromModel(model100)));
    }
    
    public override System.Collections.Generic.List<ProcessTypeRegistration> RegisterProcesses()
    {
      System.Collections.Generic.List<ProcessTypeRegistration> result = base.RegisterProcesses();
      // Both names are registered with a null entity type; only Execute_Job has a branch in this
      // module's OnServerExecuteProcess.
      result.Add(new ProcessTypeRegistration("VMPLoad", null));
      result.Add(new ProcessTypeRegistration("Execute_Job", null));
      return result;
    }
    
    public override void OnServerExecuteProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
    {
      if ((process.Name == "Execute_Job"))
      {
        // SendOnServer is cleared for every Execute_Job process, even when its object is not a JOB
        // and nothing runs.
        process.SendOnServer = false;
        RaldaVia.Entities.JOB job = (process.Object as RaldaVia.Entities.JOB);
        if ((job != null))
        {
          IXRARIX.Processes.JobSchedulerProcess.RunJob(job);
        }
      }
    }
    
    public void OnCommandsRequest(CommandCollection collection, GEst.Entities.Entity bo, string context, GEst.Client.ClientModules.RequestType requestType)
    {
      if ((bo is RaldaVia.Entities.JOB))
      {
        // Without the administration module the three referenced-entity commands are removed; the
        // Execute command is added either way.
        if ((AdministrationClientModule.IsLoaded() == false))
        {
          collection.Remove(GEst.Entities.Entity.COMMAND_DELETE_REFERENCED_ENTITY);
          collection.Remove(GEst.Entities.Entity.COMMAND_ADD_REFERENCED_ENTITY);
          collection.Remove(GEst.Entities.Entity.COMMAND_REMOVE_REFERENCED_ENTITY);
        }
        collection.AddCommand(GEst.Client.Commands.CommandFactory.Create("Выполнить", "Execute_Job"), null, null);
      }
    }
  }
}
