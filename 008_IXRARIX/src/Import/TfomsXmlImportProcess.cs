/*
 * Handles the "ImportTFOMSXmlFilesProcess" process for two kinds of objects, a stop list and a
 * register list, with the uploaded bytes taken from the process parameters. For a stop list, the
 * XML is checked against stoplist.xsd and handed to sp_StopListLoad. The upload is then stored as
 * the list's file, and items whose reasons are configured close the stop dates of their insured
 * policies. For a register list, the upload is read as an archive or as one file, each P entry
 * goes to sp_RepListLoad, and the F entry's sp_FlkListLoad is ordered after it. Both branches end
 * by pushing a batch of a KERNEL_INSERT set process keyed by the list's ID and the list's ref
 * process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Collections;
using System.Xml;

using GEst.Expression;
using GEst.Utils;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Entities;
using IXRARIX.Entities;
using RaldaVia.Tools;
using RaldaVia.Smev;


namespace Import
{
    internal class TfomsXmlImportProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Does anything only when the process name matches and the object is a STOP_LIST or
        /// REP_LIST; for any other process, output receives nothing.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (process.Name.Equals("ImportTFOMSXmlFilesProcess"))
            {
                if (process.Object is STOP_LIST || process.Object is REP_LIST)
                {
                    // The parameters are cast directly, so a missing IsArchive value makes the
                    // unboxing cast throw before any work is done.
                    byte[] ArchFile = (byte[])process.GetParameterValue("FileToLoad");
                    bool IsArchive = (bool)process.GetParameterValue("IsArchive");
                    string fileName = (string)process.GetParameterValue("FileName");
                    // The converted name is stored as the file name in both branches, and it names
                    // the single entry when the register upload is not an archive.
                    fileName = Registry.ConvertTFOMSFileNameWindowsToUnix(fileName);
                    if (process.Object is STOP_LIST STOPLIST)
                    {
                        #region СтопЛист
                        IDataProvider.ChangeCurrentObject(STOPLIST);

                        // Only errors are collected; warnings pass. The same handler serves both
                        // schema reading and document validation, so schema problems also end up
                        // in this text.
                        StringBuilder validationErrors = new StringBuilder();
                        System.Xml.Schema.ValidationEventHandler eventHandler = new System.Xml.Schema.ValidationEventHandler(
                        delegate (object sender, System.Xml.Schema.ValidationEventArgs e)
                        {
                            if (e.Severity == System.Xml.Schema.XmlSeverityType.Error)
                            {
                                validationErrors.AppendLine(Utl.GetXmlValidationErrorString(e));
                            }
                        });
                        //ищем описание схемы в каталоге схем
                        System.Xml.Schema.XmlSchema s = null;
                        // The schema comes from the schema catalog and is read before the
                        // document, so that it can be added to doc.Schemas and used by Validate.
                        using (System.IO.FileStream f = new System.IO.FileStream(Registry.GetXSDFileName("stoplist.xsd"), System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            s = System.Xml.Schema.XmlSchema.Read(f, eventHandler);
                        }
                        XmlDocument doc = new XmlDocument();
                        // загружаем схему для корректного анализа содержимого файла
                        doc.Schemas.Add(s);
                        using (MemoryStream mStream = new MemoryStream(ArchFile))
                        {
                            //загружает информацию 
                            doc.Load(mStream);
                        }
                        // All validation errors are gathered first and thrown together. An invalid
                        // file therefore stops the process before sp_StopListLoad runs or any file
                        // is stored.
                        doc.Validate(eventHandler);
                        if (validationErrors.Length > 0)
                        {
                            throw new ArgumentException(validationErrors.ToString());
                        }
                        Hashtable pars = new Hashtable();
                        pars.Put("StopListID", STOPLIST.GetID());
                        // The procedure receives the whole validated document as one string,
                        // converted by GetBase64Sting from OuterXml.
                        pars.Put("stoplistxml", doc.OuterXml.GetBase64Sting());
                        Foms.ExecuteProc("sp_StopListLoad", pars);

                        // The new FILE holds the original uploaded bytes, not the XML as
                        // re-serialized by doc.OuterXml.
                        STOPLIST.FILE = (FILE)Registry.GetObject("RaldaVia.FILE", true);
                        STOPLIST.FILE.FILE_CONTENT.sia_content = ArchFile;
                        STOPLIST.FILE.Name = fileName;
                        process.AddSubProcess(STOPLIST.CreateProcess());

                        // The map is keyed by reason number and gives the change reason to set on
                        // a policy. When it is empty, no items are read and no policies change.
                        var reasons = R001.CHANGE_REASONS(0);
                        if (reasons.Count > 0)
                        {
                            // The keys are copied into an int array so that they can feed the In
                            // condition on the item's reason number.
                            int[] reason_ids = new int[reasons.Count];
                            reasons.Keys.CopyTo(reason_ids, 0);
                            ConditionGroups.ConditionGroup path = new ConditionGroups.ConditionGroup();
                            // Limits the items to those that belong to the stop list just loaded.
                            path.Add(new FieldConditions.BinaryCondition(STOP_LIST_ITEM.sipStopList, new EntityReferences.EntityReference(STOPLIST, null)));
                            path.Add(new FieldConditions.BinaryCondition(STOP_LIST_ITEM.sipInsuredPolicy, new ConstantValues.ConstantValue(null), true));
                            path.Add(new FieldConditions.BinaryCondition(new GEst.Expression.Path(new EntityModel.EntityField[] { STOP_LIST_ITEM.sipReason, STOP_LIST_ERROR.siaNumber }), new ConstantValues.ConstantValue(reason_ids), ComparisonOperators.ComparisonOperator.In));
                            EntityQueries.EntityQuery selector = new EntityQueries.EntityQuery("IES.STOP_LIST_ITEM", path);
                            SortSpecifications.PathSelector sort = new SortSpecifications.PathSelector();
                            // Sorting first by the policy stop date decides which item closes a
                            // shared policy. For example, if two items point to one open policy,
                            // the first one read sets siaDateStop, and the second then sees a
                            // non-empty date and gets siaNumFlk 0.
                            sort.Add(new GEst.Expression.Path(new EntityModel.EntityField[] { STOP_LIST_ITEM.sipInsuredPolicy, INSURED_POLICY.siaDateStop }));
                            sort.Add(STOP_LIST_ITEM.sichStopListResult);
                            sort.Add(new GEst.Expression.Path(new EntityModel.EntityField[] { STOP_LIST_ITEM.sipReason, STOP_LIST_ERROR.siaNumber }));
                            sort.Add(STOP_LIST_ITEM.siaDSTOP);
                            selector.Selector = sort;
                            var items = selector.Records;
                            List<Process> list = new List<Process>();
                            foreach (STOP_LIST_ITEM i in items)
                            {
                                // A policy with no stop date is closed with the item's DSTOP and
                                // the reason mapped from its number, and the item is marked 1. An
                                // already closed policy leaves the item marked 0.
                                if (RaldaVia.Tools.Utl.Empty(i.sipInsuredPolicy.siaDateStop))
                                {
                                    i.siaNumFlk = 1;
                                    i.sipInsuredPolicy.siaDateStop = i.siaDSTOP;
                                    i.sipInsuredPolicy.sipChangeReason = reasons[i.sipReason.siaNumber];
                                }
                                else
                                {
                                    i.siaNumFlk = 0;
                                }
                                list.Add(i.CreateProcess());
                            }
                            // Every item's process runs together as one batch sub-process.
                            process.AddSubProcess(list.CreateBatchProcess());
                        }

                        // The KERNEL_INSERT request carries the stop list ID under the ID field's
                        // class name from the STOP_LIST descriptor. It is pushed together with the
                        // list's ref process.
                        EntityDescriptors.EntityDescriptor xdic = XDataDictionary.Current.GetXDictionary("IES.STOP_LIST").Descriptor;
                        KernelRequests.KernelRequest cms = new KernelRequests.KernelRequest();
                        KernelParameterMaps.KernelParameterMap attr = new KernelParameterMaps.KernelParameterMap();
                        KernelParameterLists.KernelParameterValues values = new KernelParameterLists.KernelParameterValues(xdic);
                        values.Add(STOPLIST.GetID());
                        attr.Add(xdic.sidID.ClassName, values);
                        cms.Add("KERNEL_INSERT", attr);
                        List<Process> processes = new List<Process>();
                        processes.Add(cms.CreateSetProcess());
                        processes.Add(STOPLIST.CreateRefProcess());

                        output.PushObject(process, processes.CreateBatchProcess());
                        #endregion
                    }
                    else if (process.Object is REP_LIST)
                    {
                        #region РеестрЛистОШибок

                        REP_LIST REESTR = (REP_LIST)process.Object;
                        // The "tmp" name and hex content are used only for an archive, where
                        // SetFromDictionary fills the entry list from them. A plain file becomes
                        // one entry with the converted name and raw bytes.
                        Dictionary<string, object> fileinfo = new Dictionary<string, object>();
                        fileinfo["Name"] = "tmp";
                        fileinfo["Content"] = RaldaVia.Tools.Utl.ByteArrayToHexString(ArchFile);
                        ArchiveModel.ArchiveEntryList input_ds = new ArchiveModel.ArchiveEntryList();
                        if (IsArchive)
                        {
                            IDataProvider.SetFromDictionary(input_ds, fileinfo);
                        }
                        else
                        {
                            input_ds.FILE_LIST.Add(new ExportFiles.ExportFile(fileName, ArchFile));
                        }

                        IDataProvider.ChangeCurrentObject(REESTR);

                        // заходим в контейнер со списком файлов
                        if (input_ds.FILE_LIST.Count > 0)
                        {
                            // IMPORT_STATUS stays true until the first F entry and REESTR_STATUS
                            // until the first P entry. A second P or F entry fails both tests and
                            // reaches the throw.
                            bool IMPORT_STATUS = true;
                            bool REESTR_STATUS = true;
                            // Holds the sp_FlkListLoad process, which is created when the F entry
                            // is read but may be run later.
                            RaldaVia.Common.Process update_rep = null;

                            foreach (ExportFiles.ExportFile f in input_ds.FILE_LIST)
                            {
                                // Unlike the stop list, these entries are loaded without schema
                                // validation.
                                XmlDocument doc = new XmlDocument();
                                using (MemoryStream stream = new MemoryStream(f.FileContent))
                                {
                                    doc.Load(stream);
                                }
                                // The same parameters serve sp_RepListLoad for a P entry and
                                // sp_FlkListLoad for an F entry.
                                Hashtable pars = new Hashtable();
                                pars.Put("RepListID", REESTR.GetID());
                                pars.Put("replistxml", doc.OuterXml.GetBase64Sting());

                                // P and F match in either case.
                                if (f.FileName.Substring(0, 1).Equals("P", StringComparison.InvariantCultureIgnoreCase) && REESTR_STATUS)
                                {
                                    Foms.ExecuteProc("sp_RepListLoad", pars);
                                    // The F load is only run after sp_RepListLoad. If the F file
                                    // comes before the P file, its process waits in update_rep
                                    // until then. If the F file comes after, it runs at once, and
                                    // with no P file it runs after all files are read.
                                    if (!(update_rep is null))
                                        Foms.Message(update_rep);
                                    // The stored file is the whole upload, ArchFile, named with
                                    // the converted name, even when it is an archive holding
                                    // several entries.
                                    REESTR.FILE = (FILE)Registry.GetObject("RaldaVia.FILE", true);
                                    REESTR.FILE.FILE_CONTENT.sia_content = ArchFile;
                                    REESTR.FILE.Name = fileName;


                                    process.AddSubProcess(REESTR.CreateProcess());
                                    REESTR_STATUS = false;

                                }
                                else if (f.FileName.Substring(0, 1).Equals("F", StringComparison.InvariantCultureIgnoreCase) && IMPORT_STATUS)
                                {
                                    // Only creates the process; whether it runs now, after the P
                                    // load or after the loop depends on REESTR_STATUS.
                                    update_rep = Foms.CreateProcess("sp_FlkListLoad", pars);
                                    IMPORT_STATUS = false;
                                    if (!REESTR_STATUS)
                                        Foms.Message(update_rep);
                                }
                                else
                                {
                                    // Any name starting with something other than P or F, or a
                                    // repeated P or F, aborts the import. An empty entry name
                                    // makes Substring throw first.
                                    throw new Exception("Не верное содержимое файла!");
                                }
                            }
                            // Tracing the three orders (F then P, P then F, F alone), each F
                            // process is run exactly once. With no F entry, nothing runs here.
                            if (REESTR_STATUS && !(update_rep is null))
                                Foms.Message(update_rep);
                        }

                        // This closing step runs even when the entry list is empty, and it mirrors
                        // the stop list branch with the REP_LIST descriptor and the register ID.
                        EntityDescriptors.EntityDescriptor xdic = XDataDictionary.Current.GetXDictionary("IES.REP_LIST").Descriptor;
                        KernelRequests.KernelRequest cms = new KernelRequests.KernelRequest();
                        KernelParameterMaps.KernelParameterMap attr = new KernelParameterMaps.KernelParameterMap();
                        KernelParameterLists.KernelParameterValues values = new KernelParameterLists.KernelParameterValues(xdic);
                        values.Add(REESTR.GetID());
                        attr.Add(xdic.sidID.ClassName, values);
                        cms.Add("KERNEL_INSERT", attr);
                        List<Process> processes = new List<Process>();
                        processes.Add(cms.CreateSetProcess());
                        processes.Add(REESTR.CreateRefProcess());

                        output.PushObject(process, processes.CreateBatchProcess());

                        #endregion
                    }
                }
            }
        }
    }
}
