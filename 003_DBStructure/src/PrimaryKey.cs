/*
 * Models a primary key as a name, a clustered flag and the list of key columns. It is read from
 * and written to a PrimaryKey XML element whose column children are handled by IndexColumn. Two
 * keys are equal when the name, the clustering and the columns with their sorting all match.
 */
using System.Collections;
using System.Xml;

namespace DBStructure
{
    public class PrimaryKey : DBObject
    {
        public ArrayList IndexColumns = new ArrayList();
        public int Clustered = 0;

	    // Теги
	    public const string TagatClustered = "Clustered";
	    public const string TagPrimaryKey = "PrimaryKey";

        /// <summary>
        /// Создает DBObject из XML описания
        /// </summary>
        /// <param name="pkNode">XML описание первичного ключа</param>
        /// <returns>Новый PrimaryKey</returns>
        public static new PrimaryKey CreateFromXmlNode(XmlNode pkNode)
        {
            if (pkNode != null && pkNode.Name == TagPrimaryKey)
            {
                PrimaryKey result = new PrimaryKey();
                result.Name = GetNodeAttributeValue(pkNode, NameStr);
                string clustered = GetNodeAttributeValue(pkNode, TagatClustered);
                // Clustered is optional and stays 0 when its value is null or empty.
                if (clustered != null && clustered.Length > 0)
                    result.Clustered = int.Parse(clustered);

                // IndexColumns
                foreach (XmlNode columnNode in pkNode.SelectNodes(DBObject.MapColumn))
                {
                    // Nodes that IndexColumn does not accept as Column come back null and are
                    // skipped.
                    IndexColumn indexColumn = IndexColumn.CreateFromXmlNode(columnNode);
                    if (indexColumn != null)
                        result.IndexColumns.Add(indexColumn);
                }

                return result;
            }

            return null;
        }

        #region Предопределенные

        public override string GetTypeName()
        {
            return TagPrimaryKey;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(TagPrimaryKey);
            AppendXmlAttribute(result, NameStr, Name);
            AppendXmlAttribute(result, TagatClustered, Clustered);

            foreach (IndexColumn indexColumn in IndexColumns)
                result.AppendChild(indexColumn.GetXmlNode(doc));

            return result;
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            PrimaryKey typedObj = (PrimaryKey)obj;
            // Counts are compared first, so a key with extra columns on either side fails before
            // the per-column lookup.
            if (Name == typedObj.Name && Clustered == typedObj.Clustered && IndexColumns.Count == typedObj.IndexColumns.Count)
            {
                foreach (IndexColumn col in IndexColumns)
                {
                    // Columns are matched by name, not position, so the same columns in a
                    // different order still compare equal.
                    IndexColumn objCol = (IndexColumn)DBObject.FindDBObject(typedObj.IndexColumns, col.Name);
                    if (objCol == null || !DBObject.IsEquals(col, objCol))
                        return false;
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The whole result is upper-cased: MakePKName("Orders") gives "PK_ORDERS".
        /// </summary>
        public static string MakePKName(string table)
        {
            return ("PK_" + table).ToUpper();
        }

        #endregion
    }
}
