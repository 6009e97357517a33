/*
 * Builds the list of supported HL7 process definitions. It starts from the list
 * ProcessCatalog.GetProcessEntries returns for this registry, then appends a fixed set of entries,
 * some of which carry a second string argument.
 */
namespace Foms.Hl7Processing
{
    using System.Collections.Generic;

    /// <summary>
    /// The registry of HL7 processes.
    /// </summary>
    internal sealed class Hl7ProcessRegistry : ProcessCatalogBase
    {
        /// <summary>
        /// Gets the supported HL7 processes.
        /// </summary>
        /// <returns>
        /// List of supported processes.
        /// </returns>
        public override List<ProcessDefinition> GetHl7ProcessEntries()
        {
            // Entries added below are appended after whatever this call returned.
            List<ProcessDefinition> supportedRequests = ProcessCatalog.GetProcessEntries(this);
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_Process"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process"));
            // ZP1 appears twice: once with only a name, and once paired with a second string.
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_ZP2_Process"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_ZP4_Process"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_ZP6_Process"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_ZP9_Process"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_ZPR_Process"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_A08_Process"));
            supportedRequests.Add(new ProcessDefinition("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            // No duplicate check is made, so the list can repeat a name, and entries keep their
            // insertion order.
            return supportedRequests;
        }
    }
}
