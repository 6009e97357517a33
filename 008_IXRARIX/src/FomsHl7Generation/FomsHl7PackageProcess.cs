/*
 * Publishes the process descriptors this handler offers: the registry's base entries for the
 * handler, followed by a fixed set of FOMS HL7 entries, each pairing a process name with an
 * optional second argument.
 */
namespace FomsHl7Generation
{
    internal sealed class FomsHl7PackageProcess : ProcessCore.ProcessHandlerBase
    {
        public override System.Collections.Generic.List<ProcessModel.ProcessDescriptor> GetProcesses()
        {
            // The registry's list for this handler is used as the starting list, so its base
            // entries come before the HL7 entries appended below.
            System.Collections.Generic.List<ProcessModel.ProcessDescriptor> lstResult = Services2.ProcessRegistry.GetBaseProcesses(this);
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_Process", null));
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_ZP1_Process", null));
            // Repeats the name from the previous line with a non-null second argument; nothing
            // here removes duplicates, so both entries are returned.
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_ZP2_Process", null));
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_ZP4_Process", null));
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_ZP6_Process", null));
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_ZP9_Process", null));
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_ZPR_Process", null));
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // The A08 process is listed three times: with two different second arguments and once
            // with null.
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_A08_Process", null));
            // The A03 process is listed only with a second argument, with no null entry.
            lstResult.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return lstResult;
        }
    }
}
