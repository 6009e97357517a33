/*
 * Extends the inherited process catalog so that GetProcessEntries returns the base entries plus
 * nine attachment-related entries identified by name.
 */
using System.Collections.Generic;

namespace App.MisAttachments
{
    sealed class MisAttachmentProcessCatalog : Processing.ProcessCatalogBase
    {
        #region Постпроцессинг загрузки файлов карт и документов

        public override List<Messaging.ProcessEntry> GetProcessEntries()
        {
            // Starting from the base list keeps the inherited entries first, and the additions
            // follow in the order written.
            List<Messaging.ProcessEntry> x = base.GetProcessEntries();
            // Each entry is identified only by this string, and nothing here checks for a name
            // already present in the base list.
            x.Add(new Messaging.ProcessEntry("ProcessAttachmentProcessJson"));
            x.Add(new Messaging.ProcessEntry("ProcessAttachmentProcessXml"));
            x.Add(new Messaging.ProcessEntry("CreateMisAttachment"));
            x.Add(new Messaging.ProcessEntry("ProcessSendMisInsureds"));
            x.Add(new Messaging.ProcessEntry("LoadAttachmentsFilesProcess"));
            x.Add(new Messaging.ProcessEntry("LoadRespCsAttachmentsFilesProcess"));
            x.Add(new Messaging.ProcessEntry("ExportAttachmentsFiles_M1_Process"));
            x.Add(new Messaging.ProcessEntry("ExportAttachmentsFiles_M2_Process"));
            x.Add(new Messaging.ProcessEntry("ExportAttachmentsFiles_G_Process"));

            return x;
        }

 
        #endregion
    }
}
