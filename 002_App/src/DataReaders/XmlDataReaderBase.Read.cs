using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace DataReaders
{
    /// <summary>
    /// The reading half: the rows are the child elements of the root element, one XElement at a time, and
    /// each row's columns are given by the derived class's GetValue. Columns have no names, only ordinals.
    /// </summary>
    public abstract partial class XmlDataReaderBase
    {
        protected XmlDataReaderBase(XmlReader xmlReader, int fieldCount, string rootElementName) : this(xmlReader)
        {
            this.fieldCount = fieldCount;
            this.rootElementName = rootElementName;
        }

        /// <summary>
        /// The row read by the last Read.
        /// </summary>
        protected XElement CurrentElement
        {
            get { return elementEnumerator?.Current; }
        }

        public bool Read()
        {
            if (isClosed)
                return false;
            if (elementEnumerator == null)
                elementEnumerator = ReadElements().GetEnumerator();
            return elementEnumerator.MoveNext();
        }

        private IEnumerable<XElement> ReadElements()
        {
            // A file without the root element gives no rows.
            if (!xmlReader.ReadToFollowing(rootElementName) || xmlReader.IsEmptyElement)
                yield break;
            int depth = xmlReader.Depth;
            xmlReader.Read();
            while (!xmlReader.EOF && xmlReader.Depth > depth)
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                    yield return (XElement)XNode.ReadFrom(xmlReader);
                else
                    xmlReader.Read();
            }
        }

        public bool NextResult() { return false; }

        public void Close() { isClosed = true; }

        public void Dispose() { Close(); }

        public DataTable GetSchemaTable() { return null; }

        public string GetName(int i) { return i.ToString(CultureInfo.InvariantCulture); }

        /// <summary>
        /// A column's name is its ordinal; any other name is unknown.
        /// </summary>
        public int GetOrdinal(string name)
        {
            int i;
            if (int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out i) && i < fieldCount)
                return i;
            throw new IndexOutOfRangeException(name);
        }

        public bool IsDBNull(int i) { return GetValue(i) == null; }

        public int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, fieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i) ?? DBNull.Value;
            return count;
        }

        public Type GetFieldType(int i) { return (CurrentElement == null ? null : GetValue(i)?.GetType()) ?? typeof(object); }

        public string GetDataTypeName(int i) { return GetFieldType(i).Name; }

        public bool GetBoolean(int i) { return (bool)GetValue(i); }
        public byte GetByte(int i) { return Convert.ToByte(GetValue(i)); }
        public char GetChar(int i) { return Convert.ToChar(GetValue(i)); }
        public DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i)); }
        public decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
        public double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
        public Guid GetGuid(int i) { return (Guid)GetValue(i); }
        public short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
        public int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
        public string GetString(int i) { return (string)GetValue(i); }
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { throw new NotSupportedException(); }
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { throw new NotSupportedException(); }
        public IDataReader GetData(int i) { throw new NotSupportedException(); }
    }
}
