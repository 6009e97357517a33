/*
 * Models a check constraint with a name, a target column and its expression text, and converts it
 * to and from an XML element. The expression is written as a CDATA child element and read back
 * from the element's first child.
 */
using System.Xml;

namespace DBStructure
{
	/// <summary>
	/// Summary description for CheckConstraint.
	/// </summary>
	public class CheckConstraint:DBObject
	
	{
		public string Column;
		public const string TagatValue="Value";
		public const string TagCheckConstraint="CheckConstraint";
		public string Value;
		public static CheckConstraint CreateFromXmlNode(XmlNode ccNode)
		{
			// Returns null for a null node or one not named CheckConstraint, so callers can skip
			// elements of other kinds.
			if (ccNode==null || ccNode.Name!=TagCheckConstraint) return null;

			CheckConstraint cc = new CheckConstraint();
			cc.Name = DBObject.GetNodeAttributeValue(ccNode,DBObject.NameStr);
			// Takes the text of the first child node, which GetXmlNode fills with the Value
			// element; a node without children fails here.
			cc.Value=ccNode.ChildNodes[0].InnerText;
			cc.Column=DBObject.GetNodeAttributeValue(ccNode,DBObject.MapColumn);


			return cc;
		}

		public override string GetTypeName()
		{
			return CheckConstraint.TagCheckConstraint;
		}

		public override XmlNode GetXmlNode(XmlDocument doc)
		{
			XmlNode node = doc.CreateElement(CheckConstraint.TagCheckConstraint);
			DBObject.AppendXmlAttribute(node, DBObject.NameStr, Name);
			AppendXmlAttribute(node, MapColumn,this.Column);
			AppendCDATANode(node, TagatValue,Value);
			return node;

		}

		public override bool IsObjectEquals(DBObject obj)
		{
			CheckConstraint sec = (CheckConstraint)obj;
			// Equality uses Name and Value only, compared case-sensitively; Column is not
			// considered.
			return this.Name == sec.Name && this.Value == sec.Value;
		}
	}
}
