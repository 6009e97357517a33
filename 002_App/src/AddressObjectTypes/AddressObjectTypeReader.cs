/*
 * Sets up XmlDataReaderBase for the ADDRESSOBJECTTYPES element with nine columns, passing both
 * values through the base constructor unchanged.
 */
using System.Xml;

namespace AddressObjectTypes
{
    public partial class AddressObjectTypeReader : DataReaders.XmlDataReaderBase
    {
        public AddressObjectTypeReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "ADDRESSOBJECTTYPES";

        private const int ColumnCount = 9;

        private const int NoOrdinal = -1;
    }
}
