/*
 * Builds corrected copies of outgoing invoices for a selected grouping. ExecuteProcess reads the
 * grouping's outer act items and then either stops, asks the user to confirm, or copies every
 * matching case into new entities. Each case is copied together with its record, owning invoice
 * and completed-case group, and the copies are saved in one transaction. Dictionaries keyed by
 * source Guid ensure each source invoice, record and group is copied once, however many cases
 * share it. After saving, the new invoices and the open source invoices are queued for
 * recalculation. HandleStage stores a changed item's correction group before commit and deletes
 * that group and its members' items after commit.
 */
namespace CorrectedInvoices
{
    /// <summary>
    /// Класс бизнес-объекта: "Создать исправленный счет".
    /// </summary>
    internal sealed class CorrectInvoiceProcess : CreateBObject
    {
        /// <summary>
        /// Получение списка наименований бизнес-процессов "Выполнить".
        /// </summary>
        /// <returns>Список наименований бизнес-процессов.</returns>
        public override System.Collections.Generic.List<ActionDescriptor> GetStartItems()
        {
            // Starts from the shared base list for this object and appends one entry. The action
            // menu thus offers everything the base offers plus the corrected-invoice process that
            // ExecuteProcess answers to.
            System.Collections.Generic.List<ActionDescriptor> result = AppServices.ActionCatalog.GetBaseStartItems(this);
            
            // The name must stay identical to the one tested in ExecuteProcess and passed to
            // SetContinuation; otherwise the menu entry would start a process that nothing here
            // handles.
            result.Add(new ActionDescriptor("CreateSchetCorrectProcess", null));
            
            return result;
        }

        /// <summary>
        /// Получение списка наименований бизнес-процессов "Откатить".
        /// </summary>
        /// <returns>Список наименований бизнес-процессов.</returns>
        public override System.Collections.Generic.List<ActionDescriptor> GetEndItems()
        {
            // Same pattern as GetStartItems: the base rollback list comes first and this class
            // adds one entry.
            System.Collections.Generic.List<ActionDescriptor> result = AppServices.ActionCatalog.GetBaseEndItems(this);
            
            // Adds the KERNEL_UPDATE rollback bound to the IES.OUTER_ACT_ITEM entity, the same
            // entity that ExecuteProcess queries and relinks.
            result.Add(new ActionDescriptor("KERNEL_UPDATE", "IES.OUTER_ACT_ITEM"));
            
            return result;
        }

        /// <summary>
        /// Процедура-обработчик. Обрабатывает результат работы асинхронных процедур-обработчиков.
        /// </summary>
        /// <param name="process">Бизнес-процесс, по результатам работы которого необходимо выполнить процедуру-обработчик.</param>
        /// <param name="processOutput">Контейнер с результатом выполнения бизнес-процесса.</param>
        public override void ExecuteProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // Every other process name falls through and the method does nothing, so unrelated
            // processes routed here have no effect.
            if (AppServices.TextMatcher.IsMatch(AppServices.ProcessNames.GetName(process), "CreateSchetCorrectProcess"))
            {
                // The target is used below as a query condition; if it is not a GroupingItem the
                // cast yields null and the whole body is skipped without any message.
                GroupingItem target = AppServices.ProcessTargets.GetTarget(process) as GroupingItem;

                if (target != null)
                {
                    // Field list for the item query: the item's invoice plus two paths, the state
                    // of its outer act and the invoice of its correction group. The predicates and
                    // the item loop further down read these values.
                    MessageList itemFields = new MessageList();
                    AppServices.FieldLists.AddField(itemFields, OuterActItem.Invoice);
                    AppServices.FieldPaths.AddPath(
                        itemFields, 
                        new ConditionGroup(new Condition[] { OuterActItem.OuterAct, OuterAct.State })
                        );
                    AppServices.FieldPaths.AddPath(
                        itemFields, 
                        new ConditionGroup(new Condition[] { OuterActItem.CorrectionGroup, ActGroup.Invoice })
                        );

                    // Items are selected with the grouping target itself as the condition, with
                    // Aggregate set and a snapshot isolation level assigned before the query runs.
                    EntityQuery itemQuery = new EntityQuery("IES.OUTER_ACT_ITEM", (Condition)target)
                        {
                            Aggregate = true
                        };

                    ((FilterableQuery)itemQuery).LockingLevel = System.Data.IsolationLevel.Snapshot;

                    AppServices.QueryFields.Attach(itemQuery, itemFields);

                    // The result is enumerated three times: by the two Any checks and by the loop
                    // that relinks items, so it is kept in a variable rather than queried again.
                    ExecutionPlan items = AppServices.QueryRunner.Run(itemQuery);

                    // First guard: if any item passes IsActiveCase (non-empty state code that
                    // StateChecks reports as active), creation stops with a client warning before
                    // anything is queued. The delegate is built on first use, cached in the static
                    // field and reused on later calls.
                    if (
                        System.Linq.Enumerable.Any(
                            System.Linq.Enumerable.Cast<OuterActItem>(items),
                            PredicateCache.HasNoCorrectionFilter ?? 
                            (PredicateCache.HasNoCorrectionFilter = new System.Func<OuterActItem, bool>(PredicateCache.Instance.IsActiveCase))
                            )
                        )
                    {
                        // Thrown before the transaction begins, so no save has been queued at this
                        // point.
                        throw new RaldaVia.Exceptions.ClientInformationException(
                            "По данному счету уже сформирован исправленный счет, пересоздание приведет к дублированию информации, формирование отменено", 
                            "Формирование счета в работе", 
                            MessageKind.Warning, 
                            null, 
                            null
                            );
                    }

                    // Second guard, skipped when the process carries a FORCE parameter. Without
                    // that parameter, any item that already has a correction group makes the
                    // method ask the user instead of proceeding.
                    if (AppServices.ProcessLookup.FindParameter(process, "FORCE") == null)
                    {
                        if (
                            System.Linq.Enumerable.Any(
                                System.Linq.Enumerable.Cast<OuterActItem>(items),
                                PredicateCache.HasCorrectionFilter ?? 
                                (PredicateCache.HasCorrectionFilter = new System.Func<OuterActItem, bool>(PredicateCache.Instance.HasSourceCase))
                                )
                            )
                        {
                            // Message text for the Yes/No prompt; it is passed through
                            // VersionFormatter before being placed in the request.
                            System.Text.StringBuilder text = new System.Text.StringBuilder();
                            AppServices.TextLines.Append(text, "");
                            AppServices.TextLines.Append(text, "\r\n\r\nВнимение - на данный момент счет может быть сформирован в зависимости от объема информации длительное время");

                            MessageBoxRequest request = new MessageBoxRequest
                                {
                                    Buttons = MessageButtons.YesNo,
                                    Caption = "Формирование счета в работе",
                                    Kind = MessageKind.Question,
                                    Text = AppServices.VersionFormatter.ToText(text)
                                };

                            // The prompt runs as its own client process. SetContinuation ties it
                            // to the name CreateSchetCorrectProcess and to the current process, so
                            // the answer is routed back to this class.
                            RaldaVia.Common.Process GenerateMessageBoxOnClientProcess = 
                                new RaldaVia.Common.Process("GenerateMessageBoxOnClient", request);
                            AppServices.ProcessLinks.SetContinuation(GenerateMessageBoxOnClientProcess, "CreateSchetCorrectProcess", process);

                            // The prompt process is written into the output and the method
                            // returns, so no copying happens in this run.
                            AppServices.ResponseWriter.Write(processOutput, process, GenerateMessageBoxOnClientProcess);

                            return;
                        }
                    }

                    // Fields copied from each source invoice onto its new copy, plus paths into
                    // the IES.MTR_SCHET and IES.MTR_SCHET_OUT contexts. EntityCopier copies only
                    // what this list names, so a new invoice value must be added here first.
                    MessageList invoiceFields = new MessageList();
                    AppServices.FieldLists.AddField(invoiceFields, AccountEntity.SchetCorrect);
                    AppServices.FieldLists.AddField(invoiceFields, AccountEntity.AccomplishedDate);
                    AppServices.FieldLists.AddField(invoiceFields, AccountEntity.ReasonDate);
                    AppServices.FieldLists.AddField(invoiceFields, AccountEntity.CPayType);
                    AppServices.FieldLists.AddField(invoiceFields, AccountEntity.IEschet);
                    AppServices.FieldLists.AddField(invoiceFields, AccountEntity.PlatCode);
                    AppServices.FieldLists.AddField(invoiceFields, AccountEntity.PlatType);
                    AppServices.FieldLists.AddField(invoiceFields, AccountEntity.PlatType);
                    AppServices.FieldLists.AddField(invoiceFields, AccountEntity.PlatName);
                    AppServices.FieldPaths.AddPath(
                        invoiceFields, 
                        new ConditionGroup(new Condition[] { new ContextKey("IES.MTR_SCHET"), Bill.SchetSluchCorrect })
                        );
                    AppServices.FieldPaths.AddPath(
                        invoiceFields, 
                        new ConditionGroup(new Condition[] { new ContextKey("IES.MTR_SCHET"), Bill.CommonState })
                        );
                    AppServices.FieldPaths.AddPath(
                        invoiceFields, 
                        new ConditionGroup(new Condition[] { new ContextKey("IES.MTR_SCHET_OUT"), OutgoingInvoice.Cases })
                        );

                    // Record fields: everything on the record and its IES.MTR_SCHET_OUT_ZAP
                    // context, expanded by the IES.SCHET_ZAP template. The template result
                    // replaces the list, so the Bind that follows works on the returned list.
                    MessageList recordFields = new MessageList();
                    AppServices.FieldLists.AddField(recordFields, CompareOperator.All);
                    AppServices.FieldPaths.AddPath(
                        recordFields, 
                        new ConditionGroup(new Condition[] { new ContextKey("IES.MTR_SCHET_OUT_ZAP"), CompareOperator.All })
                        );
                    recordFields = AppServices.QueryTemplates.Apply(AppServices.Templates.Get("IES.SCHET_ZAP"), recordFields);
                    // Nests invoiceFields under the record's Invoice field, so loading a record
                    // also loads its owner invoice with the fields needed for copying.
                    AppServices.SubQueries.Bind(
                        AppServices.FieldSelector.Select(recordFields, RecordFields.Invoice), 
                        invoiceFields
                        );

                    // Group fields start from the IES.SCHET_SLUCH_ACCOMPLISHED template over all
                    // fields. The added Record.Owner path reaches the invoice behind the group's
                    // record.
                    MessageList groupFields = new MessageList(
                        AppServices.QueryTemplates.Apply(
                            AppServices.Templates.Get("IES.SCHET_SLUCH_ACCOMPLISHED"), 
                            new MessageList(CompareOperator.All)
                            )
                        );
                    AppServices.FieldPaths.AddPath(
                        groupFields, 
                        new ConditionGroup(new Condition[] { ActGroup.Record, RecordLink.Owner })
                        );

                    // Case fields: all own fields plus the child collections for dental places,
                    // help profiles with their results, services, diagnoses, periods, coefficients
                    // and comments. EntityCopier copies only paths listed here into the new case,
                    // so a child left out is not carried into the correction.
                    MessageList caseFields = new MessageList();
                    AppServices.FieldLists.AddField(caseFields, CompareOperator.All);
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { new ContextKey("IES.MTR_SCHET_SLUCH"), CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.DentalPlaces, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.DentalPlaces, DentalPlace.Tooth, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.DentalPlaces, DentalPlace.Surface, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.HelpProfiles, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.HelpProfiles, HelpProfile.DayStay, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.HelpProfiles, HelpProfile.Tariff, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.HelpProfiles, HelpProfile.Result, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.HelpProfiles, HelpProfile.Result, CaseResult.ResultType, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.HelpProfiles, HelpProfile.Result, CaseResult.ResultType, ResultType.Code, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.Services, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.Services, new ContextKey("IES.MTR_SCHET_USL"), CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.Diagnoses, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.Periods, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.Coefficients, CompareOperator.All })
                        );
                    AppServices.FieldPaths.AddPath(
                        caseFields, 
                        new ConditionGroup(new Condition[] { Act.Comments, CompareOperator.All })
                        );
                    // After the template is applied, Record and Group are bound to the record and
                    // group lists. This gives one query tree: case → record → invoice, and case →
                    // group.
                    caseFields = AppServices.QueryTemplates.Apply(AppServices.Templates.Get("IES.SCHET_SLUCH"), caseFields);
                    AppServices.SubQueries.Bind(
                        AppServices.FieldSelector.Select(caseFields, Act.Record), 
                        recordFields
                        );
                    AppServices.SubQueries.Bind(
                        AppServices.FieldSelector.Select(caseFields, Act.Group), 
                        groupFields
                        );

                    // Cases are selected indirectly: a case qualifies when an IES.OUTER_ACT_ITEM
                    // matching the target exists under its group's OuterActItems. Example: a
                    // grouping with two items whose groups hold three cases yields those three
                    // cases.
                    EntityQuery caseQuery = 
                        new EntityQuery(
                            "IES.SCHET_SLUCH", 
                            new ExistsCondition(
                                "IES.OUTER_ACT_ITEM", 
                                new ConditionGroup(new Condition[] { Act.Group, ActGroup.OuterActItems }), 
                                (Condition)target
                                )
                            )
                        {
                            Aggregate = true
                        };

                    ((FilterableQuery)caseQuery).LockingLevel = System.Data.IsolationLevel.Snapshot;

                    AppServices.QueryFields.Attach(caseQuery, caseFields);

                    // Runs with the nested field tree attached, so each case carries the record,
                    // invoice and group fields that the loop below copies.
                    ExecutionPlan cases = AppServices.QueryRunner.Run(caseQuery);

                    // Saves are queued into this process and executed together by
                    // ProcessRunner.Run further down; the second argument passed to Begin is true.
                    var transaction = new RaldaVia.Common.Process("BLANK_PROCESS");
                    AppServices.Transactions.Begin(transaction, true);

                    // One BillingPeriod is shared by every entity created or loaded below. The
                    // three dictionaries map a source Guid to its copy, so each source invoice,
                    // record and group is copied once. With five cases on one record, one record
                    // copy and one invoice copy are made and all five new cases point to them.
                    BillingPeriod period = new BillingPeriod();
                    System.Collections.Generic.Dictionary<System.Guid, OutgoingInvoice> invoices 
                        = new System.Collections.Generic.Dictionary<System.Guid, OutgoingInvoice>();
                    System.Collections.Generic.Dictionary<System.Guid, SourceRecord> records 
                        = new System.Collections.Generic.Dictionary<System.Guid, SourceRecord>();
                    System.Collections.Generic.Dictionary<System.Guid, ActGroup> groups 
                        = new System.Collections.Generic.Dictionary<System.Guid, ActGroup>();

                    // Read once, so every new invoice gets the same date and timestamp.
                    System.DateTime now = AppServices.Clock.Now();

                    System.Collections.Generic.IEnumerator<ActEntry> entries = AppServices.Entries.Enumerate(cases);
                    try
                    {
                        while (AppServices.Enumerators.MoveNext(entries))
                        {
                            // Each case is copied into a fresh case using caseFields. Its links to
                            // record, group and act are then set below to the new or resolved
                            // entities.
                            InvoiceCase sourceCase = (InvoiceCase)(object)entries.Current;
                            InvoiceCase newCase = AppServices.InvoiceCaseFactory.Create(true, period);
                            AppServices.EntityCopier.Copy(sourceCase, newCase, caseFields, null);

                            // The record's owner is the source invoice; its Guid keys the invoices
                            // dictionary.
                            var sourceRecord = AppServices.CaseRecords.GetRecord(sourceCase);
                            var sourceOwner = AppServices.RecordOwners.GetOwner(sourceRecord);
                            System.Guid invoiceKey = AppServices.Keys.ToGuid(AppServices.EntityIds.GetId(sourceOwner));

                            OutgoingInvoice invoice;

                            // The first case seen for an invoice creates the copy: fields from
                            // invoiceFields, total reset to zero, date set to today, timestamp set
                            // to now, and fixed values for kind, category and state. Later cases
                            // of that invoice reuse the same copy.
                            if (!invoices.TryGetValue(invoiceKey, out invoice))
                            {
                                invoice = AppServices.OutgoingInvoiceFactory.Create(true, period);
                                AppServices.EntityCopier.Copy(sourceOwner, invoice, invoiceFields, null);
                                AppServices.FieldValues.SetInt(AppServices.OutgoingInvoiceFields.GetKind(invoice), 0);
                                AppServices.DecimalValues.Set(AppServices.InvoiceAmounts.GetTotal(invoice), decimal.Zero);
                                AppServices.DateValues.Set(AppServices.InvoiceDates.GetDate(invoice), now.Date);
                                AppServices.DateValues.Set(AppServices.InvoiceDates.GetTimestamp(invoice), now);
                                AppServices.FieldValues.SetInt(AppServices.OutgoingInvoiceFields.GetCategory(invoice), 1);
                                AppServices.FieldValues.SetInt(AppServices.InvoiceStates.GetState(invoice), 1);

                                // The account comes from AccountLookup when it finds one;
                                // otherwise the source owner itself is converted and used.
                                AccountEntity foundAccount = AppServices.AccountLookup.Find(sourceOwner);
                                AccountEntity account = foundAccount == null ? null : EntityConverter.Convert<AccountEntity>(foundAccount);
                                if (account == null)
                                {
                                    account = EntityConverter.Convert<AccountEntity>(sourceOwner);
                                }

                                AppServices.InvoiceAccounts.SetAccount(invoice, account);

                                invoices.Add(invoiceKey, invoice);

                                // Only invoices and cases are queued for saving in this loop. The
                                // new records and groups are attached to them through links and
                                // are not added to the transaction on their own.
                                AppServices.ProcessItems.Add(transaction, AppServices.ProcessItemFactory.ForSave(invoice));
                            }

                            System.Guid recordKey = AppServices.Keys.ToGuid(AppServices.RecordKeys.GetKey(sourceRecord));

                            SourceRecord record;

                            // A record is copied on first sight and linked to the invoice of the
                            // case that produced it; later cases of the same record reuse that
                            // copy.
                            if (!records.TryGetValue(recordKey, out record))
                            {
                                record = AppServices.SourceRecordFactory.Create(true, period);
                                AppServices.EntityCopier.Copy(sourceRecord, record, recordFields, null);
                                AppServices.SourceRecordLinks.SetInvoice(record, invoice);
                                records.Add(recordKey, record);
                            }

                            AppServices.InvoiceCaseLinks.SetRecord(newCase, record);

                            var sourceGroup = AppServices.CaseGroups.GetGroup(sourceCase);

                            // A case without a group cannot be placed, so the run stops with the
                            // case Guid in the message. This throw sits outside the try that wraps
                            // later errors, so it reaches the caller unwrapped, and the
                            // transaction has not been run yet.
                            if (sourceGroup == null)
                            {
                                throw new System.Exception(
                                    AppServices.Formatter.Format(
                                        "У случая с идентификатором {0} не заполнено поле \"Законченный случай\"", 
                                        (object)AppServices.Keys.ToGuid(AppServices.CaseIds.GetId(sourceCase))
                                        )
                                    );
                            }

                            System.Guid groupKey = AppServices.Keys.ToGuid(AppServices.GroupKeys.GetKey(sourceGroup));

                            ActGroup group;

                            // Group copy on first sight. Its record is set only if the source
                            // group had one, and then to the new record of the case that first
                            // brought this group. Its invoice is the invoice of that same case.
                            if (!groups.TryGetValue(groupKey, out group))
                            {
                                group = AppServices.ActGroupFactory.Create(true, period);
                                AppServices.EntityCopier.Copy(sourceGroup, group, groupFields, null);

                                if (AppServices.GroupRecords.GetRecord(sourceGroup) != null)
                                {
                                    AppServices.ActGroupLinks.SetRecord(group, record);
                                }

                                AppServices.ActGroupInvoices.SetInvoice(group, invoice);
                                groups.Add(groupKey, group);
                            }

                            AppServices.CaseGroupAssignment.SetGroup(newCase, group);

                            // The act is the source case's act converted to Act when one is
                            // present; with no act, the source case itself is used.
                            Act sourceAct = AppServices.CaseActs.GetAct(sourceCase);
                            Act act = sourceAct == null ? null : EntityConverter.Convert<Act>(sourceAct);
                            if (act == null)
                            {
                                act = EntityConverter.Convert<InvoiceCase>(sourceCase);
                            }

                            AppServices.ActAssignment.SetAct(newCase, act);
                            // The new case's state is set to 0, and its origin is the act just
                            // assigned, cast to InvoiceCase.
                            AppServices.FieldValues.SetInt(AppServices.CaseStates.GetState(newCase), 0);
                            AppServices.CaseOrigins.SetOrigin(newCase, (InvoiceCase)(object)AppServices.CaseActs.GetAct(newCase));

                            // Services copied with the case still point to their old group, so
                            // each one is moved to the new case's group.
                            System.Collections.Generic.IEnumerator<ActEntry> services = 
                                AppServices.ServiceEnumerator.GetEnumerator(AppServices.CaseServices.GetServices(newCase));
                            try
                            {
                                while (AppServices.Enumerators.MoveNext(services))
                                {
                                    AppServices.ServiceGroups.SetGroup(
                                        (CaseService)(object)services.Current, 
                                        AppServices.CaseGroups.GetGroup(newCase)
                                        );
                                }
                            }
                            finally
                            {
                                // Disposed in finally so the enumerator is released even when a
                                // service update throws.
                                if (services != null)
                                {
                                    AppServices.Disposer.Dispose(services);
                                }
                            }

                            // The case is queued last, after its record, group, act and services
                            // are set.
                            AppServices.ProcessItems.Add(transaction, AppServices.ProcessItemFactory.ForSave(newCase));
                        }
                    }
                    finally
                    {
                        if (entries != null)
                        {
                            AppServices.Disposer.Dispose(entries);
                        }
                    }

                    // Collects the Guids of the invoices behind the items' existing correction
                    // groups; a HashSet keeps each Guid once even when many items share one.
                    System.Collections.Generic.HashSet<System.Guid> sourceInvoiceIds = new System.Collections.Generic.HashSet<System.Guid>();

                    entries = AppServices.Entries.Enumerate(items);
                    try
                    {
                        while (AppServices.Enumerators.MoveNext(entries))
                        {
                            OuterActItem item = (OuterActItem)(object)entries.Current;

                            // Only items that already have a correction group contribute a source
                            // invoice id; when no item has one, the set stays empty.
                            if (AppServices.ItemGroups.GetCorrectionGroup(item) != null)
                            {
                                sourceInvoiceIds.Add(
                                    AppServices.Keys.ToGuid(
                                        AppServices.EntityIds.GetId(
                                            AppServices.GroupInvoices.GetInvoice(AppServices.ItemGroups.GetCorrectionGroup(item))
                                            )
                                        )
                                    );
                            }

                            ActGroup itemGroup;

                            // Items whose source group was copied above are relinked: each is
                            // loaded by Guid in the shared period, given the new group copy and
                            // queued for saving. Items whose group produced no copied case are
                            // left unchanged.
                            if (groups.TryGetValue(AppServices.Keys.ToGuid(AppServices.GroupKeys.GetKey(AppServices.ItemGroups.GetSourceGroup(item))), out itemGroup))
                            {
                                OuterActItem itemCopy = AppServices.OuterActItemFactory.Load(
                                    (object)AppServices.Keys.ToGuid(AppServices.OuterActItemIds.GetId(item)), 
                                    period
                                    );
                                AppServices.OuterActItemLinks.SetGroup(itemCopy, itemGroup);
                                AppServices.ProcessItems.Add(transaction, AppServices.ProcessItemFactory.ForSave(itemCopy));
                            }
                        }
                    }
                    finally
                    {
                        if (entries != null)
                        {
                            AppServices.Disposer.Dispose(entries);
                        }
                    }

                    try
                    {
                        // Executes every queued save. Any exception from here to the end of the
                        // try is wrapped in one message, with the original kept as the inner
                        // exception.
                        AppServices.ProcessRunner.Run(transaction);

                        // A second process that runs only after the saves succeed, so
                        // recalculation works on invoices that already exist.
                        RaldaVia.Common.Process recalculation = new RaldaVia.Common.Process("BLANK_PROCESS");

                        // Each new invoice gets a recalculation item with no date and a response
                        // entry keyed by its Guid, carrying its caption and the "Work" tag.
                        foreach (OutgoingInvoice outgoingInvoice in invoices.Values)
                        {
                            AppServices.ProcessItems.Add(
                                recalculation,
                                AppServices.StateProcesses.CreateRecalculation(
                                    AppServices.Keys.ToGuid(AppServices.EntityIds.GetId(outgoingInvoice)), 
                                    default(System.DateTime?)
                                    )
                                );

                            AppServices.ResponseWriter.Write(
                                processOutput,
                                (object)AppServices.Keys.ToGuid(AppServices.EntityIds.GetId(outgoingInvoice)),
                                AppServices.ResultFactory.Create(
                                    AppServices.CaptionFormatter.Format(AppServices.InvoiceCaptions.Get(outgoingInvoice), null), 
                                    false, 
                                    "Work"
                                    )
                                );
                        }

                        // Filter for source invoices: Id in the collected Guids and Status equal
                        // to 0. Source invoices that match both conditions are recalculated as
                        // well.
                        ParameterCollection parameters = new ParameterCollection();

                        AppServices.ParameterCollections.Add(
                            parameters,
                            new FilterClause(
                                AccountEntity.Id, 
                                new ConstantValue((object)System.Linq.Enumerable.ToArray(sourceInvoiceIds)), 
                                FilterOperator.In
                                )
                            );

                        AppServices.ParameterCollections.Add(
                            parameters,
                            new FilterClause(
                                AccountEntity.Status, 
                                new ConstantValue((object)0)
                                )
                            );

                        // Matching IES.SCHET rows are enumerated, and each is added as a
                        // recalculation item next to the new invoices.
                        entries = AppServices.Entries.Enumerate(
                            AppServices.QueryRunner.Run(new EntityQuery("IES.SCHET", (Condition)parameters))
                            );
                        try
                        {
                            while (AppServices.Enumerators.MoveNext(entries))
                            {
                                AccountEntity sourceInvoice = (AccountEntity)(object)entries.Current;

                                AppServices.ProcessItems.Add(
                                    recalculation,
                                    AppServices.ProcessItemFactory.ForRecalculation(sourceInvoice)
                                    );
                            }
                        }
                        finally
                        {
                            if (entries != null)
                            {
                                AppServices.Disposer.Dispose(entries);
                            }
                        }

                        // Runs all recalculations in one process after both invoice lists have
                        // been added.
                        AppServices.ProcessRunner.Run(recalculation);
                    }
                    catch (System.Exception ex)
                    {
                        // Wraps any failure from the save and recalculation steps; the inner
                        // exception keeps the original cause.
                        throw new System.Exception("Ошибка формирования исправленного счета!", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Процедура-обработчик. Обрабатывает результат работы вспомогательных процедур-обработчиков.
        /// </summary>
        /// <param name="operation">Тип операции.</param>
        /// <param name="process">Бизнес-процесс, по результатам работы которого необходимо выполнить процедуру-обработчик.</param>
        /// <param name="processOutput">Контейнер с результатом выполнения бизнес-процесса.</param>
        public override void HandleStage(ProcessStage operation, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // Only BeforeCommit and AfterCommit do extra work; every stage reaches the base
            // handler after the switch.
            switch (operation)
            {
                case ProcessStage.BeforeCommit:
                    // Acts only when the target is an outer act item and its change set has
                    // CorrectionGroup set.
                    OuterActItem item = AppServices.ProcessTargets.GetTarget(process) as OuterActItem;

                    if (item != null && AppServices.ChangeChecks.IsSet(AppServices.ChangeSets.Find(AppServices.ChangeTracker.GetChanges(item), OuterActItem.CorrectionGroup)))
                    {
                        // A converted copy is reloaded with the correction group's members, so the
                        // group stored below carries its member list for AfterCommit.
                        OuterActItem itemCopy = EntityConverter.Convert<OuterActItem>(item);

                        AppServices.EntityReloader.Reload(
                            itemCopy, 
                            new MessageList(
                                new ConditionGroup(new Condition[] { OuterActItem.CorrectionGroup, ActGroup.Members })
                                )
                            );

                        AppServices.EntityFlags.Set(itemCopy, true);

                        // The group is stored on the process under DELETE_OLD_ACCOMPLISHED, the
                        // key AfterCommit reads, so both stages must use the same key.
                        AppServices.ProcessLinks.SetValue(process, "DELETE_OLD_ACCOMPLISHED", AppServices.ItemGroups.GetCorrectionGroup(itemCopy));
                    }
                    
                    break;
                case ProcessStage.AfterCommit:
                    // Null when BeforeCommit stored nothing or the stored value is not an
                    // ActGroup; in that case nothing is deleted.
                    ActGroup oldGroup = AppServices.ProcessLookup.GetParameterValue(process, "DELETE_OLD_ACCOMPLISHED") as ActGroup;

                    if (oldGroup != null)
                    {
                        // Member items are deleted first and the group itself second, once the
                        // commit has completed.
                        AppServices.RecordDeleter.DeleteAll(
                            AppServices.GroupMembers.GetItems(oldGroup)
                            );

                        AppServices.EntityDeleter.Delete(oldGroup);
                    }

                    break;
            }

            // Called for every stage after this class's own work, so the base handling always
            // runs.
            AppServices.BaseHandlers.HandleStage(this, operation, process, processOutput);
        }

        /// <summary>
        /// Holds one instance whose methods back the two item predicates. The static delegate
        /// fields start as null; ExecuteProcess fills them on first use through ?? and reuses them
        /// afterwards.
        /// </summary>
        [System.Serializable]
        private sealed class PredicateCache
        {
            /// <summary>
            /// Created once in the static constructor; both delegates are bound to this instance.
            /// </summary>
            public static readonly PredicateCache Instance;

            /// <summary>
            /// Bound to IsActiveCase by ExecuteProcess and used by the first guard.
            /// </summary>
            public static System.Func<OuterActItem, bool> HasNoCorrectionFilter;

            /// <summary>
            /// Bound to HasSourceCase by ExecuteProcess and used by the confirmation guard.
            /// </summary>
            public static System.Func<OuterActItem, bool> HasCorrectionFilter;

            static PredicateCache()
            {
                Instance = new PredicateCache();
            }

            /// <summary>
            /// True only when the item's state code is not empty and StateChecks reports it active.
            /// Because &amp;&amp; short-circuits, IsActive is never called with an empty code.
            /// </summary>
            internal bool IsActiveCase(OuterActItem a)
            {
                return !AppServices.ValueChecks.IsEmpty(
                    AppServices.StateCodes.GetCode(
                        AppServices.ItemStates.GetState(a)
                        )
                    ) && 
                    AppServices.StateChecks.IsActive(
                        AppServices.StateCodes.GetCode(
                            AppServices.ItemStates.GetState(a)
                            )
                        );
            }

            /// <summary>
            /// True when the item already has a correction group; ExecuteProcess uses this to
            /// decide whether to ask the user for confirmation.
            /// </summary>
            internal bool HasSourceCase(OuterActItem a)
            {
                return AppServices.ItemGroups.GetCorrectionGroup(a) != null;
            }
        }
    }
}
