/*
 * Describes one target table for OLE DB inserts. Initalize runs the provider-side Initalize call
 * and caches the table's column schema. InsertCommandBuilder collects column/value pairs and turns
 * them into one parameterized INSERT, typing every parameter from that cached schema through
 * CreateParameter. Initalize or a Schema assignment therefore has to come before any Add on a
 * builder.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Collections.Generic;
using PriteTra.Common;
using PriteTra.Entities;
using PriteTra.Expression;
using PriteTra.Expression.sc;
using PriteTra.Expression.v2;
using PriteTra.Parser;
using PriteTra.QSelect;
using PriteTra.Data;
using System.Linq;
using RaldaVia.Entities.Interfaces;

namespace IXRARIX.Common
{
    public abstract partial class Table : IDocOwnerObject
    {
        public string TableName { get { return this.name; } }
        public DataTable Schema { get { return this.schema; } set { this.schema = value; } }

        public Table(string name)
        {
            this.name = name;
        }

        public virtual void Initalize(OleDbConnection conn)
        {
            Provider<VfpProvider, OleDbConnection, OleDbCommand, OleDbDataReader>.Execute(("Initalize('" + this.name + "')"), conn);
            // The restriction array follows the OLE DB Columns order of catalog, schema, table and
            // column, so only the table name filters.
            schema = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new Object[] { null, null, name, null });
        }

        protected InsertCommandBuilder GetBuilder()
        {
            return new InsertCommandBuilder(this);
        }

        public virtual ProcessCollector GetRequiredAttributes(EntityContext context)
        {
            return new ProcessCollector();
        }

        

        protected partial class InsertCommandBuilder : Dictionary<string, OleDbParameter>
        {

            public InsertCommandBuilder(Table table)
            {
                this.table = table;
            }

            /// <summary>
            /// A null value is dropped, leaving that column out of the INSERT. A repeated column
            /// name throws from Dictionary.Add.
            /// </summary>
            public void Add(string column, Object value)
            {
                if (value != null)
                {
                    base.Add(column, table.CreateParameter(column, value));
                }
            }

            /// <summary>
            /// The lexem is evaluated on bo with no parameters. A Value wrapper is unwrapped, and a
            /// null Value becomes null, which the plain Add then skips.
            /// </summary>
            public void Add(string column, A_Entities bo, Lexem lexem)
            {
                object val = lexem.Evaluate(bo, null);

                if (val is Value)
                {
                    if (!((Value)val).IsNull)
                    {
                        val = ((Value)val).Value;
                    }
                    else
                    {
                        val = null;
                    }
                }

                Add(column, val);
            }

            /// <summary>
            /// Unwraps the result the same way, but replaces a null result with defval; the column
            /// is skipped only when defval is null too.
            /// </summary>
            public void Add(string column, A_Entities bo, Lexem lexem, object defval)
            {
                object val = lexem.Evaluate(bo, null);

                if (val is Value)
                {
                    if (!((Value)val).IsNull)
                    {
                        val = ((Value)val).Value;
                    }
                    else
                    {
                        val = null;
                    }
                }
                Add(column, val ?? defval);
            }
            
            /// <summary>
            /// Column names and ? placeholders come from Keys, and parameters come from Values in
            /// the same enumeration order, which OLE DB positional binding relies on. For example,
            /// ID=1 and NAME='x' give insert into T (ID,NAME) values(?,?). An OleDbParameter can
            /// belong to only one command, so a builder is saved once.
            /// </summary>
            public void SaveCommand(List<System.Data.OleDb.OleDbCommand> commandList)
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("insert into ").Append(this.table.Name).Append(" (");
                bool first = true;
                foreach (string key in this.Keys)
                {
                    if (!first)
                    {
                        sql.Append(",");
                    }
                    sql.Append(key);
                    first = false;
                }
                sql.Append(") values(");
                first = true;
                foreach (string key in this.Keys)
                {
                    if (!first)
                    {
                        sql.Append(",");
                    }
                    sql.Append("?");
                    first = false;
                }
                sql.Append(")");
                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql.ToString());
                foreach (OleDbParameter p in this.Values)
                {
                    cmd.Parameters.Add(p);
                }
                commandList.Add(cmd);
            }
        }

        /// <summary>
        /// Columns are matched case-insensitively. DATA_TYPE gives the OleDbType, and
        /// CHARACTER_MAXIMUM_LENGTH gives the size, which is 0 when that field is null. An unknown
        /// column throws InvalidOperationException.
        /// </summary>
        public OleDbParameter CreateParameter(string column, Object value)
        {
            foreach (DataRow row in this.schema.Rows)
            {
                if (string.Compare((string)row["COLUMN_NAME"], column, true) == 0)
                {
                    int type = (int)row["DATA_TYPE"];
                    long length = 0;
                    if (!row.IsNull("CHARACTER_MAXIMUM_LENGTH"))
                    {
                        length = (long)row["CHARACTER_MAXIMUM_LENGTH"];
                    }

                    return new OleDbParameter(column, (OleDbType)type, (int)length) { Value = value };
                }
            }
            throw new InvalidOperationException("В таблице нет поля '" + column + "'.");
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Returns the current local year as a string without its first two characters.
        /// </summary>
        protected static string GOD
        {
            get { return DateTime.Now.Year.ToString().Substring(2); }
        }
    }
}
