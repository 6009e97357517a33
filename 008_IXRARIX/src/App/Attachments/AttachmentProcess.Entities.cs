/*
 * Builds the attachment process step list by taking the steps EntryListBuilder gives for this
 * catalog and appending nine named steps in a fixed order.
 */
using System.Collections.Generic;
using IXRARIX.Entities;

namespace App.Attachments
{
    internal sealed class AttachmentProcessCatalog : ProcessRegistryBase
    {
        public override System.Collections.Generic.List<ProcessInfo> GetProcessSteps()
        {
            // The appended entries come after whatever this call returns.
            System.Collections.Generic.List<ProcessInfo> a = EntryListBuilder.GetProcessSteps(this);
            // Casting null to string selects the ProcessInfo constructor overload whose second
            // parameter is a string.
            a.Add(new ProcessInfo("ProcessAttachmentProcessJson", (string)null));
            a.Add(new ProcessInfo("ProcessAttachmentProcessXml", (string)null));
            a.Add(new ProcessInfo("CreateMisAttachment", (string)null));
            a.Add(new ProcessInfo("ProcessSendMisInsureds", (string)null));
            a.Add(new ProcessInfo("LoadAttachmentsFilesProcess", (string)null));
            a.Add(new ProcessInfo("LoadRespCsAttachmentsFilesProcess", (string)null));
            a.Add(new ProcessInfo("ExportAttachmentsFiles_M1_Process", (string)null));
            a.Add(new ProcessInfo("ExportAttachmentsFiles_M2_Process", (string)null));
            a.Add(new ProcessInfo("ExportAttachmentsFiles_G_Process", (string)null));
            return a;
        }
    }
}
