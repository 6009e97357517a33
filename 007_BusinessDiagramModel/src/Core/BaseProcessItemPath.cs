/*
 * Directed link between two diagram items, holding the endpoint IDs, a typed condition, a
 * priority, an active flag and the endpoint orientations. The condition exists as a TLexem in code
 * and as a string for storage. SerializeProperties and DeserializeProperties convert between the
 * two through the shared converter in MessageTools, using its LexemType. In XML the string goes
 * through RawXml, so it is written as CDATA inside the condition element.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class BaseProcessItemPath<TLexem> : SerializableModel, IIdentified
    {
        [JsonProperty("id")]
        [XmlElement("id")]
        public Guid ID { get; set; }




        [JsonProperty("from")]
        [XmlElement("from")]
        public Guid FromID { get; set; }


        /// <summary>
        /// Held only in memory: after deserialization it stays null, and only FromID is restored.
        /// </summary>
        BaseProcessItem _from;


        [JsonIgnore]
        [XmlIgnore]
        public BaseProcessItem From
        {
            get => _from;

            // Setting an item also copies its ID into FromID, which keeps the two in step. The
            // value must not be null, because its ID is read.
            set
            {
                _from = value;

                FromID = _from.ID;
            }
        }




        [JsonProperty("to")]
        [XmlElement("to")]
        public Guid ToID { get; set; }


        BaseProcessItem _to;


        [JsonIgnore]
        [XmlIgnore]
        public BaseProcessItem To
        {
            get => _to;

            // Mirrors From: it also updates ToID, and a null value throws.
            set
            {
                _to = value;

                ToID = _to.ID;
            }
        }




        [JsonIgnore]
        [XmlIgnore]
        public TLexem Condition { get; set; }


        /// <summary>
        /// The only form of the condition that is written to JSON.
        /// </summary>
        [JsonProperty("condition")]
        [XmlIgnore]
        public string SharedCondition { get; set; }


        // Это добавлено для использования в качестве костыля при схлопывании ссылающегося на него PIP-а.
        // Не следует дергать извне.
        [JsonIgnore]
        [XmlElement("condition")]
        public RawXml XmlSharedCondition
        {
            // Each read wraps the current string in a new RawXml, and assigning one replaces
            // SharedCondition.
            get => new RawXml()
            {
                Xml = SharedCondition
            };

            set => SharedCondition = value.Xml;
        }



        [JsonProperty("priority")]
        [XmlElement("priority")]
        public int Priority { get; set; }


        [JsonProperty("active")]
        [XmlElement("active")]
        public bool IsActive { get; set; }


        [JsonProperty("orientation-from")]
        [XmlElement("orientation-from")]
        public int OrientationFrom { get; set; }


        [JsonProperty("orientation-to")]
        [XmlElement("orientation-to")]
        public int OrientationTo { get; set; }


        public BaseProcessItemPath()
        {
        }


        /// <summary>
        /// Assigns the backing fields directly so the From and To setters do not run. FromID and
        /// ToID are therefore copied exactly as they are in other. Condition is the same instance,
        /// not a copy.
        /// </summary>
        public BaseProcessItemPath(BaseProcessItemPath<TLexem> other) :
            this()
        {
            ID = other.ID;
            _from = other.From;
            FromID = other.FromID;
            _to = other.To;
            ToID = other.ToID;
            Condition = other.Condition;
            SharedCondition = other.SharedCondition;
            Priority = other.Priority;
            IsActive = other.IsActive;
            OrientationFrom = other.OrientationFrom;
            OrientationTo = other.OrientationTo;
        }


        public override void SerializeProperties()
        {
            base.SerializeProperties();

            string sharedCondition;

            // Converts using the converter's LexemType rather than TLexem. A null Condition gives
            // a null SharedCondition, and a conversion the converter rejects throws
            // InvalidCastException.
            if (MessageTools.Converter.TrySerialize(MessageTools.Converter.LexemType, Condition, out sharedCondition))
                SharedCondition = sharedCondition;

            else
                throw new InvalidCastException($"'{nameof(SharedCondition)}' не смог установить значение из '{nameof(Condition)}' ({Condition})");
        }


        public override void DeserializeProperties()
        {
            base.DeserializeProperties();

            object condition;

            // Reverse of SerializeProperties. The result is cast to TLexem, so the converter's
            // LexemType must produce objects of that type.
            if (MessageTools.Converter.TryDeserialize(MessageTools.Converter.LexemType, SharedCondition, out condition))
                Condition = (TLexem)condition;

            else
                throw new InvalidCastException($"'{nameof(Condition)}' не смог установить значение из '{nameof(SharedCondition)}' ({SharedCondition})");
        }
    }
}
