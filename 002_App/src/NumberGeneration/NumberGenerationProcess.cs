/*
 * Supplies two child processes and serves both through the start and call hooks. When
 * ServerConfigurationProcess starts, its start object is treated as a key: "GetDateTime" returns
 * the current server time, and any other key returns the matching application setting.
 * GenerateNumberProcess is only marked handled when it starts; its work happens in OnCall. OnCall
 * runs the stored procedure sp_GenerateNumber inside the transaction returned by DB.GetTransaction
 * and outputs the procedure's return value.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using RaldaVia.Common;

namespace NumberGeneration
{
	internal class NumberGenerationProcess : ProcessBase
	{
		public override List<ProcessEntry> GetChildProcesses()
		{
			// Building on the base list keeps any inherited child processes.
			List<ProcessEntry> processes = base.GetChildProcesses();
			processes.Add(new ProcessEntry("ServerConfigurationProcess", null));
			processes.Add(new ProcessEntry("GenerateNumberProcess", null));
			return processes;
		}

		public override void OnStart(Process process, ProcessOutput output)
		{
			string processName = process.Name;
			if (processName == "GenerateNumberProcess")
			{
				// Marking the process handled here defers the real number generation to OnCall.
				process.IsHandled = true;
				return;
			}
			else if (processName != "ServerConfigurationProcess")
			{
				return;
			}

			string processStartObject = process.StartObject as string;
			string serverConfigParam = ConfigurationManager.AppSettings[processStartObject];

			if (processStartObject == "GetDateTime")
			{
				output.SetValue(process, DateTimeEx.Now);
			}
			else
			{
				// Any key other than "GetDateTime" returns its app setting, which is null when the
				// key is absent from configuration.
				output.SetValue(process, serverConfigParam);
			}
		}

		public override void OnCall(Process process, ProcessOutput output)
		{
			if (process.Name == "GenerateNumberProcess")
			{
				int entityId = (int)process.InputParams["EntityID"];
				string numberName = (string)process.InputParams["NumberName"];
				// Count is optional, so the @count parameter is sent only when this value is not
				// null.
				object input = process.InputParams["Count"];
				CancellationToken cancellationToken = default(CancellationToken);
				IDbTransaction transaction = DB.GetTransaction(ref cancellationToken);

				IDbCommand cmd = DB.Provider.CreateCommand();
				try
				{
					// Binding the command to the shared transaction makes the generated number
					// commit or roll back with the rest of that transaction.
					cmd.Connection = transaction.Connection;
					cmd.Transaction = transaction;
					cmd.CommandText = "sp_GenerateNumber";
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.Add(new SqlParameter("@EntityID", entityId));
					cmd.Parameters.Add(new SqlParameter("@NumberName", numberName));
					if (input != null)
					{
						cmd.Parameters.Add(new SqlParameter("@count", (int)input));
					}

					// A ReturnValue parameter captures the procedure's RETURN code, which is read
					// back after execution.
					IDbDataParameter dbDataParameter = new SqlParameter("Result", null);
					dbDataParameter.Direction = ParameterDirection.ReturnValue;

					cmd.Parameters.Add(dbDataParameter);
					cmd.ExecuteNonQuery(ExecuteFlags.Default, cancellationToken, null);

					int integer = (int)dbDataParameter.Value;
					// A result of -1 is recorded as an error, but it is still written to the
					// output below.
					if (integer == -1)
					{
						process.AddError("Ошибка выполнения процедуры 'sp_GenerateNumber'.");
					}

					output.SetValue(process, integer);
				}
				finally
				{
					if (cmd != null)
					{
						cmd.Dispose();
					}
				}
			}
		}
	}
}
