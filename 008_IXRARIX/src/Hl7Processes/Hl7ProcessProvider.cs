/*
 * Builds the HL7 process list: it takes the entries that Core.ProcessCatalog returns for this
 * provider and appends fixed entries, each pairing a process name with either null or a string.
 */
using System.Collections.Generic;

namespace Hl7Processes
{
	internal sealed class Hl7ProcessProvider : ProcessProviderBase
	{
		public override List<ProcessEntry> GetHl7Processes()
		{
			// The entries below are added to the list object the catalog returned, and that same
			// object is returned.
			List<ProcessEntry> classes = Core.ProcessCatalog.GetHl7Processes(this);
			classes.Add(new ProcessEntry("FOMS_HL7_Process", null));
			// A name may repeat with a different second argument, as ZP1 does here and A08 does
			// three times below; nothing removes duplicates.
			classes.Add(new ProcessEntry("FOMS_HL7_ZP1_Process", null)); classes.Add(new ProcessEntry("FOMS_HL7_ZP1_Process", "IXRARIX.POLICY_PACK"));
			classes.Add(new ProcessEntry("FOMS_HL7_ZP2_Process", null));
			classes.Add(new ProcessEntry("FOMS_HL7_ZP4_Process", null));
			classes.Add(new ProcessEntry("FOMS_HL7_ZP6_Process", null));
			classes.Add(new ProcessEntry("FOMS_HL7_ZP9_Process", null));
			classes.Add(new ProcessEntry("FOMS_HL7_ZPR_Process", null));
			classes.Add(new ProcessEntry("FOMS_HL7_ZWI_Process", "IXRARIX.PFR_PACK"));
			classes.Add(new ProcessEntry("FOMS_HL7_A08_Process", "IXRARIX.FOMS_MESSAGE_TYPE_ZP"));
			classes.Add(new ProcessEntry("FOMS_HL7_A08_Process", "IXRARIX.ZAGS_PACK"));
			classes.Add(new ProcessEntry("FOMS_HL7_A08_Process", null));
			classes.Add(new ProcessEntry("FOMS_HL7_A03_Process", "IXRARIX.ZAGS_PACK"));

			return classes;
		}
	}
}
