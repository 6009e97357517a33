/*
 * Extends the base actions with a Delete action for RaldaVia.DATA_ACCESS, and refreshes the
 * context's data access after a Save or Delete process on a DATA_ACCESS object finishes.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace DataAccessRefresh
{
    public class DataAccessRefresher : ProcessEventHandler
    {
        public override List<ProcessActionInfo> GetAvailableActions()
        {
            var actions = base.GetAvailableActions();
            actions.Add(new ProcessActionInfo("Delete", "RaldaVia.DATA_ACCESS"));
            return actions;
        }

        public override void OnProcessAction(ProcessEventKind eventKind, Process process, ProcessOutput output)
        {
            if (eventKind == ProcessEventKind.AfterExecute)
            {
                if (process.Name == "Save" || process.Name == "Delete")
                {
                    // The DATA_ACCESS_REFRESHED flag on the root process limits the refresh to
                    // once per root process, even when nested processes save or delete several
                    // DATA_ACCESS objects.
                    if (process.Target is DATA_ACCESS && process.RootProcess.GetParameter("DATA_ACCESS_REFRESHED") == null)
                    {
                        process.RootProcess.SetParameter("DATA_ACCESS_REFRESHED", true);
                        this.Context.RefreshDataAccess();
                    }
                }
            }
        }
    }
}
