/*
 * Represents a named default constraint whose value is kept as the text of a CDATA child called
 * Value. It round-trips through GetXmlNode and CreateFromXmlNode and compares by name and value.
 */
using System.Xml;

namespace DBStructure
{
    public class DefaultConstraint : DBObject
    {
	    public string Value;

	    public const string TagatColumn = "Column";
	    public const string TagatValue = "Value";
        public const string TagDefaultConstraint = "DefaultConstraint";

        public DefaultConstraint()
        {}

        public DefaultConstraint(string name, string constrValue)
        {
            this.Name = name;
            this.Value = constrValue;
        }

        public static new DefaultConstraint CreateFromXmlNode(XmlNode dcNode)
        {
            if (dcNode != null && dcNode.Name == TagDefaultConstraint)
            {
                DefaultConstraint result = new DefaultConstraint();
                result.Name = GetNodeAttributeValue(dcNode, NameStr);
                // The element must have at least one child node, because the value is read from
                // the first child, which is the CDATA node GetXmlNode appends.
                result.Value = dcNode.ChildNodes[0].InnerText;

                return result;
            }

            return null;
        }

        #region Предопределенные

        public override string GetTypeName()
        {
            return TagDefaultConstraint;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(TagDefaultConstraint);
            AppendXmlAttribute(result, NameStr, Name);
            AppendCDATANode(result, TagatValue, Value);

            return result;
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            DefaultConstraint typedObj = (DefaultConstraint) obj;
            return Name == typedObj.Name && Value == typedObj.Value;
        }

        /// <summary>
        /// Only the table part is upper-cased: MakeDFName("Orders", "Id") gives "DF_ORDERS_Id".
        /// </summary>
        public static string MakeDFName(string table, string column)
        {
            return "DF_" + table.ToUpper() + "_" + column;
        }

        #endregion
    }
}
