// Stands in for the framework's XML import model (GEst.Common.XmlImport): a schema node (element or attribute)
// mapped by its xs:appinfo to an entity attribute, the keys and uniques that find and check its objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using GEst.Description;
using GEst.Expression;

namespace GEst.Common.XmlImport
{
    public enum ImportAction { New = 0, Edit = 1, Delete = 2 }

    /// <summary>What an object of a node is fetched for: to be found by its keys, to be updated, or both.</summary>
    public enum RequiredAttributesContext { None, FindOnly, UpdateOnly }

    /// <summary>A node's mapping: the attributes of an element inside its xs:appinfo, e.g.
    /// &lt;map Attribute="NAME" IsKey="true"/&gt; (Attribute: the entity of a document's element, else the attribute).</summary>
    [Serializable]
    public partial class AppInfo
    {
        public string Attribute;
        public bool IsKey, IsRequired, IsCache, CreateIfNotExist, IgnoreNotFoundObject, Update, TempTableMode;
        /// <summary>A parent found by this attribute of its entity.</summary>
        public string ParentKey;
        public string DefaultValue;
        /// <summary>An absent node takes the value of this attribute of the object.</summary>
        public string DefaultAttribute;
        /// <summary>Unique within the package and the store; UniqueScope: the nodes (comma-separated) it is unique among.</summary>
        public bool IsUnique;
        public string UniqueScope;
        /// <summary>A child found among the stored objects of its entity rather than in the owner's list.</summary>
        public bool ChildSearchInDb;

        internal static AppInfo Read(XmlSchemaAnnotated item)
        {
            if (item.Annotation == null)
                return null;
            AppInfo info = null;
            foreach (XmlSchemaObject o in item.Annotation.Items)
                if (o is XmlSchemaAppInfo appInfo && appInfo.Markup != null)
                    foreach (XmlElement map in appInfo.Markup.OfType<XmlElement>())
                    {
                        info = info ?? new AppInfo();
                        foreach (XmlAttribute a in map.Attributes)
                        {
                            var field = typeof(AppInfo).GetField(a.LocalName);
                            if (field != null)
                                field.SetValue(info, field.FieldType == typeof(bool) ? XmlConvert.ToBoolean(a.Value) : a.Value);
                        }
                    }
            return info;
        }
    }

    /// <summary>A key's values, compared by value (objects by their entity and primary key).</summary>
    [Serializable]
    public partial class ObjectKey
    {
        private readonly object[] values;

        public ObjectKey(params object[] values)
        {
            this.values = values.Select(v => v is BaseObject bo ? bo.Description.Name + ":" + bo.PrimaryKey : v).ToArray();
        }

        public bool IsEmpty { get { return values.All(v => v == null || v as string == ""); } }

        public override bool Equals(object obj)
        {
            return obj is ObjectKey other && values.SequenceEqual(other.values);
        }

        public override int GetHashCode()
        {
            return values.Aggregate(17, (h, v) => h * 31 + (v == null ? 0 : v.GetHashCode()));
        }

        public override string ToString()
        {
            return string.Join(", ", values.Select(v => v == null ? "null" : v.ToString()));
        }
    }

    /// <summary>A node whose value is unique, globally or among the objects with the same values of its scope nodes.</summary>
    public partial class UniqueInfo
    {
        public NodeInfo node;
        public List<NodeInfo> required;
        public List<NodeInfo> optional;
        public bool isCache;

        public ObjectKey GetRegionKey(Dictionary<IAttributeDescription, object> values)
        {
            return new ObjectKey(Scope().Select(n => n.GetValue(values)).ToArray());
        }

        public ObjectKey GetRegionKey(BaseObject bo)
        {
            return new ObjectKey(Scope().Select(n => bo.Fields[n.description.Name].Value).ToArray());
        }

        private IEnumerable<NodeInfo> Scope()
        {
            return (required ?? new List<NodeInfo>()).Concat(optional ?? new List<NodeInfo>());
        }
    }

    /// <summary>A schema node: what it maps to and how its objects are found.</summary>
    public abstract partial class NodeInfo
    {
        public string name;
        public AppInfo appInfo;
        /// <summary>The owner entity's attribute the node maps to (none for a document's element).</summary>
        public IAttributeDescription description;
        /// <summary>The entity of the node's objects (the related entity of a parent, child or link).</summary>
        public IObjectDescription objectDescription;
        /// <summary>The nodes (of the node's entity) whose values find its object.</summary>
        public List<NodeInfo> keys;
        public List<UniqueInfo> uniques;
        /// <summary>The node that refers to an object of the same entity.</summary>
        public NodeInfo selfReferenceNode;
        public bool isSelfReference;
        public IAttributeDescription defaultAttribute;
        public PathsCollection requiredAttributes = new PathsCollection();

        /// <summary>The node's text as the type of the attribute it (or, for a parent by key, its key) maps to.</summary>
        public object GetValue(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return null;
            string text = xmlNode is XmlAttribute ? xmlNode.Value : xmlNode.InnerText;
            IAttributeDescription ad = description.IsParent && keys != null ? keys[0].description : description;
            return ad.IsChoice ? text : ImportXmlUtils.Convert(text, ad.Type);
        }

        public object GetValue(Dictionary<IAttributeDescription, object> values)
        {
            object value;
            values.TryGetValue(description, out value);
            return value;
        }

        public object GetValueKey(Dictionary<IAttributeDescription, object> values)
        {
            return KeyValue(GetValue(values));
        }

        public object GetValueKey(BaseObject bo)
        {
            return KeyValue(bo.Fields[description.Name].Value);
        }

        private static object KeyValue(object value)
        {
            return value is BaseObject bo ? new ObjectKey(bo) : value;
        }

        public ObjectKey GetKey(Dictionary<IAttributeDescription, object> values)
        {
            return new ObjectKey(keys.Select(k => k.GetValue(values)).ToArray());
        }

        /// <summary>The key a parent's node gives: its value by the parent key, else its key nodes' values.</summary>
        public ObjectKey GetKey(XmlNode xmlNode)
        {
            if (appInfo.ParentKey != null)
                return new ObjectKey(GetValue(xmlNode));
            return new ObjectKey(keys.Select(k => k.GetValue(k is AttributeInfo ? xmlNode.Attributes[k.name] : xmlNode.SelectSingleNode(k.name))).ToArray());
        }

        /// <summary>The key of a stored object of the node's entity.</summary>
        public ObjectKey GetDbKey(BaseObject bo)
        {
            return new ObjectKey(keys.Select(k => bo.Fields[k.description.Name].Value).ToArray());
        }

        /// <summary>Whether the objects of the node's entity are read from the store at once.</summary>
        public bool MustCache()
        {
            return appInfo != null && appInfo.IsCache || uniques != null && uniques.Any(u => u.isCache);
        }

        /// <summary>The attributes to fetch: the keys to find an object, the mapped values to update it, or both.</summary>
        public PathsCollection GetRequiredAttributes(RequiredAttributesContext context)
        {
            var paths = new PathsCollection();
            foreach (NodeInfo node in Nodes())
                if (node.description != null && !node.description.IsChild
                    && (context != RequiredAttributesContext.FindOnly || node.appInfo.IsKey || uniques != null && uniques.Any(u => u.node == node))
                    && (context != RequiredAttributesContext.UpdateOnly || !node.appInfo.IsKey))
                    paths.Add(new StepString(node.description.Name));
            return paths;
        }

        /// <summary>The mapped nodes inside this one (its attributes and child elements; a parent by key: its key).</summary>
        protected virtual IEnumerable<NodeInfo> Nodes()
        {
            return keys ?? Enumerable.Empty<NodeInfo>();
        }
    }

    public partial class AttributeInfo : NodeInfo
    {
    }

    public partial class ElementInfo : NodeInfo
    {
        public readonly List<AttributeInfo> Attributes = new List<AttributeInfo>();
        /// <summary>The mapped nodes by the name of the attribute they map to.</summary>
        public readonly Dictionary<string, NodeInfo> name2node = new Dictionary<string, NodeInfo>();

        public bool IsChildSearchInDb { get { return appInfo != null && appInfo.ChildSearchInDb; } }

        protected override IEnumerable<NodeInfo> Nodes()
        {
            return name2node.Values;
        }

        /// <summary>Binds the nodes to the attributes of the element's entity (objectDescription), and, with
        /// recursive, the nodes below; collects the nodes whose entities are read at once and the uniques.</summary>
        public void SetDescriptions(bool recursive, List<NodeInfo> cachedNodes, List<UniqueInfo> uniques)
        {
            name2node.Clear();
            var mapped = Attributes.Cast<NodeInfo>().Concat(Childs.Values).Where(n => n.appInfo != null && n.appInfo.Attribute != null).ToList();
            foreach (NodeInfo node in mapped)
            {
                node.description = objectDescription.Attributes[node.appInfo.Attribute];
                if (node.description == null)
                    throw new Exception(string.Format("Сущность {0} не имеет атрибута {1} (узел {2})", objectDescription.Name, node.appInfo.Attribute, node.name));
                name2node[node.description.Name] = node;
                node.objectDescription = (node.description as IParentAttributeDescription)?.RelatedObjectDescription
                    ?? (node.description as IChildAttributeDescription)?.RelatedObjectDescription
                    ?? (node.description as GEst.Description.Realization.LinkAttributeDescription)?.RelatedObjectDescription;
                if (node.appInfo.DefaultAttribute != null)
                    node.defaultAttribute = objectDescription.Attributes[node.appInfo.DefaultAttribute];
                if (node.appInfo.ParentKey != null)
                    node.keys = new List<NodeInfo> { new AttributeInfo { name = node.name, appInfo = new AppInfo { IsKey = true }, description = node.objectDescription.Attributes[node.appInfo.ParentKey] } };
                if (node.description.IsParent && node.objectDescription != null && node.objectDescription.Name == objectDescription.Name)
                {
                    node.isSelfReference = true;
                    selfReferenceNode = node;
                }
                if (recursive && node is ElementInfo element && node.objectDescription != null && node.appInfo.ParentKey == null)
                    element.SetDescriptions(true, cachedNodes, uniques);
                if (node.objectDescription != null && node.MustCache() && !cachedNodes.Contains(node))
                    cachedNodes.Add(node);
            }
            var keyNodes = mapped.Where(n => n.appInfo.IsKey).ToList();
            keys = keyNodes.Count > 0 ? keyNodes : null;
            var unique = mapped.Where(n => n.appInfo.IsUnique).Select(n => new UniqueInfo
            {
                node = n,
                isCache = n.appInfo.IsCache,
                required = Scope(n).Where(s => s.appInfo.IsRequired).ToList(),
                optional = Scope(n).Where(s => !s.appInfo.IsRequired).ToList()
            }).ToList();
            foreach (UniqueInfo u in unique)
            {
                if (u.required.Count == 0) u.required = null;
                if (u.optional.Count == 0) u.optional = null;
            }
            this.uniques = unique.Count > 0 ? unique : null;
            uniques.AddRange(unique);
            foreach (NodeInfo node in mapped)
                requiredAttributes.Add(new StepString(node.description.Name));
        }

        private IEnumerable<NodeInfo> Scope(NodeInfo node)
        {
            return (node.appInfo.UniqueScope ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => Attributes.Cast<NodeInfo>().Concat(Childs.Values).First(n => n.name == s.Trim()));
        }
    }
}
