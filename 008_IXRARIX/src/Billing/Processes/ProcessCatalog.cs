/*
 * Overrides GetProcesses to return a fixed list pairing process names with IES entity names.
 */
namespace Billing.Processes {
    internal class ProcessCatalog : ProcessHandlerBase {
        public override System.Collections.Generic.List<ProcessBindings.ProcessBinding> GetProcesses() {
            // A new list is built on every call; CreateMtrSchetOutProcess is paired with two
            // entities and IES.MTR_SCHET_OUT with three processes, so neither name is unique here.
            return new System.Collections.Generic.List<ProcessBindings.ProcessBinding>() {
                new ProcessBindings.ProcessBinding("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU")
                , new ProcessBindings.ProcessBinding("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT")
                , new ProcessBindings.ProcessBinding("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT")
                , new ProcessBindings.ProcessBinding("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT")
                , new ProcessBindings.ProcessBinding("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT")
                , new ProcessBindings.ProcessBinding("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP")
                };
        }
    }
}
