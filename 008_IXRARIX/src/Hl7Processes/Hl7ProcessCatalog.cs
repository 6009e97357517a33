/*
 * Builds the ordered job-step list for HL7 processing. It starts from the base steps that
 * JobStepBuilder creates for this provider, then appends named HL7 process steps, some with a
 * second string argument.
 */
using System.Collections.Generic;

namespace Hl7Processes
{
    internal sealed class Hl7ProcessCatalog : JobProviderBase
    {
        public override List<JobStep> GetProcessEntries()
        {
            List<JobStep> list = JobStepBuilder.CreateBaseSteps(this);
            list.Add(new JobStep("FOMS_HL7_Process"));
            list.Add(new JobStep("FOMS_HL7_ZP1_Process"));
            // Process names repeat across entries, differing only in the second argument, so
            // entries are not unique by name.
            list.Add(new JobStep("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            list.Add(new JobStep("FOMS_HL7_ZP2_Process"));
            list.Add(new JobStep("FOMS_HL7_ZP4_Process"));
            list.Add(new JobStep("FOMS_HL7_ZP6_Process"));
            list.Add(new JobStep("FOMS_HL7_ZP9_Process"));
            list.Add(new JobStep("FOMS_HL7_ZPR_Process"));
            list.Add(new JobStep("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // The A08 process is listed three times: twice with distinct second arguments, then
            // once with none.
            list.Add(new JobStep("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            list.Add(new JobStep("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            list.Add(new JobStep("FOMS_HL7_A08_Process"));
            list.Add(new JobStep("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return list;
        }
    }
}
