// Stands in for the framework's data export process (RaldaVia.Processes.ExportDataProcess). The export engine is
// not rebuilt: Run sends the process by name with the export, the user's parameters, the client's conditions and
// the extra parameters, and answers the report files the handler registered for it answers (null: none).
using System.Collections;
using System.Collections.Generic;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Entities;

namespace RaldaVia.Processes
{
    public static partial class ExportDataProcess
    {
        public const string Name = "ExportDataProcess";

        public static ReportResults Run(EXPORT_DATA exportData, Dictionary<string, ILexem> parameters, Hashtable conditions, Hashtable extraParameters)
        {
            var process = new Process(Name, exportData);
            process.SetParameterValue("ClientParameters", parameters);
            process.SetParameterValue("Conditions", conditions);
            process.SetParameterValue("Parameters", extraParameters);
            return process.Run()[process] as ReportResults;
        }
    }
}
