/*
 * Hooks the delete process for IES.RA_VICTIM objects: in the before stage it loads the victim's
 * RaSluchs collection and empties it, then hands every stage to the base handler.
 */
using System;
using System.Collections.Generic;
using GEst.Common;
using Npgsql;
using RaldaVia.Common;
using RaldaVia.Tools;
using IXRARIX.Entities;


namespace IXRARIX.Server.Handlers
{
    class RaVictimDeleteNotifyHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "RaVictimDeleteNotifyHandler");
        public override List<GEst.Common.ProcessKey> GetNotifyKeys()
        {
            List<GEst.Common.ProcessKey> res = new List<GEst.Common.ProcessKey>();
            res.Add(new ProcessKey("Delete", "IES.RA_VICTIM"));
            return res;
        }
        public override void Notify(NotifyStage stage, Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // Other stages and object types skip the cleanup but still reach the base call.
            if (stage == NotifyStage.before && process.Object is RA_VICTIM)
            {
                RA_VICTIM v = (RA_VICTIM)process.Object;
                // Naming the RaSluchs path before Fetch loads that collection, so RemoveAll below
                // acts on its current members.
                v.FetchAttributes = new GEst.Expression.PathsCollection(RA_VICTIM.sicRaSluchs);
                v.Fetch(false);
                v.RaSluchs.RemoveAll();
            }
            base.Notify(stage, process, processOutput);
        }
    }
}
