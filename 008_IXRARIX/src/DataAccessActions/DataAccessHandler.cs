/*
 * Adds a "Delete" action for DATA_ACCESS records to the base actions, and refreshes
 * DataAccessCache after a Save or Delete of a DATA_ACCESS object has executed. The
 * DATA_ACCESS_REFRESHED parameter is written onto the process before the refresh.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace DataAccessActions
{
    public class DataAccessHandler : ProcessHandler
    {
        public override List<ProcessModel.ProcessDescriptor> GetActions()
        {
            List<ProcessModel.ProcessDescriptor> actions = base.GetActions();
            actions.Add(new ProcessModel.ProcessDescriptor("Delete", "RaldaVia.DATA_ACCESS"));
            return actions;
        }

        public override void OnProcessCompleted(__n3f2337b405eacb9a8fe3b66a.ProcessEvent processEvent, Process process, ProcessOutput output)
        {
            if (processEvent == __n3f2337b405eacb9a8fe3b66a.ProcessEvent.Executed)
            {
                if (process.Name == "Save" || process.Name == "Delete")
                {
                    // The flag check means a second completion callback for the same process
                    // object does not trigger another cache refresh; other events, process names
                    // and data types are ignored.
                    if (process.Data is DATA_ACCESS && process.Parameters.GetValue("DATA_ACCESS_REFRESHED") == null)
                    {
                        process.Parameters.AddParameter("DATA_ACCESS_REFRESHED", true);
                        DataAccessCache.Refresh(Context);
                    }
                }
            }
        }

        public DataAccessHandler()
        {
        }
    }
}
