/*
 * Holds one named parameter of a diagram element as four optional strings: name, description, type
 * and value. Each string is written after a presence flag, so null and empty stay distinct after a
 * round trip. Unpack must read the four strings in the same order Pack writes them.
 */
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class BaseProcessItemParameter : BaseMessage
    {
        public override string MessageAlias => "BaseProcessItemParameter";
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }

        public BaseProcessItemParameter() :
            base(MessageType.BaseProcessItemParameter)
        {

        }

        public override void Pack(BinaryWriter writer)
        {
            base.Pack(writer);

            writer.WriteNullableString(Name);
            writer.WriteNullableString(Description);
            writer.WriteNullableString(Type);
            writer.WriteNullableString(Value);
        }

        public override void Unpack(BinaryReader reader)
        {
            base.Unpack(reader);

            Name = reader.ReadNullableString();
            Description = reader.ReadNullableString();
            Type = reader.ReadNullableString();
            Value = reader.ReadNullableString();
        }

    }
}
