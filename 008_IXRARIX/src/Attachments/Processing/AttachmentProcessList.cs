/*
 * Builds the attachment process catalog by taking the options from ProcessListBuilder for this
 * catalog and then appending nine fixed, named process options in a set order.
 */
using System.Collections.Generic;

namespace Attachments.Processing
{
    internal sealed class AttachmentProcessList : ProcessCatalogBase
    {
        public override List<RaldaVia.Dialog.Option> GetProcesses()
        {
            // The builder's options come first, so the named entries below follow whatever it
            // returns.
            List<RaldaVia.Dialog.Option> options = ProcessListBuilder.GetProcesses(this);

            // Each option carries only its process name, with null as the second argument.
            options.Add(new RaldaVia.Dialog.Option("ProcessAttachmentProcessJson", null));
            options.Add(new RaldaVia.Dialog.Option("ProcessAttachmentProcessXml", null));
            options.Add(new RaldaVia.Dialog.Option("CreateMisAttachment", null));
            options.Add(new RaldaVia.Dialog.Option("ProcessSendMisInsureds", null));
            options.Add(new RaldaVia.Dialog.Option("LoadAttachmentsFilesProcess", null));
            options.Add(new RaldaVia.Dialog.Option("LoadRespCsAttachmentsFilesProcess", null));
            options.Add(new RaldaVia.Dialog.Option("ExportAttachmentsFiles_M1_Process", null));
            options.Add(new RaldaVia.Dialog.Option("ExportAttachmentsFiles_M2_Process", null));
            options.Add(new RaldaVia.Dialog.Option("ExportAttachmentsFiles_G_Process", null));

            return options;
        }
    }
}
