/*
 * Offers two ways to start a DBF load. Create pairs converter parameters with file items and their
 * bytes under LoadFiles for the ExecuteDBFLoad process. Run sends one file's bytes as the
 * process's own value, sets each load option as a named parameter, runs the process at once and
 * returns its output.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Tools;

namespace IXRARIX.Processes.Load
{
    public static class DBFLoadProcess
    {
        public const string Name = "ExecuteDBFLoad";

        public static Process Create(DBFConverterParam parameters, IEnumerable<(FileToSQLItem, byte[])> files)
        {
            return new Process(Name, parameters).SetDataValue("LoadFiles", files);
        }

        /// <summary>
        /// Loads one DBF file given as bytes into a table at once (DBFLoadProcessHandler's "DBFLoadProcess").
        /// </summary>
        public static ProcessOutput Run(byte[] dbf, string database, string tableName, bool dropExistingTables, System.Text.Encoding encoding, string fileName)
        {
            // Run uses the name DBFLoadProcess here, not the ExecuteDBFLoad value held in Name.
            Process process = new Process("DBFLoadProcess", dbf);
            process.SetParameterValue("database", database);
            process.SetParameterValue("tableName", tableName);
            process.SetParameterValue("DropExistingTables", dropExistingTables);
            process.SetParameterValue("FileEncoding", encoding);
            process.SetParameterValue("fileName", fileName);
            return process.Run();
        }
    }
}
