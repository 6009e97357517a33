using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using RaldaVia.Common;
using RaldaVia.Server;
using IXRARIX.Processes;

namespace FileAccessProcesses
{
    class FileAccessProcessHandler : ProcessCore.ProcessHandlerBase
    {
        public override List<ProcessModel.ProcessDescriptor> GetParameters()
        {
            List<ProcessModel.ProcessDescriptor> actions = base.GetParameters();
            actions.Add(new ProcessModel.ProcessDescriptor("FileAccessProcessGet", null));
            actions.Add(new ProcessModel.ProcessDescriptor("FileAccessProcessDownload", null));
            actions.Add(new ProcessModel.ProcessDescriptor("FileAccessProcessUpload", null));
            return actions;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            try
            {
                string factoryName = Process.getFactoryName(process);

                if (factoryName == "FileAccessProcessGet")
                {
                    FileAccessProcess.FolderRequest folType = (FileAccessProcess.FolderRequest)Process.getInParam(process, "Folder");
                    FileAccessProcess.FolderResponse response = new FileAccessProcess.FolderResponse();

                    string appRootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    switch (folType.Type)
                    {
                        case FileAccessProcess.DefualtFolders.Logs:
                            {
                                FileInfo[] files = new DirectoryInfo(Path.Combine(appRootPath, "Logs")).GetFiles();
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
                                if (String.IsNullOrEmpty(folType.Path))
                                {
                                    foreach (DriveInfo drive in DriveInfo.GetDrives())
                                    {
                                        response.Folders.Add(new FileAccessProcess.RemFolder(drive.Name.Substring(0, 1), drive.Name, FileAccessProcess.ItemImageType.Disk));
                                    }
                                }
                                else
                                {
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

                    Process.setOutParams(processOutput, process, response);
                }
                else if (factoryName == "FileAccessProcessDownload")
                {
                    using (FileStream sendStream = new FileStream((string)Process.getInParam(process, "FileName"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        int len = (int)sendStream.Length;
                        byte[] chunk = new Byte[len];
                        sendStream.Read(chunk, 0, len);

                        Process.setOutParams(processOutput, process, chunk);
                    }

                }
                else if (factoryName == "FileAccessProcessUpload")
                {
                    string fileName = (string)Process.getInParam(process, "FileName");
                    Byte[] chunk = (Byte[])Process.getInParam(process, "Content");
                    File.WriteAllBytes(fileName, chunk);
                    Process.setOutParams(processOutput, process, true);
                }

            }
            catch (Exception ex)
            {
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
