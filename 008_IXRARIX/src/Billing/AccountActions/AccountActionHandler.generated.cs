/*
 * Runs named account processes: closing and reopening an account, setting hold dates on acts, and
 * running account stored procedures. ExecuteAction reads the process name, switches on it, pulls
 * the target and any parameters from the process, then edits entities or calls a stored procedure
 * and returns. The stored-procedure branches that take an account Guid wrap the call in Lock and
 * Unlock on one static RecordLocker keyed by that Guid, shared by every handler instance. A nested
 * ProgressReporter turns step counts into percentages offset by a starting value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace Billing.AccountActions {
    internal class AccountActionHandler : ActionHandlerBase {
        /// <summary>
        /// A name matching no case falls out of the switch, so the call ends without doing
        /// anything.
        /// </summary>
        public override void ExecuteAction(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
            string actionName = AppServices.ProcessNames.GetName(process);
            switch (actionName) {
                case "CloseSchet": {
                    MedicalActResultTypes.AccountEntity account = (MedicalActResultTypes.AccountEntity)AppServices.ProcessArguments.GetTarget(process);
                    MessageList messages = new MessageList();
                    // The status and period conditions go into the message list before Validate
                    // runs on the account.
                    AppServices.MessageLists.AddCondition(messages, new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.StatusCheck));
                    AppServices.MessageLists.AddCondition(messages, new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.PeriodCheck));
                    AppServices.AccountChecks.Validate(account, messages);
                    // Refresh runs before the closed flag is read, so the check below uses the
                    // state after refresh.
                    AppServices.AccountState.Refresh(account);
                    // A flag of 1 means the account is already closed; returning here keeps a
                    // second close-info entity from being created and attached.
                    if (AppServices.FlagReader.Get(AppServices.AccountFields.ClosedFlag(account)) == 1) {
                        return;
                    }
                    // Unboxing to DateTime throws if the CloseDate parameter is missing or holds
                    // another type, and that happens before any entity is created.
                    DateTime closeDate = (DateTime)AppServices.ProcessLookup.GetParameter(process, "CloseDate");
                    // The close-info entity is created in the same context as the account it will
                    // be attached to.
                    CloseInfo closeInfo = (CloseInfo)AppServices.EntityFactory.Create(((ActEntry)account).Context, "IES.REESTR_CLOSE_INFO", true);
                    AppServices.AccountCloseInfo.Attach(account, closeInfo);
                    AppServices.FieldValues.Set(AppServices.CloseInfoFields.CloseDate(closeInfo), closeDate);
                    AppServices.FlagWriter.Set(AppServices.AccountFields.ClosedFlag(account), 1);
                    // The close info is inserted first and the account is saved after it.
                    AppServices.EntityInserter.Insert(closeInfo);
                    AppServices.EntitySaver.Save(account);
                    // The notifier gets a list with exactly one Guid, the closed account's id.
                    AppServices.ClosedAccountNotifier.Notify(new List<Guid> { AppServices.GuidValues.Get(AppServices.AccountKeys.GetIdField(account)) });
                    return;
                }
                case "SetHoldDate": {
                    DateTime holdDate = (DateTime)AppServices.ProcessLookup.GetParameter(process, "HoldDate");
                    // The target is tried as OuterAct, then Act, then ActGroup, and the first
                    // match wins; a target matching none of them returns with no change.
                    OuterAct outerAct = AppServices.ProcessArguments.GetTarget(process) as OuterAct;
                    Hashtable parameters;
                    if (outerAct != null) {
                        parameters = new Hashtable();
                        AppServices.ParameterTables.Add(parameters, "OuterActID", AppServices.OuterActKeys.GetId(outerAct));
                        AppServices.ParameterTables.Add(parameters, "HoldDate", holdDate);
                        // For an outer act the date is written by a stored procedure keyed by the
                        // outer act's id, not by editing an entity.
                        AppServices.StoredProcedures.Execute("sp_SetHoldDateByAct", parameters);
                        return;
                    }
                    Act act = AppServices.ProcessArguments.GetTarget(process) as Act;
                    if (act != null) {
                        AppServices.FieldValues.Set(AppServices.ActFields.HoldDate(act), holdDate);
                        AppServices.EntitySaver.Save(act);
                        return;
                    }
                    ActGroup group = AppServices.ProcessArguments.GetTarget(process) as ActGroup;
                    if (group == null) {
                        return;
                    }
                    // Each act in the group gets the date and is saved on its own, so the number
                    // of saves equals the number of acts.
                    foreach (Act groupAct in AppServices.ActGroupFields.GetActs(group)) {
                        AppServices.FieldValues.Set(AppServices.ActFields.HoldDate(groupAct), holdDate);
                        AppServices.EntitySaver.Save(groupAct);
                    }
                    return;
                }
                case "OpenSchet": {
                    MedicalActResultTypes.AccountEntity account = (MedicalActResultTypes.AccountEntity)AppServices.ProcessArguments.GetTarget(process);
                    MessageList messages = new MessageList();
                    AppServices.MessageLists.AddCondition(messages, new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.StatusCheck));
                    AppServices.MessageLists.AddCondition(messages, new ConditionGroup((CompareOperator)MedicalActResultTypes.AccountEntity.PeriodCheck));
                    AppServices.AccountChecks.Validate(account, messages);
                    AppServices.AccountState.Refresh(account);
                    // A flag of 0 means the account is already open, so there is nothing to undo.
                    if (AppServices.FlagReader.Get(AppServices.AccountFields.ClosedFlag(account)) == 0) {
                        return;
                    }
                    // Attaching null takes the close info off the account before the flag is
                    // cleared.
                    AppServices.AccountCloseInfo.Attach(account, null);
                    AppServices.FlagWriter.Set(AppServices.AccountFields.ClosedFlag(account), 0);
                    // The reopen message and the notice for the account id are both returned
                    // through the process results.
                    AppServices.ProcessResults.Add(process, AppServices.ReopenMessages.Create(account));
                    AppServices.ProcessResults.Add(process, AppServices.ReopenedAccountNotices.Create(new List<Guid> { AppServices.GuidValues.Get(AppServices.AccountKeys.GetIdField(account)) }));
                    return;
                }
                case "SchetRecalc": {
                    object target = AppServices.ProcessArguments.GetTarget(process);
                    // Only a boxed Guid is accepted; any other target, null included, reaches the
                    // throw below.
                    if (target is Guid) {
                        Guid accountId = (Guid)target;
                        // Lock is taken before the try, so the finally only unlocks a lock that
                        // was taken, and an exception from the procedure still releases it.
                        accountLocks.Lock(accountId);
                        try {
                            Hashtable parameters = new Hashtable();
                            AppServices.ParameterTables.Add(parameters, "SchetID", accountId);
                            AppServices.StoredProcedures.Execute("sp_SchetRecalc", parameters);
                        }
                        finally {
                            accountLocks.Unlock(accountId);
                        }
                        return;
                    }
                    throw new Exception("Пересчет счета вызван с неправильными аргументами, ожидается Guid");
                }
                case "SchetOuterRecalc": {
                    object target = AppServices.ProcessArguments.GetTarget(process);
                    if (target is Guid) {
                        Guid accountId = (Guid)target;
                        // Same locking pattern as the plain recalculation, with the outer-act
                        // variant of the procedure.
                        accountLocks.Lock(accountId);
                        try {
                            Hashtable parameters = new Hashtable();
                            AppServices.ParameterTables.Add(parameters, "SchetID", accountId);
                            AppServices.StoredProcedures.Execute("sp_SchetWithOuterActRecalc", parameters);
                        }
                        finally {
                            accountLocks.Unlock(accountId);
                        }
                        return;
                    }
                    throw new Exception("Пересчет счета вызван с неправильными аргументами, ожидается Guid");
                }
                case "SchetZapIdentification": {
                    object target = AppServices.ProcessArguments.GetTarget(process);
                    if (target is Guid) {
                        Guid accountId = (Guid)target;
                        // Identification shares the per-account lock with the recalculations, so
                        // both kinds of run use the same Lock and Unlock key.
                        accountLocks.Lock(accountId);
                        try {
                            Hashtable parameters = new Hashtable();
                            AppServices.ParameterTables.Add(parameters, "SchetID", accountId);
                            AppServices.StoredProcedures.Execute("sp_SchetZapIdentification", parameters);
                        }
                        finally {
                            accountLocks.Unlock(accountId);
                        }
                        return;
                    }
                    throw new Exception("Идентификация счета вызвана с неправильными аргументами, ожидается Guid");
                }
                case "SchetActItemAdd": {
                    object target = AppServices.ProcessArguments.GetTarget(process);
                    if (target is Guid) {
                        Guid accountId = (Guid)target;
                        // The act id is unboxed before the lock is taken, so a missing or
                        // wrong-typed AddSchetActID parameter throws without leaving the account
                        // locked.
                        Guid actId = (Guid)AppServices.ProcessLookup.GetParameter(process, "AddSchetActID");
                        accountLocks.Lock(accountId);
                        try {
                            Hashtable parameters = new Hashtable();
                            AppServices.ParameterTables.Add(parameters, "SchetID", accountId);
                            AppServices.ParameterTables.Add(parameters, "SchetActID", actId);
                            AppServices.StoredProcedures.Execute("sp_SchetActItemAdd", parameters);
                        }
                        finally {
                            accountLocks.Unlock(accountId);
                        }
                    } else {
                        throw new Exception("Добавление отказанных случаев в акт, вызвано с неправильными аргументами, ожидается Guid");
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Reports progress from percentStart to 100 over totalCount steps; example: perc_start 20
        /// and count 4 give step 1 = 1*80/4 = 20, reported as 40, and step 4 = 80, reported as 100.
        /// </summary>
        private class ProgressReporter {
            /// <summary>
            /// perc_start defaults to 0, which spreads the full 0 to 100 range over the steps.
            /// </summary>
            public ProgressReporter(string msg_text, RaldaVia.Common.Process p, int count, int perc_start = 0) {
                lockObject = new object();
                process = p;
                totalCount = count;
                percentStart = perc_start;
                messageText = msg_text;
            }

            private object lockObject;
            private RaldaVia.Common.Process process;
            private int totalCount;
            private int percentStart;
            private string messageText;
            /// <summary>
            /// currentStep drives the percentage, while counter is a separate tally changed only by
            /// AdvanceCounter.
            /// </summary>
            private int currentStep;
            private int percent;
            private int counter;

            public void ReportStep() {
                lock (lockObject) {
                    currentStep++;
                    // Integer division truncates, so with count 3 and start 0 step 1 gives 33, and
                    // a totalCount of 0 throws DivideByZeroException.
                    int value = currentStep * (100 - percentStart) / totalCount;
                    percent = value;
                    // messageText is a format string where {0} becomes the current step and {1}
                    // the total count.
                    AppServices.ProgressOutput.Report(process, value + percentStart, string.Format(messageText, currentStep, totalCount));
                }
            }

            public void AdvanceCounter() {
                lock (lockObject) {
                    counter++;
                }
            }

            /// <summary>
            /// Returns the AdvanceCounter tally, not the number of reported steps.
            /// </summary>
            public int StepCount() {
                return counter;
            }
        }

        private static object syncRoot = new object();
        /// <summary>
        /// Static, so every recalculation, identification and act-adding run in the process locks
        /// through this one instance.
        /// </summary>
        private static RecordLocker<Guid> accountLocks = new RecordLocker<Guid>();
    }
}
