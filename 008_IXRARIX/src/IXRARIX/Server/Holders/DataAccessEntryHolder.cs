/*
 * After a Save or Delete of a DATA_ACCESS object, this holder calls CI.Refresh at most once per
 * head process. It marks the head process with a data flag so that later saves and deletes under
 * the same head process skip the refresh.
 */
using GEst;
using GEst.Common;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Server.Holders
{
    public class DataAccessEntryHolder : RaldaVia.Server.Holders.DataAccessEntryHolder
    {
        const string DataAccessRefreshedKey = "DATA_ACCESS_REFRESHED";

        public override System.Collections.Generic.List<ProcessKey> GetNotifyKeys()
        {
            var list = base.GetNotifyKeys();
            // Delete on DATA_ACCESS is added to the inherited notify keys so that deletions reach
            // Notify as well.
            list.Add(new ProcessKey("Delete", "RaldaVia.DATA_ACCESS"));
            return list;
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            if (stage == NotifyStage.After && (process.Name.Equals("Save") || process.Name.Equals("Delete")) && process.Object is DATA_ACCESS && process.GetHeadProcess().GetDataValue(DataAccessRefreshedKey) == null)
            {
                process.GetHeadProcess().SetDataValue(DataAccessRefreshedKey, true);
                CI.Refresh();
            }
        }
    }
}
