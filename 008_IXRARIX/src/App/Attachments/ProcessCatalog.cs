/*
 * Builds the list of processes this catalog exposes: the registry's standard descriptions for this
 * instance, followed by nine named attachment processes.
 */
using System.Collections.Generic;

namespace App.Attachments
{
    internal sealed class ProcessCatalog : ProcessCatalogBase
    {
        /// <summary>
        /// Список названий процессов, являющихся частью данного класса
        /// </summary>
        /// <returns>Описания процессов</returns>
        public override List<ProcessDefinition> GetProcessList()
        {
            // The nine entries below are appended after the registry's entries, so standard
            // descriptions come first in the result.
            var res = ProcessRegistry.GetStandardProcessDescriptions(this);
            // Each added definition passes null as its second argument.
            res.Add(new ProcessDefinition("ProcessAttachmentProcessJson", null));
            res.Add(new ProcessDefinition("ProcessAttachmentProcessXml", null));
            res.Add(new ProcessDefinition("CreateMisAttachment", null));
            res.Add(new ProcessDefinition("ProcessSendMisInsureds", null));
            res.Add(new ProcessDefinition("LoadAttachmentsFilesProcess", null));
            res.Add(new ProcessDefinition("LoadRespCsAttachmentsFilesProcess", null));
            res.Add(new ProcessDefinition("ExportAttachmentsFiles_M1_Process", null));
            res.Add(new ProcessDefinition("ExportAttachmentsFiles_M2_Process", null));
            res.Add(new ProcessDefinition("ExportAttachmentsFiles_G_Process", null));
            // Returns the list object the registry returned, now extended with the nine entries.
            return res;
        }
    }
}
