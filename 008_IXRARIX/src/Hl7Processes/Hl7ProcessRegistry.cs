/*
 * Builds the process definitions this provider exposes: the shared base entries come first, then
 * HL7 process names, each paired with either null or a second string value.
 */
namespace Hl7Processes {
	internal sealed class Hl7ProcessRegistry : ProcessProviderBase {

		public override System.Collections.Generic.List<ProcessDefinition> GetProcessEntries() {

			// Starts from the base entries built for this provider, so the HL7 entries below are
			// appended after them in the order written.
			System.Collections.Generic.List<ProcessDefinition> entries = ProcessEntries.ProcessEntryHelper.CreateBaseEntries(this);

			entries.Add(new ProcessDefinition("FOMS_HL7_Process", null));

			entries.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", null));
			// A name may repeat with a different second value, or with null; the list keeps every
			// pair as its own entry.
			entries.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
			entries.Add(new ProcessDefinition("FOMS_HL7_ZP2_Process", null));
			entries.Add(new ProcessDefinition("FOMS_HL7_ZP4_Process", null));
			entries.Add(new ProcessDefinition("FOMS_HL7_ZP6_Process", null));
			entries.Add(new ProcessDefinition("FOMS_HL7_ZP9_Process", null));
			entries.Add(new ProcessDefinition("FOMS_HL7_ZPR_Process", null));

			entries.Add(new ProcessDefinition("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));

			entries.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
			entries.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
			entries.Add(new ProcessDefinition("FOMS_HL7_A08_Process", null));
			entries.Add(new ProcessDefinition("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));

			return entries;
		}
	}
}
