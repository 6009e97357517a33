/*
 * Builds the catalog's HL7 process routes by taking the list from ProcessListBuilder.Create and
 * appending fixed pairs of a process name and a second value that is either null or a dotted
 * string.
 */
using System.Collections.Generic;

namespace Hl7Routing {
    internal sealed class Hl7ProcessCatalog : Hl7RouteProviderBase {
        public override List<ProcessRoute> GetProcessRoutes() {
            // Entries added below go after whatever Create returns for this instance.
            List<ProcessRoute> routes = ProcessListBuilder.Create(this);
            routes.Add(new ProcessRoute("FOMS_HL7_Process", null));
            routes.Add(new ProcessRoute("FOMS_HL7_ZP1_Process", null));
            // A process name may repeat with different second values; each pair is a separate
            // entry, as ZP1 twice and A08 three times.
            routes.Add(new ProcessRoute("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            routes.Add(new ProcessRoute("FOMS_HL7_ZP2_Process", null));
            routes.Add(new ProcessRoute("FOMS_HL7_ZP4_Process", null));
            routes.Add(new ProcessRoute("FOMS_HL7_ZP6_Process", null));
            routes.Add(new ProcessRoute("FOMS_HL7_ZP9_Process", null));
            routes.Add(new ProcessRoute("FOMS_HL7_ZPR_Process", null));
            routes.Add(new ProcessRoute("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            routes.Add(new ProcessRoute("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            routes.Add(new ProcessRoute("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            routes.Add(new ProcessRoute("FOMS_HL7_A08_Process", null));
            routes.Add(new ProcessRoute("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return routes;
        }
    }
}
