// Stands in for the framework's GEst.Common.XmlImport.ElementInfo and ImportXmlUtils: an import schema's element tree
// (elements, their attributes and xs:appinfo mappings), values read as an attribute's type, error nodes, export results
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace GEst.Common.XmlImport
{
    /// <summary>An element of an import schema with its child elements by name.</summary>
    public partial class ElementInfo
    {
        public readonly Dictionary<string, ElementInfo> Childs = new Dictionary<string, ElementInfo>();
    }

    public static partial class ImportXmlUtils
    {
        /// <summary>The schema's tree: the element of its documents (the schema's first global element).</summary>
        public static ElementInfo ReadSchema(XmlSchema schema)
        {
            var set = new XmlSchemaSet();
            set.Add(schema);
            set.Compile();
            foreach (XmlSchemaElement element in set.GlobalElements.Values)
                return Read(element, new HashSet<XmlSchemaElement>());
            return null;
        }

        private static ElementInfo Read(XmlSchemaElement element, HashSet<XmlSchemaElement> path)
        {
            var info = new ElementInfo { name = element.QualifiedName.Name, appInfo = AppInfo.Read(element) };
            if (path.Add(element) && element.ElementSchemaType is XmlSchemaComplexType type)
            {
                AddChilds(info, type.ContentTypeParticle, path);
                foreach (XmlSchemaAttribute attribute in type.AttributeUses.Values)
                    info.Attributes.Add(new AttributeInfo { name = attribute.QualifiedName.Name, appInfo = AppInfo.Read(attribute) });
            }
            path.Remove(element);
            return info;
        }

        private static void AddChilds(ElementInfo info, XmlSchemaParticle particle, HashSet<XmlSchemaElement> path)
        {
            if (particle is XmlSchemaElement element)
                info.Childs[element.QualifiedName.Name] = Read(element, path);
            else if (particle is XmlSchemaGroupBase group)
                foreach (XmlSchemaObject item in group.Items)
                    if (item is XmlSchemaParticle child)
                        AddChilds(info, child, path);
        }
    
        /// <summary>A node's text as a value of the type.</summary>
        public static object Convert(string text, GEst.Common.DataType type)
        {
            if (text == null)
                return null;
            switch (type)
            {
                case DataType.INTEGER: return XmlConvert.ToInt32(text);
                case DataType.LONG: return XmlConvert.ToInt64(text);
                case DataType.SMALLINT: return XmlConvert.ToInt16(text);
                case DataType.TINYINT: return XmlConvert.ToByte(text);
                case DataType.BOOL: return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
                case DataType.UUID: return new Guid(text);
                case DataType.DATETIME: return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.Unspecified);
                case DataType.DECIMAL: return XmlConvert.ToDecimal(text);
                case DataType.FLOAT: return XmlConvert.ToDouble(text);
                default: return text;
            }
        }

        /// <summary>Adds to the errors document an error element with the text, holding a copy of the node.</summary>
        public static XmlElement CreateErrorXmlNode(XmlDocument errors, XmlNode node, string text)
        {
            XmlElement error = errors.CreateElement("error");
            error.SetAttribute("text", text);
            error.AppendChild(errors.ImportNode(node, true));
            errors.DocumentElement.AppendChild(error);
            return error;
        }
    }

    /// <summary>An export's file: its name, what it holds and its content.</summary>
    [Serializable]
    public partial class ExportResults
    {
        public ExportResults(string fileName, string statistic)
        {
            FileName = fileName;
            Statistic = statistic;
        }

        public string FileName { get; set; }
        public string Statistic { get; set; }
        public byte[] FileContent { get; set; }
    }
}
