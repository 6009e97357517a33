/*
 * Describes a file carried with a message: its own ID, the IDs of a process and a process item,
 * path, file name, type and data names, an arbitrary object and a path list. It implements
 * IIDMessage, so a non-empty ID makes TryGetID succeed, and WrappedMessage takes its ID from here.
 * Pack writes the base header and then the fields in a fixed order that Unpack mirrors.
 */
using System;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class FileMetadata : BaseMessage, IIDMessage
    {
        public override string MessageAlias => "FileMetadata";

        public Guid ID { get; set; }
        public Guid ProcessID { get; set; }
        public Guid ProcessItemID { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string TypeName { get; set; }
        public string DataName { get; set; }
        public object Object { get; set; }

        public string PathList { get; set; }

        public FileMetadata() :
            base(MessageType.FileMetadata)
        {
        }

        public override void Pack(BinaryWriter writer)
        {
            base.Pack(writer);

            writer.Write(ID.ToString());
            writer.Write(ProcessID.ToString());
            writer.Write(ProcessItemID.ToString());
            writer.WriteNullableString(FilePath);
            writer.WriteNullableString(FileName);
            writer.WriteNullableString(TypeName);
            writer.WriteNullableString(DataName);
            // Object is written as JSON text and read back as a JToken, or as the plain string
            // when the text does not parse, so its original .NET type is not restored.
            writer.Write(MessageTools.ToJson(Object));
            writer.WriteNullableString(PathList);
        }

        public override void Unpack(BinaryReader reader)
        {
            base.Unpack(reader);

            ID = Guid.Parse(reader.ReadString());
            ProcessID = Guid.Parse(reader.ReadString());
            ProcessItemID = Guid.Parse(reader.ReadString());
            FilePath = reader.ReadNullableString();
            FileName = reader.ReadNullableString();
            TypeName = reader.ReadNullableString();
            DataName = reader.ReadNullableString();
            Object = MessageTools.FromJson(reader.ReadString());
            PathList = reader.ReadNullableString();
        }
    }
}
