/*
 * Builds the process list for this catalog by taking the registrations that
 * ProcessServices.ProcessRegistry creates for this instance and appending a fixed set of named
 * process definitions, each with a null or string second argument.
 */
using System.Collections.Generic;

namespace Hl7.Messaging
{
	internal sealed class Hl7ProcessRegistry : ProcessingBase.ProcessCatalogBase
	{
		public override List<ProcessModel.ProcessDefinition> GetProcessRegistrations()
		{
			// The fixed entries below are appended after these, so they come last in the returned
			// list.
			List<ProcessModel.ProcessDefinition> registrations = ProcessServices.ProcessRegistry.CreateRegistrations(this);
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_Process", null));
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_ZP1_Process", null));
			// The same name is added again with a different second argument, and nothing here
			// removes duplicate names.
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_ZP2_Process", null));
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_ZP4_Process", null));
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_ZP6_Process", null));
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_ZP9_Process", null));
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_ZPR_Process", null));
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
			// A08 is added three times here, twice with a value and once with null.
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_A08_Process", null));
			registrations.Add(new ProcessModel.ProcessDefinition("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
			// The caller gets the base registrations plus these thirteen entries.
			return registrations;
		}
	}
}
