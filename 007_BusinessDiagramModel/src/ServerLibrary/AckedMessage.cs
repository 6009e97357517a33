/*
 * Carries a message type plus an optional GUID. A null ID becomes Guid.Empty, which TryGetID and
 * HasID treat as no ID. On the wire it is the base header followed by the ID as a GUID string.
 */
using System;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class AckedMessage : BaseMessage, IIDMessage
    {
        public override string MessageAlias => "AckedMessage";

        public Guid ID { get; private set; }

        public AckedMessage(MessageType messageType, Guid? id) :
            base(messageType)
        {
            ID = id ?? Guid.Empty;
        }

        public AckedMessage() : base()
        {
        }

        public override void Pack(BinaryWriter writer)
        {
            base.Pack(writer);

            writer.Write(ID.ToString());
        }

        public override void Unpack(BinaryReader reader)
        {
            base.Unpack(reader);

            ID = Guid.Parse(reader.ReadString());
        }
    }
}
