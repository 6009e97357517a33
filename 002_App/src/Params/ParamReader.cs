/*
 * Sets up XmlDataReaderBase for the PARAMS element with seven columns, both passed to the base
 * constructor.
 */
using System.Xml;

namespace Params
{
    public partial class ParamReader : DataReaders.XmlDataReaderBase
    {
        public ParamReader(XmlReader xmlReader) : base(xmlReader, ColumnCount, ElementName)
        {
        }

        private const string ElementName = "PARAMS";

        private const int ColumnCount = 7;

        private const int NoOrdinal = -1;
    }
}
