/*
 * Sets up XmlDataReaderBase for the mixed-case Houses element with 23 columns, distinct from the
 * upper-case HOUSES that HouseReader uses.
 */
using System.Xml;

namespace HouseTables
{
    public partial class HouseTableReader : DataReaders.XmlDataReaderBase
    {
        public HouseTableReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "Houses";

        private const int ColumnCount = 23;

        private const int NoOrdinal = -1;
    }
}
