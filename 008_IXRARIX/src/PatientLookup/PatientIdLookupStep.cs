/*
 * Resolves a patient's external ID within the configured patient domain and writes the resolved
 * value as the response. A non-empty error from the resolver is raised as an exception. Every
 * failure is logged under ITI_18 and rethrown with throw, which keeps its stack trace.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace PatientLookup
{
    public class PatientIdLookupStep : AProcessStart
    {
        public override void Execute(Process process, ProcessOutput output)
        {
            try
            {
                string patientId = AppServices.ProcessLookup.GetValue(process, "patientExternalID") as string;
                string error = "";
                string result = AppServices.PatientIdResolver.Resolve(patientId, Identifiers.DomainSettings.PatientDomain, out error);
                if (!AppServices.TextCheck.IsEmpty(error))
                {
                    throw new Exception(error);
                }
                AppServices.ResponseWriter.Write(output, process, result);
            }
            catch (Exception ex)
            {
                AppServices.LogWriter.Write(AppServices.MessageJoin.Join("ITI_18 Exception: ", AppServices.VersionFormatter.Format(ex)), "ITI_18", LogLevel.Обработанное_исключение);
                throw;
            }
        }
    }
}
