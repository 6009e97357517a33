/*
 * Builds the process list this catalog returns by taking the entries from
 * DiagramServices.ProcessListHelper and appending a fixed set of HL7 process descriptors, some of
 * which carry a second string argument.
 */
namespace Hl7Processing
{
  internal sealed class Hl7ProcessCatalog : CutProcessBase
  {
    public override System.Collections.Generic.List<ProcessDescriptor> GetProcessEntries()
    {
      // The helper's entries come first, and every fixed descriptor below is appended after them
      // in the order written.
      System.Collections.Generic.List<ProcessDescriptor> processes = DiagramServices.ProcessListHelper.CreateEntryList(this);
      processes.Add(new ProcessDescriptor("FOMS_HL7_Process"));
      processes.Add(new ProcessDescriptor("FOMS_HL7_ZP1_Process"));
      // The same process name is added again with a second argument. The list keeps both entries,
      // with no deduplication.
      processes.Add(new ProcessDescriptor("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
      processes.Add(new ProcessDescriptor("FOMS_HL7_ZP2_Process"));
      processes.Add(new ProcessDescriptor("FOMS_HL7_ZP4_Process"));
      processes.Add(new ProcessDescriptor("FOMS_HL7_ZP6_Process"));
      processes.Add(new ProcessDescriptor("FOMS_HL7_ZP9_Process"));
      processes.Add(new ProcessDescriptor("FOMS_HL7_ZPR_Process"));
      processes.Add(new ProcessDescriptor("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
      // A08 is registered three times: twice with different second arguments and once without one.
      processes.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
      processes.Add(new ProcessDescriptor("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
      processes.Add(new ProcessDescriptor("FOMS_HL7_A08_Process"));
      processes.Add(new ProcessDescriptor("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
      return processes;
    }
  }

}
