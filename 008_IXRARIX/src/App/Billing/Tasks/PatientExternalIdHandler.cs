/*
 * Passes the process value patientExternalID, read as a string, together with ar.hn.ExternalId to
 * ab8befcb4dba4233b720f4ee4bc06b34.mrp, and writes the returned string to output. An error text
 * that fails the tw.fcq check is thrown. Every exception is logged under ITI_18 and not rethrown,
 * so output gets nothing on failure.
 */
using System;
using b00c1b26e3eb4462bb03a392cf20c922;
using e27e7ddd409b432cac9a7948cd07fbbe;
using RaldaVia.Common;
using RaldaVia.Common.Logging;


namespace App.Billing.Tasks
{
    /// <summary>
    /// Выполняет операцию 
    /// </summary>
    public class PatientExternalIdHandler : ProcessHandlerBase
    {
        public override void Execute(Process process, ProcessOutput output)
        {
            try
            {
                // A value that is not a string arrives at the call below as null.
                string patientExternalId = aly.b9fe8a5822474bca87d1651ff2720feb(process, "patientExternalID") as string;
                string error = "";
                string result = ab8befcb4dba4233b720f4ee4bc06b34.mrp(patientExternalId, ar.hn.ExternalId, out error);
                if (!tw.fcq(error))
                {
                    throw new Exception(error);
                }
                fffc586690b14429befeb4e2b326146e.jpn(output, process, result);
            }
            catch (Exception exception)
            {
                vy.fpv(un.fia("ITI_18 Exception: ", dfb4c335cfdf4544a543d309c3b2a0ca.ezx(exception)), "ITI_18", LogLevel.Error);
            }
        }
    }//ITI18
}
