
/*
 * Exports MTR invoice records to GIS as zip archives. Prepare queries MTR_SCHET_LPU records
 * matching the process condition and calls BuildUnloadArchive for each one. The archives collect
 * in a dictionary keyed by zip name, which is finally placed in the process output.
 * BuildUnloadArchive either reuses the record's stored zip when the flag is "Again", or runs a
 * stored procedure, re-serialises each returned XML as Windows-1251 bytes, zips them and saves the
 * zip back on the record. A zip name that repeats across records throws and stops the whole run.
 */
namespace IXRARIX.Server.Handlers
{
	using System;
	using System.Xml;
	using System.Text;
	using System.IO;
	using System.IO.Compression;
	using System.Data;
	using System.Threading;
	using System.Collections.Generic;
	using IXRARIX.Entities;
	using RaldaVia.Common;
	using RaldaVia.Entities;
	using RaldaVia.Expressions;
	using GEst.Expression;
	using GEst.LogFile;
	using GEst.Parsing;

	/// <summary>Выгрузка счетов МТР от МО в ГИС</summary>
	class UnloadSchetToGISProcessHandler : BaseHandler
	{
		/// <summary>Список обрабатываемых событий</summary>
		public override List<ProcessKey> GetProcessKeys()
		{
			var result = base.GetProcessKeys();

			// The key is registered without an object type; Prepare checks the process name
			// itself.
			result.Add(new ProcessKey("UnloadSchetToGISProcess", null));

			return result;
		}

		/// <summary>Выгрузка счетов МТР от МО в ГИС</summary>
		/// <param name="process">Информация о процессе, в контексте которого произошло событие</param>
		/// <param name="output">Внутреннее состояние процесса, в котором произошло событие</param>
		public override void Prepare(Process process, ProcessOutput output)
		{
			if (process.Name != "UnloadSchetToGISProcess")
				return;
			// The process object must be a Lexem used as the query condition; otherwise Prepare
			// leaves the output unset.
			if (!(process.Object is Lexem list))
				return;
			var zipChildFilesData = new Dictionary<string, byte[]>();
			// This parameter is passed to BuildUnloadArchive as its flag, where "Again" selects
			// reuse of stored files.
			var zipfilename = process.GetParameterValue("UnloadSchetToGISResult") as string;
			process.SetProcesStatus(0, "Подготовка выгрузки МТР от МО в ГИС");

			var totalFiles = 0;
			var attrs = new PathsCollection();
			// Requests the name of the linked unloaded file, which the reuse branch reads to build
			// the zip name.
			attrs.Add(new GEst.Expression.Path(new ILexem[]
			{
				MTR_SCHET_LPU.sipUnloadedFileToGIS, FILE.siaName
			}));
			var query = new Query("IES.MTR_SCHET_LPU")
			{
				Condition = list
			};
			query.IsolationLevel = IsolationLevel.Snapshot;
			query.ReturnAttributes = attrs;
			var mtrSchet = query.Run();
			foreach (MTR_SCHET_LPU schet in mtrSchet)
			{
				totalFiles++;
				// Integer percentage of records processed; 3 of 4 gives 75, and 1 of 3 truncates
				// to 33.
				int percent = totalFiles * 100 / mtrSchet.Count;
				process.SetProcesStatus(percent, $"{totalFiles} файлов из {mtrSchet.Count}");
				BuildUnloadArchive(schet, zipChildFilesData, zipfilename);
			}

			process.SetIndicationMode(true, true, true, 100, "Выгрузка МТР от МО в ГИС");
			// The dictionary stays empty if no record produced a file.
			output[process] = zipChildFilesData;
			process.SetProcesStatus(100,"Готово...");
		}
		public static void BuildUnloadArchive(MTR_SCHET_LPU schet, Dictionary<string, byte[]> dictionary, string flag = null)
		{
			// With flag "Again" and a file already saved, the stored zip is sent as it is and
			// the procedure is not run.
			if (schet.UnloadedFileToGIS != null && flag == "Again")
			{
				// The zip name is built from the stored file's name through
				// FormatMtrOtMoGISFilenameToXmlFilename, dropping the extension and appending
				// ".zip".
				var file = System.IO.Path.GetFileNameWithoutExtension(
					MTR_SCHET_LPU.FormatMtrOtMoGISFilenameToXmlFilename(schet.UnloadedFileToGIS.Name.Value));

				if (!dictionary.ContainsKey(file + ".zip"))
					dictionary.Add(file + ".zip", schet.UnloadedFileToGIS.Content.Value);
				else
					throw new Exception("Процедура выгрузки МТР от МО в ГИС вернула дублирующее имя файла " + file + ".zip");
			}
			else
			{
				List<object> xmlList = new List<object>();
				// The procedure runs on its own connection and transaction, committed only after
				// the reader is fully consumed.
				using (var conn = Parser.Current.GetOpenedConnection())
				{
					using (var tr = conn.BeginTransaction())
					{
						using (var cmd = Parser.Current.GetCommand())
						{
							cmd.Transaction = tr;
							cmd.Connection = tr.Connection;
							cmd.CommandText =
								SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_GetSchetMtrOtMoGIS_Main");
							cmd.CommandType = CommandType.StoredProcedure;
							// ADO.NET counts this timeout in seconds, so the procedure may run for
							// up to 6000 seconds.
							cmd.CommandTimeout = 6000;
							cmd.Parameters.Add(Parser.Current.CreateParameter("SchetID", schet.PrimaryKey));
							using (var reader = SqlLogFile.ExecuteAndLog(cmd, SqlCommandType.Execute, CancellationToken.None))
							{
								while (reader.Read())
								{
									// Column 0 is the file name and column 1 the XML; rows with an
									// empty name are skipped, while a named row with empty XML
									// throws.
									var filename = reader[0] as string;
									var xml = reader[1] as string;
									if (!string.IsNullOrEmpty(filename))
									{
										if (string.IsNullOrEmpty(xml))
											throw new Exception("Процедура выгрузки МТР от МО в ГИС вернула пустой xml!");
										var doc = new XmlDocument();
										// Parsing first means malformed XML throws here instead of
										// being zipped.
										doc.LoadXml(xml);

										var sb = new StringBuilder();
										// The document is written back out without an XML
										// declaration before being encoded to Windows-1251 bytes.
										using (var xmlWriter = XmlWriter.Create(sb, new XmlWriterSettings()
										{
											OmitXmlDeclaration = true,
											Encoding = Encoding.GetEncoding(1251)
										}))
										{
											doc.Save(xmlWriter);
										}

										var memoryFile = new IXRARIX.Server.File(filename, Encoding.GetEncoding("Windows-1251").GetBytes(sb.ToString()));
										xmlList.Add(memoryFile);
									}
								}

								reader.Close();
							}
						}
						tr.Commit();
					}
				}

				var allxmllist = new FileZip();
				foreach (var item in xmlList)
				{
					allxmllist.Files.Add(((IXRARIX.Server.File)item));
				}

				// With no files nothing is added or saved, and the record keeps its previous link.
				if (xmlList.Count == 0) return;
				// The archive takes the first file's name, so "ABC.xml" yields "ABC.zip".
				allxmllist.Name = System.IO.Path.GetFileNameWithoutExtension(allxmllist.Files[0].Name) + ".zip";
				if (!dictionary.ContainsKey(allxmllist.Name))
					dictionary.Add(allxmllist.Name, allxmllist.GetContent());
				else
					throw new Exception("Процедура выгрузки МТР от МО в ГИС вернула дублирующее имя файла " + allxmllist.Name);

				// The result is saved as a new file with the new name and zip content, so a
				// later "Again" run can reuse it.
				var file2 = FILE.GetInstance(true);
				file2.Name.Value = allxmllist.Name;
				file2.SetContent(allxmllist.GetContent());
				// Replaces the record's previous link with the new file; this Save runs after the
				// procedure's transaction has already committed.
				schet.UnloadedFileToGIS = file2;
				schet.Save();
			}
		}
	}
}
