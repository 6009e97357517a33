/*
 * Builds a Process named ExecuteCSVLoad from CSV converter parameters, with the file items and
 * their bytes stored under the LoadFiles data key.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Tools;

namespace IXRARIX.Processes.Load
{
    public static class CSVLoadProcess
    {
        public const string Name = "ExecuteCSVLoad";

        public static Process Create(CSVConverterParam parameters, IEnumerable<(FileToSQLItem,byte[])> files)
        {
            return new Process(Name, parameters).SetDataValue("LoadFiles", files);
        }
    }
}
