/*
 * Appends a fixed set of HL7 process entries to the inherited list, each pairing a process name
 * with a second value that is null for most of them.
 */
using System.Collections.Generic;
using RaldaVia.Expressions;
using IXRARIX.Entities;
namespace Hl7Processing
{
	internal sealed class Hl7ProcessRegistry : ProcessHandlerBase
	{
		public override List<ProcessEntry> GetProcesses()
		{
			// The base list is kept, so inherited entries stay first and these are appended after.
			List<ProcessEntry> procs = base.GetProcesses();

            procs.Add(new ProcessEntry("FOMS_HL7_Process", null));
            procs.Add(new ProcessEntry("FOMS_HL7_ZP1_Process", null));
            // A name may repeat; each pairing with a different second value is a separate entry,
            // and nothing removes duplicates.
            procs.Add(new ProcessEntry("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            procs.Add(new ProcessEntry("FOMS_HL7_ZP2_Process", null));
            procs.Add(new ProcessEntry("FOMS_HL7_ZP4_Process", null));
            procs.Add(new ProcessEntry("FOMS_HL7_ZP6_Process", null));
            procs.Add(new ProcessEntry("FOMS_HL7_ZP9_Process", null));
            procs.Add(new ProcessEntry("FOMS_HL7_ZPR_Process", null));

            procs.Add(new ProcessEntry("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));

            procs.Add(new ProcessEntry("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            procs.Add(new ProcessEntry("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            procs.Add(new ProcessEntry("FOMS_HL7_A08_Process", null));

            procs.Add(new ProcessEntry("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));

            return procs;
		}
	}
}
