/*
 * Pairs an optional FileMetadata with optional file bytes under a given message type. Its ID is
 * not serialized separately; it comes from the metadata, or is Guid.Empty when there is none. Pack
 * writes a presence flag, then the aliased metadata, then the bytes as a nullable array, and
 * Unpack reads the same sequence.
 */
using System;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class WrappedMessage : BaseMessage, IIDMessage
    {
        public override string MessageAlias => "WrappedMessage";

        public Guid ID => Metadata?.ID ?? Guid.Empty;

        public FileMetadata Metadata { get; private set; }
        public byte[] File { get; private set; }

        public WrappedMessage(MessageType messageType, FileMetadata message = null, byte[] file = null) :
            base(messageType)
        {
            Metadata = message;
            File = file;
        }

        public WrappedMessage() : base()
        {
        }

        public override void Pack(BinaryWriter writer)
        {
            base.Pack(writer);

            writer.Write(Metadata != null);
            if (Metadata != null)
                MessageTools.Pack(writer, Metadata);

            writer.WriteNullableByteArray(File);
        }

        public override void Unpack(BinaryReader reader)
        {
            base.Unpack(reader);

            if (reader.ReadBoolean())
            {
                // The cast throws if the embedded alias names a type other than FileMetadata.
                Metadata = (FileMetadata)MessageTools.Unpack(reader);
            }
            else
            {
                Metadata = null;
            }
            File = reader.ReadNullableByteArray();
        }
    }
}
