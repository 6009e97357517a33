/*
 * Builds this handler's process definitions by taking the list the business-rules builder makes
 * for it and appending fixed HL7 entries, each pairing a process name with a second string or
 * null.
 */
namespace Foms.Hl7Processing
{
	using System.Collections.Generic;

	internal sealed class Hl7ProcessDefinitions : ProcessHandlerBase
	{
		public override List<ProcessDefinition> GetProcessDefinitions()
		{
			// The fixed entries are added to the returned list after the builder's own entries.
			List<ProcessDefinition> b = BusinessRules.ProcessListBuilder.GetProcessDefinitions(this);
			b.Add(new ProcessDefinition("FOMS_HL7_Process", null));
			b.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", null));
			// A name may repeat with different second arguments; A08 below appears three times.
			b.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
			b.Add(new ProcessDefinition("FOMS_HL7_ZP2_Process", null));
			b.Add(new ProcessDefinition("FOMS_HL7_ZP4_Process", null));
			b.Add(new ProcessDefinition("FOMS_HL7_ZP6_Process", null));
			b.Add(new ProcessDefinition("FOMS_HL7_ZP9_Process", null));
			b.Add(new ProcessDefinition("FOMS_HL7_ZPR_Process", null));
			b.Add(new ProcessDefinition("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
			b.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
			b.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
			b.Add(new ProcessDefinition("FOMS_HL7_A08_Process", null));
			b.Add(new ProcessDefinition("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
			return b;
		}
	}
}
