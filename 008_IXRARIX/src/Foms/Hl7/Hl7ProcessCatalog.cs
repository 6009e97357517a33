/*
 * Builds this provider's process bindings by appending HL7 process names, each paired with a null
 * or an "IES." string, to the list returned by dm.bab.ljm(this).
 */
namespace Foms.Hl7 
{
	using System.Collections.Generic;

	internal sealed class Hl7ProcessCatalog : ProcessProviderBase
	{
		public override List<ProcessBinding> GetProcessBindings()
		{
			// Bindings are added to this returned list, so any entries it already holds stay ahead
			// of them.
			var bindings = dm.bab.ljm(this);
			bindings.Add(new ProcessBinding("FOMS_HL7_Process", (string)null));
			bindings.Add(new ProcessBinding("FOMS_HL7_ZP1_Process", (string)null));
			// The same process name can appear more than once, here with null and with a pack
			// string.
			bindings.Add(new ProcessBinding("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
			bindings.Add(new ProcessBinding("FOMS_HL7_ZP2_Process", (string)null));
			bindings.Add(new ProcessBinding("FOMS_HL7_ZP4_Process", (string)null));
			bindings.Add(new ProcessBinding("FOMS_HL7_ZP6_Process", (string)null));
			bindings.Add(new ProcessBinding("FOMS_HL7_ZP9_Process", (string)null));
			bindings.Add(new ProcessBinding("FOMS_HL7_ZPR_Process", (string)null));
			bindings.Add(new ProcessBinding("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
			bindings.Add(new ProcessBinding("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
			bindings.Add(new ProcessBinding("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
			bindings.Add(new ProcessBinding("FOMS_HL7_A08_Process", (string)null));
			// A03 is bound only with "IES.ZAGS_PACK", with no null-paired entry.
			bindings.Add(new ProcessBinding("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
			return bindings; 
		}
	}
}
