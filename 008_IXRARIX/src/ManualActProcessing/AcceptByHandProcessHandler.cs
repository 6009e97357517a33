/*
 * Carries out four manual actions on act items, sluchs and accomplished cases of a schet: accept,
 * unaccept, change reason and add reason. It also checks each request before it runs. Execute
 * turns the process target into an act item, a sluch, an accomplished case and a schet, and locks
 * the schet by its id. It then branches on the action name and gathers inserts, updates, deletes
 * and a stored procedure call into one separate changes process, which it runs once at the end.
 * Unaccept and accept move the case's paid sum between the SumP and SankMek fields of the case,
 * its sluchs, the schet and its act; for MTR schets they also touch results records and out
 * schets. ValidateAction refuses stale or forbidden requests on the Before event and then hands on
 * to the base validation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
namespace ManualActProcessing
{
    /// <summary>
    /// Handles the same four action names whichever of the three entity types is the target.
    /// Execute and ValidateAction branch on the runtime type of that target, using as-casts.
    /// </summary>
    internal class AcceptByHandProcessHandler : ProcessBase
    {
        /// <summary>
        /// Returns the four action names AcceptByHand, UnAcceptByHand, ChangeReasonByHand and
        /// AddReasonByHand, each paired with IES.SCHET_ACT_ITEM, IES.SCHET_SLUCH and
        /// IES.SCHET_SLUCH_ACCOMPLISHED, which makes twelve entries. A new list is built on every
        /// call, so a caller that changes the returned list does not affect later calls.
        /// </summary>
        public override System.Collections.Generic.List<ProcessAction> GetDefaultActions()
        {
            // The entries are grouped by entity type, four actions per type, in the same order
            // that GetExtendedActions appends them.
            return new System.Collections.Generic.List<ProcessAction>() {
            new ProcessAction("AcceptByHand","IES.SCHET_ACT_ITEM"),  new ProcessAction("UnAcceptByHand","IES.SCHET_ACT_ITEM"),  new ProcessAction("ChangeReasonByHand","IES.SCHET_ACT_ITEM"),  new ProcessAction("AddReasonByHand","IES.SCHET_ACT_ITEM"),  new ProcessAction("AcceptByHand","IES.SCHET_SLUCH"),  new ProcessAction("UnAcceptByHand","IES.SCHET_SLUCH"),  new ProcessAction("ChangeReasonByHand","IES.SCHET_SLUCH"),  new ProcessAction("AddReasonByHand","IES.SCHET_SLUCH"),  new ProcessAction("AcceptByHand","IES.SCHET_SLUCH_ACCOMPLISHED"),  new ProcessAction("UnAcceptByHand","IES.SCHET_SLUCH_ACCOMPLISHED"),  new ProcessAction("ChangeReasonByHand","IES.SCHET_SLUCH_ACCOMPLISHED"),  new ProcessAction("AddReasonByHand","IES.SCHET_SLUCH_ACCOMPLISHED")            };
        }
        /// <summary>
        /// Builds the extended action set from the list HandlerRegistry gives for this handler,
        /// with the same twelve pairs as GetDefaultActions appended to it.
        /// </summary>
        public override System.Collections.Generic.List<ProcessAction> GetExtendedActions()
        {
            // The twelve pairs are added after whatever the base list already holds; nothing in
            // the base list is inspected or removed.
            System.Collections.Generic.List<ProcessAction> actions = MedicalServices.HandlerRegistry.GetBaseExtendedActions(this);
            actions.Add(new ProcessAction("AcceptByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ProcessAction("UnAcceptByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ProcessAction("ChangeReasonByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ProcessAction("AddReasonByHand", "IES.SCHET_ACT_ITEM"));
            actions.Add(new ProcessAction("AcceptByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ProcessAction("UnAcceptByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ProcessAction("ChangeReasonByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ProcessAction("AddReasonByHand", "IES.SCHET_SLUCH"));
            actions.Add(new ProcessAction("AcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ProcessAction("UnAcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ProcessAction("ChangeReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            actions.Add(new ProcessAction("AddReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            return actions;
        }
        /// <summary>
        /// Runs the action named by the process against its target, in a fixed order. First it
        /// resolves and loads the target graph. Then it locks the schet, loads what the chosen
        /// branch reads, queues every write into changes, runs changes and completes the output. An
        /// exception thrown before ProcessRunner.Run, such as the ClientInformationException checks
        /// in the accept branch, leaves the queued entries unrun, and the finally block still
        /// releases the lock.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            IXRARIX.Entities.SCHET schet;
            IXRARIX.Entities.SCHET_ACT_ITEM actItem;
            // Stays null unless the target is an act item or a sluch. In the unaccept branch, a
            // null sluch lets the expertise error be attached to every processed sluch rather than
            // only to the target one.
            IXRARIX.Entities.SCHET_SLUCH sluch = null;
            // Set only when the target is an accomplished case, from the IES.SCHET_SLUCH process
            // parameter. Null makes the unaccept loop take every sluch of the case; otherwise only
            // sluchs contained in this session are processed.
            Session selectedSluchs = null;
            IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED accomplished;

            // Every write below is gathered into this separate process, not applied on the spot.
            // It is run once near the end of Execute. The three flags are set on it before any
            // item is added.
            RaldaVia.Common.Process changes = new RaldaVia.Common.Process("BLANK_PROCESS");
            MedicalServices.ProcessFlags.SetSuppressRules(changes, true);
            MedicalServices.ProcessFlags.SetSuppressTriggers(changes, true);
            MedicalServices.ProcessFlags.SetSuppressHistory(changes, true);

            new DiagramContext();

            // Resolution tries act item, then sluch, then accomplished case, each through an
            // as-cast that gives null on a mismatch. Each branch binds a fresh DiagramContext and
            // includes the navigation paths before calling EntityLoader.Load, and only after the
            // load does it read the related entities those paths name.
            IXRARIX.Entities.SCHET_ACT_ITEM targetItem = MedicalServices.ProcessTarget.Get(process) as IXRARIX.Entities.SCHET_ACT_ITEM;
            if (targetItem != null)
            {
                MedicalServices.ContextBinder.Bind(targetItem, new DiagramContext());
                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetItem), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetSluchAccomplished));
                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetItem), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetSluch, IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet));
                MedicalServices.EntityLoader.Load(targetItem, false);

                // For an act item target, the sluch and the accomplished case come from the item's
                // own links. The schet is reached through the sluch's zap, following the
                // sipSchetSluch, sipSchetZap, sipSchet path included above.
                actItem = targetItem;
                // ActItemSluch.Get is called again in the schet chain below; both calls read the
                // same loaded link.
                sluch = MedicalServices.ActItemSluch.Get(targetItem);
                accomplished = MedicalServices.ActItemAccomplished.Get(targetItem);
                schet = MedicalServices.ZapSchet.Get(MedicalServices.SluchZap.Get(MedicalServices.ActItemSluch.Get(targetItem)));
            }
            else
            {
                // Reached only when the target is not an act item; the same target is cast again,
                // this time to a sluch.
                IXRARIX.Entities.SCHET_SLUCH targetSluch = MedicalServices.ProcessTarget.Get(process) as IXRARIX.Entities.SCHET_SLUCH;
                if (targetSluch != null)
                {
                    MedicalServices.ContextBinder.Bind(targetSluch, new DiagramContext());
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.silSchetActItem));
                    MedicalServices.EntityLoader.Load(targetSluch, false);

                    // For a sluch target, actItem is null when the sluch has no act item yet. In
                    // unaccept that sends the flow into the branch that creates act items, and an
                    // act if the schet has none.
                    actItem = MedicalServices.SluchActItem.Get(targetSluch);
                    sluch = targetSluch;
                    accomplished = MedicalServices.SluchAccomplished.Get(targetSluch);
                    schet = MedicalServices.ZapSchet.Get(MedicalServices.SluchZap.Get(targetSluch));
                }
                else
                {
                    // Last resolution attempt; a target that is none of the three types ends at
                    // the NotSupportedException below.
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED targetAccomplished = MedicalServices.ProcessTarget.Get(process) as IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED;
                    if (targetAccomplished != null)
                    {
                        // For an accomplished target, the sluch selection and the act item come
                        // from process parameters, not from the loaded graph. Both are cast
                        // directly: a null parameter stays null, and a value of another type
                        // throws InvalidCastException before the lock is taken.
                        Session parameterSluchs = (Session)MedicalServices.ProcessParameters.Get(process, "IES.SCHET_SLUCH");
                        IXRARIX.Entities.SCHET_ACT_ITEM parameterItem = (IXRARIX.Entities.SCHET_ACT_ITEM)MedicalServices.ProcessParameters.Get(process, "IES.SCHET_ACT_ITEM");
                        MedicalServices.ContextBinder.Bind(targetAccomplished, new DiagramContext());
                        MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetAccomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet));
                        MedicalServices.EntityLoader.Load(targetAccomplished, false);

                        selectedSluchs = parameterSluchs;
                        actItem = parameterItem;
                        accomplished = targetAccomplished;
                        // The schet is reached through the case's zap, which is the path included
                        // just above for this target.
                        schet = MedicalServices.ZapSchet.Get(MedicalServices.AccomplishedZap.Get(targetAccomplished));
                    }
                    else
                    {
                        // Thrown before the try block, so no lock is taken and no change is queued
                        // for an unsupported target.
                        throw new System.NotSupportedException();
                    }
                }
            }

            try
            {
                // Locks on the schet's Guid id for the rest of the action. The matching release
                // sits in the finally block, so it also runs when a client exception is thrown
                // from the accept branch.
                EntityLocks.Current.Acquire((System.Guid)MedicalServices.EntityIds.Get(schet));
                // Assigned only in the unaccept branch. The accept branch reads the act again
                // through SchetActOf where it needs it.
                IXRARIX.Entities.SCHET_ACT act;

                // Dispatches on the action name. A name that matches none of the four branches
                // queues nothing, but changes is still run and the output still completed.
                if (MedicalServices.TextCompare.Equal(MedicalServices.ProcessActions.GetName(process), "UnAcceptByHand"))
                {
                    // Loads the schet's SUMMAP and SANK_MEK and its act's TotalCost and PayOut,
                    // which the arithmetic at the end of this branch reads and overwrites.
                    MedicalServices.ContextBinder.Bind(schet, new DiagramContext());
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.siaSUMMAP));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.siaSANK_MEK));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaTotalCost));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaPayOut));
                    MedicalServices.EntityStore.Fetch(schet);

                    // When an act item is known, its accepted and unaccepted records are loaded,
                    // so the code below can delete the first and reuse or create the second.
                    if (actItem != null)
                    {
                        MedicalServices.ContextBinder.Bind(actItem, new DiagramContext());
                        MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(actItem), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand));
                        MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(actItem), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ACT_ITEM.silItemUnacceptedByHand));
                        MedicalServices.EntityStore.Fetch(actItem);
                    }

                    // Loads the case's sums, its act items with AddToAct and their manual records,
                    // and its sluchs with SL_ID, sums and, through the MTR_SCHET_SLUCH cast, their
                    // results links.
                    MedicalServices.ContextBinder.Bind(accomplished, new DiagramContext());
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemUnacceptedByHand));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMV));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMP));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSANK_MEK));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new TypeCast("IES.MTR_SCHET_SLUCH"), IXRARIX.Entities.MTR_SCHET_SLUCH.silSchetResultsSluchMain));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new TypeCast("IES.MTR_SCHET_SLUCH"), IXRARIX.Entities.MTR_SCHET_SLUCH.silSchetResults));
                    // The path from an OMS sluch to its MTR sluch is included only for
                    // MTR_SCHET_LPU schets, matching the only block below that reads OmsSluchMtr.
                    if (schet is IXRARIX.Entities.MTR_SCHET_LPU)
                    {
                        MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new TypeCast("IES.OMS_SCHET_SLUCH"), IXRARIX.Entities.OMS_SCHET_SLUCH.sipMtrSchetSluch));
                    }
                    MedicalServices.EntityStore.Fetch(accomplished);
                    // Null when the schet has no act yet. Only the branch without an act item
                    // creates one.
                    act = MedicalServices.SchetActOf.Get(schet);

                    // With a known act item, only that item changes. AddToAct is set true and any
                    // accepted record is deleted. The unaccepted record is updated if present or
                    // created and inserted, then stamped with the current time, user and user
                    // name.
                    if (actItem != null)
                    {
                        MedicalServices.FlagValues.Set(MedicalServices.ActItemAddToAct.Get(actItem), true);
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(actItem));
                        if (MedicalServices.ActItemAccepted.Get(actItem) != null)
                        {
                            MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(MedicalServices.ActItemAccepted.Get(actItem)));
                        }
                        if (MedicalServices.ActItemUnaccepted.Get(actItem) == null)
                        {
                            // The new record is created in the act item's scope and linked to it
                            // before its insert is queued. The stamping below can therefore reach
                            // it through ActItemUnaccepted in both the new and the existing case.
                            MedicalServices.ActItemUnacceptedLink.Set(actItem, (IXRARIX.Entities.ITEM_UNACCEPTED_BY_HAND)MedicalServices.ScopedEntities.Create(MedicalServices.EntityScopes.Of(actItem), "IES.ITEM_UNACCEPTED_BY_HAND", true));
                            MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(MedicalServices.ActItemUnaccepted.Get(actItem)));
                        }
                        else
                        {
                            MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(MedicalServices.ActItemUnaccepted.Get(actItem)));
                        }
                        MedicalServices.DateValues.Set(MedicalServices.UnacceptedDate.Get(MedicalServices.ActItemUnaccepted.Get(actItem)), MedicalServices.Clock.Now());
                        MedicalServices.UnacceptedUser.Set(MedicalServices.ActItemUnaccepted.Get(actItem), MedicalServices.CurrentUser.Get());
                        MedicalServices.UnacceptedUserName.Set(MedicalServices.ActItemUnaccepted.Get(actItem), MedicalServices.CurrentUserName.Get());
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(actItem));
                    }
                    else
                    {
                        // Without an act item, the expertise error is read from the source process
                        // of this process, whereas the two reason branches read it from the
                        // process itself. It may be null, and then no ACT_ITEM_ERROR is added in
                        // the loop.
                        IXRARIX.Entities.EXPERTISE_ERROR expertiseError = (IXRARIX.Entities.EXPERTISE_ERROR)MedicalServices.ProcessParameters.Get(MedicalServices.ProcessSource.Get(process), "IES.EXPERTISE_ERROR");
                        if (act == null)
                        {
                            // Creates an act in the case's scope with zero TotalCost and PayOut,
                            // the current date and a link to the schet, and queues its insert.
                            act = (IXRARIX.Entities.SCHET_ACT)MedicalServices.ScopedEntities.Create(MedicalServices.EntityScopes.Of(accomplished), "IES.SCHET_ACT", true);
                            MedicalServices.DecimalValues.Set(MedicalServices.ActSums.GetTotalCost(act), decimal.Zero);
                            // The numerator key is the schet number joined by a hyphen to the
                            // entity name; for example, schet number 17 gives the key
                            // 17-IES.SCHET_ACT.
                            MedicalServices.TextValues.Set(MedicalServices.ActNumber.Get(act), MedicalServices.Numerators.Next("IES.SCHET_ACT", MedicalServices.TextFormat.Format("{0}-{1}", MedicalServices.SchetNumber.Get(schet), "IES.SCHET_ACT")));
                            MedicalServices.DecimalValues.Set(MedicalServices.ActSums.GetPayOut(act), decimal.Zero);
                            MedicalServices.ActSchetLink.Set(act, schet);
                            MedicalServices.DateValues.Set(MedicalServices.ActDate.Get(act), MedicalServices.Clock.Now());
                            MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(act));
                        }
                        // Walks every sluch of the accomplished case. The session check below
                        // limits this only for an accomplished target whose IES.SCHET_SLUCH
                        // parameter was given.
                        foreach (IXRARIX.Entities.SCHET_SLUCH caseSluch in MedicalServices.AccomplishedChildren.GetSluchs(accomplished))
                        {
                            // With selectedSluchs null, the first test is true and every sluch is
                            // processed; otherwise a sluch outside the session is skipped entirely
                            // and gets no act item or record.
                            if (selectedSluchs == null || MedicalServices.SessionContents.Contains(selectedSluchs, caseSluch))
                            {
                                IXRARIX.Entities.SCHET_ACT_ITEM caseItem;
                                // A sluch without an act item gets a new one in its own scope,
                                // with AddToAct true and links to the act, the accomplished case
                                // and the sluch, queued as an insert.
                                if (MedicalServices.SluchActItem.Get(caseSluch) == null)
                                {
                                    caseItem = (IXRARIX.Entities.SCHET_ACT_ITEM)MedicalServices.ScopedEntities.Create(MedicalServices.EntityScopes.Of(caseSluch), "IES.SCHET_ACT_ITEM", true);
                                    MedicalServices.FlagValues.Set(MedicalServices.ActItemAddToAct.Get(caseItem), true);
                                    MedicalServices.ActItemActLink.Set(caseItem, act);
                                    MedicalServices.ActItemAccomplishedLink.Set(caseItem, EntityQueries.Reference<IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED>(accomplished, null));
                                    MedicalServices.ActItemSluchLink.Set(caseItem, EntityQueries.Reference<IXRARIX.Entities.SCHET_SLUCH>(caseSluch, null));
                                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(caseItem));
                                }
                                else
                                {
                                    // A sluch that already has an act item gets AddToAct true, its
                                    // accepted record deleted if it has one, and an update queued.
                                    caseItem = MedicalServices.SluchActItem.Get(caseSluch);
                                    MedicalServices.FlagValues.Set(MedicalServices.ActItemAddToAct.Get(caseItem), true);
                                    if (MedicalServices.ActItemAccepted.Get(caseItem) != null)
                                    {
                                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(MedicalServices.ActItemAccepted.Get(caseItem)));
                                    }
                                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(caseItem));
                                }
                                // A new unaccepted record is created for each processed sluch and
                                // tied to its act item through UnacceptedActItem. Unlike the
                                // single act item path above, no existing record is looked up.
                                IXRARIX.Entities.ITEM_UNACCEPTED_BY_HAND unaccepted = (IXRARIX.Entities.ITEM_UNACCEPTED_BY_HAND)MedicalServices.ScopedEntities.Create(MedicalServices.EntityScopes.Of(caseItem), "IES.ITEM_UNACCEPTED_BY_HAND", true);
                                MedicalServices.DateValues.Set(MedicalServices.UnacceptedDate.Get(unaccepted), MedicalServices.Clock.Now());
                                MedicalServices.UnacceptedUser.Set(unaccepted, MedicalServices.CurrentUser.Get());
                                MedicalServices.UnacceptedUserName.Set(unaccepted, MedicalServices.CurrentUserName.Get());
                                MedicalServices.UnacceptedActItem.Set(unaccepted, EntityQueries.Reference<IXRARIX.Entities.SCHET_ACT_ITEM>(caseItem, null));
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(unaccepted));
                                // The expertise error goes to every processed sluch when there is
                                // no target sluch (accomplished target), and only to the target
                                // sluch otherwise. It is added to the act item's error collection
                                // and also queued as an insert.
                                if (expertiseError != null)
                                {
                                    if (sluch == null || MedicalServices.SluchIdentity.Same(sluch, caseSluch))
                                    {
                                        IXRARIX.Entities.ACT_ITEM_ERROR itemError = (IXRARIX.Entities.ACT_ITEM_ERROR)MedicalServices.ChildCollections.AddNew(MedicalServices.ActItemErrors.Get(caseItem));
                                        MedicalServices.ErrorExpertise.Set(itemError, EntityQueries.Reference<IXRARIX.Entities.EXPERTISE_ERROR>(expertiseError, null));
                                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(itemError));
                                    }
                                }
                            }
                        }
                    }

                    // For IES.MTR_SCHET_IN schets, the current sluch of each linked results record
                    // is cleared. The foreach casts every sluch of the case to MTR_SCHET_SLUCH.
                    if (MedicalServices.TextCompare.Equal(MedicalServices.SchetType.GetName(schet), "IES.MTR_SCHET_IN"))
                    {
                        foreach (IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch in MedicalServices.AccomplishedChildren.GetSluchs(accomplished))
                        {
                            if (MedicalServices.SluchResults.Get(mtrSluch) != null)
                            {
                                IXRARIX.Entities.SCHET_RESULTS results = EntityQueries.Reference<IXRARIX.Entities.SCHET_RESULTS>(MedicalServices.SluchResults.Get(mtrSluch), null);
                                MedicalServices.ResultsSluch.SetCurrent(results, null);
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(results));
                            }
                        }
                    }
                    else if (MedicalServices.TextCompare.Equal(MedicalServices.SchetType.GetName(schet), "IES.MTR_SCHET_CORRECT"))
                    {
                        // For IES.MTR_SCHET_CORRECT schets, the same clearing is applied to the
                        // main results record of each sluch instead.
                        foreach (IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch in MedicalServices.AccomplishedChildren.GetSluchs(accomplished))
                        {
                            if (MedicalServices.SluchResults.GetMain(mtrSluch) != null)
                            {
                                IXRARIX.Entities.SCHET_RESULTS results = EntityQueries.Reference<IXRARIX.Entities.SCHET_RESULTS>(MedicalServices.SluchResults.GetMain(mtrSluch), null);
                                MedicalServices.ResultsSluch.SetCurrent(results, null);
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(results));
                            }
                        }
                    }

                    // For an MTR_SCHET_LPU schet, each OMS sluch linked to an MTR sluch has that
                    // MTR sluch's whole accomplished case removed from the out schet that holds
                    // it. The out schet's sums are then lowered, or the out schet is deleted
                    // outright.
                    if (schet is IXRARIX.Entities.MTR_SCHET_LPU)
                    {
                        foreach (IXRARIX.Entities.OMS_SCHET_SLUCH omsSluch in MedicalServices.AccomplishedChildren.GetSluchs(accomplished))
                        {
                            if (MedicalServices.OmsSluchMtr.Get(omsSluch) != null)
                            {
                                IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch = EntityQueries.Reference<IXRARIX.Entities.MTR_SCHET_SLUCH>(MedicalServices.OmsSluchMtr.Get(omsSluch), null);
                                MedicalServices.ContextBinder.Bind(mtrSluch, new DiagramContext());
                                // Loads, through the MTR sluch, the out schet's sums and zap list
                                // and the Usls, Dss, Sanks and KsgKpg of every sluch in its
                                // accomplished case, which the delete loop below walks.
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(mtrSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSUMMAV));
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(mtrSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSUMMAP));
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(mtrSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSANK_MEK));
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(mtrSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSANK_MEE));
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(mtrSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSANK_EKMP));
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(mtrSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.sicSchetZaps));
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(mtrSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls));
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(mtrSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchDss));
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(mtrSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchSanks));
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(mtrSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg));
                                MedicalServices.EntityStore.Fetch(mtrSluch);
                                // The MTR sluch's own accomplished case; it is deleted here, not
                                // the LPU case held in accomplished.
                                IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED mtrAccomplished = MedicalServices.SluchAccomplished.Get(mtrSluch);

                                // For each sluch of that case, its Usls, Dss and Sanks are queued
                                // for deletion, then the KsgKpg record if present, then the sluch
                                // itself, so children are queued before their parent.
                                foreach (IXRARIX.Entities.SCHET_SLUCH mtrCaseSluch in MedicalServices.AccomplishedChildren.GetSluchs(mtrAccomplished))
                                {
                                    foreach (IXRARIX.Entities.SCHET_USL usl in MedicalServices.SluchChildren.GetUsls(mtrCaseSluch))
                                    {
                                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(usl));
                                    }
                                    foreach (IXRARIX.Entities.SCHET_SLUCH_DS ds in MedicalServices.SluchChildren.GetDss(mtrCaseSluch))
                                    {
                                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(ds));
                                    }
                                    foreach (IXRARIX.Entities.SCHET_SLUCH_SANK sank in MedicalServices.SluchChildren.GetSanks(mtrCaseSluch))
                                    {
                                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(sank));
                                    }
                                    if (MedicalServices.SluchKsg.Get(mtrCaseSluch) != null)
                                    {
                                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(MedicalServices.SluchKsg.Get(mtrCaseSluch)));
                                    }
                                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(mtrCaseSluch));
                                }

                                // The MTR accomplished case and its zap are queued after their
                                // sluchs, keeping the children-first order of the delete entries.
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(mtrAccomplished));
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(MedicalServices.SluchZap.Get(mtrSluch)));

                                // The out schet is cast to MTR_SCHET_OUT and its zap list is
                                // loaded for the count below. That count still includes the zap
                                // just queued for deletion, because nothing queued has run yet.
                                IXRARIX.Entities.MTR_SCHET_OUT outSchet = (IXRARIX.Entities.MTR_SCHET_OUT)MedicalServices.ZapSchet.Get(MedicalServices.SluchZap.Get(mtrSluch));
                                MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(outSchet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.sicSchetZaps));
                                MedicalServices.EntityLoader.Load(outSchet, false);
                                // More than one zap means the out schet keeps other content, so it
                                // stays and loses this case's SumV, SumP, SankMek, SankMee and
                                // SankEkmp, with an empty value on either side counted as zero.
                                // The amounts come from the LPU accomplished case and are read
                                // before this branch zeroes its SumP. For example, out schet SumP
                                // 9000 minus case SumP 1000 gives 8000.
                                if (MedicalServices.ItemCounts.Of(MedicalServices.SchetCollections.GetZaps(outSchet)) > 1)
                                {
                                    MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSumV(outSchet), MedicalServices.DecimalMath.Subtract(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSumV(outSchet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSumV(outSchet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSumV(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumV(accomplished))));
                                    MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSumP(outSchet), MedicalServices.DecimalMath.Subtract(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSumP(outSchet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSumP(outSchet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSumP(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumP(accomplished))));
                                    MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSankMek(outSchet), MedicalServices.DecimalMath.Subtract(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSankMek(outSchet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSankMek(outSchet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSankMek(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSankMek(accomplished))));
                                    MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSankMee(outSchet), MedicalServices.DecimalMath.Subtract(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSankMee(outSchet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSankMee(outSchet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSankMee(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSankMee(accomplished))));
                                    MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSankEkmp(outSchet), MedicalServices.DecimalMath.Subtract(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSankEkmp(outSchet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSankEkmp(outSchet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSankEkmp(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSankEkmp(accomplished))));
                                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(outSchet));

                                    // Both schet keys are formatted as Guid text under
                                    // MtrSchetLpuId and MtrSchetOutId for the stored procedure.
                                    var parameters = new System.Collections.Hashtable();
                                    MedicalServices.ParameterTable.Add(parameters, "MtrSchetLpuId", MedicalServices.GuidText.Format(MedicalServices.EntityKeys.Get(schet)));
                                    MedicalServices.ParameterTable.Add(parameters, "MtrSchetOutId", MedicalServices.GuidText.Format(MedicalServices.EntityKeys.Get(outSchet)));

                                    // The stored procedure call is queued in changes like the
                                    // other entries, so it runs in the same ProcessRunner.Run
                                    // call.
                                    MedicalServices.ProcessItems.Add(changes, MedicalServices.StoredProcedures.Call("sp_DeleteFreeMTRIds", parameters));
                                }
                                else
                                {
                                    // One zap or fewer means this case was the only content, so
                                    // the whole out schet is queued for deletion instead.
                                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(outSchet));
                                }
                            }
                        }
                    }

                    // Moves the case's paid sum on the schet from SumP to SankMek: SumP falls by
                    // the case's SumP, and SankMek rises by the same amount. For example, schet
                    // SumP 5000 and SankMek 200 with case SumP 1000 become 4000 and 1200. These
                    // reads must come before the case's SumP is zeroed below.
                    MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSumP(schet), MedicalServices.DecimalMath.Subtract(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSumP(schet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSumP(schet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSumP(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumP(accomplished))));
                    MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSankMek(schet), MedicalServices.DecimalMath.Add(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSankMek(schet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSankMek(schet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSumP(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumP(accomplished))));
                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(schet));
                    // Every sluch of the case, selected or not, has its SumP moved into SankMek,
                    // its SumP set to zero and its payment set to 2.
                    foreach (IXRARIX.Entities.SCHET_SLUCH caseSluch in MedicalServices.AccomplishedChildren.GetSluchs(accomplished))
                    {
                        MedicalServices.DecimalValues.Set(MedicalServices.SluchSums.GetSankMek(caseSluch), MedicalServices.ValueState.IsEmpty(MedicalServices.SluchSums.GetSumP(caseSluch)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SluchSums.GetSumP(caseSluch)));
                        MedicalServices.DecimalValues.Set(MedicalServices.SluchSums.GetSumP(caseSluch), decimal.Zero);
                        MedicalServices.NumberValues.Set(MedicalServices.SluchPayment.Get(caseSluch), 2);
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(caseSluch));
                    }
                    // The same move is made on the case itself. Afterwards SankMek holds the old
                    // SumP, which the act adjustment reads next. For example, with case SumP 1000,
                    // act PayOut 3000 becomes 2000 and TotalCost 500 becomes 1500.
                    MedicalServices.DecimalValues.Set(MedicalServices.AccomplishedSums.GetSankMek(accomplished), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSumP(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumP(accomplished)));
                    MedicalServices.DecimalValues.Set(MedicalServices.AccomplishedSums.GetSumP(accomplished), decimal.Zero);
                    MedicalServices.NumberValues.Set(MedicalServices.AccomplishedPayment.Get(accomplished), 2);
                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(accomplished));
                    MedicalServices.DecimalValues.Set(MedicalServices.ActSums.GetPayOut(act), MedicalServices.DecimalMath.Subtract(MedicalServices.ValueState.IsEmpty(MedicalServices.ActSums.GetPayOut(act)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.ActSums.GetPayOut(act)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSankMek(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSankMek(accomplished))));
                    MedicalServices.DecimalValues.Set(MedicalServices.ActSums.GetTotalCost(act), MedicalServices.DecimalMath.Add(MedicalServices.ValueState.IsEmpty(MedicalServices.ActSums.GetTotalCost(act)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.ActSums.GetTotalCost(act)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSankMek(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSankMek(accomplished))));
                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(MedicalServices.SchetActOf.Get(schet)));
                }
                else if (MedicalServices.TextCompare.Equal(MedicalServices.ProcessActions.GetName(process), "AcceptByHand"))
                {
                    // Loads the schet header fields and sums, its main schet and type, its act's
                    // sums, the CODE_MO fields through the OMS_SCHET cast, and ALRITOCheckStatus
                    // through the MTR_SCHET_LPU cast, which picks the follow-up below.
                    MedicalServices.ContextBinder.Bind(schet, new DiagramContext());
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.siaVERSION));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.sichMONTH));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.siaYEAR));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.siaSUMMAV));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.siaSUMMAP));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.siaSANK_MEK));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.sipSchetMain));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.sichSchetType));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaPayOut));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(IXRARIX.Entities.SCHET.silSchetAct, IXRARIX.Entities.SCHET_ACT.siaTotalCost));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(new TypeCast("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipCODE_MO, IXRARIX.Entities.F003_MO.siaIsSelfMtr));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(new TypeCast("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipCODE_MO, IXRARIX.Entities.F003_MO.sipV006MedicalTerms, IXRARIX.Entities.V006_MEDICAL_TERMS.siaIDUMP));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(schet), new GEst.Expression.Path(new TypeCast("IES.MTR_SCHET_LPU"), IXRARIX.Entities.MTR_SCHET_LPU.sichALRITOCheckStatus));
                    MedicalServices.EntityStore.Fetch(schet);

                    // Loads the case's sums and IDCASE, its act items with AddToAct and manual
                    // records, and its sluchs with SL_ID, sums and the main results link.
                    MedicalServices.ContextBinder.Bind(accomplished, new DiagramContext());
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemUnacceptedByHand));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemAcceptedByHand));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMV));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSUMP));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.siaSANK_MEK));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(accomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new TypeCast("IES.MTR_SCHET_SLUCH"), IXRARIX.Entities.MTR_SCHET_SLUCH.silSchetResultsSluchMain));
                    MedicalServices.EntityStore.Fetch(accomplished);

                    // Decides whether sums are moved back. It stays true when no act item is
                    // given. When one is given, it turns false as soon as any other act item of
                    // the case still has AddToAct true. For example, if two items are both
                    // flagged, accepting one leaves the other flagged, so only records and flags
                    // change and no sums move.
                    bool noOtherRejected = true;
                    if (actItem != null)
                    {
                        foreach (IXRARIX.Entities.SCHET_ACT_ITEM otherItem in MedicalServices.AccomplishedChildren.GetActItems(accomplished))
                        {
                            if (!MedicalServices.ActItemIdentity.Same(otherItem, actItem) && MedicalServices.FlagReader.Read(MedicalServices.ActItemAddToAct.Get(otherItem)))
                            {
                                noOtherRejected = false; break;
                            }
                        }
                    }

                    // Accepts the given act item, or every act item of the case when none is
                    // given, through the identity check below.
                    foreach (IXRARIX.Entities.SCHET_ACT_ITEM caseItem in MedicalServices.AccomplishedChildren.GetActItems(accomplished))
                    {
                        if (actItem == null || MedicalServices.ActItemIdentity.Same(actItem, caseItem))
                        {
                            if (MedicalServices.ActItemUnaccepted.Get(caseItem) != null)
                            {
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(MedicalServices.ActItemUnaccepted.Get(caseItem)));
                            }
                            // The accepted record is reused with an update or created in the
                            // item's scope and inserted, mirroring how unaccept handles its own
                            // record.
                            if (MedicalServices.ActItemAccepted.Get(caseItem) == null)
                            {
                                MedicalServices.ActItemAcceptedLink.Set(caseItem, (IXRARIX.Entities.ITEM_ACCEPTED_BY_HAND)MedicalServices.ScopedEntities.Create(MedicalServices.EntityScopes.Of(caseItem), "IES.ITEM_ACCEPTED_BY_HAND", true));
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(MedicalServices.ActItemAccepted.Get(caseItem)));
                            }
                            else
                            {
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(MedicalServices.ActItemAccepted.Get(caseItem)));
                            }

                            // Stamps the accepted record with the current time, user and user
                            // name, and clears AddToAct, which the unaccept validation reads to
                            // refuse a second unaccept.
                            MedicalServices.DateValues.Set(MedicalServices.AcceptedDate.Get(MedicalServices.ActItemAccepted.Get(caseItem)), MedicalServices.Clock.Now());
                            MedicalServices.AcceptedUser.Set(MedicalServices.ActItemAccepted.Get(caseItem), MedicalServices.CurrentUser.Get());
                            MedicalServices.AcceptedUserName.Set(MedicalServices.ActItemAccepted.Get(caseItem), MedicalServices.CurrentUserName.Get());
                            MedicalServices.FlagValues.Set(MedicalServices.ActItemAddToAct.Get(caseItem), false);
                            MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(caseItem));
                        }
                    }

                    // Reverses the unaccept move on the schet. The case's SankMek goes back into
                    // the schet's SumP and out of its SankMek. For example, schet SumP 4000 and
                    // SankMek 1200 with case SankMek 1000 become 5000 and 200.
                    if (noOtherRejected)
                    {
                        MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSumP(schet), MedicalServices.DecimalMath.Add(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSumP(schet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSumP(schet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSankMek(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSankMek(accomplished))));
                        MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSankMek(schet), MedicalServices.DecimalMath.Subtract(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSankMek(schet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSankMek(schet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSankMek(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSankMek(accomplished))));
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(schet));
                        MedicalServices.DecimalValues.Set(MedicalServices.AccomplishedSums.GetSumP(accomplished), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSankMek(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSankMek(accomplished)));
                        MedicalServices.DecimalValues.Set(MedicalServices.AccomplishedSums.GetSankMek(accomplished), decimal.Zero);
                        // Payment becomes 1 when the restored SumP equals SumV, otherwise 2 when
                        // SumP is zero, otherwise 3. The SumV test comes first, so a case with
                        // both sums at zero gets 1. For example, SumP 1000 with SumV 1500 gives 3.
                        if (MedicalServices.DecimalCompare.Equal(MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumP(accomplished)), MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumV(accomplished))))
                        {
                            MedicalServices.NumberValues.Set(MedicalServices.AccomplishedPayment.Get(accomplished), 1);
                        }
                        else if (MedicalServices.DecimalCompare.Equal(MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumP(accomplished)), decimal.Zero))
                        {
                            MedicalServices.NumberValues.Set(MedicalServices.AccomplishedPayment.Get(accomplished), 2);
                        }
                        else
                        {
                            MedicalServices.NumberValues.Set(MedicalServices.AccomplishedPayment.Get(accomplished), 3);
                        }
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(accomplished));

                        // Each sluch gets the same restore from its own SankMek, followed by the
                        // same three-way payment choice from its own SumP and SumV.
                        foreach (IXRARIX.Entities.SCHET_SLUCH caseSluch in MedicalServices.AccomplishedChildren.GetSluchs(accomplished))
                        {
                            MedicalServices.DecimalValues.Set(MedicalServices.SluchSums.GetSumP(caseSluch), MedicalServices.ValueState.IsEmpty(MedicalServices.SluchSums.GetSankMek(caseSluch)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SluchSums.GetSankMek(caseSluch)));
                            MedicalServices.DecimalValues.Set(MedicalServices.SluchSums.GetSankMek(caseSluch), decimal.Zero);
                            if (MedicalServices.DecimalCompare.Equal(MedicalServices.DecimalReader.Read(MedicalServices.SluchSums.GetSumP(caseSluch)), MedicalServices.DecimalReader.Read(MedicalServices.SluchSums.GetSumV(caseSluch))))
                            {
                                MedicalServices.NumberValues.Set(MedicalServices.SluchPayment.Get(caseSluch), 1);
                            }
                            else if (MedicalServices.DecimalCompare.Equal(MedicalServices.DecimalReader.Read(MedicalServices.SluchSums.GetSumP(caseSluch)), decimal.Zero))
                            {
                                MedicalServices.NumberValues.Set(MedicalServices.SluchPayment.Get(caseSluch), 2);
                            }
                            else
                            {
                                MedicalServices.NumberValues.Set(MedicalServices.SluchPayment.Get(caseSluch), 3);
                            }
                            MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(caseSluch));
                        }

                        // The act's PayOut grows and its TotalCost shrinks by the case's restored
                        // SumP, which is why this step runs after SumP was set above.
                        IXRARIX.Entities.SCHET_ACT schetAct = MedicalServices.SchetActOf.Get(schet);
                        MedicalServices.DecimalValues.Set(MedicalServices.ActSums.GetPayOut(schetAct), MedicalServices.ValueState.IsEmpty(MedicalServices.ActSums.GetPayOut(schetAct)) ? decimal.Zero : MedicalServices.DecimalMath.Add(MedicalServices.DecimalReader.Read(MedicalServices.ActSums.GetPayOut(schetAct)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSumP(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumP(accomplished))));
                        MedicalServices.DecimalValues.Set(MedicalServices.ActSums.GetTotalCost(schetAct), MedicalServices.ValueState.IsEmpty(MedicalServices.ActSums.GetTotalCost(schetAct)) ? decimal.Zero : MedicalServices.DecimalMath.Subtract(MedicalServices.DecimalReader.Read(MedicalServices.ActSums.GetTotalCost(schetAct)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSumP(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumP(accomplished))));
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(schetAct));

                        // For an MTR_SCHET_LPU schet whose check status reads 1, the case is
                        // copied into an out schet. Otherwise the schet type name decides how
                        // results records are updated, and an LPU schet with another status falls
                        // through to those type checks.
                        IXRARIX.Entities.MTR_SCHET_LPU lpuSchet = schet as IXRARIX.Entities.MTR_SCHET_LPU;
                        if (lpuSchet != null && MedicalServices.NumberReader.Read(MedicalServices.LpuCheckStatus.Get(lpuSchet)) == 1)
                        {
                            // The zap is cast to OMS_SCHET_ZAP and loaded with a wide graph before
                            // the checks and the copy below. The graph covers its fields, its
                            // sluchs with KsgKpg, Onk, Usls, Dss, Sanks, Conss and UslNaprs, its
                            // SMO, policy and affiliation fields, and its act items' sums and
                            // errors.
                            IXRARIX.Entities.OMS_SCHET_ZAP zap = (IXRARIX.Entities.OMS_SCHET_ZAP)MedicalServices.AccomplishedZap.Get(accomplished);
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sipSchet, new TypeCast("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipDISP));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, new AllFields()));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, IXRARIX.Entities.KSG.sicKslps, new AllFields()));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silKsgKpg, IXRARIX.Entities.KSG.sicKsgCrits, new AllFields()));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.silSchetSluchAccomplished, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.silSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, new TypeCast("IES.OMS_SCHET_SLUCH"), FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetSluchOnkProts, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, IXRARIX.Entities.SCHET_USL_ONK.sicSchetUslOnkLekPrs, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetSluchOnk, IXRARIX.Entities.SCHET_SLUCH_ONK.sicSchetUslOnks, IXRARIX.Entities.SCHET_USL_ONK.sicSchetUslOnkLekPrs, IXRARIX.Entities.SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUsls, new TypeCast("IES.OMS_SCHET_USL"), FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sipSMO, IXRARIX.Entities.F002_SMO.siaTF_OKATO));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sipSMO, IXRARIX.Entities.F002_SMO.sipF001Tfoms, IXRARIX.Entities.F001_TFOMS.siaTF_OKATO));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(new TypeCast("IES.OMS_SCHET_ZAP"), IXRARIX.Entities.SCHET_ZAP.siaENP));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(new TypeCast("IES.OMS_SCHET_ZAP"), IXRARIX.Entities.OMS_SCHET_ZAP.siaSMO_OK));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchDss, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchSanks, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetSluchConss, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.sicSchetUslNaprs, FactsPath.All));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sipVPOLIS, IXRARIX.Entities.F008_OMS_TYPE.siaIDDOC));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sipFrzlPolicyItem, IXRARIX.Entities.FRZL_POLICY_ITEM.siaOkato));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.sipSMO, IXRARIX.Entities.F002_SMO.siaTF_OKATO));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaTfomsCode));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sipLastInsuranceAffilatiion, IXRARIX.Entities.INSURANCE_AFFILATIION.siaEnpNumber));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaFineSum));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaRetentionSum));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(zap), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ZAP.sicSchetSluchs, IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.sicActItemErrors, IXRARIX.Entities.ACT_ITEM_ERROR.sipExpertiseError, IXRARIX.Entities.EXPERTISE_ERROR.sipF014DenyReason));
                            MedicalServices.EntityLoader.Load(zap, false);
                            // Throws only when every destination source is missing: no policy item
                            // OKATO, then no last affiliation TFOMS code, then no SMO together
                            // with an empty ENP and SMO_OK. Any one of them present lets the flow
                            // continue.
                            if (MedicalServices.ZapPolicyItem.Get(zap) == null || MedicalServices.ValueState.IsEmpty(MedicalServices.PolicyItemOkato.Get(MedicalServices.ZapPolicyItem.Get(zap))))
                            {
                                if (MedicalServices.ZapLastAffiliation.Get(zap) == null || MedicalServices.ValueState.IsEmpty(MedicalServices.AffiliationTfomsCode.Get(MedicalServices.ZapLastAffiliation.Get(zap))))
                                {
                                    if (MedicalServices.ZapSmo.Get(zap) == null && MedicalServices.ValueState.IsEmpty(MedicalServices.ZapEnp.Get(zap)) && MedicalServices.ValueState.IsEmpty(MedicalServices.ZapSmoOk.Get(zap)))
                                    {
                                        throw new RaldaVia.Exceptions.ClientInformationException("Принятия вручную невозможно, неизвестно куда расскасировать!", "Принятие вручную", ErrorKind.Warning, null, null);
                                    }
                                }
                            }
                            // An empty map is passed to OutSchetResolver.Find together with
                            // changes. A null result stops the action with the same client
                            // message, before anything queued has run.
                            System.Collections.Generic.Dictionary<IXRARIX.Entities.OutSchet, IXRARIX.Entities.MTR_SCHET_OUT> outSchets = MedicalServices.OutSchetMaps.Create(0);
                            IXRARIX.Entities.MTR_SCHET_OUT outSchet = MedicalServices.OutSchetResolver.Find(zap, lpuSchet, changes, outSchets);
                            if (outSchet == null)
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException("Принятия вручную невозможно, неизвестно куда расскасировать!", "Принятие вручную", ErrorKind.Warning, null, null);
                            }
                            // Copies the zap into the chosen out schet, passing changes so the
                            // copy's writes join the same batch.
                            MedicalServices.ZapTransfer.Copy(MedicalServices.EntityScopes.Of(zap), zap, outSchet, changes, null);
                            // An out schet that has not been stored yet gets an MTR_SCHET_OUT_LINK
                            // to the LPU schet, queued as an insert.
                            if (MedicalServices.EntityStore.IsNew(outSchet))
                            {
                                IXRARIX.Entities.MTR_SCHET_OUT_LINK outLink = (IXRARIX.Entities.MTR_SCHET_OUT_LINK)MedicalServices.NewEntities.Create("IES.MTR_SCHET_OUT_LINK", true);
                                MedicalServices.OutLinkLpu.Set(outLink, lpuSchet);
                                MedicalServices.OutLinkOut.Set(outLink, outSchet);
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(outLink));
                            }
                            // Fetches the out schet's SUMMAV and SUMMAP and adds the case's SumV
                            // and SumP to them, counting empty values as zero.
                            MedicalServices.ContextBinder.Bind(outSchet, new DiagramContext());
                            MedicalServices.PathLists.Add(MedicalServices.EntityPlans.Of(outSchet), IXRARIX.Entities.SCHET.siaSUMMAV);
                            MedicalServices.PathLists.Add(MedicalServices.EntityPlans.Of(outSchet), IXRARIX.Entities.SCHET.siaSUMMAP);
                            MedicalServices.EntityStore.Fetch(outSchet);
                            MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSumV(outSchet), MedicalServices.DecimalMath.Add(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSumV(outSchet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSumV(outSchet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSumV(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumV(accomplished))));
                            MedicalServices.DecimalValues.Set(MedicalServices.SchetSums.GetSumP(outSchet), MedicalServices.DecimalMath.Add(MedicalServices.ValueState.IsEmpty(MedicalServices.SchetSums.GetSumP(outSchet)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.SchetSums.GetSumP(outSchet)), MedicalServices.ValueState.IsEmpty(MedicalServices.AccomplishedSums.GetSumP(accomplished)) ? decimal.Zero : MedicalServices.DecimalReader.Read(MedicalServices.AccomplishedSums.GetSumP(accomplished))));
                            // An update is queued only for an out schet that is already stored; a
                            // new one gets no update entry here.
                            if (!MedicalServices.EntityStore.IsNew(outSchet))
                            {
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(outSchet));
                            }
                        }
                        else if (MedicalServices.TextCompare.Equal(MedicalServices.SchetType.GetName(schet), "IES.MTR_SCHET_IN"))
                        {
                            // For IES.MTR_SCHET_IN schets, each sluch's results record gets this
                            // sluch as its current sluch. A sluch without one gets a new results
                            // record with this sluch as both main and current, tied to the schet
                            // cast to MTR_SCHET_IN.
                            foreach (IXRARIX.Entities.MTR_SCHET_SLUCH mtrSluch in MedicalServices.AccomplishedChildren.GetSluchs(accomplished))
                            {
                                if (MedicalServices.SluchResults.Get(mtrSluch) != null)
                                {
                                    IXRARIX.Entities.SCHET_RESULTS results = EntityQueries.Reference<IXRARIX.Entities.SCHET_RESULTS>(MedicalServices.SluchResults.Get(mtrSluch), null);
                                    MedicalServices.ResultsSluch.SetCurrent(results, EntityQueries.Reference<IXRARIX.Entities.MTR_SCHET_SLUCH>(mtrSluch, null));
                                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(results));
                                }
                                else
                                {
                                    // Created through NewEntities, not in the sluch's scope, and
                                    // queued as an insert.
                                    IXRARIX.Entities.SCHET_RESULTS results = (IXRARIX.Entities.SCHET_RESULTS)MedicalServices.NewEntities.Create("IES.SCHET_RESULTS", true);
                                    MedicalServices.ResultsSluch.SetMain(results, EntityQueries.Reference<IXRARIX.Entities.MTR_SCHET_SLUCH>(mtrSluch, null));
                                    MedicalServices.ResultsSchet.Set(results, (IXRARIX.Entities.MTR_SCHET_IN)EntityQueries.Reference<IXRARIX.Entities.SCHET>(schet, null));
                                    MedicalServices.ResultsSluch.SetCurrent(results, EntityQueries.Reference<IXRARIX.Entities.MTR_SCHET_SLUCH>(mtrSluch, null));
                                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(results));
                                }
                            }
                        }
                        else if (MedicalServices.TextCompare.Equal(MedicalServices.SchetType.GetName(schet), "IES.MTR_SCHET_CORRECT"))
                        {
                            // For correction schets, each sluch of the case looks up a results
                            // record of the main schet. A failed lookup for any sluch throws
                            // before changes runs.
                            foreach (IXRARIX.Entities.SCHET_SLUCH correctSluch in MedicalServices.AccomplishedChildren.GetSluchs(accomplished))
                            {
                                ChangeContext query = new ChangeContext("IES.SCHET_RESULTS");
                                MedicalServices.PathLists.Add(MedicalServices.QueryPlans.Of(query), new AllFields());
                                FilterGroup filter = new FilterGroup();
                                // The first condition matches results whose main sluch belongs to
                                // a case with the same IDCASE as this case.
                                MedicalServices.FilterGroups.Add(filter, new EqualsCondition(new GEst.Expression.Path(IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.siaIDCASE), new IdFilter((object)MedicalServices.FilterValues.Of(MedicalServices.AccomplishedIdCase.Get(accomplished)))));
                                // This Or group accepts a main sluch whose SL_ID equals this
                                // sluch's, or a main sluch whose SL_ID is null.
                                FilterGroup slIdFilter = new FilterGroup(GroupOperator.Or);
                                MedicalServices.FilterGroups.Add(slIdFilter, new EqualsCondition(new GEst.Expression.Path(IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID), new IdFilter((object)MedicalServices.FilterValues.Of(MedicalServices.SluchSlId.Get(correctSluch)))));
                                MedicalServices.FilterGroups.Add(slIdFilter, new EqualsCondition(new GEst.Expression.Path(IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.siaSL_ID), new IdFilter((IdFilter)null)));
                                MedicalServices.FilterGroups.Add(filter, slIdFilter);
                                // The last condition matches the main sluch's schet against this
                                // schet's main schet, comparing SchetID with the main schet's key
                                // formatted as Guid text.
                                MedicalServices.FilterGroups.Add(filter, new EqualsCondition(new GEst.Expression.Path(IXRARIX.Entities.SCHET_RESULTS.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.siaSchetID), new IdFilter((object)MedicalServices.GuidText.Format(MedicalServices.EntityKeys.Get(MedicalServices.SchetMain.Get(schet))))));
                                query.Filter = filter;
                                Session found = MedicalServices.Queries.Run(query);
                                // No match throws a client warning. With several matches, only the
                                // first session item is used.
                                if (MedicalServices.SessionSize.Of(found) == 0)
                                {
                                    throw new RaldaVia.Exceptions.ClientInformationException("Принятия вручную невозможно, не найден случай в основном счёте!", "Принятие вручную", ErrorKind.Warning, null, null);
                                }
                                // The match gets this correction sluch as its current sluch, and
                                // an update is queued.
                                IXRARIX.Entities.SCHET_RESULTS results = (IXRARIX.Entities.SCHET_RESULTS)MedicalServices.SessionItems.At(found, 0);
                                MedicalServices.ResultsSluch.SetCurrent(results, (IXRARIX.Entities.MTR_SCHET_SLUCH)EntityQueries.Reference<IXRARIX.Entities.SCHET_SLUCH>(correctSluch, null));
                                MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(results));
                            }
                        }
                    }
                }
                else if (MedicalServices.TextCompare.Equal(MedicalServices.ProcessActions.GetName(process), "ChangeReasonByHand"))
                {
                    // Replaces the act item's errors. The expertise error comes from this
                    // process's own parameters. Every existing ACT_ITEM_ERROR is queued for
                    // deletion, the change-reason record is reused or created, and one new error
                    // is inserted.
                    IXRARIX.Entities.EXPERTISE_ERROR expertiseError = (IXRARIX.Entities.EXPERTISE_ERROR)MedicalServices.ProcessParameters.Get(process, "IES.EXPERTISE_ERROR");
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(actItem), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ACT_ITEM.sicActItemErrors));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(actItem), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ACT_ITEM.silItemChangeReasonByHand));
                    MedicalServices.EntityStore.Fetch(actItem);
                    // The error collection was fetched just above, so every error the item holds
                    // at this point is queued for deletion.
                    foreach (IXRARIX.Entities.ACT_ITEM_ERROR oldError in MedicalServices.ActItemErrors.Get(actItem))
                    {
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Delete(oldError));
                    }
                    // The change-reason record is updated if present, or created in the act item's
                    // scope and inserted, then stamped with the current time, user and user name.
                    if (MedicalServices.ActItemChangeReason.Get(actItem) == null)
                    {
                        MedicalServices.ActItemChangeReasonLink.Set(actItem, (IXRARIX.Entities.ITEM_CHANGE_REASON_BY_HAND)MedicalServices.ScopedEntities.Create(MedicalServices.EntityScopes.Of(actItem), "IES.ITEM_CHANGE_REASON_BY_HAND", true));
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(MedicalServices.ActItemChangeReason.Get(actItem)));
                    }
                    else
                    {
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(MedicalServices.ActItemChangeReason.Get(actItem)));
                    }

                    MedicalServices.DateValues.Set(MedicalServices.ChangeReasonDate.Get(MedicalServices.ActItemChangeReason.Get(actItem)), MedicalServices.Clock.Now());
                    MedicalServices.ChangeReasonUser.Set(MedicalServices.ActItemChangeReason.Get(actItem), MedicalServices.CurrentUser.Get());
                    MedicalServices.ChangeReasonUserName.Set(MedicalServices.ActItemChangeReason.Get(actItem), MedicalServices.CurrentUserName.Get());
                    // The single new error points at the given expertise error and at this act
                    // item. After changes runs, it is the item's only error.
                    IXRARIX.Entities.ACT_ITEM_ERROR newError = (IXRARIX.Entities.ACT_ITEM_ERROR)MedicalServices.ScopedEntities.Create(MedicalServices.EntityScopes.Of(actItem), "IES.ACT_ITEM_ERROR", true);
                    MedicalServices.ErrorExpertise.Set(newError, EntityQueries.Reference<IXRARIX.Entities.EXPERTISE_ERROR>(expertiseError, null));
                    MedicalServices.ErrorActItem.Set(newError, EntityQueries.Reference<IXRARIX.Entities.SCHET_ACT_ITEM>(actItem, null));
                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(newError));
                }
                else if (MedicalServices.TextCompare.Equal(MedicalServices.ProcessActions.GetName(process), "AddReasonByHand"))
                {
                    // Unlike the change branch, existing errors are kept. The add-reason record
                    // stores the expertise error and the stamp, and one more ACT_ITEM_ERROR is
                    // added beside the old ones.
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(actItem), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ACT_ITEM.silItemAddReasonByHand));
                    MedicalServices.EntityStore.Fetch(actItem);
                    IXRARIX.Entities.EXPERTISE_ERROR expertiseError = (IXRARIX.Entities.EXPERTISE_ERROR)MedicalServices.ProcessParameters.Get(process, "IES.EXPERTISE_ERROR");
                    // The add-reason record is reused with an update or created in the act item's
                    // scope and inserted.
                    if (MedicalServices.ActItemAddReason.Get(actItem) == null)
                    {
                        MedicalServices.ActItemAddReasonLink.Set(actItem, (IXRARIX.Entities.ITEM_ADD_REASON_BY_HAND)MedicalServices.ScopedEntities.Create(MedicalServices.EntityScopes.Of(actItem), "IES.ITEM_ADD_REASON_BY_HAND", true));
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(MedicalServices.ActItemAddReason.Get(actItem)));
                    }
                    else
                    {
                        MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Update(MedicalServices.ActItemAddReason.Get(actItem)));
                    }
                    MedicalServices.AddReasonExpertise.Set(MedicalServices.ActItemAddReason.Get(actItem), EntityQueries.Reference<IXRARIX.Entities.EXPERTISE_ERROR>(expertiseError, null));
                    MedicalServices.DateValues.Set(MedicalServices.AddReasonDate.Get(MedicalServices.ActItemAddReason.Get(actItem)), MedicalServices.Clock.Now());
                    MedicalServices.AddReasonUser.Set(MedicalServices.ActItemAddReason.Get(actItem), MedicalServices.CurrentUser.Get());
                    MedicalServices.AddReasonUserName.Set(MedicalServices.ActItemAddReason.Get(actItem), MedicalServices.CurrentUserName.Get());
                    // Each add-reason call adds one more error, so repeating the action with the
                    // same expertise error gives repeated entries.
                    IXRARIX.Entities.ACT_ITEM_ERROR newError = (IXRARIX.Entities.ACT_ITEM_ERROR)MedicalServices.ScopedEntities.Create(MedicalServices.EntityScopes.Of(actItem), "IES.ACT_ITEM_ERROR", true);
                    MedicalServices.ErrorExpertise.Set(newError, EntityQueries.Reference<IXRARIX.Entities.EXPERTISE_ERROR>(expertiseError, null));
                    MedicalServices.ErrorActItem.Set(newError, EntityQueries.Reference<IXRARIX.Entities.SCHET_ACT_ITEM>(actItem, null));
                    MedicalServices.ProcessItems.Add(changes, MedicalServices.ItemChanges.Insert(newError));
                }

                // Every queued entry runs here in one call, and only after that is the output
                // completed with a result built from the original target.
                MedicalServices.ProcessRunner.Run(changes);
                MedicalServices.ProcessOutputs.Complete(output, process, MedicalServices.ProcessResults.Create(this, (ProcessResultObject)MedicalServices.ProcessTarget.Get(process)));
            }
            finally {
                // Releases the lock by the same schet id it was taken with; every target branch
                // that reaches the try block has set schet.
                EntityLocks.Current.Release((System.Guid)MedicalServices.EntityIds.Get(schet));
            }
        }
        /// <summary>
        /// Runs its checks only for the Before event. It then hands on to BaseValidation.Validate,
        /// which is reached only if no check throws a ClientInformationException.
        /// </summary>
        public override void ValidateAction(ProcessEventKind kind, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (kind == ProcessEventKind.Before)
            {
                IXRARIX.Entities.SCHET_ACT_ITEM actItem = null;
                IXRARIX.Entities.SCHET schet = null;
                IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED accomplished = null;
                // Targets are tried here in the order sluch, act item, accomplished case. Each
                // branch fills only what it can: accomplished is set only for an accomplished
                // target, actItem only for the other two, and schet stays null when the case has
                // no zap.
                IXRARIX.Entities.SCHET_SLUCH targetSluch = MedicalServices.ProcessTarget.Get(process) as IXRARIX.Entities.SCHET_SLUCH;
                if (targetSluch != null)
                {
                    MedicalServices.ContextBinder.Bind(targetSluch, new DiagramContext());
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.silSchetActItem, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct));
                    MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetSluch), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, new TypeCast("IES.MTR_SCHET_IN"), IXRARIX.Entities.SCHET.sicCorrectSchets));
                    MedicalServices.EntityStore.Fetch(targetSluch);
                    actItem = MedicalServices.SluchActItem.Get(targetSluch);
                    schet = MedicalServices.ZapSchet.Get(MedicalServices.SluchZap.Get(targetSluch));
                }
                else
                {
                    IXRARIX.Entities.SCHET_ACT_ITEM targetItem = MedicalServices.ProcessTarget.Get(process) as IXRARIX.Entities.SCHET_ACT_ITEM;
                    if (targetItem != null)
                    {
                        MedicalServices.ContextBinder.Bind(targetItem, new DiagramContext());
                        MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetItem), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct));
                        MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetItem), new GEst.Expression.Path(IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetAct, IXRARIX.Entities.SCHET_ACT.sipSchet, new TypeCast("IES.MTR_SCHET_IN"), IXRARIX.Entities.SCHET.sicCorrectSchets));
                        MedicalServices.EntityStore.Fetch(targetItem);
                        actItem = targetItem;
                        // For an act item, the schet is reached through its act, whereas Execute
                        // reaches it through the item's sluch. The correction schets list is
                        // loaded through a cast to MTR_SCHET_IN.
                        schet = MedicalServices.ActSchet.Get(MedicalServices.ActItemAct.Get(targetItem));
                    }
                    else
                    {
                        // For an accomplished case, AddToAct is loaded on all of its act items for
                        // the unaccept check below.
                        IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED targetAccomplished = MedicalServices.ProcessTarget.Get(process) as IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED;
                        if (targetAccomplished != null)
                        {
                            MedicalServices.ContextBinder.Bind(targetAccomplished, new DiagramContext());
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetAccomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet));
                            MedicalServices.LoadPlans.Include(MedicalServices.EntityPlans.Of(targetAccomplished), new GEst.Expression.Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.siaIsAddToAct));
                            MedicalServices.EntityStore.Fetch(targetAccomplished);
                            accomplished = targetAccomplished;
                            if (MedicalServices.AccomplishedZap.Get(targetAccomplished) != null)
                            {
                                schet = MedicalServices.ZapSchet.Get(MedicalServices.AccomplishedZap.Get(targetAccomplished));
                            }
                        }
                    }
                }
                // Unaccept is refused when the act item, or any act item of the case, already has
                // AddToAct set and true. It is also refused when the schet has correction schets.
                if (MedicalServices.TextCompare.Equal(MedicalServices.ProcessActions.GetName(process), "UnAcceptByHand"))
                {
                    // An empty AddToAct flag passes this check; only a set flag reading true
                    // throws.
                    if (actItem != null && !MedicalServices.ValueState.IsEmpty(MedicalServices.ActItemAddToAct.Get(actItem)) && MedicalServices.FlagReader.Read(MedicalServices.ActItemAddToAct.Get(actItem)))
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Случай уже отклонен, обновите список", "Ручное редактирование акта", ErrorKind.Warning, null, null);
                    }
                    // Only an accomplished target reaches this loop, because accomplished is null
                    // for the other two target types.
                    if (accomplished != null)
                    {
                        foreach (IXRARIX.Entities.SCHET_ACT_ITEM caseItem in MedicalServices.AccomplishedChildren.GetActItems(accomplished))
                        {
                            if (!MedicalServices.ValueState.IsEmpty(MedicalServices.ActItemAddToAct.Get(caseItem)) && MedicalServices.FlagReader.Read(MedicalServices.ActItemAddToAct.Get(caseItem)))
                            {
                                throw new RaldaVia.Exceptions.ClientInformationException("Случай уже отклонен, обновите список", "Ручное редактирование акта", ErrorKind.Warning, null, null);
                            }
                        }
                    }
                    // Any correction schet on the schet blocks the action; schet is null, and the
                    // check skipped, when an accomplished case has no zap.
                    if (schet != null && MedicalServices.ItemCounts.Of(MedicalServices.SchetCollections.GetCorrectSchets(schet)) > 0)
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Нельзя редактировать акт к этому счету, у него имеются исправленные счета", "Отказ вручную", ErrorKind.Warning, null, null);
                    }
                }
                else if (MedicalServices.TextCompare.Equal(MedicalServices.ProcessActions.GetName(process), "AcceptByHand"))
                {
                    // Accept is refused first when the schet has any correction schets, the same
                    // test unaccept uses.
                    if (schet != null && MedicalServices.ItemCounts.Of(MedicalServices.SchetCollections.GetCorrectSchets(schet)) > 0)
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Нельзя редактировать акт к этому счету, у него имеются исправленные счета", "Принятие вручную", ErrorKind.Warning, null, null);
                    }
                    // Also refused when the act item's AddToAct flag is set and false; an empty
                    // flag passes.
                    if (actItem != null && !MedicalServices.ValueState.IsEmpty(MedicalServices.ActItemAddToAct.Get(actItem)) && !MedicalServices.FlagReader.Read(MedicalServices.ActItemAddToAct.Get(actItem)))
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Случай уже отклонен, обновите список", "Принятие вручную", ErrorKind.Warning, null, null);
                    }
                    // For an accomplished target, AccomplishedState.CanAccept decides; a false
                    // result throws the already-accepted warning.
                    if (accomplished != null && !MedicalServices.AccomplishedState.CanAccept(accomplished))
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Законченный случай уже принят к оплате, обновите список", "Принятие вручную", ErrorKind.Warning, null, null);
                    }
                }
            }
            // Reached for every event kind once the checks above pass.
            MedicalServices.BaseValidation.Validate(this, kind, process, output);
        }
        /// <summary>
        /// Static handle naming this handler under the IES prefix by its class name.
        /// </summary>
        public static HolderReference Reference = new HolderReference("IES", "AcceptByHandProcessHandler");
    }
}
