/*
 * Sets up XmlDataReaderBase for ITEMS with nine columns, identical to ItemTableReader, while
 * ItemReader uses three.
 */
using System.Xml;

namespace ItemSets
{
    public partial class ItemSetReader : DataReaders.XmlDataReaderBase
    {
        public ItemSetReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "ITEMS";

        private const int ColumnCount = 9;

        private const int NoOrdinal = -1;
    }
}
