/*
 * Runs the server side of several named policy-pack processes and a save notification. Prepare
 * dispatches on the process name to one of these jobs: building a zipped pack file, importing a
 * pack from an uploaded file or from a message-queue import object, publishing a pack to RabbitMQ,
 * or accepting a pack offline through a stored procedure. Both import paths run the same chain:
 * parse the XML, create the pack with sp_LoadPolicyPack, fetch its linked temporary insured
 * policies, turn their embedded XML into PERSONB documents, then save, run ExpertisePolicy, assign
 * temporary certificate numbers and call ValidateInALRITO.RunOffline. When the IsOplistFLK setting
 * is on, an XSD check fills the shared error lists through ValidationHandler and returns an FLK_P
 * XML report instead of a pack. Notify handles the start of an INSURED_POLICY save when the
 * company is online and replaces the company's current send pack.
 */
namespace IXRARIX.Server
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;

    using System.Xml;
    using System.Xml.Schema;

    using System.ServiceModel;

    using GEst.Common;


    using Path = System.IO.Path;
    using GEst.Common.Fields;
    using GEst.Expression;
    using GEst.Common.XmlImport;
    using GEst.Parsing;
    using GEst.Processes;

    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Server;

    using System.Xml.Serialization;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Npgsql;
    using RabbitMQ.Client;
    using RabbitMQ.Client.Events;
    using IXRARIX.Entities;
    using IXRARIX.Entities.Common_Classes;
    using IXRARIX.Entities.Processes;

    using IXRARIX.Processes;
    using RaldaVia.CoreWCF;

    /// <summary>
    /// Handler tied to the process keys listed below; each key name picks a branch in Prepare, and
    /// the single notify key routes Save of IES.INSURED_POLICY to Notify.
    /// </summary>
    internal sealed class PolicyPackProcessHandler
        : BaseHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            // Starts from the base handler's keys and appends to that list, so the inherited keys
            // stay registered.
            List<ProcessKey> ar = base.GetProcessKeys();
            ar.Add(new ProcessKey("SIMPLE_XML_IMPORT"));
            ar.Add(new ProcessKey("RefreshSendHolderProcess"));
            ar.Add(new ProcessKey("SendPPByRabbit"));
            ar.Add(new ProcessKey("LoadPPByRabbit"));
            ar.Add(new ProcessKey("CreatePackFile"));
            // Only this key is bound to a data name (IES.POLICY_PACK); the other keys are added
            // with the name alone.
            ar.Add(new ProcessKey("ValidateInALRITOProcessOffline", "IES.POLICY_PACK"));
            ar.Add(new ProcessKey("LoadSMOPolicyPack"));
            ar.Add(new ProcessKey("LoadPP"));

            return ar;
        }

        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> ar = base.GetNotifyKeys();
            // Notify fires for Save processes on IES.INSURED_POLICY objects.
            ar.Add(new ProcessKey("Save", "IES.INSURED_POLICY"));
            return ar;
        }



        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // A name with no matching case does nothing and leaves processOutput untouched.
            switch (process.Name)
            {
                case "LoadSMOPolicyPack":
                    loadPacketPolicy(process);
                    break;

                case "RefreshSendHolderProcess":

                    // The holder thread is restarted only when the process object is a Guid; any
                    // other object is ignored without error.
                    if (process.Object is Guid)
                    {
                        PolicyPackSendHolder.CurrentHolder.RestartThread((Guid)process.Object);
                    }

                    break;

                case "CreatePackFile":
                    createPackFile(process, processOutput);
                    break;
                case "LoadPP":
                    // Any exception from the manual/robot load is stored as the process output and
                    // traced, so the caller gets it as a result instead of having it propagate.
                    try
                    {
                        loadPPbyRobot(process, processOutput);

                    }
                    catch (Exception e)
                    {
                        processOutput[process] = e;
                        TraceWrapper.WriteLine("Ошибка загрузки пакета полисов руками/роботом: " + e.ToString());
                    }
                    break;
                case "LoadPPByRabbit":
                    try
                    {
                        // On success the output is the message list built from the saved pack. It
                        // is null when the archive holds no files or no pack is created.
                        processOutput[process] = loadPPByRabbit((PROCESS_IMPORT_OBJECT)process.Object);
                    }
                    catch (Exception ex)
                    {
                        // The process object is read again as a BasicGetResult. Only when it is
                        // one is the message body parsed as UTF-8 JSON, and its "Name" value
                        // becomes the error id. Otherwise id stays empty.
                        RabbitMQ.Client.BasicGetResult ea = process.Object as RabbitMQ.Client.BasicGetResult;
                        string routingKey = string.Empty;
                        string id = string.Empty;
                        if (ea != null)
                        {
                            IDictionary<string, object> bodyAsDictionary = JsonConvert.DeserializeObject<IDictionary<string, object>>(
                                Encoding.UTF8.GetString(ea.Body.ToArray()), IXRARIX.Entities.Common_Classes.JsonInt32Converter.Instance);
                            if (bodyAsDictionary != null)
                            {
                                if (bodyAsDictionary.ContainsKey("Name"))
                                {
                                    id = bodyAsDictionary["Name"].ToString();
                                }
                            }
                        }
                        // The error message carries the full exception text, including the stack
                        // trace, and routingKey keeps its empty initial value.
                        RabbitMessageObject rmo = new RabbitMessageObject()
                        {
                            Error = ex.ToString(),
                            ID = id,
                            RoutingKey = routingKey
                        };
                        if (ea != null)
                        {
                            // Stamps the incoming message's properties with the error object's
                            // type name so the message is marked as an error reply.
                            ea.BasicProperties.Type = rmo.TypeName;
                        }
                        // Wrapped in a one-element list so the failure output has the same type as
                        // the success result of loadPPByRabbit.
                        processOutput[process] = new List<IMessageObject>() { rmo };
                    }
                    break;
                case "SendPPByRabbit":
                    sendPolicyPack(process);
                    break;
                case "ValidateInALRITOProcessOffline":
                    validateInALRITOOffline(process, processOutput);
                    break;
            }

            return;
        }


        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            // Only BaseObject instances are examined; any other process object makes Notify a
            // no-op.
            BaseObject bo = process.Object as BaseObject;
            if (bo != null)
            {
                if (LocalConfiguration.CurrentBrunch != null)
                {
                    // Uses the first company settings entry; an empty result makes the [0] index
                    // throw.
                    var CompanySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                    if (stage == NotifyStage.ExecutionStated)
                    {
                        // Acts only at the ExecutionStated stage, and only when the object is an
                        // IES.INSURED_POLICY, settings exist and the IsOnline flag is true.
                        if (bo.DataName == "IES.INSURED_POLICY" && CompanySettings != null && CompanySettingsProcess.GetBoolParamValue("IsOnline"))
                        {
                            var insuredPolicy = (INSURED_POLICY)bo;
                            foreach (POLICY_PERSONB doc in insuredPolicy.Documents)
                            {
                                // For each PERSONB document, the matching Save process inside this
                                // process is looked up and marked StopProcessing. When the content
                                // was read, the bytes are written to FileStorageFolder as
                                // "<primary key>.<Description.Index>", so a key of 15 with index 3
                                // gives the file "15.3".
                                Process saveProcess = process.GetSuchProcess(new Process("Save", doc));
                                if (saveProcess != null)
                                {
                                    saveProcess.StopProcessing = true;
                                    if (doc.Content.WasReaded)
                                    {
                                        if (!Directory.Exists(BaseConfiguration.FileStorageFolder))
                                        {
                                            Directory.CreateDirectory(BaseConfiguration.FileStorageFolder);
                                        }

                                        string fileName = doc.PrimaryKey.ToString() + "." + doc.Description.Index.ToString();
                                        System.IO.File.WriteAllBytes(Path.Combine(BaseConfiguration.FileStorageFolder, fileName), doc.Content.Value);
                                    }
                                }
                            }

                            // The company's current send pack is read first and its ID is passed
                            // in with the policy. The result then replaces the current pack, so
                            // the read must come before the SetPolicyPack call.
                            var newPolicyPack = CreatePolicyPackFileProcess.Run(
                                PolicyPackSendHolder.CurrentHolder.GetPolicyPack(
                                CompanySettings.Company.CompanyID.Value).PolicyPackID.Value,
                                insuredPolicy);

                            PolicyPackSendHolder.CurrentHolder.SetPolicyPack(CompanySettings.Company.CompanyID.Value, newPolicyPack);

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Создает пакет для рассылки.
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processOutput"></param>
        private void createPackFile(Process process, ProcessOutput processOutput)
        {
            try
            {
                FILE result = null;
                POLICY_PACK pp = process.Object as POLICY_PACK;
                if (pp != null)
                {
                    // Both attributes are added before Fetch so that the XML body and the file
                    // name are loaded in that single fetch.
                    pp.FetchAttributes.Add(new PathsCollection(POLICY_PACK.siaPolicyPackXml));
                    pp.FetchAttributes.Add(new PathsCollection(POLICY_PACK.siaFILENAME));
                    pp.Fetch();
                    // Для отсылки
                    if (!pp.PolicyPackXml.IsNull)
                    {
                        XmlDocument xDoc = new XmlDocument();

                        // The XML is reparsed and written indented in Windows-1251 to a temporary
                        // file. Those bytes, not the original string, become the zip entry.
                        string tmpFile = Path.GetTempFileName();
                        using (StringReader sr = new StringReader(pp.PolicyPackXml.Value))
                        {
                            xDoc.Load(sr);
                            using (XmlTextWriter xWrite = new XmlTextWriter(tmpFile, IesConst.Encoding.Windows1251))
                            {
                                xWrite.Formatting = System.Xml.Formatting.Indented;
                                xDoc.WriteTo(xWrite);
                            }
                        }

                        // Делаем Zip -файл. Указываем составное имя SourceFile.
                        // «<Наименование файла-источника запроса>.ZIP» например, «13006E_DATE1_DATE2.zip».
                        FileZip packedFile = new FileZip();
                        // With FILENAME "ABC" the archive is named "ABC.ZIP" and holds a single
                        // entry named "ABC".
                        packedFile.Name = pp.FILENAME.Value + ".ZIP"; ;
                        packedFile.Files.Add(new File(pp.FILENAME.Value, System.IO.File.ReadAllBytes(tmpFile)));
                        result = (PACK_FILE_XML)pp.Apartment.GetInstance("IES.PACK_FILE_XML", true);
                        // The zipped bytes are taken from the Base64 "Content" field of the
                        // FileZip JSON form and stored as the new PACK_FILE_XML's content, linked
                        // back to the pack.
                        result.SetContent(Convert.FromBase64String((string)packedFile.GetJsonObject()["Content"]));
                        ((PACK_FILE_XML)result).PolicyPack = pp;
                        result.Name.Value = packedFile.Name;
                    }
                }
                processOutput[process] = result;
            }
            catch (Exception e)
            {
                // Every failure is rethrown with the message "CREATE Pack" and the original
                // exception as inner exception.
                throw new Exception("CREATE Pack", e);
            }
        }


        /// <summary>
        /// Загружает пакет «вручную».
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processOutput"></param>
        private void loadPPbyRobot(Process process, ProcessOutput processOutput)
        {
            // Expects the file bytes as the process object and the Filename, Output and From
            // parameters; a wrong type makes these casts throw.
            byte[] content = (byte[])process.Object;
            string FileName = (string)process.GetParameterValue("Filename");
            string Output = (string)process.GetParameterValue("Output");
            // Duplicate check: every stored pack's FILENAME is loaded and compared with the new
            // file name, with extensions removed. Uploading "A.zip" when a pack "A" exists throws.
            // The == comparison is case-sensitive.
            Query query = new Query("IES.POLICY_PACK");
            query.ReturnAttributes = new PathsCollection();
            query.ReturnAttributes.Add(POLICY_PACK.siaFILENAME);
            QueryResult packs = query.Run();
            string fName = Path.GetFileNameWithoutExtension(FileName);
            foreach (POLICY_PACK storedPack in packs)
            {
                if (fName == Path.GetFileNameWithoutExtension(storedPack.FILENAME.Value))
                {
                    TraceWrapper.WriteLine("Такой файл уже был загружен! " + FileName);
                    throw new Exception("Такой файл уже был загружен!");
                }
            }

            LoadPP.From from = (LoadPP.From)process.GetParameterValue("From");
            // Requests a transaction for this process before any data is loaded or saved.
            process.NeedTransaction = true;

            XmlDocument xDoc = new XmlDocument();
            string ext = Path.GetExtension(FileName);

            // The extension test ignores case. An archive is unzipped, and the first value of the
            // result is loaded as a file path. Any other file is decoded as Windows-1251 text.
            if (String.Equals(ext, ".ZIP", StringComparison.InvariantCultureIgnoreCase))
            {
                Dictionary<string, string> unzippedFiles = UnZipFilesProcess.Run(content);
                if (unzippedFiles == null)
                {
                    throw new Exception("Не удается распаковать файл!");
                }
                xDoc.Load(unzippedFiles.Values.First());
            }
            else
            {
                xDoc.LoadXml(IesConst.Encoding.Windows1251.GetString(content));
            }
            // Only the root element's markup is passed on, so any XML declaration in the file is
            // dropped.
            string oplist = xDoc.DocumentElement.OuterXml;

            var coSettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];


            //*заполняем объект реализации - 
            //итоговый файл запроса, полученного из ТФОМС
            POLICY_PACK pack = LoadPPwithCheck(oplist, out string flk);
            // LoadPPwithCheck returns either a pack with flk null, or null with an FLK report; the
            // report branch below stores that report as the output.
            if (pack != null && flk == null)
            {
                // Stored without extension, which keeps it in the form the duplicate check above
                // compares against.
                pack.FILENAME.Value = fName;
                //медик хочет выгружот результат ЭКС в эту папку
                pack.RepOutputPath.Value = Output;
                pack.Source.Value = (int)from;
                //пачка привязанных к ней томаго обьектов TempInsuredPolicy <= TIP
                pack.FetchAttributes = new PathsCollection(new GEst.Expression.Path(POLICY_PACK.sicPackedPolicyLinks, PACKED_POLICY_LINK.sipTempInsuredPolicy, new StepAs("IES.TEMP_INSURED_POLICY"), TEMP_INSURED_POLICY.siaPersonbXml));
                pack.FetchAttributes.Add(new GEst.Expression.Path(POLICY_PACK.sicPackedPolicyLinks, PACKED_POLICY_LINK.sipTempInsuredPolicy,
                                    TEMP_INSURED_POLICY.sipPolicy, POLICY.siaNumber));
                pack.FetchAttributes.Add(new GEst.Expression.Path(POLICY_PACK.sicPackedPolicyLinks, PACKED_POLICY_LINK.sipTempInsuredPolicy,
                                    TEMP_INSURED_POLICY.sipPolicy, POLICY.sipOmsType));

                // Security is bypassed only for the fetch, and the finally block resets the flag
                // even when Fetch throws.
                SecurityManager.BypassSecurity = true;
                try
                {
                    pack.Fetch(false);
                }
                finally
                {
                    SecurityManager.BypassSecurity = false;
                }

                try
                {
                    // Generate PERSON documents and save
                    CreatePERSONBandSavePolicy(content, FileName, xDoc, pack);
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine("Ошибка обработки POLICY_PACK (byRobot)" + ex.Message);
                    throw new Exception("Ошибка обработки POLICY_PACK", ex);
                }

                // BROKES SECURITY
                SecurityManager.BypassSecurity = true;
                try
                {
                    pack.Save();
                    try
                    {
                        Process eProcess = new Process("ExpertisePolicy", pack);
                        eProcess.Run();
                    }
                    catch (Exception ex)
                    {
                        TraceWrapper.WriteLine("Ошибка при проведении локальной экспертизы полисов (ByRobot) " + ex.Message);
                        throw new Exception("Ошибка при проведении локальной экспертизы полисов", ex);
                    }
                    try
                    {
                        TemporarySertSetNumbers(pack);
                    }
                    catch (Exception ex)
                    {
                        TraceWrapper.WriteLine("Ошибка при присвоении номеров временных свидетельств (ByRobot)" + ex.Message);
                        throw new Exception("Ошибка при присвоении номеров временных свидетельств (ByRobot)", ex);
                    }

                    try
                    {

                        ValidateInALRITO.RunOffline(pack, coSettings);
                    }
                    catch (Exception ex)
                    {
                        TraceWrapper.WriteLine("Ошибка отправки пакета в ФФОМС (byRobot) " + ex.Message);
                        throw new Exception("Ошибка отправки пакета в ФФОМС (byRobot) ", ex);
                    }

                    // Success leaves a null output, which tells it apart from the report string
                    // set on rejection.
                    processOutput[process] = null;

                }
                finally
                {
                    SecurityManager.BypassSecurity = false;
                }
                // END BROKES SECURITY                
            }
            else
            {
                if (flk != null)
                {
                    processOutput[process] = flk;
                }
            }
        }


        /// <summary>
        /// Создает документы PERSONB временных полисов пакета из их XML
        /// и прикрепляет к пакету полученный файл.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="fileName"></param>
        /// <param name="xDoc"></param>
        /// <param name="pp"></param>
        private static void CreatePERSONBandSavePolicy(byte[] content, string fileName, XmlDocument xDoc, POLICY_PACK pp)
        {
            // For each link with non-empty PersonbXml, that XML is loaded into the passed
            // XmlDocument, replacing its previous content. Each OP/PERSONB node becomes a new
            // POLICY_PERSONB child whose name is a fresh GUID plus "." and the TYPE text, so TYPE
            // "jpg" gives "<guid>.jpg". The Base64 PHOTO text is decoded into its content.
            foreach (PACKED_POLICY_LINK linkTip in pp.PackedPolicyLinks)//---------пачка связанных с пакетныи объектов TIP обьектов
            {
                TEMP_INSURED_POLICY tempInsPolicy = linkTip.TempInsuredPolicy;//-- ОДИН объект пачки TIP
                if (tempInsPolicy != null && !tempInsPolicy.PersonbXml.IsEmpty)
                {
                    xDoc.LoadXml(tempInsPolicy.PersonbXml.Value);
                    XmlNodeList personNodes = xDoc.SelectNodes("OP/PERSONB");
                    if (personNodes != null)
                    {
                        foreach (XmlNode personNode in personNodes)
                        {
                            POLICY_PERSONB newPersonb = (POLICY_PERSONB)tempInsPolicy.Documents.AddNewChild();
                            string fileType = personNode.SelectSingleNode("TYPE").InnerText;
                            var personBFromOPlist = personNode.SelectSingleNode("PHOTO").InnerText;
                            newPersonb.Name.Value = Guid.NewGuid().ToString() + "." + fileType;

                            newPersonb.FileType.Value = fileType;
                            newPersonb.SetContent(Convert.FromBase64String(personBFromOPlist));
                        }
                    }
                    // Clears the raw XML once documents exist, so the embedded data is not saved
                    // twice, then reassigns the modified temporary policy to the link.
                    tempInsPolicy.PersonbXml.IsNull = true;
                    linkTip.TempInsuredPolicy = tempInsPolicy;
                }

                // Attaches the received file under its original name as the pack's PACK_FILE_XML.
                // This runs once per link, each time with a new instance carrying the same name
                // and content.
                pp.PackFileXml = (PACK_FILE_XML)pp.Apartment.GetInstance("IES.PACK_FILE_XML", true);//полученное POLICY_PACK
                pp.PackFileXml.Name.Value = fileName;
                pp.PackFileXml.SetContent(content);
            }
        }


        /// <summary>
        /// Присваивает временным свидетельствам номер.
        /// </summary>
        /// <param name="pp"></param>
        private static void TemporarySertSetNumbers(POLICY_PACK pp)
        {
            foreach (PACKED_POLICY_LINK link in pp.PackedPolicyLinks)
            {
                // Only links whose policy has no number yet and whose OmsType equals the
                // IES.F008_OMS_TYPE instance with key 2 are numbered. Both attributes come from
                // the fetch paths set up by the callers.
                if (link.TempInsuredPolicy.Policy.Number.IsNull
                    && link.TempInsuredPolicy.Policy.OmsType.EqualsTo(
                        link.Apartment.GetInstance("IES.F008_OMS_TYPE", 2)))
                {
                    // The number comes from GenTempCertProcess by policy ID. The dates below are
                    // set on the temporary policy, which is then saved.
                    GenTempCertProcess.Run(link.TempInsuredPolicy.Policy.PolicyID.Value);
                    // DateBegin is the local clock's date with the time removed, and DateEnd and
                    // DateStop are both 42 days later. Each matching temporary policy is saved on
                    // its own.
                    link.TempInsuredPolicy.DateBegin.Value = LocalConfiguration.GetDateTime().Date;
                    link.TempInsuredPolicy.DateEnd.Value = link.TempInsuredPolicy.DateBegin.Value.AddDays(42);
                    link.TempInsuredPolicy.DateStop.Value = link.TempInsuredPolicy.DateBegin.Value.AddDays(42);
                    link.TempInsuredPolicy.Save();
                }
            }
        }

        /// <summary>
        /// Загружает пакет «с транспорта».
        /// </summary>
        /// <param name="package"></param>
        /// <returns></returns>
        private List<IMessageObject> loadPPByRabbit(PROCESS_IMPORT_OBJECT package)
        {
            // Reads the first company settings entry and unzips the import object's content. When
            // the archive yields no files, the method returns null.
            var CompanySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            var files = UnZipFilesProcess.Run(package.GetContent(false));


            if (files.Count > 0)
            {
                // The unzip result maps to file paths. The first file's bytes are decoded as
                // Windows-1251 and parsed.
                byte[] content = System.IO.File.ReadAllBytes(files.Values.First());
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(IesConst.Encoding.Windows1251.GetString(content));
                string oplist = xDoc.DocumentElement.OuterXml;

                //*заполняем объект реализации - 
                //итоговый файл запроса, полученного из ТФОМС
                POLICY_PACK pack = LoadPolicyPackFileProcess.Run(oplist);

                if (pack != null)
                {
                    //пачка привязанных к ней томаго обьектов TempInsuredPolicy <= TIP
                    pack.FetchAttributes = new PathsCollection(new GEst.Expression.Path(POLICY_PACK.sicPackedPolicyLinks, PACKED_POLICY_LINK.sipTempInsuredPolicy, new StepAs("IES.TEMP_INSURED_POLICY"), TEMP_INSURED_POLICY.siaPersonbXml));
                    pack.FetchAttributes.Add(new GEst.Expression.Path(POLICY_PACK.sicPackedPolicyLinks, PACKED_POLICY_LINK.sipTempInsuredPolicy,
                                        TEMP_INSURED_POLICY.sipPolicy, POLICY.siaNumber));
                    pack.FetchAttributes.Add(new GEst.Expression.Path(POLICY_PACK.sicPackedPolicyLinks, PACKED_POLICY_LINK.sipTempInsuredPolicy,
                                        TEMP_INSURED_POLICY.sipPolicy, POLICY.sipOmsType));

                    SecurityManager.BypassSecurity = true;
                    try
                    {
                        pack.Fetch(false);
                    }
                    finally
                    {
                        SecurityManager.BypassSecurity = false;
                    }

                    try
                    {
                        // Generate PERSON documents and save
                        CreatePERSONBandSavePolicy(package.GetContent(false), package.Filename.Value, xDoc, pack);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Ошибка обработки POLICY_PACK", ex);
                    }

                    // BROKES SECURITY
                    SecurityManager.BypassSecurity = true;
                    try
                    {
                        pack.Save();

                        try
                        {

                            Process eProcess = new Process("ExpertisePolicy", pack);
                            eProcess.Run();
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Ошибка при проведении локальной экспертизы", ex);
                        }

                        try
                        {
                            TemporarySertSetNumbers(pack);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Ошибка при присвоении номеров временных свидетельств", ex);
                        }

                        try
                        {

                            ValidateInALRITO.RunOffline(pack, CompanySettings);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Ошибка отправки пакета в ФФОМС", ex);
                        }
                        // After all steps succeed, the reply messages are built from the saved
                        // pack and returned while the security bypass is still on; the finally
                        // block then clears it.
                        return CreateRabbitRepListFile.Run(pack);
                    }
                    finally
                    {
                        SecurityManager.BypassSecurity = false;
                    }
                }
            }


            return null;

        }


        /// <summary>
        /// Отправляет пакет в ТФОМС.
        /// </summary>
        /// <param name="process"></param>
        private void sendPolicyPack(Process process)
        {
            // Sends nothing unless the process object is a byte array and the IsOnline flag is
            // true.
            if (process.Object is byte[])
            {
                var CompanySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];

                if (CompanySettingsProcess.GetBoolParamValue("IsOnline"))
                {
                    // Connects to the broker named in company settings with the stored login. The
                    // connection and channel are opened per call and disposed when the call ends.
                    ConnectionFactory cf = new ConnectionFactory();
                    cf.HostName = CompanySettings.ServerName.Value;
                    cf.UserName = CompanySettings.RLogin.Value;
                    cf.Password = CompanySettings.RPassword.Value;
                    string fileName = (string)process.GetParameterValue("FileNameParam");
                    using (IConnection rabbitConnection = cf.CreateConnection())
                    {
                        using (IModel rabbitChannel = rabbitConnection.CreateModel())
                        {
                            IBasicProperties rabbitMesProp = rabbitChannel.CreateBasicProperties();
                            // The message is marked persistent, gets a new GUID id and is typed
                            // "PolicyPack" with JSON content and no headers.
                            rabbitMesProp.Persistent = true;
                            rabbitMesProp.MessageId = Guid.NewGuid().ToString();
                            rabbitMesProp.AppId = "Cyrizo.IES";
                            rabbitMesProp.ContentType = "JSON";
                            rabbitMesProp.Headers = null;
                            rabbitMesProp.Type = "PolicyPack";

                            RabbitMessageObject messageObject = new RabbitMessageObject();
                            messageObject.File = new FileZip();
                            // The bytes are wrapped as a single file in a FileZip, named by the
                            // file-name part of FileNameParam.
                            messageObject.File.Files.Add(new File(Path.GetFileName(fileName), (byte[])process.Object));

                            // The body is the UTF-8 JSON text of the message object's JSON form.
                            byte[] objectMess = Encoding.UTF8.GetBytes(
                                JsonConvert.SerializeObject(messageObject.GetJsonObject()));

                            try
                            {

                                // Publishes to the exchange named by QueueName with the company's
                                // SMO code as routing key. A publish failure aborts the process
                                // with the exception text, but connection errors above are not
                                // caught here.
                                rabbitChannel.BasicPublish(CompanySettings.QueueName.Value,
                                    CompanySettings.Company.Smo.SMOCOD.Value, rabbitMesProp, objectMess);
                            }
                            catch (Exception ex)
                            {
                                process.Abort(ex.ToString());
                            }
                        }
                    }
                }
            }

        }


        /// <summary>
        /// One schema finding: IM_POL is the offending element's name, BAS_EL its parent's name,
        /// N_REC the text of the enclosing OP record's first child, COMMENT the validator message.
        /// </summary>
        private struct XmlError
        {
            public string IM_POL;
            public string BAS_EL;
            public string N_REC;
            public string COMMENT;
        }


        /// <summary>
        /// Отправляет проверку пакета в ТФОМС без авторизации
        /// </summary>
        /// <param name="process"></param>
        private void validateInALRITOOffline(Process process, ProcessOutput processOutput)
        {
            // Expects a POLICY_PACK object. It sends the pack ID with today's date and the current
            // time of day, both from the local clock, to sp_AcceptPolicys; processOutput is left
            // untouched.
            POLICY_PACK policyPack = process.Object as POLICY_PACK;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("PolicyPackID", policyPack.PolicyPackID.Value);
            parameters.Add("MessageDate", LocalConfiguration.GetDateTime().Date);
            parameters.Add("Messagetime", LocalConfiguration.GetDateTime().TimeOfDay);

            ExecStoredProcedureProcess.Run("sp_AcceptPolicys", parameters);
        }

        #region validation

        /// <summary>
        /// Filled by ValidationHandler during doc.Validate and reset by ElementValidation before
        /// each run; errors and warnings go to separate lists.
        /// </summary>
        [ThreadStatic]
        private List<XmlError> validationErrors = new List<XmlError>();
        [ThreadStatic]
        private List<XmlError> validationWarnings = new List<XmlError>();

        /// <summary>
        /// Загружает пакет полисoв.
        /// </summary>
        /// <param name="process"></param>
        private void loadPacketPolicy(Process process)
        {
            // Takes the file bytes and name from the Content and FileName parameters and decodes
            // the bytes as Windows-1251 XML.
            byte[] contentFile = (byte[])process.GetParameterValue("Content");
            string filename = (string)process.GetParameterValue("FileName");

            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(IesConst.Encoding.Windows1251.GetString(contentFile));
            string oplist = xDoc.DocumentElement.OuterXml;

            // A new pack instance provides the primary key handed to sp_LoadPolicyPack. Its new
            // flag is dropped before the procedure runs, then the file is attached and the pack
            // saved.
            POLICY_PACK pack = (POLICY_PACK)POLICY_PACK.GetInstance("IES.POLICY_PACK", true);
            //for make search!
            pack.DropIsNewFlag();

            Hashtable parameters = new Hashtable();
            parameters.Add("PolicyPackID", pack.PrimaryKey);
            parameters.Add("date", DateTime.Now.Date);
            parameters.Add("OpListXml", oplist);

            // The procedure runs as its own process with a transaction, and receives today's date
            // from DateTime.Now.
            Process spProcess = ExecStoredProcedureProcess.Create("sp_LoadPolicyPack", parameters);
            spProcess.NeedTransaction = true;
            spProcess.Run();

            pack.PackFileXml = (PACK_FILE_XML)pack.Apartment.GetInstance("IES.PACK_FILE_XML", true);
            pack.PackFileXml.Name.Value = filename;
            pack.PackFileXml.SetContent(contentFile);

            pack.Save();
        }

        /// <summary>
        /// Returns a pack with flk null on success. It returns null with an indented XML report in
        /// flk when the XSD check finds anything or the procedure returns a row.
        /// </summary>
        private POLICY_PACK LoadPPwithCheck(string XML, out string flk)
        {
            var pack = (POLICY_PACK)POLICY_PACK.GetInstance("IES.POLICY_PACK", true);
            pack.DropIsNewFlag();
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // The schema file name oplist_v2_1.xsd is resolved to a full path by DataLoadUtils;
            // Validate throws if that file does not exist.
            string schema = DataLoadUtils.GetXmlFileNameWithPath("oplist_v2_1.xsd");

            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(XML);
            if (CompanySettingsProcess.GetBoolParamValue("IsOplistFLK"))
            {
                ElementInfo root;
                XmlDocument errDoc;
                Validate(xDoc, out errDoc, out root, schema);

                // Any child under FLK_P rejects the file. Warnings also add PR elements, so a
                // warnings-only result is rejected too.
                if (errDoc.DocumentElement.ChildNodes.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    using (XmlWriter xw = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
                        errDoc.WriteTo(xw);
                    flk = sb.ToString();
                    return null;
                }
            }

            // sp_LoadPolicyPack runs on its own connection and transaction. The procedure name
            // goes through SPReplaceHolder, the date passed includes the time of day, and the
            // timeout is LongCommandTimeout.
            using (IDbConnection cn = Parser.Current.GetOpenedConnection())
            {
                using (IDbTransaction tr = cn.BeginTransaction())
                {
                    using (IDbCommand command = Parser.Current.GetCommand())
                    {
                        command.Connection = cn;
                        command.Transaction = tr;
                        command.CommandText = SPReplaceHolder.CurrentHolder.GetReplacedSPName("sp_LoadPolicyPack");
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add(Parser.Current.CreateParameter("PolicyPackID", pack.PrimaryKey));
                        command.Parameters.Add(Parser.Current.CreateParameter("date", LocalConfiguration.GetDateTime()));
                        command.Parameters.Add(Parser.Current.CreateParameter("OpListXml", XML));
                        command.CommandTimeout = GEst.Server.Configuration.LongCommandTimeout;

                        using (var reader = command.ExecuteReader())
                        {
                            // A returned row means the procedure rejected the data. Its first
                            // column is parsed as XML and returned as the report, and the method
                            // returns before Commit, leaving the transaction uncommitted.
                            if (reader.Read())
                            {
                                var result = reader.GetValue(0) as string;
                                XmlDocument resDoc = new XmlDocument();
                                resDoc.LoadXml(result);

                                StringBuilder sb = new StringBuilder();
                                using (XmlWriter xw = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
                                    resDoc.WriteTo(xw);

                                flk = sb.ToString();
                                return null;
                            }
                        }
                    }
                    // Commits only when the procedure returned no rows; only then is the pack
                    // returned.
                    tr.Commit();
                }
                flk = null;
                return pack;
            }
        }

        private void Validate(XmlDocument doc, out XmlDocument validationErrors, out ElementInfo schemaRoot, string xsdFileName)
        {
            // A missing schema file throws before any reader is opened.
            if (!System.IO.File.Exists(xsdFileName))
            {
                throw new Exception("Не могу найти файл по пути:\r\n" + xsdFileName);
            }

            XmlTextReader reader = null;
            List<XmlElement> elements = new List<XmlElement>();
            try
            {
                reader = new XmlTextReader(xsdFileName);

                // The schema is read with ValidationHandler as its event handler.
                // ImportXmlUtils.ReadSchema turns it into the ElementInfo tree returned as
                // schemaRoot, and the schema is then added to the document's schema set.
                XmlSchema schema = XmlSchema.Read(reader, ValidationHandler);
                schemaRoot = ImportXmlUtils.ReadSchema(schema);
                doc.Schemas.Add(schema);
                validationErrors = new XmlDocument();
                // The report document gets a Windows-1251 declaration and an FLK_P root;
                // ElementValidation appends one PR element per finding under that root.
                validationErrors.AppendChild(validationErrors.CreateXmlDeclaration("1.0", "Windows-1251", "yes"));
                XmlNode flk_p = validationErrors.AppendChild(validationErrors.CreateElement("FLK_P"));

                // Validates from the document root, so the whole file is checked; the boolean
                // result is not used here, and callers inspect the report's child count.
                ElementValidation(doc, doc.DocumentElement, validationErrors);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }


        /// <summary>
        /// Sorts each finding into the errors or warnings list by severity. The node comes from the
        /// exception's SourceObject, and N_REC is found by climbing one, two or three levels to the
        /// OP record, depending on the parent's name.
        /// </summary>
        private void ValidationHandler(object sender, ValidationEventArgs args)
        {
            List<XmlError> errors = null;
            if (args.Severity == XmlSeverityType.Error)
            {
                errors = validationErrors;
            }
            else
            {
                errors = validationWarnings;
            }
            XmlNode node = (XmlNode)((XmlSchemaValidationException)args.Exception).SourceObject;

            XmlError error = new XmlError();
            error.IM_POL = node.Name;
            error.COMMENT = args.Message;
            if (node.ParentNode != null)
            {
                error.BAS_EL = node.ParentNode.Name;
                switch (node.ParentNode.Name)
                {
                    case "OP":
                        // A field directly under OP: N_REC is OP's first child text, so a bad
                        // child of OP whose first child holds "17" gets N_REC "17".
                        error.N_REC = GetElementID(node.ParentNode);
                        break;
                    case "PERSON":
                    case "OLD_PERSON":
                    case "ADDRES_G":
                    case "VIZIT":
                    case "INSURANCE":
                        if (node.ParentNode.ParentNode != null
                            && node.ParentNode.ParentNode.Name == "OP")
                        {
                            error.N_REC = GetElementID(node.ParentNode.ParentNode);
                        }
                        break;
                    case "ORDERZ":
                    case "POLIS":
                    case "DOC":
                        if (node.ParentNode.ParentNode.ParentNode != null
                            && node.ParentNode.ParentNode.ParentNode.Name == "OP")
                        {
                            error.N_REC = GetElementID(node.ParentNode.ParentNode.ParentNode);
                        }
                        break;
                }
            }
            else
            {
                // A node without a parent has no BAS_EL, and ElementValidation then omits that
                // element from the report.
                error.BAS_EL = null;
            }

            errors.Add(error);
        }

        private bool ElementValidation(XmlDocument doc, XmlElement el, XmlDocument resultErrorDocument)
        {
            XmlAttribute attr;
            bool isNewError = false;

            // New lists are created before each run so that only findings from this validation are
            // reported.
            validationErrors = new List<XmlError>();
            validationWarnings = new List<XmlError>();
            // Runs the validation from element el; each finding reaches ValidationHandler instead
            // of being thrown.
            doc.Validate(ValidationHandler, el);
            if (validationErrors.Count > 0 || validationWarnings.Count > 0)
            {
                foreach (XmlError error in validationErrors)
                {
                    XmlElement childElement = null;
                    isNewError = true;
                    // Each error becomes a PR element with OSHIB 902 and IM_POL. BAS_EL, N_REC and
                    // COMMENT are added only when they are non-empty.
                    childElement = resultErrorDocument.CreateElement("PR");
                    XmlElement oshib = resultErrorDocument.CreateElement("OSHIB");
                    oshib.InnerText = "902";
                    childElement.AppendChild(oshib);
                    XmlElement im_pol = resultErrorDocument.CreateElement("IM_POL");
                    im_pol.InnerText = error.IM_POL;
                    childElement.AppendChild(im_pol);
                    if (!String.IsNullOrEmpty(error.BAS_EL))
                    {
                        XmlElement bas_el = resultErrorDocument.CreateElement("BAS_EL");
                        bas_el.InnerText = error.BAS_EL;
                        childElement.AppendChild(bas_el);
                    }
                    if (!String.IsNullOrEmpty(error.N_REC))
                    {
                        XmlElement n_rec = resultErrorDocument.CreateElement("N_REC");
                        n_rec.InnerText = error.N_REC;
                        childElement.AppendChild(n_rec);
                    }
                    if (!String.IsNullOrEmpty(error.COMMENT))
                    {
                        XmlElement comment = resultErrorDocument.CreateElement("COMMENT");
                        comment.InnerText = error.COMMENT;
                        childElement.AppendChild(comment);
                    }
                    resultErrorDocument.DocumentElement.AppendChild(childElement);
                }

                foreach (XmlError error in validationWarnings)
                {
                    // A warning becomes an empty PR element carrying the message in a
                    // validationWarning attribute. It does not set isNewError.
                    XmlElement childElement = resultErrorDocument.CreateElement("PR");

                    attr = resultErrorDocument.CreateAttribute("validationWarning");
                    attr.Value = error.COMMENT;
                    childElement.Attributes.Append(attr);
                    resultErrorDocument.DocumentElement.AppendChild(childElement);
                }
            }
            // Returns false when at least one error was recorded; warnings alone still return
            // true.
            return !isNewError;
        }

        private string GetElementID(XmlNode node)
        {
            // Returns the text of the node's first child, or an empty string when the node has no
            // children.
            string result = String.Empty;
            if (node.ChildNodes.Count > 0)
            {
                result = node.ChildNodes[0].InnerText;
            }
            return result;
        }
        #endregion

    }
}
