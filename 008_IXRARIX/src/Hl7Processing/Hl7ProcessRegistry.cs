/*
 * Builds the list of HL7 processes this provider offers by taking what the catalog returns for it
 * and appending fixed descriptors, each a process name paired with either null or a second string
 * argument.
 */
namespace Hl7Processing
{
    internal sealed class Hl7ProcessRegistry : global::ProcessProviderBase
    {
        public override System.Collections.Generic.List<global::ProcessDescriptor> GetProcesses()
        {
            // The catalog result is the base list, and every descriptor below is added after its
            // entries.
            var processes = global::ProcessCatalog.GetProcesses(this);
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_Process", null));
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_ZP1_Process", null));
            // ZP1 is listed twice, once with null and once with a second argument, so a name alone
            // does not identify one entry.
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_ZP2_Process", null));
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_ZP4_Process", null));
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_ZP6_Process", null));
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_ZP9_Process", null));
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_ZPR_Process", null));
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // A08 gets three descriptors, two with arguments and one with null.
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_A08_Process", null));
            processes.Add(new global::ProcessDescriptor("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            // Returns catalog entries first, then these in the order written.
            return processes;
        }
    }
}
