/*
 * Diagram node with an ID, a type string, a position, a stacking order, a size and named
 * parameters. The parameters are kept twice: as a name-keyed dictionary used in code, and as a
 * list that is the only form written to JSON or XML. SerializeProperties rebuilds the list from
 * the dictionary, and DeserializeProperties rebuilds the dictionary from the list; each also
 * cascades to every parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class BaseProcessItem : SerializableModel, IIdentified
    {
        [JsonProperty("id")]
        [XmlElement("id")]
        public Guid ID { get; set; }


        [JsonProperty("type")]
        [XmlElement("type")]
        public string Type { get; set; }


        [JsonProperty("x")]
        [XmlElement("x")]
        public int X { get; set; }


        [JsonProperty("y")]
        [XmlElement("y")]
        public int Y { get; set; }


        [JsonProperty("z")]
        [XmlElement("z")]
        public int Z { get; set; }


        [JsonProperty("width")]
        [XmlElement("width")]
        public int Width { get; set; }


        [JsonProperty("height")]
        [XmlElement("height")]
        public int Height { get; set; }




        /// <summary>
        /// For example, Type "task" gives "task(&lt;id&gt;)".
        /// </summary>
        public override string ToString()
        {
            return $"{Type}({ID})";
        }


        [JsonProperty("parameters")]
        [XmlArray("parameters")]
        [XmlArrayItem("parameter")]
        public List<ProcessItemParameter> SharedParameters { get; set; } = new List<ProcessItemParameter>();


        /// <summary>
        /// Not serialized; it is filled only by DeserializeProperties or by calling code.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, ProcessItemParameter> Parameters { get; set; } = new Dictionary<string, ProcessItemParameter>();


        public BaseProcessItem()
        {
        }


        /// <summary>
        /// Copies the values but shares the same Parameters and SharedParameters instances with
        /// other, so a change to one item's parameters shows in both items.
        /// </summary>
        public BaseProcessItem(BaseProcessItem other) :
            this()
        {
            ID = other.ID;
            Type = other.Type;
            X = other.X;
            Y = other.Y;
            Z = other.Z;
            Width = other.Width;
            Height = other.Height;
            Parameters = other.Parameters;
            SharedParameters = other.SharedParameters;
        }




        public override void SerializeProperties()
        {
            base.SerializeProperties();

            // The list is replaced outright, so a parameter that is only in SharedParameters and
            // not in Parameters is dropped before writing.
            SharedParameters = Parameters.Values.ToList();

            foreach (var parameter in SharedParameters)
                parameter.SerializeProperties();
        }


        public override void DeserializeProperties()
        {
            base.DeserializeProperties();

            // Cleared first so that entries from an earlier state do not survive a reload.
            Parameters.Clear();

            foreach (var parameter in SharedParameters)
            {
                parameter.DeserializeProperties();

                // Keyed by Name: a later parameter with the same name overwrites an earlier one,
                // and a null name throws from the dictionary indexer.
                Parameters[parameter.Name] = parameter;
            }
        }
    }
}
