/*
 * Supplies the attachment-process base class with a fixed set of registrations, each pairing a
 * process name with an entity type key.
 */
using System.Collections.Generic;

namespace App.Billing.Processes
{
    class MtrSchetProcessProvider : AttachmentProcessBase
    {
        public override List<ProcessRegistration> GetProcessRegistrations()
        {
            // A new list is built on each call. One process appears under two keys and one key
            // carries three processes, so neither column is unique.
            return new List<ProcessRegistration>
            {
                new ProcessRegistration("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"),
                new ProcessRegistration("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"),

                new ProcessRegistration("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"),
                new ProcessRegistration("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"),

                new ProcessRegistration("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"),

                new ProcessRegistration("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP")
            };
        }
    }
}
