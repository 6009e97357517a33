/*
 * Runs only for the "UnloadProvideMedicalAssistanceProcess" process. It reads Year, Month,
 * DateBegin and DateEnd, then streams the rows of the stored procedure that ProcedureNames.Resolve
 * selects. Each row holds a uid and a binary XML column. The bytes are gathered in chunks and
 * rewritten as indented code-page-1251 XML in a temp file. That file becomes uid.xml inside a
 * collection named uid.zip, and the export is added to outputNodes. outputNodes is attached to
 * inputParams under "KSLP" before any rows are read, and inputParams is what is sent once the
 * command, connection, reader and streams are released.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using BillingServices;
using StoredProcedureReplace;
using ValidationCore;
using RaldaVia.Common;

namespace UnloadMedicalAssistance
{
    internal class UnloadMedicalAssistanceProcess : ProcessBase
    {
        public override void Execute(Process Input, ProcessOutput Output)
        {
            if (StringUtil.AreEqual(ProcessInfo2.GetName(Input), "UnloadProvideMedicalAssistanceProcess"))
            {
                ProgressReporter.Report(Input, 0, "Выгрузка сведений об оказанной медпомощи...");
                int year = ValueConverter.ToInt32(ProcessParameters.Get(Input, "Year"));
                int month = ValueConverter.ToInt32(ProcessParameters.Get(Input, "Month"));
                DateTime dateBegin = DateConverter.ToDateTime(ProcessParameters.Get(Input, "DateBegin"));
                DateTime dateEnd = DateConverter.ToDateTime(ProcessParameters.Get(Input, "DateEnd"));
                Hashtable inputParams = new Hashtable();
                List<DictionaryEntry> outputNodes = new List<DictionaryEntry>();
                ResultNodes.Attach(inputParams, "KSLP", outputNodes);
                int bufferSize = 200;
                byte[] buffer = new byte[bufferSize];
                long count;

                IDbCommand cmd = CommandFactory.Create(ConnectionSettings.Current());
                try
                {
                    IDbConnection conn = ConnectionFactory.Create(ConnectionSettings.Current());
                    try
                    {
                        conn.Open();

                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandTimeout = DataTimeouts.Command();
                        cmd.CommandText = ProcedureNames.Resolve(SpReplaceProcessor.Current, "sp_UnloadMedicalAssistance");

                        cmd.Parameters.Add(ParameterFactory.Create(ConnectionSettings.Current(), "year", year));
                        cmd.Parameters.Add(ParameterFactory.Create(ConnectionSettings.Current(), "month", month));
                        // Only the date part is passed, so a time of day in DateBegin or DateEnd
                        // has no effect on the call.
                        cmd.Parameters.Add(ParameterFactory.Create(ConnectionSettings.Current(), "datebegin", dateBegin.Date));
                        cmd.Parameters.Add(ParameterFactory.Create(ConnectionSettings.Current(), "dateend", dateEnd.Date));

                        // SequentialAccess requires the columns to be read in order: GetString(0)
                        // before GetBytes(1), with byte offsets that only increase. The chunk loop
                        // below keeps both rules.
                        IDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
                        try
                        {
                            ProgressReporter.Report(Input, 50, "Выгрузка сведений об оказанной медпомощи...");

                            while (reader.Read())
                            {
                                string kslpUid = reader.GetString(0);
                                MemoryStream ms = new MemoryStream();
                                try
                                {
                                    long dataIndex = 0;
                                    // Column 1 is read in 200-byte chunks until a read returns
                                    // less than a full buffer. For 450 bytes the reads return 200,
                                    // 200 and then 50, and the final write adds those 50 bytes.
                                    // For exactly 400 bytes the third read returns 0, so the final
                                    // write adds nothing.
                                    count = reader.GetBytes(1, dataIndex, buffer, 0, bufferSize);
                                    while (count == bufferSize)
                                    {
                                        ms.Write(buffer, 0, (int)count);
                                        dataIndex += bufferSize;
                                        count = reader.GetBytes(1, dataIndex, buffer, 0, bufferSize);
                                    }
                                    ms.Write(buffer, 0, (int)count);
                                    // Rewinds the stream so that XmlTextReader parses from the
                                    // first byte written.
                                    ms.Seek(0L, SeekOrigin.Begin);

                                    string file_out = TempFiles.GetTempFileName();
                                    // The progress values 60 and 75 are reported again for every
                                    // row, so with several rows the progress moves back and forth
                                    // between them.
                                    ProgressReporter.Report(Input, 60, "Выгрузка сведений об оказанной медпомощи...");
                                    using (XmlTextWriter xmlWriter = new XmlTextWriter(file_out, System.Text.Encoding.GetEncoding(1251)))
                                    using (XmlTextReader xmlReader = new XmlTextReader(ms))
                                    {
                                        // With a null resolver the reader does not fetch external
                                        // resources, such as a DTD, that the stored XML refers to.
                                        xmlReader.XmlResolver = null;
                                        xmlWriter.WriteStartDocument();
                                        xmlWriter.Formatting = Formatting.Indented;
                                        // Moves to the first node, because WriteNode needs a
                                        // current node and EOF is false until the end is reached.
                                        xmlReader.Read();
                                        while (!xmlReader.EOF)
                                        {
                                            // WriteNode with true copies each top-level node with
                                            // its subtree and advances the reader, so the loop
                                            // walks the document once; the source declaration is
                                            // skipped, as WriteStartDocument wrote one.
                                            if (xmlReader.NodeType == XmlNodeType.XmlDeclaration) xmlReader.Read();
                                            else xmlWriter.WriteNode(xmlReader, true);
                                        }
                                    }
                                    ProgressReporter.Report(Input, 75, "Выгрузка сведений об оказанной медпомощи...");

                                    ProcessFileCollection zip = new ProcessFileCollection() { Name = ErrorMessages.Concat(kslpUid, ".zip") };
                                    // The whole temp file is read into memory and then deleted. A
                                    // uid of "abc" yields abc.xml inside abc.zip.
                                    PackageFile file = new PackageFile(ErrorMessages.Concat(kslpUid, ".xml"), System.IO.File.ReadAllBytes(file_out));
                                    ServerUtil.DeleteFile(file_out);

                                    FileCollectionAccessor.GetFiles(zip).Add(file);

                                    // Entries are keyed by the zip name. The list accepts
                                    // duplicates, so a uid returned twice gives two entries with
                                    // the same key.
                                    outputNodes.Add(new DictionaryEntry(zip.Name, NodeExport.Export(zip)));
                                }
                                finally
                                {
                                    if (ms != null)
                                    {
                                        QueryDisposer.Release(ms);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (reader != null)
                            {
                                QueryDisposer.Release(reader);
                            }
                        }
                    }
                    finally
                    {
                        if (conn != null)
                        {
                            QueryDisposer.Release(conn);
                        }
                    }
                }
                finally
                {
                    if (cmd != null)
                    {
                        QueryDisposer.Release(cmd);
                    }
                }

                // An exception at any earlier step leaves Execute before this line, so a partly
                // filled result is never sent.
                PipelineOutput.Send(Output, Input, inputParams);
            }
        }
    }
}
