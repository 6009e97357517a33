/*
 * Processes HL7-style answer packets in two flows, chosen by process name. In the response flow,
 * acknowledgements and query responses of kinds ZK1, ZK2, ZK4, ZK6, ZK9 and ZKR are read from a
 * deserialized PersonErp. Each one is matched by reference GUID to a child message of a stored
 * message pack, and its codes, dates and errors are written back; insurance affiliation records
 * are also built. Most saves are queued on one follow-up process that runs once at the end. In the
 * ZPI_ZU2 flow, an incoming request file is checked into a first acknowledgement file, then each
 * message is matched to an insured person by ENP to produce a second one; both files are written
 * to an output folder and attached to the pack. ApplyAnswer records an answer's code, date and
 * errors for every response kind, while the other private helpers each handle one specific
 * response kind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using FOMS_HL7.PersonTemplate;
using FOMS_HL7.PersonTemplate.Messages;
using FOMS_HL7.PersonTemplate.Requests;
using FOMS_HL7.PersonTemplate.TargetClasses;
using Process = RaldaVia.Common.Process;

namespace FomsResponses {
    /// <summary>
    /// Response handler that acts on only two process names and ignores any other. It keeps no
    /// state between calls: all working data lives in locals of ProcessResponse and is passed down
    /// to the helpers.
    /// </summary>
    internal sealed class ResponseProcessor : HandlerModel.ResponseHandlerBase {
        /// <summary>
        /// Log level used by every Logger.Write call in this class; the numeric value is cast
        /// straight to the enum.
        /// </summary>
        private const RaldaVia.Common.Logging.LogLevel MessageLevel = (RaldaVia.Common.Logging.LogLevel)3;

        /// <summary>
        /// Entry point. The response branch returns nothing and reports failures only through the
        /// logger. The ZPI_ZU2 branch reports its outcome through ResponseWriter: false when the
        /// first answer cannot be built, otherwise whatever BuildSecondAnswer returns.
        /// </summary>
        public override void ProcessResponse(Process process, RaldaVia.Common.ProcessOutput output) {
            string processName = AppServices.ProcessNames.GetName(process);
            // Response branch. Everything below needs the process target to be a message pack and
            // both the response and company-settings parameters to be present; if any is missing,
            // nothing happens.
            if (AppServices.TextMatcher.AreEqual(processName, "FOMS_HL7_RespProcess")) {
                try {
                    if (AppServices.ProcessTargets.GetTarget(process) is PackModel.MessagePack) {
                        PackModel.MessagePack pack = (PackModel.MessagePack)AppServices.ProcessTargets.GetTarget(process);
                        // The response and settings parameters are read with 'as', so a value of
                        // the wrong type becomes null and skips the whole branch instead of
                        // throwing.
                        PersonErp response = AppServices.ProcessLookup.GetParameter(process, "ALRITO_HL7_ResponseParameter") as PersonErp;
                        // Only the presence of the regional parameter matters, not its value.
                        // isRegional decides whether answers go to the regional or federal fields,
                        // and whether affiliations, accounts and attachments are processed at all.
                        bool isRegional = AppServices.ProcessLookup.GetParameter(process, "RegionalResponseParameter") != null;
                        InsuranceSource.CompanySettings settings = AppServices.ProcessLookup.GetParameter(process, "IES.COMPANY_SETTINGS") as InsuranceSource.CompanySettings;
                        // account keeps the first statement or invoice reached through a message
                        // subject. lastMessage is overwritten by each ZK2, ZK4 and ZK6 answer, so
                        // only the final one drives the state-based follow-up near the end.
                        MedicalActResultTypes.AccountEntity account = null;
                        MessageTypeModel.MessageType lastMessage = null;
                        // Saves and sub-processes from all the loops below are chained onto this
                        // one blank process, which runs once near the end. Anything queued on it
                        // is lost if an exception escapes before that run.
                        Process followUp = new Process("BLANK_PROCESS");
                        AppServices.ProcessFlags.SetQuiet(followUp, true);
                        AppServices.ProcessFlags.SetDeferred(followUp, true);
                        AppServices.ProcessFlags.SetBatch(followUp, true);
                        if (response != null && settings != null) {
                            // Plain acknowledgements come first. Each is handled in its own try,
                            // so a bad reference only writes a journal entry and the loop moves on
                            // to the next ack.
                            foreach (Ack ack in response.AckList) {
                                string referenceId = string.Empty;
                                try {
                                    AppServices.Logger.Write(AppServices.Strings.Concat("В айдишнике ", ack.Msa.ReferenceIdentificator), "FMPTrace", MessageLevel);
                                    referenceId = ack.Msa.ReferenceIdentificator;
                                    // A reference starting with '*' carries the message id inside
                                    // it: the code keeps the characters from index 7 up to, but
                                    // not including, the first '.'. For a reference whose first
                                    // '.' is at index 43, this takes 36 characters, the length of
                                    // a hyphenated GUID. A reference with no '.' gives a length of
                                    // -8.
                                    if (AppServices.Chars.At(referenceId, 0) == '*') {
                                        referenceId = AppServices.Substrings.Take(referenceId, 7, AppServices.Searches.IndexOf(referenceId, '.') - 7);
                                    }
                                    // Looks up stored FOMS messages by id, with the type include
                                    // and a patient log include. The type of the first hit then
                                    // decides whether the reference belongs to a patient record or
                                    // to a ZP message.
                                    QueryModel.EntityQuery query = new QueryModel.EntityQuery();
                                    AppServices.QuerySetup.SetEntityType(query, "IES.FOMS_MESSAGE");
                                    ParameterModel.ParameterCollection parameters = new ParameterModel.ParameterCollection();
                                    AppServices.ParameterLists.Add(parameters, new ClauseModel.FilterClause((ConditionModel.Condition)MessageTypeModel.MessageType.IdField, (ConditionModel.Condition)new ValueModel.ValueConstant((object)referenceId)));
                                    ((FilterModel.FilterableQuery)query).Filter = parameters;
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.Get(query), MessageTypeModel.MessageType.TypeInclude);
                                    AppServices.IncludeGroups.Add(AppServices.QueryIncludes.Get(query), new GroupModel.ConditionGroup(new ConditionModel.Condition[] { new KeyModel.ContextKey("IES.FOMS_MESSAGE_TYPE_A"), PatientSource.PatientRecord.LogInclude }));
                                    PlanModel.ExecutionPlan found = AppServices.Queries.Execute(query);
                                    if (AppServices.Results.Count(found) > 0) {
                                        if (AppServices.ResultItems.At(found, 0) is PatientSource.PatientRecord) {
                                            // The record is taken from the pack's children, not
                                            // from the query result, so the reference must also
                                            // parse as a GUID here. new Guid throws
                                            // FormatException otherwise, and the catch below
                                            // journals it.
                                            PatientSource.PatientRecord record = (PatientSource.PatientRecord)AppServices.ChildLookup.Find(((ActModel.ActEntry)pack).Children, "IES.FOMS_MESSAGE_TYPE_A", new Guid(referenceId));
                                            // When the record's data-bus log has a policy pack in
                                            // state 3, that pack moves to state 4 and is saved at
                                            // once, not through the follow-up chain.
                                            if (AppServices.PatientRecords.GetDataBusLog(record) != null && AppServices.DataBusLogs.GetPolicyPack(AppServices.PatientRecords.GetDataBusLog(record)) != null && AppServices.IntValues.Get(AppServices.PolicyPacks.GetStateField(AppServices.DataBusLogs.GetPolicyPack(AppServices.PatientRecords.GetDataBusLog(record)))) == 3) {
                                                PolicyModel.PolicyPack policyPack = AppServices.DataBusLogs.GetPolicyPack(AppServices.PatientRecords.GetDataBusLog(record));
                                                AppServices.IntFields.Set(AppServices.PolicyPacks.GetStateField(policyPack), 4);
                                                AppServices.EntityStore.Save(policyPack);
                                            }
                                            // ApplyAnswer gets the record's log, so errors become
                                            // data-bus log errors when the log exists.
                                            DataBusModel.DataBusLog recordLog = AppServices.PatientRecords.GetDataBusLog(record);
                                            ApplyAnswer(recordLog, record, ack, isRegional, followUp);
                                        } else if (AppServices.ResultItems.At(found, 0) is ZpModel.ZpMessage) {
                                            ZpModel.ZpMessage zp = (ZpModel.ZpMessage)AppServices.ChildLookup.Find(((ActModel.ActEntry)pack).Children, "IES.FOMS_MESSAGE_TYPE_ZP", new Guid(referenceId));
                                            // The log is used only if its field is already among
                                            // the entity's loaded fields. Otherwise null is
                                            // passed, and ApplyAnswer writes errors as affiliation
                                            // records under the ZP message instead of as log
                                            // errors.
                                            DataBusModel.DataBusLog zpLog = AppServices.Booleans.IsTrue(AppServices.LoadedFields.Contains(AppServices.EntityState.GetLoadedFields(zp), ZpModel.ZpMessage.LogField)) ? AppServices.ZpLogs.GetDataBusLog(zp) : null;
                                            ApplyAnswer(zpLog, zp, ack, isRegional, followUp);
                                        }
                                    }
                                } catch (Exception ex) {
                                    // Any failure within one ack, including a reference that is
                                    // not a GUID, is journaled with the reference and the
                                    // exception text.
                                    AppServices.Journal.Write(AppServices.PairFormatter.Format("кривой guid0: {0} : {1}", referenceId, AppServices.VersionFormatter.ToText(ex)));
                                }
                            }
                            // Groups queued affiliation save processes by the first 36 characters
                            // of each ZK1 reference. Several ZK1 answers to the same request
                            // therefore share one list, and duplicate affiliations are filtered
                            // across them.
                            Dictionary<string, List<Tuple<string, Process>>> requestProcesses = new Dictionary<string, List<Tuple<string, Process>>>();
                            foreach (RSP_ZK1 zk1 in response.RspZk1) {
                                try {
                                    // The key is taken and registered before the GUID check, so a
                                    // reference that fails the check still gets an empty list in
                                    // the dictionary.
                                    string key = AppServices.Substrings.Take(zk1.Msa.ReferenceIdentificator, 0, 36);
                                    List<Tuple<string, Process>> processes;
                                    if (!requestProcesses.TryGetValue(key, out processes)) {
                                        processes = new List<Tuple<string, Process>>();
                                        requestProcesses[key] = processes;
                                    }
                                    // Only a GUID key is looked up among the pack's ZP children;
                                    // other references are only journaled.
                                    if (AppServices.StringChecks.IsGuid(key)) {
                                        ZpModel.ZpMessage zp = (ZpModel.ZpMessage)AppServices.ChildLookup.Find(((ActModel.ActEntry)pack).Children, "IES.FOMS_MESSAGE_TYPE_ZP", new Guid(key));
                                        // A policy pack in state 1 moves to state 2 and is saved
                                        // immediately. This mirrors the ack branch, with its own
                                        // pair of states.
                                        if (AppServices.ZpLogs.GetDataBusLog(zp) != null && AppServices.DataBusLogs.GetPolicyPack(AppServices.ZpLogs.GetDataBusLog(zp)) != null && AppServices.IntValues.Get(AppServices.PolicyPacks.GetStateField(AppServices.DataBusLogs.GetPolicyPack(AppServices.ZpLogs.GetDataBusLog(zp)))) == 1) {
                                            PolicyModel.PolicyPack policyPack = AppServices.DataBusLogs.GetPolicyPack(AppServices.ZpLogs.GetDataBusLog(zp));
                                            AppServices.IntFields.Set(AppServices.PolicyPacks.GetStateField(policyPack), 2);
                                            AppServices.EntityStore.Save(policyPack);
                                        }
                                        DataBusModel.DataBusLog zpLog = AppServices.Booleans.IsTrue(AppServices.LoadedFields.Contains(AppServices.EntityState.GetLoadedFields(zp), ZpModel.ZpMessage.LogField)) ? AppServices.ZpLogs.GetDataBusLog(zp) : null;
                                        // With a loaded log, the ZK1 answer is only described: its
                                        // content becomes a comment, and region checks become log
                                        // errors, using the region code of the company in the
                                        // settings. Without a log, affiliation records are created
                                        // instead, and the first account reached through the
                                        // message subject is kept.
                                        if (zpLog != null) {
                                            ApplyAnswer(zpLog, zp, zk1, isRegional, followUp);
                                            if (!isRegional) {
                                                DescribeAffiliations(zpLog, zp, zk1, AppServices.StringValues.Get(AppServices.Regions.GetCodeField(AppServices.Companies.GetRegion(AppServices.CompanySettingsLinks.GetCompany(settings)))));
                                            }
                                        } else {
                                            ApplyAnswer(zpLog, zp, zk1, isRegional, followUp);
                                            if (!isRegional) {
                                                // CreateAffiliations only appends to the per-request
                                                // list. Nothing it creates is chained until the
                                                // grouped loop that runs after all ZK1 answers.
                                                CreateAffiliations(zp, zk1, processes);
                                                if (account == null && AppServices.SubjectLinks.GetSubjectRef(zp) != null) {
                                                    account = AppServices.AccountRefs.GetAccount(AppServices.SubjectLinks.GetSubjectRef(zp));
                                                }
                                            }
                                        }
                                    } else {
                                        AppServices.Journal.Write(AppServices.SingleFormatter.Format("кривой guid1: {0}", zk1.Msa.ReferenceIdentificator));
                                    }
                                } catch (Exception ex) {
                                    AppServices.Journal.Write(AppServices.PairFormatter.Format("кривой guid2: {0} : {1}", zk1.Msa.ReferenceIdentificator, AppServices.VersionFormatter.ToText(ex)));
                                }
                            }
                            // Chains the collected affiliation saves. An entry with an empty key
                            // is the placeholder made when no rows came back, and it is chained
                            // only when it is the only entry for its request. For example, a list
                            // holding only "" gives one save, while a list holding "" and k1
                            // chains only the k1 save.
                            foreach (KeyValuePair<string, List<Tuple<string, Process>>> pair in requestProcesses) {
                                foreach (Tuple<string, Process> entry in pair.Value) {
                                    if (AppServices.TextMatcher.AreNotEqual(entry.Item1, string.Empty) || pair.Value.Count == 1) {
                                        AppServices.ProcessChains.Add(followUp, entry.Item2);
                                    }
                                }
                            }
                            // ZK2 answers only record code, date and errors on the matching ZP
                            // child. With a null log, ApplyAnswer sends errors to affiliation
                            // records or to the comment, depending on the message type.
                            foreach (RSP_ZK2 zk2 in response.RspZk2) {
                                try {
                                    if (AppServices.StringChecks.IsGuid(zk2.Msa.ReferenceIdentificator)) {
                                        // lastMessage is reassigned here and in the ZK4 and ZK6
                                        // loops, so the message from the last such answer wins.
                                        lastMessage = (MessageTypeModel.MessageType)AppServices.ChildLookup.Find(((ActModel.ActEntry)pack).Children, "IES.FOMS_MESSAGE_TYPE_ZP", new Guid(zk2.Msa.ReferenceIdentificator));
                                        ApplyAnswer(null, lastMessage, zk2, isRegional, followUp);
                                    } else {
                                        AppServices.Journal.Write(AppServices.SingleFormatter.Format("кривой guid1: {0}", zk2.Msa.ReferenceIdentificator));
                                    }
                                } catch (Exception ex) {
                                    AppServices.Journal.Write(AppServices.PairFormatter.Format("кривой guid2: {0} : {1}", zk2.Msa.ReferenceIdentificator, AppServices.VersionFormatter.ToText(ex)));
                                }
                            }
                            // The ZK4 and ZK6 loops have no try of their own. An exception here
                            // skips the remaining loops, the date stamping and the follow-up run,
                            // and reaches the outer catch.
                            foreach (RSP_ZK4 zk4 in response.RspZk4) {
                                if (AppServices.StringChecks.IsGuid(zk4.Msa.ReferenceIdentificator)) {
                                    lastMessage = (MessageTypeModel.MessageType)AppServices.ChildLookup.Find(((ActModel.ActEntry)pack).Children, "IES.FOMS_MESSAGE_TYPE_ZP", new Guid(zk4.Msa.ReferenceIdentificator));
                                    ApplyAnswer(null, lastMessage, zk4, isRegional, followUp);
                                } else {
                                    AppServices.Journal.Write(AppServices.SingleFormatter.Format("кривой guid01: {0}", zk4.Msa.ReferenceIdentificator));
                                }
                            }
                            foreach (RSP_ZK6 zk6 in response.RspZk6) {
                                if (AppServices.StringChecks.IsGuid(zk6.Msa.ReferenceIdentificator)) {
                                    lastMessage = (MessageTypeModel.MessageType)AppServices.ChildLookup.Find(((ActModel.ActEntry)pack).Children, "IES.FOMS_MESSAGE_TYPE_ZP", new Guid(zk6.Msa.ReferenceIdentificator));
                                    ApplyAnswer(null, lastMessage, zk6, isRegional, followUp);
                                } else {
                                    AppServices.Journal.Write(AppServices.SingleFormatter.Format("кривой guid01: {0}", zk6.Msa.ReferenceIdentificator));
                                }
                            }
                            // ZK9 answers build an affiliation history for each returned person
                            // when the answer is federal. They can also supply the account, the
                            // same way ZK1 does.
                            foreach (RSP_ZK9 zk9 in response.RspZk9) {
                                try {
                                    if (AppServices.StringChecks.IsGuid(zk9.Msa.ReferenceIdentificator)) {
                                        ZpModel.ZpMessage zp = (ZpModel.ZpMessage)AppServices.ChildLookup.Find(((ActModel.ActEntry)pack).Children, "IES.FOMS_MESSAGE_TYPE_ZP", new Guid(zk9.Msa.ReferenceIdentificator));
                                        ApplyAnswer(null, zp, zk9, isRegional, followUp);
                                        if (!isRegional) {
                                            CreateAffiliationHistory(zp, zk9, followUp);
                                            if (account == null && AppServices.SubjectLinks.GetSubjectRef(zp) != null) {
                                                account = AppServices.AccountRefs.GetAccount(AppServices.SubjectLinks.GetSubjectRef(zp));
                                            }
                                        }
                                    } else {
                                        AppServices.Journal.Write(AppServices.SingleFormatter.Format("кривой guid1: {0}", zk9.Msa.ReferenceIdentificator));
                                    }
                                } catch (Exception ex) {
                                    AppServices.Journal.Write(AppServices.PairFormatter.Format("кривой guid2: {0} : {1}", zk9.Msa.ReferenceIdentificator, AppServices.VersionFormatter.ToText(ex)));
                                }
                            }
                            // Each ZKR answer gets a fresh data-bus row, which is saved in finally
                            // whether or not processing succeeded. Only on failure does its result
                            // field get the exception message.
                            foreach (RSP_ZKR zkr in response.RspZkr) {
                                DataBusRowModel.DataBusRow row = (DataBusRowModel.DataBusRow)AppServices.EntityFactory.Create("IES.LOG_ROW_DATA_BUS", true);
                                try {
                                    if (AppServices.StringChecks.IsGuid(zkr.Msa.ReferenceIdentificator)) {
                                        MessageTypeModel.MessageType attachmentMessage = (MessageTypeModel.MessageType)AppServices.ChildLookup.Find(((ActModel.ActEntry)pack).Children, "IES.FOMS_MESSAGE_TYPE_ZP", new Guid(zkr.Msa.ReferenceIdentificator));
                                        ApplyAnswer(null, attachmentMessage, zkr, isRegional, followUp);
                                        if (!isRegional) {
                                            // Attachments are decoded and handed to a loading
                                            // process only for federal answers.
                                            LoadAttachments(zkr);
                                        }
                                    } else {
                                        AppServices.Journal.Write(AppServices.SingleFormatter.Format("кривой guid1: {0}", zkr.Msa.ReferenceIdentificator));
                                    }
                                } catch (Exception ex) {
                                    AppServices.Logger.Write(AppServices.PairFormatter.Format("кривой guid2: {0} : {1}", zkr.Msa.ReferenceIdentificator, AppServices.VersionFormatter.ToText(ex)), "FOMS_HL7_ZPR_Process", MessageLevel);
                                    AppServices.StringFields.Set(AppServices.DataBusRowFields.GetResultField(row), AppServices.ExceptionText.GetMessage(ex));
                                } finally {
                                    // Row bookkeeping: the flag is cleared, the counter is set to
                                    // zero, a sent stamp comes from Clock.Stamp, a processed time
                                    // from Clock.Now, and the process code is this process's name.
                                    AppServices.BoolFields.Set(AppServices.DataBusRowFlags.GetFlagField(row), false);
                                    AppServices.IntFields.Set(AppServices.DataBusRowCounters.GetCounterField(row), 0);
                                    AppServices.DateFields.Set(AppServices.DataBusRowDates.GetSentField(row), AppServices.Clock.Stamp());
                                    AppServices.DateFields.Set(AppServices.DataBusRowDates.GetProcessedField(row), AppServices.Clock.Now());
                                    AppServices.StringFields.Set(AppServices.DataBusRowCodes.GetProcessCodeField(row), "FOMS_HL7_ZPR_Process");
                                    AppServices.EntityStore.Save(row);
                                }
                            }
                            try {
                                // After all answers, each pack message whose regional or federal
                                // answer date (chosen by isRegional) is still empty gets the
                                // current time.
                                using (IEnumerator<ActModel.ActEntry> messages = AppServices.Enumerables.GetEnumerator(AppServices.PackMessages.GetMessages(pack))) {
                                    while (messages.MoveNext()) {
                                        MessageTypeModel.MessageType message = (MessageTypeModel.MessageType)messages.Current;
                                        if (!AppServices.FieldChecks.HasValue(AppServices.MessageDates.GetRegionalAnswerField(message)) & isRegional) {
                                            AppServices.DateFields.Set(AppServices.MessageDates.GetRegionalAnswerField(message), AppServices.Clock.Current());
                                        }
                                        if (!AppServices.FieldChecks.HasValue(AppServices.MessageDates.GetFederalAnswerField(message)) && !isRegional) {
                                            AppServices.DateFields.Set(AppServices.MessageDates.GetFederalAnswerField(message), AppServices.Clock.Current());
                                        }
                                        // If no account was found from the answers, a ZP message
                                        // in state 5 or 11 is reloaded with its affiliations and
                                        // subject accounts, and its subject's account is taken.
                                        // This repeats for later messages only while account stays
                                        // null.
                                        if (account == null && message is ZpModel.ZpMessage) {
                                            if (AppServices.IntValues.Get(AppServices.MessageStates.GetStateField(message)) == 5 || AppServices.IntValues.Get(AppServices.MessageStates.GetStateField(message)) == 11) {
                                                ZpModel.ZpMessage zp = (ZpModel.ZpMessage)message;
                                                AppServices.EntityMessages.Set(zp, new ListModel.MessageList());
                                                AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Get(zp), new GroupModel.ConditionGroup(new ConditionModel.Condition[] { ZpModel.ZpMessage.AffiliationsField, SubjectModel.AccountSubject.AccountsField }));
                                                AppServices.EntityLoader.Load(zp);
                                                account = AppServices.SubjectLinks.GetSubjectRef(zp) != null ? AppServices.AccountRefs.GetAccount(AppServices.SubjectLinks.GetSubjectRef(zp)) : null;
                                            }
                                        }
                                    }
                                }
                            } catch (Exception ex) {
                                // Failures in stamping or in the account lookup are logged and do
                                // not stop the follow-up step below.
                                AppServices.Logger.Write(AppServices.VersionFormatter.ToText(ex), "TimeSetError", MessageLevel);
                            }
                            try {
                                // Federal answers only. A found statement or invoice is loaded
                                // with its details; unless its state is already 1, it is set to
                                // state 2 and a state process is chained. After that, the last
                                // ZK2, ZK4 or ZK6 message's state selects one extra follow-up.
                                if (!isRegional) {
                                    if (account != null) {
                                        if (account is StatementModel.Statement) {
                                            StatementModel.Statement statement = (StatementModel.Statement)account;
                                            AppServices.IncludeLists.Add(AppServices.EntityIncludes.Get(account), StatementModel.Statement.DetailsInclude);
                                            AppServices.EntityLoader.Load(account);
                                            // A null state counts the same as any value other than
                                            // 1.
                                            if (AppServices.FieldChecks.IsNull(AppServices.StatementStates.GetStateField(statement)) || AppServices.IntValues.Get(AppServices.StatementStates.GetStateField(statement)) != 1) {
                                                AppServices.IntFields.Set(AppServices.StatementStates.GetStateField(statement), 2);
                                                AppServices.ProcessChains.Add(followUp, AppServices.EntityProcesses.CreateStateProcess(statement));
                                            }
                                        } else if (account is BillingModel.Invoice) {
                                            BillingModel.Invoice invoice = (BillingModel.Invoice)account;
                                            AppServices.IncludeLists.Add(AppServices.EntityIncludes.Get(invoice), BillingModel.Invoice.DetailsInclude);
                                            AppServices.EntityLoader.Load(invoice);
                                            if (AppServices.FieldChecks.IsNull(AppServices.InvoiceStates.GetStateField(invoice)) || AppServices.IntValues.Get(AppServices.InvoiceStates.GetStateField(invoice)) != 1) {
                                                AppServices.IntFields.Set(AppServices.InvoiceStates.GetStateField(invoice), 2);
                                                AppServices.ProcessChains.Add(followUp, AppServices.EntityProcesses.CreateStateProcess(invoice));
                                            }
                                        }
                                    }
                                    if (lastMessage != null) {
                                        // States 6, 7, 8 and 10 each map to their own follow-up
                                        // builder; any other state adds nothing. lastMessage is
                                        // cast to ZpMessage for each builder.
                                        switch (AppServices.IntValues.Get(AppServices.MessageStates.GetStateField(lastMessage))) {
                                            case 6:
                                                AppServices.ProcessChains.Add(followUp, AppServices.ZpFollowUps.ForStateSix((ZpModel.ZpMessage)lastMessage));
                                                break;
                                            case 7:
                                                AppServices.ProcessChains.Add(followUp, AppServices.ZpFollowUps.ForStateSeven((ZpModel.ZpMessage)lastMessage));
                                                break;
                                            case 8:
                                                AppServices.ProcessChains.Add(followUp, AppServices.ZpFollowUps.ForStateEight((ZpModel.ZpMessage)lastMessage));
                                                break;
                                            case 10:
                                                AppServices.ProcessChains.Add(followUp, AppServices.ZpFollowUps.ForStateTen((ZpModel.ZpMessage)lastMessage));
                                                break;
                                        }
                                    }
                                }
                                // The chained process also runs for regional answers, so the saves
                                // queued by ApplyAnswer still happen. An exception anywhere in
                                // this try, including inside Run, is only logged.
                                AppServices.ProcessRunner.Run(followUp);
                            } catch (Exception ex) {
                                AppServices.Logger.Write(AppServices.VersionFormatter.ToText(ex), "AfterLoadProcessingError: ", MessageLevel);
                            }
                        }
                    }
                } catch (Exception ex) {
                    // Catches whatever the inner handlers miss, such as a failed pack cast or an
                    // error in the ZK4 or ZK6 loops. Nothing queued on followUp runs in that case.
                    AppServices.Logger.Write(AppServices.VersionFormatter.ToText(ex), "RespProcessError: ", MessageLevel);
                }
                return;
            }
            // Second flow. Any process name other than the two handled ones returns without
            // writing output.
            if (!AppServices.TextMatcher.AreEqual(processName, "FOMS_HL7_ZPI_ZU2_Process")) {
                return;
            }
            // Parameters are cast directly, so a parameter of the wrong type throws
            // InvalidCastException. This branch has no catch.
            FileInfo file = (FileInfo)AppServices.ProcessLookup.GetParameter(process, "File");
            UprFileModel.UprMessageFile uprFile = (UprFileModel.UprMessageFile)AppServices.ProcessLookup.GetParameter(process, "Obj");
            string outputFolder = (string)AppServices.ProcessLookup.GetParameter(process, "Out");
            // The request is deserialized once, and the same object feeds both answers.
            // BuildFirstAnswer may fill in its batch id from the file name, and BuildSecondAnswer
            // then relies on that id.
            PersonErp request = FOMS_HL7.XML.XmlStreamer.Deserialize<PersonErp>(AppServices.FileSources.Open(file));
            Ak1FileModel.Ak1File firstAnswer = BuildFirstAnswer(request, file, outputFolder);
            // A null first answer means the batch had no id and no file name, or the AK1 file
            // could not be built or written.
            if (firstAnswer == null) {
                AppServices.Journal.Write("Во время подготовки первого ответа произошла ошибка. Выход.");
                AppServices.ResponseWriter.Write(output, process, false);
                return;
            }
            AppServices.ResponseWriter.Write(output, process, BuildSecondAnswer(request, uprFile, firstAnswer, file, outputFolder));
        }

        /// <summary>
        /// Builds the first acknowledgement. It clears any earlier import of the same batch, checks
        /// required fields in each message, and writes the result as a .uecak1 file whose bytes are
        /// also stored on the returned file entity.
        /// </summary>
        private Ak1FileModel.Ak1File BuildFirstAnswer(PersonErp request, FileInfo file, string outputFolder) {
            QueryModel.EntityQuery packQuery = new QueryModel.EntityQuery("IES.FOMS_MESSAGE_PACK");
            ParameterModel.ParameterCollection packParameters = new ParameterModel.ParameterCollection();
            AppServices.ParameterLists.Add(packParameters, new ClauseModel.FilterClause((ConditionModel.Condition)new GroupModel.ConditionGroup((OperatorModel.CompareOperator)PackModel.MessagePack.IdField), (ConditionModel.Condition)new ValueModel.ValueConstant((object)request.BeginPacket.Identificator)));
            ((FilterModel.FilterableQuery)packQuery).Filter = packParameters;
            PlanModel.ExecutionPlan packs = AppServices.Queries.Execute(packQuery);
            // Exactly one stored pack with this batch id means the batch was imported before. Its
            // UEC messages, UPR file, AK1 and AK2 files, and finally the pack itself are deleted,
            // so the batch can be loaded again from scratch.
            if (AppServices.Results.Count(packs) == 1) {
                QueryModel.EntityQuery uecQuery = new QueryModel.EntityQuery("IES.FOMS_UEC_MESSAGE");
                ((FilterModel.FilterableQuery)uecQuery).Filter = new ClauseModel.FilterClause((ConditionModel.Condition)new GroupModel.ConditionGroup((OperatorModel.CompareOperator)MessageTypeModel.MessageType.PackField), (ConditionModel.Condition)new ValueModel.ValueConstant((object)request.BeginPacket.Identificator));
                // Every UEC message filtered by the batch id is deleted one by one as the result
                // is enumerated.
                using (IEnumerator<ActModel.ActEntry> uecMessages = AppServices.ResultEnumeration.Get(AppServices.Queries.Execute(uecQuery))) {
                    while (uecMessages.MoveNext()) {
                        AppServices.EntityStore.Delete((UecModel.UecMessage)uecMessages.Current);
                    }
                }
                QueryModel.EntityQuery uprQuery = new QueryModel.EntityQuery("IES.MESSAGE_PACK_UPRMES_FILE");
                ((FilterModel.FilterableQuery)uprQuery).Filter = new ClauseModel.FilterClause((ConditionModel.Condition)new GroupModel.ConditionGroup((OperatorModel.CompareOperator)UprFileModel.UprMessageFile.PackField), (ConditionModel.Condition)new ValueModel.ValueConstant((object)request.BeginPacket.Identificator));
                AppServices.EntityStore.Delete(AppServices.ResultItems.At(AppServices.Queries.Execute(uprQuery), 0));
                QueryModel.EntityQuery ak1Query = new QueryModel.EntityQuery("IES.MESSAGE_PACK_UPRAK1_FILE");
                ((FilterModel.FilterableQuery)ak1Query).Filter = new ClauseModel.FilterClause((ConditionModel.Condition)new GroupModel.ConditionGroup((OperatorModel.CompareOperator)Ak1FileModel.Ak1File.PackField), (ConditionModel.Condition)new ValueModel.ValueConstant((object)request.BeginPacket.Identificator));
                AppServices.EntityStore.Delete(AppServices.ResultItems.At(AppServices.Queries.Execute(ak1Query), 0));
                QueryModel.EntityQuery ak2Query = new QueryModel.EntityQuery("IES.MESSAGE_PACK_UPRAK2_FILE");
                ((FilterModel.FilterableQuery)ak2Query).Filter = new ClauseModel.FilterClause((ConditionModel.Condition)new GroupModel.ConditionGroup((OperatorModel.CompareOperator)Ak2FileModel.Ak2File.PackField), (ConditionModel.Condition)new ValueModel.ValueConstant((object)request.BeginPacket.Identificator));
                AppServices.EntityStore.Delete(AppServices.ResultItems.At(AppServices.Queries.Execute(ak2Query), 0));
                // The pack is deleted after the entities that were filtered by its id.
                AppServices.EntityStore.Delete((PackModel.MessagePack)AppServices.ResultItems.At(packs, 0));
            }
            Ak1FileModel.Ak1File result = null;
            AppServices.Journal.Write("Подготовка первого ответа:");
            PersonErp answer = new PersonErp();
            // File name without extension. It names both output files and stands in for a missing
            // batch id.
            string fileName = AppServices.FileNames.WithoutExtension(AppServices.FileSources.GetName(file));
            AppServices.PersonErpSetup.Init(answer);
            AppServices.BatchHeaders.Fill(answer.BeginPacket);
            // A missing BHS.11 batch id is replaced by the file name and reported with an AE ack
            // whose error points at segment BHS. If there is no file name either, the method
            // returns null and ProcessResponse reports false.
            if (request.BeginPacket.Identificator == null) {
                Ack batchAck = new Ack();
                ERR batchError = new ERR();
                if (fileName != null) {
                    request.BeginPacket.Identificator = fileName;
                    batchAck.Msa.CodeConfirm = "AE";
                    batchAck.Msa.ReferenceIdentificator = fileName;
                    batchError.ErrorPosition.SegmentName = "BHS";
                    batchError.ErrorPosition.SegmentId = "0";
                    batchError.ErrorCodeHl7.ErrorCode = "100";
                    batchError.LevelSeriously = "I";
                    batchError.ErrorCodeApp.MessageCode = "0";
                    batchError.ErrorCodeApp.MessageDescription = "Не запонено поле BHS.11";
                    batchAck.ErrList.Add(batchError);
                } else {
                    AppServices.Journal.Write("Отсутствует идентификатор BHS.11");
                    return result;
                }
                answer.AckList.Add(batchAck);
            }
            // The answer's batch id and its reference id both echo the request's batch id.
            answer.BeginPacket.Identificator = request.BeginPacket.Identificator;
            answer.BeginPacket.ReferenceIdentificator = request.BeginPacket.Identificator;
            int number = 0;
            // One ack per request message, numbered from 1. A missing required field (MSH.10, the
            // first PID identifier, IN1.36 or IN1.45) sets CE, with HL7 error code 101 and an
            // application code from 1 to 4.
            foreach (ZPI_ZU2 message in request.ZpiZu2) {
                number++;
                Ack ack = new Ack();
                ERR error = new ERR();
                AppServices.MessageHeaders.Fill(ack.Msh, ack);
                if (message.Msh.Identificator == null) {
                    ack.Msa.CodeConfirm = "CE";
                    // Without MSH.10, the reference is built as '*' + batch id + '*' + position;
                    // for example, batch id B and the third message give "*B*3". Each later check
                    // sets the reference back to MSH.10, so this form stays only when the PID,
                    // IN1.36 and IN1.45 checks all pass.
                    ack.Msa.ReferenceIdentificator = AppServices.FourPartJoin.Concat("*", request.BeginPacket.Identificator, "*", number.ToString());
                    error.ErrorPosition.SegmentName = "MSH";
                    error.ErrorPosition.SegmentId = number.ToString();
                    error.ErrorCodeHl7.ErrorCode = "101";
                    error.LevelSeriously = "E";
                    error.ErrorCodeApp.MessageCode = "1";
                    error.ErrorCodeApp.MessageDescription = "Не запонено поле MSH.10";
                    ack.ErrList.Add(error);
                }
                // Only the first PID identifier is checked.
                if (message.Zza.Pid.IdentificatorsList[0].identificator == null) {
                    ack.Msa.CodeConfirm = "CE";
                    ack.Msa.ReferenceIdentificator = message.Msh.Identificator;
                    error.ErrorPosition.SegmentName = "PID";
                    error.ErrorPosition.SegmentId = number.ToString();
                    error.ErrorCodeHl7.ErrorCode = "101";
                    error.LevelSeriously = "E";
                    error.ErrorCodeApp.MessageCode = "2";
                    error.ErrorCodeApp.MessageDescription = "Не запонено поле PID.3 CX.1";
                    ack.ErrList.Add(error);
                }
                if (message.Zza.In1.InsuranceSerNum == null) {
                    ack.Msa.CodeConfirm = "CE";
                    ack.Msa.ReferenceIdentificator = message.Msh.Identificator;
                    error.ErrorPosition.SegmentName = "IN1";
                    error.ErrorPosition.SegmentId = number.ToString();
                    error.ErrorCodeHl7.ErrorCode = "101";
                    error.LevelSeriously = "E";
                    error.ErrorCodeApp.MessageCode = "3";
                    error.ErrorCodeApp.MessageDescription = "Не запонено поле IN1.36";
                    ack.ErrList.Add(error);
                }
                if (message.Zza.In1.StateUEC == null) {
                    ack.Msa.CodeConfirm = "CE";
                    ack.Msa.ReferenceIdentificator = message.Msh.Identificator;
                    error.ErrorPosition.SegmentName = "IN1";
                    error.ErrorPosition.SegmentId = number.ToString();
                    error.ErrorCodeHl7.ErrorCode = "101";
                    error.LevelSeriously = "E";
                    error.ErrorCodeApp.MessageCode = "4";
                    error.ErrorCodeApp.MessageDescription = "Не запонено поле IN1.45";
                    ack.ErrList.Add(error);
                }
                // An ack with no errors gets CA and references its message's MSH.10.
                if (ack.ErrList.Count == 0) {
                    ack.Msa.CodeConfirm = "CA";
                    ack.Msa.ReferenceIdentificator = message.Msh.Identificator;
                }
                answer.AckList.Add(ack);
            }
            AppServices.Journal.Write("все сообщения обработаны;");
            // The count includes every ack, the batch ack too. For example, two messages plus a
            // missing BHS.11 give "3".
            answer.EndPacket.CountMessages = answer.AckList.Count.ToString();
            try {
                AppServices.Journal.Write("создание пакетного файла;");
                string content = default;
                // PackFileBuilder returns the file entity and also hands back the serialized text
                // through content. The text is written with the encoding obtained for 1251 and
                // then read back as bytes, so the stored content matches what was written to disk.
                result = AppServices.PackFileBuilder.Build(answer, "IES.MESSAGE_PACK_UPRAK1_FILE", ref content) as Ak1FileModel.Ak1File;
                AppServices.StringFields.Set(AppServices.PackFileNames.GetNameField(result), AppServices.Strings.Concat(fileName, ".uecak1"));
                string path = AppServices.Strings.Combine(outputFolder, AppServices.Strings.Concat(fileName, ".uecak1"));
                AppServices.Journal.Write(AppServices.SingleFormatter.Format("", path));
                AppServices.TextFiles.WriteAll(path, content, AppServices.Encodings.Get(1251));
                byte[] bytes = AppServices.ByteSources.ReadFile(path);
                AppServices.BinaryFields.Set(AppServices.PackFileContents.GetContentField(result), bytes);
                AppServices.Journal.Write("запись пакетного файла произведена!");
            } catch (Exception ex) {
                // Any failure while building or writing the file makes the whole first answer
                // null.
                AppServices.Logger.Write(AppServices.VersionFormatter.ToText(ex), "ошибка создания пакетного файла!", MessageLevel);
                return null;
            }
            return result;
        }

        /// <summary>
        /// Builds the second acknowledgement and links the pack to its UPR file, its first answer
        /// and the new AK2 file. It returns a boxed bool: false when the AK2 file cannot be built
        /// or the pack cannot be saved, true otherwise. Failures while writing the file are not
        /// caught here.
        /// </summary>
        private object BuildSecondAnswer(PersonErp request, UprFileModel.UprMessageFile uprFile, Ak1FileModel.Ak1File firstAnswer, FileInfo file, string outputFolder) {
            AppServices.Journal.Write("Подготовка второго ответа:");
            string fileName = AppServices.FileNames.WithoutExtension(AppServices.FileSources.GetName(file));
            PersonErp answer = new PersonErp();
            DateTime now = AppServices.Clock.Now();
            AppServices.PersonErpSetup.Init(answer);
            AppServices.BatchHeaders.Fill(answer.BeginPacket);
            answer.BeginPacket.Identificator = request.BeginPacket.Identificator;
            answer.BeginPacket.ReferenceIdentificator = request.BeginPacket.Identificator;
            // The batch id must parse as a GUID. new Guid throws FormatException otherwise, and
            // that exception reaches the caller.
            PackModel.MessagePack pack = (PackModel.MessagePack)AppServices.EntityLookup.Get("IES.FOMS_MESSAGE_PACK", new Guid(request.BeginPacket.Identificator));
            AppServices.MessagePackLinks.SetUprFile(pack, uprFile);
            AppServices.MessagePackAk1.SetAk1File(pack, firstAnswer);
            AppServices.EntityStore.Edit(pack);
            // now is read once, so the pack date and every UEC message's date and time share the
            // same instant.
            AppServices.DateFields.Set(AppServices.MessagePackDates.GetDateField(pack), now.Date);
            int number = 0;
            string content = default;
            DateTime insuranceDate = default;
            // insuranceDate is reused across messages and fields. It is copied into a field only
            // when its own TryParse succeeds.
            foreach (ZPI_ZU2 message in request.ZpiZu2) {
                Ack ack = new Ack();
                ERR error = new ERR();
                AppServices.MessageHeaders.Fill(ack.Msh, ack);
                number++;
                // Without MSH.10, the ack is added at once with CE and no insured lookup. It uses
                // the same '*batch*position' reference as the first answer.
                if (message.Msh.Identificator == null) {
                    AppServices.Journal.Write(AppServices.PairFormatter.Format("Не запонено поле MSH.10. *{0}*{1} ", request.BeginPacket.Identificator, number.ToString()));
                    ack.Msa.CodeConfirm = "CE";
                    ack.Msa.ReferenceIdentificator = AppServices.FourPartJoin.Concat("*", request.BeginPacket.Identificator, "*", number.ToString());
                    error.ErrorPosition.SegmentName = "MSH";
                    error.ErrorPosition.SegmentId = number.ToString();
                    error.ErrorCodeHl7.ErrorCode = "101";
                    error.LevelSeriously = "E";
                    error.ErrorCodeApp.MessageCode = "1";
                    error.ErrorCodeApp.MessageDescription = "Не запонено поле MSH.10";
                    ack.ErrList.Add(error);
                    answer.AckList.Add(ack);
                } else {
                    // A message is processed only when no UEC message with its id already exists
                    // in the store. Otherwise no ack is added for it, so CountMessages can be
                    // lower than the number of request messages.
                    QueryModel.EntityQuery uecQuery = new QueryModel.EntityQuery("IES.FOMS_UEC_MESSAGE");
                    ((FilterModel.FilterableQuery)uecQuery).Filter = new ClauseModel.FilterClause((ConditionModel.Condition)new GroupModel.ConditionGroup((OperatorModel.CompareOperator)MessageTypeModel.MessageType.IdField), (ConditionModel.Condition)new ValueModel.ValueConstant((object)message.Msh.Identificator));
                    if (AppServices.Results.Count(AppServices.Queries.Execute(uecQuery)) == 0) {
                        // The UEC message is taken from the pack's children by the MSH.10 GUID,
                        // put into edit mode, stamped with date, time and state 13, and linked to
                        // the pack.
                        UecModel.UecMessage uec = (UecModel.UecMessage)AppServices.ChildLookup.Find(((ActModel.ActEntry)pack).Children, "IES.FOMS_UEC_MESSAGE", new Guid(message.Msh.Identificator));
                        AppServices.EntityStore.Edit(uec);
                        AppServices.DateFields.Set(AppServices.MessageDates.GetDateField(uec), now.Date);
                        AppServices.DateFields.Set(AppServices.MessageDates.GetTimeField(uec), now);
                        AppServices.IntFields.Set(AppServices.MessageStates.GetStateField(uec), 13);
                        AppServices.UecMessageLinks.SetPack(uec, (PackModel.MessagePack)AppServices.References.GetTarget(pack));
                        Identificators identificator = message.Zza.Pid.IdentificatorsList[0];
                        string enp = identificator.identificator;
                        // Insured persons are looked up by the ENP from the first PID identifier,
                        // ordered and with the card include. The number of hits decides the
                        // outcome below.
                        QueryModel.EntityQuery insuredQuery = new QueryModel.EntityQuery("IES.INSURED");
                        ParameterModel.ParameterCollection insuredParameters = new ParameterModel.ParameterCollection();
                        AppServices.ParameterLists.Add(insuredParameters, new ClauseModel.FilterClause((ConditionModel.Condition)new GroupModel.ConditionGroup((OperatorModel.CompareOperator)InsuredModel.Insured.EnpField), (ConditionModel.Condition)new ValueModel.ValueConstant((object)enp)));
                        ((FilterModel.FilterableQuery)insuredQuery).Filter = insuredParameters;
                        AppServices.QueryOrdering.Set(insuredQuery, new ListModel.MessageList((OperatorModel.CompareOperator)InsuredModel.Insured.OrderField));
                        AppServices.IncludeLists.Add(AppServices.QueryIncludes.Get(insuredQuery), InsuredModel.Insured.CardInclude);
                        PlanModel.ExecutionPlan insuredFound = AppServices.Queries.Execute(insuredQuery);
                        // UEC message fields are filled from the request before the outcome is
                        // known, so they are saved even for rejected messages.
                        AppServices.StringFields.Set(AppServices.UecMessageFields.GetEnpField(uec), identificator.identificator);
                        AppServices.StringFields.Set(AppServices.UecMessageFields.GetTfomsCodeField(uec), identificator.enp.CodeTfoms);
                        AppServices.StringFields.Set(AppServices.UecMessageFields.GetCompanyIdField(uec), message.Zza.In1.CompanyId.Id);
                        AppServices.StringFields.Set(AppServices.UecMessageFields.GetCompanyIdTypeField(uec), message.Zza.In1.CompanyId.CompanyIdType);
                        if (AppServices.DateParsing.TryParse(message.Zza.In1.DateBeginInsurence, ref insuranceDate)) {
                            AppServices.DateFields.Set(AppServices.UecMessageDates.GetBeginField(uec), insuranceDate);
                        }
                        if (AppServices.DateParsing.TryParse(message.Zza.In1.DateEndInsurence, ref insuranceDate)) {
                            AppServices.DateFields.Set(AppServices.UecMessageDates.GetEndField(uec), insuranceDate);
                        }
                        AppServices.StringFields.Set(AppServices.UecMessageFields.GetRegionField(uec), message.Zza.In1.CodeOfRegion);
                        AppServices.StringFields.Set(AppServices.UecMessageFields.GetCardNumberField(uec), message.Zza.In1.InsuranceSerNum);
                        AppServices.StringFields.Set(AppServices.UecMessageFields.GetCardStateField(uec), message.Zza.In1.StateUEC);
                        // One hit: the card number and state from IN1.36 and IN1.45 are copied to
                        // the insured, and the UEC message is linked to it with AA. If either
                        // value is missing, the ack is AR with error code 101.
                        if (AppServices.Results.Count(insuredFound) == 1) {
                            InsuredModel.Insured insured = (InsuredModel.Insured)AppServices.ResultItems.At(insuredFound, 0);
                            if (message.Zza.In1.InsuranceSerNum != null && message.Zza.In1.StateUEC != null) {
                                AppServices.StringFields.Set(AppServices.InsuredFields.GetCardNumberField(insured), message.Zza.In1.InsuranceSerNum);
                                AppServices.StringFields.Set(AppServices.InsuredFields.GetCardStateField(insured), message.Zza.In1.StateUEC);
                                AppServices.UecInsuredLinks.SetInsured(uec, insured);
                                ack.Msa.CodeConfirm = "AA";
                            } else {
                                AppServices.StringFields.Set(AppServices.UecMessageFields.GetCommentField(uec), "Ошибка! Не куазан УЭК или статус УЭК");
                                ack.Msa.CodeConfirm = "AR";
                                error.ErrorPosition.SegmentName = "IN1";
                                error.ErrorPosition.SegmentId = number.ToString();
                                error.ErrorCodeHl7.ErrorCode = "101";
                                error.LevelSeriously = "E";
                                error.ErrorCodeApp.MessageCode = "2";
                                error.ErrorCodeApp.MessageDescription = "Не запонены поля IN1.36 или IN1.45";
                                ack.ErrList.Add(error);
                            }
                        }
                        // No hit gives AR with HL7 code 204, and more than one hit gives AR with
                        // 205. Both cases put the ENP into the comment and the error description,
                        // and neither sets an error position.
                        if (AppServices.Results.Count(insuredFound) == 0) {
                            AppServices.StringFields.Set(AppServices.UecMessageFields.GetCommentField(uec), AppServices.Strings.Concat("Не найден ЕНП застрахованного лица. Значение ЕНП: ", identificator.identificator));
                            ack.Msa.CodeConfirm = "AR";
                            error.ErrorCodeHl7.ErrorCode = "204";
                            error.LevelSeriously = "E";
                            error.ErrorCodeApp.MessageCode = "3";
                            error.ErrorCodeApp.MessageDescription = AppServices.Strings.Concat("В базе не найден ЕНП с указанным значением: ", identificator.identificator);
                            ack.ErrList.Add(error);
                        }
                        if (AppServices.Results.Count(insuredFound) > 1) {
                            AppServices.StringFields.Set(AppServices.UecMessageFields.GetCommentField(uec), AppServices.ThreePartJoin.Concat("Найдено больше одного ЕНП с номерном ", identificator.identificator, " в БД."));
                            ack.Msa.CodeConfirm = "AR";
                            error.ErrorCodeHl7.ErrorCode = "205";
                            error.LevelSeriously = "E";
                            error.ErrorCodeApp.MessageCode = "4";
                            error.ErrorCodeApp.MessageDescription = AppServices.ThreePartJoin.Concat("Найдено больше одного ЕНП с номерном ", identificator.identificator, " в БД.");
                            ack.ErrList.Add(error);
                        }
                        // The ack's own id and its reference both echo MSH.10. The UEC message is
                        // saved per message, before the AK2 file exists.
                        ack.Msh.Identificator = message.Msh.Identificator;
                        ack.Msa.ReferenceIdentificator = message.Msh.Identificator;
                        answer.AckList.Add(ack);
                        AppServices.EntityStore.Save(uec);
                    }
                }
            }
            answer.EndPacket.CountMessages = answer.AckList.Count.ToString();
            try {
                // The AK2 file is built from the answer and attached to the pack; its text comes
                // back through content.
                AppServices.MessagePackAk2.SetAk2File(pack, AppServices.PackFileBuilder.Build(answer, "IES.MESSAGE_PACK_UPRAK2_FILE", ref content) as Ak2FileModel.Ak2File);
            } catch (Exception ex) {
                AppServices.Logger.Write(AppServices.VersionFormatter.ToText(ex), "ошибка создания пакетного файла!", MessageLevel);
                return false;
            }
            // Same pattern as the first answer: the file is named fileName.uecak2, written to the
            // output folder with the 1251 encoding, and read back into the content field.
            AppServices.StringFields.Set(AppServices.PackFileNames.GetNameField(AppServices.MessagePackAk2Files.GetAk2File(pack)), AppServices.Strings.Concat(fileName, ".uecak2"));
            string path = AppServices.Strings.Combine(outputFolder, AppServices.Strings.Concat(fileName, ".uecak2"));
            AppServices.TextFiles.WriteAll(path, content, AppServices.Encodings.Get(1251));
            byte[] bytes = AppServices.ByteSources.ReadFile(path);
            AppServices.BinaryFields.Set(AppServices.PackFileContents.GetContentField(AppServices.MessagePackAk2Files.GetAk2File(pack)), bytes);
            try {
                // This save stores the pack's links and the AK2 file; a failure here returns
                // false.
                AppServices.EntityStore.Save(pack);
            } catch (Exception ex) {
                AppServices.Logger.Write(AppServices.VersionFormatter.ToText(ex), "Error fmp.Save()!", MessageLevel);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Records one answer on a message. Its MSA confirmation code and MSH creation time go to
        /// the regional or federal fields. Each ERR becomes a data-bus log error when a log is
        /// given, otherwise an affiliation record for a ZP message or a comment for a patient
        /// record. All saves are only chained onto followUp, so nothing persists until it runs.
        /// </summary>
        private void ApplyAnswer(DataBusModel.DataBusLog log, MessageTypeModel.MessageType message, BaseAnswerMessageTemplate answer, bool isRegional, Process followUp) {
            string code = answer.Msa.CodeConfirm;
            DateTime answerDate = default;
            // The creation time must match exactly: date, a literal T, time, a literal Z, then a
            // zzz offset such as +03:00. Any other form falls back to the current time.
            if (!AppServices.ExactDateParsing.TryParse(answer.Msh.DateTimeCreation, "yyyy-MM-dd\\THH:mm:ss\\Zzzz", AppServices.Cultures.Get(), DateTimeStyles.AssumeLocal, ref answerDate)) {
                answerDate = AppServices.Clock.Current();
            }
            if (isRegional) {
                AppServices.StringFields.Set(AppServices.MessageTypeFields.GetRegionalCodeField(message), code);
                AppServices.DateFields.Set(AppServices.MessageDates.GetRegionalAnswerField(message), answerDate);
            } else {
                AppServices.StringFields.Set(AppServices.MessageTypeFields.GetFederalCodeField(message), code);
                AppServices.DateFields.Set(AppServices.MessageDates.GetFederalAnswerField(message), answerDate);
            }
            // With no ERR segments, only the code and date change, and nothing is chained for this
            // answer.
            if (answer.ErrList.Count > 0) {
                foreach (ERR error in answer.ErrList) {
                    if (log != null) {
                        ErrorModel.DataBusError logError = (ErrorModel.DataBusError)AppServices.ChildCollections.AddNew(AppServices.DataBusLogErrors.GetErrors(log));
                        // ERR levels F and E map to level 0; any other value maps to 1.
                        if (AppServices.StringOps.Equal(error.LevelSeriously, "F") || AppServices.StringOps.Equal(error.LevelSeriously, "E")) {
                            AppServices.IntFields.Set(AppServices.DataBusErrorFields.GetLevelField(logError), 0);
                        } else {
                            AppServices.IntFields.Set(AppServices.DataBusErrorFields.GetLevelField(logError), 1);
                        }
                        // Error text: a header line with the formatted position, then a line with
                        // the application OID and description, then a line with the HL7 table code
                        // and description. The last two are added only when that part is present.
                        StringBuilder text = new StringBuilder();
                        AppServices.Builders.AppendLine(text, AppServices.SingleFormatter.Format("Ошибка в \"{0}\"", error.ErrorPosition));
                        if (error.ErrorCodeApp != null) {
                            AppServices.Builders.AppendLine(text, AppServices.PairFormatter.Format("{0} >> {1}", error.ErrorCodeApp.Oid, error.ErrorCodeApp.MessageDescription));
                        }
                        if (error.ErrorCodeHl7 != null) {
                            AppServices.Builders.AppendLine(text, AppServices.PairFormatter.Format("{0} >> {1}", error.ErrorCodeHl7.TableCode, error.ErrorCodeHl7.ErrorDescription));
                        }
                        AppServices.StringFields.Set(AppServices.DataBusErrorTexts.GetTextField(logError), AppServices.VersionFormatter.ToText(text));
                        AppServices.DateFields.Set(AppServices.DataBusErrorDates.GetDateField(logError), answerDate);
                        AppServices.ProcessChains.Add(followUp, AppServices.EntityProcesses.CreateSaveProcess(logError));
                    } else if (message is ZpModel.ZpMessage) {
                        ZpModel.ZpMessage zp = (ZpModel.ZpMessage)message;
                        AffiliationModel.InsuranceAffiliation affiliation = (AffiliationModel.InsuranceAffiliation)AppServices.ChildCollections.AddNew(AppServices.ZpAffiliations.Get(zp));
                        StringBuilder text = new StringBuilder();
                        AppServices.Builders.AppendLine(text, AppServices.SingleFormatter.Format("Ошибка в \"{0}\"", error.ErrorPosition));
                        if (error.ErrorCodeApp != null) {
                            AppServices.Builders.AppendLine(text, AppServices.PairFormatter.Format("{0} >> {1}", error.ErrorCodeApp.Oid, error.ErrorCodeApp.MessageDescription));
                        }
                        if (error.ErrorCodeHl7 != null) {
                            AppServices.Builders.AppendLine(text, AppServices.PairFormatter.Format("{0} >> {1}", error.ErrorCodeHl7.TableCode, error.ErrorCodeHl7.ErrorDescription));
                        }
                        AppServices.StringFields.Set(AppServices.AffiliationFields.GetCommentField(affiliation), AppServices.VersionFormatter.ToText(text));
                        AppServices.DateFields.Set(AppServices.AffiliationDates.GetCreatedField(affiliation), answerDate);
                        if (AppServices.SubjectLinks.GetSubjectRef(zp) != null) {
                            AppServices.AffiliationSubjects.Set(affiliation, (SubjectModel.AccountSubject)AppServices.References.GetTarget(AppServices.SubjectLinks.GetSubjectRef(zp)));
                        }
                        AppServices.ProcessChains.Add(followUp, AppServices.EntityProcesses.CreateSaveProcess(affiliation));
                    } else if (message is PatientSource.PatientRecord) {
                        StringBuilder text = new StringBuilder();
                        AppServices.Builders.AppendLine(text, AppServices.SingleFormatter.Format("Ошибка в \"{0}\"", error.ErrorPosition));
                        if (error.ErrorCodeApp != null) {
                            AppServices.Builders.AppendLine(text, AppServices.PairFormatter.Format("{0} >> {1}", error.ErrorCodeApp.Oid, error.ErrorCodeApp.MessageDescription));
                        }
                        if (error.ErrorCodeHl7 != null) {
                            AppServices.Builders.AppendLine(text, AppServices.PairFormatter.Format("{0} >> {1}", error.ErrorCodeHl7.TableCode, error.ErrorCodeHl7.ErrorDescription));
                        }
                        AppServices.StringFields.Set(AppServices.MessageTypeFields.GetCommentField(message), AppServices.VersionFormatter.ToText(text));
                        AppServices.ProcessChains.Add(followUp, AppServices.EntityProcesses.CreateSaveProcess(message));
                    }
                }
            }
        }

        /// <summary>
        /// Turns a response into a readable comment on the ZP message. For ZK1 it also adds log
        /// errors for temporary certificates still valid in another region, and copies national
        /// ids. The whole text replaces the message comment at the end.
        /// </summary>
        private void DescribeAffiliations(DataBusModel.DataBusLog log, ZpModel.ZpMessage message, object response, string regionCode) {
            StringBuilder text = new StringBuilder();
            DateTime endDate = default;
            // For each ZK1 row: the QRI confidence, its compare codes joined by ';' (codes A, B, C
            // give "A;B;C"), a summary of the first IN1 segment, then a line break.
            if (response is RSP_ZK1) {
                foreach (QueryResponse_ZP1 item in ((RSP_ZK1)response).QueryResponseList) {
                    AppServices.FormatAppender.Append(text, "[QRI.1: {0}]", item.Qri.Confidence);
                    StringBuilder codes = new StringBuilder();
                    for (int index = 0; index < item.Qri.CodeCompareList.Count; index++) {
                        AppServices.Builders.Append(codes, item.Qri.CodeCompareList[index]);
                        if (item.Qri.CodeCompareList.Count > index + 1) {
                            AppServices.Builders.Append(codes, ";");
                        }
                    }
                    AppServices.FormatAppender.Append(text, "    [QRI.2: {0}]", codes);
                    if (item.In1List.Count > 0) {
                        AppServices.ArgsAppender.Append(text, "    [IN1: [IN1.1: {0}] [IN1.3: {1}] [IN1.12: {2}] [IN1.13: {3}] [IN1.15: {4}] [IN1.36: {5}]]", new object[] { item.In1List[0].Id, item.In1List[0].CompanyId.Id, item.In1List[0].DateBeginInsurence, item.In1List[0].DateEndInsurence, item.In1List[0].CodeOfRegion, item.In1List[0].InsuranceSerNum });
                        // The checks apply only to rows with confidence "Д", and only the first
                        // IN1 segment of the row is examined.
                        if (AppServices.StringOps.Equal(item.Qri.Confidence, "Д")) {
                            if (AppServices.ObjectEquality.AreSame(item.In1List[0].InsuranceType, 'В')) {
                                // Type 'В' outside the company region: an end date that does not
                                // parse exactly as yyyy-MM-dd becomes DateTime.MaxValue. An
                                // open-ended certificate therefore counts as still valid and
                                // raises a level 0 log error naming its region code.
                                if (!AppServices.StringOps.Equal(item.In1List[0].CodeOfRegion, regionCode)) {
                                    if (!AppServices.ExactDateParsing.TryParse(item.In1List[0].DateEndInsurence, "yyyy-MM-dd", AppServices.Cultures.Get(), DateTimeStyles.AssumeLocal, ref endDate)) {
                                        endDate = DateTime.MaxValue;
                                    }
                                    if (AppServices.DateCompare.IsBefore(AppServices.Clock.Current(), endDate)) {
                                        // The error is added to the log's error collection here
                                        // and is not chained for saving within this method.
                                        ErrorModel.DataBusError logError = (ErrorModel.DataBusError)AppServices.ChildCollections.AddNew(AppServices.DataBusLogErrors.GetErrors(log));
                                        AppServices.IntFields.Set(AppServices.DataBusErrorFields.GetLevelField(logError), 0);
                                        AppServices.StringFields.Set(AppServices.DataBusErrorTexts.GetTextField(logError), AppServices.SingleFormatter.Format("Застрахованный имеет временное свидетельство в другом регионе(код региона: {0}).", item.In1List[0].CodeOfRegion));
                                    }
                                }
                            } else if (AppServices.ObjectEquality.AreSame(item.In1List[0].InsuranceType, 'П')) {
                                foreach (Identificators identificator in item.Pid.IdentificatorsList) {
                                    if (AppServices.TextMatcher.AreEqual(identificator.identificatorType, "NI")) {
                                        AppServices.StringFields.Set(AppServices.InsuredFields.GetNationalIdField(AppServices.PatientInsured.GetInsured(AppServices.ZpPatients.GetPatient(message))), identificator.identificator);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    AppServices.LineAppender.Append(text);
                }
            }
            // For ZK9 responses, the first NI identifier of each row is copied, and the first IN1
            // of each registration is listed on its own line; this part adds no log errors.
            if (response is RSP_ZK9) {
                foreach (QueryResponse_ZK9 item in ((RSP_ZK9)response).QueryResponseList) {
                    foreach (Identificators identificator in item.Pid.IdentificatorsList) {
                        if (AppServices.TextMatcher.AreEqual(identificator.identificatorType, "NI")) {
                            AppServices.StringFields.Set(AppServices.InsuredFields.GetNationalIdField(AppServices.PatientInsured.GetInsured(AppServices.ZpPatients.GetPatient(message))), identificator.identificator);
                            break;
                        }
                    }
                    foreach (Registration_ZK8 registration in item.RegistrationList) {
                        if (registration.In1List.Count > 0) {
                            AppServices.ArgsAppender.Append(text, "    [IN1: [IN1.1: {0}] [IN1.3: {1}] [IN1.12: {2}] [IN1.13: {3}] [IN1.15: {4}] [IN1.36: {5}]]", new object[] { registration.In1List[0].Id, registration.In1List[0].CompanyId.Id, registration.In1List[0].DateBeginInsurence, registration.In1List[0].DateEndInsurence, registration.In1List[0].CodeOfRegion, registration.In1List[0].InsuranceSerNum });
                        }
                        AppServices.LineAppender.Append(text);
                    }
                }
            }
            AppServices.StringFields.Set(AppServices.MessageTypeFields.GetCommentField(message), AppServices.VersionFormatter.ToText(text));
        }

        /// <summary>
        /// Creates one affiliation per ZK1 row and appends its save process to the shared
        /// per-request list, skipping rows whose key is already there. With no rows, it adds one
        /// placeholder affiliation under an empty key. Nothing is chained here; ProcessResponse
        /// decides which entries run.
        /// </summary>
        private void CreateAffiliations(ZpModel.ZpMessage message, RSP_ZK1 response, List<Tuple<string, Process>> processes) {
            DateTime date = default;
            int sex = default;
            if (response.QueryResponseList.Count > 0) {
                foreach (QueryResponse_ZP1 item in response.QueryResponseList) {
                    // Each row has its own try, so a row that throws while its segments are read
                    // is journaled and skipped while the other rows continue.
                    try {
                        AffiliationModel.InsuranceAffiliation affiliation = (AffiliationModel.InsuranceAffiliation)AppServices.EntityFactory.Create("IES.INSURANCE_AFFILATIION", true);
                        // date is shared: begin and end are set only when their own parse
                        // succeeds.
                        if (AppServices.DateParsing.TryParse(item.In1List[0].DateBeginInsurence, ref date)) {
                            AppServices.DateFields.Set(AppServices.AffiliationDates.GetBeginField(affiliation), date);
                        }
                        if (AppServices.DateParsing.TryParse(item.In1List[0].DateEndInsurence, ref date)) {
                            AppServices.DateFields.Set(AppServices.AffiliationDates.GetEndField(affiliation), date);
                        }
                        AppServices.StringFields.Set(AppServices.AffiliationFields.GetEnpField(affiliation), item.Pid.IdentificatorsList[0].identificator);
                        // The TFOMS code comes from the second PID identifier, while the ENP comes
                        // from the first.
                        AppServices.StringFields.Set(AppServices.AffiliationFields.GetTfomsCodeField(affiliation), item.Pid.IdentificatorsList[1].enp.CodeTfoms);
                        AppServices.StringFields.Set(AppServices.AffiliationFields.GetInsuranceTypeField(affiliation), item.In1List[0].InsuranceType);
                        // A series and number held in one value and separated by '№' are split,
                        // with the first part as the series and the second as the number, both
                        // trimmed. For example, "AB № 123" gives series AB and number 123. Without
                        // '№', the whole value is the number.
                        if (AppServices.StringOps.Contains(item.In1List[0].InsuranceSerNum, "№")) {
                            string[] parts = AppServices.Splitter.Split(item.In1List[0].InsuranceSerNum, new char[] { '№' });
                            AppServices.StringFields.Set(AppServices.AffiliationFields.GetSeriesField(affiliation), AppServices.Trimmer.Trim(parts[0]));
                            AppServices.StringFields.Set(AppServices.AffiliationFields.GetNumberField(affiliation), AppServices.Trimmer.Trim(parts[1]));
                        } else {
                            AppServices.StringFields.Set(AppServices.AffiliationFields.GetNumberField(affiliation), item.In1List[0].InsuranceSerNum);
                        }
                        if (!AppServices.StringChecks.IsNullOrEmpty(item.Pid.pid7)) {
                            AppServices.DateFields.Set(AppServices.AffiliationDates.GetBirthDateField(affiliation), AppServices.DateConversion.Parse(item.Pid.pid7));
                        }
                        // Sex is set only when PID.8 parses as an integer; that integer is mapped
                        // through SexValues.FromCode.
                        if (!AppServices.StringChecks.IsNullOrEmpty(item.Pid.pid8) && AppServices.IntParsing.TryParse(item.Pid.pid8, ref sex)) {
                            AppServices.AffiliationSex.Set(affiliation, AppServices.SexValues.FromCode(sex, null));
                        }
                        AppServices.StringFields.Set(AppServices.AffiliationFields.GetCompanyIdField(affiliation), item.In1List[0].CompanyId.Id);
                        AppServices.StringFields.Set(AppServices.AffiliationFields.GetCompanyIdTypeField(affiliation), item.In1List[0].CompanyId.CompanyIdType);
                        // The stored confidence starts from QRI.1, and each compare code is
                        // appended to it through SingleFormatter.
                        string confidence = item.Qri.Confidence;
                        foreach (string compareCode in item.Qri.CodeCompareList) {
                            confidence = AppServices.Strings.Concat(confidence, AppServices.SingleFormatter.Format("", compareCode));
                        }
                        AppServices.StringFields.Set(AppServices.AffiliationFields.GetConfidenceField(affiliation), confidence);
                        AppServices.DateFields.Set(AppServices.AffiliationDates.GetCreatedField(affiliation), AppServices.Clock.Now());
                        // Deduplication key made of seven values separated by spaces: begin and
                        // end dates (null when unset), ENP, TFOMS code, series, number and company
                        // id. Rows that agree on all seven produce a single save, even across ZK1
                        // answers that share the request key.
                        string key = AppServices.ManyFormatter.Format("{0} {1} {2} {3} {4} {5} {6}", new object[] {
                            !AppServices.FieldChecks.IsNull(AppServices.AffiliationDates.GetBeginField(affiliation)) ? (object)AppServices.DateValues.Get(AppServices.AffiliationDates.GetBeginField(affiliation)) : null,
                            !AppServices.FieldChecks.IsNull(AppServices.AffiliationDates.GetEndField(affiliation)) ? (object)AppServices.DateValues.Get(AppServices.AffiliationDates.GetEndField(affiliation)) : null,
                            AppServices.StringValues.Get(AppServices.AffiliationFields.GetEnpField(affiliation)),
                            AppServices.StringValues.Get(AppServices.AffiliationFields.GetTfomsCodeField(affiliation)),
                            AppServices.StringValues.Get(AppServices.AffiliationFields.GetSeriesField(affiliation)),
                            AppServices.StringValues.Get(AppServices.AffiliationFields.GetNumberField(affiliation)),
                            AppServices.StringValues.Get(AppServices.AffiliationFields.GetCompanyIdField(affiliation)) });
                        // A duplicate row still creates its affiliation entity, but that entity
                        // gets no message or subject link and no save process.
                        if (!System.Linq.Enumerable.Any(processes, entry => AppServices.TextMatcher.AreEqual(entry.Item1, key))) {
                            AppServices.AffiliationMessages.Set(affiliation, (ZpModel.ZpMessage)AppServices.References.GetTarget(message));
                            if (AppServices.SubjectLinks.GetSubjectRef(message) != null) {
                                AppServices.AffiliationSubjects.Set(affiliation, (SubjectModel.AccountSubject)AppServices.References.GetTarget(AppServices.SubjectLinks.GetSubjectRef(message)));
                            }
                            processes.Add(new Tuple<string, Process>(key, AppServices.EntityProcesses.CreateSaveProcess(affiliation)));
                        }
                    } catch (Exception ex) {
                        AppServices.Journal.Write(AppServices.SingleFormatter.Format("IA Error :{0}", AppServices.VersionFormatter.ToText(ex)));
                    }
                }
            } else if (!System.Linq.Enumerable.Any(processes, entry => AppServices.TextMatcher.AreEqual(entry.Item1, string.Empty))) {
                AffiliationModel.InsuranceAffiliation affiliation = (AffiliationModel.InsuranceAffiliation)AppServices.EntityFactory.Create("IES.INSURANCE_AFFILATIION", true);
                AppServices.DateFields.Set(AppServices.AffiliationDates.GetCreatedField(affiliation), AppServices.Clock.Now());
                AppServices.AffiliationMessages.Set(affiliation, (ZpModel.ZpMessage)AppServices.References.GetTarget(message));
                if (AppServices.SubjectLinks.GetSubjectRef(message) != null) {
                    AppServices.AffiliationSubjects.Set(affiliation, (SubjectModel.AccountSubject)AppServices.References.GetTarget(AppServices.SubjectLinks.GetSubjectRef(message)));
                }
                AppServices.StringFields.Set(AppServices.AffiliationFields.GetCommentField(affiliation), "Федеральный фонд не имеет информации о страховой принадлежности лица, на дату окончания лечения, рекомендуется проверить правильность заполнения полей: ФИО, СНИЛС, серия и номера документа");
                processes.Add(new Tuple<string, Process>(string.Empty, AppServices.EntityProcesses.CreateSaveProcess(affiliation)));
            }
        }

        /// <summary>
        /// For each ZK9 row, creates a history entity with ENP and TFOMS code, plus an affiliation
        /// child for each IN1 of every registration. Unlike CreateAffiliations, there is no
        /// deduplication, and saves are chained directly on followUp, with each history before its
        /// affiliations.
        /// </summary>
        private void CreateAffiliationHistory(ZpModel.ZpMessage message, RSP_ZK9 response, Process followUp) {
            DateTime date = default;
            if (response.QueryResponseList.Count > 0) {
                // One try covers the whole loop, so an exception in any row skips every row after
                // it; saves already chained stay chained.
                try {
                    foreach (QueryResponse_ZK9 item in response.QueryResponseList) {
                        HistoryModel.AffiliationHistory history = (HistoryModel.AffiliationHistory)AppServices.EntityFactory.Create("IES.INSURANCE_AFFILIATION_HISTORY", true);
                        AppServices.StringFields.Set(AppServices.HistoryFields.GetEnpField(history), item.Pid.IdentificatorsList[0].identificator);
                        AppServices.StringFields.Set(AppServices.HistoryFields.GetTfomsCodeField(history), item.Pid.IdentificatorsList[1].enp.CodeTfoms);
                        if (AppServices.SubjectLinks.GetSubjectRef(message) != null) {
                            AppServices.HistorySubjects.Set(history, (SubjectModel.AccountSubject)AppServices.References.GetTarget(AppServices.SubjectLinks.GetSubjectRef(message)));
                        }
                        AppServices.ProcessChains.Add(followUp, AppServices.EntityProcesses.CreateSaveProcess(history));
                        foreach (Registration_ZK8 registration in item.RegistrationList) {
                            foreach (IN1 insurance in registration.In1List) {
                                // Affiliations are added as children of the history entity, not of
                                // the ZP message, and are also linked to the message.
                                AffiliationModel.InsuranceAffiliation affiliation = (AffiliationModel.InsuranceAffiliation)AppServices.ChildCollections.AddNew(AppServices.HistoryAffiliations.Get(history));
                                AppServices.StringFields.Set(AppServices.AffiliationFields.GetEnpField(affiliation), AppServices.StringValues.Get(AppServices.HistoryFields.GetEnpField(history)));
                                AppServices.StringFields.Set(AppServices.AffiliationFields.GetCompanyIdField(affiliation), insurance.CompanyId.Id);
                                AppServices.StringFields.Set(AppServices.AffiliationFields.GetCompanyIdTypeField(affiliation), insurance.CompanyId.CompanyIdType);
                                if (AppServices.DateParsing.TryParse(insurance.DateBeginInsurence, ref date)) {
                                    AppServices.DateFields.Set(AppServices.AffiliationDates.GetBeginField(affiliation), date);
                                }
                                if (AppServices.DateParsing.TryParse(insurance.DateEndInsurence, ref date)) {
                                    AppServices.DateFields.Set(AppServices.AffiliationDates.GetEndField(affiliation), date);
                                }
                                // In these child affiliations, the TFOMS code field takes the IN1
                                // region code, and the ENP is copied from the history rather than
                                // read again.
                                AppServices.StringFields.Set(AppServices.AffiliationFields.GetTfomsCodeField(affiliation), insurance.CodeOfRegion);
                                AppServices.StringFields.Set(AppServices.AffiliationFields.GetInsuranceTypeField(affiliation), insurance.InsuranceType);
                                if (AppServices.StringOps.Contains(insurance.InsuranceSerNum, "№")) {
                                    string[] parts = AppServices.Splitter.Split(insurance.InsuranceSerNum, new char[] { '№' });
                                    AppServices.StringFields.Set(AppServices.AffiliationFields.GetSeriesField(affiliation), AppServices.Trimmer.Trim(parts[0]));
                                    AppServices.StringFields.Set(AppServices.AffiliationFields.GetNumberField(affiliation), AppServices.Trimmer.Trim(parts[1]));
                                } else {
                                    AppServices.StringFields.Set(AppServices.AffiliationFields.GetNumberField(affiliation), insurance.InsuranceSerNum);
                                }
                                AppServices.DateFields.Set(AppServices.AffiliationDates.GetCreatedField(affiliation), AppServices.Clock.Now());
                                AppServices.AffiliationMessages.Set(affiliation, (ZpModel.ZpMessage)AppServices.References.GetTarget(message));
                                AppServices.ProcessChains.Add(followUp, AppServices.EntityProcesses.CreateSaveProcess(affiliation));
                            }
                        }
                    }
                } catch (Exception ex) {
                    AppServices.Journal.Write(AppServices.SingleFormatter.Format("IA Error :{0}", AppServices.VersionFormatter.ToText(ex)));
                }
            } else {
                AffiliationModel.InsuranceAffiliation affiliation = (AffiliationModel.InsuranceAffiliation)AppServices.EntityFactory.Create("IES.INSURANCE_AFFILATIION", true);
                AppServices.DateFields.Set(AppServices.AffiliationDates.GetCreatedField(affiliation), AppServices.Clock.Now());
                AppServices.AffiliationMessages.Set(affiliation, (ZpModel.ZpMessage)AppServices.References.GetTarget(message));
                if (AppServices.SubjectLinks.GetSubjectRef(message) != null) {
                    AppServices.AffiliationSubjects.Set(affiliation, (SubjectModel.AccountSubject)AppServices.References.GetTarget(AppServices.SubjectLinks.GetSubjectRef(message)));
                }
                AppServices.StringFields.Set(AppServices.AffiliationFields.GetCommentField(affiliation), "Федеральный фонд не имеет информации о страховой принадлежности лица, на дату окончания лечения, рекомендуется проверить правильность заполнения полей: ФИО, СНИЛС, серия и номера документа");
                AppServices.ProcessChains.Add(followUp, AppServices.EntityProcesses.CreateSaveProcess(affiliation));
            }
        }

        /// <summary>
        /// Only the first row's ZND document is read, and its content must be Base64 text. The text
        /// is turned into bytes with the default encoding and decoded back in slices of 1024 bytes;
        /// each slice is Base64-decoded and appended to a stream.
        /// </summary>
        private void LoadAttachments(RSP_ZKR response) {
            byte[] content = AppServices.Encoders.GetBytes(AppServices.DefaultEncoding.Get(), response.QueryResponseList[0].Znd.DocumentContent);
            using (MemoryStream stream = new MemoryStream()) {
                // 1024 is a multiple of 4, so with one byte per character every full slice holds
                // whole Base64 groups. For example, 2500 bytes give slices of 1024, 1024 and 452.
                for (int offset = 0; offset < content.Length; offset += 1024) {
                    byte[] chunk = AppServices.ByteSources.FromBase64(AppServices.Decoders.GetString(AppServices.DefaultEncoding.Get(), content, offset, content.Length - offset > 1024 ? 1024 : content.Length - offset));
                    AppServices.StreamWriting.Write(stream, chunk, 0, chunk.Length);
                }
                string documentName = response.QueryResponseList[0].Znd.DocumentName;
                // The load process gets the document name as its file path.
                Process loadProcess = new Process("LoadAttachmentsFilesProcess");
                AppServices.ProcessParameters.Set(loadProcess, "CSVFilePath", documentName);
                // The temp table is chosen by name, with PHN checked before MED; a name containing
                // neither sets no table parameter.
                if (AppServices.StringOps.Contains(documentName, "PHN")) {
                    AppServices.ProcessParameters.Set(loadProcess, "CSVTempTableName", "DOCTOR_ATTACHMENT");
                } else if (AppServices.StringOps.Contains(documentName, "MED")) {
                    AppServices.ProcessParameters.Set(loadProcess, "CSVTempTableName", "MO_ATTACHMENT");
                }
                // The decoded bytes are passed as a parameter, and the load process runs at once
                // rather than being chained onto the response's follow-up.
                AppServices.ProcessParameters.Set(loadProcess, "CSVFileContent", AppServices.StreamBytes.ToArray(stream));
                AppServices.ProcessRunner.Run(loadProcess);
            }
        }
    }
}
