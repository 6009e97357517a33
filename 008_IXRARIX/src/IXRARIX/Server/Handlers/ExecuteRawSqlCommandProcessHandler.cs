/*
 * Runs a raw SQL text that is passed as the object of "ExecuteRawSqlCommandProcess". Prepare flags
 * the process as needing a transaction. Execute then takes the current transaction and its
 * cancellation token from ServerProcessor. It builds a text command on that transaction's
 * connection with the long command timeout, adds any parameters supplied in the process data, and
 * runs the command through SqlLogFile.ExecuteAndLog.
 */
using GEst.Common;
using GEst.LogFile;
using GEst.Parsing;
using GEst.Server.Processing;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System.Collections;
using System.Data;
using System.Threading;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    internal class ExecuteRawSqlCommandProcessHandler : BaseHandler
    {
        public static RaldaVia.Common.ComponentKey Key = new RaldaVia.Common.ComponentKey("IES", nameof(ExecuteRawSqlCommandProcessHandler));
        
        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey("ExecuteRawSqlCommandProcess", null));
            return keys;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "ExecuteRawSqlCommandProcess":
                    // Execute uses transaction.Connection, so the transaction flag is set here in
                    // Prepare, before Execute runs.
                    process.NeedTransaction = true;
                    break;
                default: 
                    break;
            }
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "ExecuteRawSqlCommandProcess":

                    // A non-string object, including null, ends the call silently. An empty string
                    // is skipped by the next check.
                    if (process.Object is not string executeCommand) return;

                    if (!string.IsNullOrEmpty(executeCommand))
                    {
                        IDbTransaction transaction = ServerProcessor.GetTransaction(out CancellationToken cancellationToken);
                        using IDbCommand cmd = Parser.Current.GetCommand();
                        cmd.Connection = transaction.Connection;
                        cmd.Transaction = transaction;
                        cmd.CommandText = executeCommand;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandTimeout = GEst.Server.Configuration.LongCommandTimeout;

                        // Parameters are optional. They are added only when the data value is an
                        // IEnumerable<IDbDataParameter>, and any other value is ignored.
                        if (process.GetDataValue("ExecuteRawSqlParametersDataName") is IEnumerable<IDbDataParameter> parameters)
                        {
                            foreach (IDbDataParameter parameter in parameters)
                            {
                                cmd.Parameters.Add(parameter);
                            }
                        }

                        SqlLogFile.ExecuteAndLog(cmd, SqlCommandType.Procedure, cancellationToken);
                    }
                    break;
                default: 
                    break;
            }
        }
    }
}
