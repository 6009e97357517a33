// Stands in for the framework's temporary file holder (RaldaVia.Server.Holders.TempFileHolder): new file and
// folder names under the temp folder, and TempFileLoadProcess, which stores the process's bytes (or copies
// the file at the path it carries) into a new temp file and answers that file's path.
using System;
using System.Collections.Generic;
using System.IO;
using GEst.Common;
using RaldaVia.Common;

namespace RaldaVia.Server.Holders
{
    public partial class TempFileHolder : HolderBase
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(TempFileHolder));

        public const string TempFileLoadProcess = "TempFileLoadProcess";

        protected virtual string TempFolderDefaultPath { get { return Path.Combine(Path.GetTempPath(), "RaldaViaTemp"); } }

        public string TempFolder
        {
            get
            {
                Directory.CreateDirectory(TempFolderDefaultPath);
                return TempFolderDefaultPath;
            }
        }

        /// <summary>
        /// A new file name in the temp folder (the file is not made).
        /// </summary>
        public string GetFile()
        {
            return Path.Combine(TempFolder, Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// A new, empty folder in the temp folder.
        /// </summary>
        public string GetDirectory()
        {
            return Directory.CreateDirectory(GetFile()).FullName;
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey(TempFileLoadProcess, null));
            return keys;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            base.Execute(process, processOutput);
            if (process.Name != TempFileLoadProcess)
                return;
            var data = process.Object as byte[];
            var sourcePath = process.Object as string;
            if (data == null && string.IsNullOrEmpty(sourcePath))
                throw new Exception("Неверный тип данных");
            var filePath = GetFile();
            if (data != null)
                File.WriteAllBytes(filePath, data);
            else
                File.Copy(sourcePath, filePath);
            processOutput.SetResult(process, filePath);
        }
    }
}
