/*
 * Scheme root that carries only the version, under the same XML root name as the full scheme. JSON
 * stores the Version through the library's version converter. XML stores it as text through
 * StringVersion.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [XmlRoot("diagram-scheme")]
    public class BaseDiagramSchemeOnlyVersion : SerializableModel
    {
        [JsonProperty("version", Order = 1)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.VersionConverter))]
        [XmlIgnore]
        public Version Version { get; set; }


        [JsonIgnore]
        [XmlElement("version", Order = 1)]
        public string StringVersion
        {
            get => Version?.ToString();

            // Null clears the version, and any other text must parse: "1.2.3" gives Version 1.2.3,
            // while malformed text throws from Version.Parse.
            set => Version = value != null
                           ? Version.Parse(value)
                           : null;
        }
    }
}
