/*
 * Builds this provider's process list: the shared catalog's entries for this job, followed by
 * fixed HL7 process descriptors, each paired with either a null or a named second argument.
 */
namespace Hl7Processing {
    internal sealed class Hl7ProcessProvider : AttachmentJobBase {
        public override System.Collections.Generic.List<ProcessDescriptor> GetProcesses() {
            // The catalog's entries come first, and the HL7 entries below are appended after them
            // in this exact order.
            System.Collections.Generic.List<ProcessDescriptor> processes = AttachmentJobCatalog.GetProcesses(this);
            processes.Add(new ProcessDescriptor("FOMS_HL7_Process", (string)null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP1_Process", (string)null));
            // A process name may be listed more than once with different second arguments: ZP1
            // appears twice and A08 three times.
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP2_Process", (string)null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP4_Process", (string)null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP6_Process", (string)null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP9_Process", (string)null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZPR_Process", (string)null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            processes.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            processes.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            processes.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", (string)null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return processes;
        }
    }
}
