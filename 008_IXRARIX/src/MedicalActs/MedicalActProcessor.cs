/*
 * Opens or closes a single medical act, or every act in a batch, and carries the money effects of
 * that change down to each case's group, the group's records, an optional linked target group and
 * the owning accounts. ProcessMedicalAct is the single entry point. For one act it loads a wide
 * set of field paths, locks the act and flips its closed flag and date. It then walks the act's
 * cases and, for each one, calls UpdateGroupAmounts, ApplyActRecords or RemoveActRecords, and
 * UpdateAccountTotals. For a batch it reruns the same process once per act with a fixed action
 * name and then flips the batch's own flag. Closing adds amounts and builds act records, while
 * opening subtracts or resets them and removes those records; GetDecimal is the shared reader that
 * turns any missing value into zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RaldaVia.Common;
using MedicalAct = MedicalActRequestTypes.MedicalAct;
using ReferenceAct = ActCatalog.MedicalAct;
using AccountEntity = MedicalActResultTypes.AccountEntity;

namespace MedicalActs
{
    /// <summary>
    /// Reacts only to processes named OpenOrCloseMedicalActProcess. All results are attached to the
    /// process through AppServices.OutputItems.Add, and the output parameter is not written. Any
    /// other process name or target type falls through both branches and does nothing.
    /// </summary>
    internal class MedicalActProcessor : ProcessHandler
    {
        /// <summary>
        /// Has two branches chosen by the runtime type of the process target: a MedicalAct is
        /// processed in place, and a MedicalActBatch fans out into one nested run per act. The
        /// single-act branch returns early, with no save and no output, when the act is already in
        /// the requested state.
        /// </summary>
        public override void ProcessMedicalAct( Process process, ProcessOutput output )
        {
            // Both the name check and the type test must pass. The target is fetched again on the
            // next line and cast, so the type test here is what makes that cast valid.
            if ( AppServices.TextMatcher.Matches( AppServices.ProcessNames.GetName( process ), "OpenOrCloseMedicalActProcess" ) && AppServices.ProcessTargets.GetTarget( process ) is MedicalAct )
            {
                var act = (MedicalAct) AppServices.ProcessTargets.GetTarget( process );
                // These are direct unboxing casts, so each parameter must be present and must have
                // exactly this type, or the cast throws before any work is done.
                var action = (string) AppServices.ProcessLookup.GetParameter( process, "Action" );
                var confirmDate = (DateTime) AppServices.ProcessLookup.GetParameter( process, "ConfirmDate" );
                var lightMode = (bool) AppServices.ProcessLookup.GetParameter( process, "LightCloseOrOpenMedicalActFeature" );
                // DateTime.MinValue stands for "no date given". It is replaced with today's date
                // so that a close always records a real date in ClosedOn.
                if ( AppServices.DateChecks.AreEqual( confirmDate, DateTime.MinValue ) )
                {
                    confirmDate = AppServices.Clock.Today();
                }
                // Only these two action names do anything. Any other action on a single act leaves
                // it unloaded, unlocked and unchanged, and produces no output.
                if ( AppServices.TextMatcher.Matches( action, "CloseMedicalActProcess" ) || AppServices.TextMatcher.Matches( action, "OpenMedicalActProcess" ) )
                {
                    // The list is filled with plain fields and multi-step paths and then passed
                    // with the act to ActLoader.Load. The paths run from the act through its cases
                    // into entries, records, groups, linked source records and accounts, which
                    // covers the values the loop below reads and writes.
                    var fields = new MessageList();
                    AppServices.FieldLists.Add( fields, CompareOperator.Key );
                    AppServices.FieldLists.Add( fields, MedicalAct.Owner );
                    AppServices.FieldLists.Add( fields, MedicalAct.Period );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Owner, AccountEntity.Number } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Contract, ReferenceAct.Name } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CompareOperator.Key } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Patient, PatientRecord.Person, PersonRecord.Policy } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Organization, ReferenceAct.Code, Classifier.Code } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Organization, ReferenceAct.Title, Division.Name } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Department, Classifier.Code } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Kind } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Reason } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Comment } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, Act.Deduction } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, Act.Penalty } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, Act.Invoiced } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, Act.Paid } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, Act.Accepted } ) );
                    // Paths that pass through the IXRARIX.OMS_SCHET_SLUCH context key then step
                    // via TargetRecord.Source. This is the same route that EntityPaths.Resolve
                    // follows for the territory check inside the case loop.
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.Number } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.Date } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.Kind } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.Status } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.Penalty } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.Deduction } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.Comment } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.Records } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.AccountLink, AccountReference.Account, AccountEntity.State } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.AccountLink, AccountReference.Account, AccountEntity.Total } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.AccountLink, AccountReference.Account, AccountEntity.Paid } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.AccountLink, AccountReference.Account, AccountEntity.Deducted } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.AccountLink, AccountReference.Account, AccountEntity.Refused } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Record, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Group, ActGroup.AccountLink, AccountReference.Account, AccountEntity.Partial } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Entries, CaseEntry.Result, RecordFields.Status } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Details, CompareOperator.Key } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Details, CompareOperator.Key } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Code } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Number } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Date } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Total } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Status } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Penalty } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Deduction } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.CaseNumber } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Comment } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.AccountLink, AccountReference.Account, AccountEntity.Number } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, Act.Account, AccountReference.Account, AccountEntity.Number } ) );
                    // These IXRARIX.MTR_SCHET_OUT paths end at OutgoingAccount.Bill, the same path
                    // resolved later when a case whose account is an OutgoingAccount is closed.
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.AccountLink, AccountReference.Account, new ContextKey( "IXRARIX.MTR_SCHET_OUT" ), OutgoingAccount.Bill } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, Act.Account, AccountReference.Account, new ContextKey( "IXRARIX.MTR_SCHET_OUT" ), OutgoingAccount.Bill } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Paid } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Accepted } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Refused } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Partial } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Deduction } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Penalty } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Date } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Invoiced } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.State } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Expertise, ActRecord.Kind } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Expertise, ActRecord.Comment } ) );
                    // This path reaches the account territory's CloseInfo.Date. The territory
                    // check in the non-light loop resolves the same route, stopping at the
                    // territory itself.
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Records, new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Account, AccountReference.Account, AccountEntity.Territory, CloseInfo.Date } ) );
                    AppServices.PathLists.Add( fields, new ConditionGroup( new Condition[] { MedicalAct.Cases, CaseData.Group, ActGroup.Extra } ) );
                    // The order here is load first, then lock. Every state check and write below
                    // happens after the lock is taken with ReadUncommitted isolation.
                    AppServices.ActLoader.Load( act, fields );
                    AppServices.ActLocker.Lock( act, true, true, IsolationLevel.ReadUncommitted );
                    if ( AppServices.TextMatcher.Matches( action, "CloseMedicalActProcess" ) )
                    {
                        // Closing an act that is already closed is a no-op. The method returns
                        // before any case is touched, so nothing is saved and no change notice is
                        // emitted. A null Closed flag counts as not closed.
                        if ( !AppServices.NullChecks.IsNull( AppServices.ActFlags.Closed( act ) ) && AppServices.Flags.IsTrue( AppServices.ActFlags.Closed( act ) ) )
                        {
                            return;
                        }
                        // The flag and the date are written before the case loop. They are
                        // persisted together with all case changes by the single EntityStore.Save
                        // call after the loop.
                        AppServices.FlagWriter.Set( AppServices.ActFlags.Closed( act ), true );
                        AppServices.DateWriter.Set( AppServices.ActDates.ClosedOn( act ), confirmDate );
                    }
                    else if ( AppServices.TextMatcher.Matches( action, "OpenMedicalActProcess" ) )
                    {
                        // Opening an act that is not closed (flag null or false) is a no-op and
                        // returns before any changes are made.
                        if ( AppServices.NullChecks.IsNull( AppServices.ActFlags.Closed( act ) ) || !AppServices.Flags.IsTrue( AppServices.ActFlags.Closed( act ) ) )
                        {
                            return;
                        }
                        AppServices.FlagWriter.Set( AppServices.ActFlags.Closed( act ), false );
                        // Clears ClosedOn rather than writing a date; confirmDate is not used on
                        // the open path.
                        AppServices.FieldReset.Clear( AppServices.ActDates.ClosedOn( act ), true );
                    }

                    var cases = (CaseList) AppServices.EntityValues.Get( act, MedicalAct.Cases );
                    // Indexes the first element of the settings cache, so at least one
                    // InsuranceSource settings record must exist. The same settings object drives
                    // every case in the loop.
                    var settings = ( (RecordCacheBase<string, InsuranceSource.Settings>) SettingsCache.EmptyCast ).GetValues()[0];
                    // checkDeduction is true when StrictCheck is null or false. In that case,
                    // closing compares each case's amount against its group's Paid value and
                    // throws if the amount is smaller.
                    var checkDeduction = AppServices.NullChecks.IsNull( AppServices.SourceSettings.StrictCheck( settings ) )
                        || !AppServices.Flags.IsTrue( AppServices.SourceSettings.StrictCheck( settings ) );
                    // A HashSet, so an account shared by many cases gets a single change notice at
                    // the end, however many times its totals were adjusted.
                    var changedAccounts = new HashSet<AccountEntity>();
                    // Every enumerator in this file is opened through AppServices.Enumerators and
                    // released through AppServices.Disposer in a finally block. A throw from the
                    // checks inside the loop still releases it.
                    IEnumerator<ActEntry> caseEnumerator = AppServices.Enumerators.Open( cases );
                    try
                    {
                        while ( AppServices.Enumerators.MoveNext( caseEnumerator ) )
                        {
                            var caseData = (CaseData) caseEnumerator.Current;
                            // Light mode skips this territory check and also the outgoing-account
                            // check further down. Both are the checks that can abort the whole act
                            // with an exception.
                            if ( !lightMode )
                            {
                                // Walks the records of the case's group, not the case's own
                                // entries. A single record with a resolvable territory on its
                                // source account aborts the act.
                                IEnumerator<ActEntry> entryEnumerator = AppServices.Enumerators.Open( AppServices.GroupItems.Entries( AppServices.CaseGroups.Of( caseData ) ) );
                                try
                                {
                                    while ( AppServices.Enumerators.MoveNext( entryEnumerator ) )
                                    {
                                        // The path goes record, then IXRARIX.OMS_SCHET_SLUCH, then
                                        // Source, then Account, then Territory. Any non-null
                                        // territory throws, and because the throw happens before
                                        // Save, none of the changes made to the act so far are
                                        // saved here.
                                        if ( AppServices.EntityPaths.Resolve( (Act) entryEnumerator.Current, new ConditionGroup( new Condition[] { new ContextKey( "IXRARIX.OMS_SCHET_SLUCH" ), TargetRecord.Source, Act.Account, AccountReference.Account, AccountEntity.Territory } ) ) != null )
                                        {
                                            throw new Exception( "Ошибка акта! В акте присутствуют случаи раскассированные в закрытые счета на другие территории" );
                                        }
                                    }
                                }
                                finally
                                {
                                    if ( entryEnumerator != null )
                                    {
                                        AppServices.Disposer.Release( entryEnumerator );
                                    }
                                }
                            }

                            // The account comes from the group's own account link when it has one;
                            // otherwise it comes from the first group record's account link. With
                            // neither, account stays null.
                            AccountEntity account = null;
                            ActGroup group = AppServices.CaseGroups.Of( caseData );
                            ActGroup targetGroup = null;
                            if ( AppServices.AccountLinks.Get( group ) != null )
                            {
                                account = AppServices.AccountCasts.ToAccount( AppServices.AccountLinks.Get( group ) );
                            }
                            else if ( AppServices.Collections.Count( AppServices.GroupItems.Entries( group ) ) > 0 )
                            {
                                account = AppServices.AccountCasts.ToAccount( AppServices.ActAccountLinks.Get( (Act) AppServices.CollectionItems.At( AppServices.GroupItems.Entries( group ), 0 ) ) );
                            }
                            // Adds the five money fields to the account's field list and refreshes
                            // it, so the reads in UpdateAccountTotals see current Partial,
                            // Refused, Deducted, Paid and Total values.
                            AppServices.FieldLists.Add( AppServices.EntityFields.Of( account ), AccountEntity.Partial );
                            AppServices.FieldLists.Add( AppServices.EntityFields.Of( account ), AccountEntity.Refused );
                            AppServices.FieldLists.Add( AppServices.EntityFields.Of( account ), AccountEntity.Deducted );
                            AppServices.FieldLists.Add( AppServices.EntityFields.Of( account ), AccountEntity.Paid );
                            AppServices.FieldLists.Add( AppServices.EntityFields.Of( account ), AccountEntity.Total );
                            AppServices.EntityStore.Refresh( account, false );
                            // A target group is only looked for when the account is a CaseAccount.
                            // It is used only if the first group record is a TargetRecord with a
                            // linked record and the TransferToTarget setting is true. In every
                            // other case targetGroup stays null, and every mirror step below is
                            // skipped.
                            if ( account is CaseAccount )
                            {
                                var target = AppServices.CollectionItems.At( AppServices.GroupItems.Entries( group ), 0 ) as TargetRecord;
                                if ( target != null && AppServices.TargetLinks.Linked( target ) != null && AppServices.Flags.IsTrue( AppServices.SourceSettings.TransferToTarget( settings ) ) )
                                {
                                    // The target group is the linked record of the first group
                                    // record, cast to a group. Its account money paths are added
                                    // and refreshed for the same reason as the account above.
                                    targetGroup = AppServices.GroupCasts.ToGroup( AppServices.TargetLinks.Linked( target ) );
                                    AppServices.PathLists.Add( AppServices.EntityFields.Of( targetGroup ), new ConditionGroup( new Condition[] { ActGroup.AccountLink, AccountReference.Account, AccountEntity.Partial } ) );
                                    AppServices.PathLists.Add( AppServices.EntityFields.Of( targetGroup ), new ConditionGroup( new Condition[] { ActGroup.AccountLink, AccountReference.Account, AccountEntity.Refused } ) );
                                    AppServices.PathLists.Add( AppServices.EntityFields.Of( targetGroup ), new ConditionGroup( new Condition[] { ActGroup.AccountLink, AccountReference.Account, AccountEntity.Deducted } ) );
                                    AppServices.PathLists.Add( AppServices.EntityFields.Of( targetGroup ), new ConditionGroup( new Condition[] { ActGroup.AccountLink, AccountReference.Account, AccountEntity.Paid } ) );
                                    AppServices.PathLists.Add( AppServices.EntityFields.Of( targetGroup ), new ConditionGroup( new Condition[] { ActGroup.AccountLink, AccountReference.Account, AccountEntity.Total } ) );
                                    AppServices.EntityStore.Refresh( targetGroup, false );
                                }
                            }

                            // skip is true when the act kind's code text contains "Claim". It
                            // reads only the act, so it has the same value for every case. When
                            // true, it suppresses the amount updates and account totals but not
                            // the record creation or removal.
                            bool skip = false;
                            if ( !AppServices.NullChecks.IsNull( AppServices.KindCodes.Code( AppServices.ActKinds.Of( act ) ) ) )
                            {
                                skip = AppServices.TextSearch.Contains( AppServices.TextValues.ToText( AppServices.KindCodes.Code( AppServices.ActKinds.Of( act ) ) ), "Claim" );
                            }
                            // The act's current operation number picks the OperationType. That
                            // type selects which case field holds the amount and, inside the
                            // helpers, which group and record field is adjusted and which entries
                            // match.
                            var operationType = (OperationType) AppServices.Numbers.ToInt( AppServices.ActOperations.Current( act ) );
                            var amountField = AppServices.OperationFields.Amount( operationType );

                            // Enters the close branch when the action is close and either the case
                            // has a value in the operation's amount field, or a chained condition
                            // holds. That condition is: the act's operation is nonzero, the case's
                            // previous operation is exactly one lower, and the case deduction is
                            // negative. Example: act operation 2, previous 1 and deduction -50
                            // qualify even with no amount. A close that meets neither condition
                            // falls to the else branch together with every open.
                            if ( AppServices.TextMatcher.Matches( action, "CloseMedicalActProcess" )
                                && ( AppServices.EntityValues.Get( caseData, amountField ) != null
                                    || AppServices.Numbers.ToInt( AppServices.ActOperations.Current( act ) ) != 0
                                        && !AppServices.NullChecks.IsNull( AppServices.CaseOperations.Previous( caseData ) )
                                        && AppServices.Numbers.ToInt( AppServices.CaseOperations.Previous( caseData ) ) == AppServices.Numbers.ToInt( AppServices.ActOperations.Current( act ) ) - 1
                                        && !AppServices.NullChecks.IsNull( AppServices.CaseDeductions.Of( caseData ) )
                                        && AppServices.Decimals.IsLess( AppServices.DecimalValues.Read( AppServices.CaseDeductions.Of( caseData ) ), decimal.Zero ) ) )
                            {
                                // Only a decimal amount is compared. A case amount of any other
                                // type, or none, skips the check. Example: amount 100 against
                                // group Paid 150 throws, while 150 against 150 passes because the
                                // test is strictly less.
                                if ( checkDeduction )
                                {
                                    var acceptedAmount = AppServices.EntityValues.Get( caseData, amountField );
                                    if ( acceptedAmount is decimal amount )
                                    {
                                        if ( AppServices.Decimals.IsLess( amount, AppServices.DecimalValues.Read( AppServices.GroupAmounts.Paid( group ) ) ) )
                                        {
                                            // The message is filled with the group's CaseNumber,
                                            // so the failing case can be identified. Throwing here
                                            // aborts the act before Save.
                                            throw new Exception( AppServices.TextFormat.Format( "Ошибка закрытия акта! В случае сумма принятая к оплате меньше Удержания по акту.(Законченный случай номер {0})",
                                                AppServices.EntityText.Get( AppServices.CaseGroups.Of( caseData ), ActGroup.CaseNumber ) ) );
                                        }
                                    }
                                }
                                if ( !skip )
                                {
                                    // Nonzero operations go through UpdateGroupAmounts, which adds
                                    // the case amount to the group. Operation 0 is handled inline
                                    // below using the case's AcceptedSum.
                                    if ( AppServices.Numbers.ToInt( AppServices.ActOperations.Current( act ) ) != 0 )
                                    {
                                        UpdateGroupAmounts( caseData, group, targetGroup, false, settings, operationType );
                                    }
                                    else
                                    {
                                        // Example for operation 0: invoiced 1000 and m 200 give
                                        // Accepted 200, Paid 800 and Deducted 200. These are
                                        // absolute writes, not increments, so repeating them gives
                                        // the same result.
                                        var m = GetDecimal( caseData, CaseData.AcceptedSum );
                                        AppServices.FieldWriter.Set( AppServices.GroupAmounts.Accepted( group ), m );
                                        AppServices.FieldWriter.Set( AppServices.GroupAmounts.Paid( group ), AppServices.Arithmetic.Subtract( AppServices.DecimalValues.Read( AppServices.GroupAmounts.Invoiced( group ) ), m ) );
                                        AppServices.FieldWriter.Set( AppServices.GroupAmounts.Deducted( group ), m );
                                        // The target group takes the same accepted value, and its
                                        // Paid and Deducted are copied from the group just
                                        // written, so both stay equal.
                                        if ( targetGroup != null )
                                        {
                                            AppServices.FieldWriter.Set( AppServices.GroupAmounts.Accepted( targetGroup ), m );
                                            AppServices.FieldWriter.Set( AppServices.GroupAmounts.Paid( targetGroup ), AppServices.DecimalValues.Read( AppServices.GroupAmounts.Paid( group ) ) );
                                            AppServices.FieldWriter.Set( AppServices.GroupAmounts.Deducted( targetGroup ), AppServices.DecimalValues.Read( AppServices.GroupAmounts.Deducted( group ) ) );
                                        }

                                        // Only the first entry that is active and has operation 0
                                        // is updated. Later matching entries are left alone, and
                                        // if none matches, only the group fields change.
                                        var entry = ( (IEnumerable<ActEntry>) AppServices.CaseEntries.Of( caseData ) ).FirstOrDefault( x =>
                                            AppServices.Flags.IsTrue( AppServices.EntryStates.IsActive( (CaseEntry) x ) ) && AppServices.Numbers.ToInt( AppServices.EntryOperations.Of( (CaseEntry) x ) ) == 0 ) as CaseEntry;
                                        if ( entry != null && AppServices.EntryRecords.Of( entry ) != null )
                                        {
                                            AppServices.FieldWriter.Set( AppServices.RecordAmounts.Accepted( AppServices.EntryRecords.Of( entry ) ), m );
                                            // Same formula as for the group, applied to the
                                            // entry's record: Paid is the record's Invoiced minus
                                            // m, and Deducted is m.
                                            AppServices.FieldWriter.Set( AppServices.RecordAmounts.Paid( AppServices.EntryRecords.Of( entry ) ), AppServices.Arithmetic.Subtract( AppServices.DecimalValues.Read( AppServices.RecordAmounts.Invoiced( AppServices.EntryRecords.Of( entry ) ) ), m ) );
                                            AppServices.FieldWriter.Set( AppServices.RecordAmounts.Deducted( AppServices.EntryRecords.Of( entry ) ), m );
                                        }
                                    }
                                }
                                // Links this case to the group. The open branch clears this link
                                // only if it still points at this same case.
                                AppServices.GroupCaseWriter.Set( group, caseData );
                                if ( account is CaseAccount )
                                {
                                    // CaseAccount and OutgoingAccount both build act records. Any
                                    // other account type, or a null account, builds none.
                                    ApplyActRecords( act, account, caseData, group, targetGroup, operationType );
                                }
                                else if ( account is OutgoingAccount )
                                {
                                    // A resolved Bill value of 0 on the outgoing account means the
                                    // case cannot be closed here. The check is skipped in light
                                    // mode, and the throw aborts the whole act before Save.
                                    if ( (int) AppServices.EntityPaths.Resolve( account, new ConditionGroup( new Condition[] { new ContextKey( "IXRARIX.MTR_SCHET_OUT" ), OutgoingAccount.Bill } ) ) == 0 && !lightMode )
                                    {
                                        throw new Exception( AppServices.TextFormat.Format( "Ошибка закрытия акта! Случай уже перемещен в исходящий счет. (Случай номер {0})",
                                            AppServices.EntityText.Get( AppServices.CaseGroups.Of( caseData ), ActGroup.CaseNumber ) ) );
                                    }
                                    ApplyActRecords( act, account, caseData, group, targetGroup, operationType );
                                }
                            }
                            else
                            {
                                // Reverses the close branch. Nonzero operations subtract the case
                                // amount through UpdateGroupAmounts with reverse set to true, and
                                // operation 0 resets amounts to their open state.
                                if ( !skip )
                                {
                                    if ( AppServices.Numbers.ToInt( AppServices.ActOperations.Current( act ) ) != 0 )
                                    {
                                        UpdateGroupAmounts( caseData, group, targetGroup, true, settings, operationType );
                                    }
                                    else
                                    {
                                        // Resetting for operation 0 gives Accepted 0, Paid equal
                                        // to Invoiced and Deducted 0. Example: invoiced 1000 gives
                                        // Paid 1000 whatever the close had written.
                                        AppServices.FieldWriter.Set( AppServices.GroupAmounts.Accepted( group ), decimal.Zero );
                                        AppServices.FieldWriter.Set( AppServices.GroupAmounts.Paid( group ), AppServices.DecimalValues.Read( AppServices.GroupAmounts.Invoiced( group ) ) );
                                        AppServices.FieldWriter.Set( AppServices.GroupAmounts.Deducted( group ), decimal.Zero );
                                        if ( targetGroup != null )
                                        {
                                            // Mirrors the reset onto the target group, copying
                                            // Paid from the group so the two stay equal.
                                            AppServices.FieldWriter.Set( AppServices.GroupAmounts.Accepted( targetGroup ), decimal.Zero );
                                            AppServices.FieldWriter.Set( AppServices.GroupAmounts.Paid( targetGroup ), AppServices.DecimalValues.Read( AppServices.GroupAmounts.Paid( group ) ) );
                                            AppServices.FieldWriter.Set( AppServices.GroupAmounts.Deducted( targetGroup ), decimal.Zero );
                                        }

                                        var entry = ( (IEnumerable<ActEntry>) AppServices.CaseEntries.Of( caseData ) ).FirstOrDefault( x =>
                                            AppServices.Flags.IsTrue( AppServices.EntryStates.IsActive( (CaseEntry) x ) ) && AppServices.Numbers.ToInt( AppServices.EntryOperations.Of( (CaseEntry) x ) ) == 0 ) as CaseEntry;
                                        // The record reset here checks both the entry and that
                                        // the entry has a record.
                                        if ( entry != null && AppServices.EntryRecords.Of( entry ) != null )
                                        {
                                            // The record is reset with the same three values as
                                            // the group: Accepted 0, Paid equal to its Invoiced,
                                            // and Deducted 0.
                                            AppServices.FieldWriter.Set( AppServices.RecordAmounts.Accepted( AppServices.EntryRecords.Of( entry ) ), decimal.Zero );
                                            AppServices.FieldWriter.Set( AppServices.RecordAmounts.Paid( AppServices.EntryRecords.Of( entry ) ), AppServices.DecimalValues.Read( AppServices.RecordAmounts.Invoiced( AppServices.EntryRecords.Of( entry ) ) ) );
                                            AppServices.FieldWriter.Set( AppServices.RecordAmounts.Deducted( AppServices.EntryRecords.Of( entry ) ), decimal.Zero );
                                            var linked = AppServices.EntryRecords.Of( entry ) as TargetRecord;
                                            // The record's linked record is reset only when it is
                                            // a TargetRecord with a link and TransferToTarget is
                                            // on. This does not depend on targetGroup having been
                                            // found.
                                            if ( linked != null && AppServices.TargetLinks.Linked( linked ) != null && AppServices.Flags.IsTrue( AppServices.SourceSettings.TransferToTarget( settings ) ) )
                                            {
                                                AppServices.FieldWriter.Set( AppServices.RecordAmounts.Accepted( AppServices.TargetLinks.Linked( linked ) ), decimal.Zero );
                                                AppServices.FieldWriter.Set( AppServices.RecordAmounts.Paid( AppServices.TargetLinks.Linked( linked ) ), AppServices.DecimalValues.Read( AppServices.RecordAmounts.Paid( AppServices.EntryRecords.Of( entry ) ) ) );
                                            }
                                        }
                                    }
                                }
                                // Clears the group's case link only when it still points at this
                                // case, compared by id. A link to another case is left in place.
                                if ( AppServices.GroupCaseReader.Get( group ) != null && AppServices.Objects.AreEqual( AppServices.Ids.Of( AppServices.GroupCaseReader.Get( group ) ), AppServices.Ids.Of( caseData ) ) )
                                {
                                    AppServices.GroupCaseWriter.Set( group, null );
                                }
                                if ( account is CaseAccount )
                                {
                                    // Both account kinds remove the records the close built. An
                                    // OutgoingAccount also sets its group's Transfer state back to
                                    // 0, undoing the 1 written on close.
                                    RemoveActRecords( caseData, group, act, operationType );
                                }
                                else if ( account is OutgoingAccount )
                                {
                                    RemoveActRecords( caseData, group, act, operationType );
                                    AppServices.IntWriter.Set( AppServices.GroupStates.Transfer( group ), 0 );
                                }
                            }

                            // Payment state is written unless the account is an Invoice and the
                            // InvoiceStatus setting is not true. A null account is not an Invoice,
                            // so its group is still updated.
                            if ( !( account is Invoice ) || AppServices.Flags.IsTrue( AppServices.SourceSettings.InvoiceStatus( settings ) ) )
                            {
                                // State 1 when Paid equals Invoiced, 2 when Paid is zero, and 3
                                // otherwise. The equality test comes first, so Invoiced 0 with
                                // Paid 0 gives 1, not 2. Example: Invoiced 1000 and Paid 400 give
                                // 3.
                                if ( AppServices.Decimals.AreEqual( AppServices.DecimalValues.Read( AppServices.GroupAmounts.Paid( group ) ), AppServices.DecimalValues.Read( AppServices.GroupAmounts.Invoiced( group ) ) ) )
                                {
                                    AppServices.IntWriter.Set( AppServices.GroupStates.Payment( group ), 1 );
                                }
                                else if ( AppServices.Decimals.AreEqual( AppServices.DecimalValues.Read( AppServices.GroupAmounts.Paid( group ) ), decimal.Zero ) )
                                {
                                    AppServices.IntWriter.Set( AppServices.GroupStates.Payment( group ), 2 );
                                }
                                else
                                {
                                    AppServices.IntWriter.Set( AppServices.GroupStates.Payment( group ), 3 );
                                }
                            }
                            if ( targetGroup != null )
                            {
                                // The target group copies the group's payment state and gets its
                                // own change notice. Notices are added once per case that shares
                                // the target group, with no dedupe.
                                AppServices.IntWriter.Set( AppServices.GroupStates.Payment( targetGroup ), AppServices.Numbers.ToInt( AppServices.GroupStates.Payment( group ) ) );
                                AppServices.OutputItems.Add( process, AppServices.ChangeNotices.For( targetGroup ) );
                            }
                            // Only a close onto an OutgoingAccount marks Transfer as 1. This runs
                            // for a close even when the close condition above failed and the else
                            // branch ran.
                            if ( account is OutgoingAccount && AppServices.TextMatcher.Matches( action, "CloseMedicalActProcess" ) )
                            {
                                AppServices.IntWriter.Set( AppServices.GroupStates.Transfer( group ), 1 );
                            }

                            if ( !skip )
                            {
                                // GetDecimal returns 0 for any of the three case sums that is
                                // missing, so a case with no sums leaves the account totals
                                // unchanged.
                                var m = GetDecimal( caseData, CaseData.AcceptedSum );
                                var mn = GetDecimal( caseData, CaseData.RefusedSum );
                                var sum = GetDecimal( caseData, CaseData.PartialSum );

                                // The sign is -1 for close and +1 for open. UpdateAccountTotals
                                // subtracts the signed amount from Paid, Refused and Partial and
                                // adds it to Total, so closing raises the first three and lowers
                                // Total.
                                int t = AppServices.TextMatcher.Matches( action, "CloseMedicalActProcess" ) ? -1 : 1;
                                UpdateAccountTotals( account, m, mn, sum, t, AppServices.Flags.IsTrue( AppServices.SourceSettings.RecalculateTotals( settings ) ) );
                                changedAccounts.Add( account );
                                // The target group's own account gets the same adjustment, which
                                // requires both a target group and an account link on it.
                                if ( targetGroup != null && AppServices.AccountLinks.Get( targetGroup ) != null )
                                {
                                    var ll = AppServices.AccountCasts.ToAccount( AppServices.AccountLinks.Get( targetGroup ) );
                                    UpdateAccountTotals( ll, m, mn, sum, t, AppServices.Flags.IsTrue( AppServices.SourceSettings.RecalculateTotals( settings ) ) );
                                    changedAccounts.Add( ll );
                                }
                            }
                        }
                    }
                    finally
                    {
                        if ( caseEnumerator != null )
                        {
                            AppServices.Disposer.Release( caseEnumerator );
                        }
                    }
                    // Only the act's save decides whether the act notice is emitted. Account
                    // notices are added regardless of the save's result.
                    if ( AppServices.EntityStore.Save( act, true ) )
                    {
                        AppServices.OutputItems.Add( process, AppServices.ChangeNotices.For( act ) );
                    }
                    foreach ( var changedAccount in changedAccounts )
                    {
                        AppServices.OutputItems.Add( process, AppServices.ChangeNotices.For( changedAccount ) );
                    }
                }
            }
            else if ( AppServices.TextMatcher.Matches( AppServices.ProcessNames.GetName( process ), "OpenOrCloseMedicalActProcess" ) && AppServices.ProcessTargets.GetTarget( process ) is MedicalActBatch )
            {
                // The batch branch reads the same three parameters, with the same unboxing
                // requirement, but does not check the action name.
                var Action = (string) AppServices.ProcessLookup.GetParameter( process, "Action" );
                var ConfirmDate = (DateTime) AppServices.ProcessLookup.GetParameter( process, "ConfirmDate" );
                var LightCloseOrOpenMedicalActFeature = (bool) AppServices.ProcessLookup.GetParameter( process, "LightCloseOrOpenMedicalActFeature" );
                // The substituted date is used only on the close path. Opening passes
                // DateTime.MinValue to each nested run.
                if ( AppServices.DateChecks.AreEqual( ConfirmDate, DateTime.MinValue ) )
                {
                    ConfirmDate = AppServices.Clock.Today();
                }
                var source = (MedicalActBatch) AppServices.ProcessTargets.GetTarget( process );

                // Only the Acts collection is loaded for the batch. Each act's own fields are
                // loaded by its nested run.
                AppServices.FieldLists.Add( AppServices.EntityFields.Of( source ), MedicalActBatch.Acts );
                AppServices.BatchLoader.Load( source );

                // Any action other than OpenMedicalActProcess, including an unrecognized one,
                // takes the close path below.
                if ( AppServices.TextMatcher.Matches( Action, "OpenMedicalActProcess" ) )
                {
                    IEnumerator<ActEntry> acts = AppServices.Enumerators.Open( AppServices.BatchActs.Of( source ) );
                    try
                    {
                        while ( AppServices.Enumerators.MoveNext( acts ) )
                        {
                            var batchAct = (MedicalAct) acts.Current;
                            // Each act runs as its own nested process with the plain action name
                            // and the light-mode flag. Its result is added to this process's
                            // output, and an exception from any act stops the loop before the
                            // batch flag is written.
                            AppServices.OutputItems.Add( process, AppServices.ActProcessRunner.Run( batchAct, "OpenMedicalActProcess", DateTime.MinValue, LightCloseOrOpenMedicalActFeature ) );
                        }
                    }
                    finally
                    {
                        if ( acts != null )
                        {
                            AppServices.Disposer.Release( acts );
                        }
                    }
                    // The batch flag and date change only after every act has been processed, and
                    // they are set whatever each nested run decided.
                    AppServices.FlagWriter.Set( AppServices.BatchFlags.Closed( source ), false );
                    AppServices.FieldReset.Clear( AppServices.BatchDates.ClosedOn( source ), true );
                }
                else
                {
                    IEnumerator<ActEntry> acts = AppServices.Enumerators.Open( AppServices.BatchActs.Of( source ) );
                    try
                    {
                        while ( AppServices.Enumerators.MoveNext( acts ) )
                        {
                            var batchAct = (MedicalAct) acts.Current;
                            // Every nested close gets the batch's confirm date, so all acts in the
                            // batch share one ClosedOn value.
                            AppServices.OutputItems.Add( process, AppServices.ActProcessRunner.Run( batchAct, "CloseMedicalActProcess", ConfirmDate, LightCloseOrOpenMedicalActFeature ) );
                        }
                    }
                    finally
                    {
                        if ( acts != null )
                        {
                            AppServices.Disposer.Release( acts );
                        }
                    }
                    AppServices.FlagWriter.Set( AppServices.BatchFlags.Closed( source ), true );
                    AppServices.DateWriter.Set( AppServices.BatchDates.ClosedOn( source ), ConfirmDate );
                }
                // A single notice for the batch itself, added after the nested results on both
                // paths.
                AppServices.OutputItems.Add( process, AppServices.ChangeNotices.For( source ) );
            }
        }

        /// <summary>
        /// Creates the act records for a closed case. There is one per entry whose operation equals
        /// operationType and that has a record, plus a second one against the target group when a
        /// linked record exists. A case with no entries at all may still get one record, built
        /// without entry or record.
        /// </summary>
        private static void ApplyActRecords(
            MedicalAct act,
            AccountEntity account,
            CaseData caseData,
            ActGroup group,
            ActGroup targetGroup,
            OperationType operationType )
        {
            IEnumerator<ActEntry> entries = AppServices.Enumerators.Open( AppServices.CaseEntries.Of( caseData ) );
            try
            {
                while ( AppServices.Enumerators.MoveNext( entries ) )
                {
                    var entry = (CaseEntry) entries.Current;
                    // Entries with another operation number, or with no record, are skipped
                    // without creating anything.
                    if ( AppServices.Numbers.ToInt( AppServices.EntryOperations.Of( entry ) ) == (int) operationType && AppServices.EntryRecords.Of( entry ) != null )
                    {
                        AppServices.ActRecordBuilder.Build( caseData, group, act, entry, AppServices.EntryRecords.Of( entry ), account, operationType );
                        // The mirror record is built against targetGroup from the entry record's
                        // link. It needs a CaseAccount and a TargetRecord with a link, and uses
                        // the same act, entry and account as the first record.
                        if ( targetGroup != null && account is CaseAccount )
                        {
                            var target = AppServices.EntryRecords.Of( entry ) as TargetRecord;
                            if ( target != null && AppServices.TargetLinks.Linked( target ) != null )
                            {
                                AppServices.ActRecordBuilder.Build( caseData, targetGroup, act, entry, AppServices.TargetLinks.Linked( target ), account, operationType );
                            }
                        }
                    }
                }
            }
            finally
            {
                if ( entries != null )
                {
                    AppServices.Disposer.Release( entries );
                }
            }
            // Only a case with zero entries reaches this. It needs the operation's flag field on
            // the case to be true, and a missing or non-bool value counts as false.
            if ( AppServices.Collections.Count( AppServices.CaseEntries.Of( caseData ) ) == 0 )
            {
                if ( ( AppServices.EntityValues.Get( caseData, AppServices.OperationFields.Flag( operationType ) ) as bool? ).GetValueOrDefault() )
                {
                    // The record built without entry or record is then bound to the act explicitly
                    // through ActRecordBinder.
                    AppServices.ActRecordBinder.Bind( AppServices.ActRecordBuilder.Build( caseData, group, act, null, null, account, operationType ), EntityCasts.To<MedicalAct>( act ) );
                }
            }
        }

        /// <summary>
        /// Undoes ApplyActRecords for an opened case. It removes the act record of an entry-less
        /// case and every record hanging off entries of the matching operation, together with each
        /// record's linked entity.
        /// </summary>
        private static void RemoveActRecords( CaseData caseData, ActGroup group, MedicalAct act, OperationType operationType )
        {
            // Uses the same condition as ApplyActRecords: no entries and a true operation flag.
            // This makes the lookup target the same record created there.
            if ( AppServices.Collections.Count( AppServices.CaseEntries.Of( caseData ) ) == 0 )
            {
                if ( ( AppServices.EntityValues.Get( caseData, AppServices.OperationFields.Flag( operationType ) ) as bool? ).GetValueOrDefault() )
                {
                    // Finds the first child of the group whose act is this act. If none matches,
                    // nothing is removed.
                    var record = ( (IEnumerable<ActEntry>) AppServices.GroupItems.Children( group ) ).FirstOrDefault( x =>
                        AppServices.Objects.AreEqual( AppServices.RecordActs.Of( (ActRecord) x ), act ) ) as ActRecord;
                    if ( record != null )
                    {
                        // The linked entity is removed before the record is detached from the
                        // group.
                        AppServices.EntityRemoval.Remove( AppServices.RecordLinks.Linked( record ) );
                        AppServices.EntityDetach.Detach( record );
                    }
                }
            }
            IEnumerator<ActEntry> entries = AppServices.Enumerators.Open( AppServices.CaseEntries.Of( caseData ) );
            try
            {
                while ( AppServices.Enumerators.MoveNext( entries ) )
                {
                    var entry = (CaseEntry) entries.Current;
                    // Unlike ApplyActRecords, this does not require the entry to have a record.
                    // Every entry with the matching operation has its record list cleared.
                    if ( AppServices.Numbers.ToInt( AppServices.EntryOperations.Of( entry ) ) == (int) operationType )
                    {
                        // The records are copied into a list and the enumerator is released before
                        // any removal or detach runs, so the collection is not being walked while
                        // it changes.
                        var records = new List<ActRecord>();
                        IEnumerator<ActEntry> recordEnumerator = AppServices.Enumerators.Open( AppServices.EntryRecordLists.Of( entry ) );
                        try
                        {
                            while ( AppServices.Enumerators.MoveNext( recordEnumerator ) )
                            {
                                records.Add( (ActRecord) recordEnumerator.Current );
                            }
                        }
                        finally
                        {
                            if ( recordEnumerator != null )
                            {
                                AppServices.Disposer.Release( recordEnumerator );
                            }
                        }
                        foreach ( var record in records )
                        {
                            AppServices.EntityRemoval.Remove( AppServices.RecordLinks.Linked( record ) );
                            AppServices.EntityDetach.Detach( record );
                        }
                    }
                }
            }
            finally
            {
                if ( entries != null )
                {
                    AppServices.Disposer.Release( entries );
                }
            }
        }

        /// <summary>
        /// Adds or subtracts the case's amount for this operation on the group's matching field,
        /// then recomputes Paid and Deducted. It repeats the same for the first active entry's
        /// record and mirrors the results to the target group and the linked record. reverse true
        /// gives the open direction and false the close direction.
        /// </summary>
        private static void UpdateGroupAmounts(
            CaseData caseData,
            ActGroup group,
            ActGroup targetGroup,
            bool reverse,
            InsuranceSource.Settings settings,
            OperationType operationType )
        {
            // Example: a field at 30 with a case amount of 20 becomes 50 with sign +1 on close,
            // and back to 30 with sign -1 on open.
            int sign = reverse ? -1 : 1;
            decimal amount = GetDecimal( caseData, AppServices.OperationFields.Amount( operationType ) );
            // Param picks which field on the group and the record receives the amount. The same
            // field name is used for both.
            ParamName field = AppServices.OperationFields.Param( operationType );
            AppServices.ValueWriter.Set( group, field, AppServices.Arithmetic.Add( GetDecimal( group, field ), AppServices.Arithmetic.Multiply( amount, AppServices.Signs.ToDecimal( sign ) ) ) );
            // Paid is recomputed as Invoiced minus Deduction minus Penalty only when
            // RecalculateTotals is on; otherwise Paid keeps its stored value. Example: Invoiced
            // 1000, Deduction 50 and Penalty 10 give Paid 940.
            if ( AppServices.Flags.IsTrue( AppServices.SourceSettings.RecalculateTotals( settings ) ) )
            {
                AppServices.FieldWriter.Set( AppServices.GroupAmounts.Paid( group ), AppServices.Arithmetic.Subtract( AppServices.Arithmetic.Subtract(
                    AppServices.DecimalValues.Read( AppServices.GroupAmounts.Invoiced( group ) ), GetDecimal( group, ActGroup.Deduction ) ), GetDecimal( group, ActGroup.Penalty ) ) );
            }
            // Deducted is always recomputed as Deduction plus Penalty, read after the field write
            // above. Example: 50 plus 10 gives 60.
            AppServices.FieldWriter.Set( AppServices.GroupAmounts.Deducted( group ), AppServices.Arithmetic.Add( GetDecimal( group, ActGroup.Deduction ), GetDecimal( group, ActGroup.Penalty ) ) );
            if ( targetGroup != null )
            {
                // The target group receives copies of the group's values rather than its own
                // increment, so it ends equal to the group whatever it held before.
                AppServices.ValueWriter.Set( targetGroup, field, AppServices.EntityValues.Get( group, field ) );
                AppServices.FieldWriter.Set( AppServices.GroupAmounts.Paid( targetGroup ), AppServices.DecimalValues.Read( AppServices.GroupAmounts.Paid( group ) ) );
                AppServices.FieldWriter.Set( AppServices.GroupAmounts.Deducted( targetGroup ), AppServices.DecimalValues.Read( AppServices.GroupAmounts.Deducted( group ) ) );
            }

            // Only the first entry that is active and has this operation is adjusted. With none,
            // or with an entry without a record, only the group side changes.
            var entry = ( (IEnumerable<ActEntry>) AppServices.CaseEntries.Of( caseData ) ).FirstOrDefault( x =>
                AppServices.Flags.IsTrue( AppServices.EntryStates.IsActive( (CaseEntry) x ) ) && AppServices.Numbers.ToInt( AppServices.EntryOperations.Of( (CaseEntry) x ) ) == (int) operationType ) as CaseEntry;
            if ( entry != null && AppServices.EntryRecords.Of( entry ) != null )
            {
                var record = AppServices.EntryRecords.Of( entry );
                // Same signed increment as on the group, applied to the record's field.
                AppServices.ValueWriter.Set( record, field, AppServices.Arithmetic.Add( GetDecimal( record, field ), AppServices.Arithmetic.Multiply( amount, AppServices.Signs.ToDecimal( sign ) ) ) );
                if ( AppServices.Flags.IsTrue( AppServices.SourceSettings.RecalculateTotals( settings ) ) )
                {
                    AppServices.FieldWriter.Set( AppServices.RecordAmounts.Paid( record ), AppServices.Arithmetic.Subtract( AppServices.Arithmetic.Subtract(
                        AppServices.DecimalValues.Read( AppServices.RecordAmounts.Invoiced( record ) ), GetDecimal( record, Act.Deduction ) ), GetDecimal( record, Act.Penalty ) ) );
                }
                // Deducted on the record is Penalty plus Deduction, mirroring the group formula.
                AppServices.FieldWriter.Set( AppServices.RecordAmounts.Deducted( record ), AppServices.Arithmetic.Add( GetDecimal( record, Act.Penalty ), GetDecimal( record, Act.Deduction ) ) );
                // The linked record gets copies of the record's field and Paid. Its Deducted is
                // not written.
                if ( targetGroup != null )
                {
                    var target = record as TargetRecord;
                    if ( target != null && AppServices.TargetLinks.Linked( target ) != null )
                    {
                        AppServices.ValueWriter.Set( AppServices.TargetLinks.Linked( target ), field, AppServices.EntityValues.Get( record, field ) );
                        AppServices.FieldWriter.Set( AppServices.RecordAmounts.Paid( AppServices.TargetLinks.Linked( target ) ), AppServices.DecimalValues.Read( AppServices.RecordAmounts.Paid( record ) ) );
                    }
                }
            }
        }

        /// <summary>
        /// Shifts an account's totals by a signed case amount. Total moves by the sum of accepted,
        /// refused and partial, and only when updateTotal is set. Paid, Refused and Partial each
        /// move by their own amount, in the direction opposite to the sign.
        /// </summary>
        private static void UpdateAccountTotals( AccountEntity account, decimal accepted, decimal refused, decimal partial, int sign, bool updateTotal )
        {
            if ( updateTotal )
            {
                // Example for a close with sign -1, accepted 200, refused 50 and partial 30: Total
                // 1000 becomes 720. An open with sign +1 adds the 280 back.
                AppServices.FieldWriter.Set( AppServices.AccountAmounts.Total( account ), AppServices.Arithmetic.Add( GetDecimal( account, AccountEntity.Total ),
                    AppServices.Arithmetic.Multiply( AppServices.Arithmetic.Add( AppServices.Arithmetic.Add( accepted, refused ), partial ), AppServices.Signs.ToDecimal( sign ) ) ) );
            }
            // With sign -1, Paid rises by accepted; for example, Paid 0 becomes 200. With sign +1
            // it drops by the same amount, so a close followed by an open leaves it unchanged.
            AppServices.FieldWriter.Set( AppServices.AccountAmounts.Paid( account ), AppServices.Arithmetic.Subtract( GetDecimal( account, AccountEntity.Paid ), AppServices.Arithmetic.Multiply( accepted, AppServices.Signs.ToDecimal( sign ) ) ) );
            AppServices.FieldWriter.Set( AppServices.AccountAmounts.Refused( account ), AppServices.Arithmetic.Subtract( GetDecimal( account, AccountEntity.Refused ), AppServices.Arithmetic.Multiply( refused, AppServices.Signs.ToDecimal( sign ) ) ) );
            AppServices.FieldWriter.Set( AppServices.AccountAmounts.Partial( account ), AppServices.Arithmetic.Subtract( GetDecimal( account, AccountEntity.Partial ), AppServices.Arithmetic.Multiply( partial, AppServices.Signs.ToDecimal( sign ) ) ) );
        }

        /// <summary>
        /// Shared reader for every amount in this file.
        /// </summary>
        private static decimal GetDecimal( ActEntry entry, ParamName field )
        {
            // A null entry, a missing value or a value that is not a decimal all read as 0.
            // Callers never see null and can do arithmetic directly.
            return ( ( entry != null ? AppServices.EntityValues.GetRaw( entry, field ) : null ) as decimal? ).GetValueOrDefault();
        }
    }
}
