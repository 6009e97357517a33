/*
 * Builds the process entry list for this registry by taking the list that
 * ProcessCatalog.GetProcessEntries returns for this instance and appending fixed pairs of a
 * process name and an optional second value.
 */
using System.Collections.Generic;

namespace App.Hl7
{
    internal sealed class Hl7ProcessRegistry : ProcessCatalogBase
    {
        public override List<ProcessEntry> GetProcessEntries()
        {
            // Entries are added to the returned list itself, so the catalog's entries come first
            // and the fixed ones follow in the order written.
            List<ProcessEntry> entries = ProcessCatalog.GetProcessEntries(this);
            entries.Add(new ProcessEntry("FOMS_HL7_Process", null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP1_Process", null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP2_Process", null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP4_Process", null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP6_Process", null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZP9_Process", null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZPR_Process", null));
            entries.Add(new ProcessEntry("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // A name may repeat with different second values: FOMS_HL7_A08_Process is added three
            // times, once with null, and nothing here removes duplicates.
            entries.Add(new ProcessEntry("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            entries.Add(new ProcessEntry("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            entries.Add(new ProcessEntry("FOMS_HL7_A08_Process", null));
            entries.Add(new ProcessEntry("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return entries;
        }
    }
}
