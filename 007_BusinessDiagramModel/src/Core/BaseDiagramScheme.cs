/*
 * Diagram scheme made of typed items and of paths between them, stored together with the version
 * it inherits. Before writing, SerializeProperties cascades down so that every item and every path
 * fills in its string fields. After reading, DeserializeProperties cascades the same way to
 * rebuild the typed values from those strings.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [XmlRoot("diagram-scheme")]
    public class BaseDiagramScheme<TItem, TPath, TLexem> : BaseDiagramSchemeOnlyVersion
        where TItem : BaseProcessItem, new()
        where TPath : BaseProcessItemPath<TLexem>, new()
    {
        /// <summary>
        /// Written after the version (Order 1) and before the paths, in both JSON and XML.
        /// </summary>
        [JsonProperty("items", Order = 2)]
        [XmlArray("items", Order = 2)]
        [XmlArrayItem("item")]
        public List<TItem> ProcessItems { get; set; }


        [JsonProperty("paths", Order = 3)]
        [XmlArray("paths", Order = 3)]
        [XmlArrayItem("path")]
        public List<TPath> ProcessItemPaths { get; set; }


        /// <summary>
        /// Both lists start out empty, so the cascades below have a list to walk even when nothing
        /// has been loaded.
        /// </summary>
        public BaseDiagramScheme()
        {
            ProcessItems = new List<TItem>();
            ProcessItemPaths = new List<TPath>();
        }


        public override void SerializeProperties()
        {
            base.SerializeProperties();

            // Items are processed before paths, but neither step depends on the other.
            foreach (var item in ProcessItems)
                item.SerializeProperties();

            foreach (var path in ProcessItemPaths)
                path.SerializeProperties();
        }


        public override void DeserializeProperties()
        {
            base.DeserializeProperties();

            foreach (var item in ProcessItems)
                item.DeserializeProperties();

            foreach (var path in ProcessItemPaths)
                path.DeserializeProperties();
        }
    }
}
