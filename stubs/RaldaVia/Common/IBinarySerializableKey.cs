// Stand-in for the framework's RaldaVia.Common.IBinarySerializableKey: a key that names its type and writes itself
// (read back by its constructor taking a BinaryReader, as BinarySerializer does for registered classes).
using System.IO;

namespace RaldaVia.Common
{
	public partial interface IBinarySerializableKey
	{
		string TypeName { get; }

		void Write(BinaryWriter writer);
	}
}
