/*
 * Works out which attachment or registry workflow a server process runs from its name, then either
 * sets up a CSV bulk import or does the work directly and reports through processOutput. The
 * import branches write uploaded bytes to a temporary file, build an ImportRequest, place it in
 * process.Argument and add a stored-procedure child. The send branches query each insured's
 * selected policy that is not yet marked as sent and group the records by medical-organisation
 * code. They transmit the groups in rounds or in chunks of fifty, then save SendSigned on the
 * accepted insureds through chained save processes. Progress messages go through
 * ServerApp.ProcessClient.UpdateProgress, and query-provider rebuilding is switched on before each
 * send branch and switched back off in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using Path = PriteTra.Expression.Path;

namespace IXRARIX.Server
{
    internal sealed partial class ProcessAttachmentProcessHandler : BaseHandler
    {
        /// <summary>
        /// Only an exact process name selects a branch. A name that matches no case leaves the
        /// switch with no work done and nothing set on processOutput. The two CSV branches do not
        /// load any data here: they only fill process.Argument, set the import schema and add
        /// children. The other branches do their work inside the case and report through
        /// processOutput.SetResult.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            string nmProcessType = process.Name;
            switch (nmProcessType)
            {
                // Sets up the import of a CSV file of error responses into ErrorsAttachmentTable,
                // followed by a check procedure.
                case "LoadRespCsAttachmentsFilesProcess":
                    {
                        #region LoadRespCsAttachmentsFilesProcess
                        // The caller may pass a ready file path or raw bytes. When the path
                        // parameter is null, the bytes are written to a new temporary file, so
                        // from here on the import always has a path to read.
                        string csvFilePath = (string)process.GetParameterValue("CSVFilePath");

                        if (csvFilePath == null)
                        {
                            ServerApp.ProcessClient.UpdateProgress(process, 20, "Копируем файл. Это может занять несколько минут. Пожалуйста, подождите...");

                            byte[] csvFileContent = (byte[])process.GetParameterValue("CSVFileContent");

                            csvFilePath = System.IO.Path.GetTempFileName();
                            System.IO.File.WriteAllBytes(csvFilePath, csvFileContent);
                        }
                        // The target table name is fixed in this branch, unlike
                        // LoadAttachmentsFilesProcess, which takes its table from the
                        // CSVTempTableName parameter.
                        string tableName = "ErrorsAttachmentTable";

                        // The request maps the single file onto the dbo table, with HasHeader and
                        // TruncateTable both set to true.
                        ImportRequest bulkCopy = new ImportRequest();
                        bulkCopy.HasHeader = true;
                        bulkCopy.Files = new List<SourceFileMapping> { new SourceFileMapping(csvFilePath, tableName) };
                        bulkCopy.TruncateTable = true;

                        bulkCopy.Scheme = "dbo";

                        bulkCopy.LoadMode = 6;

                        // Fields are decoded with code page 1251 and split on semicolons, so the
                        // uploaded file has to be written in that encoding and with that separator
                        // for the columns to line up.
                        bulkCopy.CsvFieldsEncoding = Encoding.GetEncoding(1251);

                        bulkCopy.Delimiters = (new char[] { ';' });
                        // The configured request is handed over through process.Argument; this
                        // branch runs no import itself.
                        process.Argument = bulkCopy;

                        ServerApp.ProcessClient.SetImportSchema(process, true);

                        // The check procedure gets no parameters and is added as a child only
                        // after the import has been configured.
                        process.AddChild(ServerApp.ProcessClient.CreateStoredProcedureProcess("sp_CheckErrorsAttachment", null));

                        ServerApp.ProcessClient.UpdateProgress(process, 30, "Загружаем ответы ЦС. Это может занять несколько минут. Пожалуйста, подождите...");

                        break;
                        #endregion
                    }
                // Sends insureds whose policies are not yet marked as sent to every active remote
                // server, grouped by the medical organisation matched from their address.
                case "ProcessSendMisInsureds":
                    {
                        ServerApp.ProcessClient.UpdateProgress(process, 5, "Экспорт данных в РМИС ...");
                        // Switched on here and switched off in the finally block below, so the
                        // flag is reset even when the export throws.
                        UserSessionEvents.ExecuteRebuildForQueryProviders(true);

                        // res becomes true only when the try block runs to its end, including the
                        // branches that only show a message.
                        bool res = false;
                        try
                        {
                            EntityQuery qryRemoteServers;
                            // Active remote servers, with their IP, endpoint name and the MCOD
                            // codes of their linked organisations.
                            qryRemoteServers = new EntityQuery("IES.REMOTE_SERVERS", new FilterCondition(REMOTE_SERVERS.siaIsActive, new ConstantValue(true)));
                            qryRemoteServers.Fetch = new AttributeList(REMOTE_SERVERS.siaIP);
                            qryRemoteServers.Fetch.Add(REMOTE_SERVERS.siaEndpointName);
                            qryRemoteServers.Fetch.Add(new Path(REMOTE_SERVERS.sicRemoteServersLinks, REMOTE_SERVERS_LINK.sipF003Mo, F003_MO.siaMCOD));

                            List<REMOTE_SERVERS> lstRemoteServers = new List<REMOTE_SERVERS>();
                            // The servers are copied into a list once, so the same list can be
                            // passed to SendMisInsureds in every sending round.
                            foreach (REMOTE_SERVERS rsServer in qryRemoteServers.Select())
                            {
                                lstRemoteServers.Add(rsServer);
                            }

                            // With no active server, nothing is queried or sent; a message is
                            // shown and res still ends up true.
                            if (lstRemoteServers.Count > 0)
                            {
                                ServerApp.ProcessClient.UpdateProgress(process, 10, "Выполнение запроса к базе данных. Это может занять несколько минут. Пожалуйста, подождите...");

                                // Builds the address-house filter on street code, state category
                                // 1, actual date and state profile; together these decide which
                                // houses can give an organisation match.
                                ConditionGroup cndStateAddress = new ConditionGroup();
                                cndStateAddress.Add(new FilterCondition(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipStreet, STREET.siaCode), new ConstantValue(null), true));
                                cndStateAddress.Add(new FilterCondition(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.sichCategory), new ConstantValue(1)));
                                ConditionGroup egrActualdate = new ConditionGroup(ConditionType.Or);
                                egrActualdate.Add(new FilterCondition(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.siaActualDate), new ConstantValue(null)));
                                DateTime dtNow = DateTime.Now;
                                // The actual-date group is an OR: a state with no actual date
                                // passes, and so does one whose date is later than today.
                                // dtNow.Date removes the time of day before the comparison.
                                egrActualdate.Add(new FilterCondition(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.siaActualDate), new ConstantValue(dtNow.Date), ComparisonOperator.Greater));
                                cndStateAddress.Add(egrActualdate);
                                // Only states whose profile is 1 or 2 take part.
                                cndStateAddress.Add(new FilterCondition(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.sichStateProfile), new ConstantValue(new int[] { 1, 2 }), ComparisonOperator.In));

                                EntityQuery qryMO = new EntityQuery("IES.STATE_ADDRESS_HOUSE", cndStateAddress);
                                qryMO.Fetch.Add(STATE_ADDRESS_HOUSE.siaHouse);
                                qryMO.Fetch.Add(STATE_ADDRESS_HOUSE.siaBlock);
                                qryMO.Fetch.Add(STATE_ADDRESS_HOUSE.siaFlat);
                                qryMO.Fetch.Add(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipStreet, STREET.siaCode));
                                qryMO.Fetch.Add(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.sichCategory));
                                qryMO.Fetch.Add(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.sichStateProfile));
                                qryMO.Fetch.Add(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.siaActualDate));
                                qryMO.Fetch.Add(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipState, MO_STATE.sipMo));
                                qryMO.Fetch.Add(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipStreet, STREET.siaStreetType));
                                qryMO.Fetch.Add(new Path(STATE_ADDRESS_HOUSE.sipStateAddress, STATE_ADDRESS.sipStreet, STREET.sipCity, CITY.siaCityType));
                                // The matching address houses form the lookup table for
                                // FindMatchingMo. An empty result shows a message but does not
                                // stop the branch. In that case FindMatchingMo is still called for
                                // every policy, and each policy it finds no organisation for is
                                // logged below and not sent.
                                QueryResult stateAddresses = qryMO.Select();
                                if (stateAddresses.Count == 0)
                                {
                                    MessageBox.Show(process, "Во ФФОМС не направлялся регистр МЗ с адресами!");
                                }

                                // Policy filter: the selected policy of each insured, not yet
                                // signed as sent, optionally limited to a creation period.
                                ConditionGroup cndInsuredPolicy = new ConditionGroup();
                                // Correlated subquery that returns one INSURED_POLICY id (Top 1)
                                // for the outer row's insured.
                                EntityRecord erLastPolicy = new EntityRecord();
                                erLastPolicy.Top = 1;
                                erLastPolicy.TableName = "IES.INSURED_POLICY";
                                erLastPolicy.Expression = new Path(INSURED_POLICY.siaInsuredPolicyID);
                                CompositeFilter cfDateStop = new CompositeFilter();
                                // The first ordering key combines DateStop with the constant
                                // 9999-01-01, and the policy's OMS type is the second key; these
                                // two keys decide which policy the subquery picks.
                                cfDateStop.Add(new Path(INSURED_POLICY.siaDateStop));
                                cfDateStop.Add(new ConstantValue(new DateTime(9999, 1, 1)));
                                erLastPolicy.AddOrder(new NestedCondition(cfDateStop), true);
                                erLastPolicy.AddOrder(new Path(INSURED_POLICY.sipPolicy, POLICY.sipOmsType), true);
                                Path pathInsured = new Path(INSURED_POLICY.sipInsured, INSURED.siaInsuredID);
                                Path pathOuterInsured = new Path(INSURED_POLICY.sipInsured, INSURED.siaInsuredID);
                                // Level 1 marks the second path as the outer query's insured, so
                                // the filter below ties the subquery to the row being tested.
                                pathOuterInsured.Level = 1;
                                erLastPolicy.Filter = new FilterCondition(pathInsured, pathOuterInsured);
                                // A policy passes only when its id equals the subquery's result,
                                // which leaves one policy row per insured.
                                cndInsuredPolicy.Add(new FilterCondition(new Path(INSURED_POLICY.siaInsuredPolicyID), erLastPolicy));
                                // SendSigned false is what keeps already delivered insureds out.
                                // Insureds marked later in this branch drop out of the next run,
                                // and insureds that were never matched or never accepted stay
                                // eligible.
                                cndInsuredPolicy.Add(new FilterCondition(new Path(INSURED_POLICY.sipInsured, INSURED.siaSendSigned), new ConstantValue(false)));
                                // The period is optional and comes from process.Object. When it is
                                // a dictionary, it must hold DateBegin and DateEnd as DateTime
                                // values, or the lookup or the cast throws. Both bounds are
                                // inclusive.
                                Dictionary<string, object> dctPeriod = process.Object as Dictionary<string, object>;
                                if (dctPeriod != null)
                                {
                                    cndInsuredPolicy.Add(new FilterCondition(new Path(INSURED_POLICY.sipInsured, INSURED.siaCreateDateTime), new ConstantValue((DateTime)dctPeriod["DateBegin"]), ComparisonOperator.GreaterOrEqual));
                                    cndInsuredPolicy.Add(new FilterCondition(new Path(INSURED_POLICY.sipInsured, INSURED.siaCreateDateTime), new ConstantValue((DateTime)dctPeriod["DateEnd"]), ComparisonOperator.LessOrEqual));
                                }

                                EntityQuery qryInsuredPolicy;
                                qryInsuredPolicy = new EntityQuery("IES.INSURED_POLICY");
                                qryInsuredPolicy.Filter = cndInsuredPolicy;
                                // Person, document, policy, insurer and address attributes are
                                // fetched for FillPersonInfo and FindMatchingMo. The ADDRES_P and
                                // ADDRES_G parts are fetched in the same shape because the two
                                // address objects are passed to FindMatchingMo the same way.
                                qryInsuredPolicy.Fetch = new AttributeList(INSURED_POLICY.siaFirstName);
                                qryInsuredPolicy.Fetch.Add(INSURED_POLICY.siaLastName);
                                qryInsuredPolicy.Fetch.Add(INSURED_POLICY.siaPatronymic);
                                qryInsuredPolicy.Fetch.Add(INSURED_POLICY.siaBirhday);
                                qryInsuredPolicy.Fetch.Add(INSURED_POLICY.siaDateBegin);
                                qryInsuredPolicy.Fetch.Add(INSURED_POLICY.siaDateStop);
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipSex, ExpressionRoot.PathSegment.All));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipInsured, INSURED.sichRegistrationState));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipInsured, INSURED.siaSNILS));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipInsured, INSURED.siaDateDeath));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.siaDocNumber));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.siaDocSeries));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.sipDocumentType, F011_DOCUMENT_TYPE.siaDOCNAME));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.siaDocDate));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipPolicy, POLICY.siaSeries));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipPolicy, POLICY.siaNumber));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.siaEqualAddresses));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaAddress));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaCityText));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaStreetText));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaHouse));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaBlock));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaFlat));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.siaCode));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.siaName));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.sipCity, CITY.siaCode));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.sipCity, CITY.siaName));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaAddress));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaStreetText));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaCityText));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaHouse));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaBlock));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaFlat));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.siaCode));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.siaName));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.sipCity, CITY.siaCode));
                                qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.sipCity, CITY.siaName));

                                QueryResult currentData;
                                currentData = qryInsuredPolicy.Select();

                                if (currentData.Count > 0)
                                {
                                    // full_count_nom_zap counts sending rounds here, not records.
                                    int full_count_nom_zap = 0;
                                    // The division runs on ints before the rounding. With 120
                                    // records, 120 / 50 gives 2, and with 30 records it gives 0;
                                    // the Math.Max below keeps the progress divisor at one or
                                    // more.
                                    int full_count_pac_packet = (int)Math.Round((decimal)(currentData.Count / 50), 0, MidpointRounding.AwayFromZero);
                                    ServerApp.ProcessClient.UpdateProgress(process, 60, String.Format("Формирование данных на отправку... (всего {0} записей в {1} пакетах)", currentData.Count, full_count_pac_packet));

                                    Dictionary<string, List<PackType>> dctData;
                                    dctData = new Dictionary<string, List<PackType>>();
                                    // Groups every selected policy under the MCOD of its matched
                                    // organisation, so that each group can later be sent one item
                                    // at a time.
                                    foreach (INSURED_POLICY com in currentData)
                                    {
                                        // The ADDRES_P address is tried first, and ADDRES_G only
                                        // when the first gives no match.
                                        F003_MO mo_send = FindMatchingMo(stateAddresses, com.ADDRES_P) ?? FindMatchingMo(stateAddresses, com.ADDRES_G);
                                        if (mo_send != null)
                                        {
                                            List<PackType> lpp = null;
                                            // The list for an organisation code is created the
                                            // first time the code appears and reused for later
                                            // records.
                                            if (!dctData.TryGetValue(mo_send.MCOD, out lpp))
                                            {
                                                lpp = new List<PackType>();
                                                dctData.Add(mo_send.MCOD, lpp);
                                            }
                                            // FillPersonInfo receives the MCOD and the list, and
                                            // adds to that list what this record needs to send.
                                            FillPersonInfo(com, mo_send.MCOD, lpp);
                                        }
                                        else
                                            SystemLogger.LogError(String.Format("В выгрузке изменения состояния регистра МИС для полиса ЗЛ с идентификатором: {0} по адресу не найдена МО", com.GuidId));
                                    }

                                    // Each round takes the first pending item from every
                                    // organisation's list, so one round carries at most one item
                                    // per organisation. Example: organisation A has 3 items and B
                                    // has 1. Round 1 sends A1 and B1, round 2 sends A2, round 3
                                    // sends A3, and round 4 finds nothing and stops.
                                    Dictionary<string, PackType> dctPart;
                                    dctPart = null;
                                    while (true)
                                    {
                                        dctPart = new Dictionary<string, PackType>();
                                        foreach (KeyValuePair<string, List<PackType>> pair in dctData)
                                            if (pair.Value.Count > 0)
                                            {
                                                PackType pp = pair.Value.First();
                                                dctPart.Add(pair.Key, pp);
                                                pair.Value.Remove(pp);
                                            }
                                        // The loop ends only when every list has been drained.
                                        if (dctPart.Count == 0)
                                            break;

                                        // The same round goes to every remote server in
                                        // lstRemoteServers, and one result comes back per server.
                                        List<RemoteServerResult> clais = SendMisInsureds(lstRemoteServers, dctPart);

                                        // The save chain is rebuilt in each round, so each round's
                                        // accepted insureds are saved before the next round is
                                        // sent.
                                        Process procDrugProvisionSave = null;
                                        foreach (RemoteServerResult cp in clais)
                                        {
                                            // Only responses named PERSON_PACK_resp are read; a
                                            // null response, or a response with any other name,
                                            // marks nothing.
                                            if (cp.Response != null && cp.Response.Name == "PERSON_PACK_resp")
                                            {
                                                foreach (PackType xn in cp.Response.GetItems("PersonInfoList_resp"))
                                                {
                                                    // Only items with Processed equal to 1 lead to a
                                                    // mark; any other value leaves the insured unsigned
                                                    // and eligible again on the next run.
                                                    if (xn.GetInt("Processed") == 1)
                                                    {
                                                        // The InsuredID value of the response is converted
                                                        // to int and passed as the object id for an
                                                        // IES.INSURED_POLICY lookup, through the context of
                                                        // the first selected row.
                                                        INSURED_POLICY ipInsuredPolicy = (INSURED_POLICY)currentData[0].Context.GetObject("IES.INSURED_POLICY", Convert.ToInt32(xn.GetValue("InsuredID")));
                                                        // Setting SendSigned is what excludes this insured
                                                        // from later runs, once the save below runs.
                                                        ipInsuredPolicy.Insured.SendSigned = true;
                                                        // The first save process becomes the root and later
                                                        // ones are added to it as children, so each round
                                                        // needs a single execution.
                                                        if (procDrugProvisionSave == null)
                                                            procDrugProvisionSave = ServerApp.ProcessClient.CreateChildExportSaveObjectsProcess(ipInsuredPolicy.Insured);
                                                        else
                                                            procDrugProvisionSave.AddChild(ServerApp.ProcessClient.CreateChildExportSaveObjectsProcess(ipInsuredPolicy.Insured));
                                                    }
                                                }
                                            }
                                        }
                                        // Runs the round's chained saves, but only when at least
                                        // one item was accepted.
                                        if (procDrugProvisionSave != null)
                                            ServerApp.ProcessClient.ExecuteAnonymousChild(procDrugProvisionSave);

                                        full_count_nom_zap++;
                                        // Progress moves within 60 to 95 in int arithmetic. With 2
                                        // expected packets, round 1 gives 60 + 35 / 2 = 60 + 17 =
                                        // 77.
                                        ServerApp.ProcessClient.UpdateProgress(process, 60 + (int)Math.Round((decimal)(full_count_nom_zap * 35 / Math.Max(full_count_pac_packet, 1)), 0, MidpointRounding.AwayFromZero), String.Format("Отправка пакета № {2} (всего {0} записей в {1} пакетах) ", currentData.Count, full_count_pac_packet, full_count_nom_zap));
                                    }
                                }
                                else
                                    MessageBox.Show(process, "");
                            }
                            else
                                MessageBox.Show(process, "");
                            // Reached after a full send and also after the branches that only
                            // showed a message.
                            res = true;
                        }

                        catch (Exception ex)
                        {
                            // An error is logged and shown, and res becomes false. Rounds already
                            // saved keep their SendSigned marks.
                            res = false;
                            string txtError;
                            txtError = String.Format("В процессе выгрузки возникли следующие ошибки: {0}", ex.FullMessage());
                            SystemLogger.LogError(txtError);
                            MessageBox.Show(process, txtError);
                        }
                        finally
                        {
                            // Resets the flag that was switched on at the start of this branch.
                            UserSessionEvents.ExecuteRebuildForQueryProviders(false);
                        }
                        processOutput.SetResult(process, res);

                        break;
                    }
                // Casts process.Object to PROCESS_IMPORT_OBJECT and returns whatever
                // BuildAttachmentRecords produces as the process result.
                case "ProcessAttachmentProcessJson":
                    {
                        processOutput.SetResult(process, BuildAttachmentRecords((PROCESS_IMPORT_OBJECT)process.Object));
                        break;
                    }
                case "ProcessAttachmentProcessXml":
                    {
                        #region processattachmentprocessxml
                        // Builds attachment XML from the import object, stores it as a file
                        // record, and has a stored procedure process it.
                        PROCESS_IMPORT_OBJECT data = (PROCESS_IMPORT_OBJECT)process.Object;
                        // The second argument passed to GetData_to_send is false.
                        byte[] file_content = ExportAttachmentsFilesProcessPlugin.GetData_to_send(data, false);

                        // The file record is saved before the procedure call because its ID is
                        // passed to the procedure as AttachmentFileID.
                        ATTACHMENT_INFO_FILE file = (ATTACHMENT_INFO_FILE)EntityContext.CreateObject("IES.ATTACHMENT_INFO_FILE", true);
                        file.Value = file_content;
                        file.LoadDate = DateTime.Now;
                        file.Name = data.FileName + ".xml";
                        file.Save();

                        Dictionary<string, object> dctParams = new Dictionary<string, object>();
                        // The bytes are turned into text with Encoding.Default, and the returned
                        // XML is turned back with the same encoding further down, so the two
                        // conversions match.
                        dctParams.Add("Xml", Encoding.Default.GetString(file_content));
                        dctParams.Add("AttachmentFileID", file.ID);

                        string xmlAnswer = String.Empty;

                        // TypeConProv selects the procedure: ATTACH_DATA runs sp_LoadAttachData
                        // and AREA_DATA runs sp_LoadAttachArea; no other code sets a procedure
                        // name.
                        string codeData = data.TypeConProv;
                        if (codeData == "ATTACH_DATA")
                        {
                            xmlAnswer = "sp_LoadAttachData";
                        }
                        else if (codeData == "AREA_DATA")
                        {
                            xmlAnswer = "sp_LoadAttachArea";
                        }
                        // Any failure from here is recorded on the file record and is not
                        // rethrown, so the process itself does not fail.
                        try
                        {
                            // The command runs on its own connection and inside its own
                            // transaction.
                            using (IDbConnection conn = DBManager.Current.CreateConnection())
                            {
                                conn.Open();
                                using (IDbTransaction tran = conn.BeginTransaction())
                                {
                                    using (IDbCommand command = DBManager.Current.CreateCommand())
                                    {
                                        command.Transaction = tran;
                                        command.CommandText = xmlAnswer;
                                        command.Connection = conn;
                                        command.CommandType = CommandType.StoredProcedure;
                                        // The timeout comes from DBManager.CommandTimeout rather
                                        // than the provider's default.
                                        command.CommandTimeout = DBManager.CommandTimeout;

                                        // Parameter names are taken from the dictionary keys, so
                                        // the procedure has to accept parameters named Xml and
                                        // AttachmentFileID.
                                        foreach (KeyValuePair<string, object> kvp in dctParams)
                                        {
                                            command.Parameters.Add(DBManager.Current.CreateParameter(kvp.Key, kvp.Value));
                                        }
                                        using (IDataReader reader = command.ExecuteReader())
                                        {
                                            // Only the first row is read: column 0 is the XML
                                            // result and column 1 is the result text. Any further
                                            // rows are ignored.
                                            if (reader.Read())
                                            {
                                                string xmlResult = reader[0] as string;
                                                String strResult = reader[1] as String;

                                                // Replaces the stored content with the XML the
                                                // procedure returned.
                                                file.Value = Encoding.Default.GetBytes(xmlResult);
                                                file.ProcessResult = strResult;
                                                // A process result is set only when the procedure
                                                // returns a row; with no row, or after an exception,
                                                // processOutput gets nothing from this branch.
                                                processOutput.SetResult(process, strResult);
                                            }
                                        }
                                    }

                                    // Commit runs only after the reader and command have been
                                    // disposed and nothing has thrown; an exception skips the
                                    // commit.
                                    tran.Commit();
                                }
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // The full exception text is stored on the file record and also logged
                            // under the branch name.
                            file.ProcessError = ex.ToString();
                            SystemLogger.Log(ex.ToString(), "ProcessAttachmentProcessXml", LogLevel.Error);
                        }
                        finally
                        {
                            // The second Save keeps either the procedure's output or the error
                            // text, whichever this run produced.
                            file.Save();
                        }
                        break;
                        #endregion
                    }
                // Packages attachment data for insureds not yet marked as sent and posts the
                // packages to an integration queue, in chunks of 50 per organisation.
                case "CreateMisAttachment":
                    {
                        #region CreateMisAttachment
                        ServerApp.ProcessClient.UpdateProgress(process, 5, "Импорт данных по прикрепленному населению в РМИС ...");
                        UserSessionEvents.ExecuteRebuildForQueryProviders(true);

                        // log is declared outside the try block so the finally block can save it.
                        LOG_ROW_DATA_BUS log = null;

                        bool res = false;
                        try
                        {
                            // One log record is created for each run, with Result 1 and Error
                            // false; only ErrorText is changed when the run fails.
                            log = (LOG_ROW_DATA_BUS)EntityContext.CreateObject("IES.LOG_ROW_DATA_BUS", true);
                            log.FileName = "CreateMisAttachment";
                            log.Result = 1;
                            log.Error = false;

                            ServerApp.ProcessClient.UpdateProgress(process, 10, "Выполнение запроса к базе данных. Это может занять несколько минут. Пожалуйста, подождите...");

                            // Uses the same selected-policy subquery, SendSigned false filter and
                            // optional period as ProcessSendMisInsureds.
                            ConditionGroup cndInsuredPolicy = new ConditionGroup();
                            EntityRecord erLastPolicy = new EntityRecord();
                            erLastPolicy.Top = 1;
                            erLastPolicy.TableName = "IES.INSURED_POLICY";
                            erLastPolicy.Expression = new Path(INSURED_POLICY.siaInsuredPolicyID);
                            CompositeFilter cfDateStop = new CompositeFilter();
                            cfDateStop.Add(new Path(INSURED_POLICY.siaDateStop));
                            cfDateStop.Add(new ConstantValue(new DateTime(9999, 1, 1)));
                            erLastPolicy.AddOrder(new NestedCondition(cfDateStop), true);
                            erLastPolicy.AddOrder(new Path(INSURED_POLICY.sipPolicy, POLICY.sipOmsType), true);
                            Path pathInsured = new Path(INSURED_POLICY.sipInsured, INSURED.siaInsuredID);
                            Path pathOuterInsured = new Path(INSURED_POLICY.sipInsured, INSURED.siaInsuredID);
                            pathOuterInsured.Level = 1;
                            erLastPolicy.Filter = new FilterCondition(pathInsured, pathOuterInsured);
                            cndInsuredPolicy.Add(new FilterCondition(new Path(INSURED_POLICY.siaInsuredPolicyID), erLastPolicy));
                            cndInsuredPolicy.Add(new FilterCondition(new Path(INSURED_POLICY.sipInsured, INSURED.siaSendSigned), new ConstantValue(false)));
                            Dictionary<string, object> dctPeriod = process.Object as Dictionary<string, object>;
                            if (dctPeriod != null)
                            {
                                cndInsuredPolicy.Add(new FilterCondition(new Path(INSURED_POLICY.sipInsured, INSURED.siaCreateDateTime), new ConstantValue((DateTime)dctPeriod["DateBegin"]), ComparisonOperator.GreaterOrEqual));
                                cndInsuredPolicy.Add(new FilterCondition(new Path(INSURED_POLICY.sipInsured, INSURED.siaCreateDateTime), new ConstantValue((DateTime)dctPeriod["DateEnd"]), ComparisonOperator.LessOrEqual));
                            }

                            EntityQuery qryInsuredPolicy;
                            qryInsuredPolicy = new EntityQuery("IES.INSURED_POLICY");
                            // Distinct is set only in this branch; the fetch list also reaches
                            // into the insured's attachment-info collection.
                            qryInsuredPolicy.Distinct = true;
                            qryInsuredPolicy.Filter = cndInsuredPolicy;
                            qryInsuredPolicy.Fetch = new AttributeList(INSURED_POLICY.siaFirstName);
                            qryInsuredPolicy.Fetch.Add(INSURED_POLICY.siaLastName);
                            qryInsuredPolicy.Fetch.Add(INSURED_POLICY.siaPatronymic);
                            qryInsuredPolicy.Fetch.Add(INSURED_POLICY.siaBirhday);
                            qryInsuredPolicy.Fetch.Add(INSURED_POLICY.siaDateStop);
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipSex, ExpressionRoot.PathSegment.All));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipInsured, INSURED.sichRegistrationState));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipInsured, INSURED.siaSNILS));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipInsured, INSURED.siaDateDeath));
                            // The attachment type, attachment date, MO type and MO code are
                            // fetched for GetAttachPackageEntityModel.
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipInsured, INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichAttacmentType));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipInsured, INSURED.sicAttachmentInfos, ATTACHMENT_INFO.siaAttachDate));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipInsured, INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sichMoType));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipInsured, INSURED.sicAttachmentInfos, ATTACHMENT_INFO.sipMo, F003_MO.siaMCOD));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.siaDocNumber));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.siaDocSeries));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.sipDocumentType, F011_DOCUMENT_TYPE.siaDOCNAME));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipDocument, DOCUMENT.siaDocDate));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipPolicy, POLICY.siaSeries));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipPolicy, POLICY.siaNumber));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipSMO, F002_SMO.siaSMOCOD));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.siaEqualAddresses));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaAddress));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaCityText));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaStreetText));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaHouse));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaBlock));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.siaFlat));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.siaCode));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipStreet, STREET.siaName));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.siaCode));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.siaName));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.siaCityType));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaName));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaCode));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRegion, REGION.siaCode));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_P, ADDRESS.sipCity, CITY.sipRegion, REGION.siaName));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaAddress));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaStreetText));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaCityText));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaHouse));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaBlock));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.siaFlat));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.siaCode));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipStreet, STREET.siaName));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.siaCode));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.siaName));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.siaCityType));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaName));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRajon, RAJON.siaCode));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRegion, REGION.siaCode));
                            qryInsuredPolicy.Fetch.Add(new Path(INSURED_POLICY.sipADDRES_G, ADDRESS.sipCity, CITY.sipRegion, REGION.siaName));

                            QueryResult currentData;
                            currentData = qryInsuredPolicy.Select();

                            ServerApp.ProcessClient.UpdateProgress(process, 50, "Формирование пакета...");

                            // full_count_nom_zap counts the records that have a model, and
                            // full_count_pac_packet is filled by the counting pass below.
                            int full_count_nom_zap = 0;
                            int full_count_pac_packet = 0;
                            Dictionary<string, List<PendingRecord>> dctPackages;
                            dctPackages = new Dictionary<string, List<PendingRecord>>();
                            List<Guid> lstProblemInsuredPolicy;
                            lstProblemInsuredPolicy = new List<Guid>();
                            // A record whose model is null goes into lstProblemInsuredPolicy, so
                            // it is never sent and never marked.
                            foreach (INSURED_POLICY com in currentData)
                            {
                                ATTACHMENT_INFO model = GetAttachPackageEntityModel(com);
                                List<PendingRecord> lpp = null;
                                if (model != null)
                                {
                                    full_count_nom_zap++;
                                    // Records are grouped by the MCOD of the model's organisation.
                                    if (dctPackages.TryGetValue(model.Mo.MCOD, out lpp))
                                    {
                                        lpp.Add(new PendingRecord(com, model, false));
                                    }
                                    else
                                    {
                                        dctPackages.Add(model.Mo.MCOD, new List<PendingRecord>() { new PendingRecord(com, model, false) });
                                    }
                                }
                                else
                                {
                                    lstProblemInsuredPolicy.Add(com.GuidId);
                                }
                            }

                            // Pre-counts the packets with the same chunking rule the sending loop
                            // uses, so the progress total matches the packets actually sent. For
                            // 120 records the break falls on the 51st and the 101st record and the
                            // remaining 20 make a third packet, giving 3. For 100 records it gives
                            // 2.
                            foreach (KeyValuePair<string, List<PendingRecord>> pair in dctPackages)
                            {
                                int count_item = 0;
                                foreach (PendingRecord item in pair.Value)
                                {
                                    if (count_item++ >= 50)
                                    {
                                        full_count_pac_packet++;
                                        count_item = 1;
                                    }
                                }
                                if (count_item != 0)
                                {
                                    full_count_pac_packet++;
                                }
                            }

                            ServerApp.ProcessClient.UpdateProgress(process, 60, String.Format("Отправка пакетов... (всего {0} записей в {1} пакетах)", full_count_nom_zap, full_count_pac_packet));
                            // Looks for a target queue before any sending starts.
                            EntityQuery qryRabbitQueue;
                            qryRabbitQueue = new EntityQuery();
                            qryRabbitQueue.TableName = "IES.RABBIT_QUEUE";
                            qryRabbitQueue.Fetch = new AttributeList(ExpressionRoot.PathSegment.All);
                            ConditionGroup cndRabbitQueue = new ConditionGroup();
                            // The queue must have State 1 and ProcessNameCode 8; Top 1 takes a
                            // single queue.
                            cndRabbitQueue.Add(new FilterCondition(new Path(INTEGRATION_QUEUE.sichState), new ConstantValue(1)));
                            cndRabbitQueue.Add(new FilterCondition(new Path(INTEGRATION_QUEUE.sichProcessNameCode), new ConstantValue(8)));
                            qryRabbitQueue.Filter = cndRabbitQueue;
                            qryRabbitQueue.Top = 1;
                            QueryResult rabbitQueues = qryRabbitQueue.Select();

                            // When no queue row is found, rqServer stays null and every package
                            // goes to Configuration.IntegrationBusRmis instead.
                            RABBIT_QUEUE rqServer = null;
                            if (rabbitQueues.Count > 0)
                            {
                                rqServer = (RABBIT_QUEUE)rabbitQueues[0];
                            }

                            // Errors from all organisations are collected and thrown only after
                            // the save step.
                            StringBuilder sbExceptionMessage = null;
                            int count_part = 0;
                            // Each organisation has its own try block, so a failed send stops only
                            // that organisation's remaining chunks.
                            foreach (KeyValuePair<string, List<PendingRecord>> pair in dctPackages)
                            {
                                try
                                {
                                    DispatchContext clai_package = new DispatchContext();
                                    PacketBuffer packet = new PacketBuffer();
                                    packet.ListPackages = new List<PendingRecord>();
                                    int count_item = 0;
                                    // The check runs before the current model is added. At the
                                    // 51st model, count_item is still 50 before the increment, so
                                    // the first 50 models are sent and the 51st starts the next
                                    // chunk.
                                    foreach (PendingRecord model in pair.Value)
                                    {
                                        if (count_item++ >= 50)
                                        {
                                            count_part++;
                                            // With 3 packets in total, packet 1 gives 60 + 35 / 3
                                            // = 71, packet 2 gives 83 and packet 3 gives 95, all
                                            // in int arithmetic.
                                            ServerApp.ProcessClient.UpdateProgress(process, 60 + (int)Math.Round((decimal)(count_part * 35 / full_count_pac_packet), 0, MidpointRounding.AwayFromZero), String.Format("Отправка пакета № {2} (всего {0} записей в {1} пакетах) ", full_count_nom_zap, full_count_pac_packet, count_part));

                                            if (rqServer != null)
                                                clai_package.SendAttachPackage(rqServer, pair.Key, packet, "Attachment", true, DeliveryMode.AfterFileSend);
                                            else
                                                clai_package.SendAttachPackage(Configuration.IntegrationBusRmis, pair.Key, packet, "Attachment", true, DeliveryMode.AfterFileSend);
                                            // count_item becomes 1 and not 0 because the model
                                            // that triggered the send is added straight after the
                                            // clear.
                                            count_item = 1;
                                            packet.ListPackages.Clear();
                                        }
                                        packet.ListPackages.Add(model);
                                    }
                                    // Sends the remaining records. Every list holds at least one
                                    // record, so this runs once for each organisation whose loop
                                    // finished.
                                    if (count_item != 0)
                                    {
                                        count_part++;
                                        ServerApp.ProcessClient.UpdateProgress(process, 60 + (int)Math.Round((decimal)(count_part * 35 / full_count_pac_packet), 0, MidpointRounding.AwayFromZero), String.Format("Отправка пакета № {2} (всего {0} записей в {1} пакетах) ", full_count_nom_zap, full_count_pac_packet, count_part));

                                        if (rqServer != null)
                                            clai_package.SendAttachPackage(rqServer, pair.Key, packet, "Attachment", true, DeliveryMode.AfterFileSend);
                                        else
                                            clai_package.SendAttachPackage(Configuration.IntegrationBusRmis, pair.Key, packet, "Attachment", true, DeliveryMode.AfterFileSend);
                                        packet.ListPackages.Clear();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure marks all of the organisation's records as
                                    // problems, including records from chunks already sent, so
                                    // none of them gets SendSigned.
                                    foreach (PendingRecord model in pair.Value)
                                    {
                                        lstProblemInsuredPolicy.Add(model.GuidId);
                                    }
                                    if (sbExceptionMessage == null)
                                    {
                                        sbExceptionMessage = new StringBuilder();
                                        sbExceptionMessage.AppendLine(ex.FullMessage());
                                    }
                                    else
                                    {
                                        sbExceptionMessage.AppendLine(ex.FullMessage());
                                    }
                                }
                            }

                            ServerApp.ProcessClient.UpdateProgress(process, 98, "Сохранение данных...");
                            Process procDrugProvisionSave = null;
                            // Every selected record not in the problem list is marked and saved,
                            // whether or not other organisations failed.
                            if (dctPackages.Count > 0)
                            {
                                foreach (INSURED_POLICY com in currentData)
                                {
                                    // The Count check only skips the Contains search when the list
                                    // is empty.
                                    if (!(lstProblemInsuredPolicy.Count > 0 && lstProblemInsuredPolicy.Contains(com.GuidId)))
                                    {
                                        com.Insured.SendSigned = true;
                                        if (procDrugProvisionSave == null)
                                            procDrugProvisionSave = ServerApp.ProcessClient.CreateChildExportSaveObjectsProcess(com.Insured);
                                        else
                                            procDrugProvisionSave.AddChild(ServerApp.ProcessClient.CreateChildExportSaveObjectsProcess(com.Insured));
                                    }
                                }
                                if (procDrugProvisionSave != null)
                                    ServerApp.ProcessClient.ExecuteAnonymousChild(procDrugProvisionSave);
                            }

                            // Throwing here, after the saves, sends the collected errors to the
                            // catch block below, so res becomes false while the saves already made
                            // stay.
                            if (sbExceptionMessage != null)
                            {
                                throw new Exception(sbExceptionMessage.ToString());
                            }

                            res = true;
                        }

                        catch (Exception ex)
                        {
                            // The error is shown to the user and stored on the log record.
                            res = false;
                            string txtError;
                            txtError = String.Format("В процессе выгрузки возникли следующие ошибки: {0}", ex.FullMessage());
                            log.ErrorText = ex.FullMessage();
                            MessageBox.Show(process, txtError);
                        }
                        finally
                        {
                            // The log is saved and the flag reset on both success and failure.
                            log.Save();
                            UserSessionEvents.ExecuteRebuildForQueryProviders(false);
                        }
                        processOutput.SetResult(process, res);

                        break;
                        #endregion
                    }
                // Sets up a CSV import of attachment data into the table named by
                // CSVTempTableName, unpacking an archive first when needed.
                case "LoadAttachmentsFilesProcess":
                    {
                        string csvFilePath = (string)process.GetParameterValue("CSVFilePath");
                        string csvTempTableName = (string)process.GetParameterValue("CSVTempTableName");

                        byte[] csvFileContent = (byte[])process.GetParameterValue("CSVFileContent");
                        // An archive is assumed when no path is given or the path ends in .zip,
                        // compared without regard to case; either way the bytes come from
                        // CSVFileContent.
                        if (String.IsNullOrEmpty(csvFilePath) || System.IO.Path.GetExtension(csvFilePath).Equals(".zip", StringComparison.InvariantCultureIgnoreCase))
                        {
                            ServerApp.ProcessClient.UpdateProgress(process, 10, "Распаковываем архив. Это может занять несколько минут. Пожалуйста, подождите...");

                            ZipArchive zip = new ZipArchive();
                            // Only the first archive entry is imported; any other entries are
                            // ignored.
                            zip.Unpack(csvFileContent);
                            if (zip.Entries.Count > 0)
                            {
                                csvFileContent = zip.Entries[0].Content;
                            }
                            else
                            {
                                // An empty archive leaves the content null, and File.WriteAllBytes
                                // throws ArgumentNullException when given null bytes.
                                csvFileContent = null;
                            }
                        }
                        ServerApp.ProcessClient.UpdateProgress(process, 20, "Копируем файл. Это может занять несколько минут. Пожалуйста, подождите...");

                        // A new temporary file is always written here, even when a path was
                        // supplied; in that case the supplied path served only for the extension
                        // check.
                        csvFilePath = System.IO.Path.GetTempFileName();
                        System.IO.File.WriteAllBytes(csvFilePath, csvFileContent);

                        Hashtable parameters;
                        parameters = new Hashtable();
                        parameters.Add("TableName", csvTempTableName);
                        // The load procedure is told the target table through its TableName
                        // parameter, and it is added as a child before the import is configured.
                        process.AddChild(ServerApp.ProcessClient.CreateStoredProcedureProcess("sp_LoadCSVAttachments", parameters));

                        // The settings match the error-response import except that no delimiter is
                        // set and the table comes from the parameter.
                        ImportRequest bulkCopy = new ImportRequest();
                        bulkCopy.HasHeader = true;
                        bulkCopy.Files = new List<SourceFileMapping> { new SourceFileMapping(csvFilePath, csvTempTableName) };
                        bulkCopy.TruncateTable = true;

                        bulkCopy.Scheme = "dbo";

                        bulkCopy.LoadMode = 6;

                        bulkCopy.CsvFieldsEncoding = Encoding.GetEncoding(1251);

                        process.Argument = bulkCopy;

                        ServerApp.ProcessClient.SetImportSchema(process, true);

                        ServerApp.ProcessClient.UpdateProgress(process, 30, "Загружаем прикрепления. Это может занять несколько минут. Пожалуйста, подождите...");

                        break;
                    }
                // The three export cases below only differ in the arguments they pass to
                // ExportAndSendAttachmentFiles.
                case "ExportAttachmentsFiles_M1_Process":
                    {
                        ExportAndSendAttachmentFiles("ExportAttachmentsFiles_M1_Process", "ExportAttachments2AlritoResult_M1_FilePath", "MLE");
                        break;
                    }
                case "ExportAttachmentsFiles_M2_Process":
                    {
                        ExportAndSendAttachmentFiles("ExportAttachmentsFiles_M1_Process", "ExportAttachments2AlritoResult_M2_FilePath", "MLE");
                        break;
                    }
                case "ExportAttachmentsFiles_G_Process":
                    {
                        ExportAndSendAttachmentFiles("ExportAttachmentsFiles_G_Process", "ExportAttachments2AlritoResult_G_FilePath", "GXW");
                        break;
                    }
            }
        }
    }
}
