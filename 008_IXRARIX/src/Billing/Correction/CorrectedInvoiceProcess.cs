/*
 * Builds a corrected outgoing invoice from the source invoice that a correction entity points to.
 * Execute first loads the correction with its source invoice, then queries every record of that
 * source invoice along with a deep tree of cases and their children. It then queues inserts for a
 * new invoice header and for copies of those records into one transactional process. It also
 * queues an update linking the correction to the new invoice, and a save of any invoice already
 * stored in its Correction property. The whole batch runs at the end, and the new invoice's id is
 * reported as the process result.
 */
namespace Billing.Correction
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using RaldaVia.Tools;
    using RaldaVia.Common;
    using RaldaVia.Expressions;
    using RaldaVia.Entities;
    using Common2;
    using Conditions;
    using Core;
    using ProcessHandlers;
    using RequestModels;
    using Requests;

    internal sealed class CorrectedInvoiceProcess : ProcessHandlerBase
    {
        /// <summary>
        /// Acts only when the process is named CreateSchetCorrectProcess and its Content is a
        /// CorrectedInvoice. Any other name or content type returns without touching result.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process arg, ProcessOutput result)
        {
            if (arg.GetName() == "CreateSchetCorrectProcess")
            {
                CorrectedInvoice objSchet = arg.Content as CorrectedInvoice;
                if (objSchet != null)
                {
                    // Load paths start at the correction's Invoice and reach its owner, parent,
                    // grandparent, details, all its fields and the IES.MTR_SCHET_OUT entity. The
                    // header fields copied below come from this load.
                    objSchet.LoadOptions = new FactLoadResult();
                    objSchet.LoadOptions.Add(new FilterGroup(new FilterCondition[] { CorrectedInvoice.Invoice, InvoiceBase.Owner }));
                    objSchet.LoadOptions.Add(new FilterGroup(new FilterCondition[] { CorrectedInvoice.Invoice, InvoiceBase.Parent }));
                    objSchet.LoadOptions.Add(new FilterGroup(new FilterCondition[] { CorrectedInvoice.Invoice, InvoiceBase.Parent, InvoiceBase.Parent }));
                    objSchet.LoadOptions.Add(new FilterGroup(new FilterCondition[] { CorrectedInvoice.Invoice, InvoiceBase.Details }));
                    objSchet.LoadOptions.Add(new FilterGroup(new FilterCondition[] { CorrectedInvoice.Invoice, ConditionOperators.All }));
                    objSchet.LoadOptions.Add(new FilterGroup(new FilterCondition[] { CorrectedInvoice.Invoice, new EntityReference("IES.MTR_SCHET_OUT"), ConditionOperators.All }));
                    // Snapshot isolation gives this load and the record query below a consistent
                    // view of the data while the copy is built.
                    objSchet.Load(true, true, IsolationLevel.Snapshot);

                    // Describes how deep each IES.SCHET_ZAP record is loaded: patient with policy
                    // kind, and cases with their complex, groups, oncology tree, services,
                    // sanctions, diagnoses, directions and attributes. CopyTo reuses the same
                    // options below, so this list also fixes what gets copied.
                    FactLoadResult loadOptions = new FactLoadResult();
                    loadOptions.Add(new FilterGroup(ConditionOperators.All));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { new EntityReference("IES.MTR_SCHET_OUT_ZAP"), ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Patient, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Patient, ItemAttributes.Policy, ParameterNames.Kind }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, new EntityReference("IES.MTR_SCHET_SLUCH"), ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Complex, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Groups, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Groups, ServiceFields.Criteria, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Groups, ServiceFields.Coefficients, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Oncology, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Oncology, PaymentFields.Consultations, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Oncology, PaymentFields.Diagnostics, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Oncology, PaymentFields.Treatments, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Oncology, PaymentFields.Treatments, DiagnosisFields.Drugs, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Oncology, PaymentFields.Treatments, DiagnosisFields.Drugs, DrugFields.Injections, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Services, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Services, new EntityReference("IES.MTR_SCHET_USL"), ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Sanctions, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Diagnoses, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Directions, ConditionOperators.All }));
                    loadOptions.Add(new FilterGroup(new FilterCondition[] { InvoiceAttributes.Cases, CaseFields.Attributes, ConditionOperators.All }));
                    // The entity type may expand the list further, and the expanded list replaces
                    // the local one for both the query and the copy.
                    loadOptions = EntityRegistry.GetEntityType("IES.SCHET_ZAP").ExpandLoadOptions(loadOptions);

                    QueryRequest request = new QueryRequest("IES.SCHET_ZAP");
                    request.LoadChildren = true;
                    ((IQueryOptions)request).IsolationLevel = IsolationLevel.Snapshot;
                    request.LoadOptions = loadOptions;

                    ItemBatch batch = new ItemBatch();
                    // The first condition keeps only records whose Invoice is the correction's
                    // source invoice.
                    batch.Add(new Condition(InvoiceAttributes.Invoice, new ValueWrapper(objSchet.SourceInvoice, null)));
                    // The second condition follows the Cases path to IES.SCHET_SLUCH. A nested
                    // link then goes from each case's Complex through Act to IES.OUTER_ACT_ITEM.
                    // Together these narrow the records by how their cases relate to outer act
                    // items.
                    LinkSet caseLink = new LinkSet();
                    caseLink.Path = new FilterGroup(InvoiceAttributes.Cases);
                    caseLink.EntityName = "IES.SCHET_SLUCH";
                    LinkSet itemLink = new LinkSet();
                    itemLink.Path = new FilterGroup(new FilterCondition[] { CaseFields.Complex, ItemAttributes.Act });
                    itemLink.EntityName = "IES.OUTER_ACT_ITEM";
                    ((IQueryOptions)caseLink).Filter = itemLink;
                    batch.Add(caseLink);
                    ((IQueryOptions)request).Filter = batch;
                    QueryResult records = request.Execute();

                    // Every insert and update below is queued on this process and only runs in the
                    // single transactional Execute at the end. A failure therefore leaves nothing
                    // half written.
                    RaldaVia.Common.Process process = new RaldaVia.Common.Process("BLANK_PROCESS");
                    process.InTransaction = true;

                    InvoiceOut source = (InvoiceOut)objSchet.SourceInvoice;
                    // The new header copies the identifying and period fields from the source.
                    // Status is reset to 0, the total starts at zero, the invoice date is today,
                    // and Kind and Version are both set to 1.
                    InvoiceOut invoice = (InvoiceOut)EntityFactory.Create("IES.MTR_SCHET_OUT", true);
                    invoice.Code.Value = source.Code.Value;
                    invoice.MoCode.Value = source.MoCode.Value;
                    invoice.InvoiceNumber.Value = source.InvoiceNumber.Value;
                    invoice.Year.Value = source.Year.Value;
                    invoice.Month.Value = source.Month.Value;
                    invoice.Status.Value = 0;
                    invoice.PeriodStart.Value = source.PeriodStart.Value;
                    invoice.PeriodEnd.Value = source.PeriodEnd.Value;
                    invoice.Payer.Value = source.Payer.Value;
                    invoice.Comment.Value = source.Comment.Value;
                    invoice.TotalAmount.Value = decimal.Zero;
                    DateTime now = DateTime.Now;
                    invoice.InvoiceDate.Value = now.Date;
                    invoice.CreatedAt.Value = now;
                    invoice.Kind.Value = 1;
                    invoice.Version.Value = 1;
                    // Territory is copied as a reference only when the source has one. Otherwise
                    // it is left at the new entity's default.
                    if (source.Territory != null)
                    {
                        invoice.Territory = (DictionaryRef)source.Territory.AsReference();
                    }
                    // OriginalInvoice always points at the head of the chain. If A was corrected
                    // by B, and B is now corrected, the new invoice's OriginalInvoice is A, not B.
                    if (source.OriginalInvoice != null)
                    {
                        invoice.OriginalInvoice = (InvoiceOut)source.OriginalInvoice.AsReference();
                    }
                    else
                    {
                        invoice.OriginalInvoice = (InvoiceOut)source.AsReference();
                    }
                    // The header insert is queued before any record insert, so the records that
                    // reference it are inserted after it.
                    process.AddCommand(invoice.GetInsertCommand());

                    new ProgressTracker();
                    InvoiceBase previous;
                    foreach (InvoiceRecord record in records)
                    {
                        // Each source record gets a fresh copy carrying the expanded load options,
                        // and the copy is then attached to the new invoice.
                        InvoiceRecord copy = InvoiceRecord.New(true, null);
                        record.CopyTo(copy, loadOptions, null);
                        copy.Invoice = invoice;
                        foreach (DetailRecord detail in copy.Cases)
                        {
                            // Each copied case is attached to the copy's id. If it has no
                            // OriginalCase yet, one is looked up among the source record's cases
                            // by the case's Id through the Identity field. An OriginalCase that is
                            // already set is kept, so chained corrections keep pointing at the
                            // first case.
                            detail.RecordId = copy.Id;
                            if (detail.OriginalCase == null)
                            {
                                detail.OriginalCase = (DetailRecord)record.Cases.Find(detail.Id, new FilterGroup(DetailRecord.Identity));
                            }
                            // Each copied case restarts at status 0, and SourceCase is set to the
                            // same case as OriginalCase.
                            detail.Status.Value = 0;
                            detail.SourceCase = (DetailRecord)detail.OriginalCase;
                            foreach (ChildRecord child in detail.Children)
                            {
                                // Children are pointed at the copied case's reference so they
                                // attach to the new case rather than the source case.
                                child.Case = detail.Reference;
                            }
                        }
                        process.AddCommand(copy.GetInsertCommand());
                    }

                    // The invoice already stored in Correction is captured before NewInvoice is
                    // set. If there is one, its save is queued after the correction's update.
                    previous = null;
                    if (objSchet.Correction != null)
                    {
                        previous = objSchet.Correction;
                    }
                    objSchet.NewInvoice = invoice;
                    process.AddCommand(objSchet.GetUpdateCommand());
                    if (previous != null)
                    {
                        process.AddCommand(previous.GetSaveCommand());
                    }

                    try
                    {
                        // The cache is invalidated only after the batch succeeds. The result then
                        // carries a link to the new invoice's id with the Work argument.
                        process.Execute();
                        invoice.Metadata.Cache.Invalidate();
                        result.AddResult(arg, EntityLink.Create(invoice.Id, null).ToProcessResult(false, "Work"));
                    }
                    catch (Exception ex)
                    {
                        // Any failure is rethrown as a generic exception with a fixed message, and
                        // the original error kept as the inner exception.
                        throw new Exception("Ошибка формирования исправленного счета!", ex);
                    }
                }
            }
        }
    }
}
