/*
 * Describes one file tied to a process and a process item: where the file lives, its names, an
 * arbitrary object payload and a path-list string. JSON stores the payload directly. XML stores it
 * as JSON text through JsonObject.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class FileMetadata : IIdentified
    {
        [JsonProperty("id")]
        [XmlElement("id")]
        public Guid ID { get; set; }


        [JsonProperty("process-id")]
        [XmlElement("process-id")]
        public Guid ProcessID { get; set; }


        [JsonProperty("process-item-id")]
        [XmlElement("process-item-id")]
        public Guid ProcessItemID { get; set; }


        [JsonProperty("file-path")]
        [XmlElement("file-path")]
        public string FilePath { get; set; }


        [JsonProperty("file-name")]
        [XmlElement("file-name")]
        public string FileName { get; set; }


        [JsonProperty("type-name")]
        [XmlElement("type-name")]
        public string TypeName { get; set; }


        [JsonProperty("data-name")]
        [XmlElement("data-name")]
        public string DataName { get; set; }


        /// <summary>
        /// Excluded from XML, where JsonObject carries it instead.
        /// </summary>
        [JsonProperty("object")]
        [XmlIgnore]
        public object Object { get; set; }


        [JsonIgnore]
        [XmlElement("object")]
        public string JsonObject
        {
            // A null object gives null; any other object is turned into JSON text.
            get => MessageTools.ToJson(Object);

            // Text that parses as JSON becomes a JToken, and any other text is kept as a plain
            // string. After an XML round trip, Object therefore no longer has its original type.
            set => Object = MessageTools.FromJson(value);
        }


        /// <summary>
        /// Kept as one opaque string; no code here splits it.
        /// </summary>
        [JsonProperty("paths")]
        [XmlElement("paths")]
        public string PathList { get; set; }
    }
}
