/*
 * Adds two process steps to the base list and serves both by configuration ID. ExecuteProcess
 * answers "ServerConfigurationProcess" with the app setting named by the process tag, or with the
 * current date and time when the tag is "GetDateTime", and it cancels "GenerateNumberProcess".
 * RunGenerateNumber handles that ID by calling the sp_GenerateNumber stored procedure through the
 * DB controller helpers inside a transaction. It then raises the procedure's return value as the
 * process result.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Threading;

using RaldaVia.Common;

namespace App.NumberProvisioning
{
    class NumberProcessHandler : ImportTaskBase
    {
        public override List<ImportStep> GetProcessItems()
        {
            List<ImportStep> allObjectCfgs = base.GetProcessItems();
            allObjectCfgs.Add(new ImportStep("ServerConfigurationProcess", (string)null));
            allObjectCfgs.Add(new ImportStep("GenerateNumberProcess", (string)null));
            return allObjectCfgs;
        }

        public override void ExecuteProcess(Process process, ProcessOutput processOutput)
        {
            string processConfigID = process.ProcessConfiguration.ID;
            // Processes with any other configuration ID are ignored.
            if (processConfigID != "GenerateNumberProcess" && processConfigID != "ServerConfigurationProcess")
                return;
            if (processConfigID == "GenerateNumberProcess")
            {
                // The number is not produced here; this path only marks the process cancelled.
                process.Cancelled = true;
                return;
            }
            string parentProcessName = process.Tag as string;
            // The setting is looked up before the GetDateTime check, so for that tag the value is
            // read but not used.
            string value = ConfigurationManager.AppSettings[parentProcessName];
            if (parentProcessName == "GetDateTime")
            {
                processOutput.RaiseProcessEvent(process, Global.CurrentDateTime);
                return;
            }
            // NameValueCollection returns null for a missing key, so an unknown tag raises a null
            // value.
            processOutput.RaiseProcessEvent(process, value);
        }

        public override void RunGenerateNumber(Process process, ProcessOutput processOutput)
        {
            // CreateTransaction takes the token by ref and may replace it, and ExecuteNonQuery
            // receives whatever value it ends with.
            CancellationToken cancellationToken = default;
            if (process.ProcessConfiguration.ID == "GenerateNumberProcess")
            {
                // EntityID must hold a boxed int and NumberName a string, or the casts throw,
                // while Count is optional.
                int entityID = (int)process.GetValue("EntityID");
                string numberName = (string)process.GetValue("NumberName");
                object count = process.GetValue("Count");
                IDbTransaction result = DBTransactionController.CreateTransaction(ref cancellationToken);
                IDbCommand cmd = DBCommandController.CreateCommand(DBConnectionController.Connection);
                try
                {
                    DBCommandController.SetTransaction(cmd, DBTransactionController.GetTransaction(result));
                    DBTransactionController.SetCommand(cmd, result);
                    DBCommandController.SetCommandText(cmd, "sp_GenerateNumber");
                    DBCommandController.SetCommandType(cmd, CommandType.StoredProcedure);
                    DBParameterController.Add(DBCommandController.GetParameters(cmd), new SqlParameter("@EntityID", entityID));
                    DBParameterController.Add(DBCommandController.GetParameters(cmd), new SqlParameter("@NumberName", numberName));
                    // @count is sent only when Count is set, so the procedure sees it as absent
                    // otherwise.
                    if (count != null)
                        DBParameterController.Add(DBCommandController.GetParameters(cmd), new SqlParameter("@count", (int)count));
                    // A ReturnValue parameter receives the procedure's RETURN status, which is
                    // read after execution as the generated number.
                    IDbDataParameter returnValue = new SqlParameter("Result", null);
                    DBParameterController.SetDirection(returnValue, ParameterDirection.ReturnValue);
                    DBParameterController.Add(DBCommandController.GetParameters(cmd), returnValue);
                    DBCommandController.ExecuteNonQuery(cmd, ExecuteNumberMethod.NonQuery, cancellationToken, null);
                    int generatedNumber = (int)DBParameterController.GetValue(returnValue);
                    // A return of -1 registers an error with an empty message, yet the event is
                    // still raised with -1.
                    if (generatedNumber == -1)
                        process.RegisterError("");
                    processOutput.RaiseProcessEvent(process, generatedNumber);
                }
                finally
                {
                    // Only the command is disposed here, and the transaction object is left as
                    // CreateTransaction returned it.
                    if (cmd != null)
                        cmd.Dispose();
                }
            }
        }
    }
}
