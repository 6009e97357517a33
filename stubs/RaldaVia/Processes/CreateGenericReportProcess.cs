// Stands in for the framework's generic report process (RaldaVia.Processes.CreateGenericReportProcess). The report
// engine that fills the templates is not rebuilt: Run sends the process by name with the report, its templates, the
// user's parameters and the client's conditions, and answers what the handler registered for it answers (null: none).
using System.Collections;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace RaldaVia.Processes
{
    public static partial class CreateGenericReportProcess
    {
        public const string Name = "CreateGenericReportProcess";

        public static object Run(GENERIC_REPORT_MAIN report, IList<BaseObject> templates, Dictionary<string, ILexem> parameters,
            bool inOneFile, Hashtable conditions)
        {
            var process = new Process(Name, report);
            process.SetParameterValue("Templates", templates);
            process.SetParameterValue("ClientParameters", parameters);
            process.SetParameterValue("InOneFile", inOneFile);
            process.SetParameterValue("Conditions", conditions);
            return process.Run()[process];
        }
    }
}
