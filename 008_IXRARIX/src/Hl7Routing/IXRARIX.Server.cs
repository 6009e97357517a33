/*
 * Builds the process routes for this HL7 attachment handler by taking the routes from the shared
 * provider and appending a fixed set of named processes, each paired with either a second string
 * value or null.
 */
namespace Hl7Routing
{
	using ProcessRouting;
	using System.Collections.Generic;

    sealed class Hl7RouteProvider : 
     AttachmentProcessBase
    {

        public override List<
        ProcessRoute
        > GetProcessRoutes() 
        {
            // The appended routes are placed after whatever this call returns, so those routes
            // keep their positions ahead of the fixed ones.
            var list = 
            Runtime2.ProcessListProvider.GetProcessRoutes(this)
;

            list.Add(
            new ProcessRoute("FOMS_HL7_Process", null)
);
            // A process name can be added more than once with different second values, as with
            // null and IES.POLICY_PACK here, and each pairing is its own entry.
            list.Add(
            new ProcessRoute("FOMS_HL7_ZP1_Process", null)
);
            list.Add(
            new ProcessRoute("FOMS_HL7_ZP1_Process", $@"IES.POLICY_PACK")
);
            list.Add(
            new ProcessRoute("FOMS_HL7_ZP2_Process", null)
);
            list.Add(
            new ProcessRoute("FOMS_HL7_ZP4_Process", null)
);
            list.Add(
            new ProcessRoute("FOMS_HL7_ZP6_Process", null)
);
            list.Add(
            new ProcessRoute("FOMS_HL7_ZP9_Process", null)
);
            list.Add(
            new ProcessRoute("FOMS_HL7_ZPR_Process", null)
);
            list.Add(
            new ProcessRoute("FOMS_HL7_ZWI_Process", $@"IES.PFR_PACK")
);
            // A08 gets three entries: two with specific second values and a last one with null.
            list.Add(
            new ProcessRoute("FOMS_HL7_A08_Process", $@"IES.FOMS_MESSAGE_TYPE_ZP")
);
            list.Add(
            new ProcessRoute("FOMS_HL7_A08_Process", $@"IES.ZAGS_PACK")
);
            list.Add(
            new ProcessRoute("FOMS_HL7_A08_Process", null)
);
            list.Add(
            new ProcessRoute("FOMS_HL7_A03_Process", $@"IES.ZAGS_PACK")
);
            return list;
		}

	}

}
