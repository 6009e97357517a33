/*
 * Handles two kinds of process, chosen by the process name. For the ZPI_ZU2 process it reads a
 * package file and writes two acknowledgement files in turn. The first records only whether each
 * message has its required fields. The second looks each message's insured person up by ENP,
 * stores one FOMS_UEC_MESSAGE per message and saves the package. For the response process it walks
 * the acknowledgement and response segments of an already parsed PersonErp. It writes confirmation
 * codes and dates onto the matching messages of the target package, and turns errors, search
 * results, insurance affiliations, histories and attachments into entities. Almost all of those
 * entity changes are queued as subprocesses of one process, which runs once at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using GEst.Expression;
using IXRARIX.Entities;
using FOMS_HL7.PersonTemplate;
using FOMS_HL7.PersonTemplate.Messages;
using FOMS_HL7.PersonTemplate.Requests;
using FOMS_HL7.PersonTemplate.TargetClasses;
using FOMS_HL7.XML;
using ProcessCore;
using EntityModel;
using ConditionGroups;
using FieldConditions;
using SortSpecifications;
using QueryModel;
using EntityQueries;
using ExtendedQueries;
using ConstantValues;
using EntityReferences;
using PathOperands;
using Path = GEst.Expression.Path;

namespace FomsExchange.Responses
{
    /// <summary>
    /// The class has no fields. All shared state lives in locals of ProcessResponse: the queueing
    /// process, the affiliation dictionary, the found SCHET and the last ZK2/ZK4/ZK6 message. The
    /// helpers receive that state as arguments.
    /// </summary>
    internal sealed class ResponseProcessor : ProcessHandlerBase
    {
        /// <summary>
        /// Обработка пакета ответов УЭК
        /// </summary>
        /// <param name="a">Процесс</param>
        /// <param name="c">Входные и выходные параметры процесса</param>
        public override void ProcessResponse(Process a, ProcessOutput c)
        {
            // Only the two names compared below are handled. Any other process name returns at
            // once without calling c.SetResult.
            string lastTag = a.Name;
            // Если откуда-то вызвали этот процесс, но формат сообщения не предусмотрен этим процессом, то сделаем выход из процесса
            if (lastTag != "FOMS_HL7_RespProcess" && lastTag != "FOMS_HL7_ZPI_ZU2_Process")
                return;
            // This branch expects three parameters: "File" as a FileInfo, "Obj" as a
            // MESSAGE_PACK_UPRMES_FILE and "Out" as an output directory path. The direct casts
            // throw if a parameter has another type. The branch lies outside the try below, so
            // exceptions from deserializing or from either answer leave this method. The first
            // answer must succeed before the second is built, because the second attaches the
            // first answer's file entity to the package.
            if (lastTag == "FOMS_HL7_ZPI_ZU2_Process")
            {
                FileInfo inputFile = (FileInfo)a.GetParameter("File");
                MESSAGE_PACK_UPRMES_FILE uprmesFile = (MESSAGE_PACK_UPRMES_FILE)a.GetParameter("Obj");
                string outDir = (string)a.GetParameter("Out");
                // The whole input file is deserialized into one PersonErp. Both answers read it.
                // PrepareFirstAnswer may also write the file name into its BeginPacket identifier.
                PersonErp inputErp = XmlStreamer.Deserialize<PersonErp>(inputFile.FullName);
                MESSAGE_PACK_UPRAK1_FILE firstAnswer = PrepareFirstAnswer(inputErp, inputFile, outDir);
                if (firstAnswer == null)
                {
                    Log.Info("Во время подготовки первого ответа произошла ошибка. Выход.");
                    c.SetResult(a, false);
                    return;
                }
                // The result is the boxed true or false returned by PrepareSecondAnswer. True is
                // returned only when the UPRAK2 file was built and the package saved.
                c.SetResult(a, PrepareSecondAnswer(inputErp, uprmesFile, firstAnswer, inputFile, outDir));
                return;
            }
            // Any exception in the response branch is logged under "RespProcessError: " and
            // swallowed. This branch never calls c.SetResult on any path.
            try
            {
                // The target package is the source of every message entity changed below.
                // registry.Items.Get fetches a message of the given entity type by its GUID from
                // this package.
                if (a.Target is FOMS_MESSAGE_PACK)
                {
                    FOMS_MESSAGE_PACK registry = (FOMS_MESSAGE_PACK)a.Target;
                    // isPerm is true whenever a "RegionalResponseParameter" is present, whatever
                    // its value. It picks the regional instead of the federal code and date fields
                    // in ApplyConfirmation. It also turns off search results, affiliations,
                    // histories, attachments and the SCHET status step. Nothing is done unless
                    // both the parsed answer and the company settings are present.
                    PersonErp ALRITO_PersonErp = a.GetParameter("ALRITO_HL7_ResponseParameter") as PersonErp;
                    bool isPerm = a.GetParameter("RegionalResponseParameter") != null;
                    COMPANY_SETTINGS cs = a.GetParameter("IES.COMPANY_SETTINGS") as COMPANY_SETTINGS;
                    // responseSchet keeps the first SCHET reached through a ZP message's SchetZap;
                    // later finds do not replace it. fomsMessageA is overwritten by each ZK2, ZK4
                    // and ZK6 answer, so after those loops it holds the last one. It then chooses
                    // the type-specific process near the end.
                    SCHET responseSchet = null;
                    FOMS_MESSAGE fomsMessageA = null;
                    // Every queued entity change is added to this process as a subprocess, and it
                    // is executed once after all segments are handled. Continue-on-error lets the
                    // remaining subprocesses run when one of them fails.
                    Process passTQErrors = new Process("BLANK_PROCESS");
                    passTQErrors.SetSilent(true);
                    passTQErrors.SetContinueOnError(true);
                    passTQErrors.SetAsync(true);
                    if (ALRITO_PersonErp != null && cs != null)
                    {
                        //Обработка строк подтверждения
                        foreach (Ack ack in ALRITO_PersonErp.AckList)
                        {
                            // The id is declared outside the try so the catch can log the value
                            // that was reached before a failure.
                            string fomsMessageID = string.Empty;
                            try
                            {
                                // The raw reference identifier of every acknowledgement is written
                                // at Error level under the "FMPTrace" category.
                                Log.Write("В айдишнике " + ack.Msa.ReferenceIdentificator, "FMPTrace", LogLevel.Error);
                                fomsMessageID = ack.Msa.ReferenceIdentificator;
                                // A reference starting with '*' is cut to the characters from
                                // index 7 up to the first '.'. For "*ABCDEF123.x" the '.' is at
                                // 10, so Substring(7, 3) gives "123". An empty reference or one
                                // without '.' throws here, and the catch below logs it.
                                if (fomsMessageID[0] == '*')
                                    fomsMessageID = fomsMessageID.Substring(7, fomsMessageID.IndexOf('.') - 7);
                                
                                //Ищем подтверждаемое сообщение!
                                EntityQuery fmQuery = new EntityQuery();
                                fmQuery.EntityName = "IES.FOMS_MESSAGE";
                                ConditionGroup fmConditions = new ConditionGroup();
                                fmConditions.Add(new BinaryCondition((EntityField)IXRARIX.Entities.FOMS_MESSAGE.siaFomsMessageID, (EntityField)new ConstantValue(fomsMessageID)));
                                ((ExtendedQuery)fmQuery).Condition = fmConditions;
                                fmQuery.SelectFields.Add(IXRARIX.Entities.FOMS_MESSAGE.siaMessageDate);
                                fmQuery.SelectFields.Add(new Path(new EntityField[] { new EntityReference("IES.FOMS_MESSAGE_TYPE_A"), IXRARIX.Entities.FOMS_MESSAGE_TYPE_A.sipInsuredPolicy }));
                                QueryResult fomsList = fmQuery.Execute();
                                if (fomsList.Count > 0)
                                {
                                    //Если A01 полис
                                    if (fomsList[0] is FOMS_MESSAGE_TYPE_A)
                                    {
                                        // new Guid throws for an id that is not a GUID, and the
                                        // cast throws when the package item is of another type.
                                        // Both end in the catch below, so the next acknowledgement
                                        // is still handled.
                                        FOMS_MESSAGE_TYPE_A fomsMessageTQ = (FOMS_MESSAGE_TYPE_A)registry.Items.Get("IES.FOMS_MESSAGE_TYPE_A", new Guid(fomsMessageID));
                                        // A policy pack at status 3 is moved to status 4 and saved
                                        // at once, outside the queueing process. A pack at any
                                        // other status is left as it is.
                                        if (fomsMessageTQ.PackedPolicyLink != null && fomsMessageTQ.PackedPolicyLink.PolicyPack != null && fomsMessageTQ.PackedPolicyLink.PolicyPack.Status.Value == 3)
                                        {
                                            POLICY_PACK policyPack = fomsMessageTQ.PackedPolicyLink.PolicyPack;
                                            policyPack.Status.Value = 4;
                                            policyPack.Save();
                                        }
                                        PACKED_POLICY_LINK link = fomsMessageTQ.PackedPolicyLink;
                                        // The link may be null here. ApplyConfirmation then writes
                                        // the error text into the TYPE_A message's ResponseInfo
                                        // instead of creating POLICY_ERROR rows.
                                        ApplyConfirmation(link, fomsMessageTQ, ack, isPerm, passTQErrors);
                                    }
                                    //Если ZP пользователь
                                    else if (fomsList[0] is FOMS_MESSAGE_TYPE_ZP)
                                    {
                                        FOMS_MESSAGE_TYPE_ZP fomsMessageZPVU = (FOMS_MESSAGE_TYPE_ZP)registry.Items.Get("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(fomsMessageID));
                                        // The link is read only when the field is assigned.
                                        // Otherwise null is passed, and each error becomes an
                                        // INSURANCE_AFFILATIION row on the message.
                                        PACKED_POLICY_LINK fomsMessageZPVull = fomsMessageZPVU.Fields.Get(IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink).IsAssigned ? fomsMessageZPVU.PackedPolicyLink : null;
                                        ApplyConfirmation(fomsMessageZPVull, fomsMessageZPVU, ack, isPerm, passTQErrors);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Info($"кривой guid0: {fomsMessageID} : {e.ToString()}");
                            }
                        }

                        // Keyed by the message id taken from a ZK1 reference. Each list collects
                        // (identity key, save process) pairs built by BindInsuranceAffiliations.
                        // Several ZK1 answers for the same message therefore share one list, and
                        // repeated affiliations are dropped. The lists are moved into the queueing
                        // process after the ZK1 loop.
                        Dictionary<string, List<Tuple<string, Process>>> joinedProcDictionary = new Dictionary<string, List<Tuple<string, Process>>>();

                        //Обработка ответов ZK1
                        foreach (RSP_ZK1 requestZK1 in ALRITO_PersonErp.RspZk1)
                        {
                            try
                            {
                                // The first 36 characters are taken, the length of a GUID in
                                // hyphenated form. A shorter reference throws and is logged by the
                                // catch below. The dictionary entry is created before the GUID
                                // check, so a non-GUID key only gets an empty list that adds
                                // nothing.
                                string fomsMessageId = requestZK1.Msa.ReferenceIdentificator.Substring(0, 36);
                                List<Tuple<string, Process>> joinedProc;
                                if (!joinedProcDictionary.TryGetValue(fomsMessageId, out joinedProc))
                                {
                                    joinedProc = new List<Tuple<string, Process>>();
                                    joinedProcDictionary[fomsMessageId] = joinedProc;
                                }

                                if (fomsMessageId.IsGuid())
                                {
                                    FOMS_MESSAGE_TYPE_ZP fomsMessageZP = (FOMS_MESSAGE_TYPE_ZP)registry.Items.Get("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(fomsMessageId));
                                    // A policy pack at status 1 is moved to status 2 and saved at
                                    // once. Any other status is left unchanged.
                                    if (fomsMessageZP.PackedPolicyLink != null && fomsMessageZP.PackedPolicyLink.PolicyPack != null && fomsMessageZP.PackedPolicyLink.PolicyPack.Status.Value == 1)
                                    {
                                        POLICY_PACK policyPack = fomsMessageZP.PackedPolicyLink.PolicyPack;
                                        policyPack.Status.Value = 2;
                                        policyPack.Save();
                                    }

                                    PACKED_POLICY_LINK link = fomsMessageZP.Fields.Get(IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink).IsAssigned ? fomsMessageZP.PackedPolicyLink : null;
                                    // With a link, the answer is treated as a search result
                                    // written onto the message and the link. Without one, it
                                    // becomes insurance affiliation rows gathered in the shared
                                    // list for this message id.
                                    if (link != null)
                                    {
                                        ApplyConfirmation(link, fomsMessageZP, requestZK1, isPerm, passTQErrors);
                                        if (!isPerm)
                                        {
                                            // The region code of the company from COMPANY_SETTINGS
                                            // lets ApplySearchResult tell affiliations of other
                                            // regions apart.
                                            ApplySearchResult(link, fomsMessageZP, requestZK1, cs.Company.Region.Code.Value);
                                        }
                                    }
                                    else
                                    {
                                        ApplyConfirmation(link, fomsMessageZP, requestZK1, isPerm, passTQErrors);
                                        if (!isPerm)
                                        {
                                            BindInsuranceAffiliations(fomsMessageZP, requestZK1, joinedProc);
                                            // Only the first SCHET found is kept. The check-status
                                            // update at the end touches that one SCHET.
                                            if (responseSchet == null && fomsMessageZP.SchetZap != null)
                                                responseSchet = fomsMessageZP.SchetZap.Schet;
                                        }
                                    }
                                }
                                else
                                {
                                    Log.Info($"кривой guid1: {requestZK1.Msa.ReferenceIdentificator}");
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Info($"кривой guid2: {requestZK1.Msa.ReferenceIdentificator} : {e.ToString()}");
                            }
                        }

                        // An entry is queued when its key is empty (the "no affiliation" error
                        // row) or when it is the only entry for its message. For keys "", "K1"
                        // only the "" entry is queued. For "K1", "K2" neither is queued, and a
                        // single "K1" is queued.
                        foreach (KeyValuePair<string, List<Tuple<string, Process>>> joinedProc in joinedProcDictionary)
                        {
                            foreach (Tuple<string, Process> proc in joinedProc.Value)
                            {
                                if (proc.Item1 == string.Empty || joinedProc.Value.Count == 1)
                                    passTQErrors.AddSubProcess(proc.Item2);
                            }
                        }

                        // ZK2 answers only record the confirmation code, date and errors on the
                        // message. The message is also kept in fomsMessageA for the type-specific
                        // step at the end.
                        foreach (RSP_ZK2 requestZK2 in ALRITO_PersonErp.RspZk2)
                        {
                            try
                            {
                                if (requestZK2.Msa.ReferenceIdentificator.IsGuid())
                                {
                                    fomsMessageA = (FOMS_MESSAGE)registry.Items.Get("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(requestZK2.Msa.ReferenceIdentificator));
                                    ApplyConfirmation(null, fomsMessageA, requestZK2, isPerm, passTQErrors);
                                }
                                else
                                {
                                    Log.Info($"кривой guid1: {requestZK2.Msa.ReferenceIdentificator}");
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Info($"кривой guid2: {requestZK2.Msa.ReferenceIdentificator} : {e.ToString()}");
                            }
                        }

                        // This loop and the ZK6 loop have no try of their own. An exception here
                        // goes to the outer catch, which also skips the rest of the handling,
                        // including executing the queued process.
                        foreach (RSP_ZK4 requestZK4 in ALRITO_PersonErp.RspZk4)
                        {
                            if (requestZK4.Msa.ReferenceIdentificator.IsGuid())
                            {
                                fomsMessageA = (FOMS_MESSAGE)registry.Items.Get("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(requestZK4.Msa.ReferenceIdentificator));
                                ApplyConfirmation(null, fomsMessageA, requestZK4, isPerm, passTQErrors);
                            }
                            else
                            {
                                Log.Info($"кривой guid01: {requestZK4.Msa.ReferenceIdentificator}");
                            }
                        }

                        // Handled exactly like ZK4: confirmation only, and fomsMessageA ends up as
                        // the last message reached.
                        foreach (RSP_ZK6 requestZK6 in ALRITO_PersonErp.RspZk6)
                        {
                            if (requestZK6.Msa.ReferenceIdentificator.IsGuid())
                            {
                                fomsMessageA = (FOMS_MESSAGE)registry.Items.Get("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(requestZK6.Msa.ReferenceIdentificator));
                                ApplyConfirmation(null, fomsMessageA, requestZK6, isPerm, passTQErrors);
                            }
                            else
                            {
                                Log.Info($"кривой guid01: {requestZK6.Msa.ReferenceIdentificator}");
                            }
                        }

                        // ZK9 answers carry an affiliation history. Outside the regional case it
                        // is stored through BindAffiliationHistory and queued straight into the
                        // process.
                        foreach (RSP_ZK9 requestZK9 in ALRITO_PersonErp.RspZk9)
                        {
                            try
                            {
                                if (requestZK9.Msa.ReferenceIdentificator.IsGuid())
                                {
                                    FOMS_MESSAGE_TYPE_ZP fomsMessageZP = (FOMS_MESSAGE_TYPE_ZP)registry.Items.Get("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(requestZK9.Msa.ReferenceIdentificator));
                                    ApplyConfirmation(null, fomsMessageZP, requestZK9, isPerm, passTQErrors);

                                    if (!isPerm)
                                    {
                                        BindAffiliationHistory(fomsMessageZP, requestZK9, passTQErrors);
                                        if (responseSchet == null && fomsMessageZP.SchetZap != null)
                                            responseSchet = fomsMessageZP.SchetZap.Schet;
                                    }
                                }
                                else
                                {
                                    Log.Info($"кривой guid1: {requestZK9.Msa.ReferenceIdentificator}");
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Info($"кривой guid2: {requestZK9.Msa.ReferenceIdentificator} : {e.ToString()}");
                            }
                        }

                        // One log row is created for each ZKR answer before any work. The finally
                        // block saves it whether or not the answer failed. ErrorText is filled
                        // only when an exception was caught, and the row always gets Processed
                        // false and State 0.
                        foreach (RSP_ZKR rzkr in ALRITO_PersonErp.RspZkr)
                        {
                            LOG_ROW_DATA_BUS fljr = (LOG_ROW_DATA_BUS)EntityFactory.Create("IES.LOG_ROW_DATA_BUS", true);
                            try
                            {
                                if (rzkr.Msa.ReferenceIdentificator.IsGuid())
                                {
                                    FOMS_MESSAGE fomsMessageR = (FOMS_MESSAGE)registry.Items.Get("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(rzkr.Msa.ReferenceIdentificator));
                                    ApplyConfirmation(null, fomsMessageR, rzkr, isPerm, passTQErrors);
                                    if (!isPerm)
                                    {
                                        // Attachments are decoded and loaded only outside the
                                        // regional case. An exception from LoadAttachments lands
                                        // in the catch below and is copied into the log row.
                                        LoadAttachments(rzkr);
                                    }
                                }
                                else
                                {
                                    Log.Info($"кривой guid1: {rzkr.Msa.ReferenceIdentificator}");
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Write($"кривой guid2: {rzkr.Msa.ReferenceIdentificator} : {e.ToString()}", "FOMS_HL7_ZPR_Process", LogLevel.Error);
                                fljr.ErrorText.Value = e.Message;
                            }
                            finally
                            {
                                fljr.Processed.Value = false;
                                fljr.State.Value = 0;
                                fljr.StartTime.Value = DateTime.UtcNow;
                                fljr.EndTime.Value = DateTime.Now;
                                fljr.ProcessName.Value = "FOMS_HL7_ZPR_Process";
                                fljr.Save();
                            }
                        }

                        //Обработка ошибок
                        try
                        {
                            // Each message of the package without a response date for the current
                            // side gets today's date, including messages that got no answer at
                            // all. While no SCHET is known yet, ZP messages of type 5 or 11 are
                            // loaded to reach one through SchetZap.
                            foreach (FOMS_MESSAGE fomsMessage in registry.FomsMessages)
                            {
                                if (!fomsMessage.RegionalResponseDate.HasValue && isPerm)
                                    fomsMessage.RegionalResponseDate.Value = DateTime.Today;
                                if (!fomsMessage.FederalResponseDate.HasValue && !isPerm)
                                    fomsMessage.FederalResponseDate.Value = DateTime.Today;
                                if (responseSchet == null && fomsMessage is FOMS_MESSAGE_TYPE_ZP && (fomsMessage.MessageType.Value == 5 || fomsMessage.MessageType.Value == 11))
                                {
                                    FOMS_MESSAGE_TYPE_ZP letsgo = (FOMS_MESSAGE_TYPE_ZP)fomsMessage;
                                    // The load path names only SchetZap and its Schet, so Load
                                    // fetches just what the next line reads. The result may still
                                    // be null when the message has no SchetZap.
                                    letsgo.SetLoadSelector(new PathSelector());
                                    letsgo.LoadFields.Add(new Path(new EntityField[] { IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet }));
                                    letsgo.Load();
                                    responseSchet = letsgo.SchetZap != null ? letsgo.SchetZap.Schet : null;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Write(e.ToString(), "TimeSetError", LogLevel.Error);
                        }

                        //Запись информации о времени ожидания базового ответа и завершения обработки счета-R
                        try
                        {
                            // The SCHET status step runs only for the federal side. Its status
                            // field is loaded first so the check compares the stored value. The
                            // value is set to 2 unless it is already 1, and the save is queued.
                            if (!isPerm)
                            {
                                if (responseSchet != null)
                                {
                                    if (responseSchet is MTR_SCHET_LPU)
                                    {
                                        MTR_SCHET_LPU rschetlpu = (MTR_SCHET_LPU)responseSchet;
                                        rschetlpu.LoadFields.Add(IXRARIX.Entities.MTR_SCHET_LPU.sichALRITOCheckStatus);
                                        rschetlpu.Load();
                                        if (rschetlpu.AlritoCheckStatus.IsNull || rschetlpu.AlritoCheckStatus.Value != 1)
                                        {
                                            rschetlpu.AlritoCheckStatus.Value = 2;
                                            passTQErrors.AddSubProcess(rschetlpu.AsProcess());
                                        }
                                    }
                                    else if (responseSchet is OMS_SCHET)
                                    {
                                        OMS_SCHET rschetoms = (OMS_SCHET)responseSchet;
                                        rschetoms.LoadFields.Add(IXRARIX.Entities.OMS_SCHET.sichALRITOCheckStatusOMS);
                                        rschetoms.Load();
                                        if (rschetoms.AlritoCheckStatusOms.IsNull || rschetoms.AlritoCheckStatusOms.Value != 1)
                                        {
                                            rschetoms.AlritoCheckStatusOms.Value = 2;
                                            passTQErrors.AddSubProcess(rschetoms.AsProcess());
                                        }
                                    }
                                }

                                // Message types 6, 7, 8 and 10 each add the matching process of
                                // the last ZK2/ZK4/ZK6 message. Any other type adds nothing.
                                if (fomsMessageA != null)
                                {
                                    switch (fomsMessageA.MessageType.Value)
                                    {
                                        case 6:
                                            passTQErrors.AddSubProcess(((FOMS_MESSAGE_TYPE_ZP)fomsMessageA).Type6Process);
                                            break;
                                        case 7:
                                            passTQErrors.AddSubProcess(((FOMS_MESSAGE_TYPE_ZP)fomsMessageA).Type7Process);
                                            break;
                                        case 8:
                                            passTQErrors.AddSubProcess(((FOMS_MESSAGE_TYPE_ZP)fomsMessageA).Type8Process);
                                            break;
                                        case 10:
                                            passTQErrors.AddSubProcess(((FOMS_MESSAGE_TYPE_ZP)fomsMessageA).Type10Process);
                                            break;
                                    }
                                }
                            }
                            // All queued subprocesses run here in both the regional and federal
                            // cases. An exception earlier in this try skips this call and is
                            // logged under "AfterLoadProcessingError: ".
                            passTQErrors.Execute();
                        }
                        catch (Exception e)
                        {
                            Log.Write(e.ToString(), "AfterLoadProcessingError: ", LogLevel.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(e.ToString(), "RespProcessError: ", LogLevel.Error);
            }     
        }

        /// <summary>
        /// Подготавливает подтверждение на пакет ответов, полученный от ТФОМС 
        /// </summary>
        /// <param name="erp"> ФФОМС ответ </param>
        /// <param name="input"> Файл приема УЭК</param>
        /// <param name="outDir"> Каталог для записи файла</param>
        /// <returns> объект для записи в БД</returns>
        private MESSAGE_PACK_UPRAK1_FILE PrepareFirstAnswer(PersonErp erp, FileInfo input, string outDir)
        {
            // A package is looked up by the package id from the BHS header. Exactly one match
            // means the same package is being handled again, and its earlier data is removed
            // first.
            var query = new EntityQuery("IES.FOMS_MESSAGE_PACK");
            ConditionGroup packConditions = new ConditionGroup();
            packConditions.Add(new BinaryCondition((EntityField)new Path((PathOperand)IXRARIX.Entities.FOMS_MESSAGE_PACK.siaFomsMessagePackID), (EntityField)new ConstantValue(erp.BeginPacket.Identificator)));
            ((ExtendedQuery)query).Condition = packConditions;
            var recordset = query.Execute();
            //Если пришла выгрузка 2-го раунда
            if (recordset.Count == 1)
            {
                // All UEC messages of the earlier package are deleted, followed by its UPRMES,
                // UPRAK1 and UPRAK2 file rows and the package itself. Each file query is indexed
                // at [0], so each file must exist, or the exception leaves this method and the
                // caller.
                var query1 = new EntityQuery("IES.FOMS_UEC_MESSAGE");
                ((ExtendedQuery)query1).Condition = new BinaryCondition((EntityField)new Path((PathOperand)IXRARIX.Entities.FOMS_MESSAGE.sipFomsMessagePack), (EntityField)new ConstantValue(erp.BeginPacket.Identificator));
                foreach (FOMS_UEC_MESSAGE fumsg in query1.Execute())
                    fumsg.Delete();
                //Очищаем специфичные для пакета сегменты
                var query2 = new EntityQuery("IES.MESSAGE_PACK_UPRMES_FILE");
                ((ExtendedQuery)query2).Condition = new BinaryCondition((EntityField)new Path((PathOperand)IXRARIX.Entities.MESSAGE_PACK_UPRMES_FILE.sipFomsMessagePack), (EntityField)new ConstantValue(erp.BeginPacket.Identificator));
                query2.Execute()[0].Delete();
                var query3 = new EntityQuery("IES.MESSAGE_PACK_UPRAK1_FILE");
                ((ExtendedQuery)query3).Condition = new BinaryCondition((EntityField)new Path((PathOperand)IXRARIX.Entities.MESSAGE_PACK_UPRAK1_FILE.sipFomsMessagePack), (EntityField)new ConstantValue(erp.BeginPacket.Identificator));
                query3.Execute()[0].Delete();
                var query4 = new EntityQuery("IES.MESSAGE_PACK_UPRAK2_FILE");
                ((ExtendedQuery)query4).Condition = new BinaryCondition((EntityField)new Path((PathOperand)IXRARIX.Entities.MESSAGE_PACK_UPRAK2_FILE.sipFomsMessagePack), (EntityField)new ConstantValue(erp.BeginPacket.Identificator));
                query4.Execute()[0].Delete();
                
                ((FOMS_MESSAGE_PACK)recordset[0]).Delete();
            }     
            // Stays null. It is returned only when the packet identifier is missing and no
            // fallback name exists.
            MESSAGE_PACK_UPRAK1_FILE registryForERP = null;
            Log.Info("Подготовка первого ответа:");
            PersonErp erptr = new PersonErp();
            // The input file name without its extension is the base name of the output file
            // ("X.xml" gives "X.uecak1"). It is also the fallback packet identifier.
            var str = System.IO.Path.GetFileNameWithoutExtension(input.Name);
            erptr.Initialize();
            erptr.BeginPacket.Initialize();
            // A missing BHS.11 still lets the package through. The file name is written into the
            // input object as its identifier, so PrepareSecondAnswer sees it too. An AE
            // acknowledgement with a BHS error refers to the file name.
            if (erp.BeginPacket.Identificator == null)
            {
                Ack ack = new Ack();
                ERR err = new ERR();
                if (str != null)
                {
                    erp.BeginPacket.Identificator = str;
                    ack.Msa.CodeConfirm = "AE";
                    ack.Msa.ReferenceIdentificator = str;
                    err.ErrorPosition.SegmentName = "BHS";
                    err.ErrorPosition.SegmentId = "0";
                    err.ErrorCodeHl7.ErrorCode = "100";
                    err.LevelSeriously = "I";
                    err.ErrorCodeApp.MessageCode = "0";
                    err.ErrorCodeApp.MessageDescription = "Не запонено поле BHS.11";
                    ack.ErrList.Add(err);
                }
                else
                {
                    Log.Info("Отсутствует идентификатор BHS.11");
                    return registryForERP;
                }
                erptr.AckList.Add(ack);
            }
            // Both the identifier and the reference identifier of the answer header repeat the
            // input packet id.
            erptr.BeginPacket.Identificator = erp.BeginPacket.Identificator;
            erptr.BeginPacket.ReferenceIdentificator = erp.BeginPacket.Identificator;
            // A 1-based position of the message in the package, used in error positions and in the
            // fallback reference.
            int Ints = 0;
            foreach (ZPI_ZU2 zpi_zu2 in erp.ZpiZu2)
            {
                Ints++;
                Ack ack = new Ack();
                ERR err = new ERR();
                ack.Msh.Initialize(ack);
                // With MSH.10 missing, the reference becomes "*" + packet id + "*" + position. For
                // packet "P1" and the third message it is "*P1*3".
                if (zpi_zu2.Msh.Identificator == null)
                {
                    ack.Msa.CodeConfirm = "CE";
                    ack.Msa.ReferenceIdentificator = "*" + erp.BeginPacket.Identificator + "*" + Ints.ToString();
                    err.ErrorPosition.SegmentName = "MSH";
                    err.ErrorPosition.SegmentId = Ints.ToString();
                    err.ErrorCodeHl7.ErrorCode = "101";
                    err.LevelSeriously = "E";
                    err.ErrorCodeApp.MessageCode = "1";
                    err.ErrorCodeApp.MessageDescription = "Не запонено поле MSH.10";
                    ack.ErrList.Add(err);
                }
                // The first PID identifier must exist. An empty list throws here, and nothing in
                // this method catches it.
                if (zpi_zu2.Zza.Pid.IdentificatorsList[0].identificator == null)
                { 
                    ack.Msa.CodeConfirm = "CE";
                    ack.Msa.ReferenceIdentificator = zpi_zu2.Msh.Identificator;
                    err.ErrorPosition.SegmentName = "PID";
                    err.ErrorPosition.SegmentId = Ints.ToString();
                    err.ErrorCodeHl7.ErrorCode = "101";
                    err.LevelSeriously = "E";
                    err.ErrorCodeApp.MessageCode = "2";
                    err.ErrorCodeApp.MessageDescription = "Не запонено поле PID.3 CX.1";
                    ack.ErrList.Add(err);
                }
                if (zpi_zu2.Zza.In1.InsuranceSerNum == null)
                {
                    ack.Msa.CodeConfirm = "CE";
                    ack.Msa.ReferenceIdentificator = zpi_zu2.Msh.Identificator;
                    err.ErrorPosition.SegmentName = "IN1";
                    err.ErrorPosition.SegmentId = Ints.ToString();
                    err.ErrorCodeHl7.ErrorCode = "101";
                    err.LevelSeriously = "E";
                    err.ErrorCodeApp.MessageCode = "3";
                    err.ErrorCodeApp.MessageDescription = "Не запонено поле IN1.36";
                    ack.ErrList.Add(err);
                }            
                if (zpi_zu2.Zza.In1.StateUEC == null)
                {
                    ack.Msa.CodeConfirm = "CE";
                    ack.Msa.ReferenceIdentificator = zpi_zu2.Msh.Identificator;
                    err.ErrorPosition.SegmentName = "IN1";
                    err.ErrorPosition.SegmentId = Ints.ToString();
                    err.ErrorCodeHl7.ErrorCode = "101";
                    err.LevelSeriously = "E";
                    err.ErrorCodeApp.MessageCode = "4";
                    err.ErrorCodeApp.MessageDescription = "Не запонено поле IN1.45";
                    ack.ErrList.Add(err);
                }
                // CA is set only when no check failed. Otherwise the code stays CE and the
                // reference holds the value from the last failing check.
                if (ack.ErrList.Count == 0)
                {
                    ack.Msa.CodeConfirm = "CA";
                    ack.Msa.ReferenceIdentificator = zpi_zu2.Msh.Identificator;
                }
                erptr.AckList.Add(ack);
            }

            MESSAGE_PACK_UPRAK1_FILE readyForERP = null;

            Log.Info("все сообщения обработаны;");
            // The count is the number of acknowledgements, including the extra BHS acknowledgement
            // when the packet id was missing.
            erptr.EndPacket.CountMessages = erptr.AckList.Count.ToString();
            try
            {
                string temp = null;
                Log.Info("создание пакетного файла;");
                // CreateFileEntity returns the file entity and passes the file text back through
                // temp. When the result is not a MESSAGE_PACK_UPRAK1_FILE, the "as" gives null.
                // The next line then throws and ends in the catch.
                readyForERP = erptr.CreateFileEntity("IES.MESSAGE_PACK_UPRAK1_FILE", ref temp) as MESSAGE_PACK_UPRAK1_FILE;
                readyForERP.FileName.Value = str + ".uecak1";
                var bd = System.IO.Path.Combine(outDir, str + ".uecak1");
                Log.Info(string.Format("", bd));
                // The text is written in code page 1251 and read back, so Content holds exactly
                // the bytes written to the output directory.
                File.WriteAllText(bd, temp, Encoding.GetEncoding(1251));
                var bytes = File.ReadAllBytes(bd);
                readyForERP.Content.Value = bytes;
                Log.Info("запись пакетного файла произведена!");
            }
            catch (Exception e)
            {
                Log.Write(e.ToString(), "ошибка создания пакетного файла!", LogLevel.Error);
                // Any failure while building or writing the file returns null. The caller then
                // logs the failure and sets the process result to false.
                return null;
            }
            return readyForERP;
        }
        /// <summary>
        /// Подготавливает второе подтверждение на пакет ответов, полученный от ТФОМС 
        /// </summary>
        /// <param name="erp"> ФФОМС ответ </param>
        /// <param name="export1file"> Файл приема УЭК</param>
        /// <param name = "_out"> таргет диреткория</param>
        /// <returns> объект для записи в БД</returns>
        private object PrepareSecondAnswer(PersonErp erp, MESSAGE_PACK_UPRMES_FILE uprmesFile, MESSAGE_PACK_UPRAK1_FILE prevFile, FileInfo export1file, string _out)
        {
            Log.Info("Подготовка второго ответа:");
            // The same file-name base as the first answer names the ".uecak2" output.
            var str = System.IO.Path.GetFileNameWithoutExtension(export1file.Name);
            PersonErp erptr = new PersonErp();
            FOMS_MESSAGE_PACK fmp = new FOMS_MESSAGE_PACK();
            DateTime CheckedDate = DateTime.Now;
            erptr.Initialize();
            erptr.BeginPacket.Initialize();
            erptr.BeginPacket.Identificator = erp.BeginPacket.Identificator;
            erptr.BeginPacket.ReferenceIdentificator = erp.BeginPacket.Identificator;
            //Обработка строк подтверждения
            fmp = (FOMS_MESSAGE_PACK)EntityLoader.Load("IES.FOMS_MESSAGE_PACK", new Guid(erp.BeginPacket.Identificator));
            fmp.SetUprmesFile(uprmesFile);
            fmp.SetUprak1File(prevFile);
            fmp.BeginEdit();
            // Only the date part is kept as the check date. The full time goes into each message's
            // MessageDateTime below.
            fmp.CheckDate.Value = CheckedDate.Date;
            int i = 0;
            foreach (ZPI_ZU2 ack in erp.ZpiZu2)
            {
                Ack newAck = new Ack();
                ERR err = new ERR();
                newAck.Msh.Initialize(newAck);
                i++;
                // A message without MSH.10 gets a CE acknowledgement with the "*packet*position"
                // reference. It gets no FOMS_UEC_MESSAGE row.
                if (ack.Msh.Identificator == null)
                {
                    Log.Info(string.Format("Не запонено поле MSH.10. *{0}*{1} ", erp.BeginPacket.Identificator, i.ToString()));
                    newAck.Msa.CodeConfirm = "CE";
                    newAck.Msa.ReferenceIdentificator = "*" + erp.BeginPacket.Identificator + "*" + i.ToString();
                    err.ErrorPosition.SegmentName = "MSH";
                    err.ErrorPosition.SegmentId = i.ToString();
                    err.ErrorCodeHl7.ErrorCode = "101";
                    err.LevelSeriously = "E";
                    err.ErrorCodeApp.MessageCode = "1";
                    err.ErrorCodeApp.MessageDescription = "Не запонено поле MSH.10";
                    newAck.ErrList.Add(err);
                    erptr.AckList.Add(newAck);
                    continue;
                }
                // A message whose id is already stored as a FOMS_UEC_MESSAGE is skipped
                // completely. It is not updated and gets no acknowledgement in the second file.
                var fomss = new EntityQuery("IES.FOMS_UEC_MESSAGE");
                ((ExtendedQuery)fomss).Condition = new BinaryCondition((EntityField)new Path((PathOperand)IXRARIX.Entities.FOMS_MESSAGE.siaFomsMessageID), (EntityField)new ConstantValue(ack.Msh.Identificator));
                if (fomss.Execute().Count == 0)
                {
                    // The message row comes from the package items under the message GUID and is
                    // tied back to the package. A message id that is not a GUID throws here
                    // without a catch.
                    FOMS_UEC_MESSAGE fom = (FOMS_UEC_MESSAGE)fmp.Items.Get("IES.FOMS_UEC_MESSAGE", new Guid(ack.Msh.Identificator));
                    fom.BeginEdit();
                    fom.MessageDate.Value = CheckedDate.Date;
                    fom.MessageDateTime.Value = CheckedDate;
                    fom.MessageType.Value = 13;
                    fom.SetFomsMessagePack((FOMS_MESSAGE_PACK)fmp.GetReference(null));
                    // The first PID identifier supplies both the ENP searched for and the
                    // territory code stored on the row.
                    Identificators tpi = ack.Zza.Pid.IdentificatorsList[0];
                    var enp = tpi.identificator;
                    var insuredQuery = new EntityQuery("IES.INSURED");
                    ConditionGroup insuredConditions = new ConditionGroup();
                    insuredConditions.Add(new BinaryCondition((EntityField)new Path((PathOperand)IXRARIX.Entities.INSURED.siaENP), (EntityField)new ConstantValue(enp)));
                    ((ExtendedQuery)insuredQuery).Condition = insuredConditions;
                    // Only the UEC number and UEC status of the insured are selected, because
                    // those are the only fields changed below.
                    insuredQuery.SetSelector(new PathSelector((PathOperand)IXRARIX.Entities.INSURED.siaUEC));
                    insuredQuery.SelectFields.Add(IXRARIX.Entities.INSURED.siaUECStatus);
                    QueryResult listInsurance = insuredQuery.Execute();
                    fom.Enp.Value = tpi.identificator;
                    fom.TerritoryCode.Value = tpi.enp.CodeTfoms;
                    fom.CompanyId.Value = ack.Zza.In1.CompanyId.Id;
                    fom.CompanyIdType.Value = ack.Zza.In1.CompanyId.CompanyIdType;
                    DateTime resDateTime;
                    // Dates are parsed with the current culture. An unparsable or missing date
                    // leaves the field unset instead of failing the message.
                    if (DateTime.TryParse(ack.Zza.In1.DateBeginInsurence, out resDateTime))
                        fom.DateBegin.Value = resDateTime;
                    if (DateTime.TryParse(ack.Zza.In1.DateEndInsurence, out resDateTime))
                        fom.DateEnd.Value = resDateTime;
                    fom.RegionCode.Value = ack.Zza.In1.CodeOfRegion;
                    fom.UecNumber.Value = ack.Zza.In1.InsuranceSerNum;
                    fom.UecStatus.Value = ack.Zza.In1.StateUEC;
                    //Если ЗЛ найдено однозначно:
                    if (listInsurance.Count == 1)
                    {
                        INSURED cachedProps = (INSURED)listInsurance[0];
                        if (ack.Zza.In1.InsuranceSerNum != null && ack.Zza.In1.StateUEC != null)
                        {
                            cachedProps.Uec.Value = ack.Zza.In1.InsuranceSerNum;
                            cachedProps.UecStatus.Value = ack.Zza.In1.StateUEC;
                            fom.SetInsured(cachedProps);
                            newAck.Msa.CodeConfirm = "AA";
                        }
                        else
                        {
                            fom.ErrorText.Value = "Ошибка! Не куазан УЭК или статус УЭК";
                            newAck.Msa.CodeConfirm = "AR";
                            err.ErrorPosition.SegmentName = "IN1";
                            err.ErrorPosition.SegmentId = i.ToString();
                            err.ErrorCodeHl7.ErrorCode = "101";
                            err.LevelSeriously = "E";
                            err.ErrorCodeApp.MessageCode = "2";
                            err.ErrorCodeApp.MessageDescription = "Не запонены поля IN1.36 или IN1.45";
                            newAck.ErrList.Add(err);
                        }
                        
                    }
                    // No match gives AR with error code 204 and the searched ENP in both texts.
                    // The insured is not linked.
                    if (listInsurance.Count == 0)
                    {
                        fom.ErrorText.Value = "Не найден ЕНП застрахованного лица. Значение ЕНП: " + tpi.identificator;
                        newAck.Msa.CodeConfirm = "AR";
                        err.ErrorCodeHl7.ErrorCode = "204";
                        err.LevelSeriously = "E";
                        err.ErrorCodeApp.MessageCode = "3";
                        err.ErrorCodeApp.MessageDescription = "В базе не найден ЕНП с указанным значением: " + tpi.identificator;
                        newAck.ErrList.Add(err);
                    }
                    // Several matches give AR with error code 205, because the person cannot be
                    // picked. The insured is not linked.
                    if (listInsurance.Count > 1)
                    {
                        fom.ErrorText.Value = "Найдено больше одного ЕНП с номерном " + tpi.identificator + " в БД.";
                        newAck.Msa.CodeConfirm = "AR";
                        err.ErrorCodeHl7.ErrorCode = "205";
                        err.LevelSeriously = "E";
                        err.ErrorCodeApp.MessageCode = "4";
                        err.ErrorCodeApp.MessageDescription = "Найдено больше одного ЕНП с номерном " + tpi.identificator + " в БД.";
                        newAck.ErrList.Add(err);
                    }
                    // The acknowledgement's own id and its reference both equal the incoming
                    // message id.
                    newAck.Msh.Identificator = ack.Msh.Identificator;
                    newAck.Msa.ReferenceIdentificator = ack.Msh.Identificator;
                    erptr.AckList.Add(newAck);
                    // Each message row is saved inside the loop. The rows stay saved even when
                    // building the UPRAK2 file or saving the package fails later.
                    fom.Save();
                }
            }
            erptr.EndPacket.CountMessages = erptr.AckList.Count.ToString();
            string temp = null;
            try
            {
                // A failure to build the UPRAK2 file returns false before the package is saved.
                fmp.SetUprak2File(erptr.CreateFileEntity("IES.MESSAGE_PACK_UPRAK2_FILE", ref temp) as MESSAGE_PACK_UPRAK2_FILE);
            }
            catch (Exception e)
            {
                Log.Write(e.ToString(), "ошибка создания пакетного файла!", LogLevel.Error);
                return false;
            }
            fmp.Uprak2File.FileName.Value = str + ".uecak2";
            var path0 = System.IO.Path.Combine(_out, str + ".uecak2");
            // Written in code page 1251 and read back, like the first answer, so the stored
            // content matches the file on disk.
            File.WriteAllText(path0, temp, Encoding.GetEncoding(1251));
            var bytes = File.ReadAllBytes(path0);
            fmp.Uprak2File.Content.Value = bytes;
            try
            {
                // The package with its three attached files is saved last. A failure is logged and
                // returns false.
                fmp.Save();
            }
            catch (Exception e)
            {
                Log.Write(e.ToString(), "Error fmp.Save()!", LogLevel.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Обрабатывает строки подтвеждения ТФОМС при обработке The Query
        /// </summary>
        /// <param name="link">Заявка ТФОМС</param>
        /// <param name="q_ZP1">для какого сообщения ТФОМСу: FOMS_MESSAGE_TYPE_ZP или FOMS_MESSAGE_TYPE_A</param>
        /// <param name="ack">Строка подтверждения</param>
        /// <param name="pr">процесс в который передаем ошибки</param>
        /// <param name="isPerm">исходящее сообщение ZPI_ZU2 или ZP1</param>
        private void ApplyConfirmation(PACKED_POLICY_LINK link, FOMS_MESSAGE q_ZP1, BaseAnswerMessageTemplate ack, bool isPerm, Process pr)
        {
            // The confirmation code and creation time are always written onto the message, on the
            // regional or the federal side. Errors are then turned into entities according to what
            // is available: a link, a ZP message or an A message. Nothing is saved directly; each
            // change is queued in pr.
            string hl7CodeConfirm = ack.Msa.CodeConfirm;
            
            // The format needs a literal "T" between date and time, then a literal "Z" followed by
            // an offset such as "+03:00". A bare trailing "Z" without an offset, or any other
            // shape, does not match and falls back to today's date.
            if (!DateTime.TryParseExact(ack.Msh.DateTimeCreation, "yyyy-MM-dd\\THH:mm:ss\\Zzzz", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime createDate))
                createDate = DateTime.Today;

            if (isPerm)
            {
                q_ZP1.RegionalConfirmCode.Value = hl7CodeConfirm;
                q_ZP1.RegionalResponseDate.Value = createDate;
            }
            else
            {
                q_ZP1.FederalConfirmCode.Value = hl7CodeConfirm;
                q_ZP1.FederalResponseDate.Value = createDate;
            }

            //обработка TQErrors. Формируем ошибки
            if (ack.ErrList.Count > 0)
            {
                foreach (ERR ErrLoop in ack.ErrList)
                {
                    if (link != null)
                    {
                        POLICY_ERROR policyError = (POLICY_ERROR)link.PolicyErrors.AddNew();

                        // Levels "F" and "E" give ErrorLevel 0. Every other level, including null,
                        // gives 1.
                        if (ErrLoop.LevelSeriously == "F" || ErrLoop.LevelSeriously == "E")
                            policyError.ErrorLevel.Value = 0;
                        else
                            policyError.ErrorLevel.Value = 1;

                        StringBuilder builder = new StringBuilder();

                        // The text has up to three lines: "Ошибка в \"<position>\"", then "<Oid>
                        // >> <description>" when the application code exists, then "<table code>
                        // >> <description>" when the HL7 code exists.
                        builder.AppendLine(string.Format("Ошибка в \"{0}\"", ErrLoop.ErrorPosition));
                        if (ErrLoop.ErrorCodeApp != null)
                            builder.AppendLine(string.Format("{0} >> {1}", ErrLoop.ErrorCodeApp.Oid, ErrLoop.ErrorCodeApp.MessageDescription));
                        if (ErrLoop.ErrorCodeHl7 != null)
                            builder.AppendLine(string.Format("{0} >> {1}", ErrLoop.ErrorCodeHl7.TableCode, ErrLoop.ErrorCodeHl7.ErrorDescription));

                        policyError.ErrorText.Value = builder.ToString();
                        policyError.ErrorDate.Value = createDate;

                        // Each error row is queued separately. The link itself is not saved here.
                        pr.AddSubProcess(policyError.AsProcess());
                    }
                    else if (q_ZP1 is FOMS_MESSAGE_TYPE_ZP)
                    {
                        FOMS_MESSAGE_TYPE_ZP fomsMessageZP = (FOMS_MESSAGE_TYPE_ZP)q_ZP1;
                        
                        // Each ERR adds its own affiliation row, which holds only the error text
                        // and the response date.
                        INSURANCE_AFFILATIION affNewError = (INSURANCE_AFFILATIION)fomsMessageZP.InsuranceAffiliations.AddNew();
                        
                        StringBuilder builder = new StringBuilder();

                        builder.AppendLine(string.Format("Ошибка в \"{0}\"", ErrLoop.ErrorPosition));
                        if (ErrLoop.ErrorCodeApp != null)
                            builder.AppendLine(string.Format("{0} >> {1}", ErrLoop.ErrorCodeApp.Oid, ErrLoop.ErrorCodeApp.MessageDescription));
                        if (ErrLoop.ErrorCodeHl7 != null)
                            builder.AppendLine(string.Format("{0} >> {1}", ErrLoop.ErrorCodeHl7.TableCode, ErrLoop.ErrorCodeHl7.ErrorDescription));

                        affNewError.ErrorText.Value = builder.ToString();
                        affNewError.ResponseDate.Value = createDate;
                        
                        // The error row is also tied to the message's SchetZap when there is one,
                        // so the error is attached to the SCHET entry too.
                        if (fomsMessageZP.SchetZap != null)
                        {
                            //Привязка ошибки к счету
                            affNewError.SetSchetZap((SCHET_ZAP)fomsMessageZP.SchetZap.GetReference(null));
                        }                   
                        pr.AddSubProcess(affNewError.AsProcess());                       
                    }
                    else if(q_ZP1 is FOMS_MESSAGE_TYPE_A)
                    {
                        StringBuilder builder = new StringBuilder();

                        builder.AppendLine(string.Format("Ошибка в \"{0}\"", ErrLoop.ErrorPosition));
                        if (ErrLoop.ErrorCodeApp != null)
                            builder.AppendLine(string.Format("{0} >> {1}", ErrLoop.ErrorCodeApp.Oid, ErrLoop.ErrorCodeApp.MessageDescription));
                        if (ErrLoop.ErrorCodeHl7 != null)
                            builder.AppendLine(string.Format("{0} >> {1}", ErrLoop.ErrorCodeHl7.TableCode, ErrLoop.ErrorCodeHl7.ErrorDescription));

                        ((FOMS_MESSAGE_TYPE_A)q_ZP1).ResponseInfo.Value = builder.ToString();
                        pr.AddSubProcess(((FOMS_MESSAGE_TYPE_A)q_ZP1).AsProcess());
                    }
                }
            }                
        }

        /// <summary>
        /// Записывает сведения из ответа ТФОМС в сообщение ZP1
        /// </summary>
        /// <param name="link">Заявка ТФОМС</param>
        /// <param name="q_ZP1">сообщение ZP1, на которое получен ответ</param>
        /// <param name="d">RSP_ZK1 или RSP_ZK9</param>
        /// <param name="region">код своей страховой компании из COMPANY_SETTINGS</param>
        private void ApplySearchResult(PACKED_POLICY_LINK link, FOMS_MESSAGE_TYPE_ZP q_ZP1, object d, string region)
        {
            // The text is collected for every query response and then written to ResponseInfo in
            // one go. It replaces whatever the message held before.
            StringBuilder builder = new StringBuilder();
            if (d is RSP_ZK1)
            {
                RSP_ZK1 fromtfoms = (RSP_ZK1)d;
                foreach (QueryResponse_ZP1 qr in fromtfoms.QueryResponseList)
                {
                    builder.AppendFormat("[QRI.1: {0}]", qr.Qri.Confidence);
                    StringBuilder qri2 = new StringBuilder();
                    // The QRI.2 codes are joined with ';' and no trailing separator: ["A","B","C"]
                    // gives "A;B;C".
                    for (int i = 0; i < qr.Qri.CodeCompareList.Count; i++)
                    {
                        qri2.Append(qr.Qri.CodeCompareList[i]);
                        if (qr.Qri.CodeCompareList.Count > i + 1)
                            qri2.Append(";");
                    }
                    builder.AppendFormat("    [QRI.2: {0}]", qri2);
                    if (qr.In1List.Count > 0)
                    {
                        // Only the first IN1 of each response is shown and checked. Any further
                        // IN1 segments are ignored.
                        builder.AppendFormat("    [IN1: [IN1.1: {0}] [IN1.3: {1}] [IN1.12: {2}] [IN1.13: {3}] [IN1.15: {4}] [IN1.36: {5}]]", qr.In1List[0].Id, qr.In1List[0].CompanyId.Id, qr.In1List[0].DateBeginInsurence, qr.In1List[0].DateEndInsurence, qr.In1List[0].CodeOfRegion, qr.In1List[0].InsuranceSerNum);
                        // The checks below apply only when QRI.1 equals "Д". With 'В' and a region
                        // different from our own, an end date earlier than today adds a level 0
                        // POLICY_ERROR to the link. A missing or unparsable end date counts as
                        // DateTime.MaxValue, so no error is added.
                        if (qr.Qri.Confidence == "Д")
                        {
                            if (qr.In1List[0].InsuranceType.Equals('В'))
                            {
                                if (qr.In1List[0].CodeOfRegion != region)
                                {
                                    if (!DateTime.TryParseExact(qr.In1List[0].DateEndInsurence, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime endDate))
                                        endDate = DateTime.MaxValue;
                                    if (DateTime.Today > endDate)
                                    {
                                        // The error is added to the link's collection but not
                                        // queued in any process here. The caller only calls this
                                        // method with a non-null link.
                                        POLICY_ERROR policyError = (POLICY_ERROR)link.PolicyErrors.AddNew();
                                        policyError.ErrorLevel.Value = 0;
                                        policyError.ErrorText.Value = string.Format("Застрахованный имеет временное свидетельство в другом регионе(код региона: {0}).", qr.In1List[0].CodeOfRegion);
                                    }
                                }
                            }
                            else if (qr.In1List[0].InsuranceType.Equals('П'))
                            {
                                // With 'П', the insured's ENP is replaced by the first identifier
                                // of type "NI". The break stops at that first one.
                                foreach (Identificators ident in qr.Pid.IdentificatorsList)
                                {
                                    if (ident.identificatorType == "NI")
                                    {
                                        q_ZP1.InsuredPolicy.Insured.Enp.Value = ident.identificator;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Each query response ends its own line in the text.
                    builder.AppendLine();
                }
            }
            // For ZK9 data, the ENP is taken from the first "NI" identifier of each response. One
            // IN1 summary line is added per registration, or an empty line when a registration has
            // no IN1.
            if (d is RSP_ZK9)
            {
                foreach (QueryResponse_ZK9 qr in ((RSP_ZK9)d).QueryResponseList)
                {
                    foreach (Identificators ident in qr.Pid.IdentificatorsList)
                    {
                        if (ident.identificatorType == "NI")
                        {
                            q_ZP1.InsuredPolicy.Insured.Enp.Value = ident.identificator;
                            break;
                        }
                    }
                    foreach (Registration_ZK8 reg in qr.RegistrationList)
                    {
                        if (reg.In1List.Count > 0)
                        {
                            builder.AppendFormat("    [IN1: [IN1.1: {0}] [IN1.3: {1}] [IN1.12: {2}] [IN1.13: {3}] [IN1.15: {4}] [IN1.36: {5}]]", reg.In1List[0].Id, reg.In1List[0].CompanyId.Id, reg.In1List[0].DateBeginInsurence, reg.In1List[0].DateEndInsurence, reg.In1List[0].CodeOfRegion, reg.In1List[0].InsuranceSerNum);
                        }
                        builder.AppendLine();
                    }
                }
            }
            // ResponseInfo is set even when nothing was appended, which leaves it as an empty
            // string.
            q_ZP1.ResponseInfo.Value = builder.ToString();
        }

        /// <summary>
        /// Привязка ответов на ZP1 (PsPosSch запрос) к страховой принадлежности
        /// </summary>
        /// <param name="fomsMessageZP"> наш ZP1, на который данный ответ от ТФОМС(PsPosSch)</param>
        /// <param name="fromtfoms"> ответ от ТФОМС (PsPosSch) </param>
        /// <param name="joinedProc">уже сформированные страховые принадлежности по этому сообщению</param>
        private void BindInsuranceAffiliations(FOMS_MESSAGE_TYPE_ZP fomsMessageZP, RSP_ZK1 fromtfoms, List<Tuple<string, Process>> joinedProc)
        {
            // Each query response yields at most one affiliation. It is added to the shared list
            // for this message only when its identity key is new. An empty response list yields
            // the single "no affiliation" error row instead.
            if (fromtfoms.QueryResponseList.Count > 0)
            {
                foreach (QueryResponse_ZP1 responseQR in fromtfoms.QueryResponseList)
                {
                    try
                    {
                        INSURANCE_AFFILATIION insuranceAffilationNEW = (INSURANCE_AFFILATIION)EntityFactory.Create("IES.INSURANCE_AFFILATIION", true);
                        // Dates use the current culture. Failed parses leave DateBegin or DateEnd
                        // null, which shows up as an empty part of the identity key.
                        if (DateTime.TryParse(responseQR.In1List[0].DateBeginInsurence, out DateTime newDate))
                            insuranceAffilationNEW.DateBegin.Value = newDate;
                        if (DateTime.TryParse(responseQR.In1List[0].DateEndInsurence, out newDate))
                            insuranceAffilationNEW.DateEnd.Value = newDate;
                        // The PID list must hold at least two identifiers: the first gives the
                        // ENP, the second the TFOMS code. A shorter list throws and only this
                        // response is skipped.
                        insuranceAffilationNEW.Enp.Value = responseQR.Pid.IdentificatorsList[0].identificator;
                        insuranceAffilationNEW.TfomsCode.Value = responseQR.Pid.IdentificatorsList[1].enp.CodeTfoms;
                        insuranceAffilationNEW.InsuranceType.Value = responseQR.In1List[0].InsuranceType;
                        // "AB № 123" is split into series "AB" and number "123". Without '№' the
                        // whole value becomes the number, and the series stays unset.
                        if (responseQR.In1List[0].InsuranceSerNum.Contains("№"))
                        {
                            var inss = responseQR.In1List[0].InsuranceSerNum.Split(new char[] { '№' });
                            insuranceAffilationNEW.PolicySeries.Value = inss[0].Trim();
                            insuranceAffilationNEW.PolicyNumber.Value = inss[1].Trim();
                        }
                        else
                            insuranceAffilationNEW.PolicyNumber.Value = responseQR.In1List[0].InsuranceSerNum;
                        // The birth date is set only for a non-empty PID.7. The sex is set only
                        // when PID.8 parses as an integer and is then looked up in the sex
                        // dictionary.
                        if (!string.IsNullOrEmpty(responseQR.Pid.pid7))
                            insuranceAffilationNEW.BirthDate.Value = DateParser.Parse(responseQR.Pid.pid7);
                        if (!string.IsNullOrEmpty(responseQR.Pid.pid8) && int.TryParse(responseQR.Pid.pid8, out int tempSEX))
                            insuranceAffilationNEW.SetSex(SexDictionary.Find(tempSEX, null));
                        insuranceAffilationNEW.CompanyId.Value = responseQR.In1List[0].CompanyId.Id;
                        insuranceAffilationNEW.CompanyIdType.Value = responseQR.In1List[0].CompanyId.CompanyIdType;
                        var codeqr = responseQR.Qri.Confidence;
                        foreach (string code in responseQR.Qri.CodeCompareList)
                            codeqr = codeqr + string.Format("", code);
                        insuranceAffilationNEW.CompareCode.Value = codeqr;
                        insuranceAffilationNEW.ResponseDate.Value = DateTime.Now;

                        //Проверяем есть ли уже созданные страховые принадлежности с полями, идентификейшн которых задают идентичность страховой: первык 7 полей
                        string identificatorsConcatenated = string.Format("{0} {1} {2} {3} {4} {5} {6}", insuranceAffilationNEW.DateBegin.IsNull ? null : (object)insuranceAffilationNEW.DateBegin.Value, insuranceAffilationNEW.DateEnd.IsNull ? null : (object)insuranceAffilationNEW.DateEnd.Value, insuranceAffilationNEW.Enp.Value, insuranceAffilationNEW.TfomsCode.Value, insuranceAffilationNEW.PolicySeries.Value, insuranceAffilationNEW.PolicyNumber.Value, insuranceAffilationNEW.CompanyId.Value);
                        // The key joins seven fields with spaces: begin date, end date, ENP, TFOMS
                        // code, series, number and company id. Null dates become empty text. A
                        // response with the same key as one already listed for this message is
                        // dropped before it is linked or queued.
                        if (!joinedProc.Any(a => a.Item1 == identificatorsConcatenated))
                        {
                            // The link to the message and to its SchetZap is set only on
                            // affiliations that will be kept.
                            insuranceAffilationNEW.SetFomsMessage((FOMS_MESSAGE_TYPE_ZP)fomsMessageZP.GetReference(null));
                            if (fomsMessageZP.SchetZap != null)
                            {
                                //Привязка страховой принадлежности к вновь созданному счету-ответу
                                insuranceAffilationNEW.SetSchetZap((SCHET_ZAP)fomsMessageZP.SchetZap.GetReference(null));
                            }
                            // The affiliation is not saved here. Whether its process is queued is
                            // decided after all ZK1 answers, by the rule on the joined lists.
                            joinedProc.Add(new Tuple<string, Process>(identificatorsConcatenated, insuranceAffilationNEW.AsProcess()));
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception affects only the current query response. The remaining
                        // responses are still handled.
                        Log.Info(string.Format("IA Error :{0}", e.ToString()));
                    }
                }
            }
            else
            {
                // At most one error row is created per message id. It uses the empty key, which
                // the later queueing rule always accepts.
                if (!joinedProc.Any(a => a.Item1 == string.Empty))
                {
                    //Кода нет страховой принадлежности: привязка ошибки
                    INSURANCE_AFFILATIION insuranceAffilationERR = (INSURANCE_AFFILATIION)EntityFactory.Create("IES.INSURANCE_AFFILATIION", true);
                    insuranceAffilationERR.ResponseDate.Value = DateTime.Now;
                    insuranceAffilationERR.SetFomsMessage((FOMS_MESSAGE_TYPE_ZP)fomsMessageZP.GetReference(null));
                    if (fomsMessageZP.SchetZap != null)
                    {
                        //Привязка страховой принадлежности к вновь созданному счету-ответу
                        insuranceAffilationERR.SetSchetZap((SCHET_ZAP)fomsMessageZP.SchetZap.GetReference(null));
                    }
                    insuranceAffilationERR.ErrorText.Value = "Федеральный фонд не имеет информации о страховой принадлежности лица, на дату окончания лечения, рекомендуется проверить правильность заполнения полей: ФИО, СНИЛС, серия и номера документа";
                    joinedProc.Add(new Tuple<string, Process>(string.Empty, insuranceAffilationERR.AsProcess()));
                }
            }
        }

        /// <summary>
        /// Привязка истории страховых принадлежностей к ZP1 (RSP_9K запрос) 
        /// </summary>
        /// <param name="fomsMessageZP"> наш ZP1, на который данный ответ от ТФОМС(RSP_ZK9)</param>
        /// <param name="fromtfoms">ответ от ТФОМС (RSP_9K)</param>
        /// <param name="pr">процесс в который передаем страховые</param>
        private void BindAffiliationHistory(FOMS_MESSAGE_TYPE_ZP fomsMessageZP, RSP_ZK9 fromtfoms, Process pr)
        {
            // One history row is made per query response, with one affiliation under it for every
            // IN1 of every registration. Each row is queued in pr, the history first and then its
            // affiliations.
            if (fromtfoms.QueryResponseList.Count > 0)
            {
                // One try covers the whole loop. An exception in one response stops the rest,
                // while rows already queued stay queued.
                try
                {
                    foreach (QueryResponse_ZK9 qr in fromtfoms.QueryResponseList)
                    {
                        INSURANCE_AFFILIATION_HISTORY insuranceHistory = (INSURANCE_AFFILIATION_HISTORY)EntityFactory.Create("IES.INSURANCE_AFFILIATION_HISTORY", true);
                        insuranceHistory.Enp.Value = qr.Pid.IdentificatorsList[0].identificator;
                        // As in BindInsuranceAffiliations, the PID list must hold two identifiers;
                        // the second supplies the TFOMS code.
                        insuranceHistory.TfomsCode.Value = qr.Pid.IdentificatorsList[1].enp.CodeTfoms;
                        if (fomsMessageZP.SchetZap != null)
                        {
                            //Привязка страховой принадлежности к вновь созданному счету-ответу
                            insuranceHistory.SetSchetZap((SCHET_ZAP)fomsMessageZP.SchetZap.GetReference(null));
                        }
                        pr.AddSubProcess(insuranceHistory.AsProcess());
                        foreach (Registration_ZK8 reg in qr.RegistrationList)
                            foreach (IN1 in1 in reg.In1List)
                            {
                                // Each affiliation is created inside the history's own collection
                                // and repeats the history's ENP.
                                INSURANCE_AFFILATIION insuranceNew = (INSURANCE_AFFILATIION)insuranceHistory.InsuranceAffiliations.AddNew();
                                insuranceNew.Enp.Value = insuranceHistory.Enp.Value;
                                insuranceNew.CompanyId.Value = in1.CompanyId.Id;
                                insuranceNew.CompanyIdType.Value = in1.CompanyId.CompanyIdType;


                                if (DateTime.TryParse(in1.DateBeginInsurence, out DateTime newDate))
                                    insuranceNew.DateBegin.Value = newDate;
                                if (DateTime.TryParse(in1.DateEndInsurence, out newDate))
                                    insuranceNew.DateEnd.Value = newDate;

                                // Here TfomsCode comes from the IN1 region code, not from the PID
                                // identifier used elsewhere.
                                insuranceNew.TfomsCode.Value = in1.CodeOfRegion;
                                insuranceNew.InsuranceType.Value = in1.InsuranceType;

                                // The series and number are split on '№' the same way as in
                                // BindInsuranceAffiliations; without '№' the whole value is the
                                // number.
                                if (in1.InsuranceSerNum.Contains("№"))
                                {
                                    var inss = in1.InsuranceSerNum.Split(new char[] { '№' });
                                    insuranceNew.PolicySeries.Value = inss[0].Trim();
                                    insuranceNew.PolicyNumber.Value = inss[1].Trim();
                                }
                                else
                                    insuranceNew.PolicyNumber.Value = in1.InsuranceSerNum;
                                insuranceNew.ResponseDate.Value = DateTime.Now;


                                // Besides belonging to the history, each affiliation is tied to
                                // the ZP message before its save is queued.
                                insuranceNew.SetFomsMessage((FOMS_MESSAGE_TYPE_ZP)fomsMessageZP.GetReference(null));
                                pr.AddSubProcess(insuranceNew.AsProcess());
                            }
                    }
                }
                catch (Exception e)
                {
                    Log.Info(string.Format("IA Error :{0}", e.ToString()));
                }
            }
            else
            {
                //Кода нет страховой принадлежности: привязка ошибки
                INSURANCE_AFFILATIION insuranceAffilationERR = (INSURANCE_AFFILATIION)EntityFactory.Create("IES.INSURANCE_AFFILATIION", true);
                // An answer with no query responses gets one error affiliation on the message and
                // its SchetZap. It is queued straight into pr, so no duplicate check applies here.
                insuranceAffilationERR.ResponseDate.Value = DateTime.Now;
                insuranceAffilationERR.SetFomsMessage((FOMS_MESSAGE_TYPE_ZP)fomsMessageZP.GetReference(null));
                if (fomsMessageZP.SchetZap != null)
                {
                    //Привязка страховой принадлежности к вновь созданному счету-ответу
                    insuranceAffilationERR.SetSchetZap((SCHET_ZAP)fomsMessageZP.SchetZap.GetReference(null));
                }
                insuranceAffilationERR.ErrorText.Value = "Федеральный фонд не имеет информации о страховой принадлежности лица, на дату окончания лечения, рекомендуется проверить правильность заполнения полей: ФИО, СНИЛС, серия и номера документа";
                pr.AddSubProcess(insuranceAffilationERR.AsProcess());
            }
        }

        /// <summary>
        /// Прием и запись вложений от ТФОМС
        /// </summary>
        private void LoadAttachments(RSP_ZKR a)
        {
            // Only the first query response is read, so the list must not be empty. Its document
            // content is base64 text, turned into bytes so it can be decoded in slices.
            var bytesQuery = Encoding.UTF8.GetBytes(a.QueryResponseList[0].Znd.DocumentContent);
            MemoryStream ms = new MemoryStream();
            try
            {
                // The text is decoded in slices of 1024 bytes, a multiple of 4, so each slice
                // holds whole base64 groups. 2500 bytes decode as 1024, 1024 and 452.
                for (int l = 0; l < bytesQuery.Length; l += 1024)
                {
                    var cutbyte = Convert.FromBase64String(Encoding.UTF8.GetString(bytesQuery, l, (bytesQuery.Length - l) > 1024 ? 1024 : bytesQuery.Length - l));
                    ms.Write(cutbyte, 0, cutbyte.Length);
                }
                string filename = a.QueryResponseList[0].Znd.DocumentName;

                Process prFLK6 = new Process("LoadAttachmentsFilesProcess");
                prFLK6.SetParameter("CSVFilePath", filename);
                // The target table depends on the document name. A name containing "PHN" goes to
                // DOCTOR_ATTACHMENT, checked first, and one containing "MED" goes to
                // MO_ATTACHMENT. Any other name sets no table parameter.
                if (filename.Contains("PHN"))
                {
                    prFLK6.SetParameter("CSVTempTableName", "DOCTOR_ATTACHMENT");
                }
                else if (filename.Contains("MED"))
                {
                    prFLK6.SetParameter("CSVTempTableName", "MO_ATTACHMENT");
                }
                prFLK6.SetParameter("CSVFileContent", ms.ToArray());
                // The decoded bytes and the document name go to the loading process. Exceptions
                // from it or from decoding reach the caller's catch, which copies the message into
                // the log row.
                prFLK6.Execute();
            }
            finally
            {
                // The stream is disposed whether or not decoding or loading failed.
                if (ms != null)
                    ms.Dispose();
            }

        }

    }
}
