/*
 * Handles only the process named UnloadProvideMedicalAssistanceProcess. It runs
 * sp_UnloadMedicalAssistance with a year, a month and a date range, and each result row supplies a
 * name in column 0 and an XML blob in column 1. Each blob is read in fixed chunks, rewritten as
 * indented XML in code page 1251 through a temporary file, and packed as a single .xml entry into
 * an archive named after the row. The archives are collected as name/bytes pairs in a list stored
 * under the key "KSLP" in a hashtable, which is passed to the output once every row has been read.
 * Progress is reported at 0 and 50, then at 60 and 75 for each row.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using RaldaVia.DataAccess;
using RaldaVia.Common;

using WELTELIN.Server;

namespace Unloading.MedicalAssistance
{
    internal class UnloadMedicalAssistanceProcess : ProcessHandlerBase
    {
        override public void Execute(RaldaVia.Common.Process a_oProcess, RaldaVia.Common.ProcessOutput a_oOutput)
        {
            if (StringUtil.EqualsEx(a_oProcess.getName(), "UnloadProvideMedicalAssistanceProcess"))
            {
                a_oProcess.changeProgress(0, "Выгрузка сведений об оказанной медпомощи...");

                int year = WELTELIN.Server.TypeConversationUtil.ToInt(a_oProcess.getParametrExValue("Year"));
                int month = WELTELIN.Server.TypeConversationUtil.ToInt(a_oProcess.getParametrExValue("Month"));
                DateTime date_begin = WELTELIN.Server.TypeConversationUtil.ToDateTime(a_oProcess.getParametrExValue("DateBegin"));
                DateTime date_end = WELTELIN.Server.TypeConversationUtil.ToDateTime(a_oProcess.getParametrExValue("DateEnd"));
                Hashtable filesHash = new Hashtable();
                List<DictionaryEntry> list_hash = new List<DictionaryEntry>();
                // The list is put into the hashtable before any row is read. A query that returns
                // no rows therefore still yields a "KSLP" entry holding an empty list.
                filesHash.Add("KSLP", list_hash);

                // The buffer is reused for every chunk of every row, and only the first size bytes
                // of each read are copied out.
                const int buffer_size = 200;
                byte[] buffer = new byte[buffer_size];
                long size;
                long size_all = 0;
                IDbCommand command = DbSetting.Current.CreateCommand();
                try
                {
                    IDbConnection connection = DbSetting.Current.CreateConnection();
                    try
                    {
                        connection.Open();
                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = ProcedureUtils.CreateProcCommand();
                        DataWorkUtils.CreateParameters(command
                            , ProcedureUtils.GetParamsFromDB(ConstValue.Sprocedures.SP, "sp_UnloadMedicalAssistance"));
                        // The parameters built from GetParamsFromDB come first. The year, month
                        // and two dates are then appended, and only the date part of each DateTime
                        // is passed.
                        command.Parameters.Add(DbSetting.Current.CreateParameter("year", year));
                        command.Parameters.Add(DbSetting.Current.CreateParameter("month", month));
                        command.Parameters.Add(DbSetting.Current.CreateParameter("datebegin", date_begin.Date));
                        command.Parameters.Add(DbSetting.Current.CreateParameter("dateend", date_end.Date));
                        // SequentialAccess streams each row, so its columns must be read in order.
                        // Column 0 is read as a string before column 1 is read as bytes.
                        IDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SequentialAccess);
                        try
                        {
                            a_oProcess.changeProgress(50, "Выгрузка сведений об оказанной медпомощи...");
                            while (reader.Read())
                            {
                                string v_KSLP = reader.GetString(0);
                                MemoryStream v_Memory = new MemoryStream();
                                try
                                {
                                    // The offset is reset for each row because every blob is read
                                    // from its own start.
                                    size_all = 0;
                                    size = reader.GetBytes(1, size_all, buffer, 0, buffer_size);
                                    // A full buffer means more data may follow. A shorter read is
                                    // the final chunk and is written after the loop. For example,
                                    // a 450-byte blob reads 200, 200 and then 50 bytes, while a
                                    // 400-byte blob ends with a zero-length read that writes
                                    // nothing.
                                    while (size == buffer_size)
                                    {
                                        v_Memory.Write(buffer, 0, (int)size);
                                        size_all = size_all + buffer_size;
                                        size = reader.GetBytes(1, size_all, buffer, 0, buffer_size);
                                    }
                                    v_Memory.Write(buffer, 0, (int)size);

                                    // The stream is rewound so that the XML reader starts at the
                                    // first byte written.
                                    v_Memory.Position = 0;

                                    string v_file_name = Path.GetTempFileName();

                                    a_oProcess.changeProgress(60, "Выгрузка сведений об оказанной медпомощи...");

                                    using (XmlTextWriter textWriter = new XmlTextWriter(v_file_name, System.Text.Encoding.GetEncoding(1251)))
                                    using (XmlTextReader fileReader = new XmlTextReader(v_Memory))
                                    {
                                        // With no resolver, the reader does not fetch external
                                        // resources referenced by the document.
                                        fileReader.XmlResolver = null;
                                        textWriter.WriteStartDocument();
                                        textWriter.Formatting = Formatting.Indented;
                                        fileReader.Read();
                                        // WriteNode copies the current node with its subtree and
                                        // moves the reader past it. The source's XML declaration
                                        // is skipped by Read, so the declaration from
                                        // WriteStartDocument, in the writer's encoding, is the
                                        // only one in the output.
                                        while (!fileReader.EOF)
                                        {
                                            if (fileReader.NodeType == XmlNodeType.XmlDeclaration) fileReader.Read();
                                            else textWriter.WriteNode(fileReader, true);
                                        }
                                    }

                                    a_oProcess.changeProgress(75, "Выгрузка сведений об оказанной медпомощи...");

                                    // ChangeExtension replaces any existing extension. For
                                    // example, a name of "A.txt" gives "A.zip" for the archive and
                                    // "A.xml" for the entry inside it.
                                    UnloadFileGroup v_xml = new UnloadFileGroup() { FileName = Path.ChangeExtension(v_KSLP, ".zip") };
                                    ReportFile v_fileXML = new ReportFile() { FileName = Path.ChangeExtension(v_KSLP, ".xml"), Data = File.ReadAllBytes(v_file_name) };

                                    // The temporary file is only an intermediate step. Its bytes
                                    // are already held in the ReportFile, so it is deleted before
                                    // the archive is built.
                                    File.Delete(v_file_name);

                                    v_xml.Files.Add(v_fileXML);

                                    list_hash.Add(new DictionaryEntry(v_xml.FileName, v_xml.CreateArchive()));
                                }
                                finally
                                {
                                    v_Memory.Dispose();
                                }
                            }
                        }
                        finally
                        {
                            // The reader, the connection and the command are disposed in the
                            // reverse order of their creation, each in its own finally block.
                            reader.Dispose();
                        }
                    }
                    finally
                    {
                        connection.Dispose();
                    }
                }
                finally
                {
                    command.Dispose();
                }
                a_oOutput.cloneValueExternal(a_oProcess, filesHash);
            }
        }
    }
}
