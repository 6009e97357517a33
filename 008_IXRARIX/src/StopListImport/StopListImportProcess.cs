/*
 * Imports an uploaded XML file into the parent entity of a process whose Id is
 * "ImportTFOMSXmlFilesProcess". A StopListEntity parent gets one schema-validated XML document,
 * which is loaded through sp_StopListLoad, stored with its file name, and remapped item by item
 * from CodeMappings. A ReplistEntity parent gets a single file or an archive of files, each routed
 * by the first letter of its name to sp_RepListLoad or sp_FlkListLoad. Either branch ends by
 * handing outp a "KERNEL_INSERT" command for the parent's Id plus the parent's result process.
 */
using IXRARIX.Entities;
using System;
using System.Text;
using RaldaVia.DAL.Kernel;
using RaldaVia.DAL.Storage;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.WebApi.BusinessLogic;
using System.IO;
using System.Reflection;
using RaldaVia.DAL;
using System.Xml;
using RaldaVia.Entities.Kernel;
using RaldaVia.Entities.Base;
using System.Xml.Schema;
using RaldaVia.Tools;
using RaldaVia.DAL.SysProcessing;
using RaldaVia.Entities.Storage;

namespace StopListImport
{
    internal class StopListImportProcess : ProcessHandler
    {
        public override void Execute(Process a, ProcessOutput outp)
        {
            // Any other process Id, or any other parent type at the next check, falls through and
            // returns without calling outp.Complete.
            if (a.Id == "ImportTFOMSXmlFilesProcess")
            {
                if (a.Parent is StopListEntity || a.Parent is ReplistEntity)
                {
                    byte[] b = (byte[])a["FileToLoad"];
                    bool m = (bool)a["IsArchive"];
                    string nameN = (string)a["FileName"];
                    // Only the last path segment of the supplied name is kept, so a client path
                    // such as "C:\in\a.xml" is stored as "a.xml".
                    nameN = Path.GetFileName(nameN);
                    // p is null when the parent is a ReplistEntity, which sends control past this
                    // block to the report-list branch.
                    var p = a.Parent as StopListEntity;

                    if (p != null)
                    {
                        p.MarkUpdated();

                        var arrErr = new StringBuilder();
                        // Only Error severity is recorded, so warnings never stop the import;
                        // messages are appended with no separator between them.
                        ValidationEventHandler vHandlerLoad = new ValidationEventHandler((object sender, ValidationEventArgs e) =>
                        {
                            if (e.Severity == XmlSeverityType.Error)
                            {
                                arrErr.Append(e.Message);
                            }
                        });
                        XmlSchema vSetXSD = null;
                        // The schema is read from an "Import Settings" folder beside the executing
                        // assembly; a missing file throws here before the upload is parsed.
                        using (var f14 = new FileStream(
                            Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Import Settings\stoplist.xsd")
                             , FileMode.Open))
                        {
                            // The same handler is passed here, so errors in the schema itself also
                            // land in arrErr and abort the import at the check below.
                            vSetXSD = XmlSchema.Read(f14, vHandlerLoad);
                        }
                        XmlDocument vDoc = new XmlDocument();
                        // With no resolver, the loaded document cannot pull in external DTDs or
                        // entities.
                        vDoc.XmlResolver = null;
                        vDoc.Schemas.Add(vSetXSD);
                        using (var f16 = new MemoryStream(b))
                        {
                            vDoc.Load(f16);
                        }
                        vDoc.Validate(vHandlerLoad);
                        // Validation errors abort everything before any stored procedure runs or
                        // any storage is written.
                        if (arrErr.Length > 0)
                        {
                            throw new ArgumentException(arrErr.ToString());
                        }
                        var aParams = new Hashtable();
                        aParams.Add("StopListID", p.Id);
                        aParams.Add("stoplistxml", vDoc.OuterXml.FromASCIIString());

                        StoredRoutines.ExecuteProcedure("sp_StopListLoad", aParams);
                        // The data tree is loaded before the storage writes, which take
                        // p.FileLinks as their target.
                        p.LoadDataTree((IRegistry)FormCommExs.GetRegistry("RaldaVia.FILE", true));
                        StImg.WriteLocalStorage(StLib.CreateStorage(p.FileLinks), b);
                        StFile.WriteLocalStorage(StFile.GetLobStoragePath(p.FileLinks), nameN);
                        a.AddProcess(p.ToProcess());
                        Dictionary<int, MappingTarget> _TotalCounters = CodeMappings.Load(0);
                        // With an empty mapping table, item remapping is skipped entirely and only
                        // the stop list itself is returned.
                        if (_TotalCounters.Count > 0)
                        {
                            // The dictionary keys are copied to an array so they can be passed as
                            // the value list of the In filter.
                            int[] arIndexes = new int[_TotalCounters.Count];
                            _TotalCounters.Keys.CopyTo(arIndexes, 0);
                            var filter = new ParameterCollection();
                            filter.Add(new FilterClause(StopListItemEntity.StopList, new TypedParameter(p, null)));
                            filter.Add(new FilterClause(StopListItemEntity.Mapping, new ConstantValue(null), true));
                            // Limiting Source.Code to the mapping keys guarantees that the
                            // dictionary lookup in the loop below always finds its key.
                            filter.Add(new FilterClause(
                                new ConditionGroup(new Condition[] { StopListItemEntity.Source, SourceEntity.Code }),
                                new ConstantValue(arIndexes),
                                FilterOperator.In));
                            var query = new EntityQuery("IES.STOP_LIST_ITEM", filter);
                            var fields = new MessageList();
                            fields.Add(new ConditionGroup(new Condition[] { StopListItemEntity.Mapping, MappingEntity.Code }));
                            fields.Add(StopListItemEntity.State);
                            fields.Add(new ConditionGroup(new Condition[] { StopListItemEntity.Source, SourceEntity.Code }));
                            fields.Add(StopListItemEntity.Code);
                            query.SetFields(fields);
                            ExecutionPlan plan = query.Execute();
                            List<Process> pRList = new List<Process>();
                            foreach (ActEntry entry in plan)
                            {
                                var vI2 = (StopListItemEntity)entry;
                                // Items with an assigned mapping get State 1 and are pointed at
                                // the target for their source code; all others get State 0. Each
                                // item is queued as a process either way.
                                if (vI2.Mapping.Value.IsAssigned)
                                {
                                    vI2.State.Value = 1;
                                    vI2.Mapping.Value.Update(vI2.Code.Value);
                                    vI2.Mapping.Set(_TotalCounters[vI2.Source.Value.Code]);
                                }
                                else
                                {
                                    vI2.State.Value = 0;
                                }
                                pRList.Add(vI2.ToProcess());
                            }
                            a.AddProcess(new ProcessList(pRList));
                        }
                        // The command set carries the stop list's Id under its type's TypeId as a
                        // "KERNEL_INSERT" command.
                        EntityTypeInfo tEntity = EntityTypeInfo.From(Metadata.Current.FindType("IES.STOP_LIST"));
                        var pkpSelect = new CommandSet();
                        var kernelParams = new CommandArguments();
                        var kernelValues = new ArgumentList(tEntity);
                        kernelValues.Add(p.Id);
                        kernelParams.Add(tEntity.TypeId.ToString(), kernelValues);
                        pkpSelect.Add("KERNEL_INSERT", kernelParams);

                        List<Process> pList = new List<Process>();
                        pList.Add(Process.FromCommand(pkpSelect));
                        pList.Add(p.ToResultProcess());
                        // The return keeps control out of the report-list branch after the stop
                        // list has been completed.
                        outp.Complete(a, new ProcessList(pList));
                        return;
                    }

                    var gProcess = a.Parent as ReplistEntity;
                    if (gProcess != null)
                    {
                        var gPropertyset = new Dictionary<string, object>();
                        gPropertyset["Name"] = "tmp";
                        // For an archive, the whole upload is passed as an ASCII string under the
                        // placeholder name "tmp" and expanded into gFiles.
                        gPropertyset["Content"] = b.ToASCIIString();
                        var gFiles = new FileSet();
                        if (m)
                        {
                            gFiles.ExtractArchive(gPropertyset);
                        }
                        else
                        {
                            // A non-archive upload becomes a one-entry set that keeps the trimmed
                            // file name.
                            gFiles.Files.Add(new ExportFile
                            {
                                FileName = nameN,
                                Content = b
                            });
                        }
                        gProcess.MarkUpdated();
                        // An empty archive skips the loop, but the request is still completed
                        // below with the command and result processes.
                        if (gFiles.Files.Count > 0)
                        {
                            bool firstRepList = true;
                            bool firstFlkList = true;
                            Process fInstance = null;
                            Hashtable fParameters = null;
                            foreach (ExportFile gValue in gFiles.Files)
                            {
                                var gDoc = new XmlDocument();
                                gDoc.XmlResolver = null;
                                gDoc.Load(new MemoryStream(gValue.Content));
                                var gParameters = new Hashtable();
                                gParameters.Add("RepListID", gProcess.Id);
                                gParameters.Add("replistxml", gDoc.OuterXml.FromASCIIString());
                                // The "P" test ignores case, while the "F" test below is
                                // case-sensitive, so a file named "f1.xml" ends in the exception.
                                // A name shorter than one character makes Substring throw. Each
                                // letter is accepted once: for "P1.xml", "F1.xml", "F2.xml", the
                                // third file throws.
                                if (string.Equals(gValue.FileName.Substring(0, 1), "P", StringComparison.InvariantCultureIgnoreCase) & firstRepList)
                                {
                                    StoredRoutines.ExecuteProcedure("sp_RepListLoad", gParameters);
                                    // fInstance is set only when a check-list file came before the
                                    // report-list file in the set; it is cleared and started again
                                    // now that the report list is loaded.
                                    if (fInstance != null)
                                    {
                                        fInstance.Clear();
                                        fInstance = StoredRoutines.InstanceDataSelect("sp_FlkListLoad", fParameters);
                                    }
                                    // The data tree, storage writes and parent process are handled
                                    // only for the first "P" file. The whole upload b and its name
                                    // are stored, not the individual archive entry.
                                    gProcess.LoadDataTree((IRegistry)FormCommExs.GetRegistry("RaldaVia.FILE", true));
                                    StImg.WriteLocalStorage(StLib.CreateStorage(gProcess.FileLinks), b);
                                    StFile.WriteLocalStorage(StFile.GetLobStoragePath(gProcess.FileLinks), nameN);
                                    a.AddProcess(gProcess.ToProcess());
                                    firstRepList = false;
                                }
                                else if (gValue.FileName.Substring(0, 1) == "F" & firstFlkList)
                                {
                                    // The parameters are kept so a later "P" file can rerun
                                    // sp_FlkListLoad with them once the report list exists.
                                    fInstance = StoredRoutines.InstanceDataSelect("sp_FlkListLoad", gParameters);
                                    fParameters = gParameters;
                                    firstFlkList = false;
                                }
                                else
                                {
                                    // Reached by a second "P" or "F" file, or by any name starting
                                    // with another letter; earlier files in the set may already
                                    // have been loaded.
                                    throw new Exception("Не верное содержимое файла!");
                                }
                            }
                        }

                        // This mirrors the stop-list completion, using the "IES.REP_LIST" type and
                        // the report list's Id.
                        EntityTypeInfo gProcessTable = EntityTypeInfo.From(Metadata.Current.FindType("IES.REP_LIST"));
                        var gProcDelete = new CommandSet();
                        var gDeleteParams = new CommandArguments();
                        var gDeleteValues = new ArgumentList(gProcessTable);
                        gDeleteValues.Add(gProcess.Id);
                        gDeleteParams.Add(gProcessTable.TypeId.ToString(), gDeleteValues);
                        gProcDelete.Add("KERNEL_INSERT", gDeleteParams);

                        List<Process> gTripleOr = new List<Process>();
                        gTripleOr.Add(Process.FromCommand(gProcDelete));
                        gTripleOr.Add(gProcess.ToResultProcess());
                        outp.Complete(a, new ProcessList(gTripleOr));
                    }
                }
            }
        }
    }
}
