/*
 * When an MTR_SCHET_OUT_LINK is deleted, optionally deletes the outgoing invoice it points to. At
 * the before stage it reads the DeleteOutSchet parameter and, if it is true, loads the linked
 * invoice. It then appends a delete process for that invoice to the running process.
 */
using System;
using System.Collections.Generic;
using IXRARIX.Entities;
using GEst.Processes;
using RaldaVia.Common;
using GEst.Common;
using GEst.Expression;

namespace IXRARIX.Server.Handlers
{
    public class MtrSchetOutDeleteNotify : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "MtrSchetOutDeleteNotify");

        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> result = new List<ProcessKey>();
            result.Add(new ProcessKey("Delete", MTR_SCHET_OUT_LINK._Entity));
            return result;
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            if (stage != NotifyStage.BeforeStage)
                return;

            BaseObject entity = process.Object as BaseObject;
            if (entity != null)
            {
                switch (entity.DataName)
                {
                    case MTR_SCHET_OUT_LINK._Entity:
                        // A missing parameter, or a value that is not a bool, gives null here and
                        // is treated as false.
                        bool deleteOutSchet = (process.GetParameter("DeleteOutSchet") as bool?) ?? false;
                        if(deleteOutSchet)
                        {
                            MTR_SCHET_OUT_LINK ordLink = (MTR_SCHET_OUT_LINK)entity;
                            ordLink.FetchAttributes.Add(MTR_SCHET_OUT_LINK.sipMtrSchetOut);
                            MTR_SCHET_OUT order = ordLink.MtrSchetOut;
                            // The invoice delete is added as a sub-process of the current delete
                            // instead of being run on its own.
                            process.Add(DeleteProcess.Create(order));
                        }
                        break;
                }
            }
        }
    }
}
