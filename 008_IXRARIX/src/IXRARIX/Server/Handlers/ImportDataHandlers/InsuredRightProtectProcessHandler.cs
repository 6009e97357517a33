/*
 * Imports complaint and citizen-appeal files registered under the "InsuredRightProtect" key,
 * taking either a .DBF file or a .ZIP archive. ImportPrepare lets a DBF straight through, but for
 * a ZIP it unpacks the entries, runs the FLK check and, when the archive reports version "1.0",
 * stores the unpacked list in process data under process.Name + "_load_files". ImportExecute reads
 * that list back, so for ZIPs it depends on ImportPrepare having returned true first. The DBF
 * branch replaces any same-named file record and runs sp_LoadIRP on it. The ZIP branch loads each
 * entry through its own procedure, then removes the old version and attaches the archive's PDFs.
 */
using GEst.Common;
using GEst.Processes;
using GEst.Expression;
using GEst.Parsing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using IXRARIX.Processes;
using IXRARIX.Processes.Load;
using System.Text;
using System.Data;
using RaldaVia.Extensions;
using RaldaVia.Extensions.BaseObject;
using IXRARIX.Entities.Common_Classes;
using Path = System.IO.Path;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    class InsuredRightProtectProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            var list = base.GetProcessKeys();
            list.Add(new ProcessKey("InsuredRightProtect", "IES.PROCESS_IMPORT_OBJECT"));
            return list;
        }

        /// <summary>
        /// Returns true only for a DBF, or for a ZIP that passes the FLK check with version "1.0";
        /// any other extension or version returns false.
        /// </summary>
        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            var content = GetContent(pio);
            string ext = Path.GetExtension(pio.Filename.Value).ToUpper();
            if (ext.Equals(".DBF", StringComparison.InvariantCulture))
                return true;

            if (ext.Equals(".ZIP", StringComparison.InvariantCulture))
            {
                process.SetProcesStatus(0, "Загрузка жалоб и обращений граждан.");

                process.SetProcesStatus(10, "Проведение ФЛК контроля...");
                List<LoadFileData> load_files = new List<LoadFileData>();
                var errors = new Dictionary<string, string>();
                // Fills load_files with the unpacked entries and errors with messages; the same
                // dictionary also carries the archive's "VERSION" entry read below.
                var attach_files = DataLoadUtils.LoadFiles(pio.Filename.Value, content, load_files, errors, "IES.INSURED_RIGTH_PROTECT_FILE", pio);
                // Falls back to Windows-1251 when the parameter is missing or is not an Encoding.
                var outputEncoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;
                QueueResult result = DataLoadUtils.FLKProcessing(null, lh, outputEncoding, attach_files);
                // A null result counts as a pass; only an explicit failure is put into the output
                // and stops the import.
                if (result != null && !result.Success)
                {
                    processOutput[process] = result;
                    return false;
                }

                process.SetProcesStatus(30, "Загрузка файла...");


                string version = "1.0";
                // Starts from "1.0" and takes the archive's own value when present; a ZIP with any
                // other version falls through to return false.
                if (errors["VERSION"] != null) { version = errors["VERSION"]; }

                if (version == "1.0")
                {
                    process.SetDataValue(process.Name + "_load_files", load_files);
                    return true;
                }
            }


            return false;
        }

        internal override void ImportExecute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            var statusSender = GetStatusSender(process);
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            Dictionary<string, string> load_errors = new Dictionary<string, string>();

            var content = GetContent(pio);
            string ext = Path.GetExtension(pio.Filename.Value).ToUpper();
            // Filled by ImportPrepare for ZIPs; for a DBF it is not used.
            var load_files = (List<LoadFileData>)process.GetDataValue(process.Name + "_load_files");

            if (ext.Equals(".DBF", StringComparison.InvariantCulture))
            {
                // Loads the raw DBF bytes, read as CP866, into the IRP_TBL table before any
                // records are touched.
                DBFLoadProcess.Run(System.IO.File.ReadAllBytes(pio.FilePath.Value), "VCIMPORT", "IRP_TBL", true, IesConst.Encoding.CP866, pio.Filename.Value);


                // Looks up an earlier file record with the same name; Top 1 means only one such
                // record is replaced.
                Query query = new Query("IES.INSURED_RIGTH_PROTECT_FILE");
                Criteria criteria = new Criteria();
                criteria.Add(new Criterion(new GEst.Expression.Path(FILE.siaName), new ConstOperand(pio.Filename.Value)));
                query.Condition = criteria;
                query.ReturnAttributes.Add(FILE.siaFileID);
                query.IsolationLevel = IsolationLevel.ReadUncommitted;
                query.Top = 1;
                var result = query.Run();

                if (result.Count > 0)
                {
                    Process dp = new Process("BLANK_PROCESS");
                    dp.DisableMoving = true;
                    dp.DisableSorting = true;

                    var irpf = (INSURED_RIGTH_PROTECT_FILE)result[0];

                    query = new Query("IES.COMPLAINT");
                    query.TempTableMode = true;
                    criteria = new Criteria();
                    // Selects every complaint linked to the old file, fetching its organizations
                    // and their items so the whole tree can be removed.
                    criteria.Add(new Criterion(new GEst.Expression.Path(new ILexem[] { INSURED_RIGTH_PROTECT.sipInsuredRigthProtectFile, FILE.siaFileID }), new ConstOperand(irpf.FileID.Value)));
                    query.Condition = criteria;
                    var returnAttributes = new PathsCollection();
                    returnAttributes.Add(new GEst.Expression.Path(new ILexem[] { COMPLAINT.sicComplaintOrganizations, COMPLAINT_ORGANIZATION.sicComplaintItems }));
                    query.ReturnAttributes = returnAttributes;
                    result = query.Run();

                    // Deletes are queued child first (item, then organization, then complaint,
                    // with the file record last), so each row goes before the row it belongs to.
                    foreach (COMPLAINT complaint in result)
                    {
                        foreach (COMPLAINT_ORGANIZATION cogn in complaint.ComplaintOrganizations)
                        {
                            foreach (COMPLAINT_ITEM cit in cogn.ComplaintItems)
                                dp.Add(DeleteProcess.Create(cit));
                            dp.Add(DeleteProcess.Create(cogn));
                        }
                        dp.Add(DeleteProcess.Create(complaint));
                    }
                    dp.Add(DeleteProcess.Create(irpf));

                    dp.Run();
                }

                // The new file record is saved before the procedure runs, because its primary key
                // is passed as IrpID.
                var irp_file = (INSURED_RIGTH_PROTECT_FILE)BaseObject.GetInstance("IES.INSURED_RIGTH_PROTECT_FILE", true);
                irp_file.Name.Value = pio.Filename.Value;
                irp_file.SetContent(pio.GetContent(false), null);
                irp_file.Save();
                var prms = new Hashtable();
                prms.Add("IrpID", irp_file.PrimaryKey);
                Process zip = ExecStoredProcedureProcess.Create("sp_LoadIRP", null, prms, new[] { new ExecStoredProcedureProcess.ResultHandler((Process p, ProcessOutput po, IDataReader reader) =>
                {
                    // Walks the result sets: a row with exactly one column is read as an XML error
                    // report, and any other shape moves on to the next result set.
                    while (reader.Read())
                    {
                        if (reader.FieldCount == 1)
                        {
                            string xml = reader.GetValue(0) as string;
                            load_errors = new Dictionary<string, string>();
                            DataLoadUtils.CreateFlkFile(load_errors, xml, pio.Filename.Value, irp_file.DataName, pio);
                            var outputEncoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;
                            // Error report output replaces whatever the process output held; the
                            // report is built from the XML through CreateFlkFile.
                            processOutput[process] = DataLoadUtils.FLKProcessing(string.Empty, lh, outputEncoding, load_errors);

                            // When errors come back, deletion of the just-saved file record is
                            // queued on the outer process, and the break stops reading further
                            // rows.
                            process.Add(DeleteProcess.Create(irp_file));
                            break;
                        }

                        reader.NextResult();
                    }
                    return ExecStoredProcedureProcess.Next.Continue;
                }) });
                zip.Run();

            }
            else if (ext.Equals(".ZIP", StringComparison.InvariantCulture))
            {
                process.SetProcesStatus(0, "Загрузка жалоб и обращений граждан.");


                // Run before the new record is saved, so the match can only be the previous
                // version and never the record created just below.
                Query query = new Query("IES.INSURED_RIGTH_PROTECT_FILE");
                Criteria criteria = new Criteria();
                criteria.Add(new Criterion(new GEst.Expression.Path(FILE.siaName), new ConstOperand(pio.Filename.Value)));
                query.Condition = criteria;
                query.ReturnAttributes.Add(FILE.siaFileID);
                query.IsolationLevel = IsolationLevel.ReadUncommitted;
                query.Top = 1;
                var result = query.Run();
                var infsic = (INSURED_RIGTH_PROTECT_FILE)BaseObject.GetInstance("IES.INSURED_RIGTH_PROTECT_FILE", true);
                infsic.Name.Value = pio.Filename.Value;
                infsic.SetContent(content, null);
                infsic.Save();



                // Every entry is sent to its own procedure with the entry XML, the new file ID and
                // the worker, and all entries add to the one load_errors dictionary.
                foreach (LoadFileData item in load_files)
                {
                    List<IDbDataParameter> prms = new List<IDbDataParameter>();
                    prms.Add(Parser.Current.CreateParameter("xml", item._xml, DbType.AnsiString));
                    prms.Add(Parser.Current.CreateParameter("IrpID", infsic.FileID.Value, DbType.Guid));
                    // Passes the current worker's ID when one is set, otherwise a null Guid.
                    if (LocalConfiguration.CurrentWorker != null)
                    {
                        prms.Add(Parser.Current.CreateParameter(LocalConfiguration.CurrentWorker.WorkerID.Description, "Worker", LocalConfiguration.CurrentWorker.WorkerID.Value));
                    }
                    else
                    {
                        prms.Add(Parser.Current.CreateParameter("Worker", DBNull.Value, DbType.Guid));
                    }
                    DataLoadUtils.DBLoadRunOptions options = new DataLoadUtils.DBLoadRunOptions
                    {
                        Procedure = item._procedureName,
                        IsBulkMode = false,
                        Parameters = prms.ToDictionary(p => p.ParameterName, p => p),
                        LoadErrors = load_errors,
                        FileName = pio.Filename.Value,
                        DataName = "IES.INSURED_RIGTH_PROTECT_FILE",
                        Pio = pio,
                        StatusSender = statusSender
                    };
                    DataLoadUtils.DBLoadRun(options);
                }

                var outputEncoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;
                // One FLK check covers the errors from all entries together; a failure becomes the
                // output and skips the steps below.
                QueueResult dbcomerr = DataLoadUtils.FLKProcessing(null, lh, outputEncoding, load_errors);
                if (dbcomerr != null && !dbcomerr.Success)
                {
                    processOutput[process] = dbcomerr;
                }
                else
                {
                    // The old version is removed only after the new one has loaded without errors,
                    // through sp_IRPDel with the earlier record's key.
                    if (result.Count > 0)
                    {
                        process.SetProcesStatus(70, "Удаление старой версии файла...");
                        var prms1 = new Dictionary<string, object>();
                        prms1.Add("FileID", result[0].PrimaryKey);
                        ExecStoredProcedureProcess.Run("sp_IRPDel", prms1);
                    }

                    // Unpacks the archive again, giving file names as keys and extracted paths as
                    // values, which ReadAllBytes reads below.
                    var attach_files = UnZipFilesProcess.Run(content);
                    infsic.FetchAttributes = new GEst.Expression.PathsCollection(INSURED_RIGTH_PROTECT_FILE.sicInsuredRigthProtects);
                    infsic.Fetch(false);
                    Process attach_proc = new Process("BLANK_PROCESS");
                    // Attachments are made only when the new file has at least one linked record,
                    // and all of them go to the first one.
                    if (infsic.InsuredRigthProtects.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> attach_file in attach_files)
                        {
                            // Matches file names ending in ".PDF" regardless of case; other
                            // entries are skipped.
                            if (!attach_file.Key.EndsWith(".PDF", StringComparison.InvariantCultureIgnoreCase))
                                continue;
                            IRP_ATTACHMENT_DOC attachmentDoc = (IRP_ATTACHMENT_DOC)BaseObject.GetInstance("IES.IRP_ATTACHMENT_DOC", true);
                            attachmentDoc.InsuredRigthProtect = (INSURED_RIGTH_PROTECT)infsic.InsuredRigthProtects[0].GetTheSame();

                            string base64 = Convert.ToBase64String(System.IO.File.ReadAllBytes(attach_file.Value));
                            attachmentDoc.ContentB64.Value = base64;
                            attachmentDoc.Name.Value = attach_file.Key;
                            attach_proc.Add(SaveProcess.Create(attachmentDoc));
                        }
                    }

                    // Runs whether or not any attachments were queued.
                    attach_proc.Run();

                    // A successful ZIP import ends with the new file record as the result object.
                    processOutput[process] = new QueueResult(lh.KernelId) { obj = infsic };


                    process.SetProcesStatus(100, "Готово...");
                }
            }
        }


    }
}
