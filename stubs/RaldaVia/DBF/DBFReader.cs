// Stands in for the framework's DBF reader (RaldaVia.DBF): reads a dBASE/FoxPro table from a stream, its
// field descriptors and its records (deleted ones left out), and hands the records on as a data reader,
// as SqlBulkCopy takes them. Character data is read in the encoding given; memo files are not read.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace RaldaVia.DBF
{
	/// <summary>Field types by their letter in the field descriptor.</summary>
	public enum NativeDbType : byte
	{
		Char = (byte)'C',
		Numeric = (byte)'N',
		Float = (byte)'F',
		Date = (byte)'D',
		Datetime = (byte)'T',
		Logical = (byte)'L',
		Memo = (byte)'M',
		Integer = (byte)'I',
		Double = (byte)'B',
		General = (byte)'G',
		OLE = (byte)'P',
		Binary = (byte)'W',
		VarBinary = (byte)'Q',
		Byte = (byte)'Y'
	}

	public partial class DBFField
	{
		public string Name { get; set; }
		public NativeDbType DataType { get; set; }
		public int FieldLength { get; set; }
		public int DecimalCount { get; set; }
	}

	public partial class DBFReader : IDataReader
	{
		private readonly DataTable table = new DataTable();
		private readonly IDataReader records;

		public DBFReader(Stream stream, Encoding encoding)
		{
			var reader = new BinaryReader(stream);
			byte[] header = reader.ReadBytes(32);
			RecordCount = BitConverter.ToInt32(header, 4);
			int headerLength = BitConverter.ToInt16(header, 8);
			int recordLength = BitConverter.ToInt16(header, 10);
			Fields = Enumerable.Range(0, (headerLength - 33) / 32).Select(i => reader.ReadBytes(32)).TakeWhile(d => d[0] != 0x0D)
				.Select(d => new DBFField { Name = Encoding.ASCII.GetString(d, 0, 11).TrimEnd('\0', ' '), DataType = (NativeDbType)d[11], FieldLength = d[16], DecimalCount = d[17] })
				.ToArray();
			foreach (var field in Fields)
				table.Columns.Add(field.Name, typeof(object));
			stream.Position = headerLength;
			for (int r = 0; r < RecordCount; r++)
			{
				byte[] record = reader.ReadBytes(recordLength);
				if (record.Length < recordLength || record[0] == (byte)'*')
					continue;
				int offset = 1;
				var row = table.NewRow();
				for (int i = 0; i < Fields.Length; i++)
				{
					row[i] = Read(Fields[i], record, offset, encoding) ?? DBNull.Value;
					offset += Fields[i].FieldLength;
				}
				table.Rows.Add(row);
			}
			records = table.CreateDataReader();
		}

		public int RecordCount { get; }

		public DBFField[] Fields { get; }

		private static object Read(DBFField field, byte[] record, int offset, Encoding encoding)
		{
			string text = encoding.GetString(record, offset, field.FieldLength).Trim('\0', ' ');
			switch (field.DataType)
			{
				case NativeDbType.Char:
				case NativeDbType.Memo:
					return text;
				case NativeDbType.Numeric:
				case NativeDbType.Float:
					return text.Length == 0 ? null : decimal.Parse(text, CultureInfo.InvariantCulture);
				case NativeDbType.Date:
					return text.Length == 0 ? null : DateTime.ParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture);
				case NativeDbType.Logical:
					return "TtYy".Contains(text) && text.Length == 1 ? true : "FfNn".Contains(text) && text.Length == 1 ? false : null;
				case NativeDbType.Integer:
					return BitConverter.ToInt32(record, offset);
				case NativeDbType.Double:
					return BitConverter.ToDouble(record, offset);
				case NativeDbType.Datetime:
					int day = BitConverter.ToInt32(record, offset);
					return day == 0 ? null : new DateTime(1, 1, 1).AddDays(day - 1721426).AddMilliseconds(BitConverter.ToInt32(record, offset + 4));
				default:
					return record.Skip(offset).Take(field.FieldLength).ToArray();
			}
		}

		public object this[int i] { get { return records[i]; } }
		public object this[string name] { get { return records[name]; } }
		public int Depth { get { return records.Depth; } }
		public bool IsClosed { get { return records.IsClosed; } }
		public int RecordsAffected { get { return records.RecordsAffected; } }
		public int FieldCount { get { return records.FieldCount; } }
		public void Close() { records.Close(); }
		public void Dispose() { records.Dispose(); table.Dispose(); }
		public bool GetBoolean(int i) { return records.GetBoolean(i); }
		public byte GetByte(int i) { return records.GetByte(i); }
		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { return records.GetBytes(i, fieldOffset, buffer, bufferoffset, length); }
		public char GetChar(int i) { return records.GetChar(i); }
		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { return records.GetChars(i, fieldoffset, buffer, bufferoffset, length); }
		public IDataReader GetData(int i) { return records.GetData(i); }
		public string GetDataTypeName(int i) { return records.GetDataTypeName(i); }
		public DateTime GetDateTime(int i) { return records.GetDateTime(i); }
		public decimal GetDecimal(int i) { return records.GetDecimal(i); }
		public double GetDouble(int i) { return records.GetDouble(i); }
		public Type GetFieldType(int i) { return records.GetFieldType(i); }
		public float GetFloat(int i) { return records.GetFloat(i); }
		public Guid GetGuid(int i) { return records.GetGuid(i); }
		public short GetInt16(int i) { return records.GetInt16(i); }
		public int GetInt32(int i) { return records.GetInt32(i); }
		public long GetInt64(int i) { return records.GetInt64(i); }
		public string GetName(int i) { return records.GetName(i); }
		public int GetOrdinal(string name) { return records.GetOrdinal(name); }
		public DataTable GetSchemaTable() { return records.GetSchemaTable(); }
		public string GetString(int i) { return records.GetString(i); }
		public object GetValue(int i) { return records.GetValue(i); }
		public int GetValues(object[] values) { return records.GetValues(values); }
		public bool IsDBNull(int i) { return records.IsDBNull(i); }
		public bool NextResult() { return records.NextResult(); }
		public bool Read() { return records.Read(); }
	}
}
