/*
 * Describes one column inside an index, primary key or unique constraint: its name and a Sorting
 * string, with ASC and DESC given as constants. It writes either a Column element carrying the
 * sort order or, through GetIncludedXmlNode, an IncludingColumn element with the name alone.
 */
using System.Xml;

namespace DBStructure
{
    /// <summary>
    /// Колонка в индексе, первичном ключе
    /// </summary>
    public class IndexColumn : DBObject
    {
	    // Теги
        public const string ASC = "ASC";
        public const string DESC = "DESC";

	    public string Sorting;

        public const string SORTING = "Sorting";
        public const string ORDERING = "Order";
	    public const string COLUMN = "Column";
	    public const string INCLUDEDCOLUMN = "IncludingColumn";

        /// <summary>
        /// Создает DBObject из XML описания
        /// </summary>
        /// <param name="indcolNode">XML описание колонки в индексе</param>
        /// <returns>Новый IndexColumn</returns>
        public static new IndexColumn CreateFromXmlNode(XmlNode indcolNode)
        {
            if (indcolNode != null && indcolNode.Name == COLUMN)
            {
                IndexColumn result = new IndexColumn();
                result.Name = GetNodeAttributeValue(indcolNode, NameStr);
                // Sorting is kept exactly as read, and a missing value is not replaced by a
                // default.
                result.Sorting = GetNodeAttributeValue(indcolNode, SORTING);

                return result;
            }

            return null;
        }

        #region Предопределенные

        public override string GetTypeName()
        {
            return COLUMN;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(COLUMN);
            AppendXmlAttribute(result, NameStr, Name);
            AppendXmlAttribute(result, SORTING, Sorting);
            // The same Sorting value is written twice, under Sorting and under Order, but only
            // Sorting is read back.
            AppendXmlAttribute(result, ORDERING, Sorting);
            return result;
        }
        public XmlNode GetIncludedXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(INCLUDEDCOLUMN);
            AppendXmlAttribute(result, NameStr, Name);
            return result;
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            IndexColumn indexColumn = (IndexColumn)obj;
            // Equality needs both name and sorting, so ASC and DESC versions of the same column
            // differ.
            return Name == indexColumn.Name && Sorting == indexColumn.Sorting;
        }
        #endregion
    }
}
