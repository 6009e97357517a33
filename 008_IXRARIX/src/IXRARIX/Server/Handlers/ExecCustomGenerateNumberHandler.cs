/*
 * Gets a custom-generated number from the database. For "ExecCustomGenerateNumberProcess" it reads
 * the EntityID and NumberName parameters and calls the stored procedure sp_CustomGenerateNumber
 * with them. The GetOutValue reader callback stores the returned value in the output of the inner
 * procedure process. Prepare reads that value back and makes it the result of the outer process.
 */
using System.Collections;
using System.Data;
using System.IO;
using GEst.Common;
using GEst.Processes;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    public class ExecCustomGenerateNumberHandler: BaseHandler
    {

        public static readonly ComponentKey Key = new ComponentKey("IES", nameof(ExecCustomGenerateNumberHandler));

        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey("ExecCustomGenerateNumberProcess", null));
            return keys;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // This is an unboxing cast, so EntityID must be a boxed int. Null or any other type
            // throws.
            var entityId = (int)process.GetParameterValue("EntityID");
            var numberName = (string)process.GetParameterValue("NumberName");
            var callParams = new Hashtable
            {
                { "EntityID", entityId  },
                { "NumberName", numberName  }
            };


            var execute = ExecStoredProcedureProcess.Create("sp_CustomGenerateNumber", null,
                callParams, new ExecStoredProcedureProcess.ResultHandler(GetOutValue));

            var execOutput = execute.Run();

            // The value is keyed by the inner execute process, not by the outer one. If the
            // procedure returned no rows, this is null.
            processOutput[process] = (string)execOutput[execute];
        }

        private static ExecStoredProcedureProcess.Next GetOutValue(
            Process process, ProcessOutput processOutput, IDataReader reader)
        {
            object outValue = null;
            // Every row is read and only the first column of the last row is kept. For example,
            // rows "A" then "B" give "B", and no rows give null.
            while (reader.Read())
            {
                outValue = reader.GetString(0);
            }

            processOutput[process] = outValue;

            return ExecStoredProcedureProcess.Next.Results;
        }
    }
}
