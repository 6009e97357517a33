/*
 * Supplies a fixed catalog of six entries, each built from a process name and a dotted IES
 * identifier, which the catalog base class obtains through the GetProcessTables override.
 */
namespace App.Billing.Processes
{
    internal class MtrSchetOutProcessProvider : __n41d930cdbc7bd3eb0c986dae.ProcessCatalogBase
    {
        /// <summary>
        /// Builds a new list on every call, so a caller that changes it leaves later results
        /// unchanged; names repeat across entries, as CreateMtrSchetOutProcess appears with two
        /// identifiers and IES.MTR_SCHET_OUT with three processes.
        /// </summary>
        public override System.Collections.Generic.List<__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f> GetProcessTables()
        {
            return new System.Collections.Generic.List<__nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f>(new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f[] {
                        new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"),
                        new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"),
                        new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"),
                        new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"),
                        new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"),
                        new __nde04ef2c98a4c8700935784e.__n3946c5dedca2ec33d8762f0f("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP")});
        }
    }
}
