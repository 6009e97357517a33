/*
 * Identifies the update package a partial download belongs to and its total size; XmlSerializer
 * writes it as a status element with updateId and updateSize attributes.
 */
namespace RaldaVia.Update.Client {
    using System.Reflection;
    using System.Xml.Serialization;

    [Obfuscation(Exclude = true, ApplyToMembers = true), XmlRoot("status")]
    public class DownloadStatus {
        // Methods
        public DownloadStatus() {
        }

        public DownloadStatus(string updateID, int updateSize) {
            UpdateID = updateID;
            UpdateSize = updateSize;
        }

        // Fields
        [XmlAttribute("updateId")]
        public string UpdateID;
        [XmlAttribute("updateSize")]
        public int UpdateSize;
    }
}
