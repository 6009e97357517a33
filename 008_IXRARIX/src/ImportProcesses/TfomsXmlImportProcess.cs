/*
 * Loads a TFOMS XML upload into the database for one of two subject types, then outputs a folded
 * process that inserts the subject's row and saves the subject. For a STOP_LIST the XML is
 * validated against stoplist.xsd and passed to sp_StopListLoad. Stop-list items whose reason
 * number is a key of the error dictionary are then matched to insured policies, and any policy
 * without a stop date is closed. For a REP_LIST the input, a ZIP archive or a single file, is
 * split into files that are sent to sp_RepListLoad or sp_FlkListLoad by the first letter of their
 * name. In both branches the original bytes and short name are attached to the subject as a FILE,
 * and the subject's process is added to the running process.
 */
using dz;
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using RaldaVia;
using RaldaVia.Common;

namespace ImportProcesses
{
    class TfomsXmlImportProcess : ValidationCore.ProcessBase
    {
        /// <summary>
        /// Nothing happens unless both the process type name and the subject type match. The casts
        /// expect FileToLoad to be a byte array, IsArchive a bool and FileName a string.
        /// </summary>
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            if (process.ProcessType.Name == "ImportTFOMSXmlFilesProcess")
            {
                if (process.Subject is STOP_LIST || process.Subject is REP_LIST)
                {
                    byte[] bytes = (byte[])process.InputData["FileToLoad"];
                    bool isArchive = (bool)process.InputData["IsArchive"];
                    string fileName = (string)process.InputData["FileName"];
                    fileName = Path.GetFileName(fileName); // переопределяем имя файла, так как извне может прийти полный путь к архиву
                    if (process.Subject is STOP_LIST)
                    {
                        STOP_LIST sel = process.Subject as STOP_LIST;
                        sel.Fill();
                        //Проверка загружаемого файла
                        XmlDocument xmlDoc;
                        StringBuilder messageText = new StringBuilder();
                        // Only error-severity messages are collected, from schema reading and from
                        // document validation alike, so warnings are ignored. Any collected text
                        // aborts the load before the stored procedure is called.
                        System.Xml.Schema.ValidationEventHandler eventHendler = delegate (object sender, System.Xml.Schema.ValidationEventArgs args)
                        {
                            if (args.Severity == System.Xml.Schema.XmlSeverityType.Error)
                            {
                                messageText.AppendLine(args.Message);
                            }
                        };
                        System.Xml.Schema.XmlSchema xmlSchema;
                        // The schema path is resolved against the current working directory, so
                        // stoplist.xsd must be found there.
                        using (FileStream stoplistxsd = new FileStream(Path.GetFullPath("stoplist.xsd"), FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            xmlSchema = System.Xml.Schema.XmlSchema.Read(stoplistxsd, eventHendler);
                        }
                        xmlDoc = new XmlDocument();
                        // With no resolver, the document loads without fetching external entities
                        // or DTDs.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.Schemas.Add(xmlSchema);
                        using (var fs = new MemoryStream(bytes))
                        {
                            xmlDoc.Load(fs);
                        }
                        // The loaded tree is checked against the schema added to xmlDoc.Schemas,
                        // and errors go through the same handler as schema-read errors.
                        xmlDoc.Validate(eventHendler);
                        if (messageText.Length > 0)
                        {
                            // All messages are thrown together, one per line, in a single
                            // ArgumentException.
                            throw new ArgumentException(messageText.ToString());
                        }

                        Hashtable spParams = new Hashtable();
                        spParams.Add("StopListID", sel.ID());
                        spParams.Add("stoplistxml", xmlDoc.OuterXml.ToUTF8()); // снимаем BOM, так как ошибка, которую не получается отловить и дать вменяемый комментарий
                        // The procedure receives the stop-list ID and the validated XML as one
                        // string.
                        SpExec.ExecNET("sp_StopListLoad", spParams);

                        // The uploaded bytes and the short file name are kept on a new FILE
                        // attached to the stop list.
                        sel.FILE = Factory.Instance.CreateObject("RaldaVia.FILE", true) as RaldaVia.Entities.FILE;
                        sel.FILE.Content.Value = bytes;
                        sel.FILE.Name.Value = fileName;
                        process.AddItem(sel.OriginalProcess());

                        // Keys are error numbers used to filter items, and values are the change
                        // reasons given to policies. When the dictionary is empty, no items are
                        // touched.
                        var errDict = STOP_LIST_ERROR.sErrDict(0);
                        if (errDict.Count > 0)
                        {
                            // The keys are copied into an int array so they can serve as the value
                            // of an In condition.
                            var errNumbers = new int[errDict.Count];
                            errDict.Keys.CopyTo(errNumbers, 0);
                            // Items are limited to this stop list, filtered on their insured
                            // policy, and kept only when the reason number is one of the
                            // dictionary keys.
                            ConditionGroup cr = new ConditionGroup();
                            cr.Add(new FieldCondition(STOP_LIST_ITEM.sipStopList, new EntityReference(sel, (string)null)));
                            cr.Add(new FieldCondition(STOP_LIST_ITEM.sipInsuredPolicy, new ConstantValue(null), true));
                            cr.Add(new FieldCondition(new GEst.Expression.Path(new PathSegment[] { STOP_LIST_ITEM.sipReason, STOP_LIST_ERROR.siaNumber }),
                                new ConstantValue(errNumbers), ConditionOperator.In));

                            var STOP_LIST_ITEMS = new Lexems.EntityQuery("IES.STOP_LIST_ITEM", cr);
                            // These are the values the loop reads: the policy's stop date, the
                            // item result, the reason number and DSTOP.
                            ColumnSet sortColumns = new ColumnSet();
                            sortColumns.Add(new GEst.Expression.Path(new PathSegment[] { STOP_LIST_ITEM.sipInsuredPolicy, INSURED_POLICY.siaDateStop }));
                            sortColumns.Add(STOP_LIST_ITEM.sichStopListResult);
                            sortColumns.Add(new GEst.Expression.Path(new PathSegment[] { STOP_LIST_ITEM.sipReason, STOP_LIST_ERROR.siaNumber }));
                            sortColumns.Add(STOP_LIST_ITEM.siaDSTOP);
                            STOP_LIST_ITEMS.Columns = sortColumns;
                            var EntitiesSet = STOP_LIST_ITEMS.Execute();

                            var lst = new List<Process>();
                            foreach (STOP_LIST_ITEM ENTITYSTOPLIST_ITEM in EntitiesSet)
                            {
                                // Worked case: if an item's policy has no DateStop and its reason
                                // number is 5, the result becomes 1, DateStop takes the item's
                                // DSTOP and ChangeReason becomes errDict[5]. A policy that is
                                // already stopped only sets the result to 0 and is left unchanged.
                                if (ENTITYSTOPLIST_ITEM.InsuredPolicy.DateStop.IsNull)
                                {
                                    ENTITYSTOPLIST_ITEM.StopListResult.Value = 1;
                                    ENTITYSTOPLIST_ITEM.InsuredPolicy.DateStop.Value = Convert.ToDateTime(ENTITYSTOPLIST_ITEM.DSTOP);
                                    ENTITYSTOPLIST_ITEM.InsuredPolicy.ChangeReason = errDict[Convert.ToInt32(ENTITYSTOPLIST_ITEM.Reason.Number)];
                                }
                                else
                                {
                                    ENTITYSTOPLIST_ITEM.StopListResult.Value = 0;
                                }
                                // Every matched item's process is collected, whether or not its
                                // policy changed, and all are folded into one process.
                                lst.Add(ENTITYSTOPLIST_ITEM.OriginalProcess());
                            }

                            process.AddItem(lst.Fold());
                        }
                        #region Сохраняем список
                        // A KERNEL_INSERT argument is built with one row, the stop list's ID, for
                        // the stop list's table. This insert is listed ahead of the stop list's
                        // own process in the output.
                        EntityType stopListType = EntityType.Get(Factory.Instance.GetType("IES.STOP_LIST"));
                        KernelCallArguments kernelArguments = new KernelCallArguments();
                        KernelInsertTable insertTable = new KernelInsertTable();
                        KernelRowList rows = new KernelRowList(stopListType);
                        rows.Add(sel.ID());
                        insertTable.Add(stopListType.Table.Name, rows);
                        kernelArguments.Add("KERNEL_INSERT", insertTable);

                        List<Process> processes = new List<Process>();
                        processes.Add(ProcessManager.ToProcess(kernelArguments));
                        processes.Add(ProcessManager.ToProcess(sel));
                        processOutput.SetOutputData(process, processes.Fold());
                        #endregion
                    }
                    else if (process.Subject is REP_LIST)
                    {
                        REP_LIST sel = process.Subject as REP_LIST;
                        // Name and Content (base64) are passed to ParsingZIPFile, which fills
                        // convClass from the archive. A non-archive input becomes a single file
                        // under its original name.
                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        parameters["Name"] = "tmp";
                        parameters["Content"] = Convert.ToBase64String(bytes);
                        ProcessFileCollection convClass = new ProcessFileCollection();
                        if (isArchive)
                        {
                            ProcessFileCollection.ParsingZIPFile(convClass, parameters);
                        }
                        else
                        {
                            convClass.Files.Add(new PackageFile(fileName, bytes));
                        }
                        sel.Fill();
                        // With no files, nothing is loaded, but the list is still inserted and
                        // output below.
                        if (convClass.Files.Count > 0)
                        {
                            // These flags let only the first P file load the main register and
                            // only the first F file start asynchronously. A second P file fails
                            // the first test and, since it does not start with F, reaches the
                            // exception.
                            bool isFirstPLoaded = true;
                            bool isFirstFLoaded = true;
                            Process tmp_proc = null;
                            foreach (var mf in convClass.Files)
                            {
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.XmlResolver = null;
                                xmlDoc.Load(new MemoryStream(mf.xFileContent));
                                Hashtable spParams = new Hashtable();
                                spParams.Add("RepListID", sel.ID());
                                spParams.Add("replistxml", xmlDoc.OuterXml.ToUTF8()); // снимаем BOM
                                if (string.Equals(mf.xBLName.Substring(0, 1), "P", StringComparison.InvariantCultureIgnoreCase) & isFirstPLoaded)
                                {
                                    SpExec.ExecNET("sp_RepListLoad", spParams); //главный файл (Реестр удачных проверок) может быть только один, поэтому используем простой Exec
                                    // If an F file came first, the process returned for its
                                    // asynchronous load is completed here, after the main register
                                    // has loaded. If the P file comes first, tmp_proc is still
                                    // null.
                                    if (tmp_proc != null)
                                    {
                                        tmp_proc.Complete();
                                    }
                                    sel.FILE = Factory.Instance.CreateObject("RaldaVia.FILE", true) as RaldaVia.Entities.FILE;
                                    sel.FILE.Content.Value = bytes; //полная копия файла
                                    sel.FILE.Name.Value = fileName; //полная копия имени файла
                                    process.AddItem(sel.OriginalProcess());
                                    isFirstPLoaded = false;
                                }
                                else if (string.Equals(mf.xBLName.Substring(0, 1), "F", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    if (isFirstFLoaded)
                                    {
                                        tmp_proc = SpExec.Exec("sp_FlkListLoad", spParams); //Реестр неудачных проверок может быть несколько - для первого асинхронно
                                    }
                                    else
                                    {
                                        SpExec.ExecNET("sp_FlkListLoad", spParams);
                                    }
                                    isFirstFLoaded = false;
                                }
                                else
                                {
                                    // A file whose name starts with neither letter, or a repeated
                                    // P file, stops the whole import here.
                                    throw new Exception("Не верное содержимое файла!");
                                }
                            }
                        }
                        // The REP_LIST table gets the same KERNEL_INSERT packaging as the
                        // stop-list branch.
                        EntityType repListType = EntityType.Get(Factory.Instance.GetType("IES.REP_LIST"));
                        KernelCallArguments kernelArguments = new KernelCallArguments();
                        KernelInsertTable insertTable = new KernelInsertTable();
                        KernelRowList rows = new KernelRowList(repListType);
                        rows.Add(sel.ID());
                        insertTable.Add(repListType.Table.Name, rows);
                        kernelArguments.Add("KERNEL_INSERT", insertTable);

                        List<Process> processes = new List<Process>();
                        processes.Add(ProcessManager.ToProcess(kernelArguments));
                        processes.Add(ProcessManager.ToProcess(sel));
                        processOutput.SetOutputData(process, processes.Fold());
                    }
                }
            }
        }
    }
}
