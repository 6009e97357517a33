/*
 * Registers the medical-request actions and kernel-update hooks, and during a save keeps the
 * MainSubItem marks on sub-items in step with their parent item. When a parent item is saved with
 * none of its three check flags passing the IntNumber test, MainSubItem is cleared on every
 * sub-item of that item. When a sub-item is saved with MainSubItem passing that test, every
 * sub-item of the same parent is set to '0'. Both updates run as SQL inside the transaction
 * returned by Connections.GetTransaction, with table and column names taken from metadata.
 */
using IES.DynamicAttributes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using RaldaVia.Entities.Configuration;

namespace App.MedicalRequests
{
    internal class MedicalRequestProcesses : ValidationCore.ProcessBase
    {
        /// <summary>
        /// The create actions are bound to the entity class they start from, while the delete
        /// actions carry no class.
        /// </summary>
        public override List<ActionDescriptor> GetMedicalRequestProcesses()
        {
            List<ActionDescriptor> list = base.GetMedicalRequestProcesses();
            list.Add(new ActionDescriptor("CreateMedicalRequestsProcess", "IES.MEDICAL_EXPERTISE"));
            list.Add(new ActionDescriptor("CreateFromClaimMedicalRequestsProcess", "IES.MAIN_SMO_ACT"));
            list.Add(new ActionDescriptor("CreateFromClaimMedicalRequestsProcess", "IES.SMO_ACT"));
            list.Add(new ActionDescriptor("CreateFromComplaintMedicalRequestsProcess", "IES.EXPERTISE_COMPLAINT"));
            list.Add(new ActionDescriptor("DeleteMedicalRequestItemErrors", (string)null));
            list.Add(new ActionDescriptor("DeleteMedicalRequestSubItemErrors", (string)null));
            list.Add(new ActionDescriptor("DeleteSankPreviewMedicalError", (string)null));
            return list;
        }

        /// <summary>
        /// Routes saves of both items and sub-items to ExecuteKernelUpdate under the KERNEL_UPDATE
        /// class.
        /// </summary>
        public override List<ActionDescriptor> GetKernelUpdateProcesses()
        {
            List<ActionDescriptor> list = base.GetKernelUpdateProcesses();
            list.Add(new ActionDescriptor("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_ITEM"));
            list.Add(new ActionDescriptor("KERNEL_UPDATE", "IES.MEDICAL_REQUEST_SUBITEM"));
            return list;
        }

        public override void ExecuteKernelUpdate(ProcessStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // A default token, so neither the transaction lookup nor the update can be cancelled.
            CancellationToken cancellationToken = default;
            if ((stage == ProcessStage.Save) && (process.GetObjectClass() == "KERNEL_UPDATE"))
            {
                string cmdText = null;
                string itemId = null;
                // Both updates target the sub-item table, whichever object is being saved.
                EntityDescriptor tableStructure = Connections.MetadataStructure.GetTableStructure("IES.MEDICAL_REQUEST_SUBITEM");
                // Entered only when at least one flag is non-null. If all three are null, nothing
                // is updated.
                if (process.GetCurrentObject() is IXRARIX.Entities.MEDICAL_REQUEST_ITEM medicalRequestItem
                    && (medicalRequestItem.IsMEK != null
                        || medicalRequestItem.IsMEE != null
                        || medicalRequestItem.IsEKMP != null))
                {
                    IXRARIX.Entities.MEDICAL_REQUEST_ITEM nmedicalRequestItem = medicalRequestItem;
                    ColumnSet viewAttribute = new ColumnSet();
                    viewAttribute.Add(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsMEK);
                    viewAttribute.Add(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsMEE);
                    viewAttribute.Add(IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaIsEKMP);
                    // The IntNumber test below reads the three flags after this Load and
                    // FlushAttributes, not only the values that were in memory before.
                    Connections.Workspace.Load(nmedicalRequestItem, viewAttribute);
                    Connections.Workspace.FlushAttributes(medicalRequestItem, false);
                    if (!(RaldaVia.Expressions.IntNumber.Is(medicalRequestItem.IsMEK) || RaldaVia.Expressions.IntNumber.Is(medicalRequestItem.IsMEE) || RaldaVia.Expressions.IntNumber.Is(medicalRequestItem.IsEKMP)))
                    {
                        // Table and column names are interpolated from metadata, and only the item
                        // ID goes in as a parameter.
                        cmdText = $@"
update {tableStructure.CaptionName}
set {tableStructure.GetAttribute("MainSubItem")} = null
where {tableStructure.GetAttribute("MedicalRequestItem")} = @MedicalRequestItemID;";
                        itemId = Convert.ToString(medicalRequestItem.GetClassID());
                    }
                }
                else if (process.GetCurrentObject() is IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM medicalRequestSubItem
                    && medicalRequestSubItem.MainSubItem != null && RaldaVia.Expressions.IntNumber.Is(medicalRequestSubItem.MainSubItem))
                {
                    // The parent reference is loaded because the update below needs the parent's
                    // ID.
                    Connections.Workspace.Load(medicalRequestSubItem, new ColumnSet((FieldReference)IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM.sipMedicalRequestItem));
                    Connections.Workspace.FlushAttributes(medicalRequestSubItem, false);
                    // Sets MainSubItem to '0' on every sub-item of the same parent, and the where
                    // clause also matches the sub-item being saved.
                    cmdText = $@"
update {tableStructure.CaptionName}
set {tableStructure.GetAttribute("MainSubItem")} = '0'
where {tableStructure.GetAttribute("MedicalRequestItem")} = @MedicalRequestItemID";
                    itemId = Convert.ToString(medicalRequestSubItem.MedicalRequestItem.GetClassID());
                }

                // cmdText stays null when neither branch matched, so no command is issued.
                if (!string.IsNullOrEmpty(cmdText))
                {
                    // The command joins the ambient transaction. The transaction is neither
                    // committed nor disposed here; only the command is disposed.
                    IDbTransaction dbTransaction = Connections.GetTransaction(ref cancellationToken);
                    IDbCommand dbCommand = Connections.Provider.CreateCommand();
                    try
                    {
                        dbCommand.Connection = dbTransaction.Connection;
                        dbCommand.Transaction = dbTransaction;
                        dbCommand.CommandType = CommandType.Text;
                        dbCommand.CommandTimeout = Connections.Constants.CommandTimeout;
                        dbCommand.CommandText = cmdText;
                        IDbDataParameter itemIdParameter = dbCommand.CreateParameter();
                        itemIdParameter.ParameterName = "@MedicalRequestItemID";
                        // The ID is passed as the class ID converted to a string.
                        itemIdParameter.Value = itemId;
                        dbCommand.Parameters.Add(itemIdParameter);
                        dbCommand.Execute(CommandBehavior2.NonQuery, cancellationToken, null);
                    }
                    finally
                    {
                        if (dbCommand != null) dbCommand.Dispose();
                    }
                }
            }
        }
    }
}
