/*
 * Before a MEDICAL_REQUEST_EXPERT is deleted, fetches its item facts, errors and descriptions and
 * removes them all, so the children are cleared ahead of the delete itself. The handler reacts
 * only to the Delete process on that entity, and only at the before stage. The base Notify is
 * called at every stage.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    class MedicalRequestExpertDeleteNotifyHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "MedicalRequestExpertDeleteNotifyHandler");

        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> result = new List<ProcessKey>();
            result.Add(new ProcessKey("Delete", MEDICAL_REQUEST_EXPERT._Entity));
            return result;
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            if (stage == NotifyStage.BeforeStage && process.Object is MEDICAL_REQUEST_EXPERT)
            {
                MEDICAL_REQUEST_EXPERT request = process.Object as MEDICAL_REQUEST_EXPERT;
                PathsCollection paths = new PathsCollection();
                paths.Add(MEDICAL_REQUEST_EXPERT.sicMedicalRequestItemFacts);
                paths.Add(MEDICAL_REQUEST_EXPERT.sicMedicalErrors);
                paths.Add(MEDICAL_REQUEST_EXPERT.sicMedicalDescriptions);
                // All three child collections are fetched first, so that RemoveAll works on the
                // loaded children.
                request.FetchAttributes = paths;
                request.Fetch(false);

                //удаление фактов
                request.MedicalRequestItemFacts.RemoveAll();

                //удаление ошибок
                request.MedicalErrors.RemoveAll();

                //удаление описания
                request.MedicalDescriptions.RemoveAll();
            }
            // This call is made for every stage and object, not only the cleared ones.
            base.Notify(stage, process, processOutput);
        }
    }
}
