/*
 * Sets up XmlDataReaderBase for the upper-case HOUSES element with 15 columns, unlike
 * HouseTableReader's 23-column Houses.
 */
using System.Xml;

namespace Houses
{
    public partial class HouseReader : DataReaders.XmlDataReaderBase
    {
        public HouseReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "HOUSES";

        private const int ColumnCount = 15;

        private const int NoOrdinal = -1;
    }
}
