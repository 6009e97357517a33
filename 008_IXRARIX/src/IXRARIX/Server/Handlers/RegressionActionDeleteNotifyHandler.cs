/*
 * Before Delete of RA_VICTIM, REGRESSION_ACTION or RA_DEFENDANT, it loads the related collections
 * or link of the object being deleted. It then empties those collections with RemoveAll or sets
 * the link to null. Removal happens only at the Prepare stage. The notification is always passed
 * on to the base handler afterwards.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Перед удалением получает из базы связанные записи регрессного дела и удаляет их
    /// </summary>
    internal class RegressionActionDeleteNotifyHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "RegressionActionDeleteNotifyHandler");

        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> keys = new List<ProcessKey>
            {
                new ProcessKey("Delete", "IES.RA_VICTIM"),
                new ProcessKey("Delete", "IES.RA_DEFENDANT"),
                new ProcessKey("Delete", "IES.REGRESSION_ACTION")
            };
            return keys;
        }

        public override void Notify(
          NotifyStage stage,
          Process process,
          ProcessOutput processOutput)
        {
            // Other stages do nothing here.
            if (stage == NotifyStage.Prepare)
            {
                if (process.Object is RA_VICTIM raVictim)
                {
                    // Fetching the stored RaSluchs first means RemoveAll covers the records held
                    // in the database, not only those already loaded.
                    raVictim.FetchAttributes = new PathsCollection(RA_VICTIM.sicRaSluchs);
                    raVictim.Fetch();

                    raVictim.RaSluchs.RemoveAll();
                }
                else if (process.Object is REGRESSION_ACTION raAction)
                {
                    // All six child collections are loaded in one fetch and then emptied one after
                    // another.
                    raAction.FetchAttributes = new PathsCollection();
                    raAction.FetchAttributes.Add(REGRESSION_ACTION.sicRaDefendants);
                    raAction.FetchAttributes.Add(REGRESSION_ACTION.sicRaOplatas);
                    raAction.FetchAttributes.Add(REGRESSION_ACTION.sicRaReferees);
                    raAction.FetchAttributes.Add(REGRESSION_ACTION.sicRaRegactionSpecRegrIsks);
                    raAction.FetchAttributes.Add(REGRESSION_ACTION.sicRaRegactionVidDocs);
                    raAction.FetchAttributes.Add(REGRESSION_ACTION.sicRaVictims);
                    raAction.Fetch();

                    raAction.RaDefendants.RemoveAll();
                    raAction.RaOplatas.RemoveAll();
                    raAction.RaReferees.RemoveAll();
                    raAction.RaRegactionSpecRegrIsks.RemoveAll();
                    raAction.RaRegactionVidDocs.RemoveAll();
                    raAction.RaVictims.RemoveAll();
                }
                else if (process.Object is RA_DEFENDANT def)
                {
                    // The RaExecution link is fetched before it is set to null.
                    def.FetchAttributes = new PathsCollection(RA_DEFENDANT.silRaExecution);
                    def.Fetch();
                    def.RaExecution = null;
                }
            }
            // The base notification runs after the related records have been removed, at every
            // stage.
            base.Notify(stage, process, processOutput);
        }
    }
}
