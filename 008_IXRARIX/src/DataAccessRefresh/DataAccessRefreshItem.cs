/*
 * Adds a Delete right on RaldaVia.DATA_ACCESS to the base handler's required rights, and when a
 * Save or Delete of a DATA_ACCESS object reaches the committing step, it pushes a data-refreshed
 * notification for the process identity.
 */
namespace DataAccessRefresh
{
    using System.Collections.Generic;

    using RaldaVia.Common;
    using RaldaVia.Entities;

    public class DataAccessRefreshItem : PluginHandlerCustom {
        public override List<ProcessDescriptor> GetRequiredRights()
        {
            List<ProcessDescriptor> ret = base.GetRequiredRights();
            ret.Add(new ProcessDescriptor("Delete", "RaldaVia.DATA_ACCESS"));
            return ret;
        }

        public override void HandleEvent(ExecutionStep es, Process p, ProcessOutput po)
        {
            if (es == ExecutionStep.ActionCommiting)
            {
                if ((p.GetName() == "Save" || p.GetName() == "Delete") && p.GetSourceObject<Kernel.ProcessContext>() is DATA_ACCESS && p.GetAdditionalParameter("DATA_ACCESS_REFRESHED") == null)
                {
                    // The flag is set before the push so later commit events on the same process
                    // skip the notification.
                    p.SetAdditionalParameter("DATA_ACCESS_REFRESHED", true);
                    IXRARIX.Server.Common.ComBus.PushDataRefreshedNotification(this.ProcessIdentity);
                }
            }
        }
    }
}
