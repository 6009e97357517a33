// Stands in for the framework's SQL log (GEst.LogFile.SqlLogFile, SqlCommandType): runs a command, writing
// its text and time to the server log; the reading kinds (Execute, StoredProcedure) answer the reader, the
// others run the command to its end and answer null.
using System.Data;
using System.Diagnostics;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace GEst.LogFile
{
    public enum SqlCommandType
    {
        Execute, StoredProcedure, NonQuery, Procedure, Complex, Update
    }

    public static partial class SqlLogFile
    {
        public static IDataReader ExecuteAndLog(this IDbCommand command, SqlCommandType type, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var watch = Stopwatch.StartNew();
            try
            {
                if (type == SqlCommandType.Execute || type == SqlCommandType.StoredProcedure)
                    return command.ExecuteReader();
                command.ExecuteNonQuery();
                return null;
            }
            finally
            {
                TraceWrapper.WriteLine(type + " (" + watch.ElapsedMilliseconds + " ms): " + command.CommandText, "SQL", LogLevel.Debug);
            }
        }
    }
}
