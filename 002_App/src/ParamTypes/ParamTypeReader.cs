/*
 * Sets up XmlDataReaderBase for the PARAMTYPES element with eight columns, both passed through the
 * base constructor.
 */
using System.Xml;

namespace ParamTypes
{
    public partial class ParamTypeReader : DataReaders.XmlDataReaderBase
    {
        public ParamTypeReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "PARAMTYPES";

        private const int ColumnCount = 8;

        private const int NoOrdinal = -1;
    }
}
