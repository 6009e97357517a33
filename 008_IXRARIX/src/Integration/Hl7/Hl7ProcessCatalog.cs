/*
 * Builds the list of process definitions by taking the default list for this instance and
 * appending fixed HL7 entries, each pairing a process name with either a null or an
 * "IES."-prefixed second value.
 */
namespace Integration.Hl7
{
    internal sealed class Hl7ProcessCatalog : Hl7ProcessBase
    {
        public override System.Collections.Generic.List<ProcessDefinition> GetProcessDefinitions()
        {
            // The default entries come first, and the HL7 entries follow in the order they are
            // added below.
            System.Collections.Generic.List<ProcessDefinition> definitions = DefaultProcesses.GetProcessDefinitions(this);
            definitions.Add(new ProcessDefinition("FOMS_HL7_Process", (string)null));
            definitions.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", (string)null));
            // This reuses the process name from the previous line with a non-null value, so the
            // list holds two separate entries for it.
            definitions.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            definitions.Add(new ProcessDefinition("FOMS_HL7_ZP2_Process", (string)null));
            definitions.Add(new ProcessDefinition("FOMS_HL7_ZP4_Process", (string)null));
            definitions.Add(new ProcessDefinition("FOMS_HL7_ZP6_Process", (string)null));
            definitions.Add(new ProcessDefinition("FOMS_HL7_ZP9_Process", (string)null));
            definitions.Add(new ProcessDefinition("FOMS_HL7_ZPR_Process", (string)null));
            definitions.Add(new ProcessDefinition("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // The A08 name is added three times: twice with values and once with null.
            definitions.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            definitions.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            definitions.Add(new ProcessDefinition("FOMS_HL7_A08_Process", (string)null));
            definitions.Add(new ProcessDefinition("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return definitions;
        }
    }
}
