/*
 * Pairs a file object with an SRType and writes both to a binary stream: the file through
 * CommandSerializer, and the type as its name.
 */
using GEst.Common;
using System;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    [Serializable]
    public partial class SingleResult : ServiceBase
    {
        public string ClassName { get { return "SingleResult"; } }

        public SingleResult(Object file, SRType type)
        {
            File = file;
            Type = type;
        }

        public SingleResult(System.IO.BinaryReader reader)
        {
            File = CommandSerializer.Deserialize(reader);
            // The type is read back by name with Enum.Parse. A stored name that no longer exists
            // in SRType throws ArgumentException.
            Type = (SRType)Enum.Parse(typeof(SRType), reader.ReadString());
        }

        public void Serialize(System.IO.BinaryWriter writer)
        {
            CommandSerializer.WriteCommandResult(writer, File);
            writer.Write(Type.ToString());
        }
    }
}
