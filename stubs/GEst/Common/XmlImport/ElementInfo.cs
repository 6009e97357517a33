// Stands in for the framework's GEst.Common.XmlImport.ElementInfo and ImportXmlUtils: an import schema's element tree
using System.Collections.Generic;
using System.Xml.Schema;

namespace GEst.Common.XmlImport
{
    /// <summary>An element of an import schema with its child elements by name.</summary>
    public partial class ElementInfo
    {
        public string name;
        public readonly Dictionary<string, ElementInfo> Childs = new Dictionary<string, ElementInfo>();
    }

    public static partial class ImportXmlUtils
    {
        /// <summary>The schema's tree: a root whose children are the schema's global elements.</summary>
        public static ElementInfo ReadSchema(XmlSchema schema)
        {
            var set = new XmlSchemaSet();
            set.Add(schema);
            set.Compile();
            var root = new ElementInfo();
            foreach (XmlSchemaElement element in set.GlobalElements.Values)
                root.Childs[element.Name] = Read(element, new HashSet<XmlSchemaElement>());
            return root;
        }

        private static ElementInfo Read(XmlSchemaElement element, HashSet<XmlSchemaElement> path)
        {
            var info = new ElementInfo { name = element.QualifiedName.Name };
            if (path.Add(element) && element.ElementSchemaType is XmlSchemaComplexType type)
                AddChilds(info, type.ContentTypeParticle, path);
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
    }
}
