/*
 * Holds replacement names for stored procedures, loaded through the IES.SP_REPLACE queue, and
 * applies them just before an ExecStoredProcedureProcess runs. ExecuteProcess rewrites the
 * ParamSPName parameter through ReplaceProcedureName, which reads the shared table under a read
 * lock. When the resulting name is sp_CustomGenerateNumber, it attaches a result handler that
 * returns the procedure's single value as the process result. The constructor sets the queue query
 * and publishes the Instance that ExecuteProcess uses.
 */
using IXRARIX.Entities;
using System.Collections.Generic;
using System.Data;
using RaldaVia.Common;

namespace StoredProcedures
{
    public partial class StoredProcedureProcessor : QueueHelper<string, SP_REPLACE>
    {
        public StoredProcedureProcessor()
        {
            ServiceLocator.Register(this, "");
            queueExecQuery = "IES.SP_REPLACE";
            Instance = this;
        }

        protected override EntityMapping CreateProcessDefinition()
        {
            EntityMapping sortSpecification = base.CreateProcessDefinition();
            sortSpecification.Add(EntityMeta.MappingKind.Standard);
            return sortSpecification;
        }

        protected override string SerializeReplacement(SP_REPLACE item)
        {
            // Each entry is serialized as its normalized procedure name.
            return StringTools.Normalize(item.ProcedureName);
        }

        public override List<ProcessDescriptor> GetAvailableProcesses()
        {
            List<ProcessDescriptor> result = base.GetAvailableProcesses();
            result.Add(new ProcessDescriptor("ExecStoredProcedureProcess", null));
            return result;
        }

        public override void ExecuteProcess(ProcessEventKind kind, Process process, ProcessOutput output)
        {
            if (kind == ProcessEventKind.BeforeDoProcess && process.Name == "ExecStoredProcedureProcess")
            {
                var paramSPName = (string)process.GetParam("ParamSPName");
                paramSPName = Instance.ReplaceProcedureName(paramSPName);
                process.SetParam("ParamSPName", paramSPName);
                // The test runs on the name after replacement, so any procedure whose name maps to
                // sp_CustomGenerateNumber also gets the handler, while a name mapped away from it
                // does not.
                if (string.Equals(paramSPName, "sp_CustomGenerateNumber"))
                {
                    process.SetValue("ResultHandlersParam", new ProcessBase.ResultHandlingInformation[1]
                    {
                        new ProcessBase.ResultHandlingInformation(HandleGeneratedNumber)
                    }
                    );
                }
            }
            // The base processing runs for every event kind, after any parameter rewrite above.
            base.ExecuteProcess(kind, process, output);
        }

        private ProcessBase.ResultHandlerStatus HandleGeneratedNumber(Process process, ProcessOutput output, IDataReader reader)
        {
            object oo = null;
            // Every row is read, but only the first column of the last row is kept; with no rows
            // the result added is null.
            while (reader.Read())
            {
                oo = reader.GetValue(0);
            }
            output.AddResult(process, oo);
            return ProcessBase.ResultHandlerStatus.Handled;
        }

        public string ReplaceProcedureName(string query)
        {
            LockRead();
            try
            {
                // The lookup uses the name as passed, while the returned replacement is
                // normalized; a name not in the table comes back unchanged.
                if (ContainsKey(query))
                {
                    return StringTools.Normalize(GetItem(query).Replacement);
                }
                return query;
            }
            finally
            {
                UnlockRead();
            }
        }
    }
}
