/*
 * Copies rows from a source query into a PostgreSQL table with the binary COPY protocol, as the
 * handler for the bulk-load process. Execute reads its inputs from the process data, then for each
 * queued copy item reads the target table's column types, runs the source select, builds a COPY
 * column list from the select's columns and streams the rows through an Npgsql binary importer.
 * Prepare marks the process as needing a transaction. Only the POSTGRE dialect is handled; any
 * other dialect throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using GEst.Common;
using GEst.Common.Fields;
using GEst.LogFile;
using GEst.Server.Processing;
using RaldaVia.Common;
using RaldaVia.Diagnostics;
using RaldaVia.Extensions;

namespace IXRARIX.Server.Handlers.BulkLoad
{
	class ProcedureBulkLoadHandler : BaseHandler
	{
		public static ComponentKey Key = new ComponentKey("IES", "ProcedureBulkLoadHandler");

		public ProcedureBulkLoadHandler()
		{ }

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> keys = new List<ProcessKey>();
			keys.Add(new ProcessKey("BulkLoadProcess", null));
			return keys;
		}

		public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			process.NeedTransaction = true;
		}

		public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			using (ProcessTokenProvider tokenProvider = new ProcessTokenProvider(process))
			{
				switch (GEst.Server.Configuration.SqlDialect)
				{
					case "MSSQL2000":
						throw new NotSupportedException();
					case "POSTGRE":
						{
							// Each input is read from the process data by key and cast directly,
							// so the caller must store it under this exact key and type; a missing
							// CancellationToken entry fails on the unboxing cast.
							List<DataReaderPostgreBulkCopy> dataReaderListForExecution = (List<DataReaderPostgreBulkCopy>)process.GetDataValue("DataReaderPostgreBulk");
							List<Npgsql.NpgsqlParameter> parameters = (List<Npgsql.NpgsqlParameter>)process.GetDataValue("NpgsqlParameters");
							Action<int, string> statusSender = (Action<int, string>)process.GetDataValue("StatusSenderParametr");
							IDbTransaction insertTransaction = (IDbTransaction)process.GetDataValue("ExternalForInsertsTransaction");
							CancellationToken parentToken = (CancellationToken)(process.GetDataValue("CancellationToken"));

							foreach (DataReaderPostgreBulkCopy dataReaderPostgreBulkCopy in dataReaderListForExecution)
							{
								string selectCopyCommand = string.Empty;
								Dictionary<string, string> columnNameType = new Dictionary<string, string>();

								// The select runs on the transaction returned here, while the type
								// lookup and the COPY use the external insert transaction. The out
								// argument replaces parentToken, so later calls in this iteration
								// use the token that GetTransaction supplies.
								IDbTransaction transaction = GEst.Server.Processing.ServerProcessor.GetTransaction(out parentToken);
								//Execute SELECT and CopyCommand create
								Npgsql.NpgsqlCommand selectCommand = new Npgsql.NpgsqlCommand(dataReaderPostgreBulkCopy.SelectQuery, (Npgsql.NpgsqlConnection)transaction.Connection, (Npgsql.NpgsqlTransaction)transaction);
								selectCommand.CommandTimeout = GEst.Server.Configuration.LongCommandTimeout;
								foreach (var parameter in parameters)
								{
									// An Npgsql parameter can belong to only one collection, so it
									// is detached before being added to each new select command in
									// the loop.
									parameter.Collection = null;
									selectCommand.Parameters.Add(parameter);
								}
								// limit 0 returns no rows but still exposes the table's column
								// names and PostgreSQL type names.
								Npgsql.NpgsqlCommand selectTypeCommand = new Npgsql.NpgsqlCommand($"select * from {dataReaderPostgreBulkCopy.TableSchemaName} limit 0", (Npgsql.NpgsqlConnection)insertTransaction.Connection, (Npgsql.NpgsqlTransaction)insertTransaction);
								selectTypeCommand.CommandTimeout = GEst.Server.Configuration.LongCommandTimeout;

								// Получаем типы данных 
								using (IDataReader selectTypeReader = SqlLogFile.ExecuteAndLog(selectTypeCommand, SqlCommandType.StoredProcedure, parentToken))
								{
									//getting data types
									columnNameType = PostgreTypesCollect(selectTypeReader, columnNameType);
								}

								using (IDataReader reader = SqlLogFile.ExecuteAndLog(selectCommand, SqlCommandType.StoredProcedure, parentToken))
								{
									// The COPY column list is taken from the select's columns, so
									// the select's column names must match the target table's.
									selectCopyCommand = PostgresCopyCommandCreate(reader, dataReaderPostgreBulkCopy, parentToken);

									PostgresBulkLoad(reader, selectCopyCommand, columnNameType, statusSender, dataReaderPostgreBulkCopy.RowsCount, dataReaderPostgreBulkCopy.OperationName, insertTransaction, parentToken);
								}
							}
							break;
						}
					default:
						throw new ArgumentException("Не найден подходящий диалект");
				}
			}
		}

		private void PostgresBulkLoad(IDataReader reader, string copyCommand, Dictionary<string, string> dataTypes, Action<int, string> statusSender, int rowsCopied, string operationName, IDbTransaction transaction, CancellationToken cancellationToken)
		{
			try
			{
				// Disposing the importer without Complete discards the rows written to it.
				using (var writer = ((Npgsql.NpgsqlConnection)(transaction.Connection)).BeginBinaryImport(copyCommand))
				{
					int readerIndent = 0;

					while (reader.Read())
					{
						//ставим точку отмены копирования
						cancellationToken.ThrowIfCancellationRequested();

						readerIndent++;
						writer.StartRow();

						for (int col = 0; col < reader.FieldCount; col++)
						{
							string dataType;
							// A column is written only when its name, compared exactly, is in the
							// target table's type map. The status is sent once per written column,
							// always at 60, with text such as "3 из 500" while on the third of 500
							// rows.
							if (dataTypes.TryGetValue(reader.GetName(col), out dataType))
							{
								PostgresWriteValue(writer, reader, col, dataType);

								statusSender?.Invoke(60, string.Format("Обработка данных... Копирование {0} :{1} из {2}", operationName, readerIndent, rowsCopied));

								cancellationToken.ThrowIfCancellationRequested();
							}
						}
					}
					writer.Complete();
				}
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception e)
			{
				// Other failures become a client-facing message; the original text is kept in a
				// new inner exception rather than the original object.
				throw new RaldaVia.Exceptions.ClientInformationException("Ошибка загрузки данных в БД: " + e.Message, "Загрузка файлов", GEst.Common.UI.MessageBoxIcon.Error, new Exception(e.ToString()));
			}
		}

		private static string PostgresCopyCommandCreate(IDataReader reader, DataReaderPostgreBulkCopy postgreBulkCopyData, CancellationToken cancellationToken)
		{
			StringBuilder commandBuilder = new StringBuilder();

			//Create
			commandBuilder.AppendFormat("COPY {0} (", postgreBulkCopyData.TableSchemaName);
			for (int col = 0; col < reader.FieldCount; col++)
			{
				string fieldName = reader.GetName(col);
				commandBuilder.AppendFormat("\"{0}\", ", fieldName);
			}
			// Removes the comma of the trailing ", ", so columns a and b give COPY t ("a", "b" )
			// FROM STDIN (FORMAT BINARY).
			commandBuilder.Remove(commandBuilder.Length - 2, 1);
			commandBuilder.AppendFormat(") FROM STDIN (FORMAT BINARY)");

			return commandBuilder.ToString();
		}

		private static Dictionary<string, string> PostgreTypesCollect(IDataReader reader, Dictionary<string, string> columnNameType)
		{
			for (int i = 0; i < reader.FieldCount; i++)
			{
				string columnName = reader.GetName(i);
				string dataType = reader.GetDataTypeName(i);

				columnNameType.Add(columnName, dataType);
			}

			return columnNameType;
		}

		private void PostgresWriteValue(Npgsql.NpgsqlBinaryImporter writer, IDataReader reader, int index, string dataType)
		{
			if (reader.IsDBNull(index))
			{
				writer.WriteNull();
			}
			else
			{
				// The value is written with the PostgreSQL type name read from the table, so
				// Npgsql converts it to the column's type instead of inferring one from the CLR
				// value.
				writer.Write(reader.GetValue(index), dataType);

			}
		}
	}
}
