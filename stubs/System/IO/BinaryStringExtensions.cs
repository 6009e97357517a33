// Stand-in for the framework's ReadStringStringByte/WriteStringStringByte extensions of BinaryReader/BinaryWriter:
// a string that may be null (a presence byte, then the string).
namespace System.IO
{
	public static partial class BinaryStringExtensions
	{
		public static void WriteStringStringByte(this BinaryWriter writer, string value)
		{
			writer.Write((byte)(value == null ? 0 : 1));
			if (value != null)
				writer.Write(value);
		}

		public static string ReadStringStringByte(this BinaryReader reader)
		{
			return reader.ReadByte() == 0 ? null : reader.ReadString();
		}
	}
}
