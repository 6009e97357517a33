/*
 * Builds the HL7 process definitions: the step registry's entries for this provider, then a fixed
 * set of named processes, each paired with null or a qualifier string.
 */
using System.Collections.Generic;

namespace Hl7Processing
{
    internal sealed class Hl7ProcessList : Hl7ProcessProviderBase
    {
        public override List<ProcessDefinition> GetHl7Processes()
        {
            // The registry's list is extended in place and returned, so its entries precede the
            // additions, which keep the order written.
            List<ProcessDefinition> a = ServiceLocator.StepRegistry.GetHl7Processes(this);
            a.Add(new ProcessDefinition("FOMS_HL7_Process", null));
            a.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", null));
            a.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", "IXRARIX.POLICY_PACK"));
            a.Add(new ProcessDefinition("FOMS_HL7_ZP2_Process", null));
            a.Add(new ProcessDefinition("FOMS_HL7_ZP4_Process", null));
            a.Add(new ProcessDefinition("FOMS_HL7_ZP6_Process", null));
            a.Add(new ProcessDefinition("FOMS_HL7_ZP9_Process", null));
            a.Add(new ProcessDefinition("FOMS_HL7_ZPR_Process", null));
            a.Add(new ProcessDefinition("FOMS_HL7_ZWI_Process", "IXRARIX.PFR_PACK"));
            // Names may repeat with different second arguments; FOMS_HL7_A08_Process appears three
            // times, once with null.
            a.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IXRARIX.FOMS_MESSAGE_TYPE_ZP"));
            a.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IXRARIX.ZAGS_PACK"));
            a.Add(new ProcessDefinition("FOMS_HL7_A08_Process", null));
            a.Add(new ProcessDefinition("FOMS_HL7_A03_Process", "IXRARIX.ZAGS_PACK"));
            return a;
        }
    }
}
