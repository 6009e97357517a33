/*
 * Splits a loaded invoice's case records into per-organization child accounts, with three variants
 * selected by process name. Execute reads the process resource as an Invoice, takes a per-name
 * lock in operationGuard, loads the related data it needs, saves the invoice and collects all
 * edits into one batch update process. Inside that process, CreateAccount builds each child
 * account, CreateAct gives it an act, and AttachRecord links records and their cards to it. After
 * the batch runs, the new accounts, and in two variants the source invoice, are recalculated. The
 * lock is released in a finally block whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Data;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace Cashiering
{
    internal partial class CashieringHandler : InvokeProcessingAttribute
    {
        /// <summary>
        /// Handles at most one variant per call, because every matched branch that finds an Invoice
        /// ends in return or throw. If the name matches but the resource is not an Invoice, control
        /// falls through to the later name checks. If no name matches, the method does nothing.
        /// </summary>
        public override void Execute(Process process, ProcessOutput output)
        {
            // In this variant, records that carry errors are skipped. Records are linked to their
            // new account directly, not through AttachRecord, so no acts are created and report
            // items are not relinked.
            if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "EconomistCashiering"))
            {
                var invoice = AppServices.ProcessResources.GetResource(process) as Invoice;
                if (invoice != null)
                {
                    try
                    {
                        // Locks by the literal process name, so two runs of the same variant are
                        // kept apart, while different variants use different keys. The finally
                        // block releases the same key.
                        operationGuard.Acquire("EconomistCashiering");
                        // Builds the list of relations to load with the invoice: its records'
                        // organization territories, parent account and organization, state, sums,
                        // and the acts with their items and report sources. The code that follows
                        // reads these.
                        var includes = new MessageList();
                        AppServices.IncludeList.Add(includes, CompareOperator.Default);
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Records, MedicalOrganization.Territory }));
                        AppServices.IncludeList.Add(includes, AccountEntity.ParentAccount);
                        AppServices.IncludeList.Add(includes, AccountEntity.ParentOrganization);
                        AppServices.IncludeList.Add(includes, AccountEntity.State);
                        AppServices.IncludeList.Add(includes, AccountEntity.Sums);
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Acts, Act.Items }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Acts, Act.Reports, ReportItem.Source }));
                        AppServices.ResourceLoader.Load(invoice, includes);
                        // Saves the invoice under snapshot isolation before any child account
                        // exists. The batch process built next carries every later change.
                        AppServices.EntityStore.Save(invoice, true, true, IsolationLevel.Snapshot);
                        var updateProcess = new Process("BLANK_PROCESS");
                        // Collects new and changed entities as items so they are written together
                        // when ProcessRunner.Run executes this process.
                        AppServices.Processings.SetBatchMode(updateProcess, true);

                        // Maps an organization code to the child account created for it, so all
                        // records of one organization share one account. For example, three
                        // records of code "0101" give one account and three record changes.
                        Dictionary<string, Invoice> lpus = new Dictionary<string, Invoice>();
                        foreach (CaseRecord record in AppServices.ChildReader.GetChildren(invoice))
                        {
                            if (!AppServices.ErrorCheck.HasErrors(record))
                            {
                                MedicalOrganization organization = AppServices.OrganizationResolver.GetOrganization(record);
                                // Accepts a record only when it resolves to an organization whose
                                // territory is non-blank and counts as home. Records that fail
                                // this keep their current account and are not added to the batch.
                                if (organization != null && !AppServices.TextChecks.IsBlank(AppServices.OrganizationInfo.GetTerritory(organization)) && AppServices.TerritoryCheck.IsHome(AppServices.OrganizationInfo.GetTerritory(organization)))
                                {
                                    Invoice account;
                                    if (!lpus.TryGetValue(AppServices.CodeReader.GetCode(organization), out account))
                                    {
                                        // The new account is added to the batch once, when it is
                                        // first created. Every matching record is then added as
                                        // changed.
                                        account = (Invoice)CreateAccount(invoice, organization, "IES.OMS_SCHET");
                                        lpus.Add(AppServices.CodeReader.GetCode(organization), account);
                                        AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForNew(account));
                                    }
                                    AppServices.AccountLinks.SetAccount(record, account);
                                    AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForChanged(record));
                                }
                            }
                        }
                        // Adds the invoice's higher-level account and higher-level organization to
                        // the batch as parent items when they are set. Both are read through the
                        // relations loaded above.
                        if (AppServices.HigherLevelAccount.Get(invoice) != null)
                        {
                            AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForParent(AppServices.HigherLevelAccount.Get(invoice)));
                        }
                        if (AppServices.HigherLevelOrganization.Get(invoice) != null)
                        {
                            AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForParent(AppServices.HigherLevelOrganization.Get(invoice)));
                        }
                        // Sets the invoice's status value to 0 and marks the invoice changed, so
                        // this edit is written in the same batch as the child accounts.
                        AppServices.StatusValue.Set(AppServices.InvoiceStatus.Of(invoice), 0);
                        AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForChanged(invoice));
                        AppServices.ProcessRunner.Run(updateProcess);
                        // Releases the resource lock on the invoice only after the batch has run.
                        // An exception before this point skips the release here.
                        AppServices.ResourceLocks.Release(invoice);

                        // Recalculates each created account by its id, one call per dictionary
                        // entry. This happens after Run, so the accounts already went through the
                        // batch. The source invoice is not recalculated in this variant.
                        foreach (KeyValuePair<string, Invoice> lpu in lpus)
                        {
                            AppServices.AccountRecalculator.Recalculate(AppServices.IdLists.Of(AppServices.Ids.Get(lpu.Value)));
                        }

                        return;
                    }
                    catch (Exception ex)
                    {
                        // Logs the formatted exception at critical level and rethrows the same
                        // exception object. The finally block still releases the operation lock.
                        AppServices.Log.Error(AppServices.VersionFormatter.Format(ex), "Ошибка раскасировки по СМО:", LogLevel.Critical);
                        throw ex;
                    }
                    finally
                    {
                        operationGuard.Release("EconomistCashiering");
                    }
                }
            }

            // Differs from the first variant in four ways: records with errors are not skipped,
            // each new account gets the invoice as parent and its own act, records are attached
            // through AttachRecord with item relinking, and the invoice is recalculated last.
            if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "CasheringBySMO"))
            {
                var invoice = AppServices.ProcessResources.GetResource(process) as Invoice;
                if (invoice != null)
                {
                    try
                    {
                        operationGuard.Acquire("CasheringBySMO");
                        var includes = new MessageList();
                        AppServices.IncludeList.Add(includes, CompareOperator.Default);
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Records, MedicalOrganization.Territory }));
                        AppServices.IncludeList.Add(includes, AccountEntity.ParentAccount);
                        AppServices.IncludeList.Add(includes, AccountEntity.ParentOrganization);
                        AppServices.IncludeList.Add(includes, AccountEntity.State);
                        AppServices.IncludeList.Add(includes, AccountEntity.Sums);
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Acts, Act.Items }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Acts, Act.Reports, ReportItem.Source }));
                        // Adds act groups and their entries through wildcard conditions, plus case
                        // doctors. This loads more than the first variant does, because
                        // AttachRecord touches report items and cards.
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Acts, Act.Groups, new WildcardCondition() }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Acts, Act.Groups, ActGroup.Entries, new WildcardCondition() }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Cases, ActGroup.Doctor }));
                        AppServices.ResourceLoader.Load(invoice, includes);
                        AppServices.EntityStore.Save(invoice, true, true, IsolationLevel.Snapshot);
                        var updateProcess = new Process("BLANK_PROCESS");
                        AppServices.Processings.SetBatchMode(updateProcess, true);

                        Dictionary<string, Invoice> lpus = new Dictionary<string, Invoice>();
                        foreach (CaseRecord record in AppServices.ChildReader.GetChildren(invoice))
                        {
                            MedicalOrganization organization = AppServices.OrganizationResolver.GetOrganization(record);
                            if (organization != null && !AppServices.TextChecks.IsBlank(AppServices.OrganizationInfo.GetTerritory(organization)) && AppServices.TerritoryCheck.IsHome(AppServices.OrganizationInfo.GetTerritory(organization)))
                            {
                                Invoice account;
                                if (!lpus.TryGetValue(AppServices.CodeReader.GetCode(organization), out account))
                                {
                                    account = (Invoice)CreateAccount(invoice, organization, "IES.OMS_SCHET");
                                    // Points the new account at the source invoice as its parent
                                    // through a reference.
                                    AppServices.AccountParents.Set(account, (AccountEntity)AppServices.References.Of(invoice));
                                    lpus.Add(AppServices.CodeReader.GetCode(organization), account);
                                    AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForNew(account));
                                    // Creates and links the act before any record is attached.
                                    // AttachRecord reads the account's act when it relinks items,
                                    // so this order must hold.
                                    DataSource act = CreateAct(account);
                                    AppServices.ActLinks.Set(account, (DataSource)AppServices.References.Of(act));
                                    AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForNew(act));
                                }
                                // Passes true, so every report item on the record's card is moved
                                // to this account's act.
                                AttachRecord(record, account, updateProcess, true);
                            }
                        }

                        AppServices.ProcessRunner.Run(updateProcess);

                        foreach (KeyValuePair<string, Invoice> lpu in lpus)
                        {
                            AppServices.AccountRecalculator.Recalculate(AppServices.IdLists.Of(AppServices.Ids.Get(lpu.Value)));
                        }

                        // Recalculates the source invoice after its child accounts, as a separate
                        // call.
                        AppServices.AccountRecalculator.Recalculate(AppServices.IdLists.Of(AppServices.Ids.Get(invoice)));
                        return;
                    }
                    catch (Exception ex)
                    {
                        AppServices.Log.Error(AppServices.VersionFormatter.Format(ex), "Ошибка раскасировки по СМО:", LogLevel.Critical);
                        throw ex;
                    }
                    finally
                    {
                        operationGuard.Release("CasheringBySMO");
                    }
                }
            }

            // The fullest variant: it can include records with errors, picks the organization from
            // the record's attachment first, and also sends some non-home records to a single
            // account of a second type. Unlike the other two variants, it wraps failures in a new
            // exception.
            if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "FullTFOMSCashiering"))
            {
                var invoice = AppServices.ProcessResources.GetResource(process) as Invoice;
                if (invoice != null)
                {
                    try
                    {
                        operationGuard.Acquire("FullTFOMSCashiering");
                        // Unboxes the "WithErrors" process parameter directly, so the process must
                        // carry a boolean under that name. A null or non-boolean value throws, and
                        // control goes to the catch block.
                        bool importWithErrors = (bool)AppServices.ProcessLookup.GetParameter(process, "WithErrors");
                        var includes = new MessageList();
                        AppServices.IncludeList.Add(includes, CompareOperator.Default);
                        AppServices.IncludeList.Add(includes, AccountEntity.State);
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, new ContextKey("IES.OMS_SCHET_ZAP"), CaseRecord.Cases }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Records, MedicalOrganization.Territory }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Patients }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Policies }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Attachments, AttachmentLinks.Organization, MedicalOrganization.Territory }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Acts, Act.Items }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Acts, Act.Reports, ReportItem.Source }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Cases, ActGroup.Entries, ReportItem.Source }));
                        AppServices.IncludePaths.Add(includes, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Cases, ActGroup.Doctor }));

                        // Runs three queries over "IES.OMS_SCHET_ZAP",
                        // "IES.SCHET_SLUCH_ACCOMPLISHED" and "IES.INSURANCE_AFFILATIION". Each
                        // uses the same six row checks. A row that passes all six adds a path to
                        // its id under the matching relation, and each path list is added to the
                        // load as a filter.
                        RecordQuery recordQuery = AppServices.RecordQueries.SelectAll(AppServices.Sessions.Current(), "IES.OMS_SCHET_ZAP");
                        var recordFilter = new MessageList();
                        foreach (QueryRow row in AppServices.RowSets.Rows(AppServices.QueryRunner.Execute(recordQuery)))
                        {
                            // A row is kept only when every one of the six checks returns false.
                            // Any single true result leaves that row's id out of the filter.
                            if (!AppServices.RowChecks.IsPersonDeleted(row) &&
                                !AppServices.CardChecks.IsAmbCardEnded(row) &&
                                !AppServices.RowChecks.AmbCardHasERR(row) &&
                                !AppServices.RowChecks.DsOnkNePodtvergden(row) &&
                                !AppServices.RowChecks.SluchPeroitIsLocked(row) &&
                                !AppServices.RowChecks.PrikrepIsLocked(row))
                            {
                                AppServices.IncludePaths.Add(recordFilter, new ConditionGroup(new Condition[] { AccountEntity.Self, new ContextKey("IES.OMS_SCHET_ZAP"), new ParamName(AppServices.RowIds.GetId(row)) }));
                            }
                        }
                        AppServices.IncludeLists.AddFilter(includes, recordFilter);

                        RecordQuery caseQuery = AppServices.RecordQueries.SelectAll(AppServices.Sessions.Current(), "IES.SCHET_SLUCH_ACCOMPLISHED");
                        var caseFilter = new MessageList();
                        foreach (QueryRow row in AppServices.RowSets.Rows(AppServices.QueryRunner.Execute(caseQuery)))
                        {
                            if (!AppServices.RowChecks.IsPersonDeleted(row) &&
                                !AppServices.CardChecks.IsAmbCardEnded(row) &&
                                !AppServices.RowChecks.AmbCardHasERR(row) &&
                                !AppServices.RowChecks.DsOnkNePodtvergden(row) &&
                                !AppServices.RowChecks.SluchPeroitIsLocked(row) &&
                                !AppServices.RowChecks.PrikrepIsLocked(row))
                            {
                                AppServices.IncludePaths.Add(caseFilter, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Cases, new ParamName(AppServices.RowIds.GetId(row)) }));
                            }
                        }
                        AppServices.IncludeLists.AddFilter(includes, caseFilter);

                        RecordQuery affiliationQuery = AppServices.RecordQueries.SelectAll(AppServices.Sessions.Current(), "IES.INSURANCE_AFFILATIION");
                        var affiliationFilter = new MessageList();
                        foreach (QueryRow row in AppServices.RowSets.Rows(AppServices.QueryRunner.Execute(affiliationQuery)))
                        {
                            if (!AppServices.RowChecks.IsPersonDeleted(row) &&
                                !AppServices.CardChecks.IsAmbCardEnded(row) &&
                                !AppServices.RowChecks.AmbCardHasERR(row) &&
                                !AppServices.RowChecks.DsOnkNePodtvergden(row) &&
                                !AppServices.RowChecks.SluchPeroitIsLocked(row) &&
                                !AppServices.RowChecks.PrikrepIsLocked(row))
                            {
                                AppServices.IncludePaths.Add(affiliationFilter, new ConditionGroup(new Condition[] { AccountEntity.Self, Relations.Affiliations, new ParamName(AppServices.RowIds.GetId(row)) }));
                            }
                        }
                        AppServices.IncludeLists.AddFilter(includes, affiliationFilter);

                        // Loads the invoice with the includes and the three filters. It then saves
                        // the invoice before building the batch, as the other variants do.
                        AppServices.ResourceLoader.Load(invoice, includes);
                        AppServices.EntityStore.Save(invoice, true, true, IsolationLevel.Snapshot);
                        var updateProcess = new Process("BLANK_PROCESS");
                        AppServices.Processings.SetBatchMode(updateProcess, true);
                        // Besides batch mode, this batch is set to skip checks and to commit
                        // deferred. These flags are set only in this variant.
                        AppServices.Processings.SetSkipChecks(updateProcess, true);
                        AppServices.Processings.SetDeferredCommit(updateProcess, true);
                        // Maps an organization code to its home-territory child account.
                        // mkt_mtr_lpu is created lazily and shared by every record routed to the
                        // second branch below.
                        Dictionary<string, Invoice> parents = new Dictionary<string, Invoice>();
                        ForeignAccount mkt_mtr_lpu = null;
                        // Takes the first entry of the insurance source cache. The cache must hold
                        // at least one entry, or the indexer throws before any record is
                        // processed.
                        InsuranceSource.Entry insuranceSource = ((RecordCacheBase<string, InsuranceSource.Entry>)InsuranceCaches.EmptyCast).GetAll()[0];
                        foreach (CaseRecord record in AppServices.ChildReader.GetChildren(invoice))
                        {
                            bool hasErrors = false;
                            // When importWithErrors is false, records with errors are skipped.
                            // When it is true, they are kept with hasErrors set, which later stops
                            // their items from being relinked to the act.
                            if (AppServices.ErrorCheck.HasErrors(record))
                            {
                                if (!importWithErrors)
                                    continue;
                                hasErrors = true;
                            }
                            // Uses the attachment's organization when the record has an attachment
                            // that names one. Otherwise it falls back to the organization resolved
                            // from the record itself.
                            MedicalOrganization organization = AppServices.Attachments.Get(record) != null && AppServices.AttachmentOrganizations.Get(AppServices.Attachments.Get(record)) != null
                                ? AppServices.AttachmentOrganizations.Get(AppServices.Attachments.Get(record))
                                : AppServices.OrganizationResolver.GetOrganization(record);
                            // Unlike the other variants, this check does not test the territory
                            // for blank before calling IsHome.
                            if (organization != null && AppServices.TerritoryCheck.IsHome(AppServices.OrganizationInfo.GetTerritory(organization)))
                            {
                                Invoice updated_mkt_LPU;
                                if (!parents.TryGetValue(AppServices.CodeReader.GetCode(organization), out updated_mkt_LPU))
                                {
                                    updated_mkt_LPU = (Invoice)CreateAccount(invoice, organization, "IES.OMS_SCHET");
                                    parents.Add(AppServices.CodeReader.GetCode(organization), updated_mkt_LPU);
                                    AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForNew(updated_mkt_LPU));
                                    AppServices.AccountParents.Set(updated_mkt_LPU, (AccountEntity)AppServices.References.Of(invoice));
                                    // New home-territory accounts get status value 1 and the
                                    // invoice as parent. Each also gets its own act, created
                                    // before any record is attached.
                                    AppServices.StatusValue.Set(AppServices.AccountStatus.Of(updated_mkt_LPU), 1);
                                    DataSource act = CreateAct(updated_mkt_LPU);
                                    AppServices.ActLinks.Set(updated_mkt_LPU, (DataSource)AppServices.References.Of(act));
                                    AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForNew(act));
                                }
                                // Passes !hasErrors, so a record imported with errors is linked to
                                // the account, and its card is linked too, but its report items
                                // keep their current act.
                                AttachRecord(record, updated_mkt_LPU, updateProcess, !hasErrors);
                            }
                            else if (organization != null && !AppServices.TerritoryCheck.IsHome(AppServices.OrganizationInfo.GetTerritory(organization))
                                || organization == null
                                    && !AppServices.TextChecks.IsBlank(AppServices.RecordTerritories.Get(record))
                                    && AppServices.InsuranceSourceInfo.GetOwner(insuranceSource) != null
                                    && AppServices.OwnerInfo.GetRegion(AppServices.InsuranceSourceInfo.GetOwner(insuranceSource)) != null
                                    && !AppServices.TextChecks.IsBlank(AppServices.RegionCodes.GetCode(AppServices.OwnerInfo.GetRegion(AppServices.InsuranceSourceInfo.GetOwner(insuranceSource))))
                                    && AppServices.TextMatcher.Matches(string.Concat(AppServices.RegionCodes.GetCode(AppServices.OwnerInfo.GetRegion(AppServices.InsuranceSourceInfo.GetOwner(insuranceSource)))), string.Concat(AppServices.RecordTerritories.Get(record))))
                            {
                                if (mkt_mtr_lpu == null)
                                {
                                    // Passes a null organization, so CreateAccount copies the
                                    // invoice number unchanged. The account is created once, on
                                    // the first routed record, with status value 8, the invoice as
                                    // parent and its own act.
                                    mkt_mtr_lpu = (ForeignAccount)CreateAccount(invoice, null, "IES.MTR_SCHET_LPU");
                                    AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForNew(mkt_mtr_lpu));
                                    AppServices.AccountParents.Set(mkt_mtr_lpu, (AccountEntity)AppServices.References.Of(invoice));
                                    AppServices.StatusValue.Set(AppServices.ForeignAccountStatus.Of(mkt_mtr_lpu), 8);
                                    DataSource act = CreateAct(mkt_mtr_lpu);
                                    AppServices.ActLinks.Set(mkt_mtr_lpu, (DataSource)AppServices.References.Of(act));
                                    AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForNew(act));
                                }
                                AttachRecord(record, mkt_mtr_lpu, updateProcess, !hasErrors);
                            }
                        }
                        AppServices.ProcessRunner.Run(updateProcess);

                        // Builds one recalculation process for the invoice and adds child
                        // recalculation processes for the shared account, when one exists, and for
                        // each home-territory account. A single Run then executes them all.
                        Process recalcProcess = AppServices.RecalculationProcesses.Create(AppServices.IdLists.Of(AppServices.Ids.Get(invoice)), null);
                        if (mkt_mtr_lpu != null)
                        {
                            AppServices.ProcessItems.Add(recalcProcess, AppServices.RecalculationProcesses.Create(AppServices.IdLists.Of(AppServices.Ids.Get(mkt_mtr_lpu)), null));
                        }
                        foreach (KeyValuePair<string, Invoice> lpu in parents)
                        {
                            AppServices.ProcessItems.Add(recalcProcess, AppServices.RecalculationProcesses.Create(AppServices.IdLists.Of(AppServices.Ids.Get(lpu.Value)), null));
                        }
                        AppServices.ProcessRunner.Run(recalcProcess);

                        // Writes the response from mkt_mtr_lpu, which is still null when no record
                        // reached the second branch.
                        AppServices.ResponseWriter.Write(output, process, mkt_mtr_lpu);

                        return;
                    }
                    catch (Exception ex)
                    {
                        AppServices.Log.Error(AppServices.VersionFormatter.Format(ex), "Ошибка полной раскасировки:", LogLevel.Critical);
                        // Logs at critical level, then throws a new exception with the original as
                        // inner exception. The finally block releases the operation lock.
                        throw new Exception("Ошибка полной раскасировки =>", ex);
                    }
                    finally
                    {
                        operationGuard.Release("FullTFOMSCashiering");
                    }
                }
            }
        }

        /// <summary>
        /// Creates an unsaved account of the given type under the invoice's type key and copies the
        /// invoice's header fields onto it. It resets the record count and both sums to zero. The
        /// caller must add the result to a batch for it to be written.
        /// </summary>
        private static AccountEntity CreateAccount(Invoice invoice, MedicalOrganization organization, string typeName)
        {
            Invoice account = (Invoice)AppServices.EntityFactory.Create(((ActEntry)invoice).TypeKey, typeName, true);
            ResourceObject.Assigner.Set(account, AccountEntity.Year, ResourceObject.Assigner.Get(invoice, AccountEntity.Year));
            ResourceObject.Assigner.Set(account, AccountEntity.Month, ResourceObject.Assigner.Get(invoice, AccountEntity.Month));
            ResourceObject.Assigner.Set(account, AccountEntity.ServiceGroup, ResourceObject.Assigner.Get(invoice, AccountEntity.ServiceGroup));
            ResourceObject.Assigner.Set(account, AccountEntity.ReportPeriod, ResourceObject.Assigner.Get(invoice, AccountEntity.ReportPeriod));
            ResourceObject.Assigner.Set(account, AccountEntity.Payer, ResourceObject.Assigner.Get(invoice, AccountEntity.Payer));
            ResourceObject.Assigner.Set(account, AccountEntity.Insurer, ResourceObject.Assigner.Get(invoice, AccountEntity.Insurer));
            ResourceObject.Assigner.Set(account, AccountEntity.DocumentDate, ResourceObject.Assigner.Get(invoice, AccountEntity.DocumentDate));
            ResourceObject.Assigner.Set(account, AccountEntity.Comment, ResourceObject.Assigner.Get(invoice, AccountEntity.Comment));
            ResourceObject.Assigner.Set(account, AccountEntity.Region, ResourceObject.Assigner.Get(invoice, AccountEntity.Region));
            ResourceObject.Assigner.Set(account, AccountEntity.Kind, ResourceObject.Assigner.Get(invoice, AccountEntity.Kind));
            ResourceObject.Assigner.Set(account, AccountEntity.Version, ResourceObject.Assigner.Get(invoice, AccountEntity.Version));
            ResourceObject.Assigner.Set(account, AccountEntity.Source, ResourceObject.Assigner.Get(invoice, AccountEntity.Source));
            ResourceObject.Assigner.Set(account, AccountEntity.RecordCount, 0);
            ResourceObject.Assigner.Set(account, Invoice.Sender, ResourceObject.Assigner.Get(invoice, Invoice.Sender));
            ResourceObject.Assigner.Set(account, Invoice.Recipient, ResourceObject.Assigner.Get(invoice, Invoice.Recipient));
            if (organization != null)
            {
                ResourceObject.Assigner.Set(account, Invoice.Organization, AppServices.References.Of(organization));
                // Derives a new number from the invoice number: the prefix is everything before
                // the first 'M', and the suffix is the second '_'-separated part. For example,
                // "ABM123S45_7" with sender id 99 and organization code "0101" gives
                // "ABM99S0101_7". The number must contain 'M' and '_', or Substring or the index
                // throws.
                string[] parts = string.Concat(AppServices.InvoiceNumbers.Get(invoice)).Split('_');
                string prefix = string.Concat(AppServices.InvoiceNumbers.Get(invoice)).Substring(0, string.Concat(AppServices.InvoiceNumbers.Get(invoice)).IndexOf('M'));
                string number = string.Format("{3}M{0}S{1}_{2}", AppServices.PathReader.Get(invoice, new ConditionGroup(new Condition[] { Invoice.Sender, DoctorRef.Id })), AppServices.CodeReader.GetCode(organization), parts[1], prefix);
                ResourceObject.Assigner.Set(account, Invoice.Number, number);
            }
            else
            {
                // With no organization, the account keeps the invoice's number exactly.
                ResourceObject.Assigner.Set(account, Invoice.Number, string.Concat(AppServices.InvoiceNumbers.Get(invoice)));
            }
            ResourceObject.Assigner.Set(account, AccountEntity.Owner, ResourceObject.Assigner.Get(invoice, AccountEntity.Owner));
            AppServices.DecimalFields.Set(AppServices.AccountSums.Payable(account), decimal.Zero);
            AppServices.DecimalFields.Set(AppServices.AccountSums.Accepted(account), decimal.Zero);
            return account;
        }

        /// <summary>
        /// Points the record and its card at the account through references. If relinkItems is
        /// true, it also moves every report item on the card to the account's act. The act must
        /// already be linked to the account. The record, the card and each relinked item are added
        /// to the batch as changed.
        /// </summary>
        private static void AttachRecord(CaseRecord record, AccountEntity account, Process updateProcess, bool relinkItems)
        {
            AppServices.AccountLinks.SetAccount(record, (AccountEntity)AppServices.References.Of(account));
            AppServices.CardAccounts.Set(AppServices.RecordCards.GetCard(record), (AccountEntity)AppServices.References.Of(account));
            if (relinkItems)
            {
                foreach (ReportItem item in AppServices.CardItems.GetItems(AppServices.RecordCards.GetCard(record)))
                {
                    AppServices.ItemActs.Set(item, (DataSource)AppServices.References.Of(AppServices.AccountActs.GetAct(account)));
                    AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForChanged(item));
                }
            }
            AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForChanged(record));
            AppServices.ProcessItems.Add(updateProcess, AppServices.ActionItems.ForChanged(AppServices.RecordCards.GetCard(record)));
        }

        private static DataSource CreateAct(AccountEntity account)
        {
            // Takes the next number from a counter whose key combines the account id with
            // "IES.SCHET_ACT". For example, an account with id 42 uses "42-IES.SCHET_ACT", so act
            // numbers run separately per account.
            int number = AppServices.ActCounters.Next("IES.SCHET_ACT", string.Format("{0}-{1}", AppServices.AccountIds.Of(account), "IES.SCHET_ACT"));
            // Creates the act with zero total and paid sums, the counter number, the current time
            // as its date and a back-reference to the account. The caller links the act to the
            // account and adds it to the batch.
            DataSource act = (DataSource)AppServices.EntityCreator.Create("IES.SCHET_ACT", true);
            AppServices.DecimalFields.Set(AppServices.ActSums.Total(act), decimal.Zero);
            AppServices.DecimalFields.Set(AppServices.ActSums.Paid(act), decimal.Zero);
            AppServices.IntFields.Set(AppServices.ActNumbering.NumberOf(act), number);
            AppServices.DateFields.Set(AppServices.ActDates.DateOf(act), AppServices.Clock.Now());
            AppServices.ActAccounts.Set(act, (AccountEntity)AppServices.References.Of(account));
            return act;
        }

        /// <summary>
        /// Gives each handler instance its own lock set keyed by strings. Execute uses the three
        /// process names as keys.
        /// </summary>
        public CashieringHandler()
        {
            operationGuard = new RecordLocker<string>();
        }
    }
}
