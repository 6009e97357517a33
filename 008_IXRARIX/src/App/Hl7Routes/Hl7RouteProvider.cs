/*
 * Builds the route list for this provider by taking the entries the registry returns for it and
 * appending fixed process-name entries, each paired with a second string or null.
 */
using System.Collections.Generic;

namespace App.Hl7Routes
{
    sealed class Hl7RouteProvider : ProcessProviderBase
    {
        public override List<dependency> GetRoutes()
        {
            // The fixed entries below are added to this same returned list object, after whatever
            // it already holds.
            List<dependency> routes = ProcessRegistry.GetRoutes(this);
            routes.Add(new dependency("FOMS_HL7_Process", (string)null));
            routes.Add(new dependency("FOMS_HL7_ZP1_Process", (string)null));
            // This repeats the name from the line above with a different second argument; both
            // entries stay, since nothing here removes duplicates.
            routes.Add(new dependency("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            routes.Add(new dependency("FOMS_HL7_ZP2_Process", (string)null));
            routes.Add(new dependency("FOMS_HL7_ZP4_Process", (string)null));
            routes.Add(new dependency("FOMS_HL7_ZP6_Process", (string)null));
            routes.Add(new dependency("FOMS_HL7_ZP9_Process", (string)null));
            routes.Add(new dependency("FOMS_HL7_ZPR_Process", (string)null));
            routes.Add(new dependency("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // A08 gets three entries: two named, one null.
            routes.Add(new dependency("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            routes.Add(new dependency("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            routes.Add(new dependency("FOMS_HL7_A08_Process", (string)null));
            routes.Add(new dependency("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return routes;
        }
    }
}
