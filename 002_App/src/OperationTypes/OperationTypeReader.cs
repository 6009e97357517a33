/*
 * Sets up XmlDataReaderBase for the OPERATIONTYPES element with eight columns, both passed through
 * the base constructor.
 */
using System.Xml;

namespace OperationTypes
{
    public partial class OperationTypeReader : DataReaders.XmlDataReaderBase
    {
        public OperationTypeReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "OPERATIONTYPES";

        private const int ColumnCount = 8;

        private const int NoOrdinal = -1;
    }
}
