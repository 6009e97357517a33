using System.Collections.Generic;
using System.Data;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// A SQL text run in the process's transaction with its parameters (the server's
    /// ExecuteRawSqlCommandProcessHandler runs it).
    /// </summary>
    public static class ExecuteRawSqlCommandProcess
    {
        public const string Name = "ExecuteRawSqlCommandProcess";
        public const string ParametersDataName = "ExecuteRawSqlParametersDataName";

        public static Process Create(string commandText, IEnumerable<IDbDataParameter> parameters = null)
        {
            return new Process(Name, commandText).SetDataValue(ParametersDataName, parameters);
        }

        public static ProcessOutput Run(string commandText, IEnumerable<IDbDataParameter> parameters = null)
        {
            return Create(commandText, parameters).Run();
        }
    }
}
