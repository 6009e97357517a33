/*
 * Builds the list of process entries for this HL7 handler. It starts from the base entries the
 * factory makes for this instance, then appends fixed pairs of a process name and an optional
 * second value.
 */
namespace App.Hl7Processing
{
    internal sealed class Hl7ProcessRegistry : Hl7ProcessBase
    {
        public override System.Collections.Generic.List<ProcessModel.ProcessEntry> GetProcessEntries()
        {
            // The appended entries come after whatever the factory returns, so the base entries
            // keep their place at the front.
            System.Collections.Generic.List<ProcessModel.ProcessEntry> entries = ProcessEntryFactory.Instance.CreateBaseEntries(this);

            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_Process", null));
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_ZP1_Process", null));
            // Names may repeat. Here ZP1 is listed once with null and once with a value.
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_ZP2_Process", null));
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_ZP4_Process", null));
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_ZP6_Process", null));
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_ZP9_Process", null));
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_ZPR_Process", null));
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));

            // A08 gets three entries: two with values, then one with null.
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_A08_Process", null));

            // A03 is only added with a value and has no null entry.
            entries.Add(new ProcessModel.ProcessEntry("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));

            return entries;
        }
    }
}
