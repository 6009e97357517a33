/*
 * Contract for writing an object to a binary stream and reading it back in order.
 */
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public interface IBinarySerializable
    {
        void Pack(BinaryWriter writer);
        void Unpack(BinaryReader reader);
    }
}
