/*
 * Builds a process catalogue in which each entry pairs a process name with a second string that is
 * either null or an "IES." value. The list starts from what cl.bat.lma returns for this instance,
 * and a fixed set of entries is appended to it in source order.
 */
namespace Peldazo.Hl7.Processes
{
    internal sealed class Hl7ProcessRegistry : global::__n41d930cdbc7bd3eb0c986dae.ProcessCatalogBase
    {
        public override global::System.Collections.Generic.List<global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f> GetProcesses()
        {
            // Every entry added below goes after whatever this call returns, so the returned
            // entries keep their place at the front.
            global::System.Collections.Generic.List<global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f> list = cl.bat.lma(this);
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_Process", null));
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_ZP1_Process", null));
            // A name can appear more than once. ZP1 is listed once with null and once with
            // "IES.POLICY_PACK" as its second value.
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_ZP1_Process", "IES.POLICY_PACK"));
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_ZP2_Process", null));
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_ZP4_Process", null));
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_ZP6_Process", null));
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_ZP9_Process", null));
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_ZPR_Process", null));
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_ZWI_Process", "IES.PFR_PACK"));
            // A08 has three entries that differ only in their second value, with the null one
            // added last.
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_A08_Process", "IES.PELDAZO_MESSAGE_TYPE_ZP"));
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_A08_Process", "IES.ZAGS_PACK"));
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_A08_Process", null));
            // A03 appears only with "IES.ZAGS_PACK" and has no null entry. This brings the
            // appended entries to thirteen.
            list.Add(new global::__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("PELDAZO_HL7_A03_Process", "IES.ZAGS_PACK"));
            return list;
        }
    }

}
