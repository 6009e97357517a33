/*
 * Builds the list of process names this catalog offers by taking the list from ProcessCatalogBase
 * and appending nine attachment processes, each wrapped in a TWebParm built from its name alone.
 */
using System.Collections.Generic;

using RaldaVia.WebApi;
using RaldaVia.Common;

namespace MisAttachments
{
    internal sealed class AttachmentProcessCatalog : ProcessCatalogBase
    {
        public override List<TWebParm> GetProcesses()
        {
            List<TWebParm> result;

            // The added names go after whatever the base returns. A name already in that list
            // would appear twice, since nothing here checks for duplicates.
            result = base.GetProcesses();
            result.Add(new TWebParm("ProcessAttachmentProcessJson"               ));
            result.Add(new TWebParm("ProcessAttachmentProcessXml"                ));
            result.Add(new TWebParm("CreateMisAttachment"                        ));
            result.Add(new TWebParm("ProcessSendMisInsureds"                     ));
            result.Add(new TWebParm("LoadAttachmentsFilesProcess"                ));
            result.Add(new TWebParm("LoadRespCsAttachmentsFilesProcess"          ));
            result.Add(new TWebParm("ExportAttachmentsFiles_M1_Process"          ));
            result.Add(new TWebParm("ExportAttachmentsFiles_M2_Process"          ));
            result.Add(new TWebParm("ExportAttachmentsFiles_G_Process"           ));

            return result;
        }

    }
}
