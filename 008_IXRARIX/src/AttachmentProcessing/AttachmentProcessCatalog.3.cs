/*
 * Builds the process list this provider exposes by taking the list that RouteRegistry.lpo returns
 * for this provider and appending nine entries, each named by a string.
 */
namespace AttachmentProcessing {
	internal sealed class AttachmentProcessCatalog : __n41d930cdbc7bd3eb0c986dae.AttachmentProcessProviderBase {
        /// <summary>
        /// Entries from lpo come first and the nine names follow in the order written, so a caller
        /// walking the list reaches them last.
        /// </summary>
        public override System.Collections.Generic.List<__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f> GetProcesses() {
            System.Collections.Generic.List<__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f> processes = ba46f9d18a2545ef9fa1ed585dcfe796.RouteRegistry.lpo(this);
            // Each entry pairs a process name with a null second argument, and the string cast
            // makes the compiler choose the constructor overload whose second parameter is a
            // string.
            processes.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("ProcessAttachmentProcessJson", (string)null));
            processes.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("ProcessAttachmentProcessXml", (string)null));
            processes.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("CreateMisAttachment", (string)null));
            processes.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("ProcessSendMisInsureds", (string)null));
            processes.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("LoadAttachmentsFilesProcess", (string)null));
            processes.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("LoadRespCsAttachmentsFilesProcess", (string)null));
            processes.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("ExportAttachmentsFiles_M1_Process", (string)null));
            processes.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("ExportAttachmentsFiles_M2_Process", (string)null));
            processes.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("ExportAttachmentsFiles_G_Process", (string)null));
            // The reference returned is the one lpo supplied, now holding its own entries plus the
            // nine appended here.
            return processes;
        }
    }
}
