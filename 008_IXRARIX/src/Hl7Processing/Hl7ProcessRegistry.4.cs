/*
 * Builds the process definitions this catalog exposes: the default workset plus a fixed set of HL7
 * process names, some paired with a second string.
 */
using System.Collections.Generic;
namespace Hl7Processing {
	internal sealed class Hl7ProcessRegistry : ProcessCatalogBase {
		public override List<ProcessDefinition> 
			GetWorksetHandlerNames() {
			// Default entries come first, and the additions below are appended after them in the
			// order written.
			var result = ProcessRegistry.InitDefaultWorkset(this);
			result.Add(new ProcessDefinition("FOMS_HL7_Process",null));
			result.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process",null));
			// A process name can appear more than once with a different second argument, and the
			// list keeps each pairing as its own entry.
			result.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process","IES.POLICY_PACK"));
			result.Add(new ProcessDefinition("FOMS_HL7_ZP2_Process",null));
			result.Add(new ProcessDefinition("FOMS_HL7_ZP4_Process",null));
			result.Add(new ProcessDefinition("FOMS_HL7_ZP6_Process",null));
			result.Add(new ProcessDefinition("FOMS_HL7_ZP9_Process",null));
			result.Add(new ProcessDefinition("FOMS_HL7_ZPR_Process",null));
			result.Add(new ProcessDefinition("FOMS_HL7_ZWI_Process","IES.PFR_PACK"));
			result.Add(new ProcessDefinition("FOMS_HL7_A08_Process","IES.FOMS_MESSAGE_TYPE_ZP"));
			result.Add(new ProcessDefinition("FOMS_HL7_A08_Process","IES.ZAGS_PACK"));
			result.Add(new ProcessDefinition("FOMS_HL7_A08_Process",null));
			result.Add(new ProcessDefinition("FOMS_HL7_A03_Process","IES.ZAGS_PACK"));
			return result;
		}
	}
}
