/*
 * Converts a two-dimensional string table taken from the process through
 * f4babd223dd0439f8c1a5c4a45245940.mrr and writes the returned string to output. An error text
 * that fails the tw.fcq check is thrown, and every exception is logged under ITI_43 and not
 * rethrown.
 */
using System;
using b00c1b26e3eb4462bb03a392cf20c922;
using e27e7ddd409b432cac9a7948cd07fbbe;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace App.Billing.Grids
{
    public class TableImportHandler : ProcessHandlerBase
    {
        public override void Execute(Process process, ProcessOutput output)
        {
            try
            {
                string error = "";
                string result = "";
                // Any value that is not a string[,] skips the conversion, so result and error stay
                // empty strings for the check below.
                if (alu.f095d545799b4e7392d3c83187159a08(process) is string[,])
                {
                    result = f4babd223dd0439f8c1a5c4a45245940.mrr(alu.f095d545799b4e7392d3c83187159a08(process) as string[,], out error);
                }
                if (!tw.fcq(error))
                {
                    throw new Exception(error);
                }
                fffc586690b14429befeb4e2b326146e.jpn(output, process, result);
            }
            catch (Exception exception)
            {
                vy.fpv(un.fia("ITI_43 Exception: ", dfb4c335cfdf4544a543d309c3b2a0ca.ezx(exception)), "ITI_43", LogLevel.Error);
            }
        }//void
    }
}
