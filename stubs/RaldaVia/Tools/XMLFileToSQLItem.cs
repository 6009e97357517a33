// Stands in for the framework's XML file of a file-to-SQL load (RaldaVia.Tools.XMLFileToSQLItem): a FileToSQLItem
// whose rows are read by an XSD schema (its path).
namespace RaldaVia.Tools
{
	public partial class XMLFileToSQLItem : FileToSQLItem
	{
		public XMLFileToSQLItem(string filePath, string tableName, string schemaPath, string fileName = null)
			: base(filePath, tableName, fileName)
		{
			SchemaPath = schemaPath;
		}

		public string SchemaPath { get; set; }
	}
}
