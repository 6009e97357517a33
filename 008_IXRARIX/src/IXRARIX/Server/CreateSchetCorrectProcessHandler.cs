/*
 * When a "CreateSchetCorrectProcess" runs for an outer act identifier, the handler copies every
 * case linked to that act's items into new corrected accounts. It also copies the records and
 * accomplished cases those cases belong to. It saves all the copies in one transactional batch and
 * repoints the act items at the new accomplished cases. It then recalculates the new accounts,
 * returns a form for each, and deletes previously assigned corrected accounts that are left with
 * no cases. Before any of this, it may stop early by returning a client message-box process. In
 * Notify, edits of an act item's corrected accomplished case are tracked: before the transaction
 * the previous link is stored in the process data, and after it that old accomplished case is
 * emptied and deleted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.UI;
using GEst.Entities;
using GEst.Expression;
using GEst.Processes;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Processes;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Processes.UI;
using RaldaVia.Tools;
using BaseHandler = GEst.Common.BaseHandler;

namespace IXRARIX.Server
{
    /// <summary>
    /// Acts on one process name in Prepare and on kernel updates of outer act items in Notify.
    /// </summary>
    internal sealed class CreateSchetCorrectProcessHandler : BaseHandler
    {
        #region Methods

        /// <summary>
        /// Extends the base list with the one process name that Prepare checks for.
        /// </summary>
        public override System.Collections.Generic.List<ProcessKey> GetProcessKeys()
        {
            var list = base.GetProcessKeys();
            list.Add(new ProcessKey("CreateSchetCorrectProcess"));
            return list;
        }

        /// <summary>
        /// Adds kernel updates of IES.OUTER_ACT_ITEM; Notify reacts only when the process object is
        /// an OUTER_ACT_ITEM.
        /// </summary>
        public override System.Collections.Generic.List<ProcessKey> GetNotifyKeys()
        {
            var list = base.GetNotifyKeys();
            list.Add(new ProcessKey("KERNEL_UPDATE", "IES.OUTER_ACT_ITEM"));
            return list;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Any other process, or an object that is not a Lexem, falls through without doing
            // anything.
            if (process.Name == "CreateSchetCorrectProcess" && process.Object is Lexem outerActId)
            {
                // Loads each item's accomplished case, its act's IsCreatedCorrect flag and the
                // account of any corrected accomplished case already assigned; the checks and
                // oldSchetIds below rely on these.
                PathsCollection oaiReturnPaths = new PathsCollection();
                oaiReturnPaths.Add(OUTER_ACT_ITEM.sipSchetSluchAccomplished);
                oaiReturnPaths.Add(new Path(OUTER_ACT_ITEM.sipOuterAct, OUTER_ACT.siaIsCreatedCorrect));
                oaiReturnPaths.Add(new Path(OUTER_ACT_ITEM.sipSchetSluchAccomplishedCorrect, SCHET_SLUCH_ACCOMPLISHED.sipSchet));
                
                Query oaiQuery = new Query("IES.OUTER_ACT_ITEM", outerActId);
                oaiQuery.TempTableMode = true;
                oaiQuery.IsolationLevel = System.Data.IsolationLevel.Snapshot;
                oaiQuery.ReturnAttributes = oaiReturnPaths;
                
                QueryResult oaiResult = oaiQuery.Run();

                // Unless the company setting disables it, the whole run is refused if any item's
                // act has IsCreatedCorrect set to true; a null flag counts as not created.
                if (!CompanySettingsProcess.GetBoolParamValue("NoCheckOldCorrectSchet")
                    && oaiResult.Cast<OUTER_ACT_ITEM>().Any(oai => !oai.OuterAct.IsCreatedCorrect.IsNull && oai.OuterAct.IsCreatedCorrect.Value))
                {
                    throw new ClientInformationException(
                        "По данному счету уже сформирован исправленный счет, пересоздание приведет к дублированию информации, формирование отменено",
                        "Формирование счета в работе",
                        MessageBoxIcon.Exclamation);
                }

                // Any non-null FORCE value skips this check. Without it, if any item already has a
                // corrected accomplished case, a message-box process is returned with the original
                // process attached as a parameter, and nothing is saved.
                if (process.GetParameterValue("FORCE") == null && oaiResult.Cast<OUTER_ACT_ITEM>().Any(oai => oai.SchetSluchAccomplishedCorrect != null))
                {
                    StringBuilder strBld = new StringBuilder();
                    strBld.AppendLine("По некоторым записям акта уже имеются счета в работе");
                    strBld.AppendLine("При продолжении операции будет сформирован новый счёт в работе, выбранные случаи будут перемещены в него");
                    var message = new ClientMessageBoxInfo() {Buttons = MessageBoxButtons.OKCancel, Caption = "Формирование счета в работе", Icon = MessageBoxIcon.Warning, Text = strBld.ToString()};
                    var p = new Process("GenerateMessageBoxOnClient", message);
                    p.SetParameterValue("CreateSchetCorrectProcess", process);
                    processOutput[process] = p;
                    return;
                }

                // Fields copied from each source account into its corrected copy, including
                // subtype fields reached through StepAs.
                PathsCollection schetCorrReturnColls = new PathsCollection();
                schetCorrReturnColls.Add(SCHET.siaVERSION);
                schetCorrReturnColls.Add(SCHET.siaYEAR);
                schetCorrReturnColls.Add(SCHET.sichMONTH);
                schetCorrReturnColls.Add(SCHET.siaDATA);
                schetCorrReturnColls.Add(SCHET.siaDSCHET);
                schetCorrReturnColls.Add(SCHET.siaCODE);
                schetCorrReturnColls.Add(SCHET.siaNSCHET);
                schetCorrReturnColls.Add(SCHET.siaNSCHET);
                schetCorrReturnColls.Add(SCHET.sipSchetMain);
                schetCorrReturnColls.Add(new Path(new StepAs("IES.MTR_SCHET"), MTR_SCHET.siaOKATO_OMS));
                schetCorrReturnColls.Add(new Path(new StepAs("IES.MTR_SCHET"), MTR_SCHET.siaC_OKATO1));
                schetCorrReturnColls.Add(new Path(new StepAs("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sipCODE_MO));

                // Record fields: all own and subtype fields, expanded against the object
                // description. The account collection is then nested under sipSchet so each record
                // arrives with its account.
                PathsCollection schetZapCorrReturnColls = new PathsCollection();
                schetZapCorrReturnColls.Add(Step.All);
                schetZapCorrReturnColls.Add(new Path(new StepAs("IES.MTR_SCHET_OUT_ZAP"), Step.All));
                schetZapCorrReturnColls = PathsCollection.Expand(BaseObject.GetObjectDescription("IES.SCHET_ZAP"), schetZapCorrReturnColls);

                schetZapCorrReturnColls.GetCollection(SCHET_ZAP.sipSchet).Add(schetCorrReturnColls);

                // Accomplished case fields: all its fields plus the concatenation link path.
                PathsCollection schetSluchAccomplCorrReturnColls = new PathsCollection(PathsCollection.Expand(BaseObject.GetObjectDescription("IES.SCHET_SLUCH_ACCOMPLISHED"), new PathsCollection(Step.All)));
                schetSluchAccomplCorrReturnColls.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipOuterActItemConcat, OUTER_ACT_ITEM_CONCAT.sipSchetSluchAccomplished));
                
                // The same collection that drives the query also drives CopyFields below. Only
                // child collections listed here (KSG, oncology, services, diagnoses, sanctions and
                // so on) are carried into the copy.
                PathsCollection schetSluchCorrReturnColls = new PathsCollection();
                schetSluchCorrReturnColls.Add(Step.All);
                schetSluchCorrReturnColls.Add(new Path(new StepAs("IES.MTR_SCHET_SLUCH"), Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.silKsgKpg, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.silKsgKpg, KSG.sicKslps, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.silKsgKpg, KSG.sicKsgCrits, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.silSchetSluchOnk, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkProts, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.sicSchetUsls, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.sicSchetUsls, new StepAs("IES.MTR_SCHET_USL"), Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.sicSchetSluchDss, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.sicSchetSluchConss, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.sicSchetUslNaprs, Step.All));
                schetSluchCorrReturnColls.Add(new Path(SCHET_SLUCH.sicSchetSluchSanks, Step.All));
                schetSluchCorrReturnColls = PathsCollection.Expand(BaseObject.GetObjectDescription("IES.SCHET_SLUCH"), schetSluchCorrReturnColls);
                schetSluchCorrReturnColls.GetCollection(SCHET_SLUCH.sipSchetZap).Add(schetZapCorrReturnColls);
                schetSluchCorrReturnColls.GetCollection(SCHET_SLUCH.sipSchetSluchAccomplished).Add(schetSluchAccomplCorrReturnColls);
                
                // Selects cases whose accomplished case has an OUTER_ACT_ITEM child belonging to
                // this act.
                Query mtrSchetSluchQuery = new Query("IES.SCHET_SLUCH", new CriterionChildExists("IES.OUTER_ACT_ITEM", new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicOuterActItems), outerActId));
                mtrSchetSluchQuery.TempTableMode = true;
                mtrSchetSluchQuery.IsolationLevel = System.Data.IsolationLevel.Snapshot;
                mtrSchetSluchQuery.ReturnAttributes = schetSluchCorrReturnColls;
                QueryResult mtrSchetSluchResult = mtrSchetSluchQuery.Run();

                // All saves are gathered into one process that needs a transaction, so they are
                // run together by a single Run call.
                Process saveProcess = new Process("BLANK_PROCESS");
                saveProcess.NeedTransaction = true;

                // Every new instance is created in this one apartment.
                var apartment = new Apartment();

                // These maps are keyed by source IDs, so each source account, record and
                // accomplished case is copied once, however many cases share it. For example,
                // three cases in two records of one account give one new account, two new records
                // and three new cases.
                Dictionary<Guid, MTR_SCHET_OUT> mtrSchetMap = new Dictionary<Guid, MTR_SCHET_OUT>();
                Dictionary<Guid, MTR_SCHET_OUT_ZAP> mtrSchetZapMap = new Dictionary<Guid, MTR_SCHET_OUT_ZAP>();
                Dictionary<Guid, SCHET_SLUCH_ACCOMPLISHED> schetSluchAccomplMap = new Dictionary<Guid, SCHET_SLUCH_ACCOMPLISHED>();
                
                // One timestamp is used for every new account's received date and time.
                var now = LocalConfiguration.GetDateTime();

                // The foreach casts each result to MTR_SCHET_SLUCH; a result of another type would
                // throw an InvalidCastException.
                foreach (MTR_SCHET_SLUCH mtrSchetSluch in mtrSchetSluchResult)
                {
                    var schetSluch = MTR_SCHET_SLUCH.GetInstance(true, apartment);
                    Utilities.CopyFields(mtrSchetSluch, schetSluch, schetSluchCorrReturnColls);
                    
                    // The first case seen from a source account creates that account's corrected
                    // copy.
                    if (!mtrSchetMap.TryGetValue(mtrSchetSluch.SchetZap.Schet.SchetID.Value, out var mtrSchetCorr))
                    {
                        mtrSchetCorr = MTR_SCHET_OUT.GetInstance(true, apartment);
                        Utilities.CopyFields(mtrSchetSluch.SchetZap.Schet, mtrSchetCorr, schetCorrReturnColls);
                        // The new account starts with status 0 and a sum of 0; SchetRecalcProcess
                        // is run for it after saving.
                        mtrSchetCorr.Status.Value = 0; // Сформирован 
                        mtrSchetCorr.SUMMAV.Value = 0;
                        mtrSchetCorr.ReceivedDate.Value = now.Date;
                        mtrSchetCorr.ReceivedTime.Value = now;
                        mtrSchetCorr.SchetKind.Value = 1; // Исправленные 
                        mtrSchetCorr.RealType.Value = 1;
                        // Points to the root account: the source's SchetMain when it has one,
                        // otherwise the source itself, so a correction of a correction still
                        // refers to the first account.
                        mtrSchetCorr.SchetMain = mtrSchetSluch.SchetZap.Schet.SchetMain?.GetTheSame() ?? mtrSchetSluch.SchetZap.Schet.GetTheSame();
                        
                        mtrSchetMap.Add(mtrSchetSluch.SchetZap.Schet.SchetID.Value, mtrSchetCorr);
                        
                        saveProcess.Add(SaveProcess.Create(mtrSchetCorr));
                    }

                    // The record copy is attached to mtrSchetCorr, which the step above has just
                    // set to the copy of this same record's account.
                    if (!mtrSchetZapMap.TryGetValue(mtrSchetSluch.SchetZap.SchetZapID.Value, out var mtrSchetZapCorr))
                    {
                        mtrSchetZapCorr = MTR_SCHET_OUT_ZAP.GetInstance(true, apartment);
                        Utilities.CopyFields(mtrSchetSluch.SchetZap, mtrSchetZapCorr, schetZapCorrReturnColls);
                        mtrSchetZapCorr.Schet = mtrSchetCorr;
                        mtrSchetZapMap.Add(mtrSchetSluch.SchetZap.SchetZapID.Value, mtrSchetZapCorr);
                    }
                    schetSluch.SchetZap = mtrSchetZapCorr;

                    // Raised before anything is saved, so a single case without an accomplished
                    // case aborts the whole run.
                    if (mtrSchetSluch.SchetSluchAccomplished == null)
                    {
                        throw new Exception($"У случая с идентификатором {mtrSchetSluch.SchetSluchID.Value} не заполнено поле \"Законченный случай\"");
                    }

                    // The accomplished copy always belongs to the new account, but it gets the
                    // record link only when the source had one.
                    if (!schetSluchAccomplMap.TryGetValue(mtrSchetSluch.SchetSluchAccomplished.SchetSluchAccomplishedID.Value, out var schetSluchAccomplCorr))
                    {
                        schetSluchAccomplCorr = SCHET_SLUCH_ACCOMPLISHED.GetInstance(true, apartment);
                        Utilities.CopyFields(mtrSchetSluch.SchetSluchAccomplished, schetSluchAccomplCorr, schetSluchAccomplCorrReturnColls);
                        if (mtrSchetSluch.SchetSluchAccomplished.SchetZap != null)
                        {
                            schetSluchAccomplCorr.SchetZap = mtrSchetZapCorr;
                        }
                        schetSluchAccomplCorr.Schet = mtrSchetCorr;
                        schetSluchAccomplMap.Add(mtrSchetSluch.SchetSluchAccomplished.SchetSluchAccomplishedID.Value, schetSluchAccomplCorr);
                    }
                    schetSluch.SchetSluchAccomplished = schetSluchAccomplCorr;

                    // Like SchetMain above, this points to the root case, or to the source case
                    // when it has none.
                    schetSluch.SchetSluchMain = mtrSchetSluch.SchetSluchMain?.GetTheSame() ?? mtrSchetSluch.GetTheSame();

                    schetSluch.Corrected.Value = 0;
                    schetSluch.CorrectedSchetSluchFromAct = (MTR_SCHET_SLUCH)schetSluch.SchetSluchMain;

                    // Sanctions copied with the case are moved onto the case's new accomplished
                    // case.
                    foreach (SCHET_SLUCH_SANK schetSluchSank in schetSluch.SchetSluchSanks)
                    {
                        schetSluchSank.SchetSluchAccomplished = schetSluch.SchetSluchAccomplished;
                    }
                    
                    saveProcess.Add(SaveProcess.Create(schetSluch));
                }
                
                // Collects accounts of previously assigned corrected accomplished cases; these are
                // candidates for deletion once their cases have moved.
                HashSet<Guid> oldSchetIds = new HashSet<Guid>();
                
                foreach (OUTER_ACT_ITEM oai in oaiResult)
                {
                    if (oai.SchetSluchAccomplishedCorrect != null)
                    {
                        oldSchetIds.Add(oai.SchetSluchAccomplishedCorrect.Schet.SchetID.Value);
                    }
                    
                    // An item is repointed only if its accomplished case was copied, that is, if
                    // it had at least one case in the query above.
                    if (schetSluchAccomplMap.TryGetValue(oai.SchetSluchAccomplished.SchetSluchAccomplishedID.Value, out var schetSluchAccomplCorr))
                    {
                        // Builds an instance of the existing item by its ID in the same apartment
                        // and sets only the corrected link before saving it.
                        var oaiUpd = OUTER_ACT_ITEM.GetInstance(oai.OuterActItemID.Value, apartment);
                        oaiUpd.SchetSluchAccomplishedCorrect = schetSluchAccomplCorr;
                        saveProcess.Add(SaveProcess.Create(oaiUpd));
                    }
                }

                try
                {
                    // Saving runs first, so the new accounts exist before they are recalculated,
                    // opened or counted.
                    saveProcess.Run();
                    
                    Process recalcProcess = new Process("BLANK_PROCESS");
                    foreach (MTR_SCHET_OUT mtrSchet in mtrSchetMap.Values)
                    {
                        recalcProcess.Add(SchetRecalcProcess.Create(mtrSchet.SchetID.Value, null, process.Name));
                        // Each new account gets a form process in the output, keyed by the account
                        // ID.
                        processOutput[mtrSchet.SchetID.Value] = OpenFormProcess.Create(MTR_SCHET_OUT.GetInstance(mtrSchet.PrimaryKey), false, "Work");
                    }

                    // An old account is deleted only when its SluchCount is 0; old accounts that
                    // still hold cases are kept.
                    Criteria schetDeleteCriteria = new Criteria();
                    schetDeleteCriteria.Add(new Criterion(SCHET.siaSchetID, new ConstOperand(oldSchetIds.ToArray()), CriterionOperator.Oneof));
                    schetDeleteCriteria.Add(new Criterion(SCHET.siaSluchCount, new ConstOperand(0)));
                    Query schetDeleteQuery = new Query("IES.SCHET", schetDeleteCriteria);
                    
                    foreach (SCHET schet in schetDeleteQuery.Run())
                    {
                        recalcProcess.Add(DeleteProcess.Create(schet));
                    }

                    // Recalculations and deletions run in a separate process that does not set
                    // NeedTransaction.
                    recalcProcess.Run();
                }
                catch (Exception ex)
                {
                    // Any failure during save, recalculation or deletion is rethrown with the
                    // original as its inner exception.
                    throw new Exception("Ошибка формирования исправленного счета!", ex);
                }
            }
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.PreTransaction:
                    // Only when the check setting is on, the object is an act item and its
                    // corrected accomplished case link was edited.
                    if (!CompanySettingsProcess.GetBoolParamValue("NoCheckOldCorrectSchet")
                        && process.Object is OUTER_ACT_ITEM oai
                        && oai.Fields[OUTER_ACT_ITEM.sipSchetSluchAccomplishedCorrect].WasEdited)
                    {
                        // Reads the stored item with the cases of its current corrected
                        // accomplished case before the new link is committed, and keeps that old
                        // accomplished case in the process data.
                        var oldRecord = oai.GetTheSame();
                        oldRecord.FetchAttributes = new PathsCollection(new Path(OUTER_ACT_ITEM.sipSchetSluchAccomplishedCorrect, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                        oldRecord.Fetch(true);
                        process.SetDataValue("DELETE_OLD_ACCOMPLISHED", oldRecord.SchetSluchAccomplishedCorrect);
                    }

                    break;
                
                case NotifyStage.PostTransaction:
                    // After the commit, the old accomplished case's cases are removed from its
                    // collection and the old accomplished case is deleted. If the stored value is
                    // null or was never set, nothing happens.
                    if (process.GetDataValue("DELETE_OLD_ACCOMPLISHED") is SCHET_SLUCH_ACCOMPLISHED schetSluchAccCorr)
                    {
                        schetSluchAccCorr.SchetSluchs.RemoveAll();
                        schetSluchAccCorr.Delete();
                    }

                    break;
            }

            // The base handler is notified at every stage, after this handler's own work.
            base.Notify(stage, process, processOutput);
        }

        #endregion
    }
}
