/*
 * On the Before stage, resolves the process entity as an Act, a ReportItem or an ActGroup,
 * attaches a new message list to it, registers include paths, loads it, and keeps the related
 * report item, account and group in locals. For processes named "UnAcceptByHand" or "AcceptByHand"
 * it then checks report-item status flags, the group's accept state and whether the account has
 * corrected accounts. A failed check throws a warning ClientInformationException, which stops
 * processing. Whatever the stage, base Execute runs last when nothing was thrown.
 */
namespace Accounts.Import {
    
    internal class AccountImporter : ServerComponent {
        
        /// <summary>
        /// Only ProcessStage.Before runs the checks; every other stage goes straight to the base
        /// call.
        /// </summary>
        public override void Execute(ProcessStage stage, global::RaldaVia.Common.Process process, global::RaldaVia.Common.ProcessOutput output) {
            if ((stage == ProcessStage.Before)) {
                ReportItem reportItem = null;
                AccountEntity account = null;
                ActGroup actGroup = null;
                // The entity is tried as Act, then ReportItem, then ActGroup, and the first match
                // decides which locals are filled. For example, a ReportItem entity sets
                // reportItem to itself and account from ReportParents, while actGroup stays null.
                Act act = AppServices.ProcessEntities.GetEntity(process) as Act;
                if ((act != null)) {
                    AppServices.MessageBinder.Attach(act, new MessageList());
                    // Include paths are registered before Load so the loaded graph carries report
                    // items with details and the owner account with its corrected accounts, which
                    // the checks below read.
                    AppServices.IncludeList.Add(AppServices.EntityIncludes.GetIncludes(act), new ConditionGroup(new Condition[] {
                                Act.ReportItems,
                                ReportItem.Details}));
                    AppServices.IncludeList.Add(AppServices.EntityIncludes.GetIncludes(act), new ConditionGroup(new Condition[] {
                                Act.Record,
                                AccountLink.Owner,
                                new ContextKey("IES.MTR_SCHET_IN"),
                                AccountEntity.CorrectedAccounts}));
                    // Load must follow both IncludeList.Add calls, or the included paths are not
                    // part of what gets loaded.
                    AppServices.EntityLoader.Load(act);
                    reportItem = AppServices.ActReports.GetReportItem(act);
                    // The account comes from the act's parent, converted by AccountConverter.
                    account = AppServices.AccountConverter.ToAccount(AppServices.ActParents.GetParent(act));
                }
                else {
                    ReportItem item = AppServices.ProcessEntities.GetEntity(process) as ReportItem;
                    if ((item != null)) {
                        AppServices.MessageBinder.Attach(item, new MessageList());
                        AppServices.IncludeList.Add(AppServices.EntityIncludes.GetIncludes(item), new ConditionGroup(ReportItem.Details));
                        AppServices.IncludeList.Add(AppServices.EntityIncludes.GetIncludes(item), new ConditionGroup(new Condition[] {
                                ReportItem.Record,
                                DataSource.Account,
                                new ContextKey("IES.MTR_SCHET_IN"),
                                AccountEntity.CorrectedAccounts}));
                        AppServices.EntityLoader.Load(item);
                        reportItem = item;
                        // A report item's account comes through ReportParents and
                        // ReportAccountConverter, not the act path.
                        account = AppServices.ReportAccountConverter.ToAccount(AppServices.ReportParents.GetParent(item));
                    }
                    else {
                        // For a group, reportItem stays null, so its entries are checked one by
                        // one instead.
                        ActGroup group = AppServices.ProcessEntities.GetEntity(process) as ActGroup;
                        if ((group != null)) {
                            actGroup = group;
                            AppServices.MessageBinder.Attach(group, new MessageList());
                            AppServices.IncludeList.Add(AppServices.EntityIncludes.GetIncludes(group), new ConditionGroup(new Condition[] {
                                        ActGroup.Entries,
                                        AccountLink.Owner,
                                        new ContextKey("IES.MTR_SCHET_IN"),
                                        AccountEntity.CorrectedAccounts}));
                            AppServices.IncludeList.Add(AppServices.EntityIncludes.GetIncludes(group), new ConditionGroup(new Condition[] {
                                        ActGroup.Record,
                                        ReportItem.Details}));
                            AppServices.EntityLoader.Load(group);
                            // A group without a parent leaves account null, which skips the
                            // corrected-account check below.
                            if ((AppServices.GroupParents.GetParent(group) != null)) {
                                account = AppServices.AccountConverter.ToAccount(AppServices.GroupParents.GetParent(group));
                            }
                        }
                    }
                }
                // Any process name other than these two skips every check.
                if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "UnAcceptByHand")) {
                    // Only a flag that is present and true blocks. A missing flag or a false one
                    // lets the process go on.
                    if (((reportItem != null) 
                                && (AppServices.FlagPresence.IsMissing(AppServices.ReportFlags.GetStatusFlag(reportItem)) == false) 
                                && AppServices.FlagValue.IsTrue(AppServices.ReportFlags.GetStatusFlag(reportItem)))) {
                        throw new RaldaVia.Exceptions.ClientInformationException("Случай уже отклонен, обновите список", "Ручное редактирование акта", MessageKind.Warning, null, null);
                    }
                    if ((actGroup != null)) {
                        // A single entry with a present, true flag stops the whole group.
                        foreach (ReportItem entry in AppServices.GroupEntries.GetEntries(actGroup)) {
                            if (((AppServices.FlagPresence.IsMissing(AppServices.ReportFlags.GetStatusFlag(entry)) == false) 
                                        && AppServices.FlagValue.IsTrue(AppServices.ReportFlags.GetStatusFlag(entry)))) {
                                throw new RaldaVia.Exceptions.ClientInformationException("Случай уже отклонен, обновите список", "Ручное редактирование акта", MessageKind.Warning, null, null);
                            }
                        }
                    }
                    // Any corrected account, so a count of 1 or more, blocks. A null account skips
                    // this check.
                    if (((account != null) 
                                && (AppServices.CollectionInfo.Count(AppServices.AccountCorrections.GetCorrectedAccounts(account)) > 0))) {
                        throw new RaldaVia.Exceptions.ClientInformationException("Нельзя редактировать акт к этому счету, у него имеются исправленные счета", "Отказ вручную", MessageKind.Warning, null, null);
                    }
                }
                else {
                    // For accept the order is account corrections first, then the report item,
                    // then the group.
                    if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "AcceptByHand")) {
                        if (((account != null) 
                                    && (AppServices.CollectionInfo.Count(AppServices.AccountCorrections.GetCorrectedAccounts(account)) > 0))) {
                            throw new RaldaVia.Exceptions.ClientInformationException("Нельзя редактировать акт к этому счету, у него имеются исправленные счета", "Принятие вручную", MessageKind.Warning, null, null);
                        }
                        // This is the reverse of the unaccept test: a flag that is present but
                        // false blocks, while a missing or true flag passes.
                        if (((reportItem != null) 
                                    && (AppServices.FlagPresence.IsMissing(AppServices.ReportFlags.GetStatusFlag(reportItem)) == false) 
                                    && (AppServices.FlagValue.IsTrue(AppServices.ReportFlags.GetStatusFlag(reportItem)) == false))) {
                            throw new global::RaldaVia.Exceptions.ClientInformationException("Случай уже отклонен, обновите список", "Принятие вручную", MessageKind.Warning, null, null);
                        }
                        // The group must pass GroupState.CanBeAccepted; a false result stops the
                        // accept.
                        if (((actGroup != null) 
                                    && (AppServices.GroupState.CanBeAccepted(actGroup) == false))) {
                            throw new RaldaVia.Exceptions.ClientInformationException("Законченный случай уже принят к оплате, обновите список", "Принятие вручную", MessageKind.Warning, null, null);
                        }
                    }
                }
            }
            // Reached for every stage unless a check above threw.
            base.Execute(stage, process, output);
        }
        
        public AccountImporter() {
        }
    }
}
