/*
 * Downloads an update package in blocks, unpacks it, and applies or rolls back named parts of its
 * manifest through item handlers. A subclass supplies BeginUpdate, which returns the download
 * status or null, and GetUpdateBlock, which returns package bytes from an offset. GetUpdate and
 * DownloadAndUnpackRestOfPackage keep update.zip.part and download.status in the configured temp
 * folder, so CheckForPartiallyDownloadedPackage can find an interrupted download and it can be
 * resumed. LoadManifest must succeed before ApplyUpdatePart or RollbackUpdatePart, which read the
 * loaded manifest. RemoveUpdate then clears the temp folder, including the backups that handlers
 * keep for rollback.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;

namespace RaldaVia.Update.Client
{
    public abstract class UpdateClient
    {
        /// <summary>
        /// Set only by the two-argument constructor and not read in this class.
        /// </summary>
        protected string AppName;
        protected Version AppVersion;

        /// <summary>
        /// Subfolder of the temp folder where handlers keep copies of files before changing them.
        /// </summary>
        public const string BackupFolder = "BACKUP";

        /// <summary>
        /// Status of the current download, set by GetUpdate or DownloadAndUnpackRestOfPackage
        /// before the first GetUpdateBlock call.
        /// </summary>
        protected DownloadStatus DownloadStatus;

        /// <summary>
        /// Null until LoadManifest finds MANIFEST.XML; ApplyUpdatePart and RollbackUpdatePart use
        /// it without a null check.
        /// </summary>
        private XmlDocument manifest;

        public UpdateClient()
        {
            manifest = null;
        }

        public UpdateClient(string appName, Version appVersion)
        {
            manifest = null;
            AppName = appName;
            AppVersion = appVersion;
        }

        /// <summary>
        /// Returns the status of an available update, or null, which makes GetUpdate return false.
        /// </summary>
        protected abstract DownloadStatus BeginUpdate();

        public void ApplyUpdatePart(string partName)
        {
            int i;

            // Items come in document order, which is the order they are applied and, reversed,
            // rolled back.
            var items = manifest.SelectNodes("/manifest/version/part[@name='" + partName + "']/item");

            // Counts only items whose ApplyItem returned, so the item that threw is not itself
            // rolled back.
            int changedCount = 0;

            try {
                for (i = 0; i < items.Count; i++) {
                    XmlElement item = (XmlElement)items[i];

                    var handlerName = item.GetAttribute("handler");
                    var handler = Configuration.GetHandler(handlerName);
                    if (handler == null) {
                        // Thrown inside the try, so a missing handler rolls back the items already
                        // applied, like any other failure.
                        throw new UpdateException(Properties.Resources.UpdateClient_NoItemHandler, handlerName, item.GetAttribute("name"));
                    }
                    handler.ApplyItem(Configuration.AppFolder, Configuration.TempFolder, item);
                    changedCount++;
                }
            }
            catch {
                // Example: with three items where the third fails, changedCount is 2, so item 1
                // and then item 0 are rolled back.
                for (i = changedCount - 1; i >= 0; i--) {
                    XmlElement item = (XmlElement)items[i];
                    var handler = Configuration.GetHandler(item.GetAttribute("handler"));
                    if (handler != null) {
                        handler.RollbackItem(Configuration.AppFolder, Configuration.TempFolder, item);
                    }
                }
                // Rethrows the original exception after rollback so the caller still sees the
                // failure.
                throw;
            }
        }

        /// <summary>
        /// May return fewer bytes than requested; the download loops advance by the returned
        /// length.
        /// </summary>
        protected abstract byte[] GetUpdateBlock(int offset, int size);
        public abstract bool IsPartialPackagePresentOnServer(DownloadStatus status);

        public void CancelPartiallyDownloadedPackage()
        {
            var packagePath = Path.Combine(Configuration.TempFolder, "update.zip.part");
            if (File.Exists(packagePath)) {
                File.Delete(packagePath);
            }
            var statusPath = Path.Combine(Configuration.TempFolder, "download.status");
            if (File.Exists(statusPath)) {
                File.Delete(statusPath);
            }
        }

        public DownloadStatus CheckForPartiallyDownloadedPackage()
        {
            var packagePath = Path.Combine(Configuration.TempFolder, "update.zip.part");
            var statusPath = Path.Combine(Configuration.TempFolder, "download.status");

            DownloadStatus status;

            // The status is read back from the XML that GetUpdate wrote; null is returned unless
            // both files exist.
            if (File.Exists(packagePath) && File.Exists(statusPath)) {
                using (var reader = new FileStream(statusPath, FileMode.Open)) {
                    var ser = new XmlSerializer(typeof(DownloadStatus));
                    status = (DownloadStatus)ser.Deserialize(reader);
                }
            }
            else {
                return null;
            }

            return status;
        }

        /// <summary>
        /// Resumes a download that GetUpdate started, appending to the partial file and unpacking
        /// into the given folder rather than the temp folder.
        /// </summary>
        public void DownloadAndUnpackRestOfPackage(DownloadStatus status, string folder, NumberChangedDelegate bytesTotalChanged, NumberChangedDelegate bytesDownloadedChanged)
        {
            DownloadStatus = status;

            bytesTotalChanged(status.UpdateSize);

            var packagePath = Path.Combine(Configuration.TempFolder, "update.zip.part");
            var statusPath = Path.Combine(Configuration.TempFolder, "download.status");

            // Download the package in small blocks
            using (FileStream writer = new FileStream(packagePath, FileMode.Append)) {
                // The partial file length is the resume point; e.g. 40000 bytes on disk with an
                // UpdateSize of 100000 requests blocks from offset 40000.
                int updateOffset = (int)writer.Length;
                bytesDownloadedChanged(updateOffset);
                while (updateOffset < status.UpdateSize) {
                    var data = GetUpdateBlock(updateOffset, Configuration.DownloadBlockSize);
                    writer.Write(data, 0, data.Length);
                    // Flushing after each block keeps the file length equal to the bytes received,
                    // which a later resume uses as its offset.
                    writer.Flush();
                    updateOffset += data.Length;
                    bytesDownloadedChanged(updateOffset);
                }
            }

            // Unpack
            using (var reader = new FileStream(packagePath, FileMode.Open)) {
                UnpackUpdate(reader, folder);
            }
            // The files are deleted only after unpacking succeeds, so a failed unpack leaves the
            // download resumable.
            File.Delete(statusPath);
            File.Delete(packagePath);
        }

        public bool GetUpdate(NumberChangedDelegate bytesTotalChanged, NumberChangedDelegate bytesDownloadedChanged)
        {
            DownloadStatus = this.BeginUpdate();
            if (DownloadStatus == null)
                return false;

            bytesTotalChanged(DownloadStatus.UpdateSize);

            var statusPath = Path.Combine(Configuration.TempFolder, "download.status");
            // The status is written before any data so that an interrupted download can be
            // detected later.
            using (var writer = new FileStream(statusPath, FileMode.Create)) {
                var ser = new XmlSerializer(typeof(DownloadStatus));
                ser.Serialize(writer, DownloadStatus);
            }

            var packagePath = Path.Combine(Configuration.TempFolder, "update.zip.part");
            int updateOffset = 0;

            FileStream dstFile;
            bytesDownloadedChanged(updateOffset);

            // FileMode.Create truncates any earlier partial package, so this download starts from
            // offset 0.
            dstFile = new FileStream(packagePath, FileMode.Create);
            // Download the package in small blocks
            try {
                // Example: with blocks of 100000, 100000 and 50000 bytes returned, writes start at
                // 0, 100000 and 200000, and the loop ends at 250000.
                while (updateOffset < DownloadStatus.UpdateSize) {
                    var data = GetUpdateBlock(updateOffset, Configuration.DownloadBlockSize);
                    dstFile.Write(data, 0, data.Length);
                    dstFile.Flush();
                    updateOffset += data.Length;
                    bytesDownloadedChanged(updateOffset);
                }
            } finally {
                dstFile.Flush();
                dstFile.Close();
            }

            // Unpack
            dstFile = new FileStream(packagePath, FileMode.Open);
            try {
                UnpackUpdate(dstFile, Configuration.TempFolder);
            } finally {
                dstFile.Close();
            }

            File.Delete(statusPath);
            File.Delete(packagePath);

            return true;
        }

        public bool IsUpdatePartPresent(string partName)
        {
            if (manifest == null)
                return false;
            // Unlike ApplyUpdatePart, this returns false instead of failing when no manifest is
            // loaded.
            return (manifest.SelectNodes("manifest/version/part[@name='" + partName + "']").Count > 0);
        }

        public bool LoadManifest()
        {
            var manifestFile = Path.Combine(Configuration.TempFolder, "MANIFEST.XML");
            if (File.Exists(manifestFile)) {
                manifest = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the manifest are not
                // fetched.
                manifest.XmlResolver = null;
                manifest.Load(manifestFile);
                return true;
            }
            return false;
        }

        public void RemoveUpdate()
        {
            // Do temp folder cleanup

            DirectoryInfo dir = new DirectoryInfo(Configuration.TempFolder);

            // Subfolders, BACKUP included, are deleted recursively before the files, and the temp
            // folder itself stays; backups cannot be restored afterwards.
            foreach (var di in dir.GetDirectories()) {
                di.Delete(true);
            }

            foreach (var fi in dir.GetFiles()) {
                fi.Delete();
            }
        }

        public void RollbackUpdatePart(string partName)
        {
            var items = manifest.SelectNodes("/manifest/version/part[@name='" + partName + "']/item");
            int i = items.Count;
            // Walks from last item to first, the reverse of apply order; items without a handler
            // are skipped, and a handler exception stops the walk.
            while (i-- > 0) {
                XmlElement item = (XmlElement)items[i];
                IHandler handler = Configuration.GetHandler(item.GetAttribute("handler"));
                if (handler != null) {
                    handler.RollbackItem(Configuration.AppFolder, Configuration.TempFolder, item);
                }
            }
        }

        protected void UnpackUpdate(Stream update, string folder)
        {
            if (!Directory.Exists(folder)) {
                Directory.CreateDirectory(folder);
            }
            byte[] buffer = new byte[65536];
            using (ZipInputStream z = new ZipInputStream(update)) {
                ZipEntry zEntry;
                while ((zEntry = z.GetNextEntry()) != null) {
                    // Create folder if needed
                    string dir = Path.GetDirectoryName(zEntry.Name);
                    // For an entry at the archive root the directory name is empty and this
                    // resolves to the target folder itself.
                    Directory.CreateDirectory(GetEntryPath(folder, dir));
                    // Extract file
                    if (!zEntry.IsDirectory) {
                        using (FileStream outFile = new FileStream(GetEntryPath(folder, zEntry.Name), FileMode.Create)) {
                            while (true) {
                                // Read returns 0 at the end of the current entry, not of the whole
                                // archive.
                                int read = z.Read(buffer, 0, buffer.Length);
                                if (read == 0) {
                                    break;
                                }
                                outFile.Write(buffer, 0, read);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves an entry name under the target folder, throwing InvalidDataException when the
        /// result falls outside it.
        /// </summary>
        private static string GetEntryPath(string folder, string entryName)
        {
            string separator = Path.DirectorySeparatorChar.ToString();
            string root = Path.GetFullPath(folder);
            // The trailing separator stops a sibling such as C:\tmp2 from matching a root of
            // C:\tmp.
            if (!root.EndsWith(separator)) {
                root += separator;
            }
            string path = Path.GetFullPath(Path.Combine(root, entryName));
            // Appending the separator lets the folder itself pass; entry ..\x.txt under C:\tmp
            // resolves to C:\x.txt and throws. Case is ignored.
            if (!(path + separator).StartsWith(root, StringComparison.OrdinalIgnoreCase)) {
                throw new InvalidDataException(string.Format("Package entry '{0}' lies outside the target folder.", entryName));
            }
            return path;
        }
    }
}
