/*
 * Builds the step list for this attachment job by taking the steps inherited from JobBase and
 * appending attachment steps, each named by a string in a MethodDescriptor.
 */
using System.Collections.Generic;

namespace App.Attachments {
    internal sealed class AttachmentProcessSteps: JobBase {

        public override List<MethodDescriptor> GetSteps() {
            // Starting from the base list keeps the inherited steps ahead of the ones added here.
            List<MethodDescriptor> msl = base.GetSteps();

            msl.Add(new MethodDescriptor("ProcessAttachmentProcessJson"  ));
            msl.Add(new MethodDescriptor("ProcessAttachmentProcessXml"   ));
            msl.Add(new MethodDescriptor("CreateMisAttachment"           ));
            msl.Add(new MethodDescriptor("ProcessSendMisInsureds"));
            msl.Add(new MethodDescriptor("LoadAttachmentsFilesProcess"));
            msl.Add(new MethodDescriptor("LoadRespCsAttachmentsFilesProcess"));
            
            // The three export entries come after the load entries in the returned list.
            msl.Add(new MethodDescriptor("ExportAttachmentsFiles_M1_Process"));
            msl.Add(new MethodDescriptor("ExportAttachmentsFiles_M2_Process"));
            msl.Add(new MethodDescriptor("ExportAttachmentsFiles_G_Process"));
            
            return msl;
        }
    }
}
