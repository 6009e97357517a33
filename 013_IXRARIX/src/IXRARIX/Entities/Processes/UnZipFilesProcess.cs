using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// Unpacks an archive (its bytes or its path) on the server into the temp folder: each file's
    /// name with the path it was written to. The code page, when given, reads the entries' names.
    /// </summary>
    public static class UnZipFilesProcess
    {
        public const string Name = "UnZip";

        public static Dictionary<string, string> Run(object zip, int? encodingType = null)
        {
            Process process = new Process(Name, zip);
            if (encodingType.HasValue)
                process.SetParameterValue("EncodingType", encodingType.Value);
            return (Dictionary<string, string>)process.Run()[process];
        }
    }
}
