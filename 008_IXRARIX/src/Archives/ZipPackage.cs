/*
 * Wraps an archive and its name-to-entry map as a list of ZipEntry objects. It tracks the entry
 * extension that sorts last under string.CompareTo and can also hold one selected entry. OpenEntry
 * selects an entry, and ArchivePath then reports that entry's extension instead of the
 * archive-wide one until ClearCurrentEntry resets the selection.
 */
using System.Collections.Generic;
using System.IO;
using RaldaVia.Common;
using bn;
using cp;

namespace Archives
{
    class ZipPackage : ArchiveBase
    {
        public override string ArchivePath
        {
            get
            {
                if(Container != null)
                {
                    return Container.Extension;
                }
                return Extension;
            }
        }

        public ZipPackage(string zipName, Dictionary<string, string> zipEntries) : base(zipName, zipEntries)
        {
            File = new FileInfo(zipName);
            Files = new List<ZipEntry>();
            foreach (var keyValue in zipEntries)
            {
                ZipEntry file = new ZipEntry(new FileInfo(keyValue.Key).Name, keyValue.Value);
                Files.Add(file);
                // An empty Extension is always replaced; otherwise a later entry wins only if its
                // extension sorts after the current one, so entries "a", "c", "b" leave "c".
                if(string.IsNullOrEmpty(Extension) || Extension.CompareTo(file.Extension) < 0)
                {
                    Extension = file.Extension;
                }
            }
        }

        /// <summary>
        /// Picks the first matching entry in dictionary order; if none matches, Container keeps
        /// whatever entry was selected before.
        /// </summary>
        public override void OpenEntry(string extension)
        {
            foreach (ZipEntry item in Files)
            {
                if(item.Extension.MyContains(extension))
                {
                    Container = item;
                    return;
                }
            }
        }

        public void ClearCurrentEntry()
        {
            Container = null;
        }
    }
}
