/*
 * Parent-child tree that documents and their pages and graphic objects are built from, plus a
 * dictionary that can pass through XmlSerializer. GliphList wraps a List and stamps its owner into
 * each item's Parent when the item comes in through Add or Insert. Gliph creates its own GliphList
 * at construction, so each node can reach its container through Parent. SerializableDictionary
 * reads and writes each entry as an item element holding key and value elements, each handled by
 * its own XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GraphicObjects
{
    [Serializable()]
    public class GliphList : IList<Gliph>
    {
        Gliph m_parent;
        List<Gliph> m_list = new List<Gliph>();

        public GliphList(Gliph parent)
        {
            m_parent = parent;
        }
        #region IList<Gliph> Members

        public int IndexOf(Gliph item)
        {
            return m_list.IndexOf(item);
        }

        /// <summary>
        /// Setting Parent here is what lets a child find its page or document. XmlSerializer fills
        /// Children through Add, so objects loaded from XML get their Parent set as well.
        /// </summary>
        public void Insert(int index, Gliph item)
        {
            item.Parent = m_parent;
            m_list.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            m_list.RemoveAt(index);
        }

        public Gliph this[int index]
        {
            get { return m_list[index]; }
            set { m_list[index] = value; }
        }

        #endregion

        #region ICollection<Gliph> Members

        public void Add(Gliph item)
        {
            item.Parent = m_parent;
            m_list.Add(item);
        }

        public void Clear()
        {
            m_list.Clear();
        }

        public bool Contains(Gliph item)
        {
            return m_list.Contains(item);
        }

        public void CopyTo(Gliph[] array, int arrayIndex)
        {
            m_list.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(Gliph item)
        {
            return m_list.Remove(item);
        }

        #endregion

        #region IEnumerable<Gliph> Members

        public IEnumerator<Gliph> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        #endregion
    }

    [Serializable()]
    public abstract class Gliph : IGliph
    {
        Gliph m_parent;
        GliphList m_children;

        protected Gliph()
        {
            m_parent = null;
            m_children = new GliphList(this);
        }

        /// <summary>
        /// Kept out of XML so the tree is written only from parent to child; after loading,
        /// GliphList.Add restores it.
        /// </summary>
        [XmlIgnore()]
        public Gliph Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <summary>
        /// Getter only: XmlSerializer fills the existing collection through Add rather than
        /// replacing it.
        /// </summary>
        public GliphList Children
        {
            get { return m_children; }
        }
    }

    public class SerializableDictionary<TKey, TValue>
	: Dictionary<TKey, TValue>, System.Xml.Serialization.IXmlSerializable
	{
	    #region IXmlSerializable Members
	
	    public System.Xml.Schema.XmlSchema GetSchema()
	    {
		return null;
	    }
	
	    /// <summary>
	    /// Expects the reader to be on the dictionary's own element. An empty element means no
	    /// entries, so only its tag is consumed. Otherwise each item is added with Add, which means
	    /// a key repeated in the XML throws ArgumentException.
	    /// </summary>
	    public void ReadXml(System.Xml.XmlReader reader)
	    {
		XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
		XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
	
		bool wasEmpty = reader.IsEmptyElement;
		reader.Read();
	
		if (wasEmpty)
		    return;
	
		while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
		{
		    reader.ReadStartElement("item");
	
		    reader.ReadStartElement("key");
		    TKey key = (TKey)keySerializer.Deserialize(reader);
		    reader.ReadEndElement();
	
		    reader.ReadStartElement("value");
		    TValue value = (TValue)valueSerializer.Deserialize(reader);
		    reader.ReadEndElement();
	
		    this.Add(key, value);
	
		    reader.ReadEndElement();
		    // MoveToContent skips whitespace between items, so the EndElement check sees the next
		    // real node.
		    reader.MoveToContent();
		}

		reader.ReadEndElement(); // Read End Element to close Read of containing node
	    }
	
	    /// <summary>
	    /// Writes only the entries; the enclosing element is written by whichever serializer called
	    /// this.
	    /// </summary>
	    public void WriteXml(System.Xml.XmlWriter writer)
	    {
		XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
		XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
	
		foreach (TKey key in this.Keys)
		{
		    writer.WriteStartElement("item");
	
		    writer.WriteStartElement("key");
		    keySerializer.Serialize(writer, key);
		    writer.WriteEndElement();
	
		    writer.WriteStartElement("value");
		    TValue value = this[key];
		    valueSerializer.Serialize(writer, value);
		    writer.WriteEndElement();
	
		    writer.WriteEndElement();
		}    
	    }

	    #endregion

	}
}
