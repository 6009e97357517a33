/*
 * Extends the inherited process catalog with HL7 process definitions, each built from a process
 * name and an optional second string that is either null or a dotted identifier. Several names are
 * registered more than once with different second values.
 */
using System.Collections.Generic;
using b24dcb7dd0ce4e85b3d7e331d2d64ffb;

namespace Hl7.Processing
{
    internal sealed class Hl7ProcessCatalog : __n583e6638273a671f8b0ee269.ProcessCatalog
    {
        public override List<__nbf604babbaa4f758a966f9dd> GetProcessDefinitions()
        {
            // Entries are appended to the list the base returns, so the base definitions stay
            // ahead of the thirteen added here.
            var definitions = base.GetProcessDefinitions();
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_Process", null));
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_ZP1_Process", null));
            // Same name as the previous entry but with a non-null second value; both are kept as
            // separate entries.
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_ZP2_Process", null));
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_ZP4_Process", null));
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_ZP6_Process", null));
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_ZP9_Process", null));
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_ZPR_Process", null));
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // A08 is added three times: twice with a value and once with null, in this order.
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_A08_Process", null));
            // A03 is added only with a value and has no null entry.
            definitions.Add(new __nbf604babbaa4f758a966f9dd("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return definitions;
        }
    }
}
