/*
 * Builds a zipped XML export for a stop-list record when the "CreateStopList" process runs on an
 * IXRARIX.STOP_LIST object. GetProcessKeys registers that process on top of the base keys. Prepare
 * loads four attributes of the record and calls sp_GetStopListXml with its primary key. It
 * re-indents each returned XML row and adds it to a zip archive, then stores the archive bytes in
 * processOutput under a ".ZIP" name built from the record's codes and dates.
 */
using System.Threading;
using System.Xml;
using GEst.Common;
using GEst.LogFile;
using GEst.Parsing;
using GEst.Server;
using RaldaVia.Common;
using IXRARIX.Entities;
using System.Collections.Generic;
using System.Text;
using GEst.Expression;
using IXRARIX.Entities.Common_Classes;
using Configuration = GEst.Server.Configuration;

namespace IXRARIX.Server
{
    internal class CreateStopListProcessHandler : BaseHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            // Keeps the base handler's keys and appends this process-object pair.
            var list = base.GetProcessKeys();
            list.Add(new ProcessKey("CreateStopList", "IXRARIX.STOP_LIST"));
            return list;
        }

        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // Any other process name or object type leaves processOutput untouched.
            if (process.Name == "CreateStopList" && process.Object is STOP_LIST stopList)
            {
                // Only the load date, the two codes and the file name are fetched, since those are
                // all the naming below needs.
                stopList.FetchAttributes = new PathsCollection();
                stopList.FetchAttributes.Add(STOP_LIST.siaLoadDate);
                stopList.FetchAttributes.Add(STOP_LIST.siaPRZCOD);
                stopList.FetchAttributes.Add(STOP_LIST.siaSMOCOD);
                stopList.FetchAttributes.Add(STOP_LIST.siaFILENAME);
                stopList.Fetch();
                using (var command = Parser.Current.GetCommand())
                {
                    using (var connection = Parser.Current.GetOpenedConnection())
                    {
                        // Pads the month to two digits, so March becomes "03".
                        var month = stopList.LoadDate.Month.ToString().Length == 1 ?
                            "0" + stopList.LoadDate.Month.ToString() :
                            stopList.LoadDate.Month.ToString();
                        // Keeps the year from its third character on, so a four-digit year leaves
                        // its last two digits.
                        var year = stopList.LoadDate.Year.ToString().Substring(2);
                        // Substring throws if the name is shorter than 11 characters, and
                        // int.Parse throws unless the rest is an integer. Leading zeros are
                        // dropped, so "007" becomes 7 in the name.
                        var num = stopList.FILENAME.Value.Substring(11);
                        var fileName = $"s{stopList.SMOCOD.Value}_{stopList.PRZCOD.Value}_{month}{year}{int.Parse(num)}.xml";

                        command.Connection = connection;
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandTimeout = Configuration.LongCommandTimeout;
                        command.CommandText = "sp_GetStopListXml";
                        command.Parameters.Add(Parser.Current.CreateParameter("StopListID", stopList.PrimaryKey));
                        var newFile = new FileZip();
                        // The archive name comes from the stored file name, not from the generated
                        // fileName.
                        newFile.Name = $"{System.IO.Path.GetFileNameWithoutExtension(stopList.FILENAME.Value)}.zip";
                        using (var reader = SqlLogFile.ExecuteAndLog(command,
                            SqlCommandType.Execute, CancellationToken.None))
                        {
                            // Every returned row is added under the same entry name, fileName.
                            while (reader.Read())
                            {
                                string xml = (string)reader.GetValue(0);
                                var xdoc = new XmlDocument();
                                using (var read = new System.IO.StringReader(xml))
                                {
                                    xdoc.Load(read);
                                    StringBuilder sb = new StringBuilder();
                                    using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
                                    {
                                        xdoc.WriteTo(writer);
                                    }
                                    // The indented XML text is encoded as Windows-1251 bytes
                                    // before it is zipped.
                                    newFile.Files.Add(new File(fileName, IesConst.Encoding.Windows1251.GetBytes(sb.ToString())));
                                }
                            }
                        }
                        // The output key uses the generated fileName with a capitalised ".ZIP",
                        // which differs from newFile.Name set above.
                        processOutput[process] = new KeyValuePair<string, byte[]>(System.IO.Path.GetFileNameWithoutExtension(fileName) + ".ZIP", newFile.GetContent());
                    }
                }
            }
        }
    }
}
