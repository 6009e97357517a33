/*
 * Runs the policy pack processes for the server's process engine. ExecuteProcess dispatches on the
 * process name to routines that load packs, build pack files, send over a message queue and accept
 * packs, and HandleInsuredPolicyEvent reacts to saved insured policies. Loading takes XML that is
 * plain, zipped or from an import object, and can check it against the oplist_v2_1.xsd schema
 * before running sp_LoadPolicyPack. It then saves the pack in bulk mode, turns embedded base64
 * photos into photo entities, commits, and runs expertise, certificate numbering and sending in
 * that fixed order. Schema checking shares the _errors and _warnings lists: ValidateNodes resets
 * them and the OnSchemaValidation callback fills them, and the result becomes a FLK_P report. Most
 * paths read company settings as the first entry returned by CompanySettingsHolder.
 */
namespace PolicyPackProcessing
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;
    using System.Web.Script.Serialization;
    using RaldaVia.Common;
    using RaldaVia.Common.Logging;
    using RaldaVia.Server;
    using RaldaVia.Entities;
    using IXRARIX.Entities;
    using Business.DataUtils;
    using FOMS_HL7.PersonTemplate;
    using RabbitMQ.Client;
    using FomsHl7;
    using PolicyPackSending;
    using StoredProcedures;

    internal sealed partial class PolicyPackProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Starts with empty issue lists so that OnSchemaValidation always has a list to add to,
        /// even before ValidateNodes first replaces them.
        /// </summary>
        public PolicyPackProcess()
        {
            _errors = new List<ValidationIssue>();
            _warnings = new List<ValidationIssue>();
        }

        /// <summary>
        /// Extends the base list with the process names this handler serves. The two validation
        /// processes are registered with the IES.POLICY_PACK entity name; every other entry passes
        /// a null second argument.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
        {
            List<ProcessModel.ProcessDescriptor> resultList = base.GetProcessDescriptors();

            resultList.Add(new ProcessModel.ProcessDescriptor("SIMPLE_XML_IMPORT", (string)null));
            resultList.Add(new ProcessModel.ProcessDescriptor("RefreshSendHolderProcess", (string)null));
            resultList.Add(new ProcessModel.ProcessDescriptor("SendPPByRabbit", (string)null));
            resultList.Add(new ProcessModel.ProcessDescriptor("LoadPPByRabbit", (string)null));

            resultList.Add(new ProcessModel.ProcessDescriptor("CreatePackFile", (string)null));
            resultList.Add(new ProcessModel.ProcessDescriptor("ValidateInALRITOProcessOnline", "IES.POLICY_PACK"));
            resultList.Add(new ProcessModel.ProcessDescriptor("ValidateInALRITOProcessOffline", "IES.POLICY_PACK"));

            resultList.Add(new ProcessModel.ProcessDescriptor("LoadSMOPolicyPack", (string)null));

            resultList.Add(new ProcessModel.ProcessDescriptor("LoadPP", (string)null));

            return resultList;
        }

        /// <summary>
        /// Registers the extra Save process for IES.INSURED_POLICY, which HandleInsuredPolicyEvent
        /// adds as a sub-process for each photo.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetAdditionalProcessDescriptors()
        {
            List<ProcessModel.ProcessDescriptor> resultList = base.GetAdditionalProcessDescriptors();

            resultList.Add(new ProcessModel.ProcessDescriptor("Save", "IES.INSURED_POLICY"));

            return resultList;
        }

        /// <summary>
        /// Routes by exact process name; a name with no case here does nothing. Only the LoadPP and
        /// LoadPPByRabbit branches catch exceptions; the other routines let failures propagate to
        /// the caller.
        /// </summary>
        public override void ExecuteProcess(Process process, ProcessOutput po)
        {
            string processName = process.Name;

            switch (processName)
            {
                case "LoadSMOPolicyPack":
                    LoadSMOPolicyPack(process);
                    break;

                // Acts only when the parameter is a Guid, which is handed to the shared send
                // holder; any other parameter type is silently ignored.
                case "RefreshSendHolderProcess":
                    if (process.Parameter is Guid)
                        PolicyPackSendHolder.currentHolder.SendPolicys((Guid)process.Parameter);
                    break;

                case "CreatePackFile":
                    CreatePackFile(process, po);
                    break;

                case "LoadPP":

                    try
                    {
                        // A failure is reported as the process output and logged instead of being
                        // rethrown, so a rejected file (for example a duplicate) ends this process
                        // normally with the exception as its result.
                        LoadPP(process, po);
                    }
                    catch (Exception exc)
                    {
                        po.AddOutput(process, exc);
                        Log.Error("Ошибка загрузки пакета полисов руками/роботом: " + ValueConverter.GetString(exc));
                    }
                    break;

                case "LoadPPByRabbit":
                    try
                    {
                        // The parameter is cast directly to PROCESS_IMPORT_OBJECT; if it is
                        // anything else the cast throws and the catch below builds an error reply
                        // instead.
                        po.AddOutput(process, LoadByPikFile((IXRARIX.Entities.PROCESS_IMPORT_OBJECT)process.Parameter));
                    }
                    catch (Exception exc)
                    {
                        // On failure the parameter is tried as a raw queue message so the original
                        // file name can be recovered from its JSON body's "Name" key; with any
                        // other parameter type the file name stays empty.
                        BasicGetResult res = process.Parameter as BasicGetResult;
                        string messageId = string.Empty;
                        string fileName = string.Empty;

                        if (res != null)
                        {
                            JavaScriptSerializer deserializer = new JavaScriptSerializer();
                            // Raises the serializer's JSON length limit above its default so large
                            // message bodies can be deserialized.
                            deserializer.MaxJsonLength = 20097152;
                            var dobj = (IDictionary<string, object>)deserializer.DeserializeObject(Encoding.UTF8.GetString(res.Body.ToArray()));
                            if (dobj != null && dobj.ContainsKey("Name"))
                                fileName = ValueConverter.GetString(dobj["Name"]);
                        }

                        // The error request carries the full exception text and the recovered file
                        // name; MESSAGE_ID is always the empty string set above.
                        var err = new bq.ExportRequest()
                        {
                            ERROR_MESSAGE = ValueConverter.GetString(exc),
                            FILE_NAME = fileName,
                        };
                        err.MESSAGE_ID = messageId;
                        // When the parameter was a queue message, its ReplyTo property is
                        // overwritten with the converted error request before the error is
                        // returned as the single queue item of the output.
                        if (res != null)
                            res.BasicProperties.ReplyTo = JsonToRabbitConverter.Convert(err);
                        po.AddOutput(process, new List<cu.IQueueItem>() { err });
                    }
                    break;

                case "SendPPByRabbit":
                    SendPPByRabbit(process);
                    break;

                case "ValidateInALRITOProcessOnline":
                    ValidateInALRITOProcessOnline(process, po);
                    break;

                case "ValidateInALRITOProcessOffline":
                    ValidateInALRITOProcessOffline(process, po);
                    break;
            }
        }

        /// <summary>
        /// Acts only on AfterSave of an IES.INSURED_POLICY entity item, with a server context
        /// present and the RabbitMQ flag set in the first company settings entry. In that case each
        /// photo is saved through its own sub-process and written to the temp folder, and then the
        /// policy is added to the company's current pack, which is queued for sending.
        /// </summary>
        public override void HandleInsuredPolicyEvent(__n3f2337b405eacb9a8fe3b66a.ProcessEvent processEvent, Process process, ProcessOutput po)
        {
            Evaluation.EntityItem dataObject = process.Parameter as Evaluation.EntityItem;

            if (dataObject != null && ServerContext.Current != null)
            {
                IXRARIX.Entities.COMPANY_SETTINGS comp_set = CompanySettingsHolder.CurrentHolder.GetCompanySettings()[0];

                if (processEvent == __n3f2337b405eacb9a8fe3b66a.ProcessEvent.AfterSave
                    && dataObject.EntityName == "IES.INSURED_POLICY"
                    && comp_set != null
                    && ValueConverter.GetBool(comp_set.siaUseRabbitMQ))
                {
                    foreach (IXRARIX.Entities.POLICY_PERSONB photo in ((IXRARIX.Entities.INSURED_POLICY)dataObject).Photos)
                    {
                        // Each photo gets its own Save sub-process with events skipped, so saving
                        // the photo does not raise further entity events through this handler.
                        Process saveProcess = process.AddSubProcess(new Process("Save", photo));
                        saveProcess.SetSkipEvents(true);

                        if (saveProcess != null && photo.siaContent.IsNotNull)
                        {
                            // Makes sure the temp folder exists before writing, because
                            // File.WriteAllBytes fails if the directory is missing.
                            if (!Directory.Exists(Path.GetTempPath()))
                                Directory.CreateDirectory(Path.GetTempPath());

                            // The temp file name is the photo's primary key, a dot and the integer
                            // photo type, e.g. key K with PhotoType 2 gives "K.2"; a later photo
                            // with the same key and type overwrites the earlier file.
                            string photoFileName = string.Concat(ValueConverter.GetString(photo.GetPrimaryKeyValue()), ".", ValueConverter.GetInt(photo.PhotoType).ToString());
                            File.WriteAllBytes(Path.Combine(Path.GetTempPath(), photoFileName), (byte[])photo.siaContent.Value);
                        }
                    }

                    // The policy is attached to the pack currently held for this company's ID, and
                    // the returned pack is then queued under the same company ID.
                    IXRARIX.Entities.POLICY_PACK pack = IXRARIX.Entities.POLICY_PACK.AddPolicy(
                        ValueConverter.GetGuid(PolicyPackSendHolder.currentHolder.GetCurrentPack(ValueConverter.GetGuid(comp_set.Company.ID)).ID),
                        (IXRARIX.Entities.INSURED_POLICY)dataObject);
                    PolicyPackSendHolder.currentHolder.EnqueuePack(ValueConverter.GetGuid(comp_set.Company.ID), pack);
                }
            }
        }

        /// <summary>
        /// Builds a zipped file entity from either a person template or a stored policy pack and
        /// returns it as the process output. The stage string records the last step reached, so a
        /// failure logs it under "CREATE_PACK" before the exception is rethrown.
        /// </summary>
        private void CreatePackFile(Process process, ProcessOutput po)
        {
            string stage = "start";
            try
            {
                FILE fileResult = null;
                string entityName = (string)process.GetParameter("FileEntityIDParameter");
                string ext = null;

                // Chooses the inner file extension from the target file entity name; any other
                // name leaves ext null, unless the template checks below set it.
                switch (entityName)
                {
                    case "IES.MESSAGE_PACK_UPRMES_FILE":
                        ext = "uprmes";
                        break;

                    case "IES.MESSAGE_PACK_UPRAK1_FILE":
                        ext = "uprak1";
                        break;

                    case "IES.MESSAGE_PACK_UPRAK2_FILE":
                        ext = "uprak2";
                        break;
                }

                if (process.Parameter is BasePersonTemplate)
                {
                    stage = "it's BPT";
                    BasePersonTemplate template = (BasePersonTemplate)process.Parameter;

                    // A PersonCard template always uses "appmes", whatever the entity name chose.
                    if (template is PersonCard)
                        ext = "appmes";

                    if (template is PersonErp)
                    {
                        // For PersonErp the extension is chosen again from the resolved entity
                        // type's name; the two AK names map to "uecak1" and "uecak2", and any
                        // other name keeps the value set earlier.
                        string msgId = DataUtility.GetEntityType(entityName).Name;
                        switch (msgId)
                        {
                            case "IES.MESSAGE_PACK_UPRAK1_FILE":
                                ext = "uecak1";
                                break;

                            case "IES.MESSAGE_PACK_UPRAK2_FILE":
                                ext = "uecak2";
                                break;
                        }
                    }

                    IXRARIX.Entities.COMPANY_SETTINGS company_settings = CompanySettingsHolder.CurrentHolder.GetCompanySettings()[0];

                    // The file name is the SMO number, a dash, the packet identificator and the
                    // extension, e.g. number 123, identificator 45 and ext "appmes" give
                    // "123-45.appmes".
                    string name = string.Format("{0}-{1}.{2}", company_settings.Company.Smo.siaNumber.ToString(), template.BeginPacket.Identificator, ext);

                    stage = "name correct";

                    XmlNamespaceManager XmlNSMan = new XmlNamespaceManager(new NameTable());
                    // toX is given a namespace manager with the "rtc" prefix registered before it
                    // serializes the template.
                    XmlNSMan.AddNamespace("rtc", "http://www.selterel.ru");

                    stage = "before ser";

                    // The one-byte array is only an initial value; toX replaces it through its out
                    // parameter.
                    byte[] xmlres = new byte[1];
                    template.toX(XmlNSMan, out xmlres);

                    stage = "after ser";

                    if (xmlres == null)
                        stage = "content = null";

                    // Cuts the buffer at the first zero byte, e.g. a 10-byte buffer whose first
                    // zero is at index 7 becomes 7 bytes, so trailing padding is not stored in the
                    // file.
                    int ix = Array.IndexOf<byte>(xmlres, 0);
                    if (ix != -1)
                        Array.Resize(ref xmlres, ix);

                    ZipModel.ZipArchive file_1 = new ZipModel.ZipArchive
                    {
                        Name = name + "",
                    };
                    // The archive holds a single entry with the same name as the archive itself.
                    file_1.Files.Add(new d969cd463b4c49708e6c61d3dceb7653.FileAttachment(name, xmlres));
                    stage = "add 1";
                    fileResult = (RaldaVia.Entities.FILE)DataUtility.CreateEntityObject(entityName, true);
                    // Build returns the archive as a base64 string under "Content", which is
                    // decoded back to raw bytes for the file entity.
                    fileResult.siaContent.Value = Convert.FromBase64String((string)file_1.Build()["Content"]);
                    fileResult.Name.Value = name + "";
                    stage = "add 2";

                    // Also returns the unzipped XML as Windows-1251 text under a named output,
                    // next to the file entity returned at the end.
                    po.AddOutput("UnzipedXMLParameter", Encoding.GetEncoding(1251).GetString(xmlres));
                }
                else
                {
                    // Any parameter that is not a person template is treated as a policy pack; its
                    // XML and file name attributes are loaded and the entity is refreshed before
                    // they are read.
                    IXRARIX.Entities.POLICY_PACK policy_pack = (process.Parameter as IXRARIX.Entities.POLICY_PACK);

                    policy_pack.Loader.Load(new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList(IXRARIX.Entities.POLICY_PACK.siaPolicyPackXml));
                    policy_pack.Loader.Load(new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList(IXRARIX.Entities.POLICY_PACK.siaFILENAME));

                    policy_pack.Refresh();

                    // With no stored XML nothing is built, fileResult stays null and a null result
                    // is output.
                    if (!policy_pack.PolicyPackXml.IsNull)
                    {
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        // The XML is parsed and rewritten to a temp file as indented Windows-1251,
                        // and those file bytes become the single zip entry.
                        string path = Path.GetTempFileName();
                        using (System.IO.StringReader reader = new System.IO.StringReader(policy_pack.PolicyPackXml.ToString()))
                        {
                            doc.Load(reader);

                            using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(path, System.Text.Encoding.GetEncoding(1251)))
                            {
                                writer.Formatting = System.Xml.Formatting.Indented;
                                doc.WriteContentTo(writer);
                            }
                        }

                        // The archive is named after the pack's file name with ".zip" added, while
                        // the entry inside keeps the bare file name.
                        ZipModel.ZipArchive file = new ZipModel.ZipArchive
                        {
                            Name = policy_pack.FileName.ToString() + ".zip",
                        };
                        file.Files.Add(new d969cd463b4c49708e6c61d3dceb7653.FileAttachment(policy_pack.FileName.ToString(), File.ReadAllBytes(path)));

                        // The pack file is created in the pack's own data context and saved
                        // against the pack through SaveData before it is given the archive name.
                        fileResult = (PACK_FILE_XML)DataUtility.CreateEntityObject(policy_pack.DataContext, "IES.PACK_FILE_XML", true);
                        fileResult.siaContent.Value = Convert.FromBase64String((string)file.Build()["Content"]);

                        ((PACK_FILE_XML)fileResult).SaveData(policy_pack);
                        fileResult.Name.Value = file.Name;
                    }
                }

                po.AddOutput(process, fileResult);
            }
            catch (Exception exc)
            {
                Log.Write(stage, "CREATE_PACK", LogLevel.Error);
                throw exc;
            }
        }

        /// <summary>
        /// Loads a policy pack file sent by hand or by a robot. It rejects a file whose name was
        /// already loaded, reads the XML from a zip or from Windows-1251 bytes, validates and
        /// stores it through the string overload, and then runs the fixed post-load chain. The
        /// output is null on success, or the validation report text when the data was rejected.
        /// </summary>
        private void LoadPP(Process packet, ProcessOutput po)
        {
            byte[] content = (byte[])packet.Parameter;
            string filename = (string)packet.GetParameter("Filename");
            string output = (string)packet.GetParameter("Output");

            // Reads the file name of every stored policy pack so the duplicate check can compare
            // them.
            QueryModel.EntityQuery psf = new QueryModel.EntityQuery("IES.POLICY_PACK");
            psf.Attributes = new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList();
            psf.Attributes.Add(IXRARIX.Entities.POLICY_PACK.siaFILENAME);

            __n30d149901c42fb4f7d907eb4.QueryResult dfp = psf.Execute();
            // Duplicates are matched on the name without extension, e.g. an upload "A1.zip" is
            // rejected when a stored pack's file name is "A1" or "A1.xml".
            string hash = Path.GetFileNameWithoutExtension(filename);

            foreach (IXRARIX.Entities.POLICY_PACK pack in dfp)
            {
                if (hash == Path.GetFileNameWithoutExtension(pack.FileName.ToString()))
                {
                    Log.Error("" + filename);
                    throw new Exception("Такой файл уже был загружен!");
                }
            }

            IXRARIX.Processes.LoadPP.From from = (IXRARIX.Processes.LoadPP.From)packet.GetParameter("From");

            packet.SetStrongValue(true);

            XmlDocument outDoc = new XmlDocument();
            // A ".zip" file (any letter case) is unpacked and only its first entry is loaded, with
            // the entry's value used as the document location; a null result from unpacking means
            // the archive could not be read.
            if (Path.GetExtension(filename).ToUpper() == ".ZIP")
            {
                Dictionary<string, string> zip = GeneralUtility.ExtractZip(content);
                if (zip == null)
                    throw new Exception("Не удается распаковать файл!");

                outDoc.Load(zip.Values.First());
            }
            else
            {
                // Non-zip content is decoded as Windows-1251 before parsing, so bytes in another
                // encoding would be misread.
                outDoc.LoadXml(Encoding.GetEncoding(1251).GetString(content));
            }

            string xmlStr = outDoc.DocumentElement.OuterXml;

            string validate = null;

            IXRARIX.Entities.COMPANY_SETTINGS companySettings = CompanySettingsHolder.CurrentHolder.GetCompanySettings()[0];

            // Returns the inserted pack on success. When it returns null it always sets validate,
            // so the else branch below outputs the report in that case.
            IXRARIX.Entities.POLICY_PACK pack1 = LoadPP(xmlStr, out validate, companySettings);

            if (pack1 != null && validate == null)
            {
                // The stored file name is the extension-less name used by the duplicate check, so
                // later uploads of the same name are refused.
                pack1.FileName.Value = hash;
                pack1.OutputFileName.Value = output;
                pack1.LoadFrom.Value = (int)from;

                // Preloads each linked temporary policy's person XML, policy number and OMS type
                // so the photo step and the steps after the commit can read them.
                pack1.LoadAttributes(new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                {
                    IXRARIX.Entities.POLICY_PACK.sicPackedPolicyLinks,
                    IXRARIX.Entities.PACKED_POLICY_LINK.sipTempInsuredPolicy,
                    new EntityTypeLookup.EntityReference("IES.TEMP_INSURED_POLICY"),
                    IXRARIX.Entities.TEMP_INSURED_POLICY.siaPersonbXml
                })));

                pack1.Loader.Load(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                {
                    IXRARIX.Entities.POLICY_PACK.sicPackedPolicyLinks,
                    IXRARIX.Entities.PACKED_POLICY_LINK.sipTempInsuredPolicy,
                    IXRARIX.Entities.TEMP_INSURED_POLICY.sipPolicy,
                    IXRARIX.Entities.POLICY.siaNumber
                }));
                pack1.Loader.Load(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                {
                    IXRARIX.Entities.POLICY_PACK.sicPackedPolicyLinks,
                    IXRARIX.Entities.PACKED_POLICY_LINK.sipTempInsuredPolicy,
                    IXRARIX.Entities.TEMP_INSURED_POLICY.sipPolicy,
                    IXRARIX.Entities.POLICY.sipOmsType
                }));

                // Bulk mode is switched on only around the save and is always switched off in
                // finally, even when SaveData throws.
                SaveContext.SetBulkMode(true);
                try
                {
                    pack1.SaveData(false);
                }
                finally
                {
                    SaveContext.SetBulkMode(false);
                }

                try
                {
                    // Photos are extracted after the first save and before the commit. Any failure
                    // is logged and rethrown wrapped, which stops the chain before the commit.
                    ProccessReplyPackWithBase64Surpris(content, filename, outDoc, pack1);
                }
                catch (Exception exc)
                {
                    Log.Error("Ошибка обработки POLICY_PACK (byRobot)" + exc.Message);
                    throw new Exception("Ошибка обработки POLICY_PACK", exc);
                }

                // Commit, expertise, certificate numbering and the timed send run in this order
                // inside one bulk-mode block. Each step's failure is logged and rethrown wrapped,
                // so later steps are skipped, while bulk mode is still reset in finally.
                SaveContext.SetBulkMode(true);
                try
                {
                    pack1.Commit();

                    try
                    {
                        new Process("ExpertisePolicy", pack1).Run();
                    }
                    catch (Exception exc)
                    {
                        Log.Error("Ошибка при проведении локальной экспертизы полисов (ByRobot) " + exc.Message);
                        throw new Exception("Ошибка при проведении локальной экспертизы полисов", exc);
                    }

                    try
                    {
                        pack1.SetErpCertNum();
                    }
                    catch (Exception exc)
                    {
                        Log.Error("Ошибка при присвоении номеров временных свидетельств (ByRobot)" + exc.Message);
                        throw new Exception("Ошибка при присвоении номеров временных свидетельств (ByRobot)", exc);
                    }

                    try
                    {
                        pack1.WaitPolicyPackToALRITOTimerPeriod(companySettings);
                    }
                    catch (Exception exc)
                    {
                        Log.Error("Ошибка отправки пакета в ФФОМС (byRobot) " + exc.Message);
                        throw new Exception("Ошибка отправки пакета в ФФОМС (byRobot) ", exc);
                    }

                    po.AddOutput(packet, null);
                }
                finally
                {
                    SaveContext.SetBulkMode(false);
                }
            }
            else
            {
                if (validate != null)
                    po.AddOutput(packet, validate);
            }
        }

        /// <summary>
        /// For each packed policy link whose temporary policy has person XML, parses that XML into
        /// the document passed in, which replaces its content, and adds one photo per OP/PERSONB
        /// node. Each photo is named with a fresh Guid, a dot and its TYPE text, and stores the
        /// decoded base64 PHOTO text. The person XML is then cleared and the link updated. A pack
        /// with no links gets no new pack file.
        /// </summary>
        private static void ProccessReplyPackWithBase64Surpris(byte[] content, string filename, XmlDocument OutDoc, IXRARIX.Entities.POLICY_PACK pack1)
        {
            foreach (PACKED_POLICY_LINK policy_link in pack1.GetPackedPolicyLinks())
            {
                TEMP_INSURED_POLICY policy = policy_link.GetTempInsuredPolicy();

                if (policy != null && !policy.PersonbXml.IsEmpty)
                {
                    OutDoc.LoadXml(policy.PersonbXml.ToString());

                    XmlNodeList elems = OutDoc.SelectNodes("OP/PERSONB");

                    if (elems != null)
                        foreach (XmlNode n in elems)
                        {
                            // A PERSONB node without a TYPE or PHOTO child makes SelectSingleNode
                            // return null and throws here, and PHOTO text that is not valid base64
                            // makes FromBase64String throw.
                            IXRARIX.Entities.POLICY_PERSONB person = (IXRARIX.Entities.POLICY_PERSONB)policy.Photos.AddNew();
                            string type = n.SelectSingleNode("TYPE").InnerText;
                            string image = n.SelectSingleNode("PHOTO").InnerText;

                            person.Name.Value = string.Concat(Guid.NewGuid().ToString(), ".", type);
                            person.FileType.Value = type;
                            person.siaContent.Value = Convert.FromBase64String(image);
                        }

                    // Clearing PersonbXml after the photos are created keeps the bulky base64 text
                    // out of the stored temporary policy.
                    policy.PersonbXml.SetNull(true);
                    policy_link.UpdateTempInsuredPolicy(policy);
                }

                // On every pass the pack's last pack file becomes a new IES.PACK_FILE_XML holding
                // the received file name and the original raw content.
                pack1.SetLastPackFile((PACK_FILE_XML)DataUtility.CreateEntityObject(pack1.DataContext, "IES.PACK_FILE_XML", true));
                pack1.GetLastPackFile().Name.Value = filename;
                pack1.GetLastPackFile().siaContent.Value = content;
            }
        }

        /// <summary>
        /// For linked temporary policies that have no policy number and whose OMS type equals the
        /// IES.F008_OMS_TYPE entity with key 2, reserves a temporary certificate number for the
        /// insured person. It sets the start date to today, and the end and planned end dates to 42
        /// days after that start.
        /// </summary>
        private static void SetTempCertificateDates(IXRARIX.Entities.POLICY_PACK pack)
        {
            foreach (PACKED_POLICY_LINK policy_link in pack.GetPackedPolicyLinks())
            {
                if (policy_link.GetTempInsuredPolicy().Policy.Number.IsNull
                    && policy_link.GetTempInsuredPolicy().Policy.OmsType.Equals(DataUtility.GetEntityObject(policy_link.DataContext, "IES.F008_OMS_TYPE", 2)))
                {
                    TempCertificateNumbers.Reserve(ValueConverter.GetGuid(policy_link.GetTempInsuredPolicy().Policy.InsuredPersonId));
                    policy_link.GetTempInsuredPolicy().DateBegin.Value = DateTime.Now.Date;
                    policy_link.GetTempInsuredPolicy().DateEnd.Value = ValueConverter.GetDateTime(policy_link.GetTempInsuredPolicy().DateBegin).AddDays(42d);
                    policy_link.GetTempInsuredPolicy().DatePlanEnd.Value = ValueConverter.GetDateTime(policy_link.GetTempInsuredPolicy().DateBegin).AddDays(42d);
                }
            }
        }

        /// <summary>
        /// Loads a policy pack from an import object whose content is a zip. It reads the first
        /// unpacked file as Windows-1251 XML, builds the pack through PackTemplate.LoadFromPikFile
        /// and runs the same save, photo, commit, expertise and numbering chain as LoadPP. It then
        /// sends the pack directly and returns the pack's errors, or null when the archive is empty
        /// or no pack was built.
        /// </summary>
        private List<cu.IQueueItem> LoadByPikFile(IXRARIX.Entities.PROCESS_IMPORT_OBJECT filesObject)
        {
            IXRARIX.Entities.COMPANY_SETTINGS company_settings = CompanySettingsHolder.CurrentHolder.GetCompanySettings()[0];

            // The zip content is read again later for the pack file, so both reads use the import
            // object's content with the same argument.
            var files = GeneralUtility.ExtractZip(filesObject.GetContent(false));
            if (files.Count > 0)
            {
                // The dictionary values are used as file paths, and only the first entry is read.
                byte[] content = File.ReadAllBytes(files.Values.First());
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(Encoding.GetEncoding(1251).GetString(content));

                IXRARIX.Entities.POLICY_PACK policyPack = PackTemplate.LoadFromPikFile(xmlDocument.DocumentElement.OuterXml);

                if (policyPack != null)
                {
                    policyPack.LoadAttributes(new a407dd9bf20f41339904d9ff5f2a29b2.AttributeList(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                    {
                        IXRARIX.Entities.POLICY_PACK.sicPackedPolicyLinks,
                        IXRARIX.Entities.PACKED_POLICY_LINK.sipTempInsuredPolicy,
                        new EntityTypeLookup.EntityReference("IES.TEMP_INSURED_POLICY"),
                        IXRARIX.Entities.TEMP_INSURED_POLICY.siaPersonbXml
                    })));

                    policyPack.Loader.Load(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                    {
                        IXRARIX.Entities.POLICY_PACK.sicPackedPolicyLinks,
                        IXRARIX.Entities.PACKED_POLICY_LINK.sipTempInsuredPolicy,
                        IXRARIX.Entities.TEMP_INSURED_POLICY.sipPolicy,
                        IXRARIX.Entities.POLICY.siaNumber
                    }));

                    policyPack.Loader.Load(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                    {
                        IXRARIX.Entities.POLICY_PACK.sicPackedPolicyLinks,
                        IXRARIX.Entities.PACKED_POLICY_LINK.sipTempInsuredPolicy,
                        IXRARIX.Entities.TEMP_INSURED_POLICY.sipPolicy,
                        IXRARIX.Entities.POLICY.sipOmsType
                    }));

                    SaveContext.SetBulkMode(true);
                    try
                    {
                        policyPack.SaveData(false);
                    }
                    finally
                    {
                        SaveContext.SetBulkMode(false);
                    }

                    try
                    {
                        // The stored pack file gets the original zipped content and the import
                        // object's file name, not the unpacked XML.
                        ProccessReplyPackWithBase64Surpris(filesObject.GetContent(false), filesObject.FileName.ToString(), xmlDocument, policyPack);
                    }
                    catch (Exception exc)
                    {
                        throw new Exception("Ошибка обработки POLICY_PACK", exc);
                    }

                    // Failures here are wrapped and rethrown without logging; ExecuteProcess turns
                    // them into an error reply. Bulk mode is still reset in finally.
                    SaveContext.SetBulkMode(true);
                    try
                    {
                        policyPack.Commit();

                        try
                        {
                            new Process("ExpertisePolicy", policyPack).Run();
                        }
                        catch (Exception exc)
                        {
                            throw new Exception("Ошибка при проведении локальной экспертизы", exc);
                        }

                        try
                        {
                            policyPack.SetErpCertNum();
                        }
                        catch (Exception exc)
                        {
                            throw new Exception("Ошибка при присвоении номеров временных свидетельств", exc);
                        }

                        try
                        {
                            policyPack.SendPolicyPackToALRITO(company_settings);
                        }
                        catch (Exception exc)
                        {
                            throw new Exception("Ошибка отправки пакета в ФФОМС", exc);
                        }

                        // Returning from inside try still runs the finally block, so bulk mode is
                        // off before the caller sees the errors.
                        return policyPack.GetErrors();
                    }
                    finally
                    {
                        SaveContext.SetBulkMode(false);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Publishes the file bytes given as the parameter to the company's exchange, wrapped as a
        /// JSON export request, only when the parameter is a byte array and the RabbitMQ flag is
        /// set.
        /// </summary>
        private void SendPPByRabbit(Process process)
        {
            if (process.Parameter is byte[])
            {
                IXRARIX.Entities.COMPANY_SETTINGS companySettings = CompanySettingsHolder.CurrentHolder.GetCompanySettings()[0];

                if (ValueConverter.GetBool(companySettings.siaUseRabbitMQ))
                {
                    ConnectionFactory factory = new ConnectionFactory();

                    // User, password and virtual host come from company settings; a connection
                    // failure is not caught here and propagates to the caller.
                    factory.UserName = companySettings.siaIesJsonRabbitUser.ToString();
                    factory.Password = companySettings.siaIesJsonRabbitPassword.ToString();
                    factory.VirtualHost = companySettings.siaIesJsonRabbitVirtualHost.ToString();

                    string filename = (string)process.GetParameter("FileNameParam");

                    using (var connection = factory.CreateConnection())

                    using (var channel = connection.CreateModel())
                    {
                        var props = channel.CreateBasicProperties();
                        // Persistent delivery asks the broker to keep the message across restarts,
                        // and each publish gets a new correlation ID.
                        props.Persistent = true;
                        props.CorrelationId = Guid.NewGuid().ToString();
                        props.Type = "Cyrizo.IES";
                        props.AppId = "JSON";
                        props.MessageId = null;

                        props.ReplyTo = "PolicyPack";

                        bq.ExportRequest poimp = new bq.ExportRequest();
                        poimp.Archive = new ZipModel.ZipArchive();
                        // The archive's single entry is named with only the file-name part of the
                        // FileNameParam value, so any directory part is dropped.
                        poimp.Archive.Files.Add(new d969cd463b4c49708e6c61d3dceb7653.FileAttachment(Path.GetFileName(filename), (byte[])process.Parameter));

                        System.Web.Script.Serialization.JavaScriptSerializer ser = new System.Web.Script.Serialization.JavaScriptSerializer();
                        // Raises the serializer's JSON length limit above its default so large
                        // archives can be serialized.
                        ser.MaxJsonLength = 20097152;
                        var msgBuffer = System.Text.Encoding.UTF8.GetBytes(
                            ser.Serialize(poimp.ToJsonObject())
                        );

                        try
                        {
                            // The routing key is the company's region code. A publish failure is
                            // only written to the process detail log and is not rethrown, so the
                            // process still ends normally.
                            channel.BasicPublish(companySettings.siaIesJsonRabbitExchangeName.ToString(), companySettings.Company.Region.Code.ToString(), props, msgBuffer);
                        }
                        catch (Exception e)
                        {
                            process.SetDetailLogInformation(ValueConverter.GetString(e));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the parameter is a policy pack and HL7 is enabled, sends results for the pack's
        /// message packs with entity ID 5 and receives FLK reports for those with entity ID 0. It
        /// then always calls sp_AcceptPolicys with the pack ID and the current date and time of
        /// day.
        /// </summary>
        public void ValidateInALRITOProcessOnline(Process process, ProcessOutput po)
        {
            IXRARIX.Entities.POLICY_PACK policy_pack = process.Parameter as IXRARIX.Entities.POLICY_PACK;
            IXRARIX.Entities.COMPANY_SETTINGS company_settings = CompanySettingsHolder.CurrentHolder.GetCompanySettings()[0];

            if (policy_pack != null && ValueConverter.GetBool(company_settings.siaUseFomsHl7))
            {
                foreach (IXRARIX.Entities.FOMS_MESSAGE_PACK uprmes in policy_pack.SelectMessagePacksByEntityId(new int[] { 5 }))
                {
                    FomsMessagePackHolder.Instance.ParseElementForSendResults(uprmes, company_settings).Send();
                }

                foreach (IXRARIX.Entities.FOMS_MESSAGE_PACK uprak in policy_pack.SelectMessagePacksByEntityId(new int[] { 0 }))
                {
                    FomsMessagePackHolder.Instance.ReceiveFLKRepMethods(uprak, company_settings);
                }
            }

            Dictionary<string, object> parameters1 = new Dictionary<string, object>();
            parameters1.Add("PolicyPackID", ValueConverter.GetGuid(policy_pack.ID));
            parameters1.Add("MessageDate", DateTime.Now.Date);
            parameters1.Add("Messagetime", DateTime.Now.TimeOfDay);

            Provider.ExecSP("sp_AcceptPolicys", parameters1);
        }

        /// <summary>
        /// Takes company settings from the process parameters rather than from the holder. With HL7
        /// enabled the pack is accepted through AcceptPolicysToALRITO using the configured
        /// listening type and the method returns before the stored procedure; otherwise only
        /// sp_AcceptPolicys is called.
        /// </summary>
        public void ValidateInALRITOProcessOffline(Process process, ProcessOutput po)
        {
            IXRARIX.Entities.POLICY_PACK pack = process.Parameter as IXRARIX.Entities.POLICY_PACK;
            IXRARIX.Entities.COMPANY_SETTINGS company_settings = process.GetParameter("IES.COMPANY_SETTINGS") as IXRARIX.Entities.COMPANY_SETTINGS;

            if (ValueConverter.GetBool(company_settings.siaUseFomsHl7))
            {
                pack.AcceptPolicysToALRITO(IXRARIX.Processes.FOMS_HL7_ZP1_Process.PPRequestType.AcceptPolicys, ValueConverter.GetInt(company_settings.ListeningType));
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("PolicyPackID", ValueConverter.GetGuid(pack.ID));
            parameters.Add("MessageDate", DateTime.Now.Date);
            parameters.Add("Messagetime", DateTime.Now.TimeOfDay);
            Provider.ExecSP("sp_AcceptPolicys", parameters);
        }

        /// <summary>
        /// Stores a Windows-1251 XML file as a new policy pack through sp_LoadPolicyPack, with
        /// today's date, and attaches the original bytes as the last pack file before committing.
        /// Unlike LoadPP it does no duplicate check or schema validation.
        /// </summary>
        private void LoadPolicyPack(Process process)
        {
            byte[] content = (byte[])process.GetParameter("Content");
            string fileName = (string)process.GetParameter("FileName");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Encoding.GetEncoding(1251).GetString(content));
            string opListXml = doc.DocumentElement.OuterXml;

            IXRARIX.Entities.POLICY_PACK policy_pack = (IXRARIX.Entities.POLICY_PACK)DataUtility.CreateEntityObject("IES.POLICY_PACK", true);
            policy_pack.Insert();

            Hashtable parameters = new Hashtable();
            parameters.AddParameter("PolicyPackID", policy_pack.GetPrimaryKeyValue());
            parameters.AddParameter("date", DateTime.Today);
            parameters.AddParameter("OpListXml", opListXml);

            Process spProcess = Provider.CreateSPProcess("sp_LoadPolicyPack", parameters);
            spProcess.SetStrongValue(true);
            spProcess.Run();

            policy_pack.SetLastPackFile((PACK_FILE_XML)DataUtility.CreateEntityObject(policy_pack.DataContext, "IES.PACK_FILE_XML", true));
            policy_pack.GetLastPackFile().Name.Value = fileName;
            policy_pack.GetLastPackFile().siaContent.Value = content;
            policy_pack.Commit();
        }

        /// <summary>
        /// Inserts a new pack and, when the company setting asks for it, validates the XML against
        /// the schema. It then runs sp_LoadPolicyPack inside a transaction. Returns the pack with
        /// validate null on success, or null with validate set to an indented error report when the
        /// schema check or the procedure finds problems.
        /// </summary>
        private IXRARIX.Entities.POLICY_PACK LoadPP(string xml, out string validate, IXRARIX.Entities.COMPANY_SETTINGS companySettings)
        {
            IXRARIX.Entities.POLICY_PACK pack = (IXRARIX.Entities.POLICY_PACK)DataUtility.CreateEntityObject("IES.POLICY_PACK", true);
            // The pack is inserted before any validation, so its primary key exists to pass to the
            // stored procedure.
            pack.Insert();

            // Sets the process-wide current directory to the application base so that the relative
            // schema file name resolves next to the application.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            string xsdPath = Path.GetFullPath("oplist_v2_1.xsd");

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            if (ValueConverter.GetBool(companySettings.siaValidatePolicyPackXsd))
            {
                __nf0c7cd1b3b31d1584f62ed32.SchemaDefinition schema;
                XmlDocument result;

                ValidateBySchema(doc, out result, out schema, xsdPath);

                // Any PR record in the report, whether from an error or a warning, rejects the
                // pack before the database is touched.
                if (result.DocumentElement.ChildNodes.Count > 0)
                {
                    StringBuilder errorsText = new StringBuilder();
                    XmlWriterSettings writerSettings = new XmlWriterSettings();
                    writerSettings.Indent = true;

                    using (XmlWriter writer = XmlWriter.Create(errorsText, writerSettings))
                    {
                        result.WriteContentTo(writer);
                    }

                    validate = ValueConverter.GetString(errorsText);
                    return null;
                }
            }

            using (IDbConnection connection = Provider.DbFactory.CreateConnection())
            {
                connection.Open();

                using (IDbTransaction transaction = connection.BeginTransaction())
                {
                    using (IDbCommand command = Provider.DbFactory.CreateCommand())
                    {
                        command.Connection = connection;
                        command.Transaction = transaction;
                        // The command text is looked up by procedure name in SpReplaceDictionary
                        // rather than used literally, and the procedure runs in the transaction
                        // opened above.
                        command.CommandText = SpReplaceDictionary.Current["sp_LoadPolicyPack"];
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(Provider.DbFactory.CreateParameter("PolicyPackID", pack.GetPrimaryKeyValue()));
                        command.Parameters.Add(Provider.DbFactory.CreateParameter("date", DateTime.Now));
                        command.Parameters.Add(Provider.DbFactory.CreateParameter("OpListXml", xml));
                        command.CommandTimeout = Provider.CommandTimeout;

                        using (IDataReader reader = command.ExecuteReader())
                        {
                            // Any row returned by the procedure means rejection: its first column
                            // is read as error XML and reformatted with indentation. Leaving the
                            // method here skips the commit below, so the procedure's work is not
                            // committed.
                            if (reader.Read())
                            {
                                string errorsXml = reader.GetValue(0) as string;
                                XmlDocument errorsDoc = new XmlDocument();
                                errorsDoc.LoadXml(errorsXml);

                                StringBuilder errorsText = new StringBuilder();
                                XmlWriterSettings writerSettings = new XmlWriterSettings();
                                writerSettings.Indent = true;

                                using (XmlWriter writer = XmlWriter.Create(errorsText, writerSettings))
                                {
                                    errorsDoc.WriteContentTo(writer);
                                }

                                validate = ValueConverter.GetString(errorsText);
                                return null;
                            }
                        }
                    }

                    // Commits only when the procedure returned no rows.
                    transaction.Commit();
                }

                validate = null;
                return pack;
            }
        }

        /// <summary>
        /// Reads the schema file, registers it on the document and validates the root element into
        /// a new FLK_P report document with a Windows-1251 declaration. A missing schema file
        /// throws an exception whose message is the path. The schema reader is closed in finally on
        /// every path.
        /// </summary>
        private void ValidateBySchema(XmlDocument doc, out XmlDocument result, out __nf0c7cd1b3b31d1584f62ed32.SchemaDefinition schema, string xsdPath)
        {
            if (!File.Exists(xsdPath))
                throw new Exception("" + xsdPath);

            XmlTextReader reader = null;

            try
            {
                reader = new XmlTextReader(xsdPath);
                XmlSchema xmlSchema = XmlSchema.Read(reader, new ValidationEventHandler(OnSchemaValidation));
                schema = __nf0c7cd1b3b31d1584f62ed32.SchemaDefinition.FromSchema(xmlSchema);
                doc.Schemas.Add(xmlSchema);

                result = new XmlDocument();
                result.AppendChild(result.CreateXmlDeclaration("1.0", "Windows-1251", "yes"));
                result.AppendChild(result.CreateElement("FLK_P"));

                ValidateNodes(doc, doc.DocumentElement, result);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Validation callback that records each issue in the error or the warning list according
        /// to its severity. It takes the element name and message, the parent's name, and the
        /// first-child text of the enclosing OP element as the record number when the parent is a
        /// known section.
        /// </summary>
        private void OnSchemaValidation(object sender, ValidationEventArgs e)
        {
            List<ValidationIssue> issues = null;

            if (e.Severity == XmlSeverityType.Error)
                issues = _errors;
            else
                issues = _warnings;

            // The source node comes from the exception's SourceObject, which is an XmlNode when
            // XmlDocument.Validate raises the issue.
            XmlNode node = (XmlNode)((XmlSchemaValidationException)e.Exception).SourceObject;

            ValidationIssue issue = default(ValidationIssue);
            issue.ElementName = node.Name;
            issue.Message = e.Message;

            if (node.ParentNode != null)
            {
                issue.ParentName = node.ParentNode.Name;

                switch (node.ParentNode.Name)
                {
                    // The OP element is found one, two or three levels up depending on the parent,
                    // e.g. an issue in a child of POLIS looks three levels up to OP and uses the
                    // text of OP's first child, such as "17", as the record number.
                    case "OP":
                        issue.RecordNumber = GetFirstChildText(node.ParentNode);
                        break;

                    case "PERSON":
                    case "OLD_PERSON":
                    case "ADDRES_G":
                    case "VIZIT":
                    case "INSURANCE":
                        if (node.ParentNode.ParentNode != null && node.ParentNode.ParentNode.Name == "OP")
                            issue.RecordNumber = GetFirstChildText(node.ParentNode.ParentNode);
                        break;

                    case "ORDERZ":
                    case "POLIS":
                    case "DOC":
                        if (node.ParentNode.ParentNode.ParentNode != null && node.ParentNode.ParentNode.ParentNode.Name == "OP")
                            issue.RecordNumber = GetFirstChildText(node.ParentNode.ParentNode.ParentNode);
                        break;
                }
            }
            else
            {
                issue.ParentName = null;
            }

            issues.Add(issue);
        }

        /// <summary>
        /// Clears both issue lists, validates the element against the document's schemas and writes
        /// one PR record per issue into the report: errors get code 902, the element, parent,
        /// record number and message, and warnings get only a validationWarning attribute. Returns
        /// true only when there were no errors; warnings alone still return true.
        /// </summary>
        private bool ValidateNodes(XmlDocument doc, XmlElement element, XmlDocument result)
        {
            XmlAttribute attribute;
            bool hasErrors = false;

            // The lists are replaced on each call so that only issues from this validation run
            // reach the report.
            _errors = new List<ValidationIssue>();
            _warnings = new List<ValidationIssue>();

            doc.Validate(new ValidationEventHandler(OnSchemaValidation), element);

            if (_errors.Count > 0 || _warnings.Count > 0)
            {
                foreach (ValidationIssue issue in _errors)
                {
                    XmlElement record = null;
                    hasErrors = true;

                    record = result.CreateElement("PR");

                    XmlElement errorCode = result.CreateElement("OSHIB");
                    errorCode.InnerText = "902";
                    record.AppendChild(errorCode);

                    XmlElement elementName = result.CreateElement("IM_POL");
                    elementName.InnerText = issue.ElementName;
                    record.AppendChild(elementName);

                    if (!string.IsNullOrEmpty(issue.ParentName))
                    {
                        XmlElement parentName = result.CreateElement("BAS_EL");
                        parentName.InnerText = issue.ParentName;
                        record.AppendChild(parentName);
                    }

                    if (!string.IsNullOrEmpty(issue.RecordNumber))
                    {
                        XmlElement recordNumber = result.CreateElement("N_REC");
                        recordNumber.InnerText = issue.RecordNumber;
                        record.AppendChild(recordNumber);
                    }

                    if (!string.IsNullOrEmpty(issue.Message))
                    {
                        XmlElement comment = result.CreateElement("COMMENT");
                        comment.InnerText = issue.Message;
                        record.AppendChild(comment);
                    }

                    result.DocumentElement.AppendChild(record);
                }

                foreach (ValidationIssue issue in _warnings)
                {
                    XmlElement warningRecord = result.CreateElement("PR");
                    attribute = result.CreateAttribute("validationWarning");
                    attribute.Value = issue.Message;
                    warningRecord.Attributes.Append(attribute);
                    result.DocumentElement.AppendChild(warningRecord);
                }
            }

            return !hasErrors;
        }

        /// <summary>
        /// Returns the inner text of the first child node, or an empty string when the node has no
        /// children; the first child may be a text or comment node as well as an element.
        /// </summary>
        private string GetFirstChildText(XmlNode node)
        {
            string text = string.Empty;

            if (node.ChildNodes.Count > 0)
                text = node.ChildNodes[0].InnerText;

            return text;
        }
    }
}
