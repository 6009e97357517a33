/*
 * Describes a foreign key from Column of the owning table to TableColumn of Table in TableSchema,
 * with integer cascade flags. It is read from and written to a ForeignKey XML element. A key built
 * with isForDrop carries only Name and ShortName and writes nothing else, and checkExisting adds a
 * CheckExisting=1 attribute. MakeFKName and MakeFKShortName build names, IsEqualTo matches a key
 * by its three column endpoints, and IsObjectEquals compares the full definition.
 */
using System.Xml;
using RaldaVia.SDProcessing;

namespace DBStructure
{
    public class ForeignKey : DBObject
    {
	    public int CascadeDelete;
	    public int CascadeUpdate;
	    public string Column;
	    public string Table;
	    public string TableSchema;
	    public string TableColumn;

        /// <summary>
        /// These two flags are set only by the parameterised constructor, so keys parsed from XML
        /// keep both false.
        /// </summary>
        private bool isForDrop = false;
        private bool checkExisting = false;

	    // Тэги
	    public const string TagatCascadeDelete = "CascadeDelete";
	    public const string TagatCascadeUpdate = "CascadeUpdate";
	    public const string TagatColumn = "Column";
	    public const string TagatTable = "Table";
	    public const string TagatTableColumn = "TableColumn";
	    public const string TagForeignKey = "ForeignKey";

        public ForeignKey()
        {
        }

        public ForeignKey(string name, string table, string tableSchema, string tableColumn, string column,
            bool isForDrop = false, bool checkExisting = false)
        {
            this.Name = name;
            // ShortName stays null unless the name has 64 or more characters; see MakeFKShortName.
            ShortName = MakeFKShortName(name);
            // For a drop, the referenced table and columns are left null, since GetXmlNode will
            // not write them.
            if (!isForDrop)
            {
                this.Table = table;
                this.TableSchema = tableSchema;
                this.TableColumn = tableColumn;
                this.Column = column;
            }
            this.isForDrop = isForDrop;
            this.checkExisting = checkExisting;
        }

        /// <summary>
        /// Создает DBObject из XML описания
        /// </summary>
        /// <param name="fkNode">XML описание внешнего ключа</param>
        /// <returns>Новый ForeignKey</returns>
        public static new ForeignKey CreateFromXmlNode(XmlNode fkNode)
        {
            if (fkNode != null && fkNode.Name == TagForeignKey)
            {
                ForeignKey result = new ForeignKey();
                result.Name = GetNodeAttributeValue(fkNode, NameStr);
                result.Column = GetNodeAttributeValue(fkNode, TagatColumn);
                result.Table = GetNodeAttributeValue(fkNode, TagatTable);
                // TableSchema uses a literal attribute name with no constant, and it must stay
                // identical to the one written in GetXmlNode.
                result.TableSchema = GetNodeAttributeValue(fkNode, "TableSchema");
                result.TableColumn = GetNodeAttributeValue(fkNode, TagatTableColumn);

                // Both cascade flags are optional and stay 0 when the value is null or empty;
                // non-numeric text makes int.Parse throw.
                string cascade = GetNodeAttributeValue(fkNode, TagatCascadeDelete);
                if (cascade != null && cascade.Length > 0)
                    result.CascadeDelete = int.Parse(cascade);
                cascade = GetNodeAttributeValue(fkNode, TagatCascadeUpdate);
                if (cascade != null && cascade.Length > 0)
                    result.CascadeUpdate = int.Parse(cascade);

                return result;
            }

            return null;
        }

        #region Предопределенные

        public override string GetTypeName()
        {
            return TagForeignKey;
        }

        public override XmlNode GetXmlNode(XmlDocument doc)
        {
            XmlNode result = doc.CreateElement(TagForeignKey);
            AppendXmlAttribute(result, NameStr, Name);
            // The ShortName attribute appears only for long names, and CreateFromXmlNode does not
            // read it back.
            if (ShortName != null)
                AppendXmlAttribute(result, ShortNameStr, ShortName);
            if (!isForDrop)
            {
                AppendXmlAttribute(result, TagatColumn, Column);
                AppendXmlAttribute(result, TagatTable, Table);
                AppendXmlAttribute(result, "TableSchema", TableSchema);
                AppendXmlAttribute(result, TagatTableColumn, TableColumn);
                AppendXmlAttribute(result, TagatCascadeDelete, CascadeDelete);
                AppendXmlAttribute(result, TagatCascadeUpdate, CascadeUpdate);
            }
            if (checkExisting)
                AppendXmlAttribute(result, "CheckExisting", 1);

            return result;
        }

        /// <summary>
        /// Arguments line up with the fields by position: table against Table, tableColumn against
        /// TableColumn, column against Column.
        /// </summary>
        public bool IsEqualTo(string table, string tableColumn, string column)
        {
            return DBSHelper.IsEqualsStringArrays(new[] { Table, TableColumn, Column }, new[] { table, tableColumn, column });
        }

        public override bool IsObjectEquals(DBObject obj)
        {
            // TableSchema and ShortName take no part, so keys that differ only there compare
            // equal.
            ForeignKey typedObj = (ForeignKey) obj;
            return Name == typedObj.Name && Table == typedObj.Table && TableColumn == typedObj.TableColumn && 
                Column == typedObj.Column && CascadeDelete == typedObj.CascadeDelete && CascadeUpdate == typedObj.CascadeUpdate;
        }

        /// <summary>
        /// The table and referenced table are upper-cased but the referenced column is not:
        /// ("Orders", "Customers", "Id") gives "FK_ORDERS_CUSTOMERS_Id".
        /// </summary>
        public static string MakeFKName(string table, string refTable, string refColumn)
        {
            return ("FK_" + table + "_" + refTable).ToUpper() + "_" + refColumn;
        }

        public static string MakeFKShortName(string name)
        {
            // Names of 64 characters or more go through U.GetShortName with limit 63. Shorter
            // names return null, which keeps GetXmlNode from writing a ShortName attribute.
            if (name.Length >= 64)
                return U.GetShortName(name, 63);
            else
                return null;
        }

        #endregion
    }
}
