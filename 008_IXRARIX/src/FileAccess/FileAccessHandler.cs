using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using RaldaVia.Common;
using static IXRARIX.Processes.FileAccessProcess;

namespace FileAccess
{
    class FileAccessHandler : ProcessCore.ProcessHandlerBase
    {
        public override void Execute(Process a, ProcessOutput c)
        {
            try
            {
                string d = a.Name;
                if (d == "FileAccessProcessGet")
                {
                    FolderRequest e = (FolderRequest)a.GetArgument("Folder");
                    FolderResponse f = new FolderResponse();
                    string i = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    switch (e.Type)
                    {
                        case DefualtFolders.Logs:
                            FileInfo[] p = new DirectoryInfo(Path.Combine(i, "Logs")).GetFiles();
                            Array.Sort<FileInfo>(p, new FileInfoComparer());
                            foreach (FileInfo q in p)
                            {
                                f.Files.Add(new RemFile(q.Name, q.FullName, q.LastWriteTime));
                            }
                            break;
                        case DefualtFolders.ProgramData:
                            foreach (FileInfo r in new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)).GetFiles())
                            {
                                f.Files.Add(new RemFile(r.Name, r.FullName, r.LastWriteTime));
                            }
                            break;
                        case DefualtFolders.Templats:
                            foreach (FileInfo s in new DirectoryInfo(Path.Combine(i, "Templates")).GetFiles())
                            {
                                f.Files.Add(new RemFile(s.Name, s.FullName, s.LastWriteTime));
                            }
                            break;
                        case DefualtFolders.Program:
                            foreach (FileInfo t in new DirectoryInfo(i).GetFiles())
                            {
                                f.Files.Add(new RemFile(t.Name, t.FullName, t.LastWriteTime));
                            }
                            break;
                        case DefualtFolders.Full:
                            if (string.IsNullOrEmpty(e.Path))
                            {
                                foreach (DriveInfo x in DriveInfo.GetDrives())
                                {
                                    f.Folders.Add(new RemFolder(x.Name.Substring(0, 1), x.Name, ItemImageType.Server));
                                }
                            }
                            else
                            {
                                DirectoryInfo @as = new DirectoryInfo(e.Path);
                                foreach (DirectoryInfo br in @as.GetDirectories())
                                {
                                    f.Folders.Add(new RemFolder(br.Name, br.FullName, ItemImageType.Folder));
                                }
                                foreach (FileInfo bw in @as.GetFiles())
                                {
                                    f.Files.Add(new RemFile(bw.Name, bw.FullName, bw.LastWriteTime));
                                }
                            }
                            break;
                    }
                    c.SetResult(a, f);
                }
                else if (d == "FileAccessProcessDownload")
                {
                    using (FileStream a4 = new FileStream((string)a.GetArgument("FileName"), FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite))
                    {
                        int c4 = (int)a4.Length;
                        byte[] b4 = new byte[c4];
                        a4.Read(b4, 0, c4);
                        c.SetResult(a, b4);
                    }
                }
                else if (d == "FileAccessProcessUpload")
                {
                    string e4 = (string)a.GetArgument("FileName");
                    byte[] f4 = (byte[])a.GetArgument("Content");
                    File.WriteAllBytes(e4, f4);
                    c.SetResult(a, true);
                }
            }
            catch (Exception g4)
            {
                if (g4 is IOException)
                {
                    throw new Exception("Недостаточно прав для осуществления операции", g4);
                }
                throw g4;
            }
        }
        private class FileInfoComparer : Comparer<FileInfo>
        {
            public override int Compare(FileInfo a, FileInfo c)
            {
                if (a.LastWriteTime > c.LastWriteTime)
                {
                    return -1;
                }
                if (a.LastWriteTime < c.LastWriteTime)
                {
                    return 1;
                }
                return 0;
            }
        }
    }
}
