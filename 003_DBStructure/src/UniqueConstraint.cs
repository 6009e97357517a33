/*
 * Models a unique constraint as a name, the IndexColumn entries it covers, a KeyColumn name and a
 * nullability flag. It round-trips through a UniqueConstraint XML element, storing the flag as 1
 * or 0 and the columns as children. Table.GetUniqueConstraint finds existing constraints through
 * IsObjectEquals.
 */
using System.Collections;
using System.Xml;

namespace DBStructure
{
    public class UniqueConstraint : DBObject
    {
        public ArrayList UCColumns = new ArrayList();
	    public string KeyColumn;
	    public bool IsColumnNullable = false;

	    public const string TagUniqueConstraint = "UniqueConstraint";

        public static new UniqueConstraint CreateFromXmlNode(XmlNode ucNode)
        {
            if (ucNode != null && ucNode.Name == TagUniqueConstraint)
            {
                UniqueConstraint result = new UniqueConstraint();
                result.Name = GetNodeAttributeValue(ucNode, NameStr);
                result.KeyColumn = GetNodeAttributeValue(ucNode, "KeyColumn");
                // int.Parse runs here without the null-or-empty check used for other flags, so the
                // attribute must hold a number, and only the value 1 counts as true.
                result.IsColumnNullable = (int.Parse(GetNodeAttributeValue(ucNode, "IsColumnNullable")) == 1);

                // UCColumns
                foreach (XmlNode columnNode in ucNode.SelectNodes(DBObject.MapColumn))
                {
                    // Child nodes that IndexColumn rejects come back null and are skipped.
                    IndexColumn indexColumn = IndexColumn.CreateFromXmlNode(columnNode);
                    if (indexColumn != null)
                        result.UCColumns.Add(indexColumn);
                }

                return result;
            }

            return null;
        }

        #region Predefined
        public override string GetTypeName()
        {
            return TagUniqueConstraint;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(TagUniqueConstraint);
            AppendXmlAttribute(result, NameStr, Name);
            AppendXmlAttribute(result, "KeyColumn", KeyColumn);
            // The bool is written as 1 or 0, the form CreateFromXmlNode parses.
            AppendXmlAttribute(result, "IsColumnNullable", IsColumnNullable ? 1 : 0);

            foreach (IndexColumn indexColumn in UCColumns)
                result.AppendChild(indexColumn.GetXmlNode(doc));

            return result;
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            UniqueConstraint typedObj = (UniqueConstraint)obj;
            // Only the name and the columns decide equality; KeyColumn and IsColumnNullable are
            // not compared.
            if (Name == typedObj.Name && UCColumns.Count == typedObj.UCColumns.Count)
            {
                foreach (IndexColumn col in UCColumns)
                {
                    // Columns are matched by name in any order and must also agree on sorting.
                    IndexColumn objCol = (IndexColumn)DBObject.FindDBObject(typedObj.UCColumns, col.Name);
                    if (objCol == null || !DBObject.IsEquals(col, objCol))
                        return false;
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Only the table is upper-cased: MakeUQName("Orders", "Code") gives "UQ_ORDERS_Code".
        /// </summary>
        public static string MakeUQName(string table, string column)
        {
            return "UQ_" + table.ToUpper() + "_" + column;
        }
        #endregion
    }
}
