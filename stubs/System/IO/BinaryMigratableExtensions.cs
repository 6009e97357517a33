// Stand-in for the framework's ReadMigratableObject/WriteMigratableObject extensions of BinaryReader/BinaryWriter:
// an object in a binary stream, written as CommandSerializer writes a value (simple values and registered
// classes by WriteObject, other serializable objects such as expressions through BinaryFormatter).
using RaldaVia.Common;

namespace System.IO
{
	public static partial class BinaryMigratableExtensions
	{
		public static void WriteMigratableObject(this BinaryWriter writer, object value)
		{
			CommandSerializer.WriteCommandResult(writer, value);
		}

		public static T ReadMigratableObject<T>(this BinaryReader reader)
		{
			return (T)CommandSerializer.Deserialize(reader);
		}
	}
}
