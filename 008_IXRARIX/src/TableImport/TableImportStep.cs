/*
 * Imports a two-dimensional string table taken from the process payload and writes the importer's
 * result as the response. A payload of any other type skips the import and leaves both the result
 * and the error empty, so an empty response is written.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace TableImport
{
    public class TableImportStep : AProcessStart
    {
        public override void Execute(Process process, ProcessOutput output)
        {
            try
            {
                string error = "";
                string result = "";
                if (AppServices.ProcessPayload.Get(process) is string[,])
                {
                    result = AppServices.TableImporter.Import(AppServices.ProcessPayload.Get(process) as string[,], out error);
                }
                if (!AppServices.TextCheck.IsEmpty(error))
                {
                    throw new Exception(error);
                }
                AppServices.ResponseWriter.Write(output, process, result);
            }
            catch (Exception ex)
            {
                // Failures are logged under ITI_43 and not rethrown, so no response is written for
                // them.
                AppServices.LogWriter.Write(AppServices.MessageJoin.Join("ITI_43 Exception: ", AppServices.VersionFormatter.Format(ex)), "ITI_43", LogLevel.Обработанное_исключение);
            }
        }
    }
}
