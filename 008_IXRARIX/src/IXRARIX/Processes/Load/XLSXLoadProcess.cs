/*
 * Builds a Process named ExecuteXLSXLoad, which also takes XLSConverterParam, with the file items
 * and their bytes stored under LoadFiles.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Tools;

namespace IXRARIX.Processes.Load
{
    public static class XLSXLoadProcess
    {
        public const string Name = "ExecuteXLSXLoad";

        public static Process Create(XLSConverterParam parameters, IEnumerable<(FileToSQLItem, byte[])> files)
        {
            return new Process(Name, parameters).SetDataValue("LoadFiles", files);
        }
    }
}
