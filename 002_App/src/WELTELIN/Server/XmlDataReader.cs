using System.Xml;

namespace WELTELIN.Server
{
    /// <summary>
    /// Base of the WELTELIN readers: an XML file read row by row for SqlBulkCopy, with the row tag (the root
    /// element whose children are the rows) and the number of fields the reader gives.
    /// </summary>
    public abstract class XmlDataReader : DataReaders.XmlDataReaderBase
    {
        protected XmlDataReader(XmlReader xmlReader, int fieldCount, string xmlTagRow) : base(xmlReader, fieldCount, xmlTagRow) { }
    }
}
