/*
 * Builds zip archives for the MTR_SCHET_LPU records picked by the current process object and
 * returns them as the process output. ExportSchetArchive handles one record. It either resends the
 * archive already stored on that record, or it runs a stored procedure, packs the returned XML
 * files into one zip and stores that zip back on the record. ExecuteUnloadSchetToGis walks the
 * queried records, reports progress and gathers every archive into one dictionary keyed by zip
 * name. Because that dictionary is shared across all records, a name produced twice in one run
 * stops the whole run with an exception.
 */
using System;
using System.Xml;
using System.IO.Compression;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Entities.Configuration;
using GEst.Expression;
using System.Data;
using IXRARIX.Entities;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using StoredProcedureReplace;
using RaldaVia.Entities.Utilities;
using RaldaVia.Expressions;

namespace App.GisExport
{
    internal class UnloadSchetToGisProcess : ValidationCore.ProcessBase
    {

        /// <summary>
        /// Registers the unload action under the same class name that ExecuteUnloadSchetToGis
        /// checks, with no entity class bound to it.
        /// </summary>
        public override List<ActionDescriptor> GetUnloadProcesses()
        {
            List<ActionDescriptor> list = base.GetUnloadProcesses();
            list.Add(new ActionDescriptor("UnloadSchetToGISProcess", (string)null));
            return list;
        }

        public override void ExecuteUnloadSchetToGis(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // Any other process class is ignored, and a current object that is not a Lexem also
            // leaves the output untouched.
            if (process.GetObjectClass() == "UnloadSchetToGISProcess")
            {
                Lexem currentClass = process.GetCurrentObject() as Lexem;
                if (currentClass != null)
                {
                    Dictionary<string, byte[]> streamDictionary = new Dictionary<string, byte[]>();
                    // Passed on as the again argument, so only the exact string "Again" makes
                    // ExportSchetArchive resend stored archives.
                    string file = process.GetProperty("UnloadSchetToGISResult") as string;
                    process.IncrementProgress(0, "Подготовка выгрузки МТР от МО в ГИС");
                    
                    int num = 0;
                    ColumnSet columnSet = new ColumnSet();
                    // Adds the path to the stored file's name to the query, which the resend
                    // branch of ExportSchetArchive reads.
                    columnSet.Add(new GEst.Expression.Path(new PathSegment[] { MTR_SCHET_LPU.sipUnloadedFileToGIS, RaldaVia.Entities.FILE.siaName }));

                    Lexems.EntityQuery entityQuery = new Lexems.EntityQuery("IES.MTR_SCHET_LPU", currentClass)
                    {
                        NoTrack = true,
                        IsolationLevel = IsolationLevel.Snapshot
                    };

                    entityQuery.AddRestriction(columnSet);
                    QueryResult queryResult = entityQuery.Get();

                    foreach (MTR_SCHET_LPU mtrSchet in queryResult)
                    {
                        num++;
                        // Integer percentage of records done: the 3rd of 8 gives 300 / 8 = 37. The
                        // count is read again on each pass.
                        var progress = num * 100 / queryResult.CountValue();
                        process.IncrementProgress(progress, string.Format("{0} файлов из {1}", num, queryResult.CountValue()));
                        ExportSchetArchive(mtrSchet, streamDictionary, file);
                    }
                    // The result state and the dictionary are set only after every record has been
                    // exported, so an exception from ExportSchetArchive leaves neither of them
                    // set.
                    process.SetResultState(true, true, true, 100, "Выгрузка МТР от МО в ГИС");
                    processOutput.SetProperty(process, streamDictionary);
                    process.IncrementProgress(100, "Готово...");
                }
            }
        }

        /// <summary>
        /// Adds one zip for schet to result, keyed by its file name. Without a stored file, or when
        /// again is not "Again", it rebuilds the archive from the database, stores it on schet and
        /// flushes, so that a later resend can find it.
        /// </summary>
        public static void ExportSchetArchive(MTR_SCHET_LPU schet, Dictionary<string, byte[]> result, string again = null)
        {
            //Если какого-то фига передан файл и это запрос на перезаливку 
            if (schet.UnloadedFileToGIS != null && "Again".Equals(again))
            {
                string sname = System.IO.Path.GetFileNameWithoutExtension(schet.UnloadedFileToGIS.Name.ToString());
                // The stored blob already holds the zipped archive and is sent under its base name
                // with a .zip extension.

                if (!result.ContainsKey(sname + ".zip"))
                {
                    result.Add(sname + ".zip", BlobData.GetBuffer(schet.UnloadedFileToGIS));
                }
                else
                {
                    throw new Exception("Процедура выгрузки МТР от МО в ГИС вернула дублирующее имя файла " + sname + ".zip");
                }
                return;
            }

            List<object> listObjects = new List<object>();
            // A separate connection and transaction are opened for the procedure call, and they
            // are committed only after every row has been read.
            using (IDbConnection dbConnection = Connections.Provider.CreateConnection())
            {
                dbConnection.Open();
                using (IDbTransaction dbTransaction = dbConnection.BeginTransaction())
                {
                    using (IDbCommand command = Connections.Provider.CreateCommand())
                    {
                        command.Transaction = dbTransaction;
                        command.Connection = dbTransaction.Connection;
                        // The procedure name passes through SpReplaceProcessor before use. The
                        // timeout is 6000 seconds, since IDbCommand counts in seconds.
                        command.CommandText = SpReplaceProcessor.Instance.Replace("sp_GetSchetMtrOtMoGIS_Main");
                        command.CommandType = CommandType.StoredProcedure;
                        command.CommandTimeout = 6000;

                        command.Parameters.Add(Connections.Provider.CreateParameter("SchetID", schet.GetClassID()));
                        using (IDataReader reader = (IDataReader)command.Execute(CommandBehavior2.Reader, CancellationToken.None, null))
                        {
                            while (reader.Read())
                            {
                                // Each row is one file, with column 0 as its name and column 1 as
                                // its XML text. Rows with no name are skipped, but a named row
                                // with empty XML aborts the whole export.
                                string filename = reader.GetValue(0) as string;
                                string content = reader.GetValue(1) as string;
                                if (!string.IsNullOrEmpty(filename))
                                {
                                    if (string.IsNullOrEmpty(content))
                                    {
                                        throw new Exception("Процедура выгрузки МТР от МО в ГИС вернула пустой xml!");
                                    }

                                    XmlDocument xmlDocument = new XmlDocument();
                                    // Parsing here means that malformed XML throws before anything
                                    // is added to result.
                                    xmlDocument.LoadXml(content);

                                    StringBuilder sb = new StringBuilder();
                                    // Rewrites the XML without its declaration. The Encoding
                                    // setting does not change text written to a StringBuilder, so
                                    // the Windows-1251 bytes come from GetBytes below.
                                    using (XmlWriter xmlWriter = System.Xml.XmlWriter.Create(sb, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true, Encoding = System.Text.Encoding.GetEncoding(1251) }))
                                    {
                                        xmlDocument.WriteTo(xmlWriter);
                                    }
                                    listObjects.Add(new PackageFile(filename, System.Text.Encoding.GetEncoding("Windows-1251").GetBytes(sb.ToString())));
                                }
                            }
                            reader.Close();
                        }
                    }
                    dbTransaction.Commit();
                }
            }

            ProcessFileCollection listArrayMap = new ProcessFileCollection();
            foreach (PackageFile item in listObjects)
            {
                listArrayMap.Files.Add(item);
            }
            // A procedure that returns no named rows yields no archive and leaves the record's
            // stored file unchanged.
            if (listObjects.Count == 0)
            {
                return;
            }
            // The archive takes the first file's base name, so a first file "A1.xml" gives
            // "A1.zip".
            listArrayMap.Name = System.IO.Path.GetFileNameWithoutExtension(listArrayMap.Files[0].Name) + ".zip";
            // Checked against the names added for earlier records in the same run.
            if (!result.ContainsKey(listArrayMap.Name))
            {
                result.Add(listArrayMap.Name, DataTool.Compress(listArrayMap));
            }
            else
            {
                throw new Exception("Процедура выгрузки МТР от МО в ГИС вернула дублирующее имя файла " + listArrayMap.Name);
            }
            // The new file object stores the zipped archive, not the bare XML. A later "Again" run
            // sends that stored archive as is.
            var fileStream = (RaldaVia.Entities.FILE)schet.Session.CreateObject("RaldaVia.FILE", true);
            fileStream.Name.Value = listArrayMap.Name;
            fileStream.FileBlob.Set(DataTool.Compress(listArrayMap));
            // Replaces the record's file reference and flushes at once, after the procedure's
            // transaction has already been committed.
            schet.UnloadedFileToGIS = fileStream;
            schet.Flush();
        }
    }
}
