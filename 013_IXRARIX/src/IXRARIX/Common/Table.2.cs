/*
 * Builds parameterized OLE DB insert commands for a named table. Initalize runs a provider call
 * that carries the table name, then loads the table's column schema from the connection.
 * CreateParameter types and sizes each parameter from that schema, so Initalize (or the Schema
 * setter) must run before any parameter is made. InsertCommandBuilder collects column-to-parameter
 * pairs and skips null values. SaveCommand turns those pairs into one positional insert statement
 * and appends it to a caller's list.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

using GEst.Expression;

using IXRARIX.Entities;

namespace IXRARIX.Common
{
    public abstract partial class Table : TableBase
    {
        //=====================================================
        public Table(string name)
        {
            this.name = name;
        }
        //=====================================================
        public virtual void Initalize(OleDbConnection conn)
        {
            Provider<VfpProvider, OleDbConnection, OleDbCommand, OleDbDataReader>.Execute("Initalize('" + name + "')", conn);

            // The restriction array follows catalog, schema, table, column order, so only the
            // table name filters the rows and each returned row describes one column.
            schema = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, name, null });
        }
        //=====================================================
        public string TableName
        {
            get { return name; }
        }
        //=====================================================
        public DataTable Schema
        {
            get { return schema; }
            set { schema = value; }
        }
        //=====================================================
        protected InsertCommandBuilder GetBuilder()
        {
            return new InsertCommandBuilder(this);
        }

        public virtual Entities.File NewFile(FileContext context)
        {
            return (new Entities.File());
        }

        public OleDbParameter CreateParameter(string column, object value)
        {
            foreach (DataRow r in schema.Rows)
            {
                // Matching ignores case, and the first matching row wins.
                if (String.Compare((string)r["COLUMN_NAME"], column, true) == 0)
                {
                    int type = (int)r["DATA_TYPE"];
                    long size = 0;
                    // Non-character columns have a null length, which leaves size at 0.
                    if (!r.IsNull("CHARACTER_MAXIMUM_LENGTH"))
                    {
                        size = (long)r["CHARACTER_MAXIMUM_LENGTH"];
                    }
                    // DATA_TYPE already holds an OleDbType number, so it is cast directly, and the
                    // long length is narrowed to int.
                    return new OleDbParameter(column, (OleDbType)type, (int)size) { Value = value };
                }
            }
            // Thrown when no schema row matches the column name, and the message names that
            // column.
            throw new InvalidOperationException("В таблице нет поля '" + column + "'.");
        }
        //=====================================================
        public string Name { get { return name; } }

        /// <summary>
        /// Substring(2) on the four-digit current year keeps its last two digits.
        /// </summary>
        protected static string GOD { get { return DateTime.Now.Year.ToString().Substring(2); } }
        //=====================================================
        //=====================================================
        protected partial class InsertCommandBuilder : Dictionary<string, OleDbParameter>
        {
            public InsertCommandBuilder(Table table)
            {
                this.table = table;
            }

            public void Add(string column, object value)
            {
                // A null value leaves the column out of the insert entirely. Adding the same
                // column twice throws from the dictionary.
                if (value != null)
                {
                    base.Add(column, table.CreateParameter(column, value));
                }
            }

            public void Add(string column, Member.__IMember bo, Lexem lexem)
            {
                // An unwrapped null __Value becomes a plain null, so the later Add skips that
                // column.
                object val = lexem.Resolve(bo, null);
                if (val is Values.__Value)
                {
                    if (!((Values.__Value)val).IsNull)
                    {
                        val = ((Values.__Value)val).Untyped;
                    }
                    else
                    {
                        val = null;
                    }
                }
                Add(column, val);
            }

            public void Add(string column, Member.__IMember bo, Lexem lexem, object defval)
            {
                object val = lexem.Resolve(bo, null);
                if (val is Values.__Value)
                {
                    if (!((Values.__Value)val).IsNull)
                    {
                        val = ((Values.__Value)val).Untyped;
                    }
                    else
                    {
                        val = null;
                    }
                }
                // defval applies only when the resolved value is null or a null __Value. If defval
                // is also null, the column is skipped.
                Add(column, val ?? defval);
            }

            public void SaveCommand(List<OleDbCommand> commandList)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("insert into ").Append(table.Name).Append(" (");

                bool first = true;
                foreach (string column in this.Keys)
                {
                    if (!first)
                        sb.Append(",");
                    sb.Append(column);
                    first = false;
                }
                sb.Append(") values(");

                first = true;
                // Keys and Values of one unchanged dictionary enumerate in matching order, so each
                // "?" lines up with the parameter added at 149. OLE DB binds these placeholders by
                // position, not by name.
                foreach (string column in this.Keys)
                {
                    if (!first)
                        sb.Append(",");
                    sb.Append("?");
                    first = false;
                }
                sb.Append(")");

                // The command has no connection, so the caller must attach one before executing
                // it.
                OleDbCommand command = new OleDbCommand(sb.ToString());
                foreach (OleDbParameter param in this.Values)
                    command.Parameters.Add(param);

                commandList.Add(command);
            }
        }
        //=====================================================
    }
}
