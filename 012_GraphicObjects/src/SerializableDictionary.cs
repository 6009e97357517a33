/*
 * Extends Dictionary with hand-written XML reading and writing, since XmlSerializer does not
 * handle dictionaries directly. Each entry becomes a KeyValuePair element holding Key and Value
 * elements, each serialized with its own XmlSerializer, all inside one Dictionary element.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace GraphicObjects
{
    public class SerializableDictionary<TKey, TValue> :
       Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region IXmlSerializable Members
        void IXmlSerializable.WriteXml(XmlWriter w)
        {
            XmlSerializer keySer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSer = new XmlSerializer(typeof(TValue));
            w.WriteStartElement("Dictionary");
            foreach (KeyValuePair<TKey, TValue> kvp in this)
            {
                w.WriteStartElement("KeyValuePair");
                w.WriteStartElement("Key");
                keySer.Serialize(w, kvp.Key);
                w.WriteEndElement(); // Key
                w.WriteStartElement("Value");
                valueSer.Serialize(w, kvp.Value);
                w.WriteEndElement(); // Value
                w.WriteEndElement(); // KeyValuePair
            }
            w.WriteEndElement(); // Dictionary
        }

        void IXmlSerializable.ReadXml(XmlReader r)
        {
            XmlSerializer keySer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSer = new XmlSerializer(typeof(TValue));
            // The reader starts on the wrapper element opened by the caller's serializer; Read
            // steps into it and MoveToContent skips whitespace to reach Dictionary.
            r.Read();
            r.MoveToContent();
            // An empty Dictionary element has no end tag, so the flag stops both the loop and the
            // matching ReadEndElement.
            bool isEmpty = r.IsEmptyElement;
            r.ReadStartElement("Dictionary");
            while (!isEmpty && r.NodeType != XmlNodeType.EndElement)
            {
                r.ReadStartElement("KeyValuePair");
                r.ReadStartElement("Key");
                var key = (TKey)keySer.Deserialize(r);
                r.ReadEndElement();

                r.ReadStartElement("Value");
                var value = (TValue)valueSer.Deserialize(r);
                r.ReadEndElement();
                // Entries are added to whatever the dictionary already holds, and Add throws on a
                // duplicate key.
                this.Add(key, value);
                r.ReadEndElement();
                r.MoveToContent();
            }
            if (!isEmpty)
                r.ReadEndElement();
            // Closes the wrapper element entered by the first Read.
            r.ReadEndElement();
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return (null);
        }
        #endregion
    }
}
