/*
 * Serves three named processes that let a client browse server folders, read a whole file, or
 * write a file. Prepare picks the operation by process name and puts a single result on the
 * output: a listing of files and folders, the file's bytes, or true after an upload. A listing
 * covers a fixed folder next to the executing assembly, the configured files directory, the
 * machine's drives, or a path the client supplies. Input/output exceptions are rewrapped with an
 * access-rights message, and any other exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using RaldaVia.Common;
using RaldaVia.Server;
using IXRARIX.Processes;

namespace IXRARIX.Server.Handlers
{
    class FileAccessProcessHandler : BaseHandler
    {
        /// <summary>
        /// These three keys are the only names that Prepare handles. Any other name finishes
        /// without setting a result.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> actions = base.GetProcessKeys();
            actions.Add(new ProcessKey("FileAccessProcessGet", null));
            actions.Add(new ProcessKey("FileAccessProcessDownload", null));
            actions.Add(new ProcessKey("FileAccessProcessUpload", null));
            return actions;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            try
            {
                string factoryName = process.Name;

                if (factoryName == "FileAccessProcessGet")
                {
                    FileAccessProcess.FolderRequest folType = (FileAccessProcess.FolderRequest)process.GetParameterValue("Folder");
                    FileAccessProcess.FolderResponse response = new FileAccessProcess.FolderResponse();

                    // The folder holding the running assembly is the base for the logs, templates
                    // and application-root listings.
                    string appRootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    switch (folType.Type)
                    {
                        case FileAccessProcess.DefualtFolders.Logs:
                            {
                                FileInfo[] files = new DirectoryInfo(Path.Combine(appRootPath, "Logs")).GetFiles();
                                // Only the log listing is sorted, newest first. The other listings
                                // keep the order returned by GetFiles.
                                Array.Sort(files, new FileNameComparer());

                                foreach (FileInfo file in files)
                                {
                                    response.Files.Add(new FileAccessProcess.RemFile(file.Name, file.FullName, file.LastWriteTime));
                                }
                            } break;
                        case FileAccessProcess.DefualtFolders.FromRem:
                            {
                                foreach (FileInfo file in new DirectoryInfo(Config.getFilesDirectory()).GetFiles())
                                {
                                    response.Files.Add(new FileAccessProcess.RemFile(file.Name, file.FullName, file.LastWriteTime));
                                }
                            } break;
                        case FileAccessProcess.DefualtFolders.Shablons:
                            {
                                foreach (FileInfo file in new DirectoryInfo(Path.Combine(appRootPath, "Templates")).GetFiles())
                                {
                                    response.Files.Add(new FileAccessProcess.RemFile(file.Name, file.FullName, file.LastWriteTime));
                                }
                            } break;
                        case FileAccessProcess.DefualtFolders.AppRoot:
                            {
                                foreach (FileInfo file in new DirectoryInfo(appRootPath).GetFiles())
                                {
                                    response.Files.Add(new FileAccessProcess.RemFile(file.Name, file.FullName, file.LastWriteTime));
                                }
                            } break;
                        case FileAccessProcess.DefualtFolders.GetFs:
                            {
                                // With no path given, the drives are listed instead. For example,
                                // the drive named "C:\" is shown as "C" with its full name as the
                                // path.
                                if (String.IsNullOrEmpty(folType.Path))
                                {
                                    foreach (DriveInfo drive in DriveInfo.GetDrives())
                                    {
                                        response.Folders.Add(new FileAccessProcess.RemFolder(drive.Name.Substring(0, 1), drive.Name, FileAccessProcess.ItemImageType.Disk));
                                    }
                                }
                                else
                                {
                                    // With a path given, its direct subfolders are listed first,
                                    // then its files; nothing deeper is included.
                                    DirectoryInfo root = new DirectoryInfo(folType.Path);
                                    foreach (DirectoryInfo dir in root.GetDirectories())
                                    {
                                        response.Folders.Add(new FileAccessProcess.RemFolder(dir.Name, dir.FullName, FileAccessProcess.ItemImageType.SimpleFolder));
                                    }

                                    foreach (FileInfo file in root.GetFiles())
                                    {
                                        response.Files.Add(new FileAccessProcess.RemFile(file.Name, file.FullName, file.LastWriteTime));
                                    }
                                }
                            } break;
                    }

                    processOutput.SetResult(process, response);
                }
                else if (factoryName == "FileAccessProcessDownload")
                {
                    // FileShare.ReadWrite lets the file be opened even while another writer holds
                    // it, such as a log file that is still in use.
                    using (FileStream sendStream = new FileStream((string)process.GetParameterValue("FileName"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // The buffer is sized from the stream length, so the whole file is
                        // returned as one byte array.
                        int len = (int)sendStream.Length;
                        byte[] chunk = new Byte[len];
                        sendStream.Read(chunk, 0, len);

                        processOutput.SetResult(process, chunk);
                    }

                }
                else if (factoryName == "FileAccessProcessUpload")
                {
                    string fileName = (string)process.GetParameterValue("FileName");
                    Byte[] chunk = (Byte[])process.GetParameterValue("Content");
                    // WriteAllBytes creates the file or overwrites an existing one completely.
                    System.IO.File.WriteAllBytes(fileName, chunk);
                    processOutput.SetResult(process, true);
                }

            }
            catch (Exception ex)
            {
                // Every IOException is reported with the same access-rights message, and the
                // original is kept as the inner exception.
                if (ex is IOException)
                {
                    throw new Exception("Недостаточно прав для осуществления операции", ex);
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Despite its name, this comparer sorts by last write time only, newest first. Files with
        /// equal times compare as equal.
        /// </summary>
        private class FileNameComparer : Comparer<FileInfo>
        {
            public override int Compare(FileInfo a, FileInfo b)
            {

                if (a.LastWriteTime > b.LastWriteTime)
                {
                    return -1;
                }
                else if (a.LastWriteTime < b.LastWriteTime)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }

            }
        }
    }
}
