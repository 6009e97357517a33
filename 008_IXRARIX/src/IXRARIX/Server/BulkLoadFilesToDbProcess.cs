using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Tools;

namespace IXRARIX.Server
{
    /// <summary>
    /// Массовая загрузка XML-файлов в таблицы временной базы (BulkLoadFilesToDbProcessHandler).
    /// </summary>
    public static class BulkLoadFilesToDbProcess
    {
        public const string Name = "BulkLoadFilesToDbProcess";

        /// <summary>
        /// The handler reads the database from "bulkDataName" and the schema from "bulkSchemeName".
        /// </summary>
        public static void Run(List<FileToSQLItem> files, string dataBaseName, string schemeName = "dbo")
        {
            var process = new Process(Name, files);
            process.SetParameterValue("bulkDataName", dataBaseName);
            process.SetParameterValue("bulkSchemeName", schemeName);
            process.Run();
        }
    }
}
