/*
 * Handles the "ProcessAttachmentProcessXml" import process in two steps. ImportPrepare stores the
 * incoming content as a new, saved attachment file record and puts that record in the process
 * data. ImportExecute reads the record back and passes the content as UTF-8 text, together with
 * the record key, to a stored procedure chosen by file name. It then writes the rows the procedure
 * returns onto the record. Prepare must run before Execute for the same process, since Execute
 * gets the record only from process data, and both methods do nothing for other process names.
 */
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class AttachmentXmlProcessHandler : ImportDataHandler
    {
        public const string AttachData = "ATTACH_DATA";
        public const string AreaData = "AREA_DATA";

        /// <summary>
        /// Adds this handler's process name, paired with the IES.PROCESS_IMPORT_OBJECT type, to the
        /// key list from the base class.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("ProcessAttachmentProcessXml", "IES.PROCESS_IMPORT_OBJECT"));
            return result;
        }

        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            if (process.Name == "ProcessAttachmentProcessXml")
            {
                PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
                byte[] data = pio.GetContent();
                ATTACHMENT_INFO_FILE aif = (ATTACHMENT_INFO_FILE)BaseObject.GetInstance("IES.ATTACHMENT_INFO_FILE", true);
                aif.SetContent(data);
                aif.CreateDateTime.Value = DateTime.Now;
                // The record is named after the object's OuterID with an .XML suffix, so OuterID
                // 123 gives 123.XML.
                aif.Name.Value = pio.OuterID.Value + ".XML";
                aif.Save();
                // The key process.Name + "_ATTACHMENT_INFO_FILE" must match the one ImportExecute
                // reads back.
                process.SetDataValue(process.Name + "_ATTACHMENT_INFO_FILE", aif);
                return true;
            }
            return false;
        }

        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            if (process.Name == "ProcessAttachmentProcessXml")
            {
                PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
                byte[] data = pio.GetContent();
                var aif = (ATTACHMENT_INFO_FILE)process.GetDataValue(process.Name + "_ATTACHMENT_INFO_FILE");

                System.Collections.Hashtable param = new System.Collections.Hashtable();
                param.Add("Xml", Encoding.UTF8.GetString(data));
                param.Add("AttachmentFileID", aif.PrimaryKeyAsString);
                string sp = string.Empty;
                QueueResult answer = new QueueResult(lh.KernelId);

                // A file name equal to AREA_DATA selects sp_LoadAttachArea; every other name,
                // including ATTACH_DATA, selects sp_LoadAttachData.
                switch (pio.Filename.Value)
                {
                    case AreaData:
                        sp = "sp_LoadAttachArea";
                        break;
                    default:
                        sp = "sp_LoadAttachData";
                        break;
                }

                try
                {
                    Process getXmlProcess = ExecStoredProcedureProcess.Create(sp, null, param, new[] { new ExecStoredProcedureProcess.ResultHandler(
                            (p, po, reader) =>
                            {
                                while (reader.Read())
                                {
                                    // Rows with fewer than two columns are skipped. For each
                                    // qualifying row, column 0 replaces the record content and
                                    // column 1 becomes its XmlContent and the answer tag, so with
                                    // several rows the last one wins. If no row qualifies, no
                                    // output is set for the process.
                                    if (reader.FieldCount >= 2)
                                    {
                                        var xmlProc = reader.GetValue(0) as string;
                                        var xmlResult = reader.GetValue(1) as string;
                                        aif.SetContent(System.Text.Encoding.UTF8.GetBytes(xmlProc));
                                        aif.XmlContent.Value = xmlResult;

                                        answer.Tag = xmlResult;
                                        processOutput[process] = answer;
                                    }
                                }

                                return ExecStoredProcedureProcess.Next.NextReader;
                            }) });
                    getXmlProcess.Run();
                }
                catch (Exception ex)
                {
                    // Failures are not rethrown: the full exception text goes to the record's
                    // ErrorText and to the log.
                    aif.ErrorText.Value = ex.ToString();
                    TraceWrapper.WriteLine(ex.ToString(), "ProcessAttachmentProcessXml", LogLevel.Error);
                }
                finally
                {
                    // Saving in finally stores either the returned content or the error text on
                    // the record.
                    aif.Save();
                }
            }
        }
    }
}
