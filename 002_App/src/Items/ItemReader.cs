/*
 * Sets up XmlDataReaderBase for ITEMS with only three columns, whereas ItemSetReader and
 * ItemTableReader declare nine.
 */
using System.Xml;

namespace Items
{
    public partial class ItemReader : DataReaders.XmlDataReaderBase
    {
        public ItemReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "ITEMS";

        private const int ColumnCount = 3;

        private const int NoOrdinal = -1;
    }
}
