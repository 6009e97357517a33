/*
 * Pairs a name with one column definition and converts it to and from a ConvertToRefTable XML
 * element that holds the column as a nested Column element.
 */
using System.Xml;

namespace DBStructure
{
	/// <summary>
	/// Summary description for ConvertToRefTable.
	/// </summary>
	public class ConvertToRefTable:DBObject
	
	{
		public Column Column;


		public static ConvertToRefTable CreateFromXmlNode(XmlNode ctrtNode)
{
if (ctrtNode==null || ctrtNode.Name!="ConvertToRefTable") return null;

ConvertToRefTable ctrt = new ConvertToRefTable();
ctrt.Name = DBObject.GetNodeAttributeValue(ctrtNode,DBObject.NameStr);
// Reads the first child element named Column; if there is none, Column.CreateFromXmlNode receives
// null, returns null, and Column stays unset.
Column column = Column.CreateFromXmlNode(ctrtNode.SelectSingleNode(DBObject.MapColumn));
if (column!=null)
{
ctrt.Column = column;
}
return ctrt;
}

public override string GetTypeName()
{
return "ConvertToRefTable";
}

public override XmlNode GetXmlNode(XmlDocument doc)
{
XmlNode node = doc.CreateElement("ConvertToRefTable");
DBObject.AppendXmlAttribute(node, DBObject.NameStr, Name);
node.AppendChild(this.Column.GetXmlNode(doc));

return node;

}

public override bool IsObjectEquals(DBObject obj)
{
ConvertToRefTable ctrt = (ConvertToRefTable)obj;
// Equal when names match exactly and the nested columns are equal by Column.IsObjectEquals.
if (this.Name == ctrt.Name && this.Column.IsObjectEquals(ctrt.Column))
return true;
else 
return false;
}
}
}
