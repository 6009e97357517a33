using System;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// Path of a process object's temp file, restored by the server's handler of the process when the
    /// file is gone (process RepairTempFileProcess, parameters FilePath and ID).
    /// </summary>
    public static class RepairTempFileProcess
    {
        public const string Name = "RepairTempFileProcess";

        public static string Run(string filePath, Guid id)
        {
            Process process = new Process(Name);
            process.SetParameterValue("FilePath", filePath);
            process.SetParameterValue("ID", id);
            return (string)process.Run()[process];
        }
    }
}
