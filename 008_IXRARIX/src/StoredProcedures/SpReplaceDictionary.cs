/*
 * Keeps a dictionary of SP_REPLACE entities that redirects stored procedure calls. When an
 * ExecStoredProcedureProcess is starting, its ParamSPName is replaced with the mapped NEW_SP_NAME
 * if the name is a key. If the final name contains sp_CustomGenerateNumber, a reader handler is
 * attached that returns the last row's first column as the result.
 */
using System.Collections.Generic;
using System.Data;
using AttributeModel;
using DictionaryModel;
using IXRARIX.Entities;
using ProcessEvents;
using ProcessModel;
using RaldaVia.Common;

namespace StoredProcedures
{
    public class SpReplaceDictionary : EntityDictionaryHolder<string, SP_REPLACE>
    {
        /// <summary>
        /// Set by the constructor. OnProcessResult resolves names through this static instance
        /// rather than through the instance it runs on.
        /// </summary>
        public static SpReplaceDictionary CurrentHolder;

        public SpReplaceDictionary()
        {
            Caption = "";
            EntityName = "IES.SP_REPLACE";
            CurrentHolder = this;
        }

        protected override AttributeList BuildQuery()
        {
            AttributeList attributes = base.BuildQuery();
            attributes.Add(ExpressionRoot.PathSegment.AllAttributes);
            return attributes;
        }

        protected override string GetDisplayName(SP_REPLACE entity)
        {
            return entity.SP_NAME.ToString();
        }

        public override List<ProcessDescriptor> GetProcesses()
        {
            List<ProcessDescriptor> processes = base.GetProcesses();
            processes.Add(new ProcessDescriptor("ExecStoredProcedureProcess", null));
            return processes;
        }

        public override void OnProcessResult(ProcessEvent processEvent, Process process, ProcessOutput output)
        {
            if (processEvent == ProcessEvent.Starting && string.Equals(process.Name, "ExecStoredProcedureProcess"))
            {
                string spName = (string)process.GetParamValue("ParamSPName");
                // Unknown names pass through unchanged. For example, a key sp_A whose entity has
                // NEW_SP_NAME sp_B turns sp_A into sp_B.
                spName = CurrentHolder.ResolveStoredProcedureName(spName);
                process.AddParam("ParamSPName", spName);
                // A case-sensitive substring test on the resolved name, so it also matches longer
                // names that contain this one.
                if (spName.Contains("sp_CustomGenerateNumber"))
                {
                    process.AddParam("ResultHandlersParam", new DataAccess.ReaderHandlers.QueryParameter[] { new DataAccess.ReaderHandlers.QueryParameter(ReadLastValue) });
                }
            }
            // The base handler runs for every event and process, whether or not the parameters
            // were changed.
            base.OnProcessResult(processEvent, process, output);
        }

        private DataAccess.ReaderHandlers.ReaderResult ReadLastValue(Process process, ProcessOutput output, IDataReader reader)
        {
            object value = null;
            // All rows are read, and only the first column of the last row is kept. Rows 5, 6 and
            // 7 give 7; no rows give null.
            while (reader.Read())
            {
                value = reader.GetValue(0);
            }
            output.SetResult(process, value);
            return DataAccess.ReaderHandlers.ReaderResult.Handled;
        }

        public string ResolveStoredProcedureName(string name)
        {
            // The finally block ends the read section even when GetEntity or the name conversion
            // throws.
            BeginRead();
            try
            {
                if (base.ContainsKey(name))
                {
                    return GetEntity(name).NEW_SP_NAME.ToString();
                }
                return name;
            }
            finally
            {
                EndRead();
            }
        }
    }
}
