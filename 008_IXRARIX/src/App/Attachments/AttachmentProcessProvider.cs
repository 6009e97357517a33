/*
 * Lists the process types this server provider offers for attachment handling: the catalog's
 * entries for this provider come first, followed by nine fixed entries named by string, each with
 * a null second argument.
 */
using System.Collections.Generic;
using __n21fa115705f1b15eb7a63b25;
using __nbd950ae6f4b22789af794728;
using ce52f496a1c546afbcd3a44550ce0d4b;

namespace App.Attachments
{
    /// <summary>Серверный поставщик процессов обработки прикреплений</summary>
    internal sealed class AttachmentProcessProvider : ProcessProviderBase
    {
        /// <summary>Создать список типов процессов</summary>
        public override List<ProcessInfo> GetProcesses()
        {
            // Fixed names are appended without checking whether the catalog already returned them,
            // so a name present in both would appear twice.
            var processTypes = ProcessCatalog.GetProcesses(this);
            processTypes.Add(new ProcessInfo("ProcessAttachmentProcessJson", null));
            processTypes.Add(new ProcessInfo("ProcessAttachmentProcessXml", null));
            processTypes.Add(new ProcessInfo("CreateMisAttachment", null));
            processTypes.Add(new ProcessInfo("ProcessSendMisInsureds", null));

            processTypes.Add(new ProcessInfo("LoadAttachmentsFilesProcess", null));
            processTypes.Add(new ProcessInfo("LoadRespCsAttachmentsFilesProcess", null));

            // The three export entries differ only in their name suffix, and the returned list
            // keeps the order in which entries are added.
            processTypes.Add(new ProcessInfo("ExportAttachmentsFiles_M1_Process", null));
            processTypes.Add(new ProcessInfo("ExportAttachmentsFiles_M2_Process", null));
            processTypes.Add(new ProcessInfo("ExportAttachmentsFiles_G_Process", null));
            return processTypes;
        }
    }
}
