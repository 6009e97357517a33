// Stand-in for the framework's CommandSerializer and StringSerializer (RaldaVia.Common): a process result or a
// value in a binary stream; what WriteObject knows (simple values, registered classes) as it writes it, any
// other serializable value (entities, KernelId, dictionaries of results) through BinaryFormatter.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace RaldaVia.Common
{
	public static partial class CommandSerializer
	{
		public static void WriteCommandResult(BinaryWriter writer, object value)
		{
			bool plain = value == null || value is string || value is byte[] || value is object[] || value is bool || value is int || value is long || value is double
				|| value is decimal || value is DateTime || value is Guid || BinarySerializer.NameOf(value.GetType()) != null;
			writer.Write(plain);
			if (plain)
			{
				writer.WriteObject(value);
				return;
			}
			using (var stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, value);
				writer.Write((int)stream.Length);
				writer.Write(stream.ToArray());
			}
		}

		public static object Deserialize(BinaryReader reader)
		{
			if (reader.ReadBoolean())
				return reader.ReadObject();
			using (var stream = new MemoryStream(reader.ReadBytes(reader.ReadInt32())))
				return new BinaryFormatter().Deserialize(stream);
		}
	}

	public static partial class StringSerializer
	{
		public static void CodeValue(BinaryWriter writer, object value) { CommandSerializer.WriteCommandResult(writer, value); }

		public static object DecodeValue(BinaryReader reader) { return CommandSerializer.Deserialize(reader); }
	}
}
