// Stands in for the framework's RaldaVia.Entities.IMigrationSavable: an object saved to disk by its
// WriteToStream and read back by its constructor taking a BinaryReader, MigType naming its kind.
using System.IO;

namespace RaldaVia.Entities
{
	public partial interface IMigrationSavable
	{
		string MigType { get; }

		void WriteToStream(BinaryWriter writer);
	}
}
