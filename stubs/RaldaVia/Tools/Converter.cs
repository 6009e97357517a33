// Stands in for the framework's file-to-SQL converters (RaldaVia.Tools: Converter and its CSV, DBF, XLS, XLSX and XML
// kinds): each file of the settings is read into tables (XML by its XSD through a DataSet, DBF by the DBF reader,
// Excel sheets by ExcelDataReader, CSV by lines) and its rows are inserted, as text, into the table of that name in
// the target schema, on the settings' transaction; existing tables are dropped first when the settings say so.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using ExcelDataReader;
using RaldaVia.DBF;

namespace RaldaVia.Tools
{
	public partial class ConverterParam
	{
		public IDbTransaction Transaction { get; set; }
		/// <summary>MSSQL2000 or POSTGRE.</summary>
		public string SqlDialect { get; set; }
		public bool DoNotCreateTables { get; set; }
	}

	public partial class XMLConverterParam : ConverterParam
	{
		public XMLConverterParam() { }

		public XMLConverterParam(ConverterParam other) : base(other) { }

		public string CacheFileFolder { get; set; }
		public Microsoft.Data.SqlClient.SqlBulkCopyOptions BulkCopyOptions { get; set; }
	}

	public abstract partial class Converter
	{
		protected Converter(ConverterParam param)
		{
			Param = param;
		}

		public ConverterParam Param { get; private set; }

		private bool IsPostgre { get { return Param.SqlDialect == "POSTGRE"; } }

		public void Start()
		{
			foreach (var item in Param.FilePaths)
				foreach (var table in Read(item))
					Write(table, item);
		}

		/// <summary>The tables of one file (the item's TableName names the first).</summary>
		protected abstract IEnumerable<DataTable> Read(FileToSQLItem item);

		protected Encoding FileEncoding { get { return Param.DefaultEncoding ?? Encoding.UTF8; } }

		/// <summary>The first row's values become the column names.</summary>
		protected static DataTable FirstRowAsNames(DataTable table)
		{
			if (table.Rows.Count == 0)
				return table;
			for (int i = 0; i < table.Columns.Count; i++)
			{
				var name = Convert.ToString(table.Rows[0][i]);
				if (!string.IsNullOrWhiteSpace(name))
					table.Columns[i].ColumnName = name.Trim();
			}
			table.Rows.RemoveAt(0);
			return table;
		}

		private string Quote(string name)
		{
			return IsPostgre ? "\"" + name.Replace("\"", "\"\"") + "\"" : "[" + name.Replace("]", "]]") + "]";
		}

		private string FullName(string table)
		{
			var schema = Quote(string.IsNullOrEmpty(Param.SQLSchemaName) ? (IsPostgre ? "public" : "dbo") : Param.SQLSchemaName) + "." + Quote(table);
			return IsPostgre || string.IsNullOrEmpty(Param.SQLDbName) ? schema : Quote(Param.SQLDbName) + "." + schema;
		}

		private void Execute(string sql, IEnumerable<KeyValuePair<string, object>> parameters = null)
		{
			var transaction = Param.Transaction ?? throw new InvalidOperationException("Загрузка файлов идёт только в транзакции");
			using (var command = transaction.Connection.CreateCommand())
			{
				command.Transaction = transaction;
				command.CommandText = sql;
				foreach (var p in parameters ?? Enumerable.Empty<KeyValuePair<string, object>>())
				{
					var parameter = command.CreateParameter();
					parameter.ParameterName = p.Key;
					parameter.Value = p.Value ?? DBNull.Value;
					command.Parameters.Add(parameter);
				}
				command.ExecuteNonQuery();
			}
		}

		private void Write(DataTable table, FileToSQLItem item)
		{
			if (Param.FileNameColumn != null && !table.Columns.Contains(Param.FileNameColumn))
			{
				table.Columns.Add(Param.FileNameColumn);
				foreach (DataRow row in table.Rows)
					row[Param.FileNameColumn] = item.FileName;
			}
			var name = FullName(table.TableName);
			var columns = table.Columns.Cast<DataColumn>().ToList();
			if (Param.DropExistingTables)
				Execute(IsPostgre ? $"drop table if exists {name}" : $"if object_id(N'{name.Replace("'", "''")}') is not null drop table {name}");
			if (!Param.DoNotCreateTables)
			{
				var text = IsPostgre ? "text" : "nvarchar(max)";
				var definition = string.Join(", ", columns.Select(c => Quote(c.ColumnName) + " " + text + " null"));
				Execute(IsPostgre ? $"create table if not exists {name} ({definition})"
					: $"if object_id(N'{name.Replace("'", "''")}') is null create table {name} ({definition})");
			}
			var insert = $"insert into {name} ({string.Join(", ", columns.Select(c => Quote(c.ColumnName)))}) values ({string.Join(", ", columns.Select((c, i) => "@p" + i))})";
			foreach (DataRow row in table.Rows)
				Execute(insert, columns.Select((c, i) => new KeyValuePair<string, object>("@p" + i, row.IsNull(c) ? null : Convert.ToString(row[c], System.Globalization.CultureInfo.InvariantCulture))));
		}

		protected static string TableNameOf(FileToSQLItem item)
		{
			return item.TableName ?? Path.GetFileNameWithoutExtension(item.FileName ?? item.FilePath);
		}
	}

	public partial class XMLConverter : Converter
	{
		public XMLConverter(XMLConverterParam param) : base(param) { }

		protected override IEnumerable<DataTable> Read(FileToSQLItem item)
		{
			var data = new DataSet();
			var schema = (item as XMLFileToSQLItem)?.SchemaPath;
			if (!string.IsNullOrEmpty(schema))
				data.ReadXmlSchema(schema);
			data.ReadXml(item.FilePath, string.IsNullOrEmpty(schema) ? XmlReadMode.InferSchema : XmlReadMode.IgnoreSchema);
			if (item.TableName != null && data.Tables.Count == 1)
				data.Tables[0].TableName = item.TableName;
			return data.Tables.Cast<DataTable>().ToList();
		}
	}

	public partial class CSVConverter : Converter
	{
		public CSVConverter(CSVConverterParam param) : base(param) { }

		protected override IEnumerable<DataTable> Read(FileToSQLItem item)
		{
			var lines = File.ReadAllLines(item.FilePath, FileEncoding).Where(l => l.Length > 0).ToList();
			var separator = lines.Count > 0 && lines[0].Contains(";") ? ';' : ',';
			var table = new DataTable(TableNameOf(item));
			foreach (var line in lines.Skip(Param.SkipRowCount))
			{
				var values = line.Split(separator).Select(v => v.Trim().Trim('"')).ToArray();
				while (table.Columns.Count < values.Length)
					table.Columns.Add("Column" + (table.Columns.Count + 1));
				table.Rows.Add(values);
			}
			yield return ((CSVConverterParam)Param).IsFirstRowAsColumnNames ? FirstRowAsNames(table) : table;
		}
	}

	public partial class DBFConverter : Converter
	{
		public DBFConverter(DBFConverterParam param) : base(param) { }

		protected override IEnumerable<DataTable> Read(FileToSQLItem item)
		{
			var table = new DataTable(TableNameOf(item));
			using (var stream = File.OpenRead(item.FilePath))
			using (var reader = new DBFReader(stream, Param.DefaultEncoding ?? Encoding.GetEncoding(866)))
				table.Load(reader);
			yield return table;
		}
	}

	public partial class XLSConverter : Converter
	{
		public XLSConverter(XLSConverterParam param) : base(param) { }

		protected override IEnumerable<DataTable> Read(FileToSQLItem item)
		{
			var tables = new List<DataTable>();
			using (var stream = File.OpenRead(item.FilePath))
			using (var reader = ExcelReaderFactory.CreateReader(stream))
			{
				do
				{
					var table = new DataTable(tables.Count == 0 ? TableNameOf(item) : reader.Name);
					for (int skipped = 0; skipped < Param.SkipRowCount && reader.Read(); skipped++) { }
					while (reader.Read())
					{
						while (table.Columns.Count < reader.FieldCount)
							table.Columns.Add("Column" + (table.Columns.Count + 1));
						var values = new object[reader.FieldCount];
						reader.GetValues(values);
						table.Rows.Add(values);
					}
					tables.Add(((XLSConverterParam)Param).IsFirstRowAsColumnNames ? FirstRowAsNames(table) : table);
				}
				while (reader.NextResult());
			}
			return tables;
		}
	}

	public partial class XLSXConverter : XLSConverter
	{
		public XLSXConverter(XLSConverterParam param) : base(param) { }
	}
}
