/*
 * Builds the process list for this provider by taking the list the core catalog returns for it and
 * appending nine named attachment processes.
 */
namespace App.Attachments
{
    using System.Collections.Generic;

    internal sealed class AttachmentProcessProvider : global::ProcessProviderBase
    {
        public override System.Collections.Generic.List<global::ProcessDescriptor> GetProcesses()
        {
            System.Collections.Generic.List<global::ProcessDescriptor> list;
            // The catalog's list is extended in place here; no copy is made before the entries
            // below are added.
            list = global::Core.ProcessCatalog.GetProcesses(this);
            // Names are appended after the catalog entries, in this order, without checking for
            // duplicates, and each passes null as its second argument.
            list.Add(new global::ProcessDescriptor("ProcessAttachmentProcessJson", null));
            list.Add(new global::ProcessDescriptor("ProcessAttachmentProcessXml", null));
            list.Add(new global::ProcessDescriptor("CreateMisAttachment", null));
            list.Add(new global::ProcessDescriptor("ProcessSendMisInsureds", null));
            list.Add(new global::ProcessDescriptor("LoadAttachmentsFilesProcess", null));
            list.Add(new global::ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", null));
            list.Add(new global::ProcessDescriptor("ExportAttachmentsFiles_M1_Process", null));
            list.Add(new global::ProcessDescriptor("ExportAttachmentsFiles_M2_Process", null));
            list.Add(new global::ProcessDescriptor("ExportAttachmentsFiles_G_Process", null));
            return list;
        }
    }
}
