/*
 * Applies one manifest item as an edit to an XML file in the application folder, and undoes it by
 * restoring a backup. ApplyItem copies the file into the temp folder's BACKUP subfolder, edits the
 * nodes the item's xpath selects and saves in place; RollbackItem copies the backup back.
 */
using System;
using System.IO;
using System.Xml;

namespace RaldaVia.Update.Client
{
    public class XmlUpdateHandler : IHandler
    {
        public void ApplyItem(string appFolder, string tmpFolder, XmlElement item)
        {
            var file = item.GetAttribute("file");
            var fileInApplicationFolder = Path.Combine(appFolder, file);

            // A file missing from the application folder is skipped without error, leaving no
            // backup for RollbackItem.
            if (File.Exists(fileInApplicationFolder)) {
                var tmpBackupFolder = Path.Combine(tmpFolder, UpdateClient.BackupFolder);
                if (!Directory.Exists(tmpBackupFolder)) {
                    Directory.CreateDirectory(tmpBackupFolder);
                }

                var fileInBackupFolder = Path.Combine(tmpBackupFolder, file);
                // An existing backup is kept, so when several items edit one file the backup holds
                // the version from before the first edit.
                if (!File.Exists(fileInBackupFolder)) {
                    Directory.CreateDirectory(Path.GetDirectoryName(fileInBackupFolder));
                    File.Copy(fileInApplicationFolder, fileInBackupFolder);
                }

                var doc = new XmlDocument();
                doc.Load(fileInApplicationFolder);

                var xpath = item.GetAttribute("xpath");

                // Enum.Parse is case-sensitive here and throws for a name not in XmlUpdateAction.
                var action = (XmlUpdateAction)Enum.Parse(typeof(XmlUpdateAction), item.GetAttribute("action"));

                XmlNodeList nodes;
                switch (action) {
                    case XmlUpdateAction.UpdateAttribute:
                        nodes = doc.SelectNodes(xpath);
                        // The xpath must select attributes; any other node type fails the cast.
                        foreach (XmlNode xn in nodes) {
                            ((XmlAttribute)xn).Value = item.GetAttribute("value");
                        }
                        break;
                    case XmlUpdateAction.InsertElement:
                        nodes = doc.SelectNodes(xpath);
                        for (int i = 0; i < nodes.Count; i++) {
                            // Every child node of the item, text included, is deep-copied into
                            // this document and appended to each selected node.
                            foreach (XmlNode child in item.ChildNodes) {
                                nodes[i].AppendChild(doc.ImportNode(child, true));
                            }
                        }
                        break;
                    case XmlUpdateAction.DeleteNode:
                        nodes = doc.SelectNodes(xpath);
                        for (int i = 0; i < nodes.Count; i++) {
                            var dnode = nodes[i];
                            dnode.ParentNode.RemoveChild(dnode);
                        }
                        break;
                }

                doc.Save(fileInApplicationFolder);
            }
        }

        public void RollbackItem(string appFolder, string tmpFolder, XmlElement item)
        {
            var file = item.GetAttribute("file");
            var fileInApplicationFolder = Path.Combine(appFolder, file);
            var fileInBackupFolder = Path.Combine(Path.Combine(tmpFolder, UpdateClient.BackupFolder), file);
            // Overwrites the current file with the backup; without a backup nothing changes.
            if (File.Exists(fileInBackupFolder)) {
                File.Copy(fileInBackupFolder, fileInApplicationFolder, true);
            }
        }
    }
}
