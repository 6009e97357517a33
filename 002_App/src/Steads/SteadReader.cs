/*
 * Sets up XmlDataReaderBase for the mixed-case Steads element with 22 columns, both passed to the
 * base constructor.
 */
using System.Xml;

namespace Steads
{
    public partial class SteadReader : DataReaders.XmlDataReaderBase
    {
        public SteadReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "Steads";

        private const int ColumnCount = 22;

        private const int NoOrdinal = -1;
    }
}
