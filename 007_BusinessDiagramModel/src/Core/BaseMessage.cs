/*
 * Base for messages that carry a unique ID and the event they belong to, with JSON and XML names
 * for both.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public abstract  class BaseMessage : IMessage
    {
        [JsonProperty("message-id")]
        [XmlElement("message-id")]
        public Guid MessageID { get; set; }


        [JsonProperty("message-event")]
        [XmlElement("message-event")]
        public MessageEvent MessageEvent { get; set; }


        /// <summary>
        /// Each message built through this constructor gets a fresh random ID.
        /// </summary>
        public BaseMessage(MessageEvent messageEvent)
        {
            MessageID = Guid.NewGuid();

            MessageEvent = messageEvent;
        }


        /// <summary>
        /// Leaves MessageID as Guid.Empty and MessageEvent at its default until a serializer fills
        /// them.
        /// </summary>
        public BaseMessage()
        {
        }


        /// <summary>
        /// Uses the runtime type name, so a derived message prints as, for example,
        /// "WrappedID(MessageEvent=..., MessageID=...)".
        /// </summary>
        public override string ToString()
        {
            return $"{GetType().Name}"
                 + $"({nameof(MessageEvent)}={MessageEvent}, {nameof(MessageID)}={MessageID})";
        }
    }
}
