using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.XmlImport;
using GEst.Description;

namespace IXRARIX.Server.Handlers
{
    partial class SimpleXmlImportProcessHandler
    {
        /// <summary>
        /// Collects the values of an element's mapped attributes and child elements for the object. An element not
        /// mapped is read through for the same object; one mapped to a child list makes a child of each such element,
        /// filled the same way.
        /// </summary>
        private void ReadElement(ElementInfo element, XmlElement xmlElement, IDictionary state, Dictionary<IAttributeDescription, object> values, BaseObject bo)
        {
            if (element.objectDescription == null)
                element.objectDescription = bo.Description;
            foreach (AttributeInfo node in element.Attributes)
            {
                XmlAttribute xmlAttribute = xmlElement.Attributes[node.name];
                if (xmlAttribute != null && Bind(element, node))
                    setControlProperystyValue(node, node.GetValue(xmlAttribute), values);
            }
            foreach (ElementInfo node in element.Childs.Values)
                foreach (XmlElement xmlChild in xmlElement.SelectNodes(node.name))
                {
                    if (!Bind(element, node))
                        ReadElement(node, xmlChild, state, values, bo);
                    else if (node.description.IsChild)
                    {
                        BaseObject child = (bo.Apartment ?? Apartment.Root).GetInstance(node.objectDescription.Name, true);
                        ((ChildList)bo.Fields[node.description.Name]).Add(child);
                        ReadRaschet(node, child, xmlChild);
                    }
                    else
                        setControlProperystyValue(node, node.GetValue(xmlChild), values);
                }
        }

        /// <summary>Binds a mapped node to its attribute of the element's entity, or an element mapped to an entity to
        /// the child list of that entity (or of its base); false for a node not mapped.</summary>
        private static bool Bind(ElementInfo element, NodeInfo node)
        {
            if (node.appInfo == null || node.appInfo.Attribute == null)
                return false;
            node.description = element.objectDescription.Attributes[node.appInfo.Attribute];
            node.objectDescription = (node.description as IChildAttributeDescription)?.RelatedObjectDescription;
            if (node.description == null && node is ElementInfo)
            {
                IObjectDescription entity = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(node.appInfo.Attribute);
                node.objectDescription = entity;
                node.description = entity == null ? null : element.objectDescription.Attributes.OfType<IChildAttributeDescription>()
                    .FirstOrDefault(c => c.RelatedObjectDescription != null && c.RelatedObjectDescription.ObjectType.IsAssignableFrom(entity.ObjectType));
            }
            return node.description != null;
        }
    }
}
