/*
 * Defines three messages that write themselves to a binary stream and read themselves back through
 * IBinarySerializable. AckFinish and DiagramFinish each carry only a Guid, written as its string
 * form and parsed back. WSResult pairs a WSResultType with a FileMetadata. Unpack must read fields
 * in the same order Pack wrote them.
 */
using System;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class AckFinish : IBinarySerializable
    {
        /// <summary>
        /// Fixed per class and never written by Pack, so it does not travel in the stream.
        /// </summary>
        public string MessageType { get { return "AckFinish"; } }
        public Guid ID { get; set; }

        /// <summary>
        /// Leaves ID as Guid.Empty until Unpack sets it.
        /// </summary>
        public AckFinish() { }
        public AckFinish(Guid id)
        {
            ID = id;
        }
        public void Pack(BinaryWriter writer)
        {
            writer.Write(ID.ToString());
        }
        public void Unpack(BinaryReader reader)
        {
            // Guid.Parse throws if the string read is not a valid Guid.
            ID = Guid.Parse(reader.ReadString());
        }
    }
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class DiagramFinish : IBinarySerializable
    {
        public string MessageType { get { return "DiagramFinish"; } }
        public Guid ID { get; set; }
        public DiagramFinish() { }
        public DiagramFinish(Guid id)
        {
            ID = id;
        }
        public void Pack(BinaryWriter writer)
        {
            writer.Write(ID.ToString());
        }
        public void Unpack(BinaryReader reader)
        {
            ID = Guid.Parse(reader.ReadString());
        }
    }
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum WSResultType
    {
        Continue, Finish, ProcessEnter, ProcessExit
    }
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public struct WSResult : IBinarySerializable
    {
        public string MessageType { get { return "WSResult"; } }
        public WSResultType ResultType { get; set; }
        public FileMetadata Result { get; set; }


        public WSResult(WSResultType resultType, FileMetadata result)
        {
            ResultType = resultType;
            Result = result;
        }
        public void Pack(BinaryWriter writer)
        {
            // Written by name, for example "ProcessEnter", so renaming an enum member makes
            // Enum.Parse fail on data written with the old name.
            writer.Write(ResultType.ToString());
            Result.Pack(writer);
        }
        public void Unpack(BinaryReader reader)
        {
            ResultType = (WSResultType)Enum.Parse(typeof(WSResultType), reader.ReadString());
            // A new FileMetadata is created before filling it, so any earlier Result value is
            // replaced, not reused.
            Result = new FileMetadata();
            Result.Unpack(reader);
        }
    }
    
}
