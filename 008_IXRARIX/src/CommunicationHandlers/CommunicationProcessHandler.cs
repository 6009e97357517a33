/*
 * When the process name matches "IszlCommunicationProcess", records are queried from the IES.SCHET
 * table that are not yet flagged as sent and meet a condition on their document id. Each matching
 * Invoice that is not a Bill and has a document with file content is written to the source's
 * output folder and then marked as sent. The number of records written is reported back through
 * the process output.
 */
using System.Collections.Generic;
using RaldaVia.Common;

#pragma warning disable 1591

namespace CommunicationHandlers
{
    internal class CommunicationProcessHandler : ProcessHandlerBase
    {
        public override void HandleProcess(Process process, ProcessOutput output)
        {
            if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.Get(process), "IszlCommunicationProcess"))
            {
                // The first cached insurance source record supplies both the optional filter text
                // and the output folder used below.
                InsuranceSource.Record source = ((RecordCacheBase<string, InsuranceSource.Record>)InsuranceSourceStore.EmptyCast).GetValues()[0];

                EntityQuery query = new EntityQuery();
                query.CheckLinkedEntities = true;
                AppServices.QuerySources.SetTableName(query, "IES.SCHET");

                ParameterCollection filter = new ParameterCollection();
                // This group is OR-combined, so a sent flag of false and a sent flag that was
                // never set (null) both count as not sent.
                ParameterCollection notSentFilter = new ParameterCollection(LogicalOperator.Or);
                AppServices.Filters.Add(notSentFilter, new FilterClause(AccountEntity.SentFlag, new ConstantValue(false)));
                AppServices.Filters.Add(notSentFilter, new FilterClause(AccountEntity.SentFlag, new ConstantValue(null)));
                AppServices.Filters.Add(filter, notSentFilter);
                AppServices.Filters.Add(filter, new FilterClause(AccountEntity.DocumentId, new ConstantValue(null), true));

                // The source's filter text is optional. When present, it is parsed and added to
                // the top-level filter alongside the sent-flag and document conditions.
                if (!AppServices.Strings.IsEmpty(AppServices.SourceRecords.GetFilterText(source)))
                {
                    GroupingItem sourceFilter = (GroupingItem)AppServices.FilterParser.Parse(AppServices.Values.AsString(AppServices.SourceRecords.GetFilterText(source)));
                    AppServices.Filters.Add(filter, sourceFilter);
                }

                AppServices.QueryMessages.Set(query, new MessageList());
                // The document's file and file name are included in the query because the loop
                // reads both for every account.
                AppServices.Includes.Add(AppServices.QueryIncludes.Get(query), new ConditionGroup(new Condition[] { AccountEntity.Document, DocumentFields.File }));
                AppServices.Includes.Add(AppServices.QueryIncludes.Get(query), new ConditionGroup(new Condition[] { AccountEntity.Document, DocumentFields.FileName }));

                int sentCount = 0;
                ((FilterableQuery)query).Filter = filter;
                ExecutionPlan plan = AppServices.QueryExecutor.Execute(query);
                if (AppServices.Plans.Count(plan) > 0)
                {
                    IEnumerator<ActEntry> entries = AppServices.Plans.GetEnumerator(plan);
                    try
                    {
                        while (entries.MoveNext())
                        {
                            AccountEntity account = (AccountEntity)(object)entries.Current;
                            // An entry that is a Bill is skipped even when it is also an Invoice.
                            if (!(account is Bill) && account is Invoice)
                            {
                                var document = AppServices.Accounts.GetDocument(account);
                                if ((object)document != null)
                                {
                                    byte[] content = (byte[])AppServices.Files.GetContent(AppServices.Documents.GetFile(document));
                                    // Documents with null or zero-length content are left
                                    // unflagged, so a later run picks them up again.
                                    if (content != null && content.Length != 0)
                                    {
                                        string folder = AppServices.Values.AsString(AppServices.SourceRecords.GetOutputFolder(source));
                                        string fileName = AppServices.Values.AsString(AppServices.Documents.GetFileName(document));
                                        // The file is written before the flag is set and the
                                        // record is saved. If the write throws, the account stays
                                        // unsent. Documents with the same file name overwrite each
                                        // other in the folder.
                                        AppServices.FileStore.WriteAllBytes(AppServices.Paths.Combine(folder, fileName), content);
                                        AppServices.Properties.SetValue(AppServices.AccountProperties.SentFlag(account), true);
                                        AppServices.Entities.Save(account);
                                        sentCount++;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The enumerator is disposed even when writing or saving throws partway
                        // through the loop.
                        if (entries != null)
                        {
                            entries.Dispose();
                        }
                    }
                }

                // The count is reported even when nothing matched, in which case it is zero.
                AppServices.ResponseWriter.AddResult(output, process, sentCount);
            }
        }
    }
}
