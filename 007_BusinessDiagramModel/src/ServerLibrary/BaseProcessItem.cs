/*
 * Describes one diagram element: an ID, type and description strings, integer position, depth and
 * size, and a map of named parameters. It does not implement IIDMessage, so TryGetID and HasID
 * report no ID despite the ID property. Pack writes the base header, then these fields in a fixed
 * order, then a count followed by key and parameter pairs. Unpack reads them back in exactly that
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class BaseProcessItem : BaseMessage
    {
        public override string MessageAlias => "BaseProcessItem";
        public Guid ID { get; private set; }
        public string Type { get; private set; }
        public string Description { get; private set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Dictionary<string, BaseProcessItemParameter> Parameters { get; set; }

        public BaseProcessItem(Guid id, string type, string description) : 
            base(MessageType.BaseProcessItem)
        {
            ID = id;
            Type = type;
            Description = description;
            Parameters = new Dictionary<string, BaseProcessItemParameter>();
        }

        /// <summary>
        /// MessageTools.Unpack creates the object through this constructor. The fresh MessageID and
        /// the type set here are then overwritten by the values read from the stream.
        /// </summary>
        public BaseProcessItem() : 
            base(MessageType.BaseProcessItem)
        {
            Parameters = new Dictionary<string, BaseProcessItemParameter>();
        }

        public override void Pack(BinaryWriter writer)
        {
            base.Pack(writer);

            writer.Write(ID.ToString());
            writer.WriteNullableString(Type);
            writer.WriteNullableString(Description);

            writer.Write(X);
            writer.Write(Y);
            writer.Write(Z);
            writer.Write(Width);
            writer.Write(Height);

            // Parameters must not be null here. Each value is written with its alias in front, so
            // MessageTools.Unpack can recreate it.
            writer.Write(Parameters.Count);
            foreach (var parameter in Parameters)
            {
                writer.Write(parameter.Key);
                MessageTools.Pack(writer, parameter.Value);
            }
        }

        public override void Unpack(BinaryReader reader)
        {
            base.Unpack(reader);

            ID = Guid.Parse(reader.ReadString());
            Type = reader.ReadNullableString();
            Description = reader.ReadNullableString();

            X = reader.ReadInt32();
            Y = reader.ReadInt32();
            Z = reader.ReadInt32();
            Width = reader.ReadInt32();
            Height = reader.ReadInt32();

            var parametersCount = reader.ReadInt32();
            for (int i = 0; i < parametersCount; i++)
            {
                var key = reader.ReadString();
                // Entries are added to the existing dictionary, so a repeated key keeps the last
                // value read. The cast throws if the alias names another type.
                Parameters[key] = (BaseProcessItemParameter)MessageTools.Unpack(reader);
            }
        }
    }
}
