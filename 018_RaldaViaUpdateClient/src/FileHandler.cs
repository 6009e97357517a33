/*
 * Shared helpers for the file handlers: one resolves an item's source and destination names, the
 * other copies a file and creates its folder.
 */
namespace RaldaVia.Update.Client {
    using System.IO;
    using System.Xml;

    public class FileHandler {
        // Methods
        protected void CopyFile(string source, string dest) {
            string directoryName = Path.GetDirectoryName(dest);
            // A missing source is skipped silently, which lets handlers "back up" files that do
            // not exist yet.
            if (File.Exists(source)) {
                if (!Directory.Exists(directoryName)) {
                    Directory.CreateDirectory(directoryName);
                }
                File.Copy(source, dest, true);
            }
        }
        /// <summary>
        /// Example: name="a.dll" with no src or dst gives source and dest "a.dll"; adding
        /// dst="bin\b.dll" gives dest "bin\b.dll".
        /// </summary>
        protected static void GetFileNames(XmlElement item, out string source, out string dest) {
            source = item.GetAttribute("src");
            if (string.Empty == source) {
                source = item.GetAttribute("name");
            }
            dest = item.GetAttribute("dst");
            if (string.Empty == dest) {
                dest = source;
            }
        }
    }

}
