/*
 * Carries a message type and a GUID with no other payload. On the wire it is the base header
 * followed by the ID string. As an IIDMessage it reports that ID through TryGetID unless the ID is
 * Guid.Empty.
 */
using System;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class WrappedID : BaseMessage, IIDMessage
    {
        public override string MessageAlias => "WrappedID";

        public Guid ID { get; private set; }

        public WrappedID(MessageType messageType, Guid id) :
            base(messageType)
        {
            ID = id;
        }

        public WrappedID() : base()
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
