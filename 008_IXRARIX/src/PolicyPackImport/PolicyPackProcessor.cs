/*
 * Imports, builds and routes insured-person policy packs. Dispatch picks a handler by process
 * name: loading pack XML or ZIP from a file, from a RabbitMQ message or through the SMO stored
 * procedure, building outgoing pack files, publishing a file to a queue, and starting online or
 * offline validation. An imported pack is stored through sp_LoadPolicyPack, saved with its
 * persons, given photos and the raw pack file, then accepted, checked, numbered and sent. XSD
 * checking shares the two instance lists: ValidateAgainstSchema reads the schema,
 * CollectValidationResults clears the lists and validates, OnValidation fills them, and the lists
 * are then turned into FLK_P report elements. Company settings come from the first item of the
 * settings cache.
 */
#pragma warning disable CS0105
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Schema;
using RabbitMQ.Client;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using __nac0c8045707501c2acac156f;
using __n0f100f724403e865a114f462;
using __n3afb732c32667ed2985a5ca7;
using __n44c7af0f80cb9769738a4ac0;
using __n7c9ba0e871db8260ce2b9758;
using __n84dfeb618fcefccef34a5611;
using __n91e83dbee1b6d7f93ea1371d;
using __nb98120679a6c46caae5e10dd;
using __nbe0d2b6b39e01693149caa5a;
using acd08335aa5148b98c78535f704ec712;
using ar;
using b90c134189b549fca812bc555654aa51;
using bh;
using d6d118a0234a4d72ba085a2eb52bc70c;
using dad08373bc0040cfbecb88257f152275;
using f66a78535f394dee8f973086ff9aeca8;
using f7862eadbcc14a7e8b132812492a1e92;
using fbd9e01cab914f24858409051cead9a8;
using cf51d6955db84b799b4439ad2834bed4;
using f4dd8861844d47b8b55db91ef6724ed3.d6676fac5e0e44ad8ad73402650a4e15;
using __n07d6828c20aaa3847a32b948;
using f65ce48557f04db09ff998e054c95901;
using __n3e6074be10af5ab8db6ccd9c;
using a379725a6ad64911bffff79c05118a53;
using __n2264d6e1d9df3215a1aa4f59;
using __nd192a38f89a2d45400f222b9;
using e690fa208ac740ebba3f98392dd26f0f;
using a1ec8d9dd59a4cc4a1061d96f331e2e5;
using __n932e26f398e4da1afaf0b8d7;
using PolicyPacks;
using App.FomsMessagePackSending;

namespace PolicyPackImport
{
    /// <summary>
    /// Overrides Dispatch, which handles named processes, and HandleInsuredPolicies, which reacts
    /// to saved policy entries. The instance lists below make validation per instance, and one
    /// validation run must finish before the next one starts.
    /// </summary>
    internal sealed class PolicyPackProcessor : ProcessHandlerBase
    {
        /// <summary>
        /// Filled by OnValidation with every message whose severity is Error.
        /// CollectValidationResults replaces both lists with new empty ones before each run, so
        /// earlier items never mix with a new run.
        /// </summary>
        public List<ValidationItem> validationErrors = new List<ValidationItem>();
        /// <summary>
        /// Holds every message whose severity is anything other than Error. Warnings still become
        /// PR elements in the report, so StorePolicyPack rejects a pack that has warnings only.
        /// </summary>
        public List<ValidationItem> validationWarnings = new List<ValidationItem>();

        /// <summary>
        /// One validation message. CollectValidationResults copies its fields into IM_POL, COMMENT,
        /// BAS_EL and N_REC elements, and skips any field that is empty.
        /// </summary>
        public struct ValidationItem
        {
            public String ElementName { get; set; }
            public String Message { get; set; }
            public String ParentName { get; set; }
            /// <summary>
            /// Inner text of the first child of the nearest OP ancestor, looked for up to three
            /// levels above the failing node. It stays null when no OP is found there.
            /// </summary>
            public String RecordNumber { get; set; }
        }

        /// <summary>
        /// Routes on the process name returned by ProcessNames.GetName. A name with no matching
        /// case does nothing and writes nothing to the output.
        /// </summary>
        public override void Dispatch(Process process, ProcessOutput output)
        {
            string operation = AppServices.ProcessNames.GetName(process);

            switch (operation)
            {
                case "LoadSMOPolicyPack":
                    LoadSmoPolicyPack(process);
                    break;
                case "RefreshSendHolderProcess":
                    // Refreshes the send holder only when the process data is a Guid. Any other
                    // data is ignored without an error.
                    if (AppServices.ProcessData.GetDataObject(process) is Guid)
                    {
                        AppServices.SendHolderRefresh.Refresh(PolicyPackSendHolder.instance, (Guid)AppServices.ProcessData.GetDataObject(process));
                    }
                    break;
                case "CreatePackFile":
                    CreatePackFile(process, output);
                    break;
                case "LoadPP":
                    // Errors from a manual or robot load are written to the output and logged, not
                    // rethrown, so the calling process ends normally and the error appears in its
                    // result.
                    try
                    {
                        LoadPolicyPack(process, output);
                    }
                    catch (Exception ex)
                    {
                        AppServices.ResponseWriter.Write(output, process, ex);
                        AppServices.Log.Write("Ошибка загрузки пакета полисов руками/роботом: " + AppServices.VersionFormatter.Format(ex));
                    }
                    break;
                case "LoadPPByRabbit":
                    try
                    {
                        // Writes the report list returned for the queue message. That list is null
                        // when the archive is empty or the reader stores no pack.
                        AppServices.ResponseWriter.Write(output, process, LoadPolicyPackFromQueue((RabbitMessage)AppServices.ProcessData.GetDataObject(process)));
                    }
                    catch (Exception ex)
                    {
                        // On failure the data object is read again as a BasicGetResult so the pack
                        // name can be taken from the "Name" key of its JSON body. If the data is
                        // not of that type, or the key is missing, packName stays empty.
                        BasicGetResult message = AppServices.ProcessData.GetDataObject(process) as BasicGetResult;
                        string source = string.Empty;
                        string packName = string.Empty;
                        if (message != null)
                        {
                            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                            // Raises the serializer's maximum JSON length to 20097152 characters,
                            // the same limit used when sending, so large encoded file bodies can
                            // be read.
                            AppServices.JsonLimits.SetMaxLength(jsonSerializer, 20097152);
                            IDictionary<string, object> body = (IDictionary<string, object>)AppServices.JsonReader.Deserialize(jsonSerializer, AppServices.TextDecoder.Decode(AppServices.TextEncodings.GetDefault(), AppServices.MessageBodies.GetBody(message).ToArray()));
                            if (body != null && body.ContainsKey("Name"))
                            {
                                packName = AppServices.VersionFormatter.Format(body["Name"]);
                            }
                        }
                        // Turns the failure into an ActTask that carries the formatted exception
                        // and the pack name. It is written as a one-item report list, so the
                        // caller gets a result whether the load succeeded or failed.
                        ActTask task = new ActTask { ErrorText = AppServices.VersionFormatter.Format(ex), PackName = packName };
                        AppServices.ActTaskSources.SetSource(task, source);
                        // When a message is present, its Type property is replaced with the
                        // serialized task, which attaches the error to the message itself.
                        if (message != null)
                            AppServices.MessageProperties.SetType(AppServices.MessageHeaders.GetProperties(message), AppServices.ActTaskSerializer.Serialize(task));
                        AppServices.ResponseWriter.Write(output, process, new List<ReportItem> { (ReportItem)task });
                    }
                    break;
                case "SendPPByRabbit":
                    SendPolicyPackToQueue(process);
                    break;
                case "ValidateInALRITOProcessOnline":
                    ValidateOnline(process, output);
                    break;
                case "ValidateInALRITOProcessOffline":
                    ValidateOffline(process, output);
                    break;
            }
        }

        /// <summary>
        /// Runs only for an IES.INSURED_POLICY entry at the Saved stage, with an active session,
        /// company settings present and the queue option set. Each attached file that has content
        /// is saved and written to the export directory, and the policy is then added to the
        /// company's pending pack in the send holder.
        /// </summary>
        public override void HandleInsuredPolicies(ProcessStage stage, Process process, ProcessOutput output)
        {
            ActEntry entry = AppServices.ProcessData.GetDataObject(process) as ActEntry;
            if (entry != null && AppServices.Sessions.GetCurrent() != null)
            {
                InsuranceSource.CompanySettings settings = ((RecordCacheBase<string, InsuranceSource.CompanySettings>)SettingsCaches.EmptyCast).GetItems()[0];
                if (stage == ProcessStage.Saved && AppServices.EntityClasses.GetClassName(entry) == "IES.INSURED_POLICY" && settings != null && AppServices.Flags.IsSet(AppServices.CompanyOptions.GetQueueOption(settings)))
                {
                    PolicyPack policyPack;
                    foreach (AttachedFile file in AppServices.PolicyFiles.GetFiles((InsuredPolicy)entry))
                    {
                        // Each file first goes through a "Save" subprocess. Its bytes are written
                        // out only when that subprocess exists and the file content has a value.
                        Process saveProcess = AppServices.SubProcesses.Run(process, new Process("Save", file));
                        AppServices.ProcessFlags.SetObserved(saveProcess, true);
                        if (saveProcess != null && AppServices.Values.HasValue(AppServices.FileContents.Get(file)))
                        {
                            // Creates the export directory on demand, so the first export works on
                            // a fresh machine.
                            if (!AppServices.FileChecks.DirectoryExists(AppServices.WorkPaths.GetExportDirectory()))
                            {
                                AppServices.Directories.Create(AppServices.WorkPaths.GetExportDirectory());
                            }
                            // The name is the formatted entity id, a dot and the extension of the
                            // file type, for example "<id>.pdf" for a PDF attachment. Files with
                            // the same id overwrite one another.
                            string fileName = AppServices.VersionFormatter.Format(AppServices.EntityIds.GetId(file)) + "." + AppServices.FileTypes.GetExtension(((ActEntry)file).FileType).ToString();
                            AppServices.FileWriter.WriteAllBytes(AppServices.Texts.Combine(AppServices.WorkPaths.GetExportDirectory(), fileName), (byte[])AppServices.ContentValues.GetValue(AppServices.FileContents.Get(file)));
                        }
                    }
                    // Finds the holder's pack for the company Guid, uses that pack's key as a Guid
                    // to add this policy, and stores the result back under the same company Guid,
                    // so later policies go into the same pending pack.
                    policyPack = AppServices.PackBuilder.AddPolicy(AppServices.Ids.ToGuid(AppServices.Keys.GetKey(AppServices.SendHolderPacks.Find(PolicyPackSendHolder.instance, AppServices.Ids.ToGuid(AppServices.CompanyIds.GetId(AppServices.CompanyRefs.GetCompany(settings)))))), (InsuredPolicy)entry);
                    AppServices.SendHolderUpdates.Store(PolicyPackSendHolder.instance, AppServices.Ids.ToGuid(AppServices.CompanyIds.GetId(AppServices.CompanyRefs.GetCompany(settings))), policyPack);
                }
            }
        }

        /// <summary>
        /// Has two paths. A person template is serialized into a message pack file whose entity
        /// type is FileEntityIDParameter. A PolicyPack has its stored XML reformatted and packed
        /// into an IES.PACK_FILE_XML entity linked to the pack. The created file entity, or null,
        /// is written to the output.
        /// </summary>
        private void CreatePackFile(Process process, ProcessOutput output)
        {
            // Records the last stage reached. The catch block logs it under "CREATE_PACK" before
            // rethrowing, which shows how far serialization got.
            var d = "start";
            try
            {
                StoredFile packFile = null;
                string fileEntityId = (string)AppServices.ProcessLookup.GetParameter(process, "FileEntityIDParameter");
                string pack_file_extension = null;
                // Picks the extension from the file entity id. Any other id leaves it null unless
                // a template-specific rule below sets it.
                switch (fileEntityId)
                {
                    case "IES.MESSAGE_PACK_UPRMES_FILE":
                        {
                            pack_file_extension = "uprmes";
                            break;
                        }
                    case "IES.MESSAGE_PACK_UPRAK1_FILE":
                        {
                            pack_file_extension = "uprak1";
                            break;
                        }
                    case "IES.MESSAGE_PACK_UPRAK2_FILE":
                        {
                            pack_file_extension = "uprak2";
                            break;
                        }
                }
                if (AppServices.ProcessData.GetDataObject(process) is FOMS_HL7.PersonTemplate.BasePersonTemplate)
                {
                    d = "it's BPT";
                    FOMS_HL7.PersonTemplate.BasePersonTemplate pt = (FOMS_HL7.PersonTemplate.BasePersonTemplate)AppServices.ProcessData.GetDataObject(process);

                    // A PersonCard always uses "appmes", whatever the entity id says.
                    if (pt is FOMS_HL7.PersonTemplate.PersonCard)
                    {
                        pack_file_extension = "appmes";
                    }
                    // For a PersonErp, the base name of the resolved entity kind decides "uecak1"
                    // or "uecak2". Any other base name keeps the extension chosen above.
                    if (pt is FOMS_HL7.PersonTemplate.PersonErp)
                    {
                        string fileBaseName = AppServices.FileNames.WithoutExtension(AppServices.EntityKinds.Resolve(fileEntityId));
                        if (fileBaseName == "IES.MESSAGE_PACK_UPRAK1_FILE")
                            pack_file_extension = "uecak1";
                        else if (fileBaseName == "IES.MESSAGE_PACK_UPRAK2_FILE")
                            pack_file_extension = "uecak2";
                    }
                    var policyPack = ((RecordCacheBase<string, InsuranceSource.CompanySettings>)SettingsCaches.EmptyCast).GetItems()[0];
                    // Builds the name "<organization code>-<packet identificator>.<extension>".
                    // For example, code 123, identificator 7 and extension uprmes give
                    // "123-7.uprmes".
                    var packFileName = String.Format("{0}-{1}.{2}", AppServices.Converter.ToText(AppServices.Organizations.GetCode(AppServices.CompanyDetails.GetOrganization(AppServices.CompanyRefs.GetCompany(policyPack)))), pt.BeginPacket.Identificator, pack_file_extension);
                    d = "name correct";

                    // The serializer gets a namespace manager that has the "rtc" prefix
                    // registered, so the output uses that prefix.
                    System.Xml.XmlNamespaceManager namespaceManager = new System.Xml.XmlNamespaceManager(new NameTable());
                    AppServices.NamespaceRegistry.AddNamespace(namespaceManager, "rtc", "http://www.packformat.example");

                    d = "before ser";
                    // This one-byte array is only a starting value. The serializer replaces it
                    // through the out parameter.
                    byte[] content = new byte[1];
                    AppServices.TemplateSerializer.Serialize(pt, namespaceManager, out content);
                    d = "after ser";
                    if (content == null)
                    {
                        d = "content = null";
                    }
                    // Cuts the content at the first zero byte. Ten bytes with a zero at index 6
                    // become the first 6 bytes. Content with no zero byte is left whole.
                    int index = Array.IndexOf(content, (byte)0);

                    if (index != -1)
                        Array.Resize(ref content, index);

                    // The file set and its one entry share the same name. The packer returns a
                    // dictionary whose "Content" entry is base64 text, which is decoded into the
                    // new file entity's content.
                    var packFiles = new FileSet
                    {
                        Name = packFileName + ""
                    };

                    var exportFile = new ExportFile
                    {
                        FileName = packFileName,
                        Content = content
                    };

                    AppServices.FileSetItems.GetItems(packFiles)
                        .Add(exportFile);

                    d = "add 1";
                    packFile = (StoredFile)AppServices.FileEntities.Create(fileEntityId, true);
                    AppServices.BinaryContents.Set(AppServices.FileContents.Get(packFile), AppServices.ByteSources.FromBase64((string)AppServices.FileSetPacker.Pack(packFiles)["Content"]));
                    AppServices.TextValues.Set(AppServices.FileNameFields.Get(packFile), packFileName + "");

                    d = "add 2";
                    // Also returns the XML itself, decoded as Windows-1251, under
                    // UnzipedXMLParameter, so the caller can show it without unpacking.
                    AppServices.ResponseWriter.Write(output, "UnzipedXMLParameter", AppServices.TextDecoder.Decode(Encoding.GetEncoding(1251), content));
                }
                else
                {
                    // The data object is treated as a PolicyPack. Its content and file name fields
                    // are loaded into the entity state before they are read, and changes are then
                    // accepted on the pack.
                    PolicyPack policyPack = AppServices.ProcessData.GetDataObject(process) as PolicyPack;

                    AppServices.Loader.Load(AppServices.EntityStates.Get(policyPack), new MessageList((CompareOperator)PolicyPack.ContentField));
                    AppServices.Loader.Load(AppServices.EntityStates.Get(policyPack), new MessageList((CompareOperator)PolicyPack.FileNameField));
                    AppServices.EntitySaver.AcceptChanges(policyPack);

                    // Builds a file only when the stored content is not empty. Otherwise packFile
                    // stays null and null is written to the output.
                    if (!AppServices.Values.IsEmpty(AppServices.PackFiles.GetContent(policyPack)))
                    {
                        XmlDocument packXml = new XmlDocument();
                        string unpackedXmlFileName = AppServices.WorkPaths.GetTempFile();
                        // Parses the stored XML text and writes it indented, in Windows-1251, to a
                        // temporary file. The file's bytes become the export entry's content.
                        using (StringReader reader = new StringReader(AppServices.Converter.ToText(AppServices.PackFiles.GetContent(policyPack))))
                        {
                            AppServices.XmlLoader.Load(packXml, reader);
                            using (XmlTextWriter writer = new XmlTextWriter(unpackedXmlFileName, Encoding.GetEncoding(1251)))
                            {
                                AppServices.WriterFormatting.Set(writer, System.Xml.Formatting.Indented);
                                AppServices.XmlSaver.Save(packXml, writer);
                            }
                        }

                        // The set name is the stored file name with ".zip" appended, while the
                        // entry inside keeps the stored name unchanged.
                        var packFiles = new FileSet { Name = AppServices.Converter.ToText(AppServices.PackFiles.GetFileName(policyPack)) + ".zip" };
                        var exportFile = new ExportFile();
                        exportFile.FileName = AppServices.Converter.ToText(AppServices.PackFiles.GetFileName(policyPack));
                        exportFile.Content = AppServices.ByteSources.ReadFile(unpackedXmlFileName);
                        AppServices.FileSetItems.GetItems(packFiles).Add(exportFile);

                        packFile = (PackXmlFile)AppServices.ContextEntities.Create(((ActEntry)policyPack).Context, "IES.PACK_FILE_XML", true);
                        AppServices.BinaryContents.Set(AppServices.FileContents.Get(packFile), AppServices.ByteSources.FromBase64((string)AppServices.FileSetPacker.Pack(packFiles)["Content"]));
                        // Links the new file to the pack and gives the file entity the set name
                        // that ends in ".zip".
                        AppServices.PackLinks.Link((PackXmlFile)packFile, policyPack);
                        AppServices.TextValues.Set(AppServices.FileNameFields.Get(packFile), packFiles.Name);
                    }
                }
                AppServices.ResponseWriter.Write(output, process, packFile);
            }
            catch (Exception ex)
            {
                AppServices.TraceLog.Write(d, "CREATE_PACK", LogLevel.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Steps run in a fixed order: reject a name that was already loaded, read the XML from ZIP
        /// or plain bytes, store through StorePolicyPack, fill file name, output and source, load
        /// children, save, attach photos and the raw file, then accept, run expertise, assign
        /// temporary certificate numbers and send. Any failure after storing is logged and rethrown
        /// wrapped.
        /// </summary>
        private void LoadPolicyPack(Process process, ProcessOutput output)
        {
            byte[] xmlByteArray = (byte[])AppServices.ProcessData.GetDataObject(process);
            string fileName = (string)AppServices.ProcessLookup.GetParameter(process, "Filename");
            string outputName = (string)AppServices.ProcessLookup.GetParameter(process, "Output");

            // Queries every IES.POLICY_PACK entity, selecting only the file name field, for the
            // duplicate check below.
            EntityQuery query = new EntityQuery("IES.POLICY_PACK");
            AppServices.QueryRunner.Prepare(query, new MessageList());
            AppServices.QuerySelects.Add(AppServices.QueryFields.Get(query), PolicyPack.FileNameField);
            ExecutionPlan plan = AppServices.QueryPlans.Execute(query);
            // Only the name part from PathParts.GetName is compared, so "a.xml" in two different
            // folders counts as the same file and the second load fails.
            string shortFileName = AppServices.PathParts.GetName(fileName);

            foreach (PolicyPack loadedPack in AppServices.PlanResults.GetEntries(plan))
            {
                if (shortFileName == AppServices.PathParts.GetName(AppServices.Converter.ToText(AppServices.PackFiles.GetFileName(loadedPack))))
                {
                    AppServices.Log.Write("" + fileName);
                    throw new Exception("Такой файл уже был загружен!");
                }
            }

            LoadSource source = (LoadSource)AppServices.ProcessLookup.GetParameter(process, "From");
            // Marks the process handled before parsing. A later exception still reaches the
            // Dispatch catch, which writes it out.
            AppServices.ProcessFlags.SetHandled(process, true);

            XmlDocument document = new XmlDocument();
            // The extension is upper-cased, so ".zip" and ".Zip" both take the archive path.
            if (AppServices.TextCase.ToUpper(AppServices.PathParts.GetExtension(fileName)) == ".ZIP")
            {
                Dictionary<string, string> unzippedFiles = AppServices.Archives.Unzip(xmlByteArray);
                if (unzippedFiles == null)
                {
                    throw new Exception("Не удается распаковать файл!");
                }
                // Uses only the first unzipped entry. Its value is passed to LoadFile, so it is
                // treated as the path of an extracted file.
                AppServices.XmlLoading.LoadFile(document, unzippedFiles.Values.First());
            }
            else
                AppServices.XmlLoading.LoadText(document, AppServices.TextDecoder.Decode(Encoding.GetEncoding(1251), xmlByteArray));

            string xmlCode = AppServices.NodeTexts.GetOuterXml(AppServices.Documents.GetRoot(document));
            string resultMessage = null;
            InsuranceSource.CompanySettings settings = ((RecordCacheBase<string, InsuranceSource.CompanySettings>)SettingsCaches.EmptyCast).GetItems()[0];
            // StorePolicyPack returns either a pack with a null message or null with a message,
            // which holds the schema report or the procedure result.
            PolicyPack policyPack = StorePolicyPack(xmlCode, out resultMessage, settings);

            if (policyPack != null && resultMessage == null)
            {
                AppServices.TextValues.Set(AppServices.PackFiles.GetFileName(policyPack), shortFileName);
                AppServices.TextValues.Set(AppServices.PackFiles.GetOutputName(policyPack), outputName);
                AppServices.IntValues.Set(AppServices.PackSources.Get(policyPack), (int)source);
                // Loads persons, their records, the records' IES.TEMP_INSURED_POLICY policies, and
                // the documents and addresses under the record details, so saving and the later
                // steps work on the full graph.
                AppServices.EntityLoader.LoadChildren(policyPack, new MessageList(new ConditionGroup(new Condition[] { PolicyPack.PersonsLink, InsuredPerson.RecordLink, new ContextKey("IES.TEMP_INSURED_POLICY"), PersonRecord.PolicyLink })));
                AppServices.StateLoader.Load(AppServices.EntityStates.Get(policyPack), new ConditionGroup(new Condition[] { PolicyPack.PersonsLink, InsuredPerson.RecordLink, PersonRecord.DetailsLink, RecordLinks.DocumentsLink }));
                AppServices.StateLoader.Load(AppServices.EntityStates.Get(policyPack), new ConditionGroup(new Condition[] { PolicyPack.PersonsLink, InsuredPerson.RecordLink, PersonRecord.DetailsLink, RecordLinks.AddressesLink }));

                // Batch mode covers only the save. The finally block turns it off even when Save
                // throws.
                AppServices.BatchMode.Set(true);
                try
                {
                    AppServices.EntitySaving.Save(policyPack, false);
                }
                finally
                {
                    AppServices.BatchMode.Set(false);
                }

                try
                {
                    // Photos and the raw file are attached after the first save. A failure here is
                    // logged and wrapped with the original as its inner exception.
                    AttachPhotosAndPackFile(xmlByteArray, fileName, document, policyPack);
                }
                catch (Exception e)
                {
                    AppServices.Log.Write("Ошибка обработки POLICY_PACK (byRobot)" + AppServices.Errors.Describe(e));
                    throw new Exception("Ошибка обработки POLICY_PACK", e);
                }

                // Accepting, expertise, temporary certificates and sending share one batch-mode
                // block. Each step's failure is logged and rethrown wrapped, so the later steps
                // are skipped, and finally still turns batch mode off.
                AppServices.BatchMode.Set(true);
                try
                {
                    AppServices.Packs.Accept(policyPack);
                    try
                    {
                        AppServices.Processes.Call(new Process("ExpertisePolicy", policyPack));
                    }
                    catch (Exception e)
                    {
                        AppServices.Log.Write("Ошибка при проведении локальной экспертизы полисов (ByRobot) " + AppServices.Errors.Describe(e));
                        throw new Exception("Ошибка при проведении локальной экспертизы полисов", e);
                    }
                    try
                    {
                        AppServices.TemporaryCertificates.AssignNumbers(policyPack);
                    }
                    catch (Exception e)
                    {
                        AppServices.Log.Write("Ошибка при присвоении номеров временных свидетельств (ByRobot)" + AppServices.Errors.Describe(e));
                        throw new Exception("Ошибка при присвоении номеров временных свидетельств (ByRobot)", e);
                    }
                    try
                    {
                        AppServices.PackSending.SendFile(policyPack, settings);
                    }
                    catch (Exception e)
                    {
                        AppServices.Log.Write("Ошибка отправки пакета в ФФОМС (byRobot) " + AppServices.Errors.Describe(e));
                        throw new Exception("Ошибка отправки пакета в ФФОМС (byRobot) ", e);
                    }
                    // Writes null as the result when every step has succeeded.
                    AppServices.ResponseWriter.Write(output, process, null);
                }
                finally
                {
                    AppServices.BatchMode.Set(false);
                }
            }
            else if (resultMessage != null)
                AppServices.ResponseWriter.Write(output, process, resultMessage);
        }

        /// <summary>
        /// For every person whose record has photo XML, the OP/PERSONB nodes of that XML become
        /// attached photo files. The photo XML field is then nulled and the record saved. The
        /// IES.PACK_FILE_XML creation runs inside the person loop, so each person adds a new file
        /// holding the original name and bytes, and a pack with no persons gets none.
        /// </summary>
        private static void AttachPhotosAndPackFile(byte[] xmlByteArray, string fileName, XmlDocument document, PolicyPack policyPack)
        {
            foreach (InsuredPerson person in AppServices.PackChildren.Get(policyPack))
            {
                PersonRecord record = AppServices.PersonRecords.Get(person);
                if (record != null && !AppServices.TextChecks.IsEmpty(AppServices.RecordPhotos.GetPhotoXml(record)))
                {
                    // Loads the photo XML into the caller's document and replaces its content.
                    // After this method returns, that document holds the last photo XML, not the
                    // pack XML.
                    AppServices.XmlLoading.LoadText(document, AppServices.Converter.ToText(AppServices.RecordPhotos.GetPhotoXml(record)));

                    XmlNodeList _nodes = AppServices.NodeQueries.SelectNodes(document, "OP/PERSONB");
                    if (_nodes != null)
                    {
                        foreach (XmlNode node in _nodes)
                        {
                            // Each PERSONB node adds a new file to the record's photo collection.
                            // TYPE gives the extension and PHOTO the base64 content.
                            AttachedFile pvgPhoto = (AttachedFile)AppServices.FileCollections.AddNew(AppServices.RecordPhotoFiles.GetFiles(record));
                            string photoExtention = AppServices.NodeTexts.GetInnerText(AppServices.ChildNodes.Get(node, "TYPE"));
                            string photoContent = AppServices.NodeTexts.GetInnerText(AppServices.ChildNodes.Get(node, "PHOTO"));
                            // The name is a new unique value, a dot and TYPE. For example, TYPE
                            // "jpg" gives "<unique>.jpg", so two photos never collide.
                            AppServices.TextValues.Set(AppServices.FileNameFields.Get(pvgPhoto), AppServices.UniqueValues.Next().ToString() + "." + photoExtention);
                            AppServices.TextValues.Set(AppServices.FileExtensions.Get(pvgPhoto), photoExtention);
                            AppServices.BinaryContents.Set(AppServices.FileContents.Get(pvgPhoto), AppServices.ByteSources.FromBase64(photoContent));
                        }
                    }

                    // Sets the photo XML field to null once its photos are held as files, then
                    // saves the person-record link.
                    AppServices.FieldStates.SetNull(AppServices.RecordPhotos.GetPhotoXml(record), true);
                    AppServices.PersonRecordLinks.Save(person, record);
                }
                AppServices.PackXmlFiles.Attach(policyPack, (PackXmlFile)AppServices.ContextEntities.Create(((ActEntry)policyPack).Context, "IES.PACK_FILE_XML", true));
                AppServices.TextValues.Set(AppServices.FileNameFields.Get(AppServices.PackXmlFileRefs.Get(policyPack)), fileName);
                AppServices.BinaryContents.Set(AppServices.FileContents.Get(AppServices.PackXmlFileRefs.Get(policyPack)), xmlByteArray);
            }
        }

        /// <summary>
        /// Handles every person whose record policy has no number and whose policy type matches
        /// entry 2 of the IES.F008_OMS_TYPE dictionary. It requests a number by the policy's Guid,
        /// sets the first record date to today, and sets the second and third dates to 42 days
        /// after the first. A policy handled on day 0 therefore gets day 42 for both.
        /// </summary>
        private static void RequestPolicyNumbers(PolicyPack policyPack)
        {
            foreach (InsuredPerson person in AppServices.PackChildren.Get(policyPack))
            {
                if (AppServices.Values.IsEmpty(AppServices.PolicyNumbers.Get(AppServices.RecordPolicies.Get(AppServices.PersonRecords.Get(person))))
                    && AppServices.References.AreSame(AppServices.PolicyTypes.Get(AppServices.RecordPolicies.Get(AppServices.PersonRecords.Get(person))), AppServices.Dictionaries.Find(((ActEntry)person).Context, "IES.F008_OMS_TYPE", 2)))
                {
                    AppServices.Numbering.Request(new Guid?(AppServices.Ids.ToGuid(AppServices.PolicyIds.Get(AppServices.RecordPolicies.Get(AppServices.PersonRecords.Get(person))))));
                    AppServices.DateValues.Set(AppServices.RecordDates.GetFirst(AppServices.PersonRecords.Get(person)), AppServices.Clock.GetNow().Date);
                    AppServices.DateValues.Set(AppServices.RecordDates.GetSecond(AppServices.PersonRecords.Get(person)), AppServices.DateConverter.ToDateTime(AppServices.RecordDates.GetFirst(AppServices.PersonRecords.Get(person))).AddDays(42));
                    AppServices.DateValues.Set(AppServices.RecordDates.GetThird(AppServices.PersonRecords.Get(person)), AppServices.DateConverter.ToDateTime(AppServices.RecordDates.GetFirst(AppServices.PersonRecords.Get(person))).AddDays(42));
                }
            }
        }

        /// <summary>
        /// Follows the LoadPolicyPack sequence for a queue message, with differences: there is no
        /// duplicate-name check, the XML is stored through PolicyPackReader.Load, and the pack is
        /// sent with SendMessage. It returns the pack's report items, or null when the archive has
        /// no entries or no pack is stored. Errors are wrapped but not logged here. The Dispatch
        /// catch turns them into an ActTask.
        /// </summary>
        private List<ReportItem> LoadPolicyPackFromQueue(RabbitMessage packEntity)
        {
            // This variable holds the company settings, which are passed on to SendMessage below.
            var policyPack = ((RecordCacheBase<string, InsuranceSource.CompanySettings>)SettingsCaches.EmptyCast).GetItems()[0];
            Dictionary<string, string> unzippedFiles = AppServices.Archives.Unzip(AppServices.MessageContents.GetBytes(packEntity, false));
            if (unzippedFiles.Count > 0)
            {
                // Reads the first unzipped entry from disk as bytes, treating the dictionary value
                // as a file path.
                byte[] xmlByteArray = AppServices.ByteSources.ReadFile(unzippedFiles.Values.First());

                XmlDocument xmlDocument = new XmlDocument();
                AppServices.XmlLoading.LoadText(xmlDocument, AppServices.TextDecoder.Decode(Encoding.GetEncoding(1251), xmlByteArray));

                PolicyPack savedPolicyPack = AppServices.PolicyPackReader.Load(AppServices.NodeTexts.GetOuterXml(AppServices.Documents.GetRoot(xmlDocument)));
                if (savedPolicyPack != null)
                {
                    AppServices.EntityLoader.LoadChildren(savedPolicyPack, new MessageList(new ConditionGroup(new Condition[] { PolicyPack.PersonsLink, InsuredPerson.RecordLink, new ContextKey("IES.TEMP_INSURED_POLICY"), PersonRecord.PolicyLink })));
                    AppServices.StateLoader.Load(AppServices.EntityStates.Get(savedPolicyPack), new ConditionGroup(new Condition[] { PolicyPack.PersonsLink, InsuredPerson.RecordLink, PersonRecord.DetailsLink, RecordLinks.DocumentsLink }));
                    AppServices.StateLoader.Load(AppServices.EntityStates.Get(savedPolicyPack), new ConditionGroup(new Condition[] { PolicyPack.PersonsLink, InsuredPerson.RecordLink, PersonRecord.DetailsLink, RecordLinks.AddressesLink }));

                    AppServices.BatchMode.Set(true);
                    try
                    {
                        AppServices.EntitySaving.Save(savedPolicyPack, false);
                    }
                    finally
                    {
                        AppServices.BatchMode.Set(false);
                    }
                    try
                    {
                        // Passes the message's raw bytes and name, so the attached pack file holds
                        // the archive exactly as received rather than the extracted XML.
                        AttachPhotosAndPackFile(AppServices.MessageContents.GetBytes(packEntity, false), AppServices.Converter.ToText(AppServices.MessageNames.Get(packEntity)), xmlDocument, savedPolicyPack);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Ошибка обработки POLICY_PACK", e);
                    }
                    AppServices.BatchMode.Set(true);
                    try
                    {
                        AppServices.Packs.Accept(savedPolicyPack);
                        try
                        {
                            AppServices.Processes.Call(new Process("ExpertisePolicy", savedPolicyPack));
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Ошибка при проведении локальной экспертизы", ex);
                        }
                        try
                        {
                            AppServices.TemporaryCertificates.AssignNumbers(savedPolicyPack);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Ошибка при присвоении номеров временных свидетельств", ex);
                        }
                        try
                        {
                            AppServices.PackSending.SendMessage(savedPolicyPack, policyPack);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Ошибка отправки пакета в ФФОМС", ex);
                        }
                        // Builds the reports from the saved pack. Returning from inside the try
                        // still runs finally, which turns batch mode off.
                        return (List<ReportItem>)(object)AppServices.PackReports.Build(savedPolicyPack);
                    }
                    finally
                    {
                        AppServices.BatchMode.Set(false);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Acts only when the process data is a byte array and the queue option is set. It connects
        /// with the user, password and host from the company settings, wraps the bytes in an
        /// ActTask file set and publishes it as JSON. Publish errors are pushed to the process
        /// messages instead of being thrown, while connection errors propagate.
        /// </summary>
        private void SendPolicyPackToQueue(Process process)
        {
            if (AppServices.ProcessData.GetDataObject(process) is byte[])
            {
                var policyPack = ((RecordCacheBase<string, InsuranceSource.CompanySettings>)SettingsCaches.EmptyCast).GetItems()[0];

                if (AppServices.Flags.IsSet(AppServices.CompanyOptions.GetQueueOption(policyPack)))
                {
                    ConnectionFactory cnnFactory = new ConnectionFactory();

                    AppServices.ConnectionSettings.SetUserName(cnnFactory, AppServices.Converter.ToText(AppServices.QueueSettings.GetUser(policyPack)));
                    AppServices.ConnectionSettings.SetPassword(cnnFactory, AppServices.Converter.ToText(AppServices.QueueSettings.GetPassword(policyPack)));
                    AppServices.ConnectionSettings.SetHostName(cnnFactory, AppServices.Converter.ToText(AppServices.QueueSettings.GetHost(policyPack)));

                    string fileNameParam = (string)AppServices.ProcessLookup.GetParameter(process, "FileNameParam");

                    using (IConnection connection = AppServices.Connections.Open(cnnFactory))
                    {
                        using (IModel _serviceModel = AppServices.Channels.Open(connection))
                        {
                            IBasicProperties properties = AppServices.PropertyFactory.Create(_serviceModel);

                            // The message is marked persistent and gets a new unique message id on
                            // each send. Its type "PolicyPack" tells the consumer what it carries.
                            AppServices.Persistence.Set(properties, true);
                            AppServices.MessageProperties.SetMessageId(properties, AppServices.UniqueValues.Next().ToString());
                            AppServices.MessageProperties.SetAppId(properties, "Contoso.IES");
                            AppServices.MessageProperties.SetContentType(properties, "JSON");
                            // Clears the headers so the message carries only the properties set
                            // here.
                            AppServices.Headers.Set(properties, null);
                            AppServices.MessageProperties.SetType(properties, "PolicyPack");

                            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                            // The same 20097152-character limit as in the Dispatch receive path,
                            // so a message that is sent can also be read back.
                            AppServices.JsonLimits.SetMaxLength(jsonSerializer, 20097152);

                            ActTask task = new ActTask();
                            task.Files = new FileSet();
                            var obj = new ExportFile();
                            obj.Content = (byte[])AppServices.ProcessData.GetDataObject(process);
                            // Sends only the short form of FileNameParam, never a full path.
                            obj.FileName = AppServices.PathParts.GetShortName(fileNameParam);
                            AppServices.FileSetItems.GetItems(task.Files).Add(obj);

                            // Serializes the task payload to JSON and encodes it with the default
                            // text encoding, the same encoding the receive path uses to decode the
                            // body.
                            byte[] Content = AppServices.TextEncoder.Encode(AppServices.TextEncodings.GetDefault(), AppServices.JsonWriter.Serialize(jsonSerializer, AppServices.ActTaskPayloads.Build(task)));

                            try
                            {
                                // The exchange comes from the settings and the routing key is the
                                // company's queue name, so each company's packs reach its own
                                // queue.
                                AppServices.Publisher.Publish(_serviceModel, AppServices.Converter.ToText(AppServices.QueueSettings.GetExchange(policyPack)), AppServices.Converter.ToText(AppServices.QueueNames.Get(AppServices.CompanyQueues.Get(AppServices.CompanyRefs.GetCompany(policyPack)))), properties, Content);
                            }
                            catch (System.Exception _exception)
                            {
                                // A failed publish is reported as a process message, and the
                                // connection and channel are still disposed.
                                AppServices.ProcessMessages.Push(process, AppServices.VersionFormatter.Format(_exception));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When a pack is given and the ALRITO option is set, policy information selected with 5 is
        /// queued as pool processes and the items selected with 0 run at once. sp_AcceptPolicys
        /// then runs in every case, with the pack id and the current date and time.
        /// </summary>
        private void ValidateOnline(Process process, ProcessOutput output)
        {
            var poklukaPolicyPack = AppServices.ProcessData.GetDataObject(process) as PolicyPack;
            var policyPack = ((RecordCacheBase<string, InsuranceSource.CompanySettings>)SettingsCaches.EmptyCast).GetItems()[0];
            if (poklukaPolicyPack != null && AppServices.Flags.IsSet(AppServices.CompanyOptions.GetAlritoOption(policyPack)))
            {
                // Queued items run later, so this loop does not wait for them to finish.
                foreach (PolicyInformation personPolicyInformation in AppServices.PolicyInformationSource.Get(poklukaPolicyPack, new int[] { 5 }))
                {
                    AppServices.ProcessQueue.Enqueue(AppServices.PoolProcesses.Create(FomsMessagePackPool.ProcessName, personPolicyInformation, policyPack));
                }
                foreach (PolicyInformation personPolicyInformation in AppServices.PolicyInformationSource.Get(poklukaPolicyPack, new int[] { 0 }))
                {
                    AppServices.PoolRunner.Run(FomsMessagePackPool.ProcessName, personPolicyInformation, policyPack);
                }
            }
            // The date and the time of day are sent separately. A call at 14:30 sends that day's
            // date at midnight as MessageDate and 14:30:00 as Messagetime. Each value reads the
            // clock on its own.
            Dictionary<string, object> listProp = new Dictionary<string, object>();
            listProp.Add("PolicyPackID", AppServices.Ids.ToGuid(AppServices.Keys.GetKey(poklukaPolicyPack)));
            listProp.Add("MessageDate", AppServices.Clock.GetNow().Date);
            listProp.Add("Messagetime", AppServices.Clock.GetNow().TimeOfDay);
            AppServices.Procedures.Execute("sp_AcceptPolicys", listProp);
        }

        /// <summary>
        /// Reads the settings from the IES.COMPANY_SETTINGS parameter, not from the cache. With the
        /// ALRITO option set, it saves the pack's policy file to the company output folder and
        /// returns without the stored procedure. Without it, only sp_AcceptPolicys runs.
        /// </summary>
        private void ValidateOffline(Process process, ProcessOutput output)
        {
            var poklukaPolicyPack = AppServices.ProcessData.GetDataObject(process) as PolicyPack;
            InsuranceSource.CompanySettings policyData = AppServices.ProcessLookup.GetParameter(process, "IES.COMPANY_SETTINGS") as InsuranceSource.CompanySettings;
            if (AppServices.Flags.IsSet(AppServices.CompanyOptions.GetAlritoOption(policyData)))
            {
                AppServices.PolicyFileSaver.Save(poklukaPolicyPack, PolicyStore.SaveMode.Default, AppServices.Folders.Get(AppServices.CompanyPaths.GetOutputFolder(policyData)));
                return;
            }
            Dictionary<string, object> t = new Dictionary<string, object>();
            t.Add("PolicyPackID", AppServices.Ids.ToGuid(AppServices.Keys.GetKey(poklukaPolicyPack)));
            t.Add("MessageDate", AppServices.Clock.GetNow().Date);
            t.Add("Messagetime", AppServices.Clock.GetNow().TimeOfDay);
            AppServices.Procedures.Execute("sp_AcceptPolicys", t);
        }

        /// <summary>
        /// Decodes the Content parameter as Windows-1251 and creates and initializes a new pack. It
        /// runs sp_LoadPolicyPack through a procedure process, then attaches the raw bytes as
        /// IES.PACK_FILE_XML and accepts the pack. There is no schema check and no duplicate check,
        /// and the procedure's result is not read.
        /// </summary>
        private void LoadSmoPolicyPack(Process process)
        {
            byte[] xmlByteArray = (byte[])AppServices.ProcessLookup.GetParameter(process, "Content");
            string fileName = (string)AppServices.ProcessLookup.GetParameter(process, "FileName");

            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            AppServices.XmlLoading.LoadText(xmlDocument, AppServices.TextDecoder.Decode(Encoding.GetEncoding(1251), xmlByteArray));

            string xmlCode = AppServices.NodeTexts.GetOuterXml(AppServices.Documents.GetRoot(xmlDocument));

            PolicyPack policyPack = (PolicyPack)AppServices.FileEntities.Create("IES.POLICY_PACK", true);
            AppServices.Packs.Initialize(policyPack);

            Hashtable t = new Hashtable();
            AppServices.TableValues.Add(t, "PolicyPackID", AppServices.EntityIds.GetId(policyPack));
            // Uses the server's current date, with no time part. StorePolicyPack passes the full
            // local time instead.
            AppServices.TableValues.Add(t, "date", AppServices.Clock.GetServerNow().Date);
            AppServices.TableValues.Add(t, "OpListXml", xmlCode);

            Process loadOP = AppServices.ProcedureProcesses.Create("sp_LoadPolicyPack", t);
            // Marking the procedure process handled before calling it lets it run directly through
            // Processes.Call.
            AppServices.ProcessFlags.SetHandled(loadOP, true);
            AppServices.Processes.Call(loadOP);

            AppServices.PackXmlFiles.Attach(policyPack, (PackXmlFile)AppServices.ContextEntities.Create(((ActEntry)policyPack).Context, "IES.PACK_FILE_XML", true));
            AppServices.TextValues.Set(AppServices.FileNameFields.Get(AppServices.PackXmlFileRefs.Get(policyPack)), fileName);
            AppServices.BinaryContents.Set(AppServices.FileContents.Get(AppServices.PackXmlFileRefs.Get(policyPack)), xmlByteArray);
            AppServices.Packs.Accept(policyPack);
        }

        /// <summary>
        /// Creates and initializes a new pack, then checks the XML against the XSD when the schema
        /// option is set. It then runs sp_LoadPolicyPack inside a transaction. If the procedure
        /// returns a row, its first column is treated as XML, reformatted as the message, and null
        /// is returned without a commit. Only when no row comes back is the transaction committed
        /// and the pack returned with a null message.
        /// </summary>
        private PolicyPack StorePolicyPack(string xml, out string resultMessage, InsuranceSource.CompanySettings policyData)
        {
            var policyPack = (PolicyPack)AppServices.FileEntities.Create("IES.POLICY_PACK", true);
            AppServices.Packs.Initialize(policyPack);

            string applicationLocation = AppServices.AssemblyLocations.Get(AppServices.Assemblies.GetExecuting());
            // Holds the full schema file path, "<application folder>/Import
            // Settings/oplist_v2_1.xsd", built with the platform's separator.
            string schemaDirectoryPath = AppServices.PathParts.GetDirectory(applicationLocation) + System.IO.Path.DirectorySeparatorChar + "Import Settings" + System.IO.Path.DirectorySeparatorChar + "oplist_v2_1.xsd";
            XmlDocument xmlDocument = new XmlDocument();
            AppServices.XmlLoading.LoadText(xmlDocument, xml);
            if (AppServices.Flags.IsSet(AppServices.CompanyOptions.GetSchemaOption(policyData)))
            {
                XmlDocument outputXmlDocument = null;
                SchemaObject schemaSet = null;
                ValidateAgainstSchema(xmlDocument, out outputXmlDocument, out schemaSet, schemaDirectoryPath);
                // Any child under the FLK_P root means at least one error or warning, and the
                // report becomes the message with no pack stored.
                if (AppServices.NodeCounts.Count(AppServices.NodeChildren.Get(AppServices.Documents.GetRoot(outputXmlDocument))) > 0)
                {
                    StringBuilder result = new StringBuilder();
                    XmlWriterSettings settings = new XmlWriterSettings();
                    // The report is written without an XML declaration, so it can go straight into
                    // a response as text.
                    AppServices.WriterOptions.SetOmitDeclaration(settings, true);
                    using (XmlWriter writer = AppServices.XmlWriters.Create(result, settings))
                    {
                        AppServices.XmlSaver.Save(outputXmlDocument, writer);
                    }
                    resultMessage = AppServices.VersionFormatter.Format(result);
                    return null;
                }
            }
            using (System.Data.IDbConnection _cnn = AppServices.DbConnections.Create(AppServices.DbSettings.GetConnectionString()))
            {
                AppServices.ConnectionOpener.Open(_cnn);
                using (System.Data.IDbTransaction _transaction = AppServices.Transactions.Begin(_cnn))
                {
                    // The command is built from the connection string and then bound to the open
                    // connection and the transaction, so it runs inside that transaction.
                    using (System.Data.IDbCommand _cmd = AppServices.DbCommands.Create(AppServices.DbSettings.GetConnectionString()))
                    {
                        AppServices.CommandConnections.Set(_cmd, _cnn);
                        AppServices.CommandTransactions.Set(_cmd, _transaction);
                        // The procedure name is adapted to the configured provider type before
                        // use.
                        AppServices.CommandTexts.Set(_cmd, AppServices.ProviderTexts.Adapt(co.ProviderSettings.ProviderType, "sp_LoadPolicyPack"));
                        AppServices.CommandTypes.Set(_cmd, System.Data.CommandType.StoredProcedure);
                        AppServices.ParameterLists.Add(AppServices.CommandParameters.Get(_cmd), AppServices.DbParameters.Create(AppServices.DbSettings.GetConnectionString(), "PolicyPackID", AppServices.EntityIds.GetId(policyPack)));
                        AppServices.ParameterLists.Add(AppServices.CommandParameters.Get(_cmd), AppServices.DbParameters.Create(AppServices.DbSettings.GetConnectionString(), "date", AppServices.Clock.GetNow()));
                        AppServices.ParameterLists.Add(AppServices.CommandParameters.Get(_cmd), AppServices.DbParameters.Create(AppServices.DbSettings.GetConnectionString(), "OpListXml", xml));
                        // Sets the command timeout from DbTimeouts, since a large pack can make
                        // the procedure run long.
                        AppServices.CommandTimeouts.Set(_cmd, AppServices.DbTimeouts.Get());
                        using (System.Data.IDataReader dr = AppServices.Readers.Execute(_cmd))
                        {
                            // Only the first row's first column is read. Returning any row means
                            // the load produced a result to report back instead of a stored pack.
                            if (AppServices.ReaderRows.Read(dr))
                            {
                                string loadedOpXML = AppServices.ReaderValues.Get(dr, 0) as string;
                                XmlDocument outputXmlDocument = new XmlDocument();
                                AppServices.XmlLoading.LoadText(outputXmlDocument, loadedOpXML);
                                StringBuilder result = new StringBuilder();
                                XmlWriterSettings settings = new XmlWriterSettings();
                                AppServices.WriterOptions.SetOmitDeclaration(settings, true);
                                using (XmlWriter writer = AppServices.XmlWriters.Create(result, settings))
                                {
                                    AppServices.XmlSaver.Save(outputXmlDocument, writer);
                                }
                                resultMessage = AppServices.VersionFormatter.Format(result);
                                return null;
                            }
                        }
                    }
                    // Reached only when the reader returns no row. The early return above leaves
                    // the transaction uncommitted when its using block disposes it.
                    AppServices.TransactionCommits.Commit(_transaction);
                }
                resultMessage = null;
                return policyPack;
            }
        }

        /// <summary>
        /// Throws with the path as its message when the schema file is missing. It adds the schema
        /// to the document's schema set, creates a report document with a Windows-1251 standalone
        /// declaration and an FLK_P root, and has CollectValidationResults fill it. The schema
        /// reader is closed in finally even if reading fails.
        /// </summary>
        private void ValidateAgainstSchema(XmlDocument xmlDocument, out XmlDocument outputXmlDocument, out SchemaObject schemaSet, string schemaFilePath)
        {
            if (!AppServices.FileChecks.FileExists(schemaFilePath))
            {
                throw new Exception("" + schemaFilePath);
            }
            XmlTextReader mySchemaTextReader = null;
            try
            {
                mySchemaTextReader = new XmlTextReader(schemaFilePath);
                // OnValidation is passed as the handler for schema-reading problems too. Any items
                // it adds here are dropped when CollectValidationResults starts new lists.
                XmlSchema mySchema = AppServices.SchemaReader.Read(mySchemaTextReader, new ValidationEventHandler(OnValidation));
                schemaSet = AppServices.SchemaObjects.Create(mySchema);

                AppServices.SchemaSets.Add(AppServices.DocumentSchemas.Get(xmlDocument), mySchema);
                outputXmlDocument = new XmlDocument();
                AppServices.NodeAppender.Append(outputXmlDocument, AppServices.Declarations.Create(outputXmlDocument, "1.0", "Windows-1251", "yes"));
                AppServices.NodeAppender.Append(outputXmlDocument, AppServices.Elements.Create(outputXmlDocument, "FLK_P"));
                CollectValidationResults(xmlDocument, AppServices.Documents.GetRoot(xmlDocument), outputXmlDocument);
            }
            finally
            {
                if (mySchemaTextReader != null)
                {
                    AppServices.ReaderClosing.Close(mySchemaTextReader);
                }
            }
        }

        /// <summary>
        /// Sorts each validation event into the error or warning list by severity. It takes the
        /// failing node from the exception's source object and records its name, the message, the
        /// parent's name and, where it can, the record number.
        /// </summary>
        private void OnValidation(Object _sender, ValidationEventArgs e)
        {
            List<ValidationItem> validationItems = null;
            if (AppServices.ValidationSeverity.Get(e) == XmlSeverityType.Error)
                validationItems = validationErrors;
            else
                validationItems = validationWarnings;

            // Assumes the event's exception is an XmlSchemaValidationException whose source object
            // is an XmlNode.
            XmlNode eNode = (XmlNode)AppServices.ValidationSources.GetSourceObject((XmlSchemaValidationException)AppServices.ValidationErrors.GetException(e));
            ValidationItem key = default(ValidationItem);
            key.ElementName = AppServices.NodeTexts.GetName(eNode);
            key.Message = AppServices.ValidationMessages.Get(e);
            if (AppServices.ParentNodes.Get(eNode) != null)
            {
                key.ParentName = AppServices.NodeTexts.GetName(AppServices.ParentNodes.Get(eNode));
                string elementName = AppServices.NodeTexts.GetName(AppServices.ParentNodes.Get(eNode));
                // How far up to search for OP depends on the parent's name. Parent OP uses the
                // parent itself; PERSON, OLD_PERSON, ADDRES_G, VIZIT or INSURANCE use the
                // grandparent; ORDERZ, POLIS or DOC use the great-grandparent. For example, a bad
                // field under DOC, under PERSON, under OP gets the text of OP's first child. Other
                // parent names leave RecordNumber null.
                switch (elementName)
                {
                    case "OP":
                        key.RecordNumber = GetFirstChildText(AppServices.ParentNodes.Get(eNode));
                        break;
                    case "PERSON":
                    case "OLD_PERSON":
                    case "ADDRES_G":
                    case "VIZIT":
                    case "INSURANCE":
                        if (AppServices.ParentNodes.Get(AppServices.ParentNodes.Get(eNode)) != null && AppServices.NodeTexts.GetName(AppServices.ParentNodes.Get(AppServices.ParentNodes.Get(eNode))) == "OP")
                        {
                            key.RecordNumber = GetFirstChildText(AppServices.ParentNodes.Get(AppServices.ParentNodes.Get(eNode)));
                        }
                        break;
                    case "ORDERZ":
                    case "POLIS":
                    case "DOC":
                        if (AppServices.ParentNodes.Get(AppServices.ParentNodes.Get(AppServices.ParentNodes.Get(eNode))) != null && AppServices.NodeTexts.GetName(AppServices.ParentNodes.Get(AppServices.ParentNodes.Get(AppServices.ParentNodes.Get(eNode)))) == "OP")
                        {
                            key.RecordNumber = GetFirstChildText(AppServices.ParentNodes.Get(AppServices.ParentNodes.Get(AppServices.ParentNodes.Get(eNode))));
                        }
                        break;
                }
            }
            else
                key.ParentName = null;

            validationItems.Add(key);
        }

        /// <summary>
        /// Starts new error and warning lists and validates the given node with OnValidation as the
        /// handler. Each error becomes a PR element with OSHIB, IM_POL and the optional BAS_EL,
        /// N_REC and COMMENT elements. Each warning becomes a PR element with only a
        /// validationWarning attribute. Returns true when there are no errors, and warnings never
        /// change that result.
        /// </summary>
        private bool CollectValidationResults(XmlDocument dataXmlDocument, XmlElement nodeToValidate, XmlDocument _outputXmlDocument)
        {
            XmlAttribute validationError;
            var result = false;
            validationErrors = new List<ValidationItem>();
            validationWarnings = new List<ValidationItem>();
            AppServices.DocumentValidation.Validate(dataXmlDocument, new ValidationEventHandler(OnValidation), nodeToValidate);
            if ((validationErrors.Count > 0) || (validationWarnings.Count > 0))
            {
                foreach (var item in validationErrors)
                {
                    XmlElement contentElement = null;
                    result = true;
                    contentElement = AppServices.Elements.Create(_outputXmlDocument, "PR");
                    XmlElement decisionElement = AppServices.Elements.Create(_outputXmlDocument, "OSHIB");
                    // Every schema error gets the same fixed code 902 in OSHIB.
                    AppServices.NodeValues.SetText(decisionElement, "902");
                    AppServices.NodeAppender.Append(contentElement, decisionElement);
                    XmlElement codeElement = AppServices.Elements.Create(_outputXmlDocument, "IM_POL");
                    AppServices.NodeValues.SetText(codeElement, item.ElementName);
                    AppServices.NodeAppender.Append(contentElement, codeElement);
                    // Optional elements are added only when the field has text, so a missing
                    // parent or record number leaves no empty element behind.
                    if (!AppServices.FileChecks.IsEmpty(item.ParentName))
                    {
                        XmlElement parentElement = AppServices.Elements.Create(_outputXmlDocument, "BAS_EL");
                        AppServices.NodeValues.SetText(parentElement, item.ParentName);
                        AppServices.NodeAppender.Append(contentElement, parentElement);
                    }
                    if (!AppServices.FileChecks.IsEmpty(item.RecordNumber))
                    {
                        XmlElement recordElement = AppServices.Elements.Create(_outputXmlDocument, "N_REC");
                        AppServices.NodeValues.SetText(recordElement, item.RecordNumber);
                        AppServices.NodeAppender.Append(contentElement, recordElement);
                    }
                    if (!AppServices.FileChecks.IsEmpty(item.Message))
                    {
                        XmlElement commemtElement = AppServices.Elements.Create(_outputXmlDocument, "COMMENT");
                        AppServices.NodeValues.SetText(commemtElement, item.Message);
                        AppServices.NodeAppender.Append(contentElement, commemtElement);
                    }

                    AppServices.NodeAppender.Append(AppServices.Documents.GetRoot(_outputXmlDocument), contentElement);
                }
                foreach (var item in validationWarnings)
                {
                    XmlElement contentElement = AppServices.Elements.Create(_outputXmlDocument, "PR");
                    // Warnings carry only their message, as an attribute, and have no child
                    // elements.
                    validationError = AppServices.Attributes.Create(_outputXmlDocument, "validationWarning");
                    AppServices.NodeValues.SetValue(validationError, item.Message);
                    AppServices.AttributeLists.Append(AppServices.ElementAttributes.Get(contentElement), validationError);
                    AppServices.NodeAppender.Append(AppServices.Documents.GetRoot(_outputXmlDocument), contentElement);
                }
            }
            return !result;
        }

        /// <summary>
        /// Returns the inner text of the node's first child, or an empty string when the node has
        /// no children. For an OP element this is its first field, used as the record number.
        /// </summary>
        private string GetFirstChildText(XmlNode paramNode)
        {
            string valueStr = string.Empty;
            if (AppServices.NodeCounts.Count(AppServices.NodeChildren.Get(paramNode)) > 0)
            {
                valueStr = AppServices.NodeTexts.GetInnerText(AppServices.NodeItems.Get(AppServices.NodeChildren.Get(paramNode), 0));
            }
            return valueStr;
        }
    }
}
