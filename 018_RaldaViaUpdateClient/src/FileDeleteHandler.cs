/*
 * Deletes an application file as an update item, after first copying it to BACKUP under the temp
 * folder so that RollbackItem can put it back.
 */
namespace RaldaVia.Update.Client {
    using System.IO;
    using System.Xml;

    public sealed class FileDeleteHandler : FileHandler, IHandler {
        // Methods
        public void ApplyItem(string appFolder, string tmpFolder, XmlElement item) {
            string source;
            string dest;
            GetFileNames(item, out source, out dest);
            string path = Path.Combine(appFolder, dest);
            string backupPath = Path.Combine(Path.Combine(tmpFolder, "BACKUP"), dest);
            // An earlier version of the package may have backed the file up already: keep the oldest copy.
            if (!File.Exists(backupPath)) {
                this.CopyFile(path, backupPath);
            }
            // File.Delete does not throw when the file is already gone; in that case CopyFile
            // above copied nothing either.
            File.Delete(path);
        }
        public void RollbackItem(string appFolder, string tmpFolder, XmlElement item) {
            string source;
            string dest;
            GetFileNames(item, out source, out dest);
            string path = Path.Combine(appFolder, dest);
            string sourceFileName = Path.Combine(Path.Combine(tmpFolder, "BACKUP"), dest);
            // CopyFile does nothing when no backup exists, so a file that was absent before the
            // update stays absent.
            this.CopyFile(sourceFileName, path);
        }
    }

}
