/*
 * Sets up XmlDataReaderBase for the OBJECTLEVELS element with seven columns, both passed through
 * the base constructor.
 */
using System.Xml;

namespace ObjectLevels
{
    public partial class ObjectLevelReader : DataReaders.XmlDataReaderBase
    {
        public ObjectLevelReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "OBJECTLEVELS";

        private const int ColumnCount = 7;

        private const int NoOrdinal = -1;
    }
}
