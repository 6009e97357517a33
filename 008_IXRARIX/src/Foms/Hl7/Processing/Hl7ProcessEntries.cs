/*
 * Builds the process-entry list for this HL7 provider by taking what the loader returns for it and
 * appending a fixed set of entries, each pairing a process name with either a second string or
 * null.
 */
namespace Foms.Hl7.Processing {
    internal sealed class Hl7ProcessEntries : Hl7ProcessProvider {
        public override System.Collections.Generic.List<ProcessEntry> GetProcessEntries() {
            // The fixed entries below are appended after the loaded ones, and this same list
            // object is returned.
            System.Collections.Generic.List<ProcessEntry> entries = ProcessEntryLoader.Load(this);
            entries.Add(new ProcessEntry("FOMS_HL7_Process", (string)null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP1_Process", (string)null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP2_Process", (string)null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP4_Process", (string)null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP6_Process", (string)null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP9_Process", (string)null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZPR_Process", (string)null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // A08 is added three times, twice with a second string and once with null, and ZP1 is
            // added twice, so names repeat in the list.
            entries.Add(new ProcessEntry("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            entries.Add(new ProcessEntry("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            entries.Add(new ProcessEntry("FOMS_HL7_A08_Process", (string)null));
            entries.Add(new ProcessEntry("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return entries;
        }
    }
}
