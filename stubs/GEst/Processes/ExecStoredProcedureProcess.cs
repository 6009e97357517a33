// Stands in for the framework's stored-procedure process (GEst.Processes.ExecStoredProcedureProcess):
// a process that runs a stored procedure with its parameters on the server, in the running process's
// transaction (its name in the parameter ParamSPName), its result sets read by the caller's handlers; the framework's own handler for it is ExecStoredProcedureHandler.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using GEst.Common;
using GEst.Server.Processing;
using RaldaVia.Common;

namespace GEst.Processes
{
    public static partial class ExecStoredProcedureProcess
    {
        public const string Name = "ExecStoredProcedureProcess";

        /// <summary>
        /// What the reading does after a handler: go on to the next result set, or stop.
        /// </summary>
        public enum Next
        {
            Results, Next = Results, Continue = Results, CONTINUE = Results, NextReader = Results, READER_NEXT = Results,
            Stop, Break = Stop, Nothing = Stop, Complete = Stop, AbortExecution = Stop
        }

        /// <summary>
        /// Reads one result set of the procedure (the first handler the first set, and so on).
        /// </summary>
        public delegate Next ResultHandler(Process process, ProcessOutput processOutput, IDataReader reader);

        public static Process Create(string procedure, IDictionary parameters = null)
        {
            return Create(procedure, null, parameters);
        }

        public static Process Create(string procedure, BaseObject obj, IDictionary parameters, params ResultHandler[] handlers)
        {
            var process = new Process(Name, procedure);
            process.SetParameterValue("ParamSPName", procedure);
            process.SetParameterValue("Object", obj);
            process.SetParameterValue("Parameters", parameters);
            process.SetParameterValue("ResultHandlers", handlers);
            return process;
        }

        public static ProcessOutput Run(string procedure, IDictionary parameters = null)
        {
            return Create(procedure, parameters).Run();
        }
    }

    public partial class ExecStoredProcedureHandler : BaseHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey(ExecStoredProcedureProcess.Name, null));
            return keys;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            CancellationToken cancellationToken;
            var transaction = ServerProcessor.GetTransaction(out cancellationToken);
            using (var command = transaction.Connection.CreateCommand())
            {
                command.Transaction = transaction;
                // the name a listener (a schema's replace table) may have changed before the run
                command.CommandText = (string)process.GetParameterValue("ParamSPName");
                command.CommandType = CommandType.StoredProcedure;
                var parameters = process.GetParameterValue("Parameters") as IDictionary;
                if (parameters != null)
                    foreach (DictionaryEntry entry in parameters)
                    {
                        var given = entry.Value as IDataParameter;
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = entry.Key.ToString();
                        parameter.Value = (given != null ? given.Value : entry.Value) ?? System.DBNull.Value;
                        if (given != null)
                            parameter.Direction = given.Direction;
                        command.Parameters.Add(parameter);
                    }
                var handlers = process.GetParameterValue("ResultHandlers") as ExecStoredProcedureProcess.ResultHandler[];
                if (handlers == null || handlers.Length == 0)
                {
                    processOutput.SetValue(process, command.ExecuteNonQuery());
                    return;
                }
                using (var reader = command.ExecuteReader())
                {
                    int index = 0;
                    while (handlers[index](process, processOutput, reader) == ExecStoredProcedureProcess.Next.Results
                        && index + 1 < handlers.Length && reader.NextResult())
                        index++;
                }
            }
        }
    }
}
