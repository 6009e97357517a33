namespace Attachments {
    using System.Collections.Generic;

    internal sealed class AttachmentExporter : ProcessCore.ProcessHandlerBase {
        /// <summary>
        /// Each name must match a process the host can dispatch; adding or renaming one here
        /// changes what the server offers.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcesses() {
            // Services2.bag.lnb supplies the starting list, so these descriptors are appended to
            // whatever it already holds rather than replacing it.
            List<ProcessModel.ProcessDescriptor> ReservadsInsert = Services2.bag.lnb(this);
            // Every descriptor passes a null second argument.
            ReservadsInsert.Add(new ProcessModel.ProcessDescriptor("ProcessAttachmentProcessJson", (string)null));
            ReservadsInsert.Add(new ProcessModel.ProcessDescriptor("ProcessAttachmentProcessXml", (string)null));
            ReservadsInsert.Add(new ProcessModel.ProcessDescriptor("CreateMisAttachment", (string)null));
            ReservadsInsert.Add(new ProcessModel.ProcessDescriptor("ProcessSendMisInsureds", (string)null));
            ReservadsInsert.Add(new ProcessModel.ProcessDescriptor("LoadAttachmentsFilesProcess", (string)null));
            ReservadsInsert.Add(new ProcessModel.ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", (string)null));
            // The three export variants are registered separately, one descriptor each.
            ReservadsInsert.Add(new ProcessModel.ProcessDescriptor("ExportAttachmentsFiles_M1_Process", (string)null));
            ReservadsInsert.Add(new ProcessModel.ProcessDescriptor("ExportAttachmentsFiles_M2_Process", (string)null));
            ReservadsInsert.Add(new ProcessModel.ProcessDescriptor("ExportAttachmentsFiles_G_Process", (string)null));
            return ReservadsInsert;
        }
    }
}
