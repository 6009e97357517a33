/*
 * Lists HL7 process entries: the shared catalog's entries for this provider followed by a fixed
 * set of named ones.
 */
using System.Collections.Generic;

namespace Hl7Processing;
internal sealed class Hl7ProcessCatalog : ProcessProviderBase
{
    public override List<ProcessEntry> GetProcesses()
    {
        // The fixed entries below are appended after whatever this call returns, so they end up
        // last.
        var result = ProcessCatalog.GetProcesses(this);
        result.Add(new ProcessEntry("FOMS_HL7_Process"));
        result.Add(new ProcessEntry("FOMS_HL7_ZP1_Process"));
        // A name may repeat with a different second argument, each forming its own entry; A08
        // appears three times.
        result.Add(new ProcessEntry("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
        result.Add(new ProcessEntry("FOMS_HL7_ZP2_Process"));
        result.Add(new ProcessEntry("FOMS_HL7_ZP4_Process"));
        result.Add(new ProcessEntry("FOMS_HL7_ZP6_Process"));
        result.Add(new ProcessEntry("FOMS_HL7_ZP9_Process"));
        result.Add(new ProcessEntry("FOMS_HL7_ZPR_Process"));
        result.Add(new ProcessEntry("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
        result.Add(new ProcessEntry("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
        result.Add(new ProcessEntry("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
        result.Add(new ProcessEntry("FOMS_HL7_A08_Process"));
        result.Add(new ProcessEntry("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
        return result;
    }
}
