/*
 * Exports a STOP_LIST as a zip of XML files. Execute handles only CreateStopList: it prevalidates
 * the object, drops validation errors on four attributes, saves it, then calls the
 * sp_GetStopListXml stored procedure with the list's ID. Each XML string returned is re-indented,
 * encoded in Windows-1251 and added to an in-memory zip named after SMOCOD. That zip becomes the
 * process output.
 */
using RaldaVia.Expressions;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using FOMS;
using FOMS.Algorithms;
using FOMS.Commons;
using GEst;
using IXRARIX;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Crypto;
using RaldaVia.Entities;
using RaldaVia.Server;
using RaldaVia.Tools;
using System.Xml;

namespace StopListExport
{
    class StopListXmlExportProcess : ProcessCore.ProcessHandlerBase
    {
        public override List<ProcessModel.ProcessDescriptor> GetProcessList()
        {
            List<ProcessModel.ProcessDescriptor> list = base.GetProcessList();
            list.Add(new ProcessModel.ProcessDescriptor("CreateStopList", "IES.STOP_LIST"));
            return list;
        }

        public override void Execute(Process process, ProcessOutput output)
        {
            if (process.getProcessName() == "CreateStopList")
            {

                STOP_LIST stopList = process.getInputObject() as STOP_LIST;
                if (stopList != null)
                {
                    a407dd9bf20f41339904d9ff5f2a29b2.AttributeList settings = new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList();
                    PreValidator.prevalidateObject(stopList, settings);
                    // These four attributes' errors are removed before the save, so only the
                    // remaining errors stay on the saved object.
                    stopList.ValidationErrors.Remove(STOP_LIST.siaLoadDate);
                    stopList.ValidationErrors.Remove(STOP_LIST.siaPRZCOD);
                    stopList.ValidationErrors.Remove(STOP_LIST.siaSMOCOD);
                    stopList.ValidationErrors.Remove(STOP_LIST.siaFILENAME);
                    saveObjectWithLog(stopList);

                    using (IDbCommand cmd = DBController.getInstance().createCommand())
                    using (IDbConnection con = DBController.getInstance().getConnection())
                    {

                        // A one-character NUMBER_OSM is zero-padded to two characters: 5 becomes
                        // 05, while 12 stays 12.
                        string numberSmoCoded = stopList.siaNUMBER_OSM.ToString().Length == 1 ? string.Format("0{0}", stopList.siaNUMBER_OSM.ToString()) : stopList.siaNUMBER_OSM.ToString();
                        string sST = Extensions.StringExtensions.Substring(stopList.siaNUMBER_IN.ToString(), 2);
                        string smocod = Extensions.StringExtensions.Substring(stopList.SMOCOD.ToString(), 11);
                        // The name joins CODE_M, CODE_MO, the padded number, the NUMBER_IN part
                        // and a CRC16 of the SMOCOD part.
                        string filename = string.Format("s{0}_{1}_{2}{3}{4}.xml", stopList.CODE_M.ToString(), stopList.CODE_MO.ToString(), numberSmoCoded, sST, smocod.getCRC16());


                        // The command gets its connection only after the connection is opened; the
                        // timeout comes from DatabaseSettings.
                        con.Open();
                        cmd.Connection = con;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandTimeout = DatabaseSettings.CommandTimeout;
                        cmd.CommandText = "sp_GetStopListXml";
                        cmd.Parameters.Add(DBController.getInstance().createParameter("StopListID", stopList.GetID()));
                        ZipModel.ZipArchive xmlZip = new ZipModel.ZipArchive();
                        xmlZip.Name = $"{DotNetXStringExtensions.Cut(stopList.SMOCOD.ToString())}.zip";
                        using (IDataReader rdr = (IDataReader)cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                // Column 0 must hold a string; a DBNull value fails this cast.
                                string xml = (string)rdr.GetValue(0);
                                XmlDocument doc = new XmlDocument();
                                using (System.IO.StringReader sr = new System.IO.StringReader(xml))
                                {
                                    // Loading and rewriting through an indenting XmlWriter
                                    // reformats the text; malformed XML throws here and aborts the
                                    // export.
                                    doc.Load(sr);
                                    StringBuilder sb = new StringBuilder();
                                    using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings() { Indent = true }))
                                    {
                                        doc.WriteContentTo(writer);
                                    }
                                    // Characters that Windows-1251 cannot represent are replaced
                                    // during encoding.
                                    xmlZip.Files.Add(new d969cd463b4c49708e6c61d3dceb7653.FileAttachment(filename, Encoding.GetEncoding("Windows-1251").GetBytes(sb.ToString())));
                                }
                            }
                        }

                        // The output key is the cut file name with a .ZIP suffix, and the archive
                        // is passed as the byte-array value.
                        output.addOutput(process, new KeyValuePair<string, byte[]>($"{filename.Cut()}.ZIP", xmlZip));
                    }
                }
            }
        }
    }
}
