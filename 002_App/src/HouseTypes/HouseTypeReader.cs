/*
 * Sets up XmlDataReaderBase for the HOUSETYPES element with eight columns, the same pair that
 * HouseTypeAltReader uses.
 */
using System.Xml;

namespace HouseTypes
{
    public partial class HouseTypeReader : DataReaders.XmlDataReaderBase
    {
        public HouseTypeReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "HOUSETYPES";

        private const int ColumnCount = 8;

        private const int NoOrdinal = -1;
    }
}
