/*
 * Handles two server processes that read HL7-style XML answers and build reply packets. For
 * FOMS_HL7_RespProcess, Execute walks the acknowledgement list and the RSP_ZK* lists of a
 * PersonErp answer. It finds each referenced FOMS_MESSAGE through the pack's data context and
 * records its status and errors through ProcessingErrorHl7, then passes content to ProcessZK1,
 * ProcessZP1, ProcessZP4 or ProcessZK9. Many saves are queued on one BLANK_PROCESS, actionsResult,
 * and run together at the end, while policy pack statuses, log rows and UEC messages are saved at
 * once. For FOMS_HL7_ZPI_ZU2_Process, PrepareAnswer1 checks an incoming file and writes the first
 * answer file, and PrepareAnswer2 must then run with the same deserialized object to write the
 * second answer and save the pack.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using FOMS_HL7;
using FOMS_HL7.PersonTemplate;
using FOMS_HL7.PersonTemplate.Messages;
using FOMS_HL7.PersonTemplate.Requests;
using FOMS_HL7.PersonTemplate.TargetClasses;
using FOMS_HL7.XML;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Expressions;
using RaldaVia.Server;
using ERR = FOMS_HL7.PersonTemplate.TargetClasses.ERR;

namespace FomsResponses
{
    /// <summary>
    /// Extends ProcessHandlerBase. GetProcessDefinitions lists the process names this handler
    /// serves, and Execute receives a Process whose Name selects one of them. The class holds no
    /// fields: all state travels through parameters, mainly the actionsResult process that collects
    /// deferred saves.
    /// </summary>
    internal sealed class FomsResponseProcess : ProcessCore.ProcessHandlerBase
    {
        #region RSP

        /// <summary>
        /// Keeps whatever the base class registers and appends this handler's two process names.
        /// Execute compares the process name against exactly these strings, so renaming one here
        /// needs the same change there.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessDefinitions()
        {
            var result = base.GetProcessDefinitions();

            result.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_RespProcess"));
            result.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_ZPI_ZU2_Process"));
            return result;
        }

        /// <summary>
        /// Two branches. The ZPI/ZU2 branch builds and stores answer files and reports success
        /// through SetOutput; the response branch updates message records and never calls
        /// SetOutput. Exceptions in the response branch are caught and logged at several levels,
        /// but the ZPI/ZU2 branch runs before the try, so its exceptions leave Execute.
        /// </summary>
        public override void Execute(Process process, ProcessOutput output)
        {
            string pd = process.Name;

            // A name other than the two registered ones falls through both checks and returns
            // without output.
            if (!pd.Equals("FOMS_HL7_RespProcess"))
            {
                if (pd.Equals("FOMS_HL7_ZPI_ZU2_Process"))
                {
                    // Parameters are read by name and cast directly, so a missing or differently
                    // typed parameter throws here. Out is the path that both answer file names are
                    // combined with.
                    var file = (FileInfo)process.GetFirstParameter("File");
                    var pack = (MESSAGE_PACK_UPRMES_FILE)process.GetFirstParameter("Obj");
                    var tempName = (string)process.GetFirstParameter("Out");
                    // The same deserialized object is passed to both answers. PrepareAnswer1 may
                    // write a fallback packet identifier into it, and PrepareAnswer2 then uses
                    // that identifier.
                    var fmp = FOMS_HL7.XML.XmlStreamer.Deserialize<PersonErp>(file.FullName);

                    // Order matters: PrepareAnswer1 deletes any pack already stored under this
                    // packet identifier, together with its file records, and returns the new
                    // first-answer record. PrepareAnswer2 then fetches a pack under that same
                    // identifier and attaches this record to it.
                    var answerFile1 = PrepareAnswer1(fmp, file, tempName);
                    if (answerFile1 == null)
                    {
                        OutputInfo(@"Во время подготовки первого ответа произошла ошибка. Выход.");
                        SetOutput(output, process, false);
                        return;
                    }
                    // PrepareAnswer2 returns a boxed bool. It is false when the second answer
                    // cannot be serialized or the pack cannot be saved, and true otherwise.
                    SetOutput(output, process, PrepareAnswer2(fmp, pack, answerFile1, file, tempName));
                }

                return;
            }

            try
            {
                // Only a FOMS_MESSAGE_PACK object is handled; for anything else this branch does
                // nothing and sets no output.
                if (process.Object is FOMS_MESSAGE_PACK)
                {
                    var pack = (FOMS_MESSAGE_PACK)process.Object;
                    // Both values are read with as casts, so a missing or mistyped answer or
                    // company settings yields null, and the check below then skips all processing.
                    var answer = process.GetFirstParameter("ALRITO_HL7_ResponseParameter") as PersonErp;
                    // Only the presence of this parameter matters, not its value. When it is set,
                    // ProcessingErrorHl7 writes MessageStatusCode and ApplyStatus instead of the
                    // Alrito fields. No content handler, account status change or follow-up
                    // request runs.
                    bool isRegional = process.GetFirstParameter("RegionalResponseParameter") != null;
                    var companySettings = process.GetFirstParameter("IES.COMPANY_SETTINGS") as COMPANY_SETTINGS;
                    // schet ends as the first account reached through a message's SchetZap.
                    // lastMessage ends as the message of the last ZK2, ZK4 or ZK6 response
                    // handled. Both drive the follow-up steps after the loops.
                    SCHET schet = null;
                    FOMS_MESSAGE lastMessage = null;
                    // Deferred saves are chained onto this blank process with SetNextProcess and
                    // run together by Run at the end. The process uses a transaction, skips
                    // security checks and runs silently. Records saved directly with Save
                    // elsewhere in this method are not part of this chain.
                    var actionsResult = new Process("BLANK_PROCESS");
                    actionsResult.UseTransaction = true;
                    actionsResult.SkipSecurity = true;
                    actionsResult.IsSilent = true;

                    if (answer != null && companySettings != null)
                    {
                        // Each acknowledgement names a message by its MSA reference. A failure for
                        // one ack is logged, and the loop continues with the next.
                        foreach (Ack ack in answer.AckList)
                        {
                            string messageId = string.Empty;
                            try
                            {
                                // A trace entry, written through SystemLog.Error but at Info level
                                // under the FMPTrace category.
                                SystemLog.Error("В айдишнике " + ack.Msa.ReferenceIdentificator, "FMPTrace", logLevel: LogLevel.Info);
                                messageId = ack.Msa.ReferenceIdentificator;
                                // A leading '*' marks an identifier that has to be cut: the part
                                // from index 7 up to the first '.' is kept. For example,
                                // '*abcdefXYZ.1' yields 'XYZ'. An empty identifier throws on [0],
                                // and one with no '.' gives Substring a negative length; both end
                                // in the catch below.
                                if (messageId[0] == '*')
                                {
                                    messageId = messageId.Substring(7, messageId.IndexOf('.') - 7);
                                }
                                // Looks the message up among all FOMS_MESSAGE records by message
                                // ID. The query also asks for the InsuredPolicy path through
                                // FOMS_MESSAGE_TYPE_A, and the concrete type of the first result
                                // picks the branch below.
                                var query = new QueryModel.EntityQuery();
                                query.EntityName = "IES.FOMS_MESSAGE";
                                var group = new ConditionGroup();
                                group.Add(new FilterModel.FilterCondition(FOMS_MESSAGE.siaFomsMessageID, new ValueModel.ConstantValue(messageId)));
                                query.Condition = group;
                                query.Attributes.Add(FOMS_MESSAGE.siaMessageDate);
                                query.Attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                                {
                                    new EntityTypeLookup.EntityReference("IES.FOMS_MESSAGE_TYPE_A"),
                                    FOMS_MESSAGE_TYPE_A.sipInsuredPolicy
                                }));
                                var found = query.Execute();
                                // An unknown ID matches nothing and is skipped without a log
                                // entry. Only the first match is examined.
                                if (found.Count > 0)
                                {
                                    if (found[0] is FOMS_MESSAGE_TYPE_A)
                                    {
                                        // The message is read again through the pack's DataContext
                                        // under the same ID, which must parse as a GUID. Otherwise
                                        // new Guid throws FormatException and the catch logs it.
                                        var messageA = (FOMS_MESSAGE_TYPE_A)pack.DataContext.GetByID("IES.FOMS_MESSAGE_TYPE_A", new Guid(messageId));
                                        // A policy pack in status 3 moves to status 4 and is saved
                                        // at once, not queued on actionsResult.
                                        if (messageA.PackedPolicyLink != null && messageA.PackedPolicyLink.PolicyPack != null &&
                                            messageA.PackedPolicyLink.PolicyPack.Status.Value == 3)
                                        {
                                            POLICY_PACK policyPack = messageA.PackedPolicyLink.PolicyPack;
                                            policyPack.Status.Value = 4;
                                            policyPack.Save();
                                        }
                                        var linkA = messageA.PackedPolicyLink;
                                        // The link may be null here. ProcessingErrorHl7 then
                                        // writes the errors into the message's log text, because
                                        // the message is FOMS_MESSAGE_TYPE_A.
                                        ProcessingErrorHl7(linkA, messageA, ack, isRegional, actionsResult);
                                    }
                                    else if (found[0] is FOMS_MESSAGE_TYPE_ZP)
                                    {
                                        var messageZp = (FOMS_MESSAGE_TYPE_ZP)pack.DataContext.GetByID("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(messageId));
                                        // The link is used only when the PackedPolicyLink field is
                                        // already loaded. Otherwise null is passed, and errors
                                        // become INSURANCE_AFFILATIION records under the message.
                                        var linkZp = messageZp.Fields[FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink].IsLoaded ? messageZp.PackedPolicyLink : null;
                                        ProcessingErrorHl7(linkZp, messageZp, ack, isRegional, actionsResult);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                OutputInfo(string.Format("кривой guid0: {0} : {1}", messageId, ex.ToString()));
                            }
                        }

                        // Groups the affiliation save processes made by ProcessZP1 by referenced
                        // message ID. Each tuple pairs a comparison key with its save process; an
                        // empty key marks the placeholder written when a response held no results.
                        // Nothing in these lists runs until the selection loop below queues it.
                        var toCompareById = new Dictionary<string, List<Tuple<string, Process>>>();
                        foreach (RSP_ZK1 zk1 in answer.RspZk1)
                        {
                            try
                            {
                                // The first 36 characters are taken as the ID, the length of a
                                // GUID in its hyphenated text form. A shorter identifier makes
                                // Substring throw, and the catch for this response handles it. The
                                // group list is created before the GUID check, so a non-GUID ID
                                // still leaves an empty group.
                                string id = zk1.Msa.ReferenceIdentificator.Substring(0, 36);
                                if (!toCompareById.TryGetValue(id, out var toCompare))
                                {
                                    toCompare = new List<Tuple<string, Process>>();
                                    toCompareById[id] = toCompare;
                                }
                                if (id.IsGuid())
                                {
                                    var messageZp = (FOMS_MESSAGE_TYPE_ZP)pack.DataContext.GetByID("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(id));
                                    // A policy pack in status 1 moves to status 2 and is saved
                                    // immediately. This reads PackedPolicyLink directly, before
                                    // the IsLoaded test that follows.
                                    if (messageZp.PackedPolicyLink != null && messageZp.PackedPolicyLink.PolicyPack != null &&
                                        messageZp.PackedPolicyLink.PolicyPack.Status.Value == 1)
                                    {
                                        POLICY_PACK policyPack = messageZp.PackedPolicyLink.PolicyPack;
                                        policyPack.Status.Value = 2;
                                        policyPack.Save();
                                    }
                                    // With a loaded link, ProcessZK1 builds the message's log text
                                    // and may add a policy error to the link. Without one,
                                    // ProcessZP1 adds affiliation candidates to this ID's group,
                                    // and the message's account becomes schet if none has been
                                    // found yet.
                                    var link = messageZp.Fields[FOMS_MESSAGE_TYPE_ZP.sipPackedPolicyLink].IsLoaded ? messageZp.PackedPolicyLink : null;
                                    if (link != null)
                                    {
                                        // In both branches, status and errors are recorded before
                                        // the content handlers run.
                                        ProcessingErrorHl7(link, messageZp, zk1, isRegional, actionsResult);
                                        if (!isRegional)
                                        {
                                            // ProcessZK1 compares this region code with the region
                                            // in the first IN1 of each result.
                                            ProcessZK1(link, messageZp, zk1, companySettings.Company.Region.Code.Value);
                                        }
                                    }
                                    else
                                    {
                                        ProcessingErrorHl7(link, messageZp, zk1, isRegional, actionsResult);
                                        if (!isRegional)
                                        {
                                            ProcessZP1(messageZp, zk1, toCompare);
                                            if (schet == null && messageZp.SchetZap != null)
                                            {
                                                schet = messageZp.SchetZap.Schet;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    OutputInfo(string.Format("кривой guid1: {0}", zk1.Msa.ReferenceIdentificator));
                                }
                            }
                            catch (Exception ex)
                            {
                                OutputInfo(string.Format("кривой guid2: {0} : {1}", zk1.Msa.ReferenceIdentificator, ex.ToString()));
                            }
                        }

                        // Decides which grouped affiliation saves run. A save is queued when its
                        // key is empty or when it is the only entry in its group. For example,
                        // keys [k1] queue k1, [k1, k2] queue nothing, and ['', k1] queue only the
                        // empty-key record. Keys are unique within a group because ProcessZP1
                        // drops duplicates.
                        foreach (var pair in toCompareById)
                        {
                            foreach (var item in pair.Value)
                            {
                                if (item.Item1 == string.Empty || pair.Value.Count == 1)
                                {
                                    actionsResult.SetNextProcess(item.Item2);
                                }
                            }
                        }

                        // ZK2 responses only record status and errors. With a null link, errors
                        // become affiliation records when the message is FOMS_MESSAGE_TYPE_ZP.
                        foreach (RSP_ZK2 zk2 in answer.RspZk2)
                        {
                            try
                            {
                                if (zk2.Msa.ReferenceIdentificator.IsGuid())
                                {
                                    // Each message replaces lastMessage, so only the last one
                                    // handled across the ZK2, ZK4 and ZK6 loops decides the
                                    // follow-up request. It is stored as FOMS_MESSAGE and cast
                                    // back to FOMS_MESSAGE_TYPE_ZP when the request is built.
                                    lastMessage = (FOMS_MESSAGE)pack.DataContext.GetByID("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(zk2.Msa.ReferenceIdentificator));
                                    ProcessingErrorHl7(null, lastMessage, zk2, isRegional, actionsResult);
                                }
                                else
                                {
                                    OutputInfo(string.Format("кривой guid1: {0}", zk2.Msa.ReferenceIdentificator));
                                }
                            }
                            catch (Exception ex)
                            {
                                OutputInfo(string.Format("кривой guid2: {0} : {1}", zk2.Msa.ReferenceIdentificator, ex.ToString()));
                            }
                        }

                        // Same handling as ZK2, but with no try inside the loop. An exception
                        // here, from the GUID, the lookup or ProcessingErrorHl7, reaches the
                        // outermost catch, and the ZK6, ZK9 and ZKR loops and the final Run are
                        // skipped.
                        foreach (RSP_ZK4 zk4 in answer.RspZk4)
                        {
                            if (zk4.Msa.ReferenceIdentificator.IsGuid())
                            {
                                lastMessage = (FOMS_MESSAGE)pack.DataContext.GetByID("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(zk4.Msa.ReferenceIdentificator));
                                ProcessingErrorHl7(null, lastMessage, zk4, isRegional, actionsResult);
                            }
                            else
                            {
                                OutputInfo(string.Format("кривой guid01: {0}", zk4.Msa.ReferenceIdentificator));
                            }
                        }

                        // Like the ZK4 loop, this loop has no catch of its own.
                        foreach (RSP_ZK6 zk6 in answer.RspZk6)
                        {
                            if (zk6.Msa.ReferenceIdentificator.IsGuid())
                            {
                                lastMessage = (FOMS_MESSAGE)pack.DataContext.GetByID("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(zk6.Msa.ReferenceIdentificator));
                                ProcessingErrorHl7(null, lastMessage, zk6, isRegional, actionsResult);
                            }
                            else
                            {
                                OutputInfo(string.Format("кривой guid01: {0}", zk6.Msa.ReferenceIdentificator));
                            }
                        }

                        // For ZK9 responses, status and errors come first. On the federal path,
                        // ProcessZP4 then queues history and affiliation records, and the
                        // message's account becomes schet if none has been found yet.
                        foreach (RSP_ZK9 zk9 in answer.RspZk9)
                        {
                            try
                            {
                                if (zk9.Msa.ReferenceIdentificator.IsGuid())
                                {
                                    var messageZp = (FOMS_MESSAGE_TYPE_ZP)pack.DataContext.GetByID("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(zk9.Msa.ReferenceIdentificator));
                                    ProcessingErrorHl7(null, messageZp, zk9, isRegional, actionsResult);
                                    if (!isRegional)
                                    {
                                        ProcessZP4(messageZp, zk9, actionsResult);
                                        if (schet == null && messageZp.SchetZap != null)
                                        {
                                            schet = messageZp.SchetZap.Schet;
                                        }
                                    }
                                }
                                else
                                {
                                    OutputInfo(string.Format("кривой guid1: {0}", zk9.Msa.ReferenceIdentificator));
                                }
                            }
                            catch (Exception ex)
                            {
                                OutputInfo(string.Format("кривой guid2: {0} : {1}", zk9.Msa.ReferenceIdentificator, ex.ToString()));
                            }
                        }

                        // One LOG_ROW_DATA_BUS row is created per ZKR response and saved in the
                        // finally block whatever happens; ErrorMessage is filled only when
                        // processing threw. The row is saved directly, not through actionsResult.
                        foreach (RSP_ZKR zkr in answer.RspZkr)
                        {
                            var logRow = (LOG_ROW_DATA_BUS)EntityFactory.CreateNew("IES.LOG_ROW_DATA_BUS", true);
                            try
                            {
                                try
                                {
                                    if (zkr.Msa.ReferenceIdentificator.IsGuid())
                                    {
                                        var messageR = (FOMS_MESSAGE)pack.DataContext.GetByID("IES.FOMS_MESSAGE_TYPE_ZP", new Guid(zkr.Msa.ReferenceIdentificator));
                                        ProcessingErrorHl7(null, messageR, zkr, isRegional, actionsResult);
                                        if (!isRegional)
                                        {
                                            // ProcessZK9 decodes the attached document and runs
                                            // the attachment loading process at this point, before
                                            // any queued save runs.
                                            ProcessZK9(zkr);
                                        }
                                    }
                                    else
                                    {
                                        OutputInfo(string.Format("кривой guid1: {0}", zkr.Msa.ReferenceIdentificator));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    SystemLog.Error(string.Format("кривой guid2: {0} : {1}", zkr.Msa.ReferenceIdentificator, ex.ToString()), "FOMS_HL7_ZPR_Process", logLevel: LogLevel.Info);
                                    logRow.ErrorMessage.Value = ex.Message;
                                }
                            }
                            finally
                            {
                                // StartDate is today's date at midnight, while EndDate is the
                                // current time. IsProcessed false and RowStatus 0 are written on
                                // every row, whatever the outcome.
                                logRow.IsProcessed.Value = false;
                                logRow.RowStatus.Value = 0;
                                logRow.StartDate.Value = DateTime.Today;
                                logRow.EndDate.Value = DateTime.Now;
                                logRow.ProcessName.Value = "FOMS_HL7_ZPR_Process";
                                logRow.Save();
                            }
                        }

                        try
                        {
                            // Stamps each message of the pack that still has no apply time, so
                            // messages with no matching response also get one. Regional runs fill
                            // ApplyStatus and federal runs fill AlritoApplyStatus.
                            foreach (FOMS_MESSAGE message in pack.Messages)
                            {
                                if (!message.ApplyStatus.HasValue() & isRegional)
                                {
                                    message.ApplyStatus.Value = DateTime.Now;
                                }
                                if (!message.AlritoApplyStatus.HasValue() && !isRegional)
                                {
                                    message.AlritoApplyStatus.Value = DateTime.Now;
                                }
                                // If no account came from the responses, ZP messages of type 5 or
                                // 11 are loaded with the SchetZap to Schet path to find one. The
                                // first such message that has an account sets schet, and the rest
                                // are skipped once schet is non-null.
                                if (schet == null && message is FOMS_MESSAGE_TYPE_ZP)
                                {
                                    if (message.MessageType.Value == 5 || message.MessageType.Value == 11)
                                    {
                                        var messageZp = (FOMS_MESSAGE_TYPE_ZP)message;
                                        messageZp.Attributes = new AttributeList();
                                        messageZp.Attributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                                        {
                                            FOMS_MESSAGE_TYPE_ZP.sipSchetZap,
                                            SCHET_ZAP.sipSchet
                                        }));
                                        messageZp.Load();
                                        schet = messageZp.SchetZap != null ? messageZp.SchetZap.Schet : null;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            SystemLog.Error(ex.ToString(), "TimeSetError", logLevel: LogLevel.Info);
                        }

                        try
                        {
                            if (!isRegional)
                            {
                                // The found account gets ALRITO check status 2 unless it already
                                // holds 1; the status attribute is loaded before the comparison.
                                // The update is queued, not saved directly. Only MTR_SCHET_LPU and
                                // OMS_SCHET are handled, and other account types are left
                                // unchanged.
                                if (schet != null)
                                {
                                    if (schet is MTR_SCHET_LPU)
                                    {
                                        var mtrSchet = (MTR_SCHET_LPU)schet;
                                        schet.Attributes.Add(MTR_SCHET_LPU.sichALRITOCheckStatus);
                                        schet.Load();
                                        if (mtrSchet.ALRITOCheckStatus.IsNull() || mtrSchet.ALRITOCheckStatus.Value != 1)
                                        {
                                            mtrSchet.ALRITOCheckStatus.Value = 2;
                                            actionsResult.SetNextProcess(mtrSchet.CreateUpdateProcess());
                                        }
                                    }
                                    else if (schet is OMS_SCHET)
                                    {
                                        var omsSchet = (OMS_SCHET)schet;
                                        omsSchet.Attributes.Add(OMS_SCHET.sichALRITOCheckStatusOMS);
                                        omsSchet.Load();
                                        if (omsSchet.ALRITOCheckStatusOMS.IsNull() || omsSchet.ALRITOCheckStatusOMS.Value != 1)
                                        {
                                            omsSchet.ALRITOCheckStatusOMS.Value = 2;
                                            actionsResult.SetNextProcess(omsSchet.CreateUpdateProcess());
                                        }
                                    }
                                }
                                // Queues one follow-up request built by FomsFollowUpRequests from
                                // the last ZK2, ZK4 or ZK6 message, chosen by its MessageType;
                                // types other than 6, 7, 8 and 10 queue nothing. The cast throws
                                // if that message is not FOMS_MESSAGE_TYPE_ZP, and the catch below
                                // logs it.
                                if (lastMessage != null)
                                {
                                    switch (lastMessage.MessageType.Value)
                                    {
                                        case 6:
                                            actionsResult.SetNextProcess(FomsFollowUpRequests.CreateForType6((FOMS_MESSAGE_TYPE_ZP)lastMessage));
                                            break;
                                        case 7:
                                            actionsResult.SetNextProcess(FomsFollowUpRequests.CreateForType7((FOMS_MESSAGE_TYPE_ZP)lastMessage));
                                            break;
                                        case 8:
                                            actionsResult.SetNextProcess(FomsFollowUpRequests.CreateForType8((FOMS_MESSAGE_TYPE_ZP)lastMessage));
                                            break;
                                        case 10:
                                            actionsResult.SetNextProcess(FomsFollowUpRequests.CreateForType10((FOMS_MESSAGE_TYPE_ZP)lastMessage));
                                            break;
                                    }
                                }
                            }
                            // Everything queued above, including the deferred saves from the
                            // error handling, runs here on both the federal and regional paths.
                            actionsResult.Run();
                        }
                        catch (Exception ex)
                        {
                            SystemLog.Error(ex.ToString(), "AfterLoadProcessingError: ", logLevel: LogLevel.Info);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Outermost handler for this branch. Exceptions not caught inside, such as those
                // from the ZK4 and ZK6 loops, end here, and in that case nothing queued in
                // actionsResult runs.
                SystemLog.Error(ex.ToString(), "RespProcessError: ", logLevel: LogLevel.Info);
            }
        }

        #endregion

        #region Вспомогательные операции

        /// <summary>
        /// Первый (пакетный) ответ УЭК
        /// </summary>
        private MESSAGE_PACK_UPRAK1_FILE PrepareAnswer1(PersonErp fmp, FileInfo fileInfo, string tempName)
        {
            // If exactly one pack already exists with this packet identifier, it is deleted before
            // the new answer is built, along with its UEC messages and its UPRMES, UPRAK1 and
            // UPRAK2 file records. Zero or several matching packs leave stored data untouched.
            // Each Execute()[0] needs that file record to exist; an empty result throws, and
            // nothing in this method catches it.
            var packQuery = new QueryModel.EntityQuery("IES.FOMS_MESSAGE_PACK");
            var packCondition = new ConditionGroup();
            packCondition.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(FOMS_MESSAGE_PACK.siaFomsMessagePackID), new ValueModel.ConstantValue(fmp.BeginPacket.Identificator)));
            packQuery.Condition = packCondition;
            var packs = packQuery.Execute();
            if (packs.Count == 1)
            {
                var uecQuery = new QueryModel.EntityQuery("IES.FOMS_UEC_MESSAGE");
                uecQuery.Condition = new FilterModel.FilterCondition(new GEst.Expression.Path(FOMS_MESSAGE.sipFomsMessagePack), new ValueModel.ConstantValue(fmp.BeginPacket.Identificator));
                foreach (FOMS_UEC_MESSAGE uec in uecQuery.Execute())
                {
                    uec.Delete();
                }

                var uprmesQuery = new QueryModel.EntityQuery("IES.MESSAGE_PACK_UPRMES_FILE");
                uprmesQuery.Condition = new FilterModel.FilterCondition(new GEst.Expression.Path(MESSAGE_PACK_UPRMES_FILE.sipFomsMessagePack), new ValueModel.ConstantValue(fmp.BeginPacket.Identificator));
                uprmesQuery.Execute()[0].Delete();

                var uprak1Query = new QueryModel.EntityQuery("IES.MESSAGE_PACK_UPRAK1_FILE");
                uprak1Query.Condition = new FilterModel.FilterCondition(new GEst.Expression.Path(MESSAGE_PACK_UPRAK1_FILE.sipFomsMessagePack), new ValueModel.ConstantValue(fmp.BeginPacket.Identificator));
                uprak1Query.Execute()[0].Delete();

                var uprak2Query = new QueryModel.EntityQuery("IES.MESSAGE_PACK_UPRAK2_FILE");
                uprak2Query.Condition = new FilterModel.FilterCondition(new GEst.Expression.Path(MESSAGE_PACK_UPRAK2_FILE.sipFomsMessagePack), new ValueModel.ConstantValue(fmp.BeginPacket.Identificator));
                uprak2Query.Execute()[0].Delete();

                packs[0].Delete();
            }

            MESSAGE_PACK_UPRAK1_FILE result = null;
            OutputInfo(@"Подготовка первого ответа:");
            var personFomsAnswer = new PersonErp();
            var fileName = Path.GetFileNameWithoutExtension(fileInfo.Name);
            personFomsAnswer.CreationDeep();
            BeginPacket.BeginCreate(personFomsAnswer.BeginPacket);
            //сообщение с ошибкой заполнения заголовочной части пакета
            if (fmp.BeginPacket.Identificator == null)
            {
                // When BHS.11 is missing, the file name without extension is written back into fmp
                // as the packet identifier, and an AE acknowledgement with error 100 is added
                // first. Because fmp is shared, PrepareAnswer2 later uses this file name as the
                // pack ID and parses it with new Guid, so there it must be a GUID string.
                var ackMessage = new Ack();
                var err = new ERR();
                
                if (fileName != null)
                {
                    fmp.BeginPacket.Identificator = fileName;
                    ackMessage.Msa.CodeConfirm = "AE";
                    ackMessage.Msa.ReferenceIdentificator = fileName;
                    err.ErrorPosition.SegmentName = "BHS";
                    err.ErrorPosition.SegmentId = "0";
                    err.ErrorCodeHl7.ErrorCode = "100";
                    err.LevelSeriously = "I";
                    err.ErrorCodeApp.MessageCode = "0";
                    err.ErrorCodeApp.MessageDescription = @"Не запонено поле BHS.11";
                    ackMessage.ErrList.Add(err);
                }
                else
                {
                    OutputInfo(@"Отсутствует идентификатор BHS.11");
                    return result;
                }
                personFomsAnswer.AckList.Add(ackMessage);
            }
            // The answer packet uses the incoming packet identifier both as its own identifier and
            // as its reference.
            personFomsAnswer.BeginPacket.Identificator = fmp.BeginPacket.Identificator;
            personFomsAnswer.BeginPacket.ReferenceIdentificator = fmp.BeginPacket.Identificator;
            // id is the 1-based position of each message in the incoming list. It is used as the
            // segment position and in the fallback reference: for example, a third message without
            // MSH.10 gets reference '*' + packet ID + '*3'.
            var id = 0;
            foreach (var message in fmp.ZpiZu2)
            {
                id++;
                var ackMessage = new Ack();
                var err = new ERR();
                
                // Each message gets its own Ack. Up to four required-field checks run, for MSH.10,
                // PID.3, IN1.36 and IN1.45, reported as application codes 1 to 4, and any failure
                // makes the code CE. The PID check reads IdentificatorsList[0], so an empty
                // identifier list throws instead of producing an error ack.
                ackMessage.Msh.Init(ackMessage);
                if (message.Msh.Identificator == null)
                {
                    ackMessage.Msa.CodeConfirm = "CE";
                    ackMessage.Msa.ReferenceIdentificator = "*" + fmp.BeginPacket.Identificator + "*" + id;
                    err.ErrorPosition.SegmentName = "MSH";
                    err.ErrorPosition.SegmentId = id.ToString();
                    err.ErrorCodeHl7.ErrorCode = "101";
                    err.LevelSeriously = "E";
                    err.ErrorCodeApp.MessageCode = "1";
                    err.ErrorCodeApp.MessageDescription = @"Не запонено поле MSH.10";
                    ackMessage.ErrList.Add(err);
                }
                if (message.Zza.Pid.IdentificatorsList[0].identificator == null)
                {
                    ackMessage.Msa.CodeConfirm = "CE";
                    ackMessage.Msa.ReferenceIdentificator = message.Msh.Identificator;
                    err.ErrorPosition.SegmentName = "PID";
                    err.ErrorPosition.SegmentId = id.ToString();
                    err.ErrorCodeHl7.ErrorCode = "101";
                    err.LevelSeriously = "E";
                    err.ErrorCodeApp.MessageCode = "2";
                    err.ErrorCodeApp.MessageDescription = @"Не запонено поле PID.3 CX.1";
                    ackMessage.ErrList.Add(err);
                }
                if (message.Zza.In1.InsuranceSerNum == null)
                {
                    ackMessage.Msa.CodeConfirm = "CE";
                    ackMessage.Msa.ReferenceIdentificator = message.Msh.Identificator;
                    err.ErrorPosition.SegmentName = "IN1";
                    err.ErrorPosition.SegmentId = id.ToString();
                    err.ErrorCodeHl7.ErrorCode = "101";
                    err.LevelSeriously = "E";
                    err.ErrorCodeApp.MessageCode = "3";
                    err.ErrorCodeApp.MessageDescription = @"Не запонено поле IN1.36";
                    ackMessage.ErrList.Add(err);

                }
                if (message.Zza.In1.StateUEC == null)
                {
                    ackMessage.Msa.CodeConfirm = "CE";
                    ackMessage.Msa.ReferenceIdentificator = message.Msh.Identificator;
                    err.ErrorPosition.SegmentName = "IN1";
                    err.ErrorPosition.SegmentId = id.ToString();
                    err.ErrorCodeHl7.ErrorCode = "101";
                    err.LevelSeriously = "E";
                    err.ErrorCodeApp.MessageCode = "4";
                    err.ErrorCodeApp.MessageDescription = @"Не запонено поле IN1.45";
                    ackMessage.ErrList.Add(err);
                }

                // Only a message with no recorded error gets CA and its own MSH.10 as reference.
                if (ackMessage.ErrList.Count == 0)
                {
                    ackMessage.Msa.CodeConfirm = "CA";
                    ackMessage.Msa.ReferenceIdentificator = message.Msh.Identificator;
                }
                personFomsAnswer.AckList.Add(ackMessage);
            }

            OutputInfo("все сообщения обработаны;");
            // The message count covers every acknowledgement, including the packet-level one added
            // for a missing BHS.11; for example, three messages plus that one give "4".
            personFomsAnswer.EndPacket.CountMessages = personFomsAnswer.AckList.Count.ToString();
            string errors = default;
            try
            {
                OutputInfo("создание пакетного файла;");
                // The serializer creates the MESSAGE_PACK_UPRAK1_FILE record. The string it
                // returns in errors is written as fileName.uecak1 under tempName in code page 1251
                // and read back as bytes into the record's File. Any exception, including a null
                // from the as cast reaching result.Name, is logged and makes the method return
                // null.
                result = SerializeFactory.XmlSerializeFomsHl7(personFomsAnswer, "IES.MESSAGE_PACK_UPRAK1_FILE", ref errors) as MESSAGE_PACK_UPRAK1_FILE;
                result.Name.Value = fileName + ".uecak1";
                var answerFilePath = PathHelper.CombinePathAndFileName(tempName, fileName + ".uecak1");
                OutputInfo($@"запись пакетного файла {answerFilePath} ");
                File.WriteAllText(answerFilePath, errors, Encoding.GetEncoding(1251));
                var data = File.ReadAllBytes(answerFilePath);
                result.File.SetData(data);
                OutputInfo("запись пакетного файла произведена!");
            }
            catch (Exception ex)
            {
                SystemLog.Error(ex.ToString(), $@"ошибка создания пакетного файла!");
                return null;
            }

            return result;
        }

        /// <summary>
        /// Второй (основной) ответ УЭК
        /// </summary>
        private object PrepareAnswer2(PersonErp fmp, MESSAGE_PACK_UPRMES_FILE fmpPack, MESSAGE_PACK_UPRAK1_FILE packFile, FileInfo fileInfo, string tempName)
        {
            // Builds the second answer and records each message. The pack is fetched by the packet
            // identifier as a GUID, replacing the empty pack created just above, and gets the
            // incoming file record and the first-answer record before editing starts. Each message
            // with MSH.10 that is not yet stored as FOMS_UEC_MESSAGE gets a new record, saved
            // immediately. Messages already stored get no acknowledgement, and a missing MSH.10
            // yields a CE acknowledgement without a record.
            OutputInfo(@"Подготовка второго ответа:");
            var fileName = Path.GetFileNameWithoutExtension(fileInfo.Name);
            var personFomsAnswer = new PersonErp();
            var pack = new FOMS_MESSAGE_PACK();
            var date = DateTime.Now;
            personFomsAnswer.CreationDeep();
            BeginPacket.BeginCreate(personFomsAnswer.BeginPacket);
            personFomsAnswer.BeginPacket.Identificator = fmp.BeginPacket.Identificator;
            personFomsAnswer.BeginPacket.ReferenceIdentificator = fmp.BeginPacket.Identificator;
            // new Guid throws for an identifier that is not a GUID, and nothing here catches it.
            pack = (FOMS_MESSAGE_PACK)EntityFactory.GetByID("IES.FOMS_MESSAGE_PACK", new Guid(fmp.BeginPacket.Identificator));
            pack.UprmesFile = fmpPack;
            pack.Uprak1File = packFile;
            pack.BeginEdit();
            pack.DateInString.Value = date.Date;
            var id = 0;
            foreach (var message in fmp.ZpiZu2)
            {
                var ackMessage = new Ack();
                var err = new ERR();
                ackMessage.Msh.Init(ackMessage);
                id++;
                if (message.Msh.Identificator == null)
                {
                    OutputInfo($@"Не запонено поле MSH.10. *{fmp.BeginPacket.Identificator}*{id} ");
                    ackMessage.Msa.CodeConfirm = "CE";
                    ackMessage.Msa.ReferenceIdentificator = "*" + fmp.BeginPacket.Identificator + "*" + id;
                    err.ErrorPosition.SegmentName = "MSH";
                    err.ErrorPosition.SegmentId = id.ToString();
                    err.ErrorCodeHl7.ErrorCode = "101";
                    err.LevelSeriously = "E";
                    err.ErrorCodeApp.MessageCode = "1";
                    err.ErrorCodeApp.MessageDescription = @"Не запонено поле MSH.10";
                    ackMessage.ErrList.Add(err);
                    personFomsAnswer.AckList.Add(ackMessage);
                }
                else
                {
                    // A message whose ID already exists as FOMS_UEC_MESSAGE is skipped entirely
                    // and gets no acknowledgement. PrepareAnswer1 has already deleted the UEC
                    // messages of any earlier pack stored with this packet identifier.
                    var msgFomsUec = new QueryModel.EntityQuery("IES.FOMS_UEC_MESSAGE");
                    msgFomsUec.Condition = new FilterModel.FilterCondition(new GEst.Expression.Path(FOMS_MESSAGE.siaFomsMessageID), new ValueModel.ConstantValue(message.Msh.Identificator));
                    if (msgFomsUec.Execute().Count == 0)
                    {
                        // The record is taken from the pack's DataContext under the message's own
                        // ID, which must parse as a GUID. It gets type 13, today's date and the
                        // current time, and is linked to the pack.
                        var fomsMsg = (FOMS_UEC_MESSAGE)pack.DataContext.GetByID("IES.FOMS_UEC_MESSAGE", new Guid(message.Msh.Identificator));
                        fomsMsg.BeginEdit();
                        fomsMsg.DateInString.Value = date.Date;
                        fomsMsg.TimeStamp.Value = date;
                        fomsMsg.MessageType.Value = 13;
                        fomsMsg.FomsMessagePack = ResultModel.EntityRef.Create<FOMS_MESSAGE_PACK>(pack, null);

                        var pid = message.Zza.Pid.IdentificatorsList[0];

                        string identificator = pid.identificator;
                        // Looks up INSURED rows whose ENP equals the first PID identifier; the
                        // number of matches decides the outcome below.
                        var ienpQuery = new QueryModel.EntityQuery("IES.INSURED");
                        var ienpCondition = new ConditionGroup();
                        ienpCondition.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(INSURED.siaENP), new ValueModel.ConstantValue(identificator)));
                        ienpQuery.Condition = ienpCondition;
                        ienpQuery.Attributes = new AttributeList(INSURED.siaUEC);
                        ienpQuery.Attributes.Add(INSURED.siaUECStatus);

                        var iensList = ienpQuery.Execute();

                        fomsMsg.InsuredENP.Value = pid.identificator;
                        fomsMsg.CodeOfTFOMS.Value = pid.enp.CodeTfoms;
                        fomsMsg.InsuranceCompanyId.Value = message.Zza.In1.CompanyId.Id;
                        fomsMsg.InsuranceCompanyIdType.Value = message.Zza.In1.CompanyId.CompanyIdType;

                        // DateTime.TryParse uses the current culture. A missing or unparseable
                        // date leaves DateSMO_Begin or DateSMO_End unset instead of failing the
                        // message.
                        if (DateTime.TryParse(message.Zza.In1.DateBeginInsurence, out var date1))
                        {
                            fomsMsg.DateSMO_Begin.Value = date1;
                        }
                        if (DateTime.TryParse(message.Zza.In1.DateEndInsurence, out var date2))
                        {
                            fomsMsg.DateSMO_End.Value = date2;
                        }

                        fomsMsg.RegionCode.Value = message.Zza.In1.CodeOfRegion;
                        fomsMsg.SeriaUEC.Value = message.Zza.In1.InsuranceSerNum;
                        fomsMsg.StateUEC.Value = message.Zza.In1.StateUEC;
                        
                        // Outcomes by match count. One match with both IN1.36 and IN1.45 present
                        // copies them onto the insured, links it and answers AA. One match with
                        // either value missing answers AR with application code 2. No match
                        // answers AR with HL7 code 204, and several matches answer AR with HL7
                        // code 205. Each AR case also stores a description in LogText.
                        if (iensList.Count == 1)
                        {
                            INSURED ins = (INSURED)iensList[0];
                            if (message.Zza.In1.InsuranceSerNum != null &&
                                message.Zza.In1.StateUEC != null)
                            {
                                ins.UECSeria.Value = message.Zza.In1.InsuranceSerNum;
                                ins.UECStatus.Value = message.Zza.In1.StateUEC;
                                fomsMsg.INSURED = ins;

                                ackMessage.Msa.CodeConfirm = "AA";
                            }
                            else
                            {
                                fomsMsg.LogText.Value = "Ошибка! Не куазан УЭК или статус УЭК";
                                ackMessage.Msa.CodeConfirm = "AR";
                                err.ErrorPosition.SegmentName = "IN1";
                                err.ErrorPosition.SegmentId = id.ToString();
                                err.ErrorCodeHl7.ErrorCode = "101";
                                err.LevelSeriously = "E";
                                err.ErrorCodeApp.MessageCode = "2";
                                err.ErrorCodeApp.MessageDescription = @"Не запонены поля IN1.36 или IN1.45";
                                ackMessage.ErrList.Add(err);
                            }
                        }

                        if (iensList.Count == 0)
                        {
                            fomsMsg.LogText.Value = "Не найден ЕНП застрахованного лица. Значение ЕНП: " + pid.identificator;
                            ackMessage.Msa.CodeConfirm = "AR";
                            err.ErrorCodeHl7.ErrorCode = "204";
                            err.LevelSeriously = "E";
                            err.ErrorCodeApp.MessageCode = "3";
                            err.ErrorCodeApp.MessageDescription = $"В базе не найден ЕНП с указанным значением: {pid.identificator}";
                            ackMessage.ErrList.Add(err);

                        }

                        if (iensList.Count > 1)
                        {
                            fomsMsg.LogText.Value = "Найдено больше одного ЕНП с номерном " + pid.identificator + " в БД.";
                            ackMessage.Msa.CodeConfirm = "AR";
                            err.ErrorCodeHl7.ErrorCode = "205";
                            err.LevelSeriously = "E";
                            err.ErrorCodeApp.MessageCode = "4";
                            err.ErrorCodeApp.MessageDescription = "Найдено больше одного ЕНП с номерном " + pid.identificator + " в БД.";
                            ackMessage.ErrList.Add(err);

                        }

                        // The acknowledgement uses the incoming MSH.10 both as its own message
                        // identifier and as its reference. The record is saved now, before the
                        // answer file exists.
                        ackMessage.Msh.Identificator = message.Msh.Identificator;
                        ackMessage.Msa.ReferenceIdentificator = message.Msh.Identificator;
                        personFomsAnswer.AckList.Add(ackMessage);
                        fomsMsg.Save();
                    }
                }
            }
            // The count covers only acknowledgements actually added, so messages skipped as
            // already stored are not counted.
            personFomsAnswer.EndPacket.CountMessages = personFomsAnswer.AckList.Count.ToString();
            string errors = default;
            try
            {
                // On serialization failure the method returns false, but the FOMS_UEC_MESSAGE
                // records from the loop have already been saved by then.
                pack.Uprak2File = SerializeFactory.XmlSerializeFomsHl7(personFomsAnswer, "IES.MESSAGE_PACK_UPRAK2_FILE", ref errors) as MESSAGE_PACK_UPRAK2_FILE;
            }
            catch (Exception ex)
            {
                SystemLog.Error(ex.ToString(), $@"ошибка создания пакетного файла!");
                return false;
            }
            // Same file handling as the first answer: the string from errors is written as
            // fileName.uecak2 in code page 1251 and read back into the record. These file
            // operations are outside any try, so an I/O exception leaves this method and Execute.
            pack.Uprak2File.Name.Value = fileName + ".uecak2";
            string answerFilePath = PathHelper.CombinePathAndFileName(tempName, fileName + ".uecak2");
            File.WriteAllText(answerFilePath, errors, Encoding.GetEncoding(1251));
            var data = File.ReadAllBytes(answerFilePath);
            pack.Uprak2File.File.SetData(data);
            try
            {
                // A failed save of the pack is logged and reported as false.
                pack.Save();
            }
            catch (Exception ex)
            {
                SystemLog.Error(ex.ToString(), $@"Error fmp.Save()!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Records an answer's MSA code and time on the message and turns each ERR segment into a
        /// queued record. isUecOnly receives Execute's isRegional flag and chooses between the
        /// MessageStatusCode/ApplyStatus pair and the Alrito pair. Each error goes to the first
        /// target that applies: a POLICY_ERROR on a given link, else an INSURANCE_AFFILATIION on a
        /// ZP message, else the log text of a TYPE_A message. Other message types keep no error
        /// text. Each target is saved only through a process queued on actionsResult.
        /// </summary>
        private void ProcessingErrorHl7(PACKED_POLICY_LINK packedPolicyLink, FOMS_MESSAGE message, BaseAnswerMessageTemplate zuMessage, bool isUecOnly, Process actionsResult)
        {
            string msa = zuMessage.Msa.CodeConfirm;
            DateTime result = default;
            // The creation time is parsed with a literal T, then a literal Z followed by a zzz
            // offset such as +03:00; with an offset present, the value is converted to local time.
            // Any other format, or no value, falls back to the current time.
            if (!DateTime.TryParseExact(zuMessage.Msh.DateTimeCreation, "yyyy-MM-dd\\THH:mm:ss\\Zzzz",
                CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out result))
            {
                result = DateTime.Now;
            }
            if (isUecOnly)
            {
                message.MessageStatusCode.Value = msa;
                message.ApplyStatus.Value = result;
            }
            else
            {
                message.AlritoStatusCode.Value = msa;
                message.AlritoApplyStatus.Value = result;
            }

            if (zuMessage.ErrList.Count > 0)
            {
                foreach (var err in zuMessage.ErrList)
                {
                    if (packedPolicyLink != null)
                    {
                        var polErr = (POLICY_ERROR)packedPolicyLink.PolicyErrors.AddNew();
                        // Levels F and E give IsWarning 0; every other level, including null,
                        // gives 1.
                        if (err.LevelSeriously == "F" || err.LevelSeriously == "E")
                        {
                            polErr.IsWarning.Value = 0;
                        }
                        else
                        {
                            polErr.IsWarning.Value = 1;
                        }

                        // The error text joins the position, then 'Oid >> description' from the
                        // application code and 'TableCode >> description' from the HL7 code when
                        // present, with no separator between parts. For example, position P,
                        // application O and D, and HL7 T and H give Ошибка в "P"O >> DT >> H.
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(@"Ошибка в ""{0}""", err.ErrorPosition);
                        if (err.ErrorCodeApp != null)
                        {
                            sb.AppendFormat(@"{0} >> {1}", err.ErrorCodeApp.Oid, err.ErrorCodeApp.MessageDescription);
                        }
                        if (err.ErrorCodeHl7 != null)
                        {
                            sb.AppendFormat(@"{0} >> {1}", err.ErrorCodeHl7.TableCode, err.ErrorCodeHl7.ErrorDescription);
                        }
                        polErr.ErrorText.Value = sb.ToString();
                        polErr.ErrorDate.Value = result;
                        actionsResult.SetNextProcess(polErr.CreateSaveProcess());
                    }
                    else if (message is FOMS_MESSAGE_TYPE_ZP msgZP)
                    {
                        // Each error adds a new affiliation to the message's collection. It
                        // carries the error text and the parsed time, and is tied to the message's
                        // SchetZap when there is one.
                        var insAffiliation = (INSURANCE_AFFILATIION)msgZP.InsuranceAffiliations.AddNew();
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(@"Ошибка в ""{0}""", err.ErrorPosition);
                        if (err.ErrorCodeApp != null)
                        {
                            sb.AppendFormat(@"{0} >> {1}", err.ErrorCodeApp.Oid, err.ErrorCodeApp.MessageDescription);
                        }
                        if (err.ErrorCodeHl7 != null)
                        {
                            sb.AppendFormat(@"{0} >> {1}", err.ErrorCodeHl7.TableCode, err.ErrorCodeHl7.ErrorDescription);
                        }
                        insAffiliation.ErrorText.Value = sb.ToString();
                        insAffiliation.LogTime.Value = result;
                        if (msgZP.SchetZap != null)
                        {
                            insAffiliation.SchetZap = ResultModel.EntityRef.Create<SCHET_ZAP>(msgZP.SchetZap, null);
                        }
                        actionsResult.SetNextProcess(insAffiliation.CreateSaveProcess());
                    }
                    else if (message is FOMS_MESSAGE_TYPE_A)
                    {
                        // Each error overwrites MessageLogText, so only the last error's text
                        // remains, while a save of the message is queued once per error.
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(@"Ошибка в ""{0}""", err.ErrorPosition);
                        if (err.ErrorCodeApp != null)
                        {
                            sb.AppendFormat(@"{0} >> {1}", err.ErrorCodeApp.Oid, err.ErrorCodeApp.MessageDescription);
                        }
                        if (err.ErrorCodeHl7 != null)
                        {
                            sb.AppendFormat(@"{0} >> {1}", err.ErrorCodeHl7.TableCode, err.ErrorCodeHl7.ErrorDescription);
                        }

                        message.MessageLogText.Value = sb.ToString();
                        actionsResult.SetNextProcess(message.CreateSaveProcess());
                    }
                }
            }

        }


        #region для обработки ФФОМС

        /// <summary>
        /// Обработка ответа F002 запросов ZK1
        /// </summary>
        private void ProcessZK1(PACKED_POLICY_LINK packedPolicyLink, FOMS_MESSAGE_TYPE_ZP message, object zk1, string regionCode)
        {
            // Writes a readable summary of the response into MessageLogText. For the first IN1 of
            // each result with confidence 'Д', a 'В' insurance from another region that has not
            // ended adds a non-warning POLICY_ERROR to the link. A 'П' insurance copies the first
            // NI identifier into message.Policy.Insured.ENP. The added policy error gets no save
            // process here. The RSP_ZK9 branch copies the NI identifier and lists the IN1 data of
            // each registration.
            StringBuilder sb = new StringBuilder();
            if (zk1 is RSP_ZK1 zk1r)
            {
                foreach (var qr in zk1r.QueryResponseList)
                {
                    sb.AppendFormat(@"[QRI.1: {0}]", qr.Qri.Confidence);
                    var sb1 = new StringBuilder();
                    // Comparison codes are joined with ';' and no trailing separator, so codes 1,
                    // 2 and 3 become 1;2;3.
                    for (int i = 0; i < qr.Qri.CodeCompareList.Count; i++)
                    {
                        sb1.Append(qr.Qri.CodeCompareList[i]);
                        if (qr.Qri.CodeCompareList.Count > i + 1)
                        {
                            sb1.Append(@";");
                        }
                    }
                    sb.AppendFormat(@"    [QRI.2: {0}]", sb1);
                    if (qr.In1List.Count > 0)
                    {
                        sb.AppendFormat(@"    [IN1: [IN1.1: {0}] [IN1.3: {1}] [IN1.12: {2}] [IN1.13: {3}] [IN1.15: {4}] [IN1.36: {5}]]",
                            qr.In1List[0].Id,
                            qr.In1List[0].CompanyId.Id,
                            qr.In1List[0].DateBeginInsurence,
                            qr.In1List[0].DateEndInsurence,
                            qr.In1List[0].CodeOfRegion,
                            qr.In1List[0].InsuranceSerNum);

                        if (qr.Qri.Confidence == "Д")
                        {
                            if (qr.In1List[0].InsuranceType == "В")
                            {
                                if (qr.In1List[0].CodeOfRegion != regionCode)
                                {
                                    // A missing or unparseable end date becomes DateTime.MaxValue,
                                    // so the insurance counts as still running. A parsed date is
                                    // midnight of that day, so the current time is past it on the
                                    // end date itself.
                                    DateTime dateEnd = default;
                                    if (!DateTime.TryParseExact(qr.In1List[0].DateEndInsurence, "yyyy-MM-dd",
                                            CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out dateEnd))
                                    {
                                        dateEnd = DateTime.MaxValue;
                                    }

                                    if (DateTime.Now <= dateEnd)
                                    {
                                        // The link must not be null here; Execute calls this
                                        // method only when it has a loaded link.
                                        var policyError = (POLICY_ERROR)packedPolicyLink.PolicyErrors.AddNew();
                                        policyError.IsWarning.Value = 0;
                                        policyError.ErrorText.Value = $@"Застрахованный имеет временное свидетельство в другом регионе(код региона: {qr.In1List[0].CodeOfRegion}).";
                                    }
                                }
                            }
                            else if (qr.In1List[0].InsuranceType == "П")
                            {
                                foreach (var identificators in qr.Pid.IdentificatorsList)
                                {
                                    if (identificators.identificatorType == @"NI")
                                    {
                                        message.Policy.Insured.ENP.Value = identificators.identificator;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Each result ends its own line in the log text.
                    sb.AppendLine();
                }
            }
            if (zk1 is RSP_ZK9 zk9)
            {
                foreach (var res in zk9.QueryResponseList)
                {
                    foreach (var identificators in res.Pid.IdentificatorsList)
                    {
                        if (identificators.identificatorType == @"NI")
                        {
                            message.Policy.Insured.ENP.Value = identificators.identificator;
                            break;
                        }
                    }

                    foreach (var zk8 in res.RegistrationList)
                    {
                        if (zk8.In1List.Count > 0)
                        {
                            sb.AppendFormat(@"    [IN1: [IN1.1: {0}] [IN1.3: {1}] [IN1.12: {2}] [IN1.13: {3}] [IN1.15: {4}] [IN1.36: {5}]]",
                                zk8.In1List[0].Id,
                                zk8.In1List[0].CompanyId.Id,
                                zk8.In1List[0].DateBeginInsurence,
                                zk8.In1List[0].DateEndInsurence,
                                zk8.In1List[0].CodeOfRegion,
                                zk8.In1List[0].InsuranceSerNum);
                        }

                        sb.AppendLine();
                    }
                }
            }
            message.MessageLogText.Value = sb.ToString();
        }

        /// <summary>
        /// Обработка ответа F003 запросов ZP1
        /// </summary>
        private void ProcessZP1(FOMS_MESSAGE_TYPE_ZP message, RSP_ZK1 zp1, List<Tuple<string, Process>> toCompare)
        {
            // Turns each result of a ZK1 response into an unsaved INSURANCE_AFFILATIION and adds
            // its save process to the caller's group for this message ID. Results whose comparison
            // key is already in the group are skipped. A response with no results adds one
            // placeholder record with an empty key and a fixed explanatory text, at most once per
            // group. Nothing is saved here: Execute later decides which entries of the group run.
            if (zp1.QueryResponseList.Count > 0)
            {
                foreach (var result in zp1.QueryResponseList)
                {
                    // A failure for one result, such as no IN1 entry or fewer than two PID
                    // identifiers, is logged and the next result is processed.
                    try
                    {
                        string ia_key;
                        INSURANCE_AFFILATIION insAffiliation = (INSURANCE_AFFILATIION)EntityFactory.CreateNew("IES.INSURANCE_AFFILATIION", true);
                        if (DateTime.TryParse(result.In1List[0].DateBeginInsurence, out var date1))
                        {
                            insAffiliation.DateBegin.Value = date1;
                        }
                        if (DateTime.TryParse(result.In1List[0].DateEndInsurence, out var date2))
                        {
                            insAffiliation.DateEnd.Value = date2;
                        }
                        insAffiliation.LastName.Value = result.Pid.IdentificatorsList[0].identificator;
                        insAffiliation.CodeOfTFOMS.Value = result.Pid.IdentificatorsList[1].enp.CodeTfoms;
                        insAffiliation.InsuranceType.Value = result.In1List[0].InsuranceType;
                        // A document number containing '№' is split into series and number; for
                        // 'AB№123' the series is 'AB' and the number '123' after RemoveRu. If the
                        // sign appears more than once, only the first two parts are used. Without
                        // the sign, the whole value becomes the number and the series stays unset.
                        if (result.In1List[0].InsuranceSerNum.Contains(@"№"))
                        {
                            var separated = result.In1List[0].InsuranceSerNum.Split('№');
                            insAffiliation.SeriaTypeDocum.Value = separated[0].RemoveRu();
                            insAffiliation.NumberTypeDocum.Value = separated[1].RemoveRu();
                        }
                        else
                        {
                            insAffiliation.NumberTypeDocum.Value = result.In1List[0].InsuranceSerNum;
                        }
                        if (!string.IsNullOrWhiteSpace(result.Pid.pid7))
                        {
                            insAffiliation.BirthDate.Value = result.Pid.pid7.ToDateTime();
                        }
                        if (!string.IsNullOrWhiteSpace(result.Pid.pid8) && int.TryParse(result.Pid.pid8, out int sexId))
                        {
                            insAffiliation.Sex = new SEX(sexId, null);
                        }
                        insAffiliation.InsuranceCompanyId.Value = result.In1List[0].CompanyId.Id;
                        insAffiliation.InsuranceCompanyIdType.Value = result.In1List[0].CompanyId.CompanyIdType;
                        // The log text is the confidence followed by each comparison code after ',
                        // '; for example, X with codes 1 and 2 gives 'X, 1, 2'.
                        string log = result.Qri.Confidence;
                        foreach (var code in result.Qri.CodeCompareList)
                        {
                            log += $@", {code}";
                        }
                        insAffiliation.LogText.Value = log;
                        insAffiliation.LogTime.Value = DateTime.Now;
                        // The comparison key joins begin date, end date, LastName, TFOMS code,
                        // series, number and insurer ID with spaces. Unset dates add empty text,
                        // and dates are formatted with the current culture. Two results that agree
                        // on all seven values count as the same affiliation, and only the first is
                        // kept.
                        ia_key = $@"{(!insAffiliation.DateBegin.IsNull() ? (object)insAffiliation.DateBegin.Value : null)} {
                            (!insAffiliation.DateEnd.IsNull() ? (object)insAffiliation.DateEnd.Value : null)} {
                            insAffiliation.LastName.Value} {
                            insAffiliation.CodeOfTFOMS.Value} {
                            insAffiliation.SeriaTypeDocum.Value} {
                            insAffiliation.NumberTypeDocum.Value} {
                            insAffiliation.InsuranceCompanyId.Value}";
                        if (!toCompare.Any(x => x.Item1 == ia_key))
                        {
                            // The message link and SchetZap are set only on records that enter the
                            // group.
                            insAffiliation.FomsMessage = ResultModel.EntityRef.Create<FOMS_MESSAGE_TYPE_ZP>(message, null);
                            if (message.SchetZap != null)
                            {
                                insAffiliation.SchetZap = ResultModel.EntityRef.Create<SCHET_ZAP>(message.SchetZap, null);
                            }
                            toCompare.Add(new Tuple<string, Process>(ia_key, insAffiliation.CreateSaveProcess()));
                        }
                    }
                    catch (Exception ex)
                    {
                        OutputInfo($@"IA Error :{ex}");
                    }
                }
            }
            else if (!toCompare.Any(x => x.Item1 == string.Empty))
            {
                INSURANCE_AFFILATIION insAffiliation = (INSURANCE_AFFILATIION)EntityFactory.CreateNew("IES.INSURANCE_AFFILATIION", true);
                insAffiliation.LogTime.Value = DateTime.Now;
                insAffiliation.FomsMessage = ResultModel.EntityRef.Create<FOMS_MESSAGE_TYPE_ZP>(message, null);
                if (message.SchetZap != null)
                {
                    insAffiliation.SchetZap = ResultModel.EntityRef.Create<SCHET_ZAP>(message.SchetZap, null);
                }
                insAffiliation.ErrorText.Value = "Федеральный фонд не имеет информации о страховой принадлежности лица, " +
                                         "на дату окончания лечения, рекомендуется проверить правильность заполнения " +
                                         "полей: ФИО, СНИЛС, серия и номера документа";
                toCompare.Add(new Tuple<string, Process>(string.Empty, insAffiliation.CreateSaveProcess()));
            }
        }

        /// <summary>
        /// Обработка ответа F004 запросов ZP4
        /// </summary>
        private void ProcessZP4(FOMS_MESSAGE_TYPE_ZP message, RSP_ZK9 zp4, Process actionsResult)
        {
            // For each result of a ZK9 response, queues an INSURANCE_AFFILIATION_HISTORY save,
            // then a save for every IN1 of every registration, each also added to the history's
            // collection. Unlike ProcessZP1 there is no deduplication: every save goes straight
            // onto actionsResult. One try covers all results, so a failure stops the remaining
            // results while saves already queued stay queued. An empty response queues one
            // placeholder affiliation with the fixed explanatory text.
            if (zp4.QueryResponseList.Count > 0)
            {
                try
                {
                    foreach (var result in zp4.QueryResponseList)
                    {
                        INSURANCE_AFFILIATION_HISTORY ia_history = (INSURANCE_AFFILIATION_HISTORY)EntityFactory.CreateNew("IES.INSURANCE_AFFILIATION_HISTORY", true);
                        ia_history.LastName.Value = result.Pid.IdentificatorsList[0].identificator;
                        ia_history.CodeOfTFOMS.Value = result.Pid.IdentificatorsList[1].enp.CodeTfoms;
                        if (message.SchetZap != null)
                        {
                            ia_history.SchetZap = ResultModel.EntityRef.Create<SCHET_ZAP>(message.SchetZap, null);
                        }
                        // The history save is queued before the saves of its affiliations.
                        actionsResult.SetNextProcess(ia_history.CreateSaveProcess());
                        
                        foreach (var zk8 in result.RegistrationList)
                        {
                            foreach (var in1 in zk8.In1List)
                            {
                                INSURANCE_AFFILATIION insAffiliation = (INSURANCE_AFFILATIION)ia_history.InsuranceAffiliations.AddNew();
                                insAffiliation.LastName.Value = ia_history.LastName.Value;
                                insAffiliation.InsuranceCompanyId.Value = in1.CompanyId.Id;
                                insAffiliation.InsuranceCompanyIdType.Value = in1.CompanyId.CompanyIdType;
                                if (DateTime.TryParse(in1.DateBeginInsurence, out var date1))
                                {
                                    insAffiliation.DateBegin.Value = date1;
                                }
                                if (DateTime.TryParse(in1.DateEndInsurence, out var date2))
                                {
                                    insAffiliation.DateEnd.Value = date2;
                                }

                                // Here CodeOfTFOMS takes the IN1 region code, not a PID value as
                                // in the history record.
                                insAffiliation.CodeOfTFOMS.Value = in1.CodeOfRegion;
                                insAffiliation.InsuranceType.Value = in1.InsuranceType;
                                if (in1.InsuranceSerNum.Contains(@"№"))
                                {
                                    var separated = in1.InsuranceSerNum.Split('№');
                                    insAffiliation.SeriaTypeDocum.Value = separated[0].RemoveRu();
                                    insAffiliation.NumberTypeDocum.Value = separated[1].RemoveRu();
                                }
                                else
                                {
                                    insAffiliation.NumberTypeDocum.Value = in1.InsuranceSerNum;
                                }
                                insAffiliation.LogTime.Value = DateTime.Now;
                                insAffiliation.FomsMessage = ResultModel.EntityRef.Create<FOMS_MESSAGE_TYPE_ZP>(message, null);
                                actionsResult.SetNextProcess(insAffiliation.CreateSaveProcess());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    OutputInfo($@"IA Error :{ex}");
                }
            }
            else
            {
                INSURANCE_AFFILATIION insAffiliation = (INSURANCE_AFFILATIION)EntityFactory.CreateNew("IES.INSURANCE_AFFILATIION", true);
                insAffiliation.LogTime.Value = DateTime.Now;
                insAffiliation.FomsMessage = ResultModel.EntityRef.Create<FOMS_MESSAGE_TYPE_ZP>(message, null);
                if (message.SchetZap != null)
                {
                    insAffiliation.SchetZap = ResultModel.EntityRef.Create<SCHET_ZAP>(message.SchetZap, null);
                }
                insAffiliation.ErrorText.Value = "Федеральный фонд не имеет информации о страховой принадлежности лица, " +
                                         "на дату окончания лечения, рекомендуется проверить правильность заполнения " +
                                         "полей: ФИО, СНИЛС, серия и номера документа";
                actionsResult.SetNextProcess(insAffiliation.CreateSaveProcess());
            }
        }

        /// <summary>
        /// Обработка ответа F005 запросов ZA1
        /// </summary>
        private void ProcessZK9(RSP_ZKR zk9)
        {
            // Decodes the base64 document of the first result in slices of 1024 bytes, a multiple
            // of 4, so each full slice holds whole base64 groups; whitespace in the content would
            // shift the slices and make FromBase64String fail. For example, 2500 bytes are decoded
            // as 1024, 1024 and 452. An empty result list throws on [0], and Execute stores the
            // exception message in the log row.
            var docBytes = Encoding.Default.GetBytes(zk9.QueryResponseList[0].Znd.DocumentContent);

            using (var outStream = new MemoryStream())
            {
                for (int offset = 0; offset < docBytes.Length; offset += 1024)
                {
                    byte[] buffer = Convert.FromBase64String(Encoding.Default.GetString(docBytes, offset,
                        docBytes.Length - offset > 1024 ? 1024 : docBytes.Length - offset));
                    outStream.Write(buffer, 0, buffer.Length);
                }

                // The file name picks the target table: names containing PHN go to
                // DOCTOR_ATTACHMENT, otherwise names containing MED go to MO_ATTACHMENT, and any
                // other name gets no table parameter. The loading process runs at once, not
                // through actionsResult.
                var fileName = zk9.QueryResponseList[0].Znd.DocumentName;
                var process = new Process("LoadAttachmentsFilesProcess");
                process.SetParameter("CSVFilePath", fileName);
                if (fileName.Contains(@"PHN"))
                {
                    process.SetParameter("CSVTempTableName", "DOCTOR_ATTACHMENT");
                }
                else if (fileName.Contains(@"MED"))
                {
                    process.SetParameter("CSVTempTableName", "MO_ATTACHMENT");
                }

                process.SetParameter("CSVFileContent", outStream.ToArray());
                process.Run();
            }
        }
        #endregion

        #endregion
    }
}
