/*
 * Imports a DBF file, supplied as a byte array, into a SQL Server table. Prepare reads the file
 * and its options from the process and hands them to BulkDBFToSql. That method opens a connection
 * and a transaction and can switch the database. It can also drop and recreate the target table
 * from the DBF field definitions. It then streams every record through SqlBulkCopy and commits.
 * getCreateTableCmd builds the DROP/CREATE script, and setDataType maps each DBF field type to a
 * SQL column type.
 */
using GEst.Parsing;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using GEst.Server;
using GEst.Common;
using System.Text;
using RaldaVia.DBF;
using RaldaVia.Common;
using System.IO;
using System.Data.Common;


namespace IXRARIX.Server
{
    class DBFLoadProcessHandler : BaseHandler
    {

        public override List<ProcessKey> GetProcessKeys()
        {
            // Keeps the keys from the base handler and adds this handler's own key.
            List<ProcessKey> list = base.GetProcessKeys();
            list.Add(new ProcessKey("DBFLoadProcess", null));
            return list;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Only DBFLoadProcess is handled; any other process name does nothing here. The
            // parameter casts throw if a value has another type, and unboxing a missing
            // DropExistingTables value to bool throws.
            if (process.Name == "DBFLoadProcess")
            {
                byte[] dbf = (byte[])process.Object;

                string database = (string)process.GetParameterValue("database");
                string tableName = (string)process.GetParameterValue("tableName");
                bool DropExistingTables = (bool)process.GetParameterValue("DropExistingTables");
                Encoding encoding = (Encoding)process.GetParameterValue("FileEncoding");
                BulkDBFToSql(dbf, database, tableName, DropExistingTables, encoding);
            }
        }


        private void BulkDBFToSql(byte[] dbf, string database, string tableName, bool DropExistingTables, Encoding encoding)
        {
            using (SqlConnection conn = new SqlConnection(GEst.Server.Configuration.ConnectionString))
            {
                conn.Open();

                // The DROP/CREATE command and the bulk copy both run in this transaction. If
                // anything throws before Commit, disposing the uncommitted transaction rolls back
                // the recreated table too.
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    if (!string.IsNullOrEmpty(database))
                    {
                        conn.ChangeDatabase(database);
                    }

                    using (MemoryStream ms = new MemoryStream(dbf))
                    {
                        using (DBFReader reader = new DBFReader(ms, encoding))
                        {
                            // When this is false, the table must already exist with columns named
                            // like the DBF fields, because the mappings below match by name.
                            if (DropExistingTables)
                            {
                                string cmdstr = getCreateTableCmd(reader, database, tableName);
                                ExecuteCommand(conn, tran, cmdstr);
                            }
                            // For example, 250 records give 2.5, so NotifyAfter becomes 2; fewer
                            // than 100 records give 0.
                            var onePercent = reader.RecordCount / 100.0;

                            // TableLock takes a bulk update lock on the destination for the whole
                            // copy instead of row locks.
                            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.TableLock, tran))
                            {
                                for (int i = 0; i < reader.Fields.Length; i++)
                                {
                                    DBFField field = reader.Fields[i];
                                    // The same name is used on both sides, so each DBF field must
                                    // have a same-named column in the destination.
                                    bulkCopy.ColumnMappings.Add(field.Name, field.Name);
                                }

                                // The name resolves in the connection's current database, which is
                                // the one chosen by ChangeDatabase above when one was given.
                                bulkCopy.DestinationTableName = string.Format("dbo.[{0}]", QuoteName(tableName));
                                // The timeout is in seconds, so int.MaxValue leaves a long import
                                // effectively without a time limit.
                                bulkCopy.BulkCopyTimeout = int.MaxValue;
                                bulkCopy.NotifyAfter = (int)onePercent;
                                // The DBFReader is used directly as the row source, so records are
                                // read from the stream as they are copied rather than loaded
                                // first.
                                bulkCopy.WriteToServer(reader);
                            }
                        }
                    }

                    tran.Commit();
                }
            }
        }

        /// <summary>
        /// Same as the parameterised overload with no parameters.
        /// </summary>
        protected static void ExecuteCommand(SqlConnection conn, SqlTransaction tran, string command)
        {
            ExecuteCommand(conn, tran, command, null);
        }
        /// <summary>
        /// This overload attaches no transaction to the command.
        /// </summary>
        protected static void ExecuteCommand(SqlConnection conn, string command)
        {
            using (SqlCommand sqlCmd = new SqlCommand(command, conn))
            {
                sqlCmd.CommandTimeout = 3600; // increase command timeout because import functions take long time
                sqlCmd.ExecuteNonQuery();
            }
        }
        protected static void ExecuteCommand(SqlConnection conn, SqlTransaction tran, string command, object[] objs)
        {

            using (SqlCommand sqlCmd = new SqlCommand(command, conn, tran))
            {
                sqlCmd.CommandTimeout = 3600; // increase command timeout because import functions take long time
                if (objs != null)
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        // Values are bound in array order as parameters named p1, p2 and so on,
                        // which the command text must use.
                        sqlCmd.Parameters.Add(Parser.Current.CreateParameter("p" + (i + 1), objs[i]));
                    }
                }
                sqlCmd.ExecuteNonQuery();
            }
        }

        private static string QuoteName(string name)
        {
            // Doubles each closing bracket so the name can sit inside [ ], for example "a]b"
            // becomes "a]]b". It does not add the brackets itself, and null stays null.
            return name == null ? null : name.Replace("]", "]]");
        }

        static string getCreateTableCmd(DBFReader reader, string SQLDbName, string tableName)
        {
            // For example, database "Sales" and table "T" give "[Sales].dbo.[T]", while an empty
            // database gives ".dbo.[T]".
            var databasePart = string.IsNullOrEmpty(SQLDbName) ? string.Empty : "[" + QuoteName(SQLDbName) + "]";
            var destinationTableName = databasePart + ".dbo.[" + QuoteName(tableName) + "]";

            StringBuilder sb = new StringBuilder();
            // The table name appears twice. Inside the N'' literal its single quotes are also
            // doubled, so "O'N]" becomes "O''N]]" there and "O'N]]" in the DROP.
            sb.AppendFormat(
                                        @"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'dbo.[{0}]') AND type in (N'U'))
                                        DROP TABLE [dbo].[{1}]", QuoteName(tableName)?.Replace("'", "''"), QuoteName(tableName)).AppendLine();
            sb.Append(@"Create table ");
            sb.Append(destinationTableName);
            sb.AppendLine("(");
            // The first column is written without a leading comma, so the reader must expose at
            // least one field or indexing fails here.
            DBFField dBFField = reader.Fields[0];

            sb.Append("\t");
            sb.Append("[");
            sb.Append(QuoteName(dBFField.Name));
            sb.Append("]");
            sb.Append(" ");
            setDataType(dBFField, sb);
            // Each later column starts on a new line with a leading comma.
            for (int i = 1; i < reader.Fields.Length; i++)
            {
                dBFField = reader.Fields[i];

                sb.Append("\n\t");
                sb.Append(", ");
                sb.Append("[");
                sb.Append(QuoteName(dBFField.Name));
                sb.Append("]");
                sb.Append(" ");
                setDataType(dBFField, sb);
            }
            sb.AppendLine(")");
            return sb.ToString();
        }

        private static void setDataType(DBFField field, StringBuilder sb)
        {
            switch (field.DataType)
            {
                case NativeDbType.Date:
                case NativeDbType.Datetime:
                    sb.Append("datetime");
                    break;
                case NativeDbType.Char:
                    sb.Append("varchar(");
                    sb.Append(field.FieldLength);
                    sb.Append(")");
                    break;
                case NativeDbType.Logical:
                    sb.Append("bit");
                    break;
                case NativeDbType.Numeric:
                    // Numeric fields shorter than 9 digits with no decimals fit in int. Otherwise
                    // precision is length plus decimals, so N(10,2) becomes decimal(12,2).
                    if (field.FieldLength < 9 && field.DecimalCount == 0)
                    {
                        sb.Append("int");
                    }
                    else
                    {
                        sb.Append("decimal(");
                        sb.Append(field.FieldLength + field.DecimalCount);
                        sb.Append(",");
                        sb.Append(field.DecimalCount);
                        sb.Append(")");
                    }
                    break;
                case NativeDbType.Float:

                    sb.Append("decimal(");
                    sb.Append(field.FieldLength + field.DecimalCount);
                    sb.Append(",");
                    sb.Append(field.DecimalCount);
                    sb.Append(")");

                    break;
                case NativeDbType.Memo:
                    sb.Append("text");
                    break;
                case NativeDbType.Integer:
                    sb.Append("bigint");
                    break;
                case NativeDbType.Double:
                    sb.Append("decimal(");
                    // Double gets four extra digits of precision, so a field with length 8 and 2
                    // decimals becomes decimal(14,2).
                    sb.Append(field.FieldLength + field.DecimalCount + 4);
                    sb.Append(",");
                    sb.Append(field.DecimalCount);
                    sb.Append(")");
                    break;
                // These types throw while the script is being built, before any command runs, so
                // the import stops and the transaction is rolled back.
                case NativeDbType.VarBinary:
                    throw new NotSupportedException();
                case NativeDbType.Byte:
                    throw new NotSupportedException();
                case NativeDbType.Binary:
                    throw new NotSupportedException();
                case NativeDbType.General:
                    throw new NotSupportedException();
                case NativeDbType.OLE:
                    throw new NotSupportedException();
                default:
                    // Any other enum value is reported with its name in the exception message.
                    throw new ArgumentException("Unknown data type " + field.DataType.ToString());
            }
        }
    }
}
