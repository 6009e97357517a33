/*
 * Turns expertise runs into queued entity writes. ReadProcessRow stores an execution-state ID read
 * from a data row on a process output. ResolverRunner.ProcessAct runs every criterion resolver of
 * each case group against one act. It gathers the error codes and messages they report, then
 * queues pushes for a report item, its error items, optional remek items and paid-case links.
 * ProcessAct works only through the runner's shared fields: groups, actionsQueue,
 * criterionTimings, remekCriteria, errors and completion. Within a group all resolvers run before
 * any entity is built, and a report item made for an earlier group is reused by later groups of
 * the same act.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using System.Text;

using RaldaVia.SDProcessing;

using IXRARIX.Entities;
using IXRARIX.Server.Expertise;
using Expertise.Errors;

namespace Billing2
{
    internal partial class AccountExpertiseProcessor : SDProcessingThreadTaskBase.SDProcessingThreadTaskFunctor
    {
        /// <summary>
        /// Consumes exactly one row: the result of Read is not checked. Column 0 is read as a
        /// nullable Guid through IDByte16.Read and saved on the process output. It then returns
        /// Done, so the caller reads no further rows.
        /// </summary>
        private ReadRowResult ReadProcessRow( RaldaVia.Common.Process proc, RaldaVia.Common.ProcessOutput po, IDataReader reader )
        {
            reader.Read();

            Guid? executionStateID = IDByte16.Read( reader, 0 );
            ExecutionState.SaveToProc( po, proc, executionStateID );

            return ReadRowResult.Done;
        }

        public AccountExpertiseProcessor() { }

        /// <summary>
        /// Runs once per AppDomain before first use, so the ExpertiseLogEnabled setting is read a
        /// single time and falls back to "0" when absent.
        /// </summary>
        static AccountExpertiseProcessor()
        {
            ExpertiseLogEnabled = SettingsManager.Default.GetProperty( "ExpertiseLogEnabled", "Логирование процесса проведения МЭК", "0" );
        }

        /// <summary>
        /// Static, so a single lock and its 30-minute timeout span are shared by every processor
        /// instance in the AppDomain.
        /// </summary>
        private static readonly System.Threading.ReaderWriterLock remekLock = new ReaderWriterLock();
        private static readonly TimeSpan remekLockTimeout = TimeSpan.FromMinutes( 30 );

        /// <summary>
        /// Static and not readonly, so any change to it affects every instance that reads it
        /// afterwards.
        /// </summary>
        static IsolationLevel defaultIsolationLevel = IsolationLevel.Snapshot;

        /// <summary>
        /// Ties a resolver to the criterion it checks and an optional expertise type. In
        /// ProcessAct, the first non-null ExpType of a successful resolver in a group becomes that
        /// group's type.
        /// </summary>
        private struct CriteriaEntry
        {
            public CriteriaEntry( IResolver resolver, ExpertiseCriterion criteria, ExpertiseType expType )
            {
                this.Resolver = resolver;
                this.Criterion = criteria;
                this.ExpType = expType;
            }

            public IResolver Resolver;
            public ExpertiseCriterion Criterion;
            public ExpertiseType ExpType;
        }

        /// <summary>
        /// Bundles the resolvers checked together with an integer type. ProcessAct branches on that
        /// type: 1 drives paid-case handling and a true main-action result, 5 is skipped once a
        /// report item exists, and 6 records criteria in remekCriteria.
        /// </summary>
        private struct CaseGroup
        {
            public CaseGroup( List<CriteriaEntry> resolvers, Int32 type )
            {
                this.Entries = resolvers;
                this.Type = type;
            }

            public List<CriteriaEntry> Entries;
            public Int32 Type;
        }

        /// <summary>
        /// UpdateExpiry has the shape of a ConcurrentDictionary update delegate keyed by Guid; it
        /// adds this watch's elapsed time to the stored value.
        /// </summary>
        private sealed class ExpiryClosure
        {
            internal Stopwatch Watch;

            internal TimeSpan UpdateExpiry( Guid key, TimeSpan value )
            {
                return value + Watch.Elapsed;
            }
        }

        private sealed partial class ResolverRunner
        {
            /// <summary>
            /// Groups are taken in groups.Values order. For each group, the resolvers run first and
            /// their error pairs are collected. Only if at least one pair exists are report, error
            /// and remek entities created. Every resulting write is enqueued on actionsQueue rather
            /// than performed here.
            /// </summary>
            internal void ProcessAct( ActEntry entry )
            {
                Act schet = (Act)entry;
                // Holds the ID and error code of the last criterion run, so an exception can be
                // tied to the criterion in progress.
                string additionalLogInfo = string.Empty;

                try
                {
                    // Declared outside the group loop so one report item and one remek item serve
                    // all groups of this act.
                    ReportItem actScheta = null;
                    RemekItem remekItem = null;

                    foreach ( CaseGroup resolverPair in groups.Values )
                    {
                        StringBuilder errorMessages = null;
                        // Fresh for each group; the HashSet drops repeated identical code/message
                        // pairs, so each distinct pair yields one error entity.
                        HashSet<Tuple<string, string>> errorCodesMessages = new HashSet<Tuple<string, string>>();
                        ExpertiseType expType = null;
                        // A type-5 group runs only while no report item exists for this act yet.
                        if ( resolverPair.Type != 5 || actScheta == null )
                        {
                            foreach ( CriteriaEntry x in resolverPair.Entries )
                            {
                                // A new closure per resolver, because the update delegate passed
                                // to AddOrUpdate must read this resolver's own stopwatch.
                                ElapsedClosure timing = new ElapsedClosure();
                                additionalLogInfo = string.Empty;
                                List<RaldaVia.Common.Process> packageSubProcs = new List<RaldaVia.Common.Process>();
                                timing.Watch = Stopwatch.StartNew();
                                // The resolver may add pairs to errorCodesMessages and
                                // sub-processes to packageSubProcs itself, besides returning
                                // executionErrors.
                                string executionErrors; Boolean stepResult = CallCriterionResolver( x.Resolver, schet, out executionErrors, errorCodesMessages, packageSubProcs );
                                timing.Watch.Stop();
                                // Timings accumulate per criterion ID: 40 ms on the first act
                                // stores 40 ms, and 25 ms on the next act updates it to 65 ms.
                                criterionTimings.AddOrUpdate( x.Criterion.ID.Value, timing.Watch.Elapsed, timing.UpdateElapsed );
                                additionalLogInfo = string.Format( "{0} {1}", x.Criterion.ID.Value, MainEntity.GetEntityCode( x.Criterion.ErrorCode ) );

                                if ( stepResult )
                                {
                                    if ( x.ExpType != null && expType == null )
                                    {
                                        expType = x.ExpType;
                                    }

                                    LexemResolver lexemResolver = x.Resolver as LexemResolver;
                                    if ( lexemResolver != null )
                                    {
                                        // A lexem resolver's Code is converted to an int and
                                        // looked up in BIG_CODE_LIST, and that entry's code is
                                        // paired with the resolver's message text.
                                        errorCodesMessages.Add( new Tuple<string, string>( MainEntity.GetEntityCode( BIG_CODE_LIST.GetByCode( Convert.ToInt32( lexemResolver.Code ) ) ), executionErrors ) );
                                    }
                                    if ( executionErrors != null )
                                    {
                                        if ( errorMessages == null ) { errorMessages = new StringBuilder(); }
                                        // All messages from successful resolvers in the group are
                                        // combined into one builder, later written to the report
                                        // item's previous step.
                                        StringBuilderUtils.CC( errorMessages, executionErrors );
                                    }
                                }

                                // Sub-processes are queued whether or not stepResult was true.
                                if ( packageSubProcs.Count > 0 )
                                {
                                    foreach ( var x1 in packageSubProcs )
                                    {
                                        actionsQueue.Enqueue( x1 );
                                    }
                                }
                            }

                            // For type-1 groups on a bill with forces enabled, a case already paid
                            // through an invoice of a different medical organisation adds code
                            // 9999.
                            if ( resolverPair.Type == 1 && mainEntity is Bill && forcesEnabled )
                            {
                                CaseRecord paidCase = casesIndex.FindPaidCase( schet, lookupContext );
                                if ( paidCase.Invoice != null && !CommonGlobals.EqualsMedOrgIdentifier( MedOrg.IDLPU( paidCase.Invoice ), MedOrg.IDLPU( schet ) ) )
                                {
                                    errorCodesMessages.Add( new Tuple<string, string>( "9999", "Случай оплачен ранее в другом счёте" ) );
                                }
                            }

                            if ( errorCodesMessages.Count > 0 )
                            {
                                if ( string.Equals( expertiseMode, "ReestrReMek" ) ) //Если режим "Реестра РМЭК", то записываем информацию в СП
                                {
                                    // The first group with errors creates the remek item linked to
                                    // the act's main entity. Later groups take it from the act's
                                    // user data instead.
                                    if ( remekItem == null )
                                    {
                                        remekItem = (RemekItem)ProcessEx.CreateNewEntity( "IES.REMEK_ITEM", true );
                                        ProcessEx.SetEntityLinkValue( remekItem, RemekItem.SCHET, ProcessEx.GetMainEntity( schet ) );
                                        actionsQueue.Enqueue( ProcessEx.PushMainEntity( remekItem ) );
                                    }
                                    else
                                    {
                                        remekItem = (RemekItem)ProcessEx.GetMainEntity( ProcessEx.GetUserData( schet ) );
                                    }
                                }

                                if ( actScheta == null )
                                {
                                    // Because && binds tighter than ||, a new report item is made
                                    // when the debug flag is "true" or the act has no user data.
                                    // Otherwise the item held in user data is reused.
                                    if ( debugFlag != null && debugFlag.Equals( "true" ) || ProcessEx.GetUserData( schet ) == null )
                                    {
                                        actScheta = (ReportItem)ProcessEx.CreateNewEntity( "IES.SCHET_ACT_ITEM", true );
                                        ProcessEx.SetEntityLinkValue( actScheta, ReportItem.PARENT, ProcessEx.GetMainEntity( ProcessEx.GetOwnerProcess( schet ) ) );
                                        // The APP link uses app when debugging or when there is no
                                        // owner, and owner otherwise.
                                        if ( debugFlag != null && debugFlag.Equals( "true" ) || owner == null )
                                        {
                                            ProcessEx.SetEntityLinkValue( actScheta, ReportItem.APP, ProcessEx.GetMainEntity( app ) );
                                        }
                                        else
                                        {
                                            ProcessEx.SetEntityLinkValue( actScheta, ReportItem.APP, ProcessEx.GetMainEntity( owner ) );
                                        }
                                        ProcessEx.SetEntityLinkValue( actScheta, ReportItem.ACT, ProcessEx.GetMainEntity( schet ) );
                                        ProcessEx.SetEntityLinkValue( actScheta, ReportItem.PROCESS_IMMEDIATE, true );
                                        actionsQueue.Enqueue( ProcessEx.PushMainEntity( actScheta ) );

                                        if ( errorMessages != null )
                                        {
                                            StringBuilderEx.SetValue( ProcessEx.GetPreviousStep( actScheta ), errorMessages.ToString() );
                                        }

                                        // The main action result is true only when the group
                                        // creating the report item has type 1.
                                        if ( resolverPair.Type == 1 )
                                        {
                                            ProcessEx.SetMainActionResult( ProcessEx.GetMainAction( actScheta ), true );
                                        }
                                        else
                                        {
                                            ProcessEx.SetMainActionResult( ProcessEx.GetMainAction( actScheta ), false );
                                        }
                                    }
                                    else
                                    {
                                        actScheta = (ReportItem)ProcessEx.GetMainEntity( ProcessEx.GetUserData( schet ) );
                                    }
                                }

                                if ( resolverPair.Type == 5 && expType != null )
                                {
                                    ProcessEx.SetEntityLinkValue( actScheta, ReportItem.EXPERTISE_TYPE, expType );
                                }

                                // Set for every group that has errors, so the last such group's
                                // type is the state left on the report item.
                                ExecutionState.SetState( actScheta.ExecutionState, resolverPair.Type );

                                foreach ( Tuple<string, string> x in errorCodesMessages )
                                {
                                    ExpertiseRecord err = null;
                                    // The cached error is chosen for the bill's load date. An
                                    // unknown code, or one with no entry on that date, throws and
                                    // ends processing of this act in the catch below.
                                    if ( ExpertiseErrorCache.Instance.ContainsKey( x.Item1 ) )
                                    {
                                        err = ExpertiseErrorCache.Instance.Find( x.Item1, new DateTime?( mainEntity.LoadDate.Date ) );
                                    }
                                    if ( err == null )
                                    {
                                        throw new Exception( string.Concat( "Критерия вернула неизвестный код ошибки ", x.Item1, " на дату загрузки счёта." ) );
                                    }

                                    ServiceItem ais_error = (ServiceItem)ProcessEx.CreateNewEntity( "IES.ACT_ITEM_ERROR", true );
                                    ProcessEx.SetEntityLinkValue( ais_error, ServiceItem.REPORT_ITEM, ProcessEx.GetMainEntity( actScheta ) );
                                    ais_error.ErrorCode = err;
                                    StringBuilderEx.SetValue( ais_error.Messages, x.Item2 );
                                    actionsQueue.Enqueue( ProcessEx.PushMainEntity( ais_error ) );
                                    // TryAdd keeps the first entry for a criterion, so repeats
                                    // from other acts do not change it.
                                    if ( resolverPair.Type == 6 && err.Criterion != null )
                                    {
                                        remekCriteria.TryAdd( err.Criterion, false );
                                    }
                                    if ( string.Equals( expertiseMode, "ReestrReMek" ) ) //Если режим "Реестра РМЭК", то записываем информацию в СП
                                    {
                                        RemekItemError remekError = (RemekItemError)ProcessEx.CreateNewEntity( "IES.REMEK_ITEM_ERROR", true );
                                        ProcessEx.SetEntityLinkValue( remekError, RemekItemError.REMEK_ITEM, ProcessEx.GetMainEntity( remekItem ) );
                                        remekError.ErrorCode = err;
                                        actionsQueue.Enqueue( ProcessEx.PushMainEntity( remekError ) );
                                    }
                                }

                                // After errors in a type-1 bill group, the paid case's invoice
                                // link is cleared and pushed only if ObjectEvaluation accepts the
                                // changed case.
                                if ( resolverPair.Type == 1 && ProcessEx.GetMainEntity( ProcessEx.GetMainProcess( schet ) ) is Bill && forcesEnabled )
                                {
                                    CaseRecord clearedCase = (CaseRecord)ProcessEx.GetMainEntity( casesIndex.FindPaidCase( schet, lookupContext ) );
                                    clearedCase.Invoice = null;
                                    if ( ObjectEvaluation.Evaluate( clearedCase ) )
                                    {
                                        actionsQueue.Enqueue( ProcessEx.PushEntity( clearedCase ) );
                                    }
                                }
                            }
                            else if ( resolverPair.Type == 1 && mainEntity is Bill && forcesEnabled )
                            {
                                // With no errors, the case is linked to this act when it has no
                                // invoice or its invoice belongs to another organisation.
                                CaseRecord foundCase = casesIndex.FindPaidCase( schet, lookupContext );
                                if ( foundCase.Invoice == null || !CommonGlobals.EqualsMedOrgIdentifier( MedOrg.IDLPU( foundCase.Invoice ), MedOrg.IDLPU( schet ) ) )
                                {
                                    CaseRecord changedCase = (CaseRecord)ProcessEx.GetMainEntity( foundCase );
                                    changedCase.Invoice = (InvoiceCase)ProcessEx.GetMainEntity( schet );
                                    if ( ObjectEvaluation.Evaluate( changedCase ) )
                                    {
                                        actionsQueue.Enqueue( ProcessEx.PushEntity( changedCase ) );
                                    }
                                }
                            }
                            // The act is pushed at the end of every group that ran, whenever
                            // ObjectEvaluation accepts it.
                            if ( ObjectEvaluation.Evaluate( schet ) )
                            {
                                actionsQueue.Enqueue( ProcessEx.PushEntity( schet ) );
                            }
                        }
                    }
                    // Reached only when every group finished without an exception; the catch path
                    // enqueues to errors and does not signal.
                    completion.Signal();
                }
                catch ( Exception ex )
                {
                    errors.Enqueue( string.Format( "", additionalLogInfo, ex ) );
                }
            }
        }

        /// <summary>
        /// Used as the AddOrUpdate update delegate for criterionTimings: the stored total plus this
        /// watch's elapsed time becomes the new value.
        /// </summary>
        private sealed class ElapsedClosure
        {
            internal Stopwatch Watch;

            internal TimeSpan UpdateElapsed( Guid key, TimeSpan value )
            {
                return value + Watch.Elapsed;
            }
        }
    }

}
