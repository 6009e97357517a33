// Stands in for the framework's stored-procedure process (RaldaVia.SDProcessing.ExecStoredProcedureProcess):
// a process that runs a stored procedure with its parameters on the server, in the running process's
// transaction; the framework's own handler for it is ExecStoredProcedureHandler.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using GEst.Common;
using GEst.Server.Processing;
using RaldaVia.Common;

namespace RaldaVia.SDProcessing
{
    public static partial class ExecStoredProcedureProcess
    {
        public const string Name = "ExecStoredProcedureProcess";

        public static Process Create(string procedure, Hashtable parameters = null)
        {
            var process = new Process(Name, procedure);
            process.SetParameterValue("Parameters", parameters);
            return process;
        }

        public static ProcessOutput Run(string procedure, Hashtable parameters = null)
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
                command.CommandText = (string)process.Object;
                command.CommandType = CommandType.StoredProcedure;
                var parameters = process.GetParameterValue("Parameters") as Hashtable;
                if (parameters != null)
                    foreach (DictionaryEntry entry in parameters)
                    {
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = entry.Key.ToString();
                        parameter.Value = entry.Value ?? System.DBNull.Value;
                        command.Parameters.Add(parameter);
                    }
                processOutput.SetValue(process, command.ExecuteNonQuery());
            }
        }
    }
}
