/*
 * Builds this handler's list of process descriptors by taking the base handler's list and
 * appending nine attachment-related names, each with a null second argument.
 */
namespace IXRARIX.Server {
    using System.Collections.Generic;

    internal sealed partial class ProcessAttachmentProcessHandler : BaseHandler {
        public override List<ProcessKey> GetProcessKeys() {
            // The base list comes first, so these descriptors are appended to
            // whatever it already holds rather than replacing it.
            List<ProcessKey> ReservadsInsert = base.GetProcessKeys();
            // The cast to string makes the compiler pick the ProcessKey constructor whose second
            // parameter is a string, so a bare null cannot match a different overload.
            ReservadsInsert.Add(new ProcessKey("ProcessAttachmentProcessJson", (string)null));
            ReservadsInsert.Add(new ProcessKey("ProcessAttachmentProcessXml", (string)null));
            ReservadsInsert.Add(new ProcessKey("CreateMisAttachment", (string)null));
            ReservadsInsert.Add(new ProcessKey("ProcessSendMisInsureds", (string)null));
            ReservadsInsert.Add(new ProcessKey("LoadAttachmentsFilesProcess", (string)null));
            ReservadsInsert.Add(new ProcessKey("LoadRespCsAttachmentsFilesProcess", (string)null));
            ReservadsInsert.Add(new ProcessKey("ExportAttachmentsFiles_M1_Process", (string)null));
            ReservadsInsert.Add(new ProcessKey("ExportAttachmentsFiles_M2_Process", (string)null));
            ReservadsInsert.Add(new ProcessKey("ExportAttachmentsFiles_G_Process", (string)null));
            // The caller gets the base entries followed by these nine, in the order they were
            // added.
            return ReservadsInsert;
        }
    }
}
