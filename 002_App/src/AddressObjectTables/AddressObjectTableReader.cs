/*
 * Sets up the shared XmlDataReaderBase for the ADDRESSOBJECTS element with an 11-column layout,
 * both handed to the base constructor.
 */
using System.Xml;

namespace AddressObjectTables
{
    public partial class AddressObjectTableReader : DataReaders.XmlDataReaderBase
    {
        public AddressObjectTableReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "ADDRESSOBJECTS";

        private const int ColumnCount = 11;

        private const int NoOrdinal = -1;
    }
}
