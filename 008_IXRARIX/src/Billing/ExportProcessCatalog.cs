using System.Collections.Generic;
using RaldaVia;
using RaldaVia.Expressions;

namespace Billing
{
    /// <summary>
    /// Supplies a fixed catalog of six process definitions through the ProcessProviderBase override
    /// and keeps no state between calls.
    /// </summary>
    internal class ExportProcessCatalog : ProcessProviderBase
    {
        public override List<ProcessDefinition> GetProcesses()
        {
            // Each call builds a new list, so a caller can change it without affecting later
            // calls. Neither argument is unique: one process name appears with two second
            // arguments, and "IES.MTR_SCHET_OUT" pairs with three processes.
            return new List<ProcessDefinition>()
            {
                new ProcessDefinition("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"),
                new ProcessDefinition("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"),
                new ProcessDefinition("CreateMtrSchetOutFileProcess",
                    "IES.MTR_SCHET_OUT"),
                new ProcessDefinition("CreateMtrSchetOutCorrectProcess",
                    "IES.MTR_SCHET_OUT"),
                new ProcessDefinition("CreateCanCreateCorrectProcess",
                    "IES.MTR_SCHET_OUT"),
                new ProcessDefinition("SetZapOKATOProcess",
                    "IES.OMS_SCHET_ZAP")
            };
        }
    }
}
