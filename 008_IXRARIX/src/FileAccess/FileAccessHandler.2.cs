/*
 * Serves remote file access requests, chosen by process name. It can list a known folder or a
 * local path, return a file's bytes, or write bytes to a path. Listing fills a FolderResponse with
 * files and subfolders, downloading reads the whole file into one buffer, and uploading writes the
 * given bytes to the named file. I/O failures are rethrown as a permission error that wraps the
 * original exception.
 */
namespace FileAccess
{
    using System;
    using RaldaVia.Common;
    using IXRARIX.Processes.FileAccessProcess;
    using System.IO;
    using System.Reflection;
    using IXRARIX.Entities;
    using RaldaVia.Tools;

    internal class FileAccessHandler : ValidationCore.ProcessBase
    {
        /// <summary>
        /// An unrecognised process name sets no result.
        /// </summary>
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            try
            {
                String processName = process.instanceName;

                if (processName == "FileAccessProcessGet")
                {
                    FolderRequest folder = (FolderRequest)process.inputs.GetInput("Folder");

                    FolderResponse response = new FolderResponse();

                    // The Logs, Templates and Executable listings are resolved relative to the
                    // directory of the running assembly.
                    String appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    // Folder types not handled by a case return an empty response.
                    switch (folder.Type)
                    {
                        case DefualtFolders.Logs:
                            {
                                FileInfo[] FilesP = (new DirectoryInfo(Path.Combine(appPath, "Logs"))).GetFiles();
                                // Only the log listing is sorted, newest first. The other listings
                                // keep the order GetFiles returns.
                                Array.Sort(FilesP, new FileDateComparer());

                                foreach (FileInfo file in FilesP)
                                {
                                    response.Files.Add(new RemFile(file.FullName, file.Name, file.LastWriteTime));
                                }
                            }
                            break;
                        case DefualtFolders.Temporary:
                            {
                                foreach (FileInfo file in (new DirectoryInfo(Path.GetTempPath())).GetFiles())
                                {
                                    response.Files.Add(new RemFile(file.FullName, file.Name, file.LastWriteTime));
                                }
                            }
                            break;
                        case DefualtFolders.Templates:
                            {
                                foreach (FileInfo file in (new DirectoryInfo(Path.Combine(appPath, "Templates"))).GetFiles())
                                {
                                    response.Files.Add(new RemFile(file.FullName, file.Name, file.LastWriteTime));
                                }
                            }
                            break;
                        case DefualtFolders.Executable:
                            {
                                foreach (FileInfo file in (new DirectoryInfo(appPath)).GetFiles())
                                {
                                    response.Files.Add(new RemFile(file.FullName, file.Name, file.LastWriteTime));
                                }
                            }
                            break;
                        case DefualtFolders.MyComputer:
                            {
                                // An empty path lists the machine's drives. For example, a drive
                                // named "C:\" gets the identifier "C" and keeps "C:\" as its
                                // display name. Any other path lists that directory's subfolders
                                // and then its files.
                                if (String.IsNullOrEmpty(folder.Path))
                                {
                                    foreach (DriveInfo drive in DriveInfo.GetDrives())
                                    {
                                        response.Folders.Add(new RemFolder(drive.Name.Substring(0, 1), drive.Name, ItemImageType.Drive));
                                    }
                                }
                                else
                                {
                                    DirectoryInfo directoryInfo = new DirectoryInfo(folder.Path);

                                    foreach (DirectoryInfo directory in directoryInfo.GetDirectories())
                                    {
                                        response.Folders.Add(new RemFolder(directory.FullName, directory.Name, ItemImageType.Folder));
                                    }

                                    foreach (FileInfo file in directoryInfo.GetFiles())
                                    {
                                        response.Files.Add(new RemFile(file.FullName, file.Name, file.LastWriteTime));
                                    }
                                }
                            }
                            break;
                    }

                    processOutput.SetResult(process, response);
                }
                else if (processName == "FileAccessProcessDownload")
                {
                    String aFileName = (String)process.inputs.GetInput("FileName");

                    // FileShare.ReadWrite allows opening files that other processes still have
                    // open for reading or writing.
                    using (FileStream aFile = new FileStream(aFileName, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite))
                    {
                        // The whole file is read into one array sized from the stream length.
                        int length = (int)aFile.Length;
                        byte[] buffer = new byte[length];
                        aFile.Read(buffer, 0, length);

                        processOutput.SetResult(process, buffer);
                    }
                }
                else if (processName == "FileAccessProcessUpload")
                {
                    String fileName = (String)process.inputs.GetInput("FileName");
                    byte[] buffer = (byte[])process.inputs.GetInput("Content");

                    // File.WriteAllBytes creates the file or overwrites an existing one.
                    File.WriteAllBytes(fileName, buffer);

                    processOutput.SetResult(process, true);
                }
            }
            catch (Exception err)
            {
                // Any IOException, including a missing file or directory, is reported with the
                // permission message. The original exception is kept as the inner exception.
                if (err is IOException)
                {
                    throw new Exception("Недостаточно прав для осуществления операции", err);
                }

                throw err;
            }
        }

        /// <summary>
        /// Orders files by LastWriteTime descending: a newer file compares as -1, so it sorts
        /// before an older one. Equal times compare as 0.
        /// </summary>
        private class FileDateComparer : System.Collections.Generic.Comparer<FileInfo>
        {
            public override int Compare(FileInfo a, FileInfo b)
            {
                if (a.LastWriteTime > b.LastWriteTime) return -1;
                if (a.LastWriteTime < b.LastWriteTime) return 1;
                return 0;
            }
        }
    }
}
