/*
 * Exposes XML content through the ADO.NET IDataReader contract so that element data can be
 * consumed as rows and columns. Subclasses implement GetValue. Both indexers route through
 * GetValue, and the name-based one first resolves the column with GetOrdinal. State lives in the
 * wrapped XmlReader, the readonly field count and root element name, the isClosed flag and an
 * XElement enumerator that subclasses can reach.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;

namespace DataReaders
{
    public abstract partial class XmlDataReaderBase : IDataReader, IDisposable, IDataRecord
    {
        /// <summary>
        /// Sets only the XmlReader, so a reader built through this constructor reports a FieldCount
        /// of 0 and keeps a null rootElementName.
        /// </summary>
        public XmlDataReaderBase(XmlReader xmlReader)
        {
            this.xmlReader = xmlReader;
        }

        public abstract object GetValue(int i);

        public int FieldCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fieldCount;
            }
        }

        public object this[int i]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(i);
            }
        }

        public object this[string fieldName]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetValue(GetOrdinal(fieldName));
            }
        }

        /// <summary>
        /// Fixed at -1, whatever position the reader is at.
        /// </summary>
        public int Depth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return -1;
            }
        }

        public bool IsClosed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isClosed;
            }
        }

        public int RecordsAffected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return -1;
            }
        }

        private readonly string rootElementName;

        private readonly int fieldCount;

        private readonly XmlReader xmlReader;

        private bool isClosed;

        protected IEnumerator<XElement> elementEnumerator;
    }
}
