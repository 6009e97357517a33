/*
 * Extends the inherited list of process registrations with a fixed set of HL7 process descriptors,
 * each pairing a process name with a second string or null.
 */
namespace Hl7Processing
{
    sealed class Hl7ProcessProvider : ProcessCatalogBase
    {
        public override System.Collections.Generic.List<ProcessDescriptor> GetProcessRegistrations()
        {
            // The base entries are fetched first, so the descriptors below are appended after
            // them.
            System.Collections.Generic.List<ProcessDescriptor> registrations = ProcessCatalogProxies.BaseCall.GetProcessRegistrations(this);
            registrations.Add(new ProcessDescriptor("FOMS_HL7_Process", (string)null));
            registrations.Add(new ProcessDescriptor("FOMS_HL7_ZP1_Process", (string)null));
            // ZP1 is registered twice, once with null and once with a string, giving two separate
            // descriptors for one name.
            registrations.Add(new ProcessDescriptor("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            registrations.Add(new ProcessDescriptor("FOMS_HL7_ZP2_Process", (string)null));
            registrations.Add(new ProcessDescriptor("FOMS_HL7_ZP4_Process", (string)null));
            registrations.Add(new ProcessDescriptor("FOMS_HL7_ZP6_Process", (string)null));
            registrations.Add(new ProcessDescriptor("FOMS_HL7_ZP9_Process", (string)null));
            registrations.Add(new ProcessDescriptor("FOMS_HL7_ZPR_Process", (string)null));
            registrations.Add(new ProcessDescriptor("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // A08 gets three descriptors: two strings, then null.
            registrations.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            registrations.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            registrations.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", (string)null));
            registrations.Add(new ProcessDescriptor("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            // Holds the base entries followed by the thirteen added here.
            return registrations;
        }
    }
}
