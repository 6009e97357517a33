/*
 * Builds the attachment process list by taking the base processes produced for this provider and
 * appending nine attachment-specific bindings in a fixed order.
 */
using System.Collections.Generic;

namespace Attachments
{
   internal sealed class AttachmentProcessProvider : ProcessProviderBase
   {
      #region Main

      public override List<ProcessBinding> GetProcesses()
      {
         // The base list comes first, so the attachment bindings added below follow it in the
         // returned list.
         List<ProcessBinding> tasks = Hl7Support.ProcessBuilder.GetBaseProcesses(this);

         // Each binding gives only a process name as a string, with null as its second argument.
         tasks.Add(new ProcessBinding("ProcessAttachmentProcessJson", null));
         tasks.Add(new ProcessBinding("ProcessAttachmentProcessXml", null));
         tasks.Add(new ProcessBinding("CreateMisAttachment", null));
         tasks.Add(new ProcessBinding("ProcessSendMisInsureds", null));
         tasks.Add(new ProcessBinding("LoadAttachmentsFilesProcess", null));
         tasks.Add(new ProcessBinding("LoadRespCsAttachmentsFilesProcess", null));
         tasks.Add(new ProcessBinding("ExportAttachmentsFiles_M1_Process", null));
         tasks.Add(new ProcessBinding("ExportAttachmentsFiles_M2_Process", null));
         tasks.Add(new ProcessBinding("ExportAttachmentsFiles_G_Process", null));

         return tasks;
      }
      #endregion
   }
}
