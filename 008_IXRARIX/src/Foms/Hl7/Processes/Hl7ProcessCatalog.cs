/*
 * Builds the HL7 process entries this job exposes: it takes the list returned by
 * Runtime.ProcessLinker.lnk for this instance and appends pairs of a process name and a second
 * string, which is null where default(string) is passed.
 */
using System.Collections.Generic;

namespace Foms.Hl7.Processes {
	internal sealed class Hl7ProcessCatalog:JobBase {
		public override List<ProcessCatalog.ProcessEntry> GetProcessEntries() {
			// Add appends to the end, so any entries already in r come before the ones below.
			var r = Runtime.ProcessLinker.lnk(this);
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_Process", default(string)));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_ZP1_Process", default(string)));
			// A process name may repeat with different second values; FOMS_HL7_ZP1_Process appears
			// twice and FOMS_HL7_A08_Process three times.
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_ZP2_Process", default(string)));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_ZP4_Process", default(string)));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_ZP6_Process", default(string)));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_ZP9_Process", default(string)));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_ZPR_Process", default(string)));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_A08_Process", default(string)));
			r.Add(new ProcessCatalog.ProcessEntry("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
			return r;
		}
	}

}
