/*
 * Sets up XmlDataReaderBase for ITEMS with nine columns, the same values that ItemSetReader hands
 * to the base.
 */
using System.Xml;

namespace ItemTables
{
    public partial class ItemTableReader : DataReaders.XmlDataReaderBase
    {
        public ItemTableReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "ITEMS";

        private const int ColumnCount = 9;

        private const int NoOrdinal = -1;
    }
}
