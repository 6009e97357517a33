/*
 * Produces the catalog's process list: it takes the list that ProcessListBuilder returns for this
 * registry and appends a fixed set of descriptors, each pairing a process name with a second
 * string or null.
 */
using System.Collections.Generic;

namespace Messaging.Hl7Processes
{
    internal sealed class Hl7ProcessRegistry : ProcessCatalogBase
    {
        public override List<ProcessDescriptor> GetProcesses()
        {
            // The fixed entries below are added after whatever this call returns, so they always
            // come last and in the order written.
            var processes = ProcessHelpers.ProcessListBuilder.GetProcesses(this);
            processes.Add(new ProcessDescriptor("FOMS_HL7_Process", null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP1_Process", null));
            // A name can appear more than once with different second arguments; nothing here
            // removes duplicates.
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP2_Process", null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP4_Process", null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP6_Process", null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZP9_Process", null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZPR_Process", null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // The A08 name gets three entries: two with different strings and one with null.
            processes.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            processes.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            processes.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", null));
            processes.Add(new ProcessDescriptor("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return processes;
        }
    }
}
