using System;
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    /// <summary>
    /// Оболочка для идентификатора
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class WrappedID : BaseMessage, IIdentified
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        [JsonProperty("id")]
        [XmlElement("id")]
        public Guid ID { get; set; }


        /// <param name="messageEvent"></param>
        /// <param name="id"></param>
        public WrappedID(MessageEvent messageEvent, Guid id) : 
            base(messageEvent)
        {
            // The identifier is stored as given, with no check for Guid.Empty.
            ID = id;
        }


        /// <summary>
        /// Для десеринизации, не удалять
        /// </summary>
        public WrappedID()
        {
        }
    }
}
