/*
 * Holds one JSON item from the POSTGRE procedures, mapping the fname, xml and zipext keys to the
 * three properties.
 */
using System.Text.Json.Serialization;

namespace IXRARIX.Server
{
    internal class StoredProcedureReult
    {
        [JsonPropertyName("fname")]
        public string FileNameorPrefix { get; set; }
        [JsonPropertyName("xml")]
        public string XmlString { get; set; }
        [JsonPropertyName("zipext")]
        public string ZipExt { get; set; }
    }
}
