/*
 * Builds the list of HL7 process entries by overriding GetProcessEntries. It starts from the list
 * a helper returns for this catalog, appends thirteen pairs of a process name and a second value
 * in a fixed order, and returns that same list. Some names repeat, each time with a different
 * second value: null or a dotted string.
 */
using System.Collections.Generic;

namespace Hl7ProcessMappings
{
    sealed class Hl7ProcessCatalog : __n41d930cdbc7bd3eb0c986dae.ProcessCatalogBase
    {
        public override List<__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f> GetProcessEntries()
        {
            // The entries below go onto the list this helper returns, so anything it already holds
            // stays ahead of them.
            var l = ff24f3dd6d274ff48c6358ab3b7516bf.ProcessHelpers.low(this);

            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_Process", null));
            // Two entries share this name, one with null and one with a dotted string. List.Add
            // does not remove duplicates, so both are kept.
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_ZP1_Process", null));
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_ZP2_Process", null));
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_ZP4_Process", null));
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_ZP6_Process", null));
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_ZP9_Process", null));
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_ZPR_Process", null));
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // FOMS_HL7_A08_Process gets three entries: two with dotted strings, then one with
            // null.
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_A08_Process", null));
            l.Add(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));

            return l;
        }
    }
}
