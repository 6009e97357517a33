/*
 * Copies the attached files of pending invoices into a target folder, then starts the next process
 * with the number of files written. The first received file descriptor supplies the target folder
 * and an optional filter text. Invoices are selected when Exported is false or null, CmtStatus is
 * one of two codes, and they pass a condition on Deleted. Each invoice that is written is marked
 * Sent and Exported and saved right away, so later runs select only the rest.
 */
using System.IO;
using IES.Lib;
using RaldaVia.Tools;
using RaldaVia.Entities.Kernel;
using RaldaVia.Common;
using IXRARIX.Entities;
using Common2;
using Conditions;
using Constants;
using Core;
using ProcessHandlers;
using RequestModels;
using Requests;

namespace Communication
{
    class IszlCommunicationHandler : ProcessHandlerBase
    {
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (process.Name == "IszlCommunicationProcess")
            {
                SmevFile info = ((FileCache<string, SmevFile>)SmevFileStorage.ReceivedFiles).GetValues()[0];

                EntityQuery invoiceQuery = new EntityQuery();
                // The two Exported conditions form one OR group, and the two CmtStatus conditions
                // form another. Both groups go into the same outer batch as the Deleted condition.
                invoiceQuery.Distinct = true;
                invoiceQuery.EntityName = "IES.SCHET";
                ItemBatch invoiceFilter = new ItemBatch();
                ItemBatch orGroup = new ItemBatch(LogicalOperator.Or);
                orGroup.Add(new Condition(InvoiceRecord.Exported, new Constant(false)));
                orGroup.Add(new Condition(InvoiceRecord.Exported, new Constant(null)));
                invoiceFilter.Add(orGroup);
                invoiceFilter.Add(new Condition(InvoiceRecord.Deleted, new Constant(null), true));
                orGroup = new ItemBatch(LogicalOperator.Or);
                orGroup.Add(new Condition(InvoiceRecord.CmtStatus, new Constant(693)));
                orGroup.Add(new Condition(InvoiceRecord.CmtStatus, new Constant(562)));
                invoiceFilter.Add(orGroup);

                int exportedCount;
                QueryResult invoices;
                // The filter text is parsed only when it is not null, empty or zero. The result is
                // added to the same outer batch, alongside the built-in conditions.
                if (!Utilities.IsNullEmptyOrZero(info.Filter))
                {
                    ConditionItem extraFilter = (ConditionItem)ExpressionParser.Parse(info.Filter.ToString());
                    invoiceFilter.Add(extraFilter);
                }

                // The file name and content are loaded through the invoice's File path, so the
                // loop below can read them from each record.
                invoiceQuery.Fields = new FactLoadResult();
                invoiceQuery.Fields.AddPath(new FilterGroup(new FilterCondition[] { InvoiceRecord.File, FileRecord.NameField }));
                invoiceQuery.Fields.AddPath(new FilterGroup(new FilterCondition[] { InvoiceRecord.File, FileRecord.ContentField }));
                exportedCount = 0;
                ((IQueryOptions)invoiceQuery).Filter = invoiceFilter;
                invoices = EntityProvider.GetEntities(invoiceQuery);

                if (invoices.Count > 0)
                {
                    foreach (InvoiceRecord currentResult in invoices)
                    {
                        // Records are skipped when they are DeletedInvoice, are not Invoice, have
                        // no file, or have null or zero-length content.
                        if (!(currentResult is DeletedInvoice) && currentResult is Invoice && currentResult.File != null && currentResult.File.Content.Value != null && ((byte[])currentResult.File.Content.Value).Length != 0)
                        {
                            // The stored file name is combined with TargetPath as it is.
                            // WriteAllBytes overwrites any file that already has that name.
                            System.IO.File.WriteAllBytes(System.IO.Path.Combine(info.TargetPath.ToString(), currentResult.File.Name.ToString()), (byte[])currentResult.File.Content.Value);
                            // Sent and Exported are set only after the write succeeds, so an I/O failure leaves
                            // this invoice pending. Invoices already written earlier in the loop
                            // are still counted.
                            currentResult.Sent.SetValue(true);
                            currentResult.Exported.SetValue(true);
                            currentResult.Update();
                            exportedCount++;
                        }
                    }
                }

                // The count is passed on even when it is zero, for example when no invoice
                // matched.
                Managers.ProcessStarter.StartProcessObject(output, process, exportedCount);
            }
        }
    }
}
