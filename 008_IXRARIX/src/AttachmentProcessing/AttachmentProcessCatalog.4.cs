/*
 * Builds this catalog's list of attachment process definitions. It starts from the list that
 * ProcessServices.ProcessRegistry.GetCommonProcesses returns for this catalog, then appends nine
 * attachment-specific definitions, each built from three strings.
 */
using System.Collections.Generic;

namespace AttachmentProcessing
{
    internal sealed class AttachmentProcessCatalog : ProcessingBase.ProcessCatalogBase
    {
        /// <summary>
        /// The common entries come first and the attachment entries follow in the order they are
        /// added here, so anything listing the result sees that order.
        /// </summary>
        public override List<ProcessModel.ProcessDefinition> GetAttachmentProcesses()
        {
            var ret = ProcessServices.ProcessRegistry.GetCommonProcesses(this);
            // The JSON and XML entries differ only in the format named in each string.
            ret.Add(new ProcessModel.ProcessDefinition("ProcessAttachmentProcessJson", "Параметры передачи колличественного описи результатов (JSON)", "result_list_param_json"));
            ret.Add(new ProcessModel.ProcessDefinition("ProcessAttachmentProcessXml", "Параметры передачи колличественного описи результатов (XML)", "result_list_param_xml"));

            ret.Add(new ProcessModel.ProcessDefinition("CreateMisAttachment", "Параметры создания вложения МИС", "create_attachment_param"));
            ret.Add(new ProcessModel.ProcessDefinition("ProcessSendMisInsureds", "Параметры передачи космплекта документов", "attachment_client_process_param"));

            // These two loading entries mirror each other, and the second one adds a RespCs marker
            // to its identifier and key.
            ret.Add(new ProcessModel.ProcessDefinition("LoadAttachmentsFilesProcess", "Параметры обработки вложений на выгрузку", "attachment_load_process_param"));
            ret.Add(new ProcessModel.ProcessDefinition("LoadRespCsAttachmentsFilesProcess", "Параметры обработки вложений с ответом на выгрузку", "attachment_resp_cs_load_process_param"));

            // The three export entries follow one pattern, differing only by the M1, M2 or G
            // suffix.
            ret.Add(new ProcessModel.ProcessDefinition("ExportAttachmentsFiles_M1_Process", "Параметры заполнения архива М1", "export_attachment_m1_process_param"));
            ret.Add(new ProcessModel.ProcessDefinition("ExportAttachmentsFiles_M2_Process", "Параметры заполнения архива М2", "export_attachment_m2_process_param"));
            ret.Add(new ProcessModel.ProcessDefinition("ExportAttachmentsFiles_G_Process", "Параметры заполнения архива G", "export_attachment_g_process_param"));

            return ret;
        }
    }
}
