/*
 * For the UnloadProvideMedicalAssistanceProcess process, runs a stored procedure with the year,
 * the month and the two dates, and turns each returned row into a zip file. Column 0 gives the
 * base name and column 1 the XML bytes, which are copied out in chunks, re-indented into a temp
 * file and stored as name.xml inside name.zip. Each zip is added as a (zip name, zip bytes) pair
 * to the list held under KSLP in the result hashtable. Progress is reported at 0, 50, 60 and 75,
 * and the hashtable becomes the process result once every row is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

using IXRARIX.Server;
using RaldaVia.Common;

namespace MedicalAssistanceHandlers
{
    class UnloadMedicalAssistanceProcessHandler : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Declares the single process name that Execute checks for.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessDefinitions()
        {
            return new List<ProcessModel.ProcessDescriptor>() {
                new ProcessModel.ProcessDescriptor("UnloadProvideMedicalAssistanceProcess", null),
            };
        }

        private static
             HandlerKey handlerKey = new HandlerKey("IES", "UnloadProvideMedicalAssistanceProcessHandler");

        public override void Execute(Process _process, ProcessOutput _po)
        {
            if (Services2.StringOps.AreEqual(Services2.ProcessInfo.GetName(_process), "UnloadProvideMedicalAssistanceProcess"))
            {
                Services2.ProgressReporter.Report(_process, 0, "Выгрузка сведений об оказанной медпомощи...");
                int year = Services2.IntConverter.ToInt32(Services2.ProcessParameters.Get(_process, "Year"));
                int month = Services2.IntConverter.ToInt32(Services2.ProcessParameters.Get(_process, "Month"));
                DateTime dateBegin = Services2.DateTimeConverter.ToDateTime(Services2.ProcessParameters.Get(_process, "DateBegin"));
                DateTime dateEnd = Services2.DateTimeConverter.ToDateTime(Services2.ProcessParameters.Get(_process, "DateEnd"));
                Hashtable result = new Hashtable();
                List<DictionaryEntry> zipFiles = new List<DictionaryEntry>();
                // The list goes into the result before it is filled; the hashtable holds the same
                // list object, so the entries added for each row appear in the result.
                Services2.HashtableAdder.Add(result, "KSLP", zipFiles);
                // One 200-byte buffer is reused for every chunk of every row.
                int bufferSize = 200;
                byte[] buffer = new byte[bufferSize];
                long bytesRead;
                using (IDbCommand command = Services2.DbCommandFactory.Create(Services2.DbFactoryProvider.GetFactory()))
                using (IDbConnection connection = Services2.DbConnectionFactory.Create(Services2.DbFactoryProvider.GetFactory()))
                {
                    Services2.DbConnectionOpener.Open(connection);
                    Services2.DbCommandConnectionSetter.Set(command, connection);
                    Services2.DbCommandTypeSetter.Set(command, System.Data.CommandType.StoredProcedure);
                    Services2.DbCommandTimeoutSetter.Set(command, Services2.DbSettings.GetCommandTimeout());
                    Services2.DbCommandTextSetter.Set(command, Services2.SpNameResolver.Resolve(StoredProcedures.SpReplaceDictionary.Replacements, "sp_UnloadMedicalAssistance"));
                    Services2.DbParameterCollectionOps.Add(Services2.DbCommandParametersAccessor.Get(command), Services2.DbParameterFactory.Create(Services2.DbFactoryProvider.GetFactory(), "year", (object)year));
                    Services2.DbParameterCollectionOps.Add(Services2.DbCommandParametersAccessor.Get(command), Services2.DbParameterFactory.Create(Services2.DbFactoryProvider.GetFactory(), "month", (object)month));
                    // Only the date part of each bound is passed, so any time of day in DateBegin
                    // or DateEnd is dropped.
                    Services2.DbParameterCollectionOps.Add(Services2.DbCommandParametersAccessor.Get(command), Services2.DbParameterFactory.Create(Services2.DbFactoryProvider.GetFactory(), "datebegin", (object)dateBegin.Date));
                    Services2.DbParameterCollectionOps.Add(Services2.DbCommandParametersAccessor.Get(command), Services2.DbParameterFactory.Create(Services2.DbFactoryProvider.GetFactory(), "dateend", (object)dateEnd.Date));
                    // SequentialAccess streams each row, so its columns are read in order: the
                    // name in column 0 first, then the bytes of column 1 by increasing offset.
                    using (IDataReader reader = Services2.DbReaderFactory.ExecuteReader(command, System.Data.CommandBehavior.SequentialAccess))
                    {
                        Services2.ProgressReporter.Report(_process, 50, "Выгрузка сведений об оказанной медпомощи...");
                        while (Services2.DataReaderOps.Read(reader))
                        {
                            string fileName = Services2.DataReaderStringGetter.GetString(reader, 0);
                            using (MemoryStream xmlStream = new System.IO.MemoryStream())
                            {
                                long offset = 0;
                                // Chunks are copied while a read fills the whole buffer. For
                                // example, reads of 200, 200 and 50 bytes write two chunks in the
                                // loop and the last 50 bytes after it. If a 400-byte value ends
                                // with a read of 0, the final write adds nothing.
                                bytesRead = Services2.DataReaderBytesGetter.GetBytes(reader, 1, offset, buffer, 0, bufferSize);
                                while (bytesRead == bufferSize)
                                {
                                    Services2.StreamOps.Write(xmlStream, buffer, 0, (int)bytesRead);
                                    offset += bufferSize;
                                    bytesRead = Services2.DataReaderBytesGetter.GetBytes(reader, 1, offset, buffer, 0, bufferSize);
                                }
                                Services2.StreamOps.Write(xmlStream, buffer, 0, (int)bytesRead);
                                // Rewinds the stream so the XML reader starts from its first byte.
                                Services2.StreamPositioner.SetPosition(xmlStream, 0L);

                                string tempFilePath = Services2.TempFiles.GetTempFileName();
                                Services2.ProgressReporter.Report(_process, 60, "Выгрузка сведений об оказанной медпомощи...");
                                // The temp file is written with indented formatting, using the
                                // encoding that EncodingFactory returns for 1251.
                                using (XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(tempFilePath, Services2.EncodingFactory.GetEncoding(1251)))
                                using (XmlTextReader xmlReader = new System.Xml.XmlTextReader(xmlStream))
                                {
                                    Services2.XmlWriterStarter.WriteStartDocument(xmlWriter);
                                    Services2.XmlWriterFormatting.Set(xmlWriter, System.Xml.Formatting.Indented);
                                    Services2.XmlReaderOps.Read(xmlReader);
                                    // The writer has already emitted its own declaration, so the
                                    // source declaration is skipped. Every other top-level node is
                                    // copied whole by WriteNode, which moves the reader past it,
                                    // so each branch advances the reader until EOF.
                                    while (!xmlReader.EOF)
                                    {
                                        if (xmlReader.NodeType == System.Xml.XmlNodeType.XmlDeclaration)
                                            Services2.XmlReaderOps.Read(xmlReader);
                                        else
                                            Services2.XmlNodeCopier.WriteNode(xmlWriter, xmlReader, true);
                                    }
                                }
                                Services2.ProgressReporter.Report(_process, 75, "Выгрузка сведений об оказанной медпомощи...");
                                ZipModel.ZipArchive zip = new ZipModel.ZipArchive() { FileName = Services2.FileNameBuilder.AddExtension(fileName, ".zip") };
                                FileAttachment xmlFile = new FileAttachment(Services2.FileNameBuilder.AddExtension(fileName, ".xml"), Services2.FileReader.ReadAllBytes(tempFilePath));
                                // The temp file is read back in full and deleted before the zip is
                                // packed, so only the in-memory bytes remain.
                                Services2.FileDeleter.Delete(tempFilePath);
                                Services2.ZipArchiveFiles.Get(zip).Add(xmlFile);
                                // Rows with the same name give separate entries under the same
                                // key, since a list of pairs allows duplicates.
                                zipFiles.Add(new DictionaryEntry(zip.FileName, Services2.ZipArchivePacker.GetBytes(zip)));
                            }
                        }
                    }
                }
                // With no rows, the KSLP list stays empty but the result is still set.
                Services2.ProcessResponder.SetResult(_po, _process, result);
            }
        }
    }
}
