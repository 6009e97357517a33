/*
 * Sets up XmlDataReaderBase for HOUSETYPES with eight columns, exactly the element name and count
 * that HouseTypeReader passes.
 */
using System.Xml;

namespace HouseTypeTables
{
    public partial class HouseTypeAltReader : DataReaders.XmlDataReaderBase
    {
        public HouseTypeAltReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "HOUSETYPES";

        private const int ColumnCount = 8;

        private const int NoOrdinal = -1;
    }
}
