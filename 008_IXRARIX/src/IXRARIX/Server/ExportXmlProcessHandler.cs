/*
 * Serves two processes: one lists the XML export definitions the current user may run, and the
 * other runs a single export into named file contents. For an export, the definition's filter and
 * parameter lexems are deserialized and filled with resolved user queries. The filter then selects
 * objects, and for each object the evaluated parameters go to the definition's stored procedure.
 * Its rows, read as JSON on PostgreSQL and as name and XML columns otherwise, become re-encoded
 * XML files, optionally zipped per object. The files are collected into a dictionary keyed by file
 * name, which becomes the process output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using IXRARIX.Entities;
using Configuration = GEst.Server.Configuration;
using IXRARIX.Entities.Common_Classes;
using System.Data;
using RaldaVia.Exceptions;
using GEst.Common.UI;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using GEst;
using GEst.Expression;
using GEst.Processes;
using GEst.Common;
using GEst.Server;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text.Json;
using System.Xml.Xsl;
using RaldaVia.Entities;
using Path = GEst.Expression.Path;

namespace IXRARIX.Server
{
	class ExportXmlProcessHandler : BaseHandler
	{
		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> ret = base.GetProcessKeys();

			ret.Add(new ProcessKey("ExportXmlDataServerProcessName"));
			ret.Add(new ProcessKey("AskExportCommandsProcessName"));

			return ret;
		}

		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case "AskExportCommandsProcessName":
					askExportsPrepare(process, processOutput);
					break;

				case "ExportXmlDataServerProcessName":
					EXPORT_XML_DATA exd = (EXPORT_XML_DATA)process.Object;
					// When no parameter dictionary is supplied, the export branch does nothing and
					// sets no output.
					Dictionary<string, ILexem> uqoParams = process.GetParameterValue("ExportXmlDataUqoParams") as Dictionary<string, ILexem>;

					process.SetProcesStatus(0, "Подготовка выгрузки XML - " + exd.Name.Value);

					if (uqoParams != null)
					{
						ILexem filterCriteria = XmlHRSerializer.ReadString(exd.FilterLexem.Value);

						UserQueryOperand.ImportResolvedUserQueries(filterCriteria, uqoParams);

						Dictionary<string, ILexem> paramCollection = new Dictionary<string, ILexem>();

						Dictionary<string, byte[]> fileCollection = new Dictionary<string, byte[]>();

						foreach (EXPORT_XML_DATA_PARAMS param in exd.ExportXmlDataParamss)
						{
							ILexem paramLexem = XmlHRSerializer.ReadString(param.ParamValue.Value);

							UserQueryOperand.ImportResolvedUserQueries(paramLexem, uqoParams);

							// The null check comes after the user queries are imported, so it
							// catches a parameter value that could not be deserialized.
							if (paramLexem == null)
							{
								throw new Exception("Лексема параметра " + param.Name.Value + " пустая!");
							}

							// Parameter names must be unique; Dictionary.Add throws on a repeated
							// name.
							paramCollection.Add(param.Name.Value, paramLexem);
						}

						int nProcess = 0;

						Query q = new Query(exd.Entities.FullName);
						q.Condition = filterCriteria;
						q.TempTableMode = true;

						QueryResult result = q.Run();

						foreach (BaseObject item in result)
						{
							nProcess++;

							// Integer percent of objects processed; for example, object 3 of 7
							// gives 300 / 7 = 42.
							int pr = (nProcess * 100) / result.Count;

							process.SetProcesStatus(pr, "{0} файлов из {1}".FormatWith(nProcess, result.Count));

							List< File> files = new List< File>();

							Dictionary<string, object> param = new Dictionary<string, object>();

							foreach (KeyValuePair<string, ILexem> item0 in paramCollection)
							{
								// A value that is an object is passed to the procedure as its
								// primary key rather than as the object itself.
								object val = Lexem.AsValue(item0.Value.Evaluate(item, null));

								if (val is IBaseObject primaryKeyHolder)
									param.Add(item0.Key, primaryKeyHolder.PrimaryKey);
								else
									param.Add(item0.Key, val);
							}

							switch (Configuration.SqlDialect)
							{
								// PostgreSQL also receives an InputOutput jsonb parameter named
								// "result", initialised to DBNull.
								case "POSTGRE":
									Npgsql.NpgsqlParameter outputJsonParam =
										new Npgsql.NpgsqlParameter("result", NpgsqlTypes.NpgsqlDbType.Jsonb);
									outputJsonParam.Direction = ParameterDirection.InputOutput;
									outputJsonParam.IsNullable = true;
									outputJsonParam.Value = DBNull.Value;
									param.Add("result", outputJsonParam);
									break;
							}

							Encoding encoding;
							// An unknown encoding name falls back to Windows-1251 and writes a
							// trace warning instead of failing the export.
							try
							{
								encoding = Encoding.GetEncoding(exd.Encoding.Value);
							}
							catch
							{
								encoding = IesConst.Encoding.Windows1251;
								var warningMessage = $"Невозможно получить кодировку {exd.Encoding.Value}. Используется стандартная кодировка 1251.";
								TraceWrapper.WriteLine(warningMessage, nameof(ExportXmlProcessHandler));
							}

							//Здесь определяем результат выполнения процедуры
							ExecStoredProcedureProcess.Create(exd.ProcedureName.Value, null, param,
								new ExecStoredProcedureProcess.ResultHandler[] { new ExecStoredProcedureProcess.ResultHandler((p, po, reader) =>
								{

									// The handler replaces files with the rows parsed from the
									// reader, using the parser that matches the configured
									// dialect.
									switch (Configuration.SqlDialect)
									{
										case "POSTGRE":
											files = ProcessPostgresResult(reader, exd.ProcedureName.Value, encoding);
											break;
										default:
											files = ProcessMsSqlResult(reader, exd.ProcedureName.Value, encoding);
											break;
									}


									return ExecStoredProcedureProcess.Next.READER_NEXT;

								}) }
							).Run();


							// An object for which the procedure returned no files is skipped with
							// a trace message, and the export continues.
							if (files.Count == 0)
							{
								TraceWrapper.WriteLine("Хранимая процедура " + exd.ProcedureName.Value + " не вернула список файлов для обработки", "Обработка результата");
								continue;
							}

							// In archive mode, the first file with null content only names the
							// archive and is removed before zipping. Without one, the first file's
							// name is used; for example, a marker "reg_01.xml" gives "reg_01.zip"
							// when no extension is set. Any further null-content file throws.
							if (!exd.IsArchive.IsNull && exd.IsArchive.Value)
							{
								// убираем файлы с пустой бинарной строкой в файле,
								// чтобы определить имя архива
								File firstFileToRemove= files.FirstOrDefault(f => f.Content == null);
								if(firstFileToRemove != null)
								{
									files.Remove(firstFileToRemove);
								}
								string fileFullName = firstFileToRemove?.Name ?? files.FirstOrDefault()?.Name;
								string fileName = System.IO.Path.GetFileNameWithoutExtension(fileFullName);
								
								if (string.IsNullOrEmpty(fileName))
								{
									throw new ClientInformationException("Не удалось определить имя архива",
										"Обработка результата",
										icon: MessageBoxIcon.Error);
								}

								FileZip fileZip = new FileZip();
								
								foreach(File file in files)
								{
									if (file.Content == null)
									{
										throw new Exception("Процедура " + exd.ProcedureName.Value + " вернула пустой xml!");
									}

									fileZip.Files.Add(file);
								}

								if(fileZip.Files.Count > 0)
								{
									if (!exd.ArchiveExtension.IsNull)
									{
										fileZip.Name = fileName + "." + exd.ArchiveExtension.Value;
									}
									else
									{
										fileZip.Name = fileName + ".zip";
									}

									// File names must be unique across all objects; a repeated
									// archive or file name throws.
									if (!fileCollection.ContainsKey(fileZip.Name))
									{
										fileCollection.Add(fileZip.Name, fileZip.GetContent());
									}
									else
									{
										throw new Exception("Процедура " + exd.ProcedureName.Value + " вернула дублирующее имя файла " + fileZip.Name);
									}
								}
							}
							else
							{
								foreach (File file in files)
								{
									if (file.Content == null)
									{
										throw new Exception("Процедура " + exd.ProcedureName.Value + " вернула пустой xml!");
									}

									if (!fileCollection.ContainsKey(file.Name))
									{
										fileCollection.Add(file.Name, file.Content);
									}
									else
									{
										throw new Exception("Процедура " + exd.ProcedureName.Value + " вернула дублирующее имя файла " + file.Name);
									}
								}
							}
						}

						// Output is only assigned after every object has been processed, so an
						// exception leaves no partial result.
						process.SetIndicationMode(true, true, true, 100, "Экспорт XML - " + exd.Name.Value);

						processOutput[process] = fileCollection;

						process.SetProcesStatus(100, "Готово...");
					}
					break;
			}
		}

		/// <summary>
		/// Runs only when the process has no object. It returns each export definition linked to
		/// any of the user's roles, once, ordered by the first role that matched it.
		/// </summary>
		private void askExportsPrepare(Process process, ProcessOutput processOutput)
		{
			IUsers user = GEst.Common.Holders.ParametersHolder.CurrentHolder.GetCurrentUser();

			if (process.Object == null)
			{
				Query q = new Query("IES.EXPORT_XML_DATA");
				q.ReturnAttributes.Add(EXPORT_XML_DATA.siaName);
				q.ReturnAttributes.Add(new Path(EXPORT_XML_DATA.sicExportXmlDataRoless, EXPORT_XML_DATA_ROLES.sipRoles));

				QueryResult qr = q.Run();

				List<EXPORT_XML_DATA> items = new List<EXPORT_XML_DATA>();
				foreach (IRole role in user.UserRoles)
				{
					foreach (BaseObject item in qr)
					{
						EXPORT_XML_DATA data = (EXPORT_XML_DATA)item;

						if (data.ExportXmlDataRoless.Where(x => ((EXPORT_XML_DATA_ROLES)x).Roles.Id == role.Id).Count() > 0)
						{
							if (!items.Contains(data))
							{
								items.Add(data);
							}
						}
					}
				}

				processOutput[process] = items;
			}
		}

		/// <summary>
		/// An empty file name yields no file and logs a warning. Non-empty XML is parsed and
		/// rewritten indented in the requested encoding. Empty XML yields a file with null content,
		/// which the caller either uses as an archive name marker or rejects.
		/// </summary>
		List< File> ProcessXmlData(string xml, string fileName, string procedureName, Encoding encoding)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				TraceWrapper.WriteLine("Процедура " + procedureName + " не вернула название xml-файла для выгрузки. Запись пропускается...", "Формирование xml-файла", LogLevel.Warning);
				return new List< File>();
			}
			else if (!string.IsNullOrEmpty(xml))
			{
				XmlDocument xmlDocument = new XmlDocument();

				xmlDocument.LoadXml(xml);

				MemoryStream ms = new MemoryStream();

				using (XmlWriter writer = XmlWriter.Create(ms, new XmlWriterSettings() { Indent = true, Encoding = encoding }))
				{
					xmlDocument.WriteTo(writer);
				}

				return new List< File>(1) { new File(fileName, ms.ToArray()) };
			}
			else
			{
				return new List< File>(1) { new File(fileName, (byte[])null) };
			}
		}

		/// <summary>
		/// Column 0 of each row must hold a JSON array of result objects; a null or empty value
		/// throws. Every array element becomes zero or one file through ProcessXmlData.
		/// </summary>
		List< File> ProcessPostgresResult(IDataReader reader, string procedureName, Encoding encoding)
		{
			List< File> result = new List< File>();
			while (reader.Read())
			{
				string json = reader.IsDBNull(0) ? null : reader.GetString(0);

				if (string.IsNullOrEmpty(json))
				{
					throw new Exception("Процедура " + procedureName + " вернула пустой json!");
				}

				List<StoredProcedureReult> spResults = JsonSerializer.Deserialize<List<StoredProcedureReult>>(json);
				foreach (StoredProcedureReult spResult in spResults)
				{
					result.AddRange(ProcessXmlData(
						spResult.XmlString,
						spResult.FileNameorPrefix,
						procedureName,
						encoding));
				}
			}

			return result;
		}

		List< File> ProcessMsSqlResult(IDataReader reader, string procedureName, Encoding encoding)
		{
			List< File> result = new List< File>();

			while (reader.Read())
			{
				string fileName, xml; // возвращается имя файла и xml+

				// With at least two columns, column 0 is the file name and column 1 the XML. With
				// a single column the name stays null, so ProcessXmlData skips that row with a
				// warning.
				if (reader.FieldCount >= 2)
				{
					fileName = reader.IsDBNull(0) ? null : reader.GetString(0);
					xml = reader.IsDBNull(1) ? null : reader.GetString(1);
				}
				else
				{
					fileName = null;
					xml = reader.IsDBNull(0) ? null : reader.GetString(0);
				}

				result.AddRange(ProcessXmlData(xml, fileName, procedureName, encoding));
			}

			return result;
		}
	}
}
