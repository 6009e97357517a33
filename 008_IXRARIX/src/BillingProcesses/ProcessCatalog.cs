/*
 * Overrides the base provider's entry list with a fixed set of six ProcessEntry pairs; the same
 * first string appears in two entries, and three entries share one second string.
 */
namespace BillingProcesses {
    internal class ProcessCatalog : ProcessProviderBase {
        public override System.Collections.Generic.List<ProcessEntry> GetProcessEntries() {
            // Each call builds a fresh list, so a caller that changes it leaves later calls
            // unaffected.
            return new System.Collections.Generic.List<ProcessEntry>() { new ProcessEntry("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"), new ProcessEntry("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"), new ProcessEntry("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"), new ProcessEntry("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"), new ProcessEntry("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"), new ProcessEntry("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP") };
        }
    }
}
