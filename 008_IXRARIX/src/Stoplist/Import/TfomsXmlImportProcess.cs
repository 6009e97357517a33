/*
 * Imports TFOMS XML files into either a STOP_LIST or a REP_LIST, chosen by the type of the process
 * object. For a stop list the XML is validated against stoplist.xsd, passed to sp_StopListLoad and
 * attached as a file. Items with a policy and a known change reason then stop the policy if it has
 * no stop date yet. For a rep list the upload is unpacked or wrapped as one file, and P and F
 * files go to sp_RepListLoad and sp_FlkListLoad. Both branches set the output to a batch of a
 * KERNEL_INSERT for the new ID followed by the entity load process.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;
using GEst.Expression;
using RaldaVia.SDProcessing;


namespace Stoplist.Import
{
    class TfomsXmlImportProcess : ProcessCore.ProcessHandlerBase
    {
        public override List<ProcessModel.ProcessDescriptor> GetProcesses()
        {
            List<ProcessModel.ProcessDescriptor> lsInfo = base.GetProcesses();
            lsInfo.Add(new ProcessModel.ProcessDescriptor("ImportTFOMSXmlFilesProcess"));
            return lsInfo;
        }

        public override void ExecuteProcess(Process process, ProcessOutput output)
        {
            if (process.GetHandlerName().Eq("ImportTFOMSXmlFilesProcess"))
            {
                // Any other object type is ignored; both branches read the same three fields, and
                // FileName is reduced to its file name part.
                if (process.GetProcObject() is STOP_LIST || process.GetProcObject() is REP_LIST)
                {
                    byte[] FileToLoad = (byte[])process.GetFieldValue("FileToLoad");
                    bool IsArchive = (bool)process.GetFieldValue("IsArchive");
                    string FileName = (string)process.GetFieldValue("FileName");
                    FileName = XString.ExtractFileName(FileName);
                    STOP_LIST stop_list = process.GetProcObject() as STOP_LIST;
                    if (stop_list != null)
                    {
                        // The ID is generated first because the stored procedure and the kernel
                        // insert both need it.
                        stop_list.GenerateID();
                        StringBuilder xstrError = new StringBuilder();
                        // Only errors are collected, warnings are dropped; the same handler serves
                        // schema reading and document validation, so schema errors land in the
                        // same message.
                        System.Xml.Schema.ValidationEventHandler validationHandler = new System.Xml.Schema.ValidationEventHandler((object o, System.Xml.Schema.ValidationEventArgs e) =>
                        {
                            if (e.Severity == System.Xml.Schema.XmlSeverityType.Error)
                                xstrError.AppendLine(e.Message);
                        });



                        System.Xml.Schema.XmlSchema schemaObject = null;

                        using (System.IO.FileStream fsSchemaFile = new System.IO.FileStream(XDirectory.CalcPath("stoplist.xsd"), System.IO.FileMode.Open))
                        {
                            schemaObject = System.Xml.Schema.XmlSchema.Read(fsSchemaFile, validationHandler);
                        }
                        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                        // With no resolver, external entities and DTDs are not fetched while
                        // loading.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.Schemas.Add(schemaObject);
                        using (System.IO.MemoryStream msStream = new System.IO.MemoryStream(FileToLoad))
                        {
                            xmlDoc.Load(msStream);
                        }
                        // All validation errors are gathered and thrown together as one
                        // ArgumentException, one line per message, before anything is stored.
                        xmlDoc.Validate(validationHandler);

                        if (xstrError.Length > 0)
                            throw new ArgumentException(xstrError.ToString());

                        Hashtable hash = new Hashtable();
                        hash.Add("StopListID", stop_list.GetID());
                        hash.Add("stoplistxml", XmlUtils.GetDocumentString(xmlDoc));
                        // The procedure gets the stop list ID and the whole validated document as
                        // a string.
                        Metadata.Staff.SQL.HandleStoredProcedure("sp_StopListLoad", hash);
                        // A new FILE entity is attached, then the full uploaded bytes and the file
                        // name are written into it.
                        CommonJobs.AttachFileToEntityInstance(stop_list, (FILE)Tools.LoaderManager.GetLoader("RaldaVia.FILE").NewEntity());
                        FileOperatingJobs.SaveBytesToFile(((FILE)(stop_list.TargetObjectOfLoadAPartitialy)).fsFILE_PATH, FileToLoad);
                        StringOperatingJobs.WriteStringToFile(((FILE)(stop_list.TargetObjectOfLoadAPartitialy)).fsFILE_NAME, FileName);
                        // The stop list is saved before its items are queried below.
                        process.PerformSubProcess(stop_list.GetEntityProcess());
                        // Keys are reason numbers; when the dictionary is empty, no policy is
                        // updated.
                        Dictionary<int, R001_CHANGE_REASON> dctChangeReasons = CommonGetter.GetChangeReasonDictionary(0);

                        if (dctChangeReasons.Count > 0)
                        {
                            // The keys become the In list, e.g. keys {3, 7} select items whose
                            // reason number is 3 or 7.
                            int[] reasons = new int[dctChangeReasons.Count];
                            dctChangeReasons.Keys.CopyTo(reasons, 0);
                            ConditionGroup ec = new ConditionGroup();
                            ec.Add(new FilterModel.FilterCondition(STOP_LIST_ITEM.sipStopList, new EntityValue(stop_list, null)));
                            // Items must belong to this stop list and have an insured policy.
                            ec.Add(new FilterModel.FilterCondition(STOP_LIST_ITEM.sipInsuredPolicy, new ValueModel.ConstantValue((ValueModel.ConstantValue)null), true));
                            ec.Add(new FilterModel.FilterCondition(new Path(STOP_LIST_ITEM.sipReason, STOP_LIST_ERROR.siaNumber), new ValueModel.ConstantValue(reasons), ComparisonOperator.In));
                            QueryModel.EntityQuery skq = new QueryModel.EntityQuery("IES.STOP_LIST_ITEM", ec);
                            // These targets load the fields the loop reads: policy stop date,
                            // result, reason number and DSTOP.
                            AttributeList targets = new AttributeList();
                            targets.Add(new Path(STOP_LIST_ITEM.sipInsuredPolicy, INSURED_POLICY.siaDateStop));
                            targets.Add(STOP_LIST_ITEM.sichStopListResult);
                            targets.Add(new Path(STOP_LIST_ITEM.sipReason, STOP_LIST_ERROR.siaNumber));
                            targets.Add(STOP_LIST_ITEM.siaDSTOP);
                            skq.AddTargets(targets);

                            QueryResult result = skq.SyncPerform();
                            List<Process> lsProcessSTOP_LIST_ITEM = new List<Process>();
                            foreach (STOP_LIST_ITEM sli in result)
                            {
                                // Result 1 means this import stopped the policy with DSTOP and the
                                // mapped reason; 0 means the policy already had a stop date. The
                                // dictionary lookup finds a key because the query only allows
                                // reason numbers from it.
                                if (sli.InsuredPolicy.DateStop.IsNull())
                                {
                                    sli.StopListResult.Set(1);
                                    sli.InsuredPolicy.DateStop.Set(sli.DSTOP.Value);
                                    sli.InsuredPolicy.SetREAS_STOP(dctChangeReasons[Convert.ToInt32(sli.Reason.Number)]);

                                }
                                else
                                {
                                    sli.StopListResult.Set(0);
                                }
                                lsProcessSTOP_LIST_ITEM.Add(sli.GetEntityProcess());
                            }
                            // All item changes run as one batch sub-process.
                            process.PerformSubProcess(lsProcessSTOP_LIST_ITEM.CreateBatchProcess());
                        }

                        // The kernel parameter list holds only the stop list ID, keyed by the
                        // metadata type name.
                        EntityMetadata bmEnt = EntityManager.Current.GetBusinessModelEntity("IES.STOP_LIST").Metadata;
                        KernelRequest kernelRequest = new KernelRequest();
                        KernelParameters kernelParams = new KernelParameters();
                        KernelParameterList procParam = new KernelParameterList(bmEnt);
                        procParam.Add(stop_list.GetID());
                        kernelParams.Add(bmEnt.GetType().Name, procParam);
                        kernelRequest.Add("KERNEL_INSERT", kernelParams);
                        List<Process> lsProc = new List<Process>();
                        lsProc.Add(kernelRequest.CreateEntityProcess());
                        lsProc.Add(stop_list.GetEntityLoadProcess());

                        // Returning here keeps the stop list branch from reaching the rep list
                        // code.
                        output.SetFieldValue(process, lsProc.CreateBatchProcess());

                        return;
                    }

                    REP_LIST rep_list = process.GetProcObject() as REP_LIST;
                    if (rep_list != null)
                    {
                        // This Name/Content hash is what AddArchivFilesFromHash unpacks when
                        // IsArchive is set; otherwise the upload becomes a single attachment under
                        // its own file name.
                        Dictionary<string, object> zipToHash = new Dictionary<string, object>();
                        zipToHash["Name"] = "tmp";
                        zipToHash["Content"] = DoObjectStuff.GetBytesFromString(FileToLoad);

                        ZipModel.ZipArchive fmFMRZ = new ZipModel.ZipArchive();
                        if (IsArchive)
                            fmFMRZ.AddArchivFilesFromHash(zipToHash);
                        else
                            fmFMRZ.Files.Add(new FileAttachment(FileName, FileToLoad));

                        rep_list.GenerateID();

                        if (fmFMRZ.Files.Count > 0)
                        {
                            // Only the first P file and the first F file are loaded. A second file
                            // of either kind, or a name starting with any other letter, throws. P
                            // and F matches ignore case.
                            bool isForeign = true;
                            bool isProcess = true;
                            // The F file's process and its parameters are kept so it can be
                            // restarted once the P file is loaded.
                            Process procFORL = null;
                            Hashtable hashFORL = null;
                            foreach (FileAttachment fi in fmFMRZ.Files)
                            {
                                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                                doc.XmlResolver = null;
                                // Files here are parsed without schema validation, again with no
                                // resolver.
                                doc.Load(new System.IO.MemoryStream(fi.faContent));
                                Hashtable hashTmp = new Hashtable();
                                hashTmp.Add("RepListID", rep_list.GetID());
                                hashTmp.Add("replistxml", XmlUtils.GetDocumentString(doc));
                                // The first letter of the file name picks the kind; an empty name
                                // makes Substring throw.
                                if (fi.FileName.Substring(0, 1).Eq("P", StringComparison.InvariantCultureIgnoreCase) && isProcess)
                                {
                                    Metadata.Staff.SQL.HandleStoredProcedure("sp_RepListLoad", hashTmp);
                                    // When the F file came before the P file, the process started
                                    // for it is killed once the P file is loaded and started again.
                                    if (procFORL != null)
                                    {
                                        procFORL.Kill();
                                        // The restart uses the F file's own parameters saved in
                                        // hashFORL.
                                        procFORL = Metadata.Staff.SQL.PerformStoredProcedure("sp_FlkListLoad", hashFORL);
                                    }
                                    CommonJobs.AttachFileToEntityInstance(rep_list, (FILE)Tools.LoaderManager.GetLoader("RaldaVia.FILE").NewEntity());
                                    // The saved bytes are the whole upload, not the single file
                                    // from the archive.
                                    FileOperatingJobs.SaveBytesToFile(((FILE)(rep_list.TargetObjectOfLoadAPartitialy)).fsFILE_PATH, FileToLoad);
                                    StringOperatingJobs.WriteStringToFile(((FILE)(rep_list.TargetObjectOfLoadAPartitialy)).fsFILE_NAME, FileName);
                                    process.PerformSubProcess(rep_list.GetEntityProcess());
                                    isProcess = false;
                                }
                                else if (fi.FileName.Substring(0, 1).Eq("F", StringComparison.InvariantCultureIgnoreCase) && isForeign)
                                {
                                    // The returned process is kept in procFORL.
                                    procFORL = Metadata.Staff.SQL.PerformStoredProcedure("sp_FlkListLoad", hashTmp);
                                    hashFORL = hashTmp;
                                    isForeign = false;
                                }
                                else
                                {
                                    throw new Exception("Не верное содержимое файла!");
                                }
                            }
                        }

                        // The kernel insert is built even when no files were found, with the same
                        // steps as for a stop list.
                        EntityMetadata bmEnt1 = EntityManager.Current.GetBusinessModelEntity("IES.REP_LIST").Metadata;
                        KernelRequest kernelRequest1 = new KernelRequest();
                        KernelParameters kernelParams1 = new KernelParameters();
                        KernelParameterList procParam1 = new KernelParameterList(bmEnt1);
                        procParam1.Add(rep_list.GetID());

                        kernelParams1.Add(bmEnt1.GetType().Name, procParam1);

                        kernelRequest1.Add("KERNEL_INSERT", kernelParams1);

                        List<Process> lsProc1 = new List<Process>();
                        lsProc1.Add(kernelRequest1.CreateEntityProcess());
                        lsProc1.Add(rep_list.GetEntityLoadProcess());
                        // The output gets the insert followed by the rep list load process as one
                        // batch.
                        output.SetFieldValue(process, lsProc1.CreateBatchProcess());

                    }
                }
            }
        }
    }
}
