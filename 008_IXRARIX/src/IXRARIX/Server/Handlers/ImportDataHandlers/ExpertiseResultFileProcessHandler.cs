/*
 * Loads expertise act files into import tables and turns them into an expert request.
 * ImportPrepare does nothing and always lets the import continue. ImportExecute clears the act
 * tables, attaches the uploaded file, or each entry of a ZIP, to a new EXPERT_REQUEST, and loads
 * XLS or XLSX files into VCIMPORT tables named ACT0, ACT1 and so on. The procedure
 * sp_ExpertRequestProcessing then returns either the id of a medical request, which is linked and
 * saved, or an XML error report, which goes back to the client as FLK.xml.
 */
using GEst.Common;
using GEst.Expression;
using System.Collections.Generic;
using RaldaVia.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using System.Xml;
using System.Data;
using System;
using System.IO;
using System.Text;
using GEst.Processes;
using RaldaVia.Tools;
using Path = System.IO.Path;
using RaldaVia.Server.Holders;
using IXRARIX.Entities.RequiredAttributeContexts;
using IXRARIX.Entities.Processes;
using IXRARIX.Processes;
using IXRARIX.Processes.Load;
using Parser = GEst.Parsing.Parser;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    /// <summary>
    /// Обработка файлов актов экспертизы
    /// </summary>
    class ExpertiseResultFileProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("ExpertiseResultFile", "IES.PROCESS_IMPORT_OBJECT"));
            return result;
        }

        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            return true;
        }


        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            // определяем объект импорта
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            var content = GetContent(pio);

            process.SetProcesStatus(15, "Очистка временных таблиц...");
            ExecStoredProcedureProcess.Run("sp_CleanVCIMPORTActTables");
            process.SetProcesStatus(20, "Подготовка временных файлов...");

            string file_ext = Path.GetExtension(pio.Filename.Value).ToUpper();

            // The request collects every uploaded file and is saved only if processing succeeds.
            EXPERT_REQUEST er = EXPERT_REQUEST.GetInstance(true);

            Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
            int num_act = 0;
            Dictionary<string, string> file_exts = new Dictionary<string, string>();
            // Each ZIP entry gets a sequential key, ACT0 for the first and ACT1 for the second;
            // the key names the import table and maps to the entry's upper-cased extension. A null
            // unzip result leaves no files, so nothing is loaded.
            if (string.Equals(file_ext, ".ZIP", StringComparison.InvariantCultureIgnoreCase))
            {
                Dictionary<string, string> result = UnZipFilesProcess.Run(content);
                if (result != null)
                {
                    foreach (KeyValuePair<string, string> item in result)
                    {
                        var file_content = System.IO.File.ReadAllBytes(item.Value);
                        EXPERT_REQUEST_FILE erf = (EXPERT_REQUEST_FILE)er.ExpertRequestFiles.AddNewChild();
                        erf.Name.Value = item.Key;
                        erf.SetContent(file_content, null);
                        files.Add($"ACT{num_act}", file_content);
                        file_exts.Add($"ACT{num_act}", Path.GetExtension(item.Key).ToUpper());
                        num_act++;
                    }
                }
            }
            else
            {
                // A non-ZIP upload becomes the single key ACT0, with the upload's own extension.
                EXPERT_REQUEST_FILE erf = (EXPERT_REQUEST_FILE)er.ExpertRequestFiles.AddNewChild();
                erf.Name.Value = pio.Filename.Value;
                erf.SetContent(content, null);
                files.Add($"ACT{num_act}", content);
                file_exts.Add($"ACT{num_act}", file_ext);
            }

            Process pr = new Process("BLANK_PROCESS");
            pr.DisableSorting = true;
            pr.DisableMoving = true;

            foreach (KeyValuePair<string, byte[]> item in files)
            {
                // Each file is bulk loaded into VCIMPORT with existing tables dropped, under the
                // table name given by its key.
                ConverterParam cp = new ConverterParam
                {
                    DropExistingTables = true,
                    IsBulkLoad = true,
                    DetectColumnTypes = false,
                    SQLDbName = "VCIMPORT"
                };

                FileToSQLItem fts = new FileToSQLItem(null, item.Key, null);
                // Only XLS and XLSX are loaded, chosen by each file's own extension. Other
                // extensions add no steps, so the tables stay empty and the result comes only from
                // the procedure.
                switch (file_exts[item.Key])
                {
                    case ".XLS":
                        pr.Add(XLSLoadProcess.Create(new XLSConverterParam(cp), new[] { (fts, item.Value) }));
                        break;
                    case ".XLSX":
                        pr.Add(XLSXLoadProcess.Create(new XLSConverterParam(cp), new[] { (fts, item.Value) }));
                        break;
                }
            }
            pr.Run();
            process.SetProcesStatus(60, "Обработка информации...");
            bool success = false;
            string load_errors = string.Empty;
            // The result handler reads only the first column of the first row; with no row or an
            // empty value, success stays false and load_errors stays empty.
            Process exp = ExecStoredProcedureProcess.Create(
                "sp_ExpertRequestProcessing",
                null,
                null,
                new ExecStoredProcedureProcess.ResultHandler[]
                    {
                        (Process p, ProcessOutput po, IDataReader reader) =>
                        {

                            if (reader.Read())
                            {
                                string q = reader.GetValue(0) as string;
                                if (!string.IsNullOrEmpty(q))
                                {
                                    // A 36-character value that parses as a Guid, in the
                                    // hyphenated 8-4-4-4-12 form, is taken as the id of the
                                    // medical request, which is fetched through the request's
                                    // apartment.
                                    if (q.Length == 36 && Guid.TryParse(q, out Guid act_id))
                                    {
                                        er.MedicalRequest =(MEDICAL_REQUEST)er.Apartment.GetInstance("IES.MEDICAL_REQUEST",act_id);
                                        success = true;
                                    }
                                    else
                                    {
                                        // Any other value is treated as XML and rewritten with
                                        // indentation as the error text; a value that is not
                                        // well-formed XML makes LoadXml throw.
                                        XmlDocument d = new XmlDocument();
                                        d.LoadXml(q);
                                        StringBuilder sb = new StringBuilder();
                                        using (XmlWriter xw = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
                                        {
                                            d.WriteTo(xw);
                                        } 
                                        load_errors = sb.ToString();
                                    }                                    
                                }
                            }
                            return ExecStoredProcedureProcess.Next.Continue;
                        },
                    });
            exp.Run();

            QueueResult qr = new QueueResult(lh.KernelId);
            // On success, the request with its files is saved and the medical request is returned;
            // otherwise FLK.xml holds the error text in UTF-8, empty if the procedure returned
            // nothing.
            if (success)
            {
                er.Save();
                qr.obj = er.MedicalRequest;
            }
            else
            {
                qr.Files.Add("FLK.xml", new SingleResult(load_errors, Encoding.UTF8));
            }

            processOutput[process] = qr;
        }
    }
}
