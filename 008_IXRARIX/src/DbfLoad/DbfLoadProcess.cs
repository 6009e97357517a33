/*
 * Bulk-loads a DBF file held in memory into a SQL Server table. Execute reacts only to the
 * DBFLoadProcess name, unpacks the file bytes and four parameters, and hands them to uploadDBF.
 * uploadDBF reads the file through DbfReader and streams its records with SqlBulkCopy inside one
 * transaction. When tables are to be dropped, createDroppedTableScript first builds a
 * drop-and-create script from the DBF field list, with sqlDbfType choosing each column's SQL type,
 * and that script runs in the same transaction before the copy. Table and database names are
 * bracket-quoted through escapeIdentifier.
 */
using RaldaVia.Expressions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using GEst;
using IXRARIX;
using RaldaVia.Common;
using RaldaVia.Server;

namespace DbfLoad
{
    class DbfLoadProcess : ProcessCore.ProcessHandlerBase
    {

        public override List<ProcessModel.ProcessDescriptor> GetProcessList()
        {
            List<ProcessModel.ProcessDescriptor> list = base.GetProcessList();
            list.Add(new ProcessModel.ProcessDescriptor("DBFLoadProcess", null));
            return list;
        }

        public override void Execute(Process process, ProcessOutput output)
        {
            // Any other process name falls through and does nothing.
            if (process.getProcessName() == "DBFLoadProcess")
            {
                // The casts require the input to be a byte array and each parameter to have
                // exactly the cast type; a missing DropExistingTables value throws when unboxed to
                // bool.
                byte[] buff = (byte[])process.getInputObject();
                string database = (string)process.getParameters("database");
                string tableName = (string)process.getParameters("tableName");
                bool drop = (bool)process.getParameters("DropExistingTables");
                Encoding code = (Encoding)process.getParameters("FileEncoding");

                uploadDBF(buff, database, tableName, drop, code);


            }
        }

        private void uploadDBF(byte[] data, string database, string tableName, bool dropExistingTables, Encoding fileEncoding)
        {
            // Drop, create and bulk copy all share one transaction: an exception anywhere skips
            // Commit, and disposing the uncommitted transaction rolls it back, so a failed load
            // leaves the earlier table as it was.
            using (SqlConnection con = new SqlConnection(DatabaseSettings.ConnectionString))
            {
                con.Open();
                using (SqlTransaction tr = con.BeginTransaction())
                {
                    {
                        // With no database name the connection stays on the database from the
                        // connection string.
                        if (!database.IsNullOrEmpty())
                        {
                            con.ChangeDatabase(database);

                        }
                        using (MemoryStream memStream = new MemoryStream(data))
                        using (DbfFormat.DbfReader dbf = new DbfFormat.DbfReader(memStream, fileEncoding))
                        {
                            // Without the drop flag the destination table must already exist, with
                            // columns named like the DBF fields.
                            if (dropExistingTables)
                            {
                                string table = createDroppedTableScript(dbf, database, tableName);
                                ExecuteSqlInTransaction(con, tr, table);
                            }
                            double CompleteCount = (dbf.RecordsCount / 100d);
                            using (SqlBulkCopy bcp = new SqlBulkCopy(con, SqlBulkCopyOptions.Default, tr))
                            {
                                // Columns are mapped by name, so column order in the table does
                                // not matter, but every DBF field name must match a destination
                                // column.
                                for (int i = 0; i < dbf.Fields.Length; i++)
                                {
                                    DbfModel.DbfField fld = dbf.Fields[i];
                                    bcp.ColumnMappings.Add(fld.Name, fld.Name);
                                }
                                bcp.DestinationTableName = $"dbo.[{escapeIdentifier(tableName)}]";
                                // Int32.MaxValue seconds in effect removes the timeout for large
                                // files.
                                bcp.BulkCopyTimeout = Int32.MaxValue;
                                bcp.NotifyAfter = (int)CompleteCount;
                                // The DbfReader itself is the row source for the copy.
                                bcp.WriteToServer(dbf);
                            }
                        }

                        tr.Commit();
                    }
                }
            }


        }


        /// <summary>
        /// Passes a null value array, which ExecuteParameterizedSql treats as no parameters.
        /// </summary>
        static protected void ExecuteSqlInTransaction(SqlConnection connection, SqlTransaction tr, string query)
        {
            ExecuteParameterizedSql(connection, tr, query, null);
        }

        /// <summary>
        /// Unlike the other helpers, this one takes no transaction; 3600 seconds is one hour.
        /// </summary>
        static protected void ExecuteSqlCommand(SqlConnection connection, string query)
        {
            using (SqlCommand cmd = new SqlCommand(query, connection))
            {
                cmd.CommandTimeout = 3600;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Values are bound in order under the names p1, p2 and so on, so the query text must use
        /// those names; a null array adds no parameters.
        /// </summary>
        static protected void ExecuteParameterizedSql(SqlConnection connection, SqlTransaction tr, string query, params object[] values)
        {
            using (SqlCommand cmd = new SqlCommand(query, connection, tr))
            {

                cmd.CommandTimeout = 3600;
                if (values != null)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        cmd.Parameters.Add(DBController.getInstance().createParameter($"p{(i + 1)}", values[i]));
                    }
                }

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Doubles every closing bracket so the name stays a single bracket-quoted identifier, e.g.
        /// a]b becomes a]]b; null yields an empty string.
        /// </summary>
        private static string escapeIdentifier(string name)
        {
            return (name ?? string.Empty).Replace("]", "]]");
        }

        /// <summary>
        /// Needs at least one field, because Fields[0] is read unconditionally and an empty array
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static String createDroppedTableScript(DbfFormat.DbfReader dbf, string db, string tableName)
        {
            string table = escapeIdentifier(tableName);
            string type;
            type = db.IsNullOrEmpty() ? $".dbo.[{table}]" : $"[{escapeIdentifier(db)}].dbo.[{table}]";

            StringBuilder result = new StringBuilder();
            // In the existence check the name sits inside an N'...' string literal, so its single
            // quotes are doubled as well ({1}); the DROP uses only the bracket-escaped name ({0}).
            result.AppendFormat(@"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'dbo.[{1}]') AND type in (N'U'))
                                        DROP TABLE [dbo].[{0}]", table, table.Replace("'", "''"));
            result.Append("Create table ");
            result.Append(type);
            result.Append("(");
            // The first column is written without a comma and each later one gets a leading comma,
            // giving a list like [A] int, [B] varchar(10).
            DbfModel.DbfField field = dbf.Fields[0];
            {
                result.Append("\t");
                result.Append("[");
                result.Append(escapeIdentifier(field.Name));
                result.Append("]");
                result.Append(" ");
                sqlDbfType(field, result);
            }

            for (int i = 1; i < dbf.Fields.Length; i++)
            {
                field = dbf.Fields[i];
                result.Append("\n\t");
                result.Append(", ");
                result.Append("[");
                result.Append(escapeIdentifier(field.Name));
                result.Append("]");
                result.Append(" ");
                sqlDbfType(field, result);
            }

            result.Append(")");
            return result.ToString();
        }

        private static void sqlDbfType(DbfModel.DbfField field, StringBuilder sb)
        {
            // When the drop flag is set, an unsupported type throws here, before any SQL is sent.
            switch (field.Type)
            {
                case DbfTypes.DbfFieldType.Date:
                case DbfTypes.DbfFieldType.DateTime:
                    sb.Append("datetime");
                    break;
                case DbfTypes.DbfFieldType.Character:
                    sb.Append("varchar(");
                    sb.Append(field.Length);
                    sb.Append(")");
                    break;
                case DbfTypes.DbfFieldType.Logical:
                    sb.Append("bit");
                    break;
                case DbfTypes.DbfFieldType.Number:
                    // Numbers under 9 digits with no decimals become int: Length 5, Decimal 0
                    // gives int, while Length 10, Decimal 2 gives decimal(12,2).
                    if (field.Length < 9 && field.Decimal == 0)
                    {
                        sb.Append("int");
                    }
                    else
                    {
                        sb.Append("decimal(");
                        sb.Append(field.Length + field.Decimal);
                        sb.Append(",");
                        sb.Append(field.Decimal);
                        sb.Append(")");
                    }
                    break;
                case DbfTypes.DbfFieldType.Float:
                    sb.Append("decimal(");
                    sb.Append(field.Length + field.Decimal);
                    sb.Append(",");
                    sb.Append(field.Decimal);
                    sb.Append(")");
                    break;
                case DbfTypes.DbfFieldType.Memo:
                    sb.Append("text");
                    break;
                case DbfTypes.DbfFieldType.Integer:
                    sb.Append("bigint");
                    break;
                // Currency gets four extra precision digits: Length 8, Decimal 4 gives
                // decimal(16,4).
                case DbfTypes.DbfFieldType.Currency:
                    sb.Append("decimal(");
                    sb.Append(field.Length + field.Decimal + 4);
                    sb.Append(",");
                    sb.Append(field.Decimal);
                    sb.Append(")");
                    break;
                // These five types have no column mapping and stop the load.
                case DbfTypes.DbfFieldType.Auto_Increment:
                    throw new NotSupportedException();
                case DbfTypes.DbfFieldType.Timestamp:
                    throw new NotSupportedException();
                case DbfTypes.DbfFieldType.Binary:
                    throw new NotSupportedException();
                case DbfTypes.DbfFieldType.Blob:
                    throw new NotSupportedException();
                case DbfTypes.DbfFieldType.Double:
                    throw new NotSupportedException();
                default:
                    throw new ArgumentException($"Unknown data type {field.Type}");
            }
        }
    }
}
