/*
 * Builds this HL7 provider's list of workflow process entries by taking the default entries
 * fetched for this instance and appending a fixed set of named processes, each paired with a
 * second name or null.
 */
namespace App.Foms.Hl7
{
    using System.Collections.Generic;
    
    internal sealed class Hl7ProcessRegistry : Core.Hl7ProcessProviderBase
    {
        public override List<Workflow.ProcessEntry> GetProcessEntries()
        {
            // The list returned by the defaults is extended in place and returned, so these
            // entries follow the defaults in the order written.
            List<Workflow.ProcessEntry> tables = Registry.ProcessRegistryDefaults.GetProcessEntries(this);
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_Process", null));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_ZP1_Process", null));
            // A process name may appear more than once with different second values, as here and
            // for the A08 process; each pairing is a separate entry.
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_ZP1_Process", "IXRARIX.POLICY_PACK"));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_ZP2_Process", null));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_ZP4_Process", null));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_ZP6_Process", null));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_ZP9_Process", null));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_ZPR_Process", null));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_ZWI_Process", "IXRARIX.PFR_PACK"));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_A08_Process","IXRARIX.FOMS_MESSAGE_TYPE_ZP"));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_A08_Process", "IXRARIX.ZAGS_PACK"));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_A08_Process", null));
            tables.Add(new Workflow.ProcessEntry("FOMS_HL7_A03_Process", "IXRARIX.ZAGS_PACK"));
            return tables;
        }
    }
}
