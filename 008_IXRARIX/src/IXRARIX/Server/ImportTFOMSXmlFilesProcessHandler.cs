/*
 * Handles ImportTFOMSXmlFilesProcess for an uploaded stop list or REP list. It reads the upload
 * bytes, the archive flag and the file name from the process parameters, then branches on the type
 * of process.Object. A stop list is checked against stoplist.xsd and sent to sp_StopListLoad. Its
 * items with configured reasons then get an APPLY or AVAIL result, and APPLY items stop their
 * policies. A REP list is split into its P and F files, which go to sp_RepListLoad and
 * sp_FlkListLoad, and the F load never runs before the P load. Both branches keep the upload as a
 * FILE, attach a save, and set the output to a kernel insert notice followed by opening the list's
 * form.
 */
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Processes.UI;

namespace IXRARIX.Server
{
    /// <summary>
    /// Registered under a single process key; Prepare does all the work for that name and ignores
    /// any other process.
    /// </summary>
    class ImportTFOMSXmlFilesProcessHandler : BaseHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            // Keeps the keys from BaseHandler and adds this handler's own process name.
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("ImportTFOMSXmlFilesProcess"));
            return result;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "ImportTFOMSXmlFilesProcess")
            {
                // A null object, or an object of any other type, falls through with nothing done.
                if (process.Object != null
                    && (process.Object is STOP_LIST || 
                        process.Object is REP_LIST
                    )
                   )
                {
                    byte[] bytes = (byte[])process.GetParameterValue("FileToLoad");
                    bool IsArchive = (bool)process.GetParameterValue("IsArchive");
                    //Имя файла загрузки
                    String FileName = (string)process.GetParameterValue("FileName");
                    // Only the last path segment is kept, so an upload named C:\in\P123.xml is
                    // stored as P123.xml.
                    FileName = System.IO.Path.GetFileName(FileName);

                    if (process.Object is STOP_LIST)
                    {
                        STOP_LIST stoplist = process.Object as STOP_LIST;
                        stoplist.DropIsNewFlag();
                        #region Validation
                        StringBuilder errors = new StringBuilder();

                        // Collects only Error-severity messages, from both reading the schema and
                        // validating the document; warnings are dropped.
                        ValidationEventHandler veh = delegate (object sender, ValidationEventArgs e) {
                            if (e.Severity == XmlSeverityType.Error)
                            {
                                errors.AppendLine(e.Message);
                            }
                        };

                        XmlSchema xmlSchema = null;
                        using (FileStream fs =
                            new FileStream(DataLoadUtils.GetXmlFileNameWithPath("stoplist.xsd"),
                                                    FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            // The schema file is opened again on each import and read through the
                            // same handler, so schema errors also end in the exception below.
                            xmlSchema = XmlSchema.Read(fs, veh);
                        }

                        XmlDocument doc = new XmlDocument();
                        doc.Schemas.Add(xmlSchema);

                        using (MemoryStream ms = new MemoryStream(bytes))
                        {
                            doc.Load(ms);
                        }

                        // Validate checks the loaded document against the schema added above, and
                        // every error is gathered before any failure is raised.
                        doc.Validate(veh);

                        if (errors.Length > 0)
                        {
                            // Any error stops the import before the stored procedure is called,
                            // with all messages joined one per line.
                            throw new ArgumentException(errors.ToString());
                        }
                        #endregion

                        Hashtable hashtable;
                        hashtable = new Hashtable();
                        // sp_StopListLoad gets the stop list key and the whole root element as
                        // text; Run is called here directly, while the save below is only created
                        // and attached to the process.
                        hashtable.Add("StopListID", stoplist.PrimaryKey);
                        hashtable.Add("stoplistxml", doc.DocumentElement.OuterXml);
                        ExecStoredProcedureProcess.Run("sp_StopListLoad", hashtable);

                        // The raw upload bytes are kept with the stop list as a new FILE object
                        // named after the upload.
                        stoplist.XmlFile = (FILE)GEst.Common.BaseObject.GetInstance("RaldaVia.FILE", true);
                        stoplist.XmlFile.SetContent(bytes);
                        stoplist.XmlFile.Name.Value = FileName;

                        process.Add(SaveProcess.Create(stoplist));

                        // Keys are stop-list reason numbers and values are the change reason given
                        // to a stopped policy; an empty map skips the item pass.
                        Dictionary<int, R001_CHANGE_REASON> h001_list =
                            LocalConfiguration.GetCompanyStopListSettings();

                        if (h001_list.Count > 0)
                        {
                            int[] err_array = new int[h001_list.Count];
                            h001_list.Keys.CopyTo(err_array, 0);

                            // Selects items of this stop list whose reason number is one of the
                            // configured keys, with a further criterion on InsuredPolicy against
                            // null. The query runs after sp_StopListLoad was called, so it reads
                            // the items as they stand after the load.
                            Criteria cr = new Criteria();
                            cr.Add(new Criterion(STOP_LIST_ITEM.sipStopList, new BaseObjectOperand(stoplist)));
                            cr.Add(new Criterion(STOP_LIST_ITEM.sipInsuredPolicy,
                                                 new ConstOperand(null),true));
                            cr.Add(new Criterion(new GEst.Expression.Path(STOP_LIST_ITEM.sipReason,STOP_LIST_ERROR.siaNumber),
                                                 new ConstOperand(err_array),CriterionOperator.In));
                            Query query = new Query("IES.STOP_LIST_ITEM", cr);
                            PathsCollection returns = new PathsCollection();
                            // Only the attributes the loop below reads or writes are requested.
                            returns.Add(new GEst.Expression.Path(STOP_LIST_ITEM.sipInsuredPolicy,INSURED_POLICY.siaDateStop));
                            returns.Add(STOP_LIST_ITEM.sichStopListResult);
                            returns.Add(new GEst.Expression.Path(STOP_LIST_ITEM.sipReason, STOP_LIST_ERROR.siaNumber));
                            returns.Add(STOP_LIST_ITEM.siaDSTOP);
                            query.ReturnAttributes = returns;
                            QueryResult qr = query.Run();

                            List<RaldaVia.Common.Process> stpLst = new List<RaldaVia.Common.Process>();

                            // A policy without a stop date gets DSTOP as its stop date and the
                            // change reason mapped from the item's reason number, and the item is
                            // marked APPLY. An item whose policy already has a stop date is marked
                            // AVAIL. The dictionary lookup cannot miss, because the query kept
                            // only configured reason numbers.
                            foreach (STOP_LIST_ITEM item in qr)
                            {
                                if (item.InsuredPolicy.DateStop.IsNull)
                                {
                                    item.StopListResult.Value = (int)StopListResult.APPLY;
                                    item.InsuredPolicy.DateStop.Value = item.DSTOP.Value;
                                    item.InsuredPolicy.ChangeReason =
                                        h001_list[item.Reason.Number.Value];
                                } 
                                else
                                {
                                    item.StopListResult.Value = (int)StopListResult.AVAIL;
                                }
                                stpLst.Add(SaveProcess.Create(item));
                            }

                            // The saves of all items are gathered into one group process attached
                            // to the import.
                            process.Add(GroupProcess.Create(stpLst));
                        }

                        // Builds a KERNEL_INSERT notice keyed by the stop list's primary key,
                        // using the primary-key description of IES.STOP_LIST and its owner's name.
                        DescriptionSet desc = ObjectDescriptionHelper.CurrentSet;
                        IValueAttributeDescription right_desc_id =
                            desc.GetObjectDescription("IES.STOP_LIST").PrimaryKey;
                        
                        KernelProcess process_kernel = new KernelProcess();
                        KernelObjects insertObjects = new KernelObjects();
                        KernelObject insertObject = new KernelObject(right_desc_id);
                        insertObject.Add(stoplist.PrimaryKey);
                        insertObjects.Add(right_desc_id.Owner.Name, insertObject);
                        process_kernel.Add("KERNEL_INSERT", insertObjects);

                        List<RaldaVia.Common.Process> all_processes = new List<RaldaVia.Common.Process>();

                        all_processes.Add(NotifyObjectsChangedProcess.Create(process_kernel));

                        //После загрузки нужно открыть список
                        all_processes.Add(OpenFormProcess.Create(stoplist));

                        // Within the group, the notice comes before opening the form, and the
                        // group becomes this process's output.
                        processOutput[process] = GroupProcess.Create(all_processes);
                    }

                    if (process.Object is REP_LIST)
                    {
                        REP_LIST replist = process.Object as REP_LIST;
                        Dictionary<string, object> filedata = new Dictionary<string, object>();
                        // For an archive, the upload is handed to FileZip as a base64 Content
                        // entry under the name tmp, and Files is read afterwards. A plain file
                        // becomes the only entry, under the upload's file name.
                        filedata["Name"] = "tmp";
                        filedata["Content"] = System.Convert.ToBase64String(bytes);

                        FileZip repfiles = new FileZip();
                        if (IsArchive)
                            repfiles.FillFromJsonObject(filedata);
                        else
                            repfiles.Files.Add(new File(FileName, bytes));

                        replist.DropIsNewFlag();

                        // With no entries nothing is loaded, but the notice and form output below
                        // are still produced.
                        if (repfiles.Files.Count > 0)
                        {
                            // is_it_1st_file stays true until a P file has loaded, and
                            // is_it_1st_load stays true until an F file has. flk_process holds an
                            // F load met before any P file.
                            bool is_it_1st_file = true;
                            bool is_it_1st_load = true;
                            RaldaVia.Common.Process flk_process = null;
                            foreach (File file in repfiles.Files)
                            {
                                // Each entry is parsed as XML without schema validation and sent
                                // whole, together with the list key.
                                XmlDocument doc = new XmlDocument();
                                doc.Load(new MemoryStream(file.Content));

                                Hashtable hashtable;
                                hashtable = new Hashtable();
                                hashtable.Add("RepListID", replist.PrimaryKey);
                                hashtable.Add("replistxml", doc.DocumentElement.OuterXml);
                                // The first letter of the entry name, in any case, chooses the
                                // procedure. A second P file, a second F file, or a name starting
                                // with any other letter fails both branches and throws.
                                if (file.Name.Substring(0, 1).Equals("P",StringComparison.InvariantCultureIgnoreCase) && is_it_1st_file)
                                {
                                    // After sp_RepListLoad, a deferred F load runs at once; with
                                    // entries F1.xml then P1.xml, the F procedure is created on
                                    // the first entry and run here.
                                    ExecStoredProcedureProcess.Run("sp_RepListLoad", hashtable);

                                    if (flk_process != null)
                                    {
                                        flk_process.Run();
                                    }
                                    
                                    // The stored FILE holds the whole upload, archive or not,
                                    // under the upload's name rather than this entry's.
                                    replist.XmlFile = (FILE)GEst.Common.BaseObject.GetInstance("RaldaVia.FILE", true);
                                    replist.XmlFile.SetContent(bytes);
                                    replist.XmlFile.Name.Value = FileName;

                                    process.Add(SaveProcess.Create(replist));
                                    is_it_1st_file = false;
                                }
                                else if (file.Name.Substring(0, 1).Equals("F", StringComparison.InvariantCultureIgnoreCase) && is_it_1st_load)
                                {
                                    // Before the P file has loaded, sp_FlkListLoad is created and
                                    // deferred. After it has loaded, the procedure runs directly.
                                    if (is_it_1st_file)
                                    {
                                        flk_process = ExecStoredProcedureProcess
                                                        .Create("sp_FlkListLoad", hashtable);
                                    }
                                    else
                                    {
                                        ExecStoredProcedureProcess.Run("sp_FlkListLoad", hashtable);
                                    }
                                    is_it_1st_load = false;
                                }
                                else
                                {
                                    throw new Exception("Не верное содержимое файла!");
                                }
                            }
                            // An upload with an F file but no P file still runs the deferred F
                            // load here, after the loop.
                            if (flk_process != null && is_it_1st_file)
                            {
                                flk_process.Run();
                            }
                        }

                        // Same notice and form output as the stop-list branch, built for
                        // IES.REP_LIST.
                        DescriptionSet desc = ObjectDescriptionHelper.CurrentSet;
                        IValueAttributeDescription right_desc_id =
                            desc.GetObjectDescription("IES.REP_LIST").PrimaryKey;

                        KernelProcess process_kernel = new KernelProcess();
                        KernelObjects insertObjects = new KernelObjects();
                        KernelObject insertObject = new KernelObject(right_desc_id);
                        insertObject.Add(replist.PrimaryKey);
                        insertObjects.Add(right_desc_id.Owner.Name, insertObject);
                        process_kernel.Add("KERNEL_INSERT", insertObjects);

                        List<RaldaVia.Common.Process> all_processes = new List<RaldaVia.Common.Process>();

                        all_processes.Add(NotifyObjectsChangedProcess.Create(process_kernel));

                        //После загрузки нужно открыть список
                        all_processes.Add(OpenFormProcess.Create(replist));

                        processOutput[process] = GroupProcess.Create(all_processes);
                    }
                }
            }
        }
    }
}
