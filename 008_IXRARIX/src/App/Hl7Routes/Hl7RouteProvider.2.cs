/*
 * Builds this provider's process routes: it takes the base routes from the handler registry and
 * appends fixed entries, each pairing a process name with null or a second string.
 */
using System.Collections.Generic;

namespace App.Hl7Routes {
    internal sealed class Hl7RouteProvider : ProcessBase {
        public override List<ProcessRoute> CreateProcessRoutes() {
            // The registry's list is appended to and returned, so the added routes come after the
            // base ones.
            List<ProcessRoute> beans = MedicalServices.HandlerRegistry.GetBaseRoutes(this);
            beans.Add(new ProcessRoute("FOMS_HL7_Process", null));
            beans.Add(new ProcessRoute("FOMS_HL7_ZP1_Process", null));
            // A process name may repeat with different second arguments; ZP1 appears with null and
            // with IES.POLICY_PACK.
            beans.Add(new ProcessRoute("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            beans.Add(new ProcessRoute("FOMS_HL7_ZP2_Process", null));
            beans.Add(new ProcessRoute("FOMS_HL7_ZP4_Process", null));
            beans.Add(new ProcessRoute("FOMS_HL7_ZP6_Process", null));
            beans.Add(new ProcessRoute("FOMS_HL7_ZP9_Process", null));
            beans.Add(new ProcessRoute("FOMS_HL7_ZPR_Process", null));
            beans.Add(new ProcessRoute("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // A08 gets three entries: two named packs, then null.
            beans.Add(new ProcessRoute("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            beans.Add(new ProcessRoute("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            beans.Add(new ProcessRoute("FOMS_HL7_A08_Process", null));
            beans.Add(new ProcessRoute("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return beans;
        }
    }
}
