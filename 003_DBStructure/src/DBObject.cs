/*
 * Abstract base for every schema element, holding the shared name and XML tag constants plus
 * static helpers that subclasses use to read attributes and to append attributes, elements and
 * CDATA sections when building XML. Each subclass supplies its tag name and its own XML node, and
 * may override IsObjectEquals for comparisons made through IsEquals.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace DBStructure
{
	/// <summary>
	/// Summary description for DBObject.
	/// </summary>
	public abstract class DBObject
	{
		public const string IndexStr="Index";
		public const string NameStr="Name";
		public string ShortName;
		public const string ShortNameStr="ShortName";
		public const string TypeStr="Type";
		public const string MapColumn="Column";
		public const string DescriptionStr="Description";
		public const string RequiredStr="Required";
        public virtual string Name
		{
			get; set;
		}


		public abstract string GetTypeName();

		public abstract XmlNode GetXmlNode(XmlDocument doc);

		#region Protected metodes
		protected DBObject() : base()
		{
		}
		#endregion


		/// <summary>
		/// Adds a child element holding the value as a CDATA section, or nothing when the value is
		/// null.
		/// </summary>
		internal static void AppendCDATANode(XmlNode parentNode, System.String nodeName, System.Object nodeValue)
		{
			if( nodeValue!=null)
			{
				XmlElement node = AppendXmlElement(parentNode, nodeName);
				node.AppendChild(parentNode.OwnerDocument.CreateCDataSection(nodeValue.ToString()));
			}
		}
		/// <summary>
		/// Does nothing for a null value; other values are written with ToString, so an integer
		/// flag passed as 1 becomes "1".
		/// </summary>
		internal static void AppendXmlAttribute(XmlNode parentNode, System.String attrName, System.Object attrValue)
		{
			if( attrValue!=null)
			{
				XmlAttribute attr = parentNode.OwnerDocument.CreateAttribute(attrName);
				attr = parentNode.Attributes.Append(attr);
				attr.Value = attrValue.ToString();
			}
		}

		internal static XmlElement AppendXmlElement(XmlNode parentNode, System.String elementName)
		{
			XmlElement node = parentNode.OwnerDocument.CreateElement(elementName);
			return (XmlElement)parentNode.AppendChild(node);
		}

		/// <summary>
		/// Returns the first object whose Name matches exactly and case-sensitively; a null or
		/// empty name returns null without scanning. Every item must be a DBObject or the loop cast
		/// throws.
		/// </summary>
		public static DBObject FindDBObject(ICollection list, string name)
		{
            if(!string.IsNullOrEmpty(name))
            {
                foreach (DBObject obj in list)
                {
                    if (obj.Name == name)
                        return obj;
                }    
            }

			return null;
		}

        public static bool IsDBObjectExists(ICollection list, string name)
        {
            return FindDBObject(list, name) != null;
        }

		/// <summary>
		/// Returns false whenever either argument is null, including when both are; otherwise
		/// defers to the first object's IsObjectEquals.
		/// </summary>
		public static bool IsEquals(DBObject obj1, DBObject obj2)
		{
			if (obj1 == null && obj2 == null)
				return false;
			if(obj1== null || obj2 ==null)
				return false;

			return obj1.IsObjectEquals(obj2);
		}

		/// <summary>
		/// Subclasses that support comparison override this; calling it on one that does not
		/// throws.
		/// </summary>
		public virtual bool IsObjectEquals(DBObject obj)
		{
			throw new System.Exception("Не используется в базовом классе");
		}

		#region Public static methods
		/// <summary>
		/// Returns null when the node, its attribute collection or the requested attribute is
		/// missing, or when the name is null or empty.
		/// </summary>
		public static string GetNodeAttributeValue(XmlNode node, string attrName)
		{
			if(node!=null && node.Attributes!=null && attrName!=null && attrName.Length>0)
			{
				XmlAttribute xmlAttr= node.Attributes[attrName];
				if (xmlAttr!=null)
				{
					return xmlAttr.Value;
				}
			}
			return null;
		}
		#endregion
	}
}
