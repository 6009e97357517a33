/*
 * Builds this catalog's process declaration list by taking the base entries from the shared list
 * builder for this instance and appending fixed pairs of a process name and an optional second
 * argument. A process name may be declared more than once with different second arguments, one of
 * which can be null.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace Foms.Hl7.Processes
{
    internal sealed class FomsHl7ProcessRegistry : ProcessCatalogBase
    {
        public override System.Collections.Generic.List<RaldaVia.Entities.VCQueryDeclaration> GetProcessEntries()
        {
            // The appended entries come after whatever base entries the builder returns, so the
            // list order is base entries first, then the additions below.
            System.Collections.Generic.List<RaldaVia.Entities.VCQueryDeclaration> declarations = ProcessContext.ProcessListBuilder.GetBaseEntries(this);
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_Process", (string)null));
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_ZP1_Process", (string)null));
            // This repeats the previous process name with a string second argument, and both
            // entries stay in the list.
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_ZP2_Process", (string)null));
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_ZP4_Process", (string)null));
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_ZP6_Process", (string)null));
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_ZP9_Process", (string)null));
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_ZPR_Process", (string)null));
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // Three consecutive entries share this name, two with string arguments and one with
            // null.
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_A08_Process", (string)null));
            declarations.Add(new RaldaVia.Entities.VCQueryDeclaration("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            // The list is returned in the order the entries were added.
            return declarations;
        }
    }
}
