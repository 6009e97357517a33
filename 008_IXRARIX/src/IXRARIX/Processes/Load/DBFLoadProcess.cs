using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Tools;

namespace IXRARIX.Processes.Load
{
    public static class DBFLoadProcess
    {
        public const string Name = "ExecuteDBFLoad";

        /// <summary>
        /// Same layout as the CSV task, but carries DBF converter parameters; the files go under
        /// the same "LoadFiles" key.
        /// </summary>
        public static Process Create(DBFConverterParam parameters, IEnumerable<(FileToSQLItem, byte[])> files)
        {
            return new Process(Name, parameters).SetDataValue("LoadFiles", files);
        }
    }
}
