using System;
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    /// <summary>
    /// Подтвержденный ID
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class AckedID : BaseMessage, IIdentified
    {
        /// <summary>
        /// Идентификатор запроса из которого он был сделан расширение к сообщению
        /// </summary>
        [JsonProperty("id")]
        [XmlElement("id")]
        public Guid ID { get; set; }


        /// <param name="messageEvent"></param>
        /// <param name="id"></param>
        public AckedID(MessageEvent messageEvent, Guid id) :
            base(messageEvent)
        {
            // The identifier is stored as given, with no check for Guid.Empty; MessageID and
            // MessageEvent are set by the base constructor.
            ID = id;
        }


        /// <summary>
        /// Для десеринизации, не удалять
        /// </summary>
        public AckedID()
        {
        }

    }
}
