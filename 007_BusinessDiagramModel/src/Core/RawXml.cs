/*
 * Holds a fragment of XML or text as a string and lets XmlSerializer treat it as an element's
 * content. Writing emits the string as a single CDATA section. Reading collects child elements as
 * markup and text or CDATA as their values, so plain text written here is read back as its value.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public class RawXml : IXmlSerializable
    {
        public string Xml { get; set; }




        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }


        public void ReadXml(XmlReader reader)
        {
            // An empty element such as <condition/> gives null and is consumed.
            if (reader.IsEmptyElement)
            {
                Xml = null;

                reader.Read();

                return;
            }


            var builder = new System.Text.StringBuilder();


            reader.Read();

            while (reader.NodeType != XmlNodeType.EndElement && !reader.EOF)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // ReadOuterXml already moves past the element, so continue skips the extra
                        // Read below.
                        builder.Append(reader.ReadOuterXml());
                        continue;

                    case XmlNodeType.CDATA:
                    case XmlNodeType.Text:
                        builder.Append(reader.Value);
                        break;
                }

                // Comments, whitespace and other node kinds are passed over.
                reader.Read();
            }

            reader.ReadEndElement();

            Xml = builder.ToString();

            // Whitespace-only content is treated as absent.
            if (string.IsNullOrWhiteSpace(Xml))
                Xml = null;
        }


        public void WriteXml(XmlWriter writer)
        {
            writer.WriteCData(Xml);
        }

        #endregion

    }
}
