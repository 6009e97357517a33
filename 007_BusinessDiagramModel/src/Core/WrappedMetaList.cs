using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    /// <summary>
    /// Метаинформация о пересылаемых файлах.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class WrappedMetaList : BaseMessage
    {
        /// <summary>
        /// Список метадат файлов
        /// </summary>
        [JsonProperty("meta-list")]
        [XmlArray("meta-list")]
        [XmlArrayItem("meta")]
        public List<FileMetadata> MetaList { get; set; }


        /// <param name="messageEvent"></param>
        /// <param name="metaArray">Массив метаинформации</param>
        public WrappedMetaList(MessageEvent messageEvent, params FileMetadata[] metaArray) : 
            base(messageEvent)
        {
            // A null array, which is possible when null is passed explicitly, gives an empty list,
            // so MetaList is never null after construction.
            if (metaArray != null)

                MetaList = new List<FileMetadata>(metaArray);
            else
                MetaList = new List<FileMetadata>();
        }


        /// <summary>
        /// Для десеринизации, не удалять
        /// </summary>
        public WrappedMetaList()
        {
            // An empty list is created so that a message read with no meta-list still has a usable
            // list.
            MetaList = new List<FileMetadata>();
        }
    }
}
