/*
 * Builds the list of process definitions for this class by taking a base list from a helper and
 * appending nine attachment-related entries by name.
 */
using __n41d930cdbc7bd3eb0c986dae;
using System.Collections.Generic;
using ProcessDefinition = __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f;

namespace App.Mis.Attachments
{
    internal sealed class AttachmentProcesses : Hl7ProcessBase
    {
        public override List<ProcessDefinition> GetProcesses()
        {
            // The base list comes from el.bbc.loj for this instance, and the entries below are
            // added to that same list object before it is returned.
            List<ProcessDefinition> a = el.bbc.loj(this);
            // Each definition pairs a name with null, and the entries follow the base list in the
            // order written here.
            a.Add(new ProcessDefinition("ProcessAttachmentProcessJson", null));
            a.Add(new ProcessDefinition("ProcessAttachmentProcessXml", null));
            a.Add(new ProcessDefinition("CreateMisAttachment", null));
            a.Add(new ProcessDefinition("ProcessSendMisInsureds", null));
            a.Add(new ProcessDefinition("LoadAttachmentsFilesProcess", null));
            a.Add(new ProcessDefinition("LoadRespCsAttachmentsFilesProcess", null));
            a.Add(new ProcessDefinition("ExportAttachmentsFiles_M1_Process", null));
            a.Add(new ProcessDefinition("ExportAttachmentsFiles_M2_Process", null));
            a.Add(new ProcessDefinition("ExportAttachmentsFiles_G_Process", null));
            return a;
        }
    }
}
