/*
 * Describes a connection in the diagram: its own ID, the IDs at each end, an optional XML
 * condition string, an integer priority, an active flag and two integer orientations. Pack writes
 * the base header and then these fields in declaration order, and Unpack reads them back in that
 * same order. It does not implement IIDMessage, so HasID is false for it.
 */
using System;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class BaseProcessItemPath : BaseMessage
    {
        public override string MessageAlias => "BaseProcessItemPath";

        public Guid ID { get; set; }
        public Guid FromID { get; set; }
        public Guid ToID { get; set; }
        public string XmlCondition { get; set; }
        public int Priority { get; set; }
        public bool IsActive { get; set; }
        public int OrientationFrom { get; set; }
        public int OrientationTo { get; set; }

        public BaseProcessItemPath() : 
            base(MessageType.BaseProcessItemPath)
        {
        }

        public override void Pack(BinaryWriter writer)
        {
            base.Pack(writer);

            // The three GUIDs travel as strings and are read back with Guid.Parse, which throws on
            // malformed text.
            writer.Write(ID.ToString());
            writer.Write(FromID.ToString());
            writer.Write(ToID.ToString());
            writer.WriteNullableString(XmlCondition);
            writer.Write(Priority);
            writer.Write(IsActive);
            writer.Write(OrientationFrom);
            writer.Write(OrientationTo);
        }

        public override void Unpack(BinaryReader reader)
        {
            base.Unpack(reader);

            ID = Guid.Parse(reader.ReadString());
            FromID = Guid.Parse(reader.ReadString());
            ToID = Guid.Parse(reader.ReadString());
            XmlCondition = reader.ReadNullableString();
            Priority = reader.ReadInt32();
            IsActive = reader.ReadBoolean();
            OrientationFrom = reader.ReadInt32();
            OrientationTo = reader.ReadInt32();
        }
    }
}
