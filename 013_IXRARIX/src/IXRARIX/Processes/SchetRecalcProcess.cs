using System;
using System.Collections;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
    /// <summary>
    /// Recalculation of an invoice's sums on the server (process SchetRecalc, the invoice's ID as its
    /// object); reason names the process that asks for it (OutputProcessName).
    /// </summary>
    public static class SchetRecalcProcess
    {
        public const string Name = "SchetRecalc";
        public const string pOutputProcessName = "OutputProcessName";

        public static Process Create(Guid schetID, Hashtable parameters = null, string reason = null)
        {
            Process process = new Process(Name, schetID);
            if (parameters != null)
                foreach (DictionaryEntry parameter in parameters)
                    process.SetParameterValue((string)parameter.Key, parameter.Value);
            process.SetParameterValue(pOutputProcessName, reason);
            return process;
        }

        public static ProcessOutput Run(Guid schetID, string reason)
        {
            return Create(schetID, null, reason).Run();
        }
    }
}
