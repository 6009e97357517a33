/*
 * Extends the base server configuration handler. After the base Prepare runs, a
 * ServerConfigurationProcess whose object is one of five query names gets its answer written to
 * the output. The answers come from the plan section holder, the current database connection, or
 * the server Configuration. Any other name keeps whatever the base handler produced.
 */
using GEst.Server;
using GEst.Parsing;
using IXRARIX.Entities;
using Configuration = GEst.Server.Configuration;
using GEst;
using RaldaVia.Common;
namespace IXRARIX.Server.Handlers
{
    internal class ServerConfigurationHandler : RaldaVia.Server.Handlers.ServerConfigurationHandler
    {
        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // The base handler runs first, so any value it writes for the same process is
            // overwritten by the cases below.
            base.Prepare(process, processOutput);
            switch (process.Name)
            {
                case "ServerConfigurationProcess":
                    // A non-string object yields null, which matches no case.
                    var funcName = process.Object as string;
                    switch (funcName)
                    {
                        case "GetPlanSectionPeriodType":
                            var info = CI.Provider.GetComponentInfo(PlanSectionHolder.Key);
                            // The answer is whether the plan section holder uses a monthly period
                            // type.
                            var holder = info.Get<PlanSectionHolder>();

                            processOutput[process] = holder.IsMonthPeriodType;
                            break;
                        case "GetDatabaseName":
                            // The connection is opened only to read its database name and is
                            // disposed when the using block ends.
                            using (var connection = Parser.Current.GetOpenedConnection())
                            {
                                processOutput[process] = connection.Database;
                            }
                            break;
                        case "GetSqlDialect":
                            processOutput[process] = GEst.Server.Configuration.SqlDialect;
                            break;
                        case "GetAsyncClientImportData":
                            processOutput[process] = Configuration.AsyncClientImportData;
                            break;
                        case "GetAsyncExportServiceOperationFlag":
                            processOutput[process] = Configuration.AsyncExportServiceOperate;
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }

    }
}
