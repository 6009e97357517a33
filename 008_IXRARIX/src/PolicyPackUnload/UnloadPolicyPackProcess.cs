/*
 * Runs a background loop that writes policy packs not yet unloaded to a folder. A start request
 * creates a background thread for UnloadPackProcess and hands it to ProcessManager as a periodical
 * process. A stop request passes the thread field to StopPeriodicalProcess, which reaches only the
 * thread stored by the latest start. Each pass reads the unload path and pause from company
 * settings and runs sp_CreateAllPolicyPacks for the current date. It then writes every pack whose
 * Unloaded flag is false as a file and sleeps.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using RaldaVia.Common;
using IXRARIX.Entities;
using FOMS_algorithms;
using RaldaVia.Server.Log;

namespace PolicyPackUnload
{
  internal class UnloadPolicyPackProcess : ProcessHolder2Software
  {
    public override void ExecuteProcess(Process process, ProcessOutput processOutput)
    {
      // Both checks run on every call. A second start overwrites the stored thread reference.
      if (AppServices.TextMatcher.Matches(AppServices.ProcessNames.GetProcessType(process), "UnloadPolicyPackStartProcess"))
      {
        UnloadPolicyPackProcess oh = this;
        oh.thread = new Thread(new ThreadStart(this.UnloadPackProcess));
        ThreadTools.SetBackground(oh.thread, true);
        ProcessManager.StartPeriodicalProcess(oh.thread);
      }
      if (AppServices.TextMatcher.Matches(AppServices.ProcessNames.GetProcessType(process), "UnloadPolicyPackStopProcess"))
      {
        ProcessManager.StopPeriodicalProcess(this.thread);
      }
    }

    private void UnloadPackProcess()
    {
      // Runs until the thread is stopped; an exception in one pass is logged and the loop waits
      // the same pause before starting again.
      while (true)
      {
        // The pause is reset to 3600 seconds on each pass and replaced only by a setting that
        // converts to an integer. If that conversion throws, the catch below still waits 3600
        // seconds.
        int DelayTime = 3600;
        try
        {
          LogWriter.SwitchLog(true);
          string UnloadPath = "";
          string PathParameter = "UnloadPolicyPackHolder2UnloadPathParametr";
          string DelayTimeParameter = "UnloadPolicyPackHolder2UDelayTimeParametr";
          EntityQuery settingsQuery = new EntityQuery("IES.COMPANY_SETTINGS_PARAMETER");
          settingsQuery.Messages = new MessageList();
          settingsQuery.Fields.Add(CompanySettingsParameter.KeyField);
          settingsQuery.Fields.Add(CompanySettingsParameter.ValueField);
          // The OR filter loads just the two settings keys. If a key appears in several rows, the
          // last row read wins.
          ParameterCollection parameters = new ParameterCollection(LogicalOperator.Or);
          parameters.Add(new FilterClause(CompanySettingsParameter.KeyField, new ConstantValue(PathParameter)));
          parameters.Add(new FilterClause(CompanySettingsParameter.KeyField, new ConstantValue(DelayTimeParameter)));
          settingsQuery.Filter = parameters;
          foreach (CompanySettingsParameter owi in ServerPersistenceSession.LoadObject(settingsQuery))
          {
            if (AppServices.TextMatcher.Matches(Convert.ToString(owi.Key), PathParameter))
            {
              UnloadPath = Convert.ToString(owi.Value);
            }
            if (AppServices.TextMatcher.Matches(Convert.ToString(owi.Key), DelayTimeParameter))
            {
              DelayTime = Convert.ToInt32(Convert.ToString(owi.Value));
            }
          }

          // With an empty path, no packs are created or written in this pass; a log entry asks for
          // the setting, and the pass still sleeps.
          if (!String.IsNullOrEmpty(UnloadPath))
          {
            Dictionary<string, object> ni = new Dictionary<string, object>();
            DateTime date = DateTools.Now();
            ni.Add("DateBegin", date);
            ni.Add("DateEnd", date);
            ni.Add("date", date);
            IESServerStored2Server.ExecuteStored("sp_CreateAllPolicyPacks", ni);

            FilterClause filter2 = new FilterClause(new ConditionGroup(PolicyPack.Unloaded), new ConstantValue(false));

            ExecutionPlan policyPacks = ServerPersistenceSession.LoadObject(new EntityQuery("IES.POLICY_PACK", filter2));
            if (policyPacks.Count != 0)
            {
              foreach (PolicyPack policyPack in policyPacks)
              {
                // The pack is saved with its unload date only after its file is written, so a failed
                // write leaves it for later passes.
                FOMServerBinaryData data = IESServerAlgorithms.GetBinaryData(policyPack);
                string PacokName = UnloadPath;

                if (!Directory.Exists(PacokName))
                {
                  Directory.CreateDirectory(PacokName);
                }

                // The file name comes from the pack's data table. FileMode.Create overwrites a
                // file of the same name left by an earlier pass.
                FileStream fs = new FileStream(Path.Combine(PacokName, StreamTools.GetFileName(data.Table)),
                  FileMode.Create);
                try
                {
                  StreamTools.Write(fs, data.Data, 0, data.Data.Length);
                }
                finally
                {
                  if (fs != null)
                  {
                    ((IDisposable)fs).Dispose();
                  }
                }
                // The pack's pending changes are accepted first. It is then marked modified with
                // UnloadDate as the changed field before Save is called.
                ServerPersistenceSession.AcceptChanges(policyPack.PolicyPackAsObject, true);
                ServerPersistenceSession.SetModified(policyPack);
                policyPack.ChangedFields.Add(PolicyPack.UnloadDate);
                IESServerPersistenceSession.Save(policyPack, false);
              }
            }
          }
          else
          {
            LogWriter.SwitchLog(false);
            IESServerLog.WriteLog("UnloadPolicyPackHolder: Требуется заполнить параметр UnloadPolicyPackHolder2UnloadPathParametr в COMPANY_SETTINGS_PARAMETER");
          }

          Thread.Sleep(TimeSpan.FromSeconds(DelayTime));
        }
        catch (Exception ex)
        {
          IESServerLog.WriteLog(String.Format("Выгрузка пакета полисов. Произошла ОШИБКА!!! {0}", AppServices.VersionFormatter.GetSourceMessage(ex)));
          // Stopping the thread raises ThreadAbortException, which skips the pause; the runtime
          // rethrows it at the end of the catch, so the loop ends. Any other error waits DelayTime
          // and then starts a new pass.
          if (!(ex is ThreadAbortException))
          {
            Thread.Sleep(TimeSpan.FromSeconds(DelayTime));
          }
        }
        finally
        {
          // Logging is switched off after each pass, whether it succeeded or failed.
          LogWriter.SwitchLog(false);
        }
      }
    }
  }
}
