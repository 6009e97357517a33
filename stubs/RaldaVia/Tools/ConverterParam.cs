// Stands in for the framework's file-to-SQL load settings (RaldaVia.Tools: ConverterParam and its CSV, DBF and
// XLS kinds, FileToSQLItem): what a load of data files into database tables is told — the files and their
// tables, the target database and schema, bulk or row by row, the text encoding.
using System.Collections.Generic;
using System.Text;

namespace RaldaVia.Tools
{
	/// <summary>One data file of a load: where it lies, the table it goes to and its original name.</summary>
	public partial class FileToSQLItem
	{
		public FileToSQLItem(string filePath, string tableName, string fileName)
		{
			FilePath = filePath;
			TableName = tableName;
			FileName = fileName;
		}

		/// <summary>The file read (a temporary file is made when none is given).</summary>
		public string FilePath { get; set; }

		public string TableName { get; set; }

		/// <summary>The name the file came with (written to FileNameColumn).</summary>
		public string FileName { get; set; }
	}

	public partial class ConverterParam
	{
		public ConverterParam()
		{
		}

		/// <summary>The same settings for another kind of file.</summary>
		public ConverterParam(ConverterParam other)
		{
			IsBulkLoad = other.IsBulkLoad;
			DetectColumnTypes = other.DetectColumnTypes;
			DefaultEncoding = other.DefaultEncoding;
			SQLDbName = other.SQLDbName;
			SQLSchemaName = other.SQLSchemaName;
			DropExistingTables = other.DropExistingTables;
			FileNameColumn = other.FileNameColumn;
			FilePaths = other.FilePaths;
			SkipRowCount = other.SkipRowCount;
			IsFirstRowAsColumnNames = other.IsFirstRowAsColumnNames;
		}

		public bool IsBulkLoad { get; set; }
		public bool DetectColumnTypes { get; set; }
		public Encoding DefaultEncoding { get; set; }
		public string SQLDbName { get; set; }
		public string SQLSchemaName { get; set; }
		public bool DropExistingTables { get; set; }
		/// <summary>Column that receives each row's file name (none when null).</summary>
		public string FileNameColumn { get; set; }
		public IList<FileToSQLItem> FilePaths { get; set; } = new List<FileToSQLItem>();
		/// <summary>Rows skipped at the top of a CSV or a sheet, before the column names.</summary>
		public int SkipRowCount { get; set; }
		public bool IsFirstRowAsColumnNames { get; set; }
	}

	public partial class CSVConverterParam : ConverterParam
	{
		public CSVConverterParam() { }

		public CSVConverterParam(ConverterParam other) : base(other) { }
	}

	public partial class DBFConverterParam : ConverterParam
	{
		public DBFConverterParam() { }

		public DBFConverterParam(ConverterParam other) : base(other) { }
	}

	public partial class XLSConverterParam : ConverterParam
	{
		public XLSConverterParam() { }

		public XLSConverterParam(ConverterParam other) : base(other) { }
	}
}
