/*
 * Builds the process definitions this provider exposes by taking the registry's list for this
 * instance and appending a fixed set of HL7 process entries.
 */
using System.Collections.Generic;

namespace App.Hl7
{
  internal sealed class Hl7ProcessCatalog : ActionProviderBase
  {
    public override List<ProcessDefinition> GetProcessDefinitions()
    {
      // The fixed entries below are added after whatever the registry returned, so the registry's
      // entries keep their order at the front.
      List<ProcessDefinition> a = ProcessHost.ActionRegistry.GetProcessDefinitions(this);
      a.Add(new ProcessDefinition("FOMS_HL7_Process", null));
      a.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", null));
      // The same process name can repeat with a different second argument, null included; each
      // pairing becomes its own entry.
      a.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
      a.Add(new ProcessDefinition("FOMS_HL7_ZP2_Process", null));
      a.Add(new ProcessDefinition("FOMS_HL7_ZP4_Process", null));
      a.Add(new ProcessDefinition("FOMS_HL7_ZP6_Process", null));
      a.Add(new ProcessDefinition("FOMS_HL7_ZP9_Process", null));
      a.Add(new ProcessDefinition("FOMS_HL7_ZPR_Process", null));
      a.Add(new ProcessDefinition("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
      a.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
      a.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
      a.Add(new ProcessDefinition("FOMS_HL7_A08_Process", null));
      a.Add(new ProcessDefinition("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
      return a;
    }
  }
}
