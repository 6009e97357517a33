/*
 * Applies manual billing decisions to an account's items, cases and groups: unaccepting,
 * accepting, replacing a reason or adding a reason, chosen by the process name. Execute first
 * turns the process target into the item, act, group and account it works on. The target may be a
 * report item, an act or an act group. It then holds a per-account lock while it reloads entities
 * with include paths, adjusts mark records and moves amounts between accepted and rejected sums.
 * Inserts, updates, deletes and one stored procedure call are queued into a separate batch process
 * that is run once near the end, after which the response is written and the lock released.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Billing.AccountActions;
using RaldaVia.Common;
using RaldaVia.Exceptions;

namespace Accounts.Import {
    /// <summary>
    /// The handler declares no fields; all working state lives in locals of Execute.
    /// </summary>
    internal class AccountImporter : ProcessHandlerBase {
        /// <summary>
        /// Target resolution fills account, actItem, act, group and selectedCase. Only some target
        /// kinds set act and selectedCase, and actItem may end up null, which later switches
        /// unaccept from single-item handling to per-case handling. The method can throw
        /// NotSupportedException for an unknown target kind and ClientInformationException from the
        /// accept path.
        /// </summary>
        public override void Execute(Process process, ProcessOutput output) {
            MedicalActResultTypes.AccountEntity account;
            ReportItem actItem;
            Act act = null;
            ExecutionPlan selectedCase = null;
            ActGroup group;
            // All changes go into this separate process rather than the incoming one, with batch,
            // quiet and deferred-save modes switched on before anything is queued. The batch is
            // only run at the end of the try block, so an exception thrown in between leaves every
            // queued operation unrun.
            Process batch = new Process("BLANK_PROCESS");
            AppServices.ProcessOptions.EnableBatch(batch, true);
            AppServices.ProcessOptions.EnableQuiet(batch, true);
            AppServices.ProcessOptions.EnableDeferredSave(batch, true);

            // Each target branch keeps the same order: reload the entity, register include paths,
            // then load it. Here the paths are the act path and the chain from the case link
            // through the act's account to its organization, which the derivations below walk.
            ReportItem sourceItem = AppServices.ProcessTargets.Get(process) as ReportItem;
            if (sourceItem != null) {
                AppServices.EntityReloader.Reload(sourceItem, new MessageList());
                AppServices.Includes.Add(AppServices.IncludeOptions.For(sourceItem),
                    new ConditionGroup((CompareOperator)ReportItem.ActPath));
                AppServices.Includes.Add(AppServices.IncludeOptions.For(sourceItem),
                    new ConditionGroup(new Condition[] { ReportItem.CaseLink, Act.Account, Relation.Organization }));
                AppServices.EntityLoader.Load(sourceItem, false);
                // For an item target the item is the target itself; act and group are taken from
                // it and selectedCase stays null.
                actItem = sourceItem;
                act = AppServices.ItemActs.GetAct(sourceItem);
                group = AppServices.ItemGroups.GetGroup(sourceItem);
                // The account is resolved from the parent of the item's act, so item, act and
                // account all hang off the same act.
                account = AppServices.AccountResolver.Resolve(
                    AppServices.EntityParents.GetParent(AppServices.ItemActs.GetAct(sourceItem)));
            }
            else {
                // For an act target the act's items are included as well, because actItem is taken
                // from the act. GetItem may give null when the act has no item, and a null item
                // makes the unaccept branch process the group's cases one by one.
                Act sourceAct = AppServices.ProcessTargets.Get(process) as Act;
                if (sourceAct != null) {
                    AppServices.EntityReloader.Reload(sourceAct, new MessageList());
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(sourceAct),
                        new ConditionGroup((CompareOperator)Act.Group));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(sourceAct),
                        new ConditionGroup(new Condition[] { Act.Account, Relation.Organization }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(sourceAct),
                        new ConditionGroup((CompareOperator)Act.Items));
                    AppServices.EntityLoader.Load(sourceAct, false);
                    actItem = AppServices.ActItems.GetItem(sourceAct);
                    act = sourceAct;
                    group = AppServices.ActGroups.GetGroup(sourceAct);
                    account = AppServices.AccountResolver.Resolve(AppServices.EntityParents.GetParent(sourceAct));
                }
                else {
                    // For a group target the case filter and the item come from process lookups
                    // under the keys shown, and either may be null. act stays null, which later
                    // lets expertise errors attach to every processed case rather than only to the
                    // act's case.
                    ActGroup sourceGroup = AppServices.ProcessTargets.Get(process) as ActGroup;
                    if (sourceGroup != null) {
                        // selectedCase is set only here. When the lookup gives null, the per-case
                        // unaccept loop handles all cases of the group; otherwise it handles only
                        // the cases CaseMatcher pairs with it.
                        ExecutionPlan groupCase = (ExecutionPlan)AppServices.ProcessLookup.Find(process, "IES.SCHET_SLUCH");
                        ReportItem groupItem = (ReportItem)AppServices.ProcessLookup.Find(process, "IES.SCHET_ACT_ITEM");
                        AppServices.EntityReloader.Reload(sourceGroup, new MessageList());
                        AppServices.Includes.Add(AppServices.IncludeOptions.For(sourceGroup),
                            new ConditionGroup(new Condition[] { ActGroup.AccountLink, Relation.Organization }));
                        AppServices.EntityLoader.Load(sourceGroup, false);
                        selectedCase = groupCase;
                        actItem = groupItem;
                        group = sourceGroup;
                        // Unlike the other two target kinds, the account comes from the group's
                        // parent through GroupParents rather than from an act's parent.
                        account = AppServices.AccountResolver.Resolve(AppServices.GroupParents.GetParent(sourceGroup));
                    }
                    else {
                        // Any other target kind fails here, before the lock is acquired and before
                        // the try whose finally would release it.
                        throw new NotSupportedException();
                    }
                }
            }

            try {
                // The lock key is the account's id cast to Guid. Because Acquire sits inside the
                // try, the finally block calls Release after any exception from here on, including
                // the warnings thrown in the accept path.
                AccountActionHandler.Locks.Acquire((Guid)AppServices.EntityIds.GetId(account));
                DataSource accountAct;
                ExpertiseRecord expertiseError;
                IEnumerator<ActEntry> cursor;
                // The process name picks one of four branches through TextMatcher.Same. Any other
                // name queues nothing, yet the empty batch still runs and the response is still
                // written.
                if (AppServices.TextMatcher.Same(AppServices.ProcessNames.GetName(process), "UnAcceptByHand")) {
                    AppServices.EntityReloader.Reload(account, new MessageList());
                    // The account is given include paths for its acts, groups and its source's
                    // settings and provider, then saved before any of its sums are changed below.
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Acts));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Groups));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.Source, DataSource.Settings }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.Source, DataSource.Provider }));
                    AppServices.EntityStore.Save(account);
                    // When there is an item, it is given its accepted and unaccepted links so the
                    // mark checks below can see marks that already exist.
                    if (actItem != null) {
                        AppServices.EntityReloader.Reload(actItem, new MessageList());
                        AppServices.Includes.Add(AppServices.IncludeOptions.For(actItem),
                            new ConditionGroup((CompareOperator)ReportItem.UnacceptedLink));
                        AppServices.Includes.Add(AppServices.IncludeOptions.For(actItem),
                            new ConditionGroup((CompareOperator)ReportItem.AcceptedLink));
                        AppServices.EntityStore.Save(actItem);
                    }

                    AppServices.EntityReloader.Reload(group, new MessageList());
                    // The group is given its cases, items, status, results and reasons, the marks
                    // and errors of its items, and case children: original case, services,
                    // completeness, extra, item unaccepted links, and the source and corrected
                    // invoice-case links. The loops further down read these.
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.Cases));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.Items));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.Status));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.ActLink));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.Results));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.Reasons));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.AccountLink));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.ItemList, ReportItem.ErrorLink }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.ItemList, ReportItem.AcceptedLink }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.ItemList, ReportItem.UnacceptedLink }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, Act.OriginalCase }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, Act.Services }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, Act.Completeness }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, Act.Extra }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, Act.Items, ReportItem.UnacceptedLink }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.SourceCase }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.CorrectedCase }));
                    // The extra path to each case's target invoice is added only for an
                    // MtrAccount, the same test that guards the loop removing outgoing data
                    // further down.
                    if (account is MtrAccount) {
                        AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                            new ConditionGroup(new Condition[] { ActGroup.CaseList, new ContextKey("IES.OMS_SCHET_SLUCH"), TargetRecord.Invoice }));
                    }
                    AppServices.EntityStore.Save(group);

                    // accountAct is the account's existing act and may be null. Only the per-case
                    // path creates one when it is missing; the single-item path keeps whatever
                    // GetAct returned.
                    accountAct = AppServices.AccountActs.GetAct(account);
                    if (actItem != null) {
                        // In single-item unaccept, the item's mark is set active. This is the flag
                        // the accept branch later checks on the other items of the group. Any
                        // accepted mark on the item is queued for delete.
                        AppServices.MarkFlags.SetActive(AppServices.ItemMarks.Of(actItem), true);
                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(actItem));
                        if (AppServices.AcceptedMarks.Of(actItem) != null) {
                            AppServices.ProcessQueue.Enqueue(batch,
                                AppServices.Operations.Delete(AppServices.AcceptedMarks.Of(actItem)));
                        }
                        // A missing unaccepted mark is created, linked to the item and queued as
                        // insert; an existing one is queued as update. Either way the mark is then
                        // stamped with the current time, user and workplace.
                        if (AppServices.UnacceptedMarks.Of(actItem) == null) {
                            AppServices.UnacceptedLinks.Set(actItem, (UnacceptedMark)AppServices.EntityFactory.Create(
                                ((ActEntry)actItem).Context, "IES.ITEM_UNACCEPTED_BY_HAND", true));
                            AppServices.ProcessQueue.Enqueue(batch,
                                AppServices.Operations.Insert(AppServices.UnacceptedMarks.Of(actItem)));
                        }
                        else {
                            AppServices.ProcessQueue.Enqueue(batch,
                                AppServices.Operations.Update(AppServices.UnacceptedMarks.Of(actItem)));
                        }
                        AppServices.Fields.SetValue(AppServices.UnacceptedDates.Of(AppServices.UnacceptedMarks.Of(actItem)),
                            AppServices.Clock.Now());
                        AppServices.UnacceptedUsers.Set(AppServices.UnacceptedMarks.Of(actItem), AppServices.CurrentUser.Get());
                        AppServices.UnacceptedWorkplaces.Set(AppServices.UnacceptedMarks.Of(actItem), AppServices.CurrentWorkplace.Get());
                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(actItem));
                    }
                    else {
                        // Without an item, the expertise error is looked up on the source process
                        // of this process's chain rather than on this process. It may be null, in
                        // which case the loop adds no error entries.
                        expertiseError = (ExpertiseRecord)AppServices.ProcessLookup.Find(
                            AppServices.ProcessChain.GetSource(process), "IES.EXPERTISE_ERROR");
                        if (accountAct == null) {
                            // When the account has no act yet, one is created in the group's
                            // context with both sums at zero, the current time as its date and a
                            // number from Sequences.Next for the key "IES.SCHET_ACT". The prefix
                            // is built with "{0}-{1}", so account number 17 gives the prefix
                            // "17-IES.SCHET_ACT".
                            accountAct = (DataSource)AppServices.EntityFactory.Create(((ActEntry)group).Context, "IES.SCHET_ACT", true);
                            AppServices.FieldValues.Set(AppServices.ActSums.Rejected(accountAct), decimal.Zero);
                            AppServices.TextFields.Set(AppServices.ActFields.Number(accountAct),
                                AppServices.Sequences.Next("IES.SCHET_ACT",
                                    AppServices.Formatter.Format("{0}-{1}", AppServices.AccountNumbers.Get(account), "IES.SCHET_ACT")));
                            AppServices.FieldValues.Set(AppServices.ActSums.Accepted(accountAct), decimal.Zero);
                            AppServices.ActAccounts.Set(accountAct, account);
                            AppServices.Fields.SetValue(AppServices.ActDates.Of(accountAct), AppServices.Clock.Now());
                            AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Insert(accountAct));
                        }

                        cursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Cases(group));
                        try {
                            while (AppServices.CursorSteps.Next(cursor)) {
                                Act groupCase = (Act)cursor.Current;
                                // A null selectedCase lets every case of the group through;
                                // otherwise only cases that CaseMatcher pairs with selectedCase
                                // are processed.
                                if (selectedCase == null || AppServices.CaseMatcher.Matches(selectedCase, groupCase)) {
                                    ReportItem caseItem;
                                    // A case without an item gets a new one, marked active and
                                    // linked to the account act, the group and the case, queued as
                                    // insert. An existing item is marked active, has any accepted
                                    // mark queued for delete and is queued for update.
                                    if (AppServices.ActItems.GetItem(groupCase) == null) {
                                        caseItem = (ReportItem)AppServices.EntityFactory.Create(
                                            ((ActEntry)groupCase).Context, "IES.SCHET_ACT_ITEM", true);
                                        AppServices.MarkFlags.SetActive(AppServices.ItemMarks.Of(caseItem), true);
                                        AppServices.ItemActLinks.Set(caseItem, accountAct);
                                        AppServices.ItemGroupLinks.Set(caseItem, (ActGroup)AppServices.EntityRefs.Of(group));
                                        AppServices.ItemCaseLinks.Set(caseItem, (Act)AppServices.EntityRefs.Of(groupCase));
                                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Insert(caseItem));
                                    }
                                    else {
                                        caseItem = AppServices.ActItems.GetItem(groupCase);
                                        AppServices.MarkFlags.SetActive(AppServices.ItemMarks.Of(caseItem), true);
                                        if (AppServices.AcceptedMarks.Of(caseItem) != null) {
                                            AppServices.ProcessQueue.Enqueue(batch,
                                                AppServices.Operations.Delete(AppServices.AcceptedMarks.Of(caseItem)));
                                        }
                                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(caseItem));
                                    }

                                    // Unlike the single-item path, this path does not look for an
                                    // existing unaccepted mark. Each processed case gets a freshly
                                    // created mark that is stamped with time, user and workplace,
                                    // points back at the item and is queued as insert.
                                    UnacceptedMark mark = (UnacceptedMark)AppServices.EntityFactory.Create(
                                        ((ActEntry)caseItem).Context, "IES.ITEM_UNACCEPTED_BY_HAND", true);
                                    AppServices.Fields.SetValue(AppServices.UnacceptedDates.Of(mark), AppServices.Clock.Now());
                                    AppServices.UnacceptedUsers.Set(mark, AppServices.CurrentUser.Get());
                                    AppServices.UnacceptedWorkplaces.Set(mark, AppServices.CurrentWorkplace.Get());
                                    AppServices.UnacceptedItems.Set(mark, (ReportItem)AppServices.EntityRefs.Of(caseItem));
                                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Insert(mark));
                                    // An error entry tied to the expertise is added to the item's
                                    // error list only when an expertise was found. The act must
                                    // also be null, as with a group target, or ActCaseMatcher must
                                    // pair it with this case.
                                    if (expertiseError != null) {
                                        if (act == null || AppServices.ActCaseMatcher.Matches(act, groupCase)) {
                                            ServiceItem error = (ServiceItem)AppServices.CollectionItems.AddNew(
                                                AppServices.ItemErrorLists.Of(caseItem));
                                            AppServices.ErrorExpertise.Set(error, (ExpertiseRecord)AppServices.EntityRefs.Of(expertiseError));
                                            AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Insert(error));
                                        }
                                    }
                                }
                            }
                        }
                        finally {
                            // Disposing in finally releases the cursor even if an exception leaves
                            // the loop; every cursor loop below repeats this pattern.
                            if (cursor != null) {
                                AppServices.Disposer.Dispose(cursor);
                            }
                        }
                    }

                    // For account type "IES.MTR_SCHET_IN", each case's source-case record has its
                    // invoice-case link cleared and is queued for update. The
                    // "IES.MTR_SCHET_CORRECT" branch does the same through the corrected case; the
                    // two types are mutually exclusive here.
                    if (AppServices.TextMatcher.Same(AppServices.AccountTypes.Of(account), "IES.MTR_SCHET_IN")) {
                        cursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Cases(group));
                        try {
                            while (AppServices.CursorSteps.Next(cursor)) {
                                if (AppServices.InvoiceCaseLinks.SourceCase((InvoiceCase)cursor.Current) != null) {
                                    CaseRecord sourceRecord = (CaseRecord)AppServices.EntityRefs.Of(
                                        AppServices.InvoiceCaseLinks.SourceCase((InvoiceCase)cursor.Current));
                                    AppServices.CaseRecordLinks.SetInvoiceCase(sourceRecord, null);
                                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(sourceRecord));
                                }
                            }
                        }
                        finally {
                            if (cursor != null) {
                                AppServices.Disposer.Dispose(cursor);
                            }
                        }
                    }
                    else if (AppServices.TextMatcher.Same(AppServices.AccountTypes.Of(account), "IES.MTR_SCHET_CORRECT")) {
                        cursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Cases(group));
                        try {
                            while (AppServices.CursorSteps.Next(cursor)) {
                                InvoiceCase invoiceCase = (InvoiceCase)cursor.Current;
                                if (AppServices.InvoiceCaseLinks.CorrectedCase(invoiceCase) != null) {
                                    CaseRecord correctedRecord = (CaseRecord)AppServices.EntityRefs.Of(
                                        AppServices.InvoiceCaseLinks.CorrectedCase(invoiceCase));
                                    AppServices.CaseRecordLinks.SetInvoiceCase(correctedRecord, null);
                                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(correctedRecord));
                                }
                            }
                        }
                        finally {
                            if (cursor != null) {
                                AppServices.Disposer.Dispose(cursor);
                            }
                        }
                    }

                    // For an MtrAccount, the outgoing data is removed for each case whose target
                    // record points at an outgoing invoice case. This runs before the group's sums
                    // are moved further down, so the group amounts subtracted from the outgoing
                    // account here are still the pre-unaccept values.
                    if (account is MtrAccount) {
                        cursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Cases(group));
                        try {
                            while (AppServices.CursorSteps.Next(cursor)) {
                                TargetRecord target = (TargetRecord)cursor.Current;
                                if (AppServices.TargetLinks.Invoice(target) != null) {
                                    InvoiceCase outgoingCase = (InvoiceCase)AppServices.EntityRefs.Of(AppServices.TargetLinks.Invoice(target));
                                    // The outgoing case is reloaded and given its account and
                                    // group, then saved. It also gets paths to the account
                                    // organization's organization, acts, groups, period, insurer
                                    // and parent, and to the services, diagnoses, directions and
                                    // patient of each case in its group.
                                    AppServices.EntityReloader.Reload(outgoingCase, new MessageList());
                                    AppServices.Lists.Add(AppServices.IncludeOptions.For(outgoingCase), Act.Account);
                                    AppServices.Lists.Add(AppServices.IncludeOptions.For(outgoingCase), Act.Group);
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingCase),
                                        new ConditionGroup(new Condition[] { Act.Account, Relation.Organization, MedicalActResultTypes.AccountEntity.Organization }));
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingCase),
                                        new ConditionGroup(new Condition[] { Act.Account, Relation.Organization, MedicalActResultTypes.AccountEntity.Acts }));
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingCase),
                                        new ConditionGroup(new Condition[] { Act.Account, Relation.Organization, MedicalActResultTypes.AccountEntity.Groups }));
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingCase),
                                        new ConditionGroup(new Condition[] { Act.Account, Relation.Organization, MedicalActResultTypes.AccountEntity.Period }));
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingCase),
                                        new ConditionGroup(new Condition[] { Act.Account, Relation.Organization, MedicalActResultTypes.AccountEntity.Insurer }));
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingCase),
                                        new ConditionGroup(new Condition[] { Act.Account, Relation.Organization, MedicalActResultTypes.AccountEntity.Parent }));
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingCase),
                                        new ConditionGroup(new Condition[] { Act.Group, ActGroup.CaseList, Act.ServiceList }));
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingCase),
                                        new ConditionGroup(new Condition[] { Act.Group, ActGroup.CaseList, Act.Diagnoses }));
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingCase),
                                        new ConditionGroup(new Condition[] { Act.Group, ActGroup.CaseList, Act.Directions }));
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingCase),
                                        new ConditionGroup(new Condition[] { Act.Group, ActGroup.CaseList, Act.Patient }));
                                    AppServices.EntityStore.Save(outgoingCase);
                                    ActGroup outgoingGroup = AppServices.ActGroups.GetGroup(outgoingCase);
                                    OutgoingAccount outgoingAccount;
                                    // Each act in the outgoing group has its services,
                                    // completeness and episode children and its extra queued for
                                    // delete before the act itself.
                                    IEnumerator<ActEntry> groupCursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Cases(outgoingGroup));
                                    try {
                                        while (AppServices.CursorSteps.Next(groupCursor)) {
                                            Act outgoingAct = (Act)groupCursor.Current;
                                            IEnumerator<ActEntry> childCursor = AppServices.Enumerators.Get(AppServices.CaseChildren.Services(outgoingAct));
                                            try {
                                                while (AppServices.CursorSteps.Next(childCursor)) {
                                                    CaseService service = (CaseService)childCursor.Current;
                                                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Delete(service));
                                                }
                                            }
                                            finally {
                                                if (childCursor != null) {
                                                    AppServices.Disposer.Dispose(childCursor);
                                                }
                                            }

                                            childCursor = AppServices.Enumerators.Get(AppServices.CaseChildren.Completeness(outgoingAct));
                                            try {
                                                while (AppServices.CursorSteps.Next(childCursor)) {
                                                    CaseCompleteness completeness = (CaseCompleteness)childCursor.Current;
                                                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Delete(completeness));
                                                }
                                            }
                                            finally {
                                                if (childCursor != null) {
                                                    AppServices.Disposer.Dispose(childCursor);
                                                }
                                            }

                                            childCursor = AppServices.Enumerators.Get(AppServices.CaseChildren.Episodes(outgoingAct));
                                            try {
                                                while (AppServices.CursorSteps.Next(childCursor)) {
                                                    CaseEpisode episode = (CaseEpisode)childCursor.Current;
                                                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Delete(episode));
                                                }
                                            }
                                            finally {
                                                if (childCursor != null) {
                                                    AppServices.Disposer.Dispose(childCursor);
                                                }
                                            }

                                            if (AppServices.CaseExtras.Of(outgoingAct) != null) {
                                                AppServices.ProcessQueue.Enqueue(batch,
                                                    AppServices.Operations.Delete(AppServices.CaseExtras.Of(outgoingAct)));
                                            }
                                            AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Delete(outgoingAct));
                                        }
                                    }
                                    finally {
                                        if (groupCursor != null) {
                                            AppServices.Disposer.Dispose(groupCursor);
                                        }
                                    }

                                    // After its acts, the outgoing case, its group and the case's
                                    // parent are queued for delete, in that order.
                                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Delete(outgoingCase));
                                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Delete(outgoingGroup));
                                    AppServices.ProcessQueue.Enqueue(batch,
                                        AppServices.Operations.Delete(AppServices.EntityParents.GetParent(outgoingCase)));
                                    // The outgoing account is resolved from that same parent and
                                    // loaded with its parent path, and its case count decides
                                    // whether the account is kept.
                                    outgoingAccount = (OutgoingAccount)AppServices.AccountResolver.Resolve(
                                        AppServices.EntityParents.GetParent(outgoingCase));
                                    AppServices.Includes.Add(AppServices.IncludeOptions.For(outgoingAccount),
                                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Parent));
                                    AppServices.EntityLoader.Load(outgoingAccount, false);
                                    // With more than one case the outgoing account is kept and
                                    // reduced. Each of its five sums (total, accepted, rejected,
                                    // medical and quality expertise) loses the group's matching
                                    // sum, with an empty value on either side counting as zero.
                                    // For example, an outgoing total of 900 and a group total of
                                    // 250 leave 650, and an empty outgoing total gives -250.
                                    if (AppServices.Counts.Of(AppServices.AccountCases.Of(outgoingAccount)) > 1) {
                                        AppServices.FieldValues.Set(AppServices.AccountSums.Total(outgoingAccount),
                                            AppServices.Amounts.Subtract(
                                                AppServices.Values.IsEmpty(AppServices.AccountSums.Total(outgoingAccount))
                                                    ? decimal.Zero
                                                    : AppServices.Converter.ToDecimal(AppServices.AccountSums.Total(outgoingAccount)),
                                                AppServices.Values.IsEmpty(AppServices.GroupSums.Total(group))
                                                    ? decimal.Zero
                                                    : AppServices.Converter.ToDecimal(AppServices.GroupSums.Total(group))));
                                        AppServices.FieldValues.Set(AppServices.AccountSums.Accepted(outgoingAccount),
                                            AppServices.Amounts.Subtract(
                                                AppServices.Values.IsEmpty(AppServices.AccountSums.Accepted(outgoingAccount))
                                                    ? decimal.Zero
                                                    : AppServices.Converter.ToDecimal(AppServices.AccountSums.Accepted(outgoingAccount)),
                                                AppServices.Values.IsEmpty(AppServices.GroupSums.Accepted(group))
                                                    ? decimal.Zero
                                                    : AppServices.Converter.ToDecimal(AppServices.GroupSums.Accepted(group))));
                                        AppServices.FieldValues.Set(AppServices.AccountSums.Rejected(outgoingAccount),
                                            AppServices.Amounts.Subtract(
                                                AppServices.Values.IsEmpty(AppServices.AccountSums.Rejected(outgoingAccount))
                                                    ? decimal.Zero
                                                    : AppServices.Converter.ToDecimal(AppServices.AccountSums.Rejected(outgoingAccount)),
                                                AppServices.Values.IsEmpty(AppServices.GroupSums.Rejected(group))
                                                    ? decimal.Zero
                                                    : AppServices.Converter.ToDecimal(AppServices.GroupSums.Rejected(group))));
                                        AppServices.FieldValues.Set(AppServices.AccountSums.MedicalExpertise(outgoingAccount),
                                            AppServices.Amounts.Subtract(
                                                AppServices.Values.IsEmpty(AppServices.AccountSums.MedicalExpertise(outgoingAccount))
                                                    ? decimal.Zero
                                                    : AppServices.Converter.ToDecimal(AppServices.AccountSums.MedicalExpertise(outgoingAccount)),
                                                AppServices.Values.IsEmpty(AppServices.GroupSums.MedicalExpertise(group))
                                                    ? decimal.Zero
                                                    : AppServices.Converter.ToDecimal(AppServices.GroupSums.MedicalExpertise(group))));
                                        AppServices.FieldValues.Set(AppServices.AccountSums.QualityExpertise(outgoingAccount),
                                            AppServices.Amounts.Subtract(
                                                AppServices.Values.IsEmpty(AppServices.AccountSums.QualityExpertise(outgoingAccount))
                                                    ? decimal.Zero
                                                    : AppServices.Converter.ToDecimal(AppServices.AccountSums.QualityExpertise(outgoingAccount)),
                                                AppServices.Values.IsEmpty(AppServices.GroupSums.QualityExpertise(group))
                                                    ? decimal.Zero
                                                    : AppServices.Converter.ToDecimal(AppServices.GroupSums.QualityExpertise(group))));
                                        // The reduced account is queued for update before the
                                        // stored procedure call, which takes the keys of the
                                        // incoming and the outgoing account as its two parameters.
                                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(outgoingAccount));
                                        Hashtable parameters = new Hashtable();
                                        AppServices.Tables.Add(parameters, "MtrSchetLpuId",
                                            AppServices.SqlValues.From(AppServices.EntityKeys.Get(account)));
                                        AppServices.Tables.Add(parameters, "MtrSchetOutId",
                                            AppServices.SqlValues.From(AppServices.EntityKeys.Get(outgoingAccount)));
                                        AppServices.ProcessQueue.Enqueue(batch,
                                            AppServices.StoredProcedures.Call("sp_DeleteFreeMTRIds", parameters));
                                    }
                                    else {
                                        // With one case or fewer, the whole outgoing account is
                                        // queued for delete instead.
                                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Delete(outgoingAccount));
                                    }
                                }
                            }
                        }
                        finally {
                            if (cursor != null) {
                                AppServices.Disposer.Dispose(cursor);
                            }
                        }
                    }

                    // The group's accepted amount moves from the account's accepted sum to its
                    // rejected sum, with empty sums counting as zero. For example, accepted 1000,
                    // rejected 200 and group accepted 300 give accepted 700 and rejected 500. This
                    // must read the group sum before the lines below zero it.
                    AppServices.FieldValues.Set(AppServices.AccountSums.Accepted(account),
                        AppServices.Amounts.Subtract(
                            AppServices.Values.IsEmpty(AppServices.AccountSums.Accepted(account))
                                ? decimal.Zero
                                : AppServices.Converter.ToDecimal(AppServices.AccountSums.Accepted(account)),
                            AppServices.Values.IsEmpty(AppServices.GroupSums.Accepted(group))
                                ? decimal.Zero
                                : AppServices.Converter.ToDecimal(AppServices.GroupSums.Accepted(group))));
                    AppServices.FieldValues.Set(AppServices.AccountSums.Rejected(account),
                        AppServices.Amounts.Add(
                            AppServices.Values.IsEmpty(AppServices.AccountSums.Rejected(account))
                                ? decimal.Zero
                                : AppServices.Converter.ToDecimal(AppServices.AccountSums.Rejected(account)),
                            AppServices.Values.IsEmpty(AppServices.GroupSums.Accepted(group))
                                ? decimal.Zero
                                : AppServices.Converter.ToDecimal(AppServices.GroupSums.Accepted(group))));
                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(account));

                    // Each case's accepted amount replaces, not adds to, its rejected sum;
                    // accepted drops to zero and the status is set to 2. For example, a case with
                    // accepted 120 and rejected 30 ends with rejected 120 and accepted 0.
                    cursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Cases(group));
                    try {
                        while (AppServices.CursorSteps.Next(cursor)) {
                            Act groupCase = (Act)cursor.Current;
                            AppServices.FieldValues.Set(AppServices.CaseSums.Rejected(groupCase),
                                AppServices.Values.IsEmpty(AppServices.CaseSums.Accepted(groupCase))
                                    ? decimal.Zero
                                    : AppServices.Converter.ToDecimal(AppServices.CaseSums.Accepted(groupCase)));
                            AppServices.FieldValues.Set(AppServices.CaseSums.Accepted(groupCase), decimal.Zero);
                            AppServices.Statuses.Set(AppServices.CaseStatuses.Of(groupCase), 2);
                            AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(groupCase));
                        }
                    }
                    finally {
                        if (cursor != null) {
                            AppServices.Disposer.Dispose(cursor);
                        }
                    }

                    // The group gets the same treatment, after which its rejected sum holds what
                    // was accepted before; the act update below relies on this order.
                    AppServices.FieldValues.Set(AppServices.GroupSums.Rejected(group),
                        AppServices.Values.IsEmpty(AppServices.GroupSums.Accepted(group))
                            ? decimal.Zero
                            : AppServices.Converter.ToDecimal(AppServices.GroupSums.Accepted(group)));
                    AppServices.FieldValues.Set(AppServices.GroupSums.Accepted(group), decimal.Zero);
                    AppServices.Statuses.Set(AppServices.GroupStatuses.Of(group), 2);
                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(group));
                    // The act's sums move by the group's rejected sum, which now equals the former
                    // accepted amount. For example, act accepted 900 and rejected 100, with a
                    // group that had accepted 300, become 600 and 400. The update is queued on the
                    // act fetched again through AccountActs.
                    AppServices.FieldValues.Set(AppServices.ActSums.Accepted(accountAct),
                        AppServices.Amounts.Subtract(
                            AppServices.Values.IsEmpty(AppServices.ActSums.Accepted(accountAct))
                                ? decimal.Zero
                                : AppServices.Converter.ToDecimal(AppServices.ActSums.Accepted(accountAct)),
                            AppServices.Values.IsEmpty(AppServices.GroupSums.Rejected(group))
                                ? decimal.Zero
                                : AppServices.Converter.ToDecimal(AppServices.GroupSums.Rejected(group))));
                    AppServices.FieldValues.Set(AppServices.ActSums.Rejected(accountAct),
                        AppServices.Amounts.Add(
                            AppServices.Values.IsEmpty(AppServices.ActSums.Rejected(accountAct))
                                ? decimal.Zero
                                : AppServices.Converter.ToDecimal(AppServices.ActSums.Rejected(accountAct)),
                            AppServices.Values.IsEmpty(AppServices.GroupSums.Rejected(group))
                                ? decimal.Zero
                                : AppServices.Converter.ToDecimal(AppServices.GroupSums.Rejected(group))));
                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(AppServices.AccountActs.GetAct(account)));
                }
                else if (AppServices.TextMatcher.Same(AppServices.ProcessNames.GetName(process), "AcceptByHand")) {
                    // In accept, the account is saved with several paths before any marks or sums
                    // change: type, status, sums, organization, acts, groups, files, links, source
                    // settings and provider, and the paths to doctor and territory under the
                    // context keys.
                    AppServices.EntityReloader.Reload(account, new MessageList());
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Type));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Status));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Sums));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Organization));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Acts));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Groups));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Files));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.Links));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.Source, DataSource.Provider }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup(new Condition[] { MedicalActResultTypes.AccountEntity.Source, DataSource.Settings }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup(new Condition[] { new ContextKey("IES.OMS_SCHET"), Invoice.Doctor, DoctorRef.Specialty }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup(new Condition[] { new ContextKey("IES.OMS_SCHET"), Invoice.Doctor, DoctorRef.Department, LinkedItem.Organization }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(account),
                        new ConditionGroup(new Condition[] { new ContextKey("IES.MTR_SCHET_LPU"), MtrAccount.Territory }));
                    AppServices.EntityStore.Save(account);

                    // The group is given its cases, its items with their marks and errors, and
                    // case children including the source-case link, which the item loops and the
                    // "IES.MTR_SCHET_IN" branch read.
                    AppServices.EntityReloader.Reload(group, new MessageList());
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.Cases));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.Items));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.Status));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.ActLink));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup((CompareOperator)ActGroup.AccountLink));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.ItemList, ReportItem.ErrorLink }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.ItemList, ReportItem.AcceptedLink }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.ItemList, ReportItem.UnacceptedLink }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, Act.OriginalCase }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, Act.Services }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, Act.Completeness }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, Act.Extra }));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(group),
                        new ConditionGroup(new Condition[] { ActGroup.CaseList, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.SourceCase }));
                    AppServices.EntityStore.Save(group);

                    // othersClear stays true when no single item is targeted. With a targeted
                    // item, it turns false as soon as any other item of the group still has an
                    // active mark, and the loop stops there. The sums, statuses and outgoing
                    // routing further down run only while it is true.
                    bool othersClear = true;
                    if (actItem != null) {
                        cursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Items(group));
                        try {
                            while (AppServices.CursorSteps.Next(cursor)) {
                                ReportItem otherItem = (ReportItem)cursor.Current;
                                if (!AppServices.ItemComparer.Same(otherItem, actItem)
                                    && AppServices.MarkChecks.IsActive(AppServices.ItemMarks.Of(otherItem))) {
                                    othersClear = false;
                                    break;
                                }
                            }
                        }
                        finally {
                            if (cursor != null) {
                                AppServices.Disposer.Dispose(cursor);
                            }
                        }
                    }

                    // With no targeted item every item of the group is accepted; otherwise only
                    // the item ItemComparer treats as the target. Each accepted item drops its
                    // unaccepted mark, gets a new or reused accepted mark stamped with time, user
                    // and workplace, and has its mark set inactive, the same flag othersClear
                    // tests.
                    cursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Items(group));
                    try {
                        while (AppServices.CursorSteps.Next(cursor)) {
                            ReportItem item = (ReportItem)cursor.Current;
                            if (actItem == null || AppServices.ItemComparer.Same(actItem, item)) {
                                if (AppServices.UnacceptedMarks.Of(item) != null) {
                                    AppServices.ProcessQueue.Enqueue(batch,
                                        AppServices.Operations.Delete(AppServices.UnacceptedMarks.Of(item)));
                                }
                                if (AppServices.AcceptedMarks.Of(item) == null) {
                                    AppServices.AcceptedLinks.Set(item, (AcceptedMark)AppServices.EntityFactory.Create(
                                        ((ActEntry)item).Context, "IES.ITEM_ACCEPTED_BY_HAND", true));
                                    AppServices.ProcessQueue.Enqueue(batch,
                                        AppServices.Operations.Insert(AppServices.AcceptedMarks.Of(item)));
                                }
                                else {
                                    AppServices.ProcessQueue.Enqueue(batch,
                                        AppServices.Operations.Update(AppServices.AcceptedMarks.Of(item)));
                                }
                                AppServices.Fields.SetValue(AppServices.AcceptedDates.Of(AppServices.AcceptedMarks.Of(item)),
                                    AppServices.Clock.Now());
                                AppServices.AcceptedUsers.Set(AppServices.AcceptedMarks.Of(item), AppServices.CurrentUser.Get());
                                AppServices.AcceptedWorkplaces.Set(AppServices.AcceptedMarks.Of(item), AppServices.CurrentWorkplace.Get());
                                AppServices.MarkFlags.SetActive(AppServices.ItemMarks.Of(item), false);
                                AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(item));
                            }
                        }
                    }
                    finally {
                        if (cursor != null) {
                            AppServices.Disposer.Dispose(cursor);
                        }
                    }

                    // Amounts move only when no other item is still active. The account's accepted
                    // sum gains the group's rejected sum and its rejected sum loses it. For
                    // example, accepted 700, rejected 500 and group rejected 300 become 1000 and
                    // 200.
                    if (othersClear) {
                        AppServices.FieldValues.Set(AppServices.AccountSums.Accepted(account),
                            AppServices.Amounts.Add(
                                AppServices.Values.IsEmpty(AppServices.AccountSums.Accepted(account))
                                    ? decimal.Zero
                                    : AppServices.Converter.ToDecimal(AppServices.AccountSums.Accepted(account)),
                                AppServices.Values.IsEmpty(AppServices.GroupSums.Rejected(group))
                                    ? decimal.Zero
                                    : AppServices.Converter.ToDecimal(AppServices.GroupSums.Rejected(group))));
                        AppServices.FieldValues.Set(AppServices.AccountSums.Rejected(account),
                            AppServices.Amounts.Subtract(
                                AppServices.Values.IsEmpty(AppServices.AccountSums.Rejected(account))
                                    ? decimal.Zero
                                    : AppServices.Converter.ToDecimal(AppServices.AccountSums.Rejected(account)),
                                AppServices.Values.IsEmpty(AppServices.GroupSums.Rejected(group))
                                    ? decimal.Zero
                                    : AppServices.Converter.ToDecimal(AppServices.GroupSums.Rejected(group))));
                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(account));
                        // The group's accepted sum is overwritten with its rejected sum, and
                        // rejected is set to zero; an empty rejected sum gives accepted 0.
                        AppServices.FieldValues.Set(AppServices.GroupSums.Accepted(group),
                            AppServices.Values.IsEmpty(AppServices.GroupSums.Rejected(group))
                                ? decimal.Zero
                                : AppServices.Converter.ToDecimal(AppServices.GroupSums.Rejected(group)));
                        AppServices.FieldValues.Set(AppServices.GroupSums.Rejected(group), decimal.Zero);
                        // The status is 1 when accepted equals total, 2 when accepted is zero, and
                        // 3 otherwise. With a total of 500, accepted 500 gives 1, 300 gives 3 and
                        // 0 gives 2. With total and accepted both 0, the first test already
                        // matches and the status is 1.
                        if (AppServices.DecimalCompare.AreEqual(
                            AppServices.Converter.ToDecimal(AppServices.GroupSums.Accepted(group)),
                            AppServices.Converter.ToDecimal(AppServices.GroupSums.Total(group)))) {
                            AppServices.Statuses.Set(AppServices.GroupStatuses.Of(group), 1);
                        }
                        else if (AppServices.DecimalCompare.AreEqual(
                            AppServices.Converter.ToDecimal(AppServices.GroupSums.Accepted(group)), decimal.Zero)) {
                            AppServices.Statuses.Set(AppServices.GroupStatuses.Of(group), 2);
                        }
                        else {
                            AppServices.Statuses.Set(AppServices.GroupStatuses.Of(group), 3);
                        }
                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(group));

                        // Each case is handled like the group: its rejected amount becomes its
                        // accepted sum, rejected drops to zero, and the same three-way status rule
                        // applies against the case's own total.
                        cursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Cases(group));
                        DataSource groupAct;
                        MtrAccount mtrAccount;
                        try {
                            while (AppServices.CursorSteps.Next(cursor)) {
                                Act groupCase = (Act)cursor.Current;
                                AppServices.FieldValues.Set(AppServices.CaseSums.Accepted(groupCase),
                                    AppServices.Values.IsEmpty(AppServices.CaseSums.Rejected(groupCase))
                                        ? decimal.Zero
                                        : AppServices.Converter.ToDecimal(AppServices.CaseSums.Rejected(groupCase)));
                                AppServices.FieldValues.Set(AppServices.CaseSums.Rejected(groupCase), decimal.Zero);
                                if (AppServices.DecimalCompare.AreEqual(
                                    AppServices.Converter.ToDecimal(AppServices.CaseSums.Accepted(groupCase)),
                                    AppServices.Converter.ToDecimal(AppServices.CaseSums.Total(groupCase)))) {
                                    AppServices.Statuses.Set(AppServices.CaseStatuses.Of(groupCase), 1);
                                }
                                else if (AppServices.DecimalCompare.AreEqual(
                                    AppServices.Converter.ToDecimal(AppServices.CaseSums.Accepted(groupCase)), decimal.Zero)) {
                                    AppServices.Statuses.Set(AppServices.CaseStatuses.Of(groupCase), 2);
                                }
                                else {
                                    AppServices.Statuses.Set(AppServices.CaseStatuses.Of(groupCase), 3);
                                }
                                AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(groupCase));
                            }
                        }
                        finally {
                            if (cursor != null) {
                                AppServices.Disposer.Dispose(cursor);
                            }
                        }

                        // groupAct is read after the group's sums were moved, so the group
                        // accepted sum used below is the amount that was rejected before.
                        groupAct = AppServices.AccountActs.GetAct(account);
                        // As with the other sums here, an empty act sum counts as zero and the
                        // group amount still moves. The rejected sum below follows the same rule.
                        // For example, act accepted 400 and group accepted 100 gives 500, and an
                        // empty act accepted sum gives 100.
                        AppServices.FieldValues.Set(AppServices.ActSums.Accepted(groupAct),
                            AppServices.Amounts.Add(
                                AppServices.Values.IsEmpty(AppServices.ActSums.Accepted(groupAct))
                                    ? decimal.Zero
                                    : AppServices.Converter.ToDecimal(AppServices.ActSums.Accepted(groupAct)),
                                AppServices.Values.IsEmpty(AppServices.GroupSums.Accepted(group))
                                    ? decimal.Zero
                                    : AppServices.Converter.ToDecimal(AppServices.GroupSums.Accepted(group))));
                        AppServices.FieldValues.Set(AppServices.ActSums.Rejected(groupAct),
                            AppServices.Amounts.Subtract(
                                AppServices.Values.IsEmpty(AppServices.ActSums.Rejected(groupAct))
                                    ? decimal.Zero
                                    : AppServices.Converter.ToDecimal(AppServices.ActSums.Rejected(groupAct)),
                                AppServices.Values.IsEmpty(AppServices.GroupSums.Accepted(group))
                                    ? decimal.Zero
                                    : AppServices.Converter.ToDecimal(AppServices.GroupSums.Accepted(group))));
                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(groupAct));

                        // Routing to an outgoing account happens only for an MtrAccount whose flag
                        // converts to 1. An account that passes this test skips both type branches
                        // below; other accounts fall through to the "IES.MTR_SCHET_IN" or
                        // "IES.MTR_SCHET_CORRECT" linking.
                        mtrAccount = account as MtrAccount;
                        if (mtrAccount != null && AppServices.Numbers.ToInt(AppServices.MtrAccountFlags.Of(mtrAccount)) == 1) {
                            // The group's parent is taken as the patient record and loaded with
                            // all its columns and a wide set of paths. These include its cases
                            // with patient, doctor, services, diagnoses, directions, drugs,
                            // implants, item errors and expertises, plus the group and its owner,
                            // insurer, region, referral, policy and documents.
                            PatientRecord record = (PatientRecord)AppServices.GroupParents.GetParent(group);
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(CompareOperator.All));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Organization, new ContextKey("IES.OMS_SCHET"), Invoice.Patient }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Patient, new AllColumns() }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Patient, CaseDoctor.Position, new AllColumns() }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Patient, CaseDoctor.Specialty, new AllColumns() }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Group, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Group, ActGroup.Owner }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, new ContextKey("IES.OMS_SCHET_SLUCH"), CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.ServiceList, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Doctor, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Doctor, Physician.Position, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Doctor, Physician.Specialty, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Doctor, Physician.Department, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Doctor, Physician.Department, DepartmentRef.Organization, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Doctor, Physician.Department, DepartmentRef.Organization, OrganizationRef.Territory, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.ServiceList, new ContextKey("IES.OMS_SCHET_USL"), CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Insurer, InsurerRef.Territory }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Insurer, InsurerRef.Region, Column.Name }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { new ContextKey("IES.OMS_SCHET_ZAP"), PatientRecord.Policy }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { new ContextKey("IES.OMS_SCHET_ZAP"), PatientRecord.Documents }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Diagnoses, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Directions, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Drugs, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Implants, CompareOperator.All }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Region, RegionRef.Territory }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Referral, ReferralRef.Insurer, InsurerRef.Territory }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Referral, ReferralRef.Organization }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Referral, ReferralRef.Doctor }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Items, ReportItem.Errors }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Items, ReportItem.Expertises }));
                            AppServices.Includes.Add(AppServices.IncludeOptions.For(record),
                                new ConditionGroup(new Condition[] { Relation.Case, Act.Items, ReportItem.ErrorItems, ServiceItem.Expertise, ExpertiseRecord.Details }));
                            AppServices.EntityLoader.Load(record, false);
                            // Acceptance stops with a client warning only when the record has no
                            // policy or an empty policy number, and also no patient, document or
                            // insurer value; any one of those lets it continue. Because the batch
                            // is never run, nothing queued so far executes.
                            if (AppServices.InvoicePolicy.Of(record) == null
                                || AppServices.Values.IsEmpty(AppServices.PolicyNumber.Of(AppServices.InvoicePolicy.Of(record)))) {
                                if (AppServices.InvoicePatient.Of(record) == null
                                    && AppServices.Values.IsEmpty(AppServices.InvoiceDocument.Of(record))
                                    && AppServices.Values.IsEmpty(AppServices.InvoiceInsurer.Of(record))) {
                                    throw new ClientInformationException("Принятия вручную невозможно, неизвестно куда расскасировать!",
                                        "Принятие вручную", InformationIcon.Warning, null, null);
                                }
                            }

                            // A fresh routing cache, created with the argument 0, is passed to
                            // FindOrCreate together with the record, the incoming account and the
                            // batch. A null result raises the same warning as above.
                            Dictionary<RoutingKey, OutgoingAccount> routing = AppServices.CacheFactory.Create(0);
                            OutgoingAccount outgoingAccount = AppServices.OutgoingAccounts.FindOrCreate(record, mtrAccount, batch, routing);
                            if (outgoingAccount == null) {
                                throw new ClientInformationException("Принятия вручную невозможно, неизвестно куда расскасировать!",
                                    "Принятие вручную", InformationIcon.Warning, null, null);
                            }

                            // OutgoingCases.Add receives the record, the outgoing account and the
                            // batch. When the outgoing account is still new, a link entity joining
                            // the incoming account to it is created and queued as insert.
                            AppServices.OutgoingCases.Add(((ActEntry)record).Context, record, outgoingAccount, batch);
                            if (AppServices.EntityStore.IsNew(outgoingAccount)) {
                                OutgoingLink link = (OutgoingLink)AppServices.NewEntities.Create("IES.MTR_SCHET_OUT_LINK", true);
                                AppServices.OutgoingLinkSources.Set(link, mtrAccount);
                                AppServices.OutgoingLinkTargets.Set(link, outgoingAccount);
                                AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Insert(link));
                            }

                            // The outgoing account is reloaded with its organization and acts. Its
                            // total and accepted sums then grow by the group's total and accepted
                            // sums, with empty values counting as zero; for example, total 900
                            // plus a group total of 250 gives 1150.
                            AppServices.EntityReloader.Reload(outgoingAccount, new MessageList());
                            AppServices.Lists.Add(AppServices.IncludeOptions.For(outgoingAccount),
                                MedicalActResultTypes.AccountEntity.Organization);
                            AppServices.Lists.Add(AppServices.IncludeOptions.For(outgoingAccount),
                                MedicalActResultTypes.AccountEntity.Acts);
                            AppServices.EntityStore.Save(outgoingAccount);
                            AppServices.FieldValues.Set(AppServices.AccountSums.Total(outgoingAccount),
                                AppServices.Amounts.Add(
                                    AppServices.Values.IsEmpty(AppServices.AccountSums.Total(outgoingAccount))
                                        ? decimal.Zero
                                        : AppServices.Converter.ToDecimal(AppServices.AccountSums.Total(outgoingAccount)),
                                    AppServices.Values.IsEmpty(AppServices.GroupSums.Total(group))
                                        ? decimal.Zero
                                        : AppServices.Converter.ToDecimal(AppServices.GroupSums.Total(group))));
                            AppServices.FieldValues.Set(AppServices.AccountSums.Accepted(outgoingAccount),
                                AppServices.Amounts.Add(
                                    AppServices.Values.IsEmpty(AppServices.AccountSums.Accepted(outgoingAccount))
                                        ? decimal.Zero
                                        : AppServices.Converter.ToDecimal(AppServices.AccountSums.Accepted(outgoingAccount)),
                                    AppServices.Values.IsEmpty(AppServices.GroupSums.Accepted(group))
                                        ? decimal.Zero
                                        : AppServices.Converter.ToDecimal(AppServices.GroupSums.Accepted(group))));
                            // An update is queued only for an outgoing account that already
                            // existed; a new one gets no update queued here.
                            if (!AppServices.EntityStore.IsNew(outgoingAccount)) {
                                AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(outgoingAccount));
                            }
                        }
                        else if (AppServices.TextMatcher.Same(AppServices.AccountTypes.Of(account), "IES.MTR_SCHET_IN")) {
                            cursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Cases(group));
                            try {
                                while (AppServices.CursorSteps.Next(cursor)) {
                                    InvoiceCase invoiceCase = (InvoiceCase)cursor.Current;
                                    if (AppServices.InvoiceCaseLinks.SourceCase(invoiceCase) != null) {
                                        CaseRecord sourceRecord = (CaseRecord)AppServices.EntityRefs.Of(
                                            AppServices.InvoiceCaseLinks.SourceCase(invoiceCase));
                                        AppServices.CaseRecordLinks.SetInvoiceCase(sourceRecord,
                                            (InvoiceCase)AppServices.EntityRefs.Of(invoiceCase));
                                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(sourceRecord));
                                    }
                                    else {
                                        CaseRecord resultRecord = (CaseRecord)AppServices.NewEntities.Create("IES.SCHET_RESULTS", true);
                                        AppServices.CaseRecordLinks.SetSourceCase(resultRecord,
                                            (InvoiceCase)AppServices.EntityRefs.Of(invoiceCase));
                                        AppServices.ResultAccounts.Set(resultRecord, (ResultAccount)AppServices.EntityRefs.Of(account));
                                        AppServices.CaseRecordLinks.SetInvoiceCase(resultRecord,
                                            (InvoiceCase)AppServices.EntityRefs.Of(invoiceCase));
                                        AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Insert(resultRecord));
                                    }
                                }
                            }
                            finally {
                                if (cursor != null) {
                                    AppServices.Disposer.Dispose(cursor);
                                }
                            }
                        }
                        else if (AppServices.TextMatcher.Same(AppServices.AccountTypes.Of(account), "IES.MTR_SCHET_CORRECT")) {
                            cursor = AppServices.Enumerators.Get(AppServices.GroupMembers.Cases(group));
                            try {
                                while (AppServices.CursorSteps.Next(cursor)) {
                                    Act groupCase = (Act)cursor.Current;
                                    // For "IES.MTR_SCHET_CORRECT", each case needs a matching
                                    // "IES.SCHET_RESULTS" record. Its invoice case must be in a
                                    // group whose cases match this group's key, its original case
                                    // must equal this case's key or be null, and its account's
                                    // owner must match the incoming account's owner. The inner
                                    // collection uses LogicalOperator.Or, so either original-case
                                    // clause suffices.
                                    EntityQuery query = new EntityQuery("IES.SCHET_RESULTS");
                                    AppServices.Lists.Add(AppServices.QueryColumns.Of(query), new AllColumns());
                                    ParameterCollection filter = new ParameterCollection();
                                    AppServices.ParameterLists.Add(filter, new FilterClause(
                                        new ConditionGroup(new Condition[] { CaseRecord.InvoiceCaseLink, Act.Group, ActGroup.Cases }),
                                        new ValueCondition(AppServices.Keys.Box(AppServices.GroupKeys.Of(group)))));
                                    ParameterCollection caseFilter = new ParameterCollection(LogicalOperator.Or);
                                    AppServices.ParameterLists.Add(caseFilter, new FilterClause(
                                        new ConditionGroup(new Condition[] { CaseRecord.InvoiceCaseLink, Act.OriginalCase }),
                                        new ValueCondition(AppServices.Keys.Box(AppServices.CaseKeys.Of(groupCase)))));
                                    AppServices.ParameterLists.Add(caseFilter, new FilterClause(
                                        new ConditionGroup(new Condition[] { CaseRecord.InvoiceCaseLink, Act.OriginalCase }),
                                        new ValueCondition((ValueCondition)null)));
                                    AppServices.ParameterLists.Add(filter, caseFilter);
                                    AppServices.ParameterLists.Add(filter, new FilterClause(
                                        new ConditionGroup(new Condition[] { CaseRecord.InvoiceCaseLink, Act.Account, Relation.Organization, MedicalActResultTypes.AccountEntity.Owner }),
                                        new ValueCondition(AppServices.SqlValues.From(AppServices.EntityKeys.Get(AppServices.AccountOwners.Of(account))))));
                                    ((FilterableQuery)query).Filter = filter;
                                    ExecutionPlan results = AppServices.Queries.Run(query);
                                    // No match aborts the accept with a client warning. Updates
                                    // queued for earlier cases in the loop do not run, because the
                                    // batch is skipped.
                                    if (AppServices.ResultCounts.Of(results) == 0) {
                                        throw new ClientInformationException("Принятия вручную невозможно, не найден случай в основном счёте!",
                                            "Принятие вручную", InformationIcon.Warning, null, null);
                                    }

                                    // When there are several matches, only the first result is
                                    // repointed at this case and queued for update.
                                    CaseRecord mainRecord = (CaseRecord)AppServices.ResultItems.At(results, 0);
                                    AppServices.CaseRecordLinks.SetInvoiceCase(mainRecord,
                                        (InvoiceCase)AppServices.EntityRefs.Of(groupCase));
                                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Update(mainRecord));
                                }
                            }
                            finally {
                                if (cursor != null) {
                                    AppServices.Disposer.Dispose(cursor);
                                }
                            }
                        }
                    }
                }
                else if (AppServices.TextMatcher.Same(AppServices.ProcessNames.GetName(process), "ChangeReasonByHand")) {
                    // For a reason change, the expertise comes from this process's own lookup. The
                    // item gets its error list and reason-change link, and every existing error
                    // entry is queued for delete before one new entry is inserted.
                    ExpertiseRecord expertise = (ExpertiseRecord)AppServices.ProcessLookup.Find(process, "IES.EXPERTISE_ERROR");
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(actItem),
                        new ConditionGroup((CompareOperator)ReportItem.ErrorItems));
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(actItem),
                        new ConditionGroup((CompareOperator)ReportItem.ReasonChangeLink));
                    AppServices.EntityStore.Save(actItem);
                    cursor = AppServices.Enumerators.Get(AppServices.ItemErrorLists.Of(actItem));
                    ServiceItem changedError;
                    try {
                        while (AppServices.CursorSteps.Next(cursor)) {
                            ServiceItem oldError = (ServiceItem)cursor.Current;
                            AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Delete(oldError));
                        }
                    }
                    finally {
                        if (cursor != null) {
                            AppServices.Disposer.Dispose(cursor);
                        }
                    }

                    // A missing reason-change record is created, linked to the item and queued as
                    // insert; an existing one is queued as update. Either way it is then stamped
                    // with the current time, user and workplace.
                    if (AppServices.ReasonChanges.Of(actItem) == null) {
                        AppServices.ReasonChangeLinks.Set(actItem, (ReasonChange)AppServices.EntityFactory.Create(
                            ((ActEntry)actItem).Context, "IES.ITEM_CHANGE_REASON_BY_HAND", true));
                        AppServices.ProcessQueue.Enqueue(batch,
                            AppServices.Operations.Insert(AppServices.ReasonChanges.Of(actItem)));
                    }
                    else {
                        AppServices.ProcessQueue.Enqueue(batch,
                            AppServices.Operations.Update(AppServices.ReasonChanges.Of(actItem)));
                    }

                    AppServices.Fields.SetValue(AppServices.ReasonChangeDates.Of(AppServices.ReasonChanges.Of(actItem)),
                        AppServices.Clock.Now());
                    AppServices.ReasonChangeUsers.Set(AppServices.ReasonChanges.Of(actItem), AppServices.CurrentUser.Get());
                    AppServices.ReasonChangeWorkplaces.Set(AppServices.ReasonChanges.Of(actItem), AppServices.CurrentWorkplace.Get());
                    // The replacement error entry is created in the item's context and linked
                    // through EntityRef.Of to both the expertise and the item.
                    changedError = (ServiceItem)AppServices.EntityFactory.Create(((ActEntry)actItem).Context, "IES.ACT_ITEM_ERROR", true);
                    AppServices.ErrorExpertise.Set(changedError, EntityRef.Of<ExpertiseRecord>(expertise));
                    AppServices.ErrorItems.Set(changedError, EntityRef.Of<ReportItem>(actItem));
                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Insert(changedError));
                }
                else if (AppServices.TextMatcher.Same(AppServices.ProcessNames.GetName(process), "AddReasonByHand")) {
                    // Adding a reason keeps the existing error entries. Only the added-reason
                    // record and one new error entry are queued; the record is created or reused,
                    // then stamped with expertise, time, user and workplace.
                    AppServices.Includes.Add(AppServices.IncludeOptions.For(actItem),
                        new ConditionGroup((CompareOperator)ReportItem.AddedReasonLink));
                    AppServices.EntityStore.Save(actItem);
                    ExpertiseRecord expertise = (ExpertiseRecord)AppServices.ProcessLookup.Find(process, "IES.EXPERTISE_ERROR");
                    if (AppServices.AddedReasons.Of(actItem) == null) {
                        AppServices.AddedReasonLinks.Set(actItem, (AddedReason)AppServices.EntityFactory.Create(
                            ((ActEntry)actItem).Context, "IES.ITEM_ADD_REASON_BY_HAND", true));
                        AppServices.ProcessQueue.Enqueue(batch,
                            AppServices.Operations.Insert(AppServices.AddedReasons.Of(actItem)));
                    }
                    else {
                        AppServices.ProcessQueue.Enqueue(batch,
                            AppServices.Operations.Update(AppServices.AddedReasons.Of(actItem)));
                    }

                    AppServices.AddedReasonExpertise.Set(AppServices.AddedReasons.Of(actItem), EntityRef.Of<ExpertiseRecord>(expertise));
                    AppServices.Fields.SetValue(AppServices.AddedReasonDates.Of(AppServices.AddedReasons.Of(actItem)),
                        AppServices.Clock.Now());
                    AppServices.AddedReasonUsers.Set(AppServices.AddedReasons.Of(actItem), AppServices.CurrentUser.Get());
                    AppServices.AddedReasonWorkplaces.Set(AppServices.AddedReasons.Of(actItem), AppServices.CurrentWorkplace.Get());
                    // As in the reason change, the new error entry points at both the expertise
                    // and the item before it is queued as insert.
                    ServiceItem addedError = (ServiceItem)AppServices.EntityFactory.Create(((ActEntry)actItem).Context, "IES.ACT_ITEM_ERROR", true);
                    AppServices.ErrorExpertise.Set(addedError, EntityRef.Of<ExpertiseRecord>(expertise));
                    AppServices.ErrorItems.Set(addedError, EntityRef.Of<ReportItem>(actItem));
                    AppServices.ProcessQueue.Enqueue(batch, AppServices.Operations.Insert(addedError));
                }

                // The batch runs only here, after whichever branch ran. The response is then built
                // from this handler and the process target and written to output.
                AppServices.ProcessRunner.Run(batch);
                AppServices.ResponseWriter.Write(output, process,
                    AppServices.ResultBuilder.Build(this, (ActEntry)AppServices.ProcessTargets.Get(process)));
            }
            finally {
                // This runs on success and on every exception raised after the try was entered,
                // using the same account id as the acquire.
                AccountActionHandler.Locks.Release((Guid)AppServices.EntityIds.GetId(account));
            }
        }
    }
}
