/*
 * Builds the in-memory model of one table and converts it to and from a Table XML element. Besides
 * the current definition (columns, primary key, foreign keys, indexes, check and unique
 * constraints), it carries change lists for columns to add, alter or drop, conversions to
 * reference tables, and foreign keys to drop. CreateFromXmlNode reads each list from its own
 * wrapper child, and GetXmlNode writes the non-empty ones back. Indexes are private and go through
 * AddIndex, so each one gets the back-reference its computed name needs.
 */
using System.Collections;
using System.Xml;
using RaldaVia.SDProcessing;

namespace DBStructure
{
    public class Table : DBObject
    {
        /// <summary>
        /// Имя схемы
        /// </summary>
        public string SchemaName { get; private set; }

        /// <summary>
        /// Имя таблицы
        /// </summary>
        public string TableName { get; private set; }

        /// <summary>
        /// Used only by CreateFromXmlNode, which fills TableName, SchemaName and Name itself.
        /// </summary>
        private Table() { }

        /// <summary>
        /// The table comes before the schema in the arguments, but Name is built schema first:
        /// ("Orders", "dbo") gives "dbo.Orders".
        /// </summary>
        public Table(string tableName, string schemaName)
        {
            TableName = tableName;
            SchemaName = schemaName;
            Name = string.Format("{0}.{1}", schemaName, tableName);
        }
        #region Known

        /// <summary>
        /// PK is null when the table has no PrimaryKey element, and GetXmlNode then omits it.
        /// </summary>
        public PrimaryKey PK;
	    public ArrayList CheckConstraints = new ArrayList();
	    public ArrayList Columns = new ArrayList();
	    public ArrayList ForeignKeys = new ArrayList();
	    /// <summary>
	    /// Kept private so that every index is added through AddIndex, which sets Index.Table.
	    /// </summary>
	    private ArrayList indexes = new ArrayList();

	    /// <summary>
	    /// Change lists: AddColumns, AlterColumns and DropColumns hold Column objects, and
	    /// ConvertsToRefTable holds ConvertToRefTable objects.
	    /// </summary>
	    public ArrayList AddColumns = new ArrayList();
	    public ArrayList AlterColumns = new ArrayList();
        public ArrayList DropColumns = new ArrayList();
        public ArrayList ConvertsToRefTable = new ArrayList();
        /// <summary>
        /// DropForeignKeys holds ForeignKey objects. CreateFromXmlNode never fills it, but
        /// GetXmlNode writes it and GetDropForeignKey searches it.
        /// </summary>
        public ArrayList DropForeignKeys = new ArrayList();
        public ArrayList UniqueConstraints = new ArrayList();
        #endregion
        
	    // Теги
	    public const string TagCheckConstraints = "CheckConstraints";
	    public const string TagColumns = "Columns";
	    public const string TagDefaultConstraints = "DefaultConstraints";
	    public const string TagForeignKeys = "ForeignKeys";
	    public const string TagIndexes = "Indexes";
	    public const string TagTable = "Table";
        public const string TagUniqueConstraints = "UniqueConstraints";
        
        #region DBMetadata methods

        /// <summary>
        /// Создает DBObject из XML описания
        /// </summary>
        /// <param name="tableNode">XML описание таблицы</param>
        /// <returns>Новый Table</returns>
        public static new Table CreateFromXmlNode(XmlNode tableNode)
        {
            if (tableNode != null && tableNode.Name == TagTable)
            {
                Table result = new Table();
                // The Name and Schema attributes are stored separately and then combined into Name
                // as "schema.table", the form IsEqualTo compares.
                result.TableName = GetNodeAttributeValue(tableNode, NameStr);
                result.SchemaName = GetNodeAttributeValue(tableNode, "Schema");
                result.Name = string.Format("{0}.{1}", result.SchemaName, result.TableName);

                // Columns
                string path = TagColumns + "/Column";
                // The columns and each column change list below come from a wrapper element with
                // Column children; nodes that Column rejects come back null and are skipped.
                foreach (XmlNode columnNode in tableNode.SelectNodes(path))
                {
                    Column column = Column.CreateFromXmlNode(columnNode);
                    if (column != null)
                        result.Columns.Add(column);
                }

                // Add Columns
                path = "AddColumns/Column";
                foreach (XmlNode columnNode in tableNode.SelectNodes(path))
                {
                    Column column = Column.CreateFromXmlNode(columnNode);
                    if (column != null)
                        result.AddColumns.Add(column);
                }

                // Alter Columns
                path = "AlterColumns/Column";
                foreach (XmlNode columnNode in tableNode.SelectNodes(path))
                {
                    Column column = Column.CreateFromXmlNode(columnNode);
                    if (column != null)
                        result.AlterColumns.Add(column);
                }

                // Drop Columns
                path = "DropColumns/Column";
                foreach (XmlNode columnNode in tableNode.SelectNodes(path))
                {
                    Column column = Column.CreateFromXmlNode(columnNode);
                    if (column != null)
                        result.DropColumns.Add(column);
                }

                // Convert To Ref Table
                path = "ConvertsToRefTable/ConvertToRefTable";
                // ConvertToRefTable entries sit under their own element name, not Column.
                foreach (XmlNode columnNode in tableNode.SelectNodes(path))
                {
                    ConvertToRefTable ctrt = ConvertToRefTable.CreateFromXmlNode(columnNode);
                    if (ctrt != null)
                        result.ConvertsToRefTable.Add(ctrt);
                }

                // ForeignKeys
                path = TagForeignKeys + "/" + ForeignKey.TagForeignKey;
                foreach (XmlNode node in tableNode.SelectNodes(path))
                {
                    ForeignKey fkey = ForeignKey.CreateFromXmlNode(node);
                    if (fkey != null)
                        result.ForeignKeys.Add(fkey);
                }

                // Primary Key
                XmlNode pkNode = tableNode.SelectSingleNode(PrimaryKey.TagPrimaryKey);
                // Only the first PrimaryKey child is read, and without one PK stays null.
                if (pkNode != null)
                {
                    result.PK = PrimaryKey.CreateFromXmlNode(pkNode);
                }

                // Indexes
                path = TagIndexes + "/" + Index.tagIndex;
                foreach (XmlNode node in tableNode.SelectNodes(path))
                {
                    Index index = Index.CreateFromXmlNode(node);
                    // AddIndex is used instead of a direct list add, so the index has Table set
                    // before anything asks for its Name.
                    if (index != null)
                        result.AddIndex(index);
                }

                // Check constraints
                path = TagCheckConstraints + "/CheckConstraint";
                foreach (XmlNode node in tableNode.SelectNodes(path))
                {
                    CheckConstraint check = CheckConstraint.CreateFromXmlNode(node);
                    if (check != null)
                        result.CheckConstraints.Add(check);
                }

                // Unique constraints
                path = TagUniqueConstraints + "/UniqueConstraint";
                foreach (XmlNode node in tableNode.SelectNodes(path))
                {
                    UniqueConstraint uq = UniqueConstraint.CreateFromXmlNode(node);
                    // Each UniqueConstraint element must carry a numeric IsColumnNullable
                    // attribute, or parsing throws.
                    if (uq != null)
                        result.UniqueConstraints.Add(uq);
                }

                return result;
            }

            return null;
        }

        public Column GetColumnByName(string name)
        {
            // A null or empty name returns null without scanning the columns.
            if (!string.IsNullOrEmpty(name))
            {
                foreach (Column col in Columns)
                {
                    // Returns the first column for which Column.IsEqualToByName is true; later
                    // duplicates are never reached.
                    if (col.IsEqualToByName(name))
                    {
                        return col;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the first defined foreign key whose Table, TableColumn and Column match the three
        /// arguments in that order, or null if none does.
        /// </summary>
        public ForeignKey GetForeignKey(string table, string tableColumn, string column)
        {
            foreach (ForeignKey fk in ForeignKeys)
            {
                if (fk.IsEqualTo(table, tableColumn, column))
                {
                    return fk;
                }
            }

            return null;
        }

        /// <summary>
        /// The same lookup as GetForeignKey, but over DropForeignKeys.
        /// </summary>
        public ForeignKey GetDropForeignKey(string table, string tableColumn, string column)
        {
            foreach (ForeignKey fk in DropForeignKeys)
            {
                if (fk.IsEqualTo(table, tableColumn, column))
                {
                    return fk;
                }
            }

            return null;
        }

        public UniqueConstraint GetUniqueConstraint(UniqueConstraint constraint)
        {
            foreach (UniqueConstraint uq in UniqueConstraints)
            {
                // Uses UniqueConstraint.IsObjectEquals, so a match needs the same name and the
                // same columns with the same sorting; KeyColumn and IsColumnNullable are ignored.
                if (uq.IsObjectEquals(constraint))
                {
                    return uq;
                }
            }

            return null;
        }
        
        public override string GetTypeName()
        {
            return TagTable;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(TagTable);
            // TableName and SchemaName are written as separate attributes, the pair
            // CreateFromXmlNode reads back; the combined Name is not written.
            AppendXmlAttribute(result, NameStr, TableName);
            AppendXmlAttribute(result, "Schema", SchemaName);

            // Columns
            if (Columns.Count > 0)
            {
                // Each list gets its wrapper element only when it is non-empty, so empty lists
                // leave no trace and parse back as empty.
                XmlNode node = AppendXmlElement(result, TagColumns);
                foreach (Column column in Columns)
                    node.AppendChild(column.GetXmlNode(doc));
            }

            // PrimaryKey
            if (PK != null)
            {
                // The primary key is written directly under the table element, where
                // CreateFromXmlNode looks for it.
                result.AppendChild(PK.GetXmlNode(doc));
            }

            // AddColumns
            if (AddColumns.Count > 0)
            {
                XmlNode node = AppendXmlElement(result, "AddColumns");
                foreach (Column column in AddColumns)
                    node.AppendChild(column.GetXmlNode(doc));
            }

            // AlterColumns
            if (AlterColumns.Count > 0)
            {
                XmlNode node = AppendXmlElement(result, "AlterColumns");
                foreach (Column column in AlterColumns)
                    node.AppendChild(column.GetXmlNode(doc));
            }

            // DropColumns
            if (DropColumns.Count > 0)
            {
                XmlNode node = AppendXmlElement(result, "DropColumns");
                foreach (Column column in DropColumns)
                    node.AppendChild(column.GetXmlNode(doc));
            }

            // ConvertsToRefTable
            if (ConvertsToRefTable.Count > 0)
            {
                XmlNode node = AppendXmlElement(result, "ConvertsToRefTable");
                foreach (ConvertToRefTable column in ConvertsToRefTable)
                    node.AppendChild(column.GetXmlNode(doc));
            }

            // ForeignKeys
            if (ForeignKeys.Count > 0)
            {
                XmlNode node = AppendXmlElement(result, TagForeignKeys);
                foreach (ForeignKey column in ForeignKeys)
                    node.AppendChild(column.GetXmlNode(doc));
            }

            // Indexes
            if (indexes.Count > 0)
            {
                XmlNode node = AppendXmlElement(result, TagIndexes);
                foreach (Index column in indexes)
                    node.AppendChild(column.GetXmlNode(doc));
            }

            // UniqueConstraints
            if (UniqueConstraints.Count > 0)
            {
                XmlNode node = AppendXmlElement(result, TagUniqueConstraints);
                foreach (UniqueConstraint column in UniqueConstraints)
                    node.AppendChild(column.GetXmlNode(doc));
            }

            // Check constraints
            if (CheckConstraints.Count > 0)
            {
                XmlNode node = AppendXmlElement(result, TagCheckConstraints);
                foreach (CheckConstraint column in CheckConstraints)
                    node.AppendChild(column.GetXmlNode(doc));
            }

            // DropForeignKeys
            if (DropForeignKeys.Count > 0)
            {
                // DropForeignKeys is written last, and CreateFromXmlNode has no matching read, so
                // these keys do not survive a round trip.
                XmlNode node = AppendXmlElement(result, "DropForeignKeys");
                foreach (ForeignKey column in DropForeignKeys)
                    node.AppendChild(column.GetXmlNode(doc));
            }
            
            return result;
        }

        public bool IsEqualTo(Table table)
        {
            // Compares full schema-qualified names, and table must be non-null.
            return IsEqualTo(table.Name);
        }

        public bool IsEqualTo(string name)
        {
            return DBSHelper.IsEqualsStrings(Name, name);
        }



        #endregion

        public void AddIndex(Index index)
        {
            // The back-reference is set before storing, because Index.Name and Index.GetXmlNode
            // read Table.TableName.
            index.Table = this;
            indexes.Add(index);
        }
    }
}
