/*
 * Sets up XmlDataReaderBase for the mixed-case AddressObjects element with 37 columns, unlike the
 * upper-case ADDRESSOBJECTS used by AddressObjectTableReader.
 */
using System.Xml;

namespace AddressObjects
{
    public partial class AddressObjectReader : DataReaders.XmlDataReaderBase
    {
        public AddressObjectReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "AddressObjects";

        private const int ColumnCount = 37;

        private const int NoOrdinal = -1;
    }
}
