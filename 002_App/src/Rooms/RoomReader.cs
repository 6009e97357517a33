/*
 * Sets up XmlDataReaderBase for the mixed-case Rooms element with 17 columns, both passed to the
 * base constructor.
 */
using System.Xml;

namespace Rooms
{
    public partial class RoomReader : DataReaders.XmlDataReaderBase
    {
        public RoomReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "Rooms";

        private const int ColumnCount = 17;

        private const int NoOrdinal = -1;
    }
}
