/*
 * Exports and imports FRZL exchange files for PROCESS_OBJECT_SCHET objects through a directory.
 * Prepare only flags both processes as transactional, and Execute does the work. Export runs
 * sp_ExportFrzlForDirectory for the object's SchetID, then zips the returned XML under the
 * returned file name. It writes the archive to the FrzlExportDirectory parameter and outputs the
 * archive name. Import reads a named archive from FrzlImportDirectory, unpacks it and passes each
 * XML document to sp_ImportFrzlForDirectory.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

using System.ServiceModel;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using GEst.Processes;
using Npgsql;
using System.IO;
using Path = System.IO.Path;
using RaldaVia.Tools;

namespace IXRARIX.Server
{
	/// <summary>
	/// Основной обработчик для работ с ФРЗЛ
	/// </summary>
	internal sealed class FrzlTemporaryProcessHandler : BaseHandler
	{ 
		#region Public constants

		/// <summary>
		/// Процесс обработки запроса на экспорт друнига (хранимки) в файл XML в папке
		/// </summary>
		public const string FrzlExportXml = "FrzlExportXmlProcess";

		/// <summary>
		/// Процесс обработки запроса на импорт данных из очереди из файла XML в папке как в ДРУНИГ
		/// </summary>
		public const string FrzlImportXml = "FrzlImportXmlProcess";

		#endregion

		#region Члены BaseHandler

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> lst = base.GetProcessKeys();

			lst.Add(new ProcessKey(FrzlExportXml, "IES.PROCESS_OBJECT_SCHET"));
			lst.Add(new ProcessKey(FrzlImportXml, "IES.PROCESS_OBJECT_SCHET"));

			return lst;
		}

		public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case FrzlExportXml:
					{
						if (process.Object is PROCESS_OBJECT_SCHET)
						{
							// Only the transaction flag is set here; the export and import work
							// itself runs in Execute.
							process.NeedTransaction = true;
						}
					}
					break;

				case FrzlImportXml:
					{
						if (process.Object is PROCESS_OBJECT_SCHET)
						{
							process.NeedTransaction = true;
						}
					}
					break;
			}
		}

		public override void Execute(RaldaVia.Common.Process process, ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case FrzlExportXml:
					{
						if (process.Object is PROCESS_OBJECT_SCHET)
						{
							PROCESS_OBJECT_SCHET po = process.Object as PROCESS_OBJECT_SCHET;

							string directory = (string)process.GetParameterValue("FrzlExportDirectory");

							string fileName = string.Empty; //out parameter
							string xml = string.Empty; //out parameter
							Hashtable hashTable = new Hashtable();
							hashTable.Add("SchetID", po.Schet.SchetID.Value);

							RaldaVia.Common.Process saveProcess = ExecStoredProcedureProcess.Create("sp_ExportFrzlForDirectory", null, hashTable,
								new ExecStoredProcedureProcess.ResultHandler[] { new ExecStoredProcedureProcess.ResultHandler((p, po1, reader) =>
								{
									// Only the first row is read. If the procedure returns no
									// rows, fileName and xml stay empty, and a DBNull column
									// becomes null through the as cast.
									if (reader.Read())
									{
										fileName = reader.GetValue(0) as string;
										xml = reader.GetValue(1) as string;
									}
									return ExecStoredProcedureProcess.Next.Continue;
								}) }
								);

							saveProcess.Run();

							// The export directory is created on demand, parents included, as
							// Directory.CreateDirectory does.
							if (!Directory.Exists(directory))
							{
								Directory.CreateDirectory(directory);
							}

							FileZip fiz = new FileZip();

							fiz.Files.Add(new File(fileName, System.Text.Encoding.UTF8.GetBytes(xml)));

							// The archive takes the XML file's base name with a ZIP extension,
							// e.g. "list.xml" becomes "list.ZIP", while the entry inside keeps its
							// original name.
							string newFile = Path.GetFileNameWithoutExtension(fileName) + "." + "ZIP";
							fiz.Name = newFile;

							System.IO.File.WriteAllBytes(Path.Combine(directory, newFile), fiz.GetContent());

							// The output is the archive file name alone, not its full path.
							processOutput[process] = newFile;
						}
					}
					break;

				case FrzlImportXml:
					{
						if (process.Object is PROCESS_OBJECT_SCHET po)
						{
							string inputDirectory = (string)process.GetParameterValue("FrzlImportDirectory");
							string fileName = (string)process.GetParameterValue("FrzlFilePath");

							if (Directory.Exists(inputDirectory))
							{
								string filePath = Path.Combine(inputDirectory, fileName);
								// The file name comes from a parameter, so the combined path must
								// resolve under the import directory before it is read.
								if (IsInsideDirectory(inputDirectory, filePath) && System.IO.File.Exists(filePath))
								{
									byte[] result = System.IO.File.ReadAllBytes(filePath);

									// Each unpacked entry is handled in turn, with its own stored
									// procedure run carrying the root element's outer XML as the
									// Xml parameter.
									Dictionary<string, string> filesWithXml = UnZipFilesProcess.Run(result);
									foreach (KeyValuePair<string, string> item in filesWithXml)
									{
										System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
										xmlDocument.Load(item.Value);

										Dictionary<string, object> values = new Dictionary<string, object>();
										values.Add("Xml", xmlDocument.DocumentElement.OuterXml);
										RaldaVia.Common.Process saveProcess = ExecStoredProcedureProcess.Create("sp_ImportFrzlForDirectory", null, values);
										saveProcess.Run();
									}
								}
								else
								{
									// A missing directory and a missing or out-of-directory file
									// both throw, and this handler does not catch either.
									throw new Exception("Не найден файл для загрузки из в папке ФРЗЛ!");
								}
							}
							else
							{
								throw new Exception("Папка для обмена файлами ФРЗЛ не найдена!");
							}
						}
					}
					break;
			}
		}

		#endregion

		/// <summary>
		/// Returns true when path resolves to a location under directory. The trailing separator is
		/// added so that a base of C:\in does not match C:\inbox\a.xml, and the comparison ignores
		/// case.
		/// </summary>
		private static bool IsInsideDirectory(string directory, string path)
		{
			string basePath = Path.GetFullPath(directory);
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				basePath += Path.DirectorySeparatorChar;
			}
			return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}
	}
}
