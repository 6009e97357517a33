/*
 * Models a table index: flags for uniqueness, clustering and concurrent build, the key columns,
 * the included columns, and a back-reference to its Table. Its Name is not stored but computed
 * from the Unique flag, the table name and the key columns, so Table must be set first, which
 * Table.AddIndex does. Indexes are parsed from and written to an Index XML element, with key and
 * included columns as child elements produced by IndexColumn.
 */
using System.Collections;
using System.Xml;

namespace DBStructure
{
    public class Index : DBObject
    {
	    /// <summary>
	    /// Flags are ints where 1 means set; Name tests Unique == 1 exactly.
	    /// </summary>
	    public int Clustered = 0;
	    // Теги
	    public const string TagatClustered = "Clustered";
        public const string TagatUnique = "Unique";
        public const string TagatConcurently = "Concurrently";
        public const string tagIndex = "Index";

	    // Unique
	    public int Unique = 0;

        // Primary key
        public int Primary = 0;

        // Concurently
        public int Concurently = 0;

        // Table
        public Table Table;

	    // Known
	    public ArrayList IndexColumns = new ArrayList();
	    /// <summary>
	    /// Included columns are written by GetXmlNode but never read by CreateFromXmlNode, so a
	    /// parsed index has this list empty.
	    /// </summary>
	    public ArrayList IncludedIndexColumns = new ArrayList();

        private bool checkExisting = false;

        #region class functions

        /// <summary>
        /// checkExisting only makes GetXmlNode add a CheckExisting=1 attribute.
        /// </summary>
        public Index(bool checkExisting = false)
        {
            this.checkExisting = checkExisting;
        }

        #endregion

        #region DBMetadata properties

        /// <summary>
        /// Example: with Unique = 1, a table named Orders and key columns Id and Date, the getter
        /// gives "UQ_Orders_Id_Date"; with Unique = 0 it gives "IX_Orders_Id_Date". Table must be
        /// non-null, or the getter throws.
        /// </summary>
        public override string Name
        {
            get
            {
                string prefix = null;
                if (Unique == 1)
                    prefix = "UQ";
                else
                    prefix = "IX";

                string columns = string.Empty;
                foreach (IndexColumn col in IndexColumns)
                    columns += "_" + col.Name;

                return prefix + "_" + Table.TableName + columns;
            }
        }

        #endregion

        #region DBMetadata methods

        /// <summary>
        /// Создает DBObject из XML описания
        /// </summary>
        /// <param name="indNode">XML описание индекса</param>
        /// <returns>Новый Index</returns>
        public static new Index CreateFromXmlNode(XmlNode indNode)
        {
            if (indNode != null && indNode.Name == tagIndex)
            {
                Index result = new Index();
                
                // This assigns the stored base Name. The overridden getter ignores that value,
                // while IsObjectEquals reads it through base.Name.
                result.Name = GetNodeAttributeValue(indNode, NameStr);
                // Each flag is optional and keeps 0 when its value is null or empty; non-numeric
                // text makes int.Parse throw.
                string cluster = GetNodeAttributeValue(indNode, TagatClustered);
                if (cluster != null && cluster.Length > 0)
                    result.Clustered = int.Parse(cluster);
                string unique = GetNodeAttributeValue(indNode, TagatUnique);
                if (unique != null && unique.Length > 0)
                    result.Unique = int.Parse(unique);
                string concurently = GetNodeAttributeValue(indNode, TagatConcurently);
                if (concurently != null && concurently.Length > 0)
                    result.Concurently = int.Parse(concurently);

                // IndexColumns
                foreach (XmlNode columnNode in indNode.SelectNodes(DBObject.MapColumn))
                {
                    // Nodes selected by DBObject.MapColumn become IndexColumn objects, and any
                    // node not named Column comes back null and is skipped.
                    IndexColumn indexColumn = IndexColumn.CreateFromXmlNode(columnNode);
                    if (indexColumn != null)
                        result.IndexColumns.Add(indexColumn);
                }

                return result;
            }

            return null;
        }

        public override string GetTypeName()
        {
            return tagIndex;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(tagIndex);
            // This writes the computed name, so Table must already be set.
            AppendXmlAttribute(result, NameStr, Name);
            AppendXmlAttribute(result, TagatUnique, Unique);
            AppendXmlAttribute(result, TagatClustered, Clustered);
            AppendXmlAttribute(result, TagatConcurently, Concurently);
            if (checkExisting)
                AppendXmlAttribute(result, "CheckExisting", 1);

            foreach (IndexColumn indexColumn in IndexColumns)
                result.AppendChild(indexColumn.GetXmlNode(doc));
            foreach (IndexColumn indexColumn in IncludedIndexColumns)
                result.AppendChild(indexColumn.GetIncludedXmlNode(doc));

            return result;
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            Index typedObj = (Index) obj;
            // The stored base Name of this index is compared with the other index's computed Name.
            // Concurently and the included columns take no part.
            if (base.Name == typedObj.Name && Clustered == typedObj.Clustered && Unique == typedObj.Unique &&
                IndexColumns.Count == typedObj.IndexColumns.Count)
            {
                foreach (IndexColumn col in IndexColumns)
                {
                    // Each key column needs a same-named partner with equal sorting in the other
                    // index; with equal counts this is a match that ignores order.
                    IndexColumn objCol = (IndexColumn) DBObject.FindDBObject(typedObj.IndexColumns, col.Name);
                    if (objCol == null || !DBObject.IsEquals(col, objCol))
                        return false;
                }
                return true;
            }
            else
                return false;
        }

        #endregion
    }
}
