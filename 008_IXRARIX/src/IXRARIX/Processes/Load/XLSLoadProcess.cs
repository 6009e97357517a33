/*
 * Builds a Process named ExecuteXLSLoad from XLS converter parameters, with the file items and
 * their bytes stored under the LoadFiles data key.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Tools;

namespace IXRARIX.Processes.Load
{
    public static class XLSLoadProcess
    {
        public const string Name = "ExecuteXLSLoad";

        public static Process Create(XLSConverterParam parameters, IEnumerable<(FileToSQLItem, byte[])> files)
        {
            return new Process(Name, parameters).SetDataValue("LoadFiles", files);
        }
    }
}
