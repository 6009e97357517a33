/*
 * Intercepts validation of MEDICAL_EXPERTISE_SCHET objects coming from the web API in the
 * "web_expertise" context and turns it into selection work. Before the original process runs, the
 * handler groups every schet in the process by its expertise. For each expertise it queues a SCHET
 * selection limited to those schet IDs, then a status update. It runs all of them as one group and
 * stops the original process. Other stages and processes go straight to the base handler.
 */
using GEst;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server.Handlers
{
  internal class MedicalExpertiseSchetApiSaveHandler : BaseHandler
  {
    public static ComponentKey Key = new ComponentKey("IES", "MedicalExpertiseSchetApiSaveHandler");

    private const string RequiredContext = "web_expertise";

    public override List<ProcessKey> GetNotifyKeys()
    {
      var result = base.GetNotifyKeys();

      result.Add(new ProcessKey("ValidateObjectProcess", MEDICAL_EXPERTISE_SCHET._Entity));

      return result;
    }

    public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
    {
      switch (stage)
      {
        case NotifyStage.BeforeOrigin:
          switch (process.Name)
          {
            case "ValidateObjectProcess":
              // Only a boolean true FromWebApi parameter triggers this path. A missing or false
              // value falls through to the base handler.
              if(process.GetParameter("FromWebApi") is bool fromWebApi && fromWebApi)
              {
                if(process.GetParameterValue("ServerValidationContext") is ValidationContext vc && vc.Context == RequiredContext && process.Object is MEDICAL_EXPERTISE_SCHET mes1)
                {
                  // Groups every schet object in the process by expertise. For example, schets 10
                  // and 11 under expertise A and schet 12 under B give A→[10,11] and B→[12].
                  var dict = GroupProcess.ExtractProcessObjects<MEDICAL_EXPERTISE_SCHET>(process)
                    .GroupBy(mes => mes.MedicalExpertise)
                    .ToDictionary(g => g.Key, g => g.Select(mes => mes.Schet.SchetID.Value).ToList());

                  const string msg = "Уже запущен процесс отбора записей по данному отбору";
                  var lockTimeout = TimeSpan.FromSeconds(5);
                  var processes = new List<Process>();
                  
                  foreach (var item in dict)
                  {
                    var me = item.Key.GetTheSame();
                    // Limits each selection to the SCHET IDs collected for that expertise.
                    var crit = new Criterion(SCHET.siaSchetID, new ConstOperand(item.Value), CriterionOperator.EntryInCollection);

                    // Each selection carries the message text and a five-second lock timeout.
                    processes.Add(MedicalExpertiseProcess.CreateSchetSelection(me, crit, SCHET._Entity, msg, lockTimeout));
                  }

                  // The status updates are added after all selections, so the group receives every
                  // selection first.
                  foreach (var me in dict.Keys)
                  {
                    me.Status.Value = 1;

                    processes.Add(GEst.Processes.LowLevel.KernelUpdateProcess.Create(me));
                  }

                  if (processes.Count > 0)
                  {
                    GroupProcess.Run(processes);
                    // Set only after the group has run, so the original process is told to stop
                    // only when the replacement work was started.
                    process.StopProcessing = true;
                  }
                }
              }
              break;
          }
          break;
      }

      // Reached for every stage and process, including after the replacement work has run.
      base.Notify(stage, process, processOutput);
    }
  }
}
