/*
 * Imports a TFOMS XML file for one of two inputs. For a stop list, the XML is validated against
 * stoplist.xsd and loaded by a stored procedure. Its items are then linked to the loaded tariffs,
 * and the process object is set to the item list. For a rep list, the entries of an archive, or
 * the single file, go to the P or F procedures according to the first letter of their name. Both
 * paths keep the uploaded bytes as the input's file record. They then start a KERNEL_INSERT entity
 * process and a file-import process for the saved input.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Reflection;
using RaldaVia.Common;
using RaldaVia.Tools;
using System.IO.Compression;
using RaldaVia.Entities;
using IXRARIX.Entities;
using IES.Lib;
using Common2;
using Conditions;
using Constants;
using Core;
using ProcessHandlers;
using Requests;

namespace StopListImport
{
    class StopListImportHandler : ProcessHandlerBase
    {
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (process.Name == "ImportTFOMSXmlFilesProcess")
            {
                if ((process.Input is StopListFileForImport) || (process.Input is RepListFileForImport))
                {
                    byte[] fileForLoad = (byte[])process.GetInputParameter("FileToLoad");
                    bool archive = (bool)process.GetInputParameter("IsArchive");
                    string fileName = (string)process.GetInputParameter("FileName");
                    // Only the bare name is kept, so the stored file record never carries the
                    // client's directory path.
                    fileName = System.IO.Path.GetFileName(fileName);

                    StopListFileForImport stopListFileForImport = process.Input as StopListFileForImport;
                    if (stopListFileForImport != null)
                    {
                        // The input is saved first because its ID is passed to sp_StopListLoad and
                        // to the follow-up processes.
                        stopListFileForImport.Save();
                        StringBuilder sb = new StringBuilder();
                        // The same handler serves schema reading and document validation. It
                        // collects only messages with Error severity, so warnings never stop the
                        // import.
                        ValidationEventHandler validator = delegate(object sender, System.Xml.Schema.ValidationEventArgs args)
                        {
                            if ((args.Severity == System.Xml.Schema.XmlSeverityType.Error))
                            {
                                sb.AppendLine(args.Message);
                            }
                        };

                        XmlSchema xmlSchema = null;
                        // The schema is read from the Import Settings folder beside the executing
                        // assembly. FileMode.Open throws if the file is not there.
                        using (FileStream xS = new FileStream(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Import Settings\\stoplist.xsd"), System.IO.FileMode.Open))
                        {
                            xmlSchema = XmlSchema.Read(xS, validator);
                        }

                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Schemas.Add(xmlSchema);

                        using (MemoryStream fileStream = new MemoryStream(fileForLoad))
                        {
                            xmlDoc.Load(fileStream);
                        }

                        // Validation runs after loading. All error messages are then thrown
                        // together, one per line, before anything is written by the procedure.
                        xmlDoc.Validate(validator);

                        if (sb.Length > 0)
                        {
                            throw new System.ArgumentException(sb.ToString());
                        }

                        Hashtable slParams = new Hashtable();
                        slParams.Add("StopListID", stopListFileForImport.ID);
                        // The validated XML is parsed again into an XDocument from its OuterXml
                        // text, to serve as the procedure parameter.
                        slParams.Add("stoplistxml", System.Xml.Linq.XDocument.Parse(xmlDoc.OuterXml));
                        RSDataModule.Execute("sp_StopListLoad", slParams);

                        // A new file record keeps the original uploaded bytes and the bare file
                        // name.
                        stopListFileForImport.SetInputFile((FileRecord)RSDataModule.QueryInterface("RaldaVia.FILE", true));
                        stopListFileForImport.GetInputFile().Content.SetValue(fileForLoad);
                        stopListFileForImport.GetInputFile().Name.SetValue(fileName);

                        // The process object is the stop list unless tariffs exist. In that case
                        // it is replaced by the item list.
                        process.SetProcessObject(ProcessingData.GetObjectAsProcess(stopListFileForImport));

                        // The dictionary is keyed by tariff ID. When it is empty, the item step is
                        // skipped.
                        Dictionary<int, StopItem> loadedTarifs = StopList.LoadTarifs(0);
                        if (loadedTarifs.Count > 0)
                        {
                            // The keys are copied into an array so they can be used as the value
                            // list of the IN condition.
                            int[] tariffsToLoad = new int[loadedTarifs.Count];
                            loadedTarifs.Keys.CopyTo(tariffsToLoad,0);
                            ItemBatch stopItemFilter = new ItemBatch();
                            stopItemFilter.Add(new Condition(StopListItem.StopList, new ValueWrapper(stopListFileForImport, null)));
                            stopItemFilter.Add(new Condition(StopListItem.Actual, new Constant(null), true));
                            // Only items of this stop list whose tariff ID is among the loaded
                            // keys are selected. So the dictionary lookup at 187 finds its key for
                            // every item returned.
                            stopItemFilter.Add(new Condition(new FilterGroup(new FilterCondition[] { StopListItem.Tariff, Tariff.Id }), new Constant(tariffsToLoad), ExpressionTermOperation.OperationIn));

                            EntityQuery stopItemQuery = new EntityQuery("IES.STOP_LIST_ITEM", stopItemFilter);
                            FactLoadResult stopItemFields = new FactLoadResult();
                            // Actual, the item ID, the tariff ID and TariffId are loaded, since
                            // the loop reads them.
                            stopItemFields.AddPath(new FilterGroup(new FilterCondition[] { StopListItem.Actual, ActualState.Id }));
                            stopItemFields.AddField(StopListItem.Id);
                            stopItemFields.AddPath(new FilterGroup(new FilterCondition[] { StopListItem.Tariff, Tariff.Id }));
                            stopItemFields.AddField(StopListItem.TariffId);
                            stopItemQuery.Fields = stopItemFields;

                            QueryResult stopListItems = EntityProvider.GetEntities(stopItemQuery);

                            List<Process> stopItemProcesses = new List<Process>();
                            foreach (StopListItem it in stopListItems)
                            {
                                // An item with no tariff identifier gets Repeat 1, an identifier
                                // formatted from its TariffCode, and the matching loaded tariff.
                                // An item that already has one gets Repeat 0.
                                if (Utilities.IsNullEmptyOrZero(it.TariffInfo.TariffIdent))
                                {
                                    it.Repeat.SetValue(1);
                                    it.TariffInfo.TariffIdent.SetValue(Utilities.Format0(it.TariffCode));
                                    it.TariffInfo.SetTariff(loadedTarifs[Convert.ToInt32(it.Tariff.Id)]);
                                }
                                else
                                {
                                    it.Repeat.SetValue(0);
                                }
                                stopItemProcesses.Add(ProcessingData.GetObjectAsProcess(it));
                            }

                            process.SetProcessObject(ProcessingData.GetObjectListAsProcessList(stopItemProcesses));
                        }
                        
                        List<Process> processList = new List<Process>();
                        // This builds the nested parameter map for the entity process. For
                        // example, ID 42 gives KERNEL_INSERT mapped to IES.STOP_LIST mapped to the
                        // list [42].
                        Dictionary<string, Dictionary<string, List<object>>> psnormProc = new Dictionary<string, Dictionary<string, List<object>>>();
                        Dictionary<string, List<object>> psnormParams = new Dictionary<string, List<object>>();
                        List<object> psnormStopListCondition = new List<object>(1);
                        psnormStopListCondition.Add(stopListFileForImport.ID);
                        psnormParams.Add("IES.STOP_LIST", psnormStopListCondition);
                        psnormProc.Add("KERNEL_INSERT", psnormParams);

                        processList.Add(EntityProcessingModule.CreateProcess(psnormProc));
                        processList.Add(FileForImportPrcessingModule.CreateProcess(stopListFileForImport));
                        Managers.ProcessStarter.StartProcessObject(output, process, ProcessingData.GetObjectListAsProcessList(processList));
                        // Returning here keeps an input of the stop list type from also running
                        // the rep list branch.
                        return;
                    }

                    RepListFileForImport repListFileForImport = process.Input as RepListFileForImport;
                    if (repListFileForImport != null)
                    {
                        // For an archive, ZipStorer.Open receives the bytes as Base64 content
                        // under the name tmp.
                        Dictionary<string, object> fileInfo = new Dictionary<string, object>();
                        fileInfo["Name"] = "tmp";
                        fileInfo["Content"] = Convert.ToBase64String(fileForLoad);
                        ZipStorer zip = new ZipStorer();

                        if (archive)
                        {
                            zip.Open(fileInfo);
                        }
                        else
                        {
                            // A plain file becomes a single entry named after the upload, so its
                            // first letter decides how it is routed.
                            zip.FileList.Add(new ZipFileEntry() { FilenameInZip = fileName, FileContent = fileForLoad });
                        }

                        // The rep list is saved before the loop because its ID goes into every
                        // procedure parameter set.
                        repListFileForImport.Save();

                        if (zip.FileList.Count > 0)
                        {
                            // Each flag stays true until the first entry of its letter has been
                            // loaded.
                            bool pIsLoaded = true;
                            bool fIsLoaded = true;

                            RaldaVia.Common.Process loadProc = null;
                            Hashtable loadParams = null;

                            foreach (ZipFileEntry zfe in zip.FileList)
                            {
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.Load(new MemoryStream(zfe.FileContent));

                                Hashtable slParams = new Hashtable();
                                slParams.Add("RepListID", repListFileForImport.ID);
                                slParams.Add("replistxml", System.Xml.Linq.XDocument.Parse(xmlDoc.OuterXml));

                                // The P test ignores case, while the F test below compares the
                                // letter exactly. Take an archive holding F1.xml and then P1.xml.
                                // The F entry starts a kept process. The P entry then runs
                                // sp_RepListLoad, releases that process and starts it again with
                                // the F parameters.
                                if (zfe.FilenameInZip.Substring(0, 1).Equals("P", StringComparison.InvariantCultureIgnoreCase) && pIsLoaded)
                                {
                                    RSDataModule.Execute("sp_RepListLoad", slParams);
                                    // If an F entry was read earlier, its kept process is released
                                    // once the P load has run, and the F load is started again.
                                    if (loadProc != null)
                                    {
                                        RSDataModule.DisposeProcess(loadProc);
                                        loadProc = RSDataModule.ExecuteProcess("sp_FlkListLoad", loadParams);
                                    }

                                    // The file record stores the whole uploaded file and its name,
                                    // not just the content of this entry.
                                    repListFileForImport.SetInputFile((FileRecord)RSDataModule.QueryInterface("RaldaVia.FILE", true));
                                    repListFileForImport.GetInputFile().Content.SetValue(fileForLoad);
                                    repListFileForImport.GetInputFile().Name.SetValue(fileName);

                                    process.SetProcessObject(ProcessingData.GetObjectAsProcess(repListFileForImport));
                                    pIsLoaded = false;
                                }
                                else if (zfe.FilenameInZip.Substring(0, 1).Equals("F") && fIsLoaded)
                                {
                                    if (fIsLoaded)
                                    {
                                        // The process and its parameters are kept so that a P
                                        // entry read later can restart this load.
                                        loadProc = RSDataModule.ExecuteProcess("sp_FlkListLoad", slParams);
                                        loadParams = slParams;
                                    }
                                    else
                                    {
                                        RSDataModule.Execute("sp_FlkListLoad", slParams);
                                    }
                                    fIsLoaded = false;
                                }
                                else
                                {
                                    // An entry is rejected when its name starts with neither
                                    // letter. A second P or F entry is also rejected, because each
                                    // flag is cleared after the first load.
                                    throw new Exception("Не верное содержимое файла!");
                                }
                            }
                        }

                        // These follow-ups match the stop list path but use IES.REP_LIST. They
                        // start even when the archive has no entries, and in that case the process
                        // object is never set here.
                        List<Process> processList = new List<Process>();
                        Dictionary<string, Dictionary<string, List<object>>> psnormProc = new Dictionary<string, Dictionary<string, List<object>>>();
                        Dictionary<string, List<object>> psnormParams = new Dictionary<string, List<object>>();
                        List<object> psnormRepListCondition = new List<object>(1);
                        psnormRepListCondition.Add(repListFileForImport.ID);
                        psnormParams.Add("IES.REP_LIST", psnormRepListCondition);
                        psnormProc.Add("KERNEL_INSERT", psnormParams);

                        processList.Add(EntityProcessingModule.CreateProcess(psnormProc));
                        processList.Add(FileForImportPrcessingModule.CreateProcess(repListFileForImport));
                        Managers.ProcessStarter.StartProcessObject(output, process, ProcessingData.GetObjectListAsProcessList(processList));
                    }
                }
            }
        }
    }
}
