/*
 * Builds the HL7 attachment process registrations by taking the list a factory returns for this
 * instance and appending fixed entries, each pairing a process name with an optional second string
 * or null.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using f1996efc37c54a05ae1fd67a231f1d22;
using __necc0f3a320e56ae16541bb53;
using f0a057add6da488189a22423ee7a55c7;
using RaldaVia.SDProcessing;

namespace Hl7Routing {
	internal sealed class Hl7RouteSet : AttachmentProcessBase  {
		public override List<ProcessRegistration> GetProcessRoutes() {
			// The factory's list is extended in place, so it must be non-null and modifiable; its
			// own entries stay ahead of those added below.
			List<ProcessRegistration> list = ProcessStepFactory.b9b2036cea704b6cba969c3f2d174f6a(this);
			list.Add(new ProcessRegistration("FOMS_HL7_Process", null));
			list.Add(new ProcessRegistration("FOMS_HL7_ZP1_Process", null));
			list.Add(new ProcessRegistration("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
			list.Add(new ProcessRegistration("FOMS_HL7_ZP2_Process", null));
			list.Add(new ProcessRegistration("FOMS_HL7_ZP4_Process", null));
			list.Add(new ProcessRegistration("FOMS_HL7_ZP6_Process", null));
			list.Add(new ProcessRegistration("FOMS_HL7_ZP9_Process", null));
			list.Add(new ProcessRegistration("FOMS_HL7_ZPR_Process", null));
			list.Add(new ProcessRegistration("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
			// A08 is registered three times with different second values, ending with the null
			// one; ZP1 likewise appears twice.
			list.Add(new ProcessRegistration("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
			list.Add(new ProcessRegistration("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
			list.Add(new ProcessRegistration("FOMS_HL7_A08_Process", null));
			list.Add(new ProcessRegistration("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
			return list;
		}
	}
}
