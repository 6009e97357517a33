/*
 * Carries a list of file metadata and a list of byte arrays under one message type. Pack writes
 * the base header, then a count and each aliased metadata record, then a count and each nullable
 * byte array. Unpack rebuilds both lists in that order. The two lists are counted and stored
 * independently, so nothing here ties the nth file to the nth metadata entry.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

// Класс-обертка для передачи списка метаданных файлов и соответствующих файлов
namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class WrappedMessageList : BaseMessage
    {
        public override string MessageAlias => "WrappedMessageList";

        public List<FileMetadata> MetadataList { get; private set; }
        public List<byte[]> Files { get; private set; }

        public WrappedMessageList(MessageType messageType,
            List<FileMetadata> metadataList = null,
            List<byte[]> files = null) :
            base(messageType)
        {
            MetadataList = metadataList ?? new List<FileMetadata>();
            Files = files ?? new List<byte[]>();
        }

        /// <summary>
        /// Both lists stay null until Unpack assigns new ones.
        /// </summary>
        public WrappedMessageList() : base()
        {
        }

        public override void Pack(BinaryWriter writer)
        {
            base.Pack(writer);

            writer.Write(MetadataList.Count);
            foreach (var message in MetadataList)
                MessageTools.Pack(writer, message);

            writer.Write(Files.Count);
            foreach (var file in Files)
                writer.WriteNullableByteArray(file);
        }

        public override void Unpack(BinaryReader reader)
        {
            base.Unpack(reader);

            var metadataCount = reader.ReadInt32();
            MetadataList = new List<FileMetadata>();
            for (int i = 0; i < metadataCount; i++)
                MetadataList.Add((FileMetadata)MessageTools.Unpack(reader));

            var filesCount = reader.ReadInt32();
            Files = new List<byte[]>();
            for (int i = 0; i < filesCount; i++)
                Files.Add(reader.ReadNullableByteArray());
        }
    }
}
