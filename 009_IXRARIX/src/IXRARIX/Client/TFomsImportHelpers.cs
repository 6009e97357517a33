using System.Collections.Generic;
using GEst.Common;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    /// <summary>
    /// The process that loads a stop list or a processing report file from the TFOMS into its new object
    /// (008's ImportTFOMSXmlFilesProcessHandler reads FileToLoad, IsArchive and FileName).
    /// </summary>
    static class ImportFileHelper
    {
        public static Process CreateProcess(BaseObject entity, byte[] file, bool isArchive, string fileName)
        {
            var process = new Process("ImportTFOMSXmlFilesProcess", entity);
            process.SetParameterValue("FileToLoad", file);
            process.SetParameterValue("IsArchive", isArchive);
            process.SetParameterValue("FileName", fileName);
            return process;
        }
    }

    /// <summary>
    /// A stop list's file as the server writes it (008's CreateStopListProcessHandler answers its name and content).
    /// </summary>
    static class StopListSerializer
    {
        public static KeyValuePair<string, byte[]> Serialize(STOP_LIST stopList)
        {
            var process = new Process("CreateStopList", stopList);
            return (KeyValuePair<string, byte[]>)process.Run()[process];
        }
    }
}
