/*
 * TableDefinition describes one database table by name and holds its column metadata, which
 * Initalize loads from the OleDb schema or which is assigned through Table. CreateParameter looks
 * a column up in that metadata and builds an OleDbParameter with the column's type and size, so
 * the metadata must be present before any parameter is created. ParameterSet collects such
 * parameters keyed by column name, skips null values, and turns the set into a positional insert
 * command. Derived classes fill a ParameterSet from an entity through AddParameter and then call
 * BuildInsertCommand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;

namespace Tables
{
	public abstract partial class TableDefinition : RaldaVia.Expressions.Processing.Model
	{
		/// <summary>
		/// TableName and Name both return the name given to the constructor.
		/// </summary>
		public string TableName
		{
			get
			{
				return m_sConnectionId;
			}
		}
		public DataTable Table
		{
			get
			{
				return m_dtColumns;
			}
			set
			{
				m_dtColumns = value;
			}
		}

		public TableDefinition(string name)
		{
			m_sConnectionId = name;
		}

		/// <summary>
		/// An external command is run first, with the table name placed inside the command text.
		/// The column schema is then read, with the restrictions array in OleDb order (catalog,
		/// schema, table, column), so only the table named m_sConnectionId is selected.
		/// </summary>
		public virtual void Initalize(OleDbConnection conn)
		{
			RaldaVia.Entities.ExternalCommand<RaldaVia.Entities.DataProvider, OleDbConnection, OleDbCommand, OleDbDataReader>.ExecClass("Initalize('" + m_sConnectionId + "')", conn);
			m_dtColumns = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, m_sConnectionId, null });
		}
		protected ParameterSet CreateParameters()
		{
			return new ParameterSet(this);
		}
		/// <summary>
		/// The base version returns an empty ValidationResult. Derived classes may override it.
		/// </summary>
		public virtual f66a78535f394dee8f973086ff9aeca8.ValidationResult CreateFieldMapper(__n80f474ed0ca38e45698de3c5.ValidationContext context)
		{
			return new f66a78535f394dee8f973086ff9aeca8.ValidationResult();
		}
		public OleDbParameter CreateParameter(string name, object value)
		{
			// This is a linear scan with a case-insensitive name match, and the first matching row
			// wins.
			foreach (DataRow row in m_dtColumns.Rows)
			{
				if (string.Compare((string)row["COLUMN_NAME"], name, true) == 0)
				{
					int type = (int)row["DATA_TYPE"];

					// 2. Определяю размер параметра соединения.
					long size;
					size = 0;
					// CHARACTER_MAXIMUM_LENGTH is null for non-character columns, so the size
					// stays 0. For example, a 50-character text column gives size 50, while an
					// integer column gives 0.
					if (!row.IsNull("CHARACTER_MAXIMUM_LENGTH"))
					{
						size = (long)row["CHARACTER_MAXIMUM_LENGTH"];
					}
					OleDbParameter result;
					result = new OleDbParameter(name, (OleDbType)type, (int)size);
					result.Value = value;
					
					return result;
				}
			}

			// 3. Искать то, чего нет нету.
			throw new InvalidOperationException(
				"В таблице нет поля '" + name + "'.");
		}
		public string Name
		{
			get
			{
				return m_sConnectionId;
			}
		}
		/// <summary>
		/// The result is the last two digits of the current four-digit year, taken from the local
		/// clock.
		/// </summary>
		protected static string GetShortYear
		{
			get
			{
				return DateTime.Now.Year.ToString().Substring(2);
			}
		}

		#region Защищенный класс ParameterSet

		protected partial class ParameterSet : Dictionary<string, OleDbParameter>
		{
			/// <summary>
			/// The parameters are created through the owning table's CreateParameter, so that
			/// table's columns must already be loaded.
			/// </summary>
			public ParameterSet(TableDefinition table)
			{
				m_table = table;
			}
			/// <summary>
			/// A null value adds nothing. Adding the same key twice throws from Dictionary.Add.
			/// </summary>
			public void AddIfNotNull(string key, object Value)
			{
				if (Value != null)
				{
					Add(key, m_table.CreateParameter(key, Value));
				}
			}
			public void AddParameter(string key, EntityModels.EntityInstance entity, b7d3556ee62a43bc8b398003359d1037.ItemKind lexem)
			{
				// A FieldContext is unwrapped to its value, and a null FieldContext counts as
				// null, so the column is omitted from the insert.
				object value = b7d3556ee62a43bc8b398003359d1037.ItemKind.GetValue(lexem, entity, null);
				if (value is __nbba38d68956decc36b190432.FieldContext)
				{
					if (__nbba38d68956decc36b190432.FieldContext.IsNull((__nbba38d68956decc36b190432.FieldContext)value))
					{
						value = null;
					}
					else
					{
						value = __nbba38d68956decc36b190432.FieldContext.GetValue((__nbba38d68956decc36b190432.FieldContext)value);
					}
				}
				AddIfNotNull(key, value);
			}
			public void AddParameterOrDefault(string key, EntityModels.EntityInstance entity, b7d3556ee62a43bc8b398003359d1037.ItemKind lexem, object defaultValue)
			{
				object value = b7d3556ee62a43bc8b398003359d1037.ItemKind.GetValue(lexem, entity, null);
				if (value is __nbba38d68956decc36b190432.FieldContext)
				{
					if (__nbba38d68956decc36b190432.FieldContext.IsNull((__nbba38d68956decc36b190432.FieldContext)value))
					{
						value = null;
					}
					else
					{
						value = __nbba38d68956decc36b190432.FieldContext.GetValue((__nbba38d68956decc36b190432.FieldContext)value);
					}
				}
				// A null value is replaced by defaultValue, and if defaultValue is also null the
				// column is skipped.
				AddIfNotNull(key, value ?? defaultValue);
			}
			public void BuildInsertCommand(List<OleDbCommand> result)
			{
				StringBuilder builder = new StringBuilder();

				// With the keys Code and Name on table T, this builds "insert into T (Code,Name)
				// values(?,?)". An empty set produces "insert into T () values()".
				builder.Append("insert into ");
				builder.Append(m_table.Name);
				builder.Append(" (");

				bool IsFirst = true;

				foreach (string s in Keys)
				{
					if (!IsFirst)
					{
						builder.Append(",");
					}

					builder.Append(s);

					IsFirst = false;
				}

				builder.Append(") values(");

				IsFirst = true;

				foreach (string s in Keys)
				{
					if (!IsFirst)
					{
						builder.Append(",");
					}

					builder.Append("?");

					IsFirst = false;
				}

				builder.Append(")");

				System.Data.OleDb.OleDbCommand command;
				// The command is created without a connection, so the caller must assign one
				// before executing it.
				command = new OleDbCommand(
					builder.ToString());

				// OleDb binds ? markers by position. The Keys and Values of one dictionary
				// enumerate in matching order, so each parameter lines up with its column name.
				foreach (OleDbParameter parameter in Values)
				{
					command.Parameters.Add(parameter);
				}

				// Добавить комманду.
				result.Add(command);
			}
		}

		#endregion Защищенный класс ParameterSet
	}
}
