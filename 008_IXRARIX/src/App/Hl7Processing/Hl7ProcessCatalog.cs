/*
 * Builds the process list for this catalog by taking the descriptors that ProcessListBuilder
 * produces for it and appending a fixed set of HL7 process descriptors, some of which also carry a
 * second string argument.
 */
namespace App.Hl7Processing
{
    internal sealed class Hl7ProcessCatalog : ProcessCatalogBase
    {
        /// <summary>
        /// Перечень доступных процессов
        /// </summary>
        public override System.Collections.Generic.List<ProcessDescriptor> GetProcessDescriptors()
        {
            // The entries below are appended to the list this call returns, so they come after the
            // builder's entries.
            System.Collections.Generic.List<ProcessDescriptor> descriptors = ProcessListBuilder.GetProcessDescriptors(this);
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_Process"));
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_ZP1_Process"));
            // A name may be added more than once with different second arguments, and List does
            // not remove such repeats.
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_ZP2_Process"));
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_ZP4_Process"));
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_ZP6_Process"));
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_ZP9_Process"));
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_ZPR_Process"));
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // FOMS_HL7_A08_Process gets three entries: two with a second argument and one without.
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_A08_Process"));
            descriptors.Add(new ProcessDescriptor("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return descriptors;
        }
    }
}
