/*
 * Sets up XmlDataReaderBase for the element NormativeDocumentes with five columns, both values
 * going straight to the base constructor.
 */
using System.Xml;

namespace NormativeDocuments
{
    public partial class NormativeDocumentReader : DataReaders.XmlDataReaderBase
    {
        public NormativeDocumentReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "NormativeDocumentes";

        private const int ColumnCount = 5;

        private const int NoOrdinal = -1;
    }
}
