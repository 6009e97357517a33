/*
 * Adds the medical request actions to the process and kernel-update lists from the base class, and
 * after a KERNEL_UPDATE save runs one parameterized SQL update on the subitem table.
 * ExecuteProcess acts only at the AfterSave stage for that action name, and picks its statement
 * from the type of the input. Depending on that type, it either clears the main-subitem column for
 * every subitem of an item or sets that column to '0', inside the current transaction.
 */
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Server;

namespace App.MedicalRequests
{
    class MedicalRequestProcessor : ProcessHandlerBase
    {
        /// <summary>
        /// Returns the base list plus pairs of action name and entity name. The three delete
        /// actions get a null entity, and the create-from-claim action is listed for two entities.
        /// </summary>
        public override List<ActionDescriptor> GetProcessDefinitions()
        {
            var res = base.GetProcessDefinitions();

            res.Add(new ActionDescriptor("CreateMedicalRequestsProcess", "IES.MEDICAL_EXPERTISE"));
            res.Add(new ActionDescriptor("CreateFromClaimMedicalRequestsProcess", "IES.MAIN_SMO_ACT"));
            res.Add(new ActionDescriptor("CreateFromClaimMedicalRequestsProcess", "IES.SMO_ACT"));
            res.Add(new ActionDescriptor("CreateFromComplaintMedicalRequestsProcess", "IES.EXPERTISE_COMPLAINT"));

            res.Add(new ActionDescriptor("DeleteMedicalRequestItemErrors", null));
            res.Add(new ActionDescriptor("DeleteMedicalRequestSubItemErrors", null));
            res.Add(new ActionDescriptor("DeleteSankPreviewMedicalError", null));

            res.Add(new ActionDescriptor("SetDenyReasonProcess", "IES.MEDICAL_REQUEST_ITEM"));

            return res;
        }

        /// <summary>
        /// Registers KERNEL_UPDATE for both the item and the subitem entity, which is the action
        /// name that ExecuteProcess checks.
        /// </summary>
        public override List<ActionDescriptor> GetKernelUpdates()
        {
            var resBase = base.GetKernelUpdates();

            resBase.Add(new ActionDescriptor("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_ITEM"));
            resBase.Add(new ActionDescriptor("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_SUBITEM"));

            return resBase;
        }

        /// <summary>
        /// Returns min when value is below it, max when above it, and otherwise value. For example,
        /// Clamp(15, 0, 10) gives 10.
        /// </summary>
        T0 Clamp<T0>(T0 value, T0 min, T0 max)
        where T0 : IComparable<T0> =>
        value.CompareTo(min) < 0 ? min : (value.CompareTo(max) > 0 ? max : value);

        public override void ExecuteProcess(ProcessStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // A default token is passed by reference to TransactionContext.GetCurrent and then on
            // to CommandExecutor.Execute.
            CancellationToken token = default;
            if (stage == ProcessStage.AfterSave && string.Equals
            (process.ActionName, "KERNEL_UPDATE")) 
            {
                string sql = null;
                object itemId = null;
                EntityInfo subItemInfo = EntityMetadata.Get("IES.MEDICAL_REQUEST_SUBITEM");

                // The item branch is taken only when at least one of SourceId, TargetId or LinkId
                // is non-null. The SQL is built only if all three are non-empty after LoadFields
                // reloads them.
                if (process.InputArguments is CaseData item && (item.SourceId != null || item.TargetId != null || item.LinkId != null))
                {
                    CaseData target = item;
                    var fields = new MessageList();
                    fields.Add(CaseData.SourceIdField);
                    fields.Add(CaseData.TargetIdField);
                    fields.Add(CaseData.LinkIdField);
                    target.LoadFields(fields);
                    item.SetModified(false);
                    if (!ValueUtils.IsNullOrEmpty(item.SourceId) && !ValueUtils.IsNullOrEmpty(item.TargetId) && !ValueUtils.IsNullOrEmpty(item.LinkId))
                    {
                        // Sets MainSubItem to null on every subitem row whose MedicalRequestItem
                        // column equals this item's ID.
                        sql = string.Format
                         ("\r\nupdate {0} \r\nset {1} = null \r\nwhere {2} = @itemId;",
                             SqlNames.QuoteTable(subItemInfo.Table.Name), SqlNames.QuoteColumn(subItemInfo.Fields["MainSubItem"].ColumnName), SqlNames.QuoteColumn(subItemInfo.Fields["MedicalRequestItem"].ColumnName));
                        itemId = item.ID.Value;
                    }                  
                }
                else if (process.InputArguments is SubItemData subItem)
                {
                    // The subitem branch needs MainSubItem to be non-null yet empty by
                    // ValueUtils.IsNullOrEmpty; every other subitem leaves sql null.
                    if (subItem.MainSubItem != null && ValueUtils.IsNullOrEmpty(subItem.MainSubItem))
                    {
                        subItem.LoadFields(new MessageList(SubItemData.MainSubItemField));
                        subItem.SetModified(false);
                        // Writes '0' to MainSubItem for all subitems of the parent item, because
                        // itemId is bound to the parent item's ID, not this subitem's.
                        sql = string.Format
                         ("\r\nupdate {0} \r\nset {1} = '0' \r\nwhere {2} = @itemId",
                             SqlNames.QuoteTable(subItemInfo.Table.Name), SqlNames.QuoteColumn(subItemInfo.Fields["MainSubItem"].ColumnName), SqlNames.QuoteColumn(subItemInfo.Fields["MedicalRequestItem"].ColumnName));
                        itemId = subItem.MedicalRequestItem.ID.Value;
                    }
                }

                // sql stays null when no branch qualifies, so no command is created.
                if (!string.IsNullOrEmpty(sql))
                {
                    // The command takes the current transaction and its connection, so the update
                    // commits or rolls back together with that transaction.
                    IDbTransaction transaction = TransactionContext.GetCurrent(ref token); var command = DatabaseContext.Current.CreateCommand();
                    try
                    {
                        command.Connection = transaction.Connection;
                        command.Transaction = transaction;
                        command.CommandType = CommandType.Text;
                        command.CommandTimeout = DbSettings.CommandTimeout;
                        command.CommandText = sql;
                        IDbDataParameter idParameter = command.CreateParameter();
                        idParameter.ParameterName = "@itemId";
                        // The ID is bound as a parameter rather than formatted into the SQL text.
                        idParameter.Value = itemId;
                        command.Parameters.Add(idParameter);
                        CommandExecutor.Execute(command, ReaderBehavior.NonQuery, token, null);
                    }
                    finally
                    {
                        // The command is disposed even when Execute throws, and the exception
                        // still propagates.
                        if (command != null)
                        {
                            command.Dispose();
                        }
                    }
                }
            }
        }
    }
}
