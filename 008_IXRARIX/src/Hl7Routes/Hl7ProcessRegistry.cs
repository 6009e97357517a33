/*
 * Adds a fixed set of HL7 process descriptors to the inherited process list and returns the
 * combined list; each descriptor pairs a name with either null or a second string.
 */
using System.Collections.Generic;
using RaldaVia.Server;

namespace Hl7Routes
{
	internal sealed class Hl7ProcessRegistry : Processing.ProcessProviderBase
	{
		public override List<ProcessModels.ProcessDescriptor> BuildProcessList()
		{
			// Starting from the base list keeps every descriptor the parent provides, and the
			// entries below are appended after them in the order written.
			List<ProcessModels.ProcessDescriptor> lpaRet = base.BuildProcessList();
			lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_Process", null));
			lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_ZP1_Process", null));
			// A name can be added more than once: this process already appears with null above and
			// is added again here as a separate descriptor with a second string.
			lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
			lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_ZP2_Process", null));
			lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_ZP4_Process", null));
			lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_ZP6_Process", null));
			lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_ZP9_Process", null));
			lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_ZPR_Process", null));
                        lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
                        lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
                        lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
			lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_A08_Process", null));
			// Within this list, this name is added only with a second string, never with null.
			lpaRet.Add(new ProcessModels.ProcessDescriptor("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
			return lpaRet;
		}
	}
}
