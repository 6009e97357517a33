/*
 * Builds the catalog's list of process definitions by taking the list returned by
 * ProcessRegistry.GetProcessDefinitions for this instance and appending a fixed set of named
 * entries, some of which also carry a second string argument.
 */
using System.Collections.Generic;

namespace Hl7Routing 
{
	/// <summary>
	/// Реализация надстроек на серверной части.
	/// </summary>
	sealed class Hl7ProcessRegistry : ProcessCatalogBase
	{
		/// <summary>
		/// Точки входа процессинга ФОМС
		/// </summary>
        public override List<ProcessDefinition> GetProcessDefinitions()
        {
			// The returned list is appended to in place, so the fixed entries follow whatever the
			// registry supplies.
			List<ProcessDefinition> deletedAspects = ProcessRegistry.GetProcessDefinitions(this);
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_Process"));
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process"));
			// A repeated name with a different second argument is added as a separate entry;
			// nothing here removes duplicates.
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_ZP2_Process"));
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_ZP4_Process"));
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_ZP6_Process"));
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_ZP9_Process"));
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_ZPR_Process"));
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
			// Entries keep the order they are added in, so this third entry for the same name
			// comes last among them.
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_A08_Process"));
			deletedAspects.Add(new ProcessDefinition("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
			return deletedAspects;
		}		
	}
}
