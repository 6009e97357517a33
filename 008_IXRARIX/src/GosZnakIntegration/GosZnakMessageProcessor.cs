/*
 * Applies GosZnak exchange files to insured-person message entities and builds the outgoing policy
 * request packet. ProcessMessage chooses a branch from the process name and the runtime type of
 * the process subject. For an incoming file it loads the attached bytes into an XmlDocument and
 * reads segments with local-name() XPath. It then finds the matching GosZnakMessagePack or
 * GosZnakMessage entities and writes codes, dates, error texts and a numeric insured status onto
 * them. The incoming stages are linked through stored fields: an Appak2 code "AA" makes an entry
 * eligible for a policy order, the order's MSH.10 Guid is what an ACK's MSA.2 is matched against,
 * and an ACK code "AA" makes it eligible for an invoice. For a PolicyPack subject it creates and
 * fills a new pack, reloads it with person data, and writes one ZPI_ZA7 per message via
 * CreatePolicyRequest into a serialized file.
 */
namespace GosZnakIntegration {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    
    
    /// <summary>
    /// Declares no fields, so each call works only on its arguments, the entities it queries and
    /// the first value of the insurance source cache.
    /// </summary>
    internal sealed class GosZnakMessageProcessor : MessageProcessorBase {
        
        // Methods
        public override void ProcessMessage(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
            // Every branch's locals are declared together. nodeEnumerator, disposable and
            // messageEnumerator are shared names, but only one branch runs per call, so they never
            // hold values from two branches at once.
            Appak1Message appak1Message;
            XmlDocument appak1Document;
            XmlNode appak1NumberNode;
            XmlNode appak1DateNode;
            MemoryStream appak1Stream;
            string appak1Number;
            EntityQuery appak1Query;
            ExecutionPlan appak1Result;
            GosZnakMessagePack appak1Pack;
            Dictionary<Guid, string> appak1Codes;
            System.Collections.IEnumerator nodeEnumerator;
            string ackCode;
            string ackMessageId;
            IDisposable disposable;
            IEnumerator<ActEntry> messageEnumerator;
            GosZnakMessage appak1Entry;
            Appak2Message appak2Message;
            XmlDocument appak2Document;
            XmlNode appak2NumberNode;
            XmlNode appak2DateNode;
            MemoryStream appak2Stream;
            string appak2Number;
            EntityQuery appak2Query;
            ExecutionPlan appak2Result;
            GosZnakMessagePack appak2Pack;
            Dictionary<Guid, string> appak2Codes;
            string appak2AckCode;
            string appak2AckMessageId;
            GosZnakMessage appak2Entry;
            PolicyOrderMessage orderMessage;
            XmlDocument orderDocument;
            XmlNode orderIdNode;
            string orderId;
            XmlNodeList orders;
            string orderDate;
            MemoryStream orderStream;
            List<string> orderNumbers;
            Dictionary<string, string> orderNumbersByKey;
            int orderIndex;
            string orderKey;
            string orderNumber;
            List<List<string>> orderChunks;
            Dictionary<string, string> chunkedNumbersByKey;
            int chunkStart;
            int chunkEnd;
            int chunkIndex;
            int chunkItem;
            string chunkKey;
            string chunkNumber;
            AckMessage ackMessage;
            XmlDocument ackDocument;
            XmlNode ackDateNode;
            XmlNode ackCodeNode;
            XmlNode ackReferenceNode;
            MemoryStream ackStream;
            string ackCodeValue;
            string ackReferenceValue;
            string ackDateValue;
            EntityQuery ackQuery;
            ParameterCollection ackParameters;
            ExecutionPlan ackResult;
            Dictionary<Guid, bool> ackPacks;
            GosZnakMessage ackEntry;
            InvoiceMessage invoiceMessage;
            XmlDocument invoiceDocument;
            XmlNodeList invoiceInsurances;
            string invoiceDate;
            MemoryStream invoiceStream;
            List<string> invoiceNumbers;
            int invoiceIndex;
            string invoiceNumber;
            List<List<string>> invoiceChunks;
            int invoiceChunkStart;
            int invoiceChunkEnd;
            int invoiceChunkIndex;
            int invoiceChunkItem;
            string invoiceChunkNumber;
            PolicyPack policyPack;
            GosZnakMessagePack messagePack;
            InsuranceSource.Entry insuranceSource;
            Dictionary<string, object> procedureParameters;
            GosZnakMessagePack filledPack;
            EntityQuery packQuery;
            ExecutionPlan packResult;
            FOMS_HL7.PersonTemplate.PersonCard personCard;
            string messageText;
            string fileName;
            // Only the send branch assigns a value, when MessageSerializer.Serialize fills it
            // through ref. That text is then written to disk and returned as the response.
            messageText = default(string);
            // Each incoming branch needs the process name "GosZnakMessagesProcess" and a subject
            // of the branch's message type. The subject is cast only after the is check has
            // passed.
            if ((AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "GosZnakMessagesProcess") && (AppServices.ProcessSubjects.GetSubject(process) is Appak1Message))) {
                appak1Message = ((Appak1Message)(AppServices.ProcessSubjects.GetSubject(process)));
                appak1Document = new XmlDocument();
                // The subject's file content is cast to byte[], so content of any other type
                // throws InvalidCastException before parsing starts. The stream is disposed in
                // finally right after Load, because the XmlDocument then holds its own node tree.
                appak1Stream = new MemoryStream(((byte[])(AppServices.FileContents.GetContent(AppServices.MessageFiles.GetFile(appak1Message)))));
                try {
                    AppServices.XmlDocuments.Load(appak1Document, appak1Stream);
                }
                finally {
                    if ((appak1Stream != null)) {
                        AppServices.Disposables.Dispose(appak1Stream);
                    }
                }
                // The BHS.12 text is the key compared with GosZnakMessagePack.Number. Matching on
                // local-name() ignores namespaces, so these paths find the elements whatever
                // prefix or namespace the file declares.
                appak1NumberNode = AppServices.XmlNodeSelectors.SelectSingleNode(appak1Document, ".//*[local-name()=\'ZPIMessageBatch\']/*[local-name()=\'BHS\']/*[local-name()=\'BHS.12\']");
                // Read once here, and the same BHS.7 text is parsed as the Appak1 date of every
                // entry that has an MSA result.
                appak1DateNode = AppServices.XmlNodeSelectors.SelectSingleNode(appak1Document, ".//*[local-name()=\'ZPIMessageBatch\']/*[local-name()=\'BHS\']/*[local-name()=\'BHS.7\']");
                // When the file has no BHS.12, the branch ends without querying and without
                // writing any response, not even the null one.
                if ((appak1NumberNode != null)) {
                    appak1Number = AppServices.XmlTexts.GetInnerText(appak1NumberNode);
                    // Loads at most one pack with the given number, together with its messages and
                    // each message's insured person and state, because the loop below writes
                    // status fields on those objects.
                    appak1Query = new EntityQuery("IES.GOSZNAK_MESSAGE_PACK");
                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(appak1Query), new ConditionGroup(((CompareOperator)(GosZnakMessagePack.Messages))));
                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(appak1Query), new ConditionGroup(new Condition[] {
                                        GosZnakMessagePack.Messages,
                                        GosZnakMessage.Insured,
                                        InsuredPerson.State}));
                    ((FilterableQuery)(appak1Query)).Filter = new FilterClause(GosZnakMessagePack.Number, new ConstantValue(((object)(appak1Number))));
                    ((FilterableQuery)(appak1Query)).MaxCount = 1;
                    appak1Result = AppServices.QueryRunner.Execute(appak1Query);
                    // If no pack has this number, a null response is written at the end of this
                    // block and no entity is changed.
                    if ((AppServices.ResultCounts.GetCount(appak1Result) > 0)) {
                        appak1Pack = ((GosZnakMessagePack)(AppServices.ResultItems.GetItem(appak1Result, 0)));
                        // Each MSA under ZPIMessageBatch/ACK carries one per-message result: MSA.1
                        // is the code and MSA.2 is the message id.
                        XmlNodeList appak1Acks = AppServices.XmlNodeListSelectors.SelectNodes(appak1Document, ".//*[local-name()=\'ZPIMessageBatch\']/*[local-name()=\'ACK\']/*[local-name()=\'MSA\']");
                        appak1Codes = new Dictionary<Guid, string>();
                        nodeEnumerator = AppServices.XmlNodeLists.GetEnumerator(appak1Acks);
                        try {
                            for (; AppServices.Enumerators.MoveNext(nodeEnumerator); ) {
                                XmlNode appak1Ack = ((XmlNode)(AppServices.EnumeratorItems.GetCurrent(nodeEnumerator)));
                                ackCode = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(appak1Ack, ".//*[local-name()=\'MSA.1\']"));
                                ackMessageId = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(appak1Ack, ".//*[local-name()=\'MSA.2\']"));
                                // MSA.2 must be Guid text, or new Guid throws FormatException. A
                                // repeated id makes Dictionary.Add throw ArgumentException. Either
                                // failure aborts the file before any message entity is touched.
                                appak1Codes.Add(new Guid(ackMessageId), ackCode);
                            }
                        }
                        finally {
                            // The XmlNodeList enumerator is disposed only if it implements
                            // IDisposable, which is why the as-cast and null check are used
                            // instead of a direct Dispose.
                            disposable = (nodeEnumerator as IDisposable);
                            if ((disposable != null)) {
                                AppServices.Disposables.Dispose(disposable);
                            }
                        }
                        // The loop walks the pack's messages, not the MSA list. A message with no
                        // MSA entry is marked "NF", and an MSA id that matches no message in this
                        // pack is ignored.
                        messageEnumerator = AppServices.MessageCollections.GetEnumerator(AppServices.PackMessages.GetMessages(appak1Pack));
                        try {
                            for (; AppServices.Enumerators.MoveNext(messageEnumerator); ) {
                                appak1Entry = ((GosZnakMessage)(messageEnumerator.Current));
                                if (appak1Codes.ContainsKey(AppServices.GuidFieldReader.Read(AppServices.MessageFields.GetId(appak1Entry)))) {
                                    // The message's Guid id is looked up in the MSA map, and the
                                    // code stored is the raw MSA.1 text.
                                    AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetAppak1Code(appak1Entry), appak1Codes[AppServices.GuidFieldReader.Read(AppServices.MessageFields.GetId(appak1Entry))]);
                                    AppServices.DateFieldWriter.Write(AppServices.MessageDateFields.GetAppak1Date(appak1Entry), AppServices.DateParser.Parse(AppServices.XmlTexts.GetInnerText(appak1DateNode)));
                                    // Only the stored code is normalized before it is compared
                                    // with "CA". Any other value, including an empty code, sets
                                    // insured status 5 and an error text that embeds the code,
                                    // then moves to the next message.
                                    if (AppServices.TextMatcher.AreNotEqual(AppServices.TextNormalizer.Normalize(AppServices.StringFieldReader.Read(AppServices.MessageCodeFields.GetAppak1Code(appak1Entry))), "CA")) {
                                        AppServices.IntFieldWriter.Write(AppServices.InsuredFields.GetStatus(AppServices.MessageInsured.GetInsured(appak1Entry)), 5);
                                        AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetErrorText(appak1Entry), AppServices.SingleFormat.Format("Ошибка в ответе Appak1, код: {0}", AppServices.StringFieldReader.Read(AppServices.MessageCodeFields.GetAppak1Code(appak1Entry))));
                                        continue;
                                    }
                                    // A "CA" code sets insured status 0. The continue skips the
                                    // "NF" marking below, which is meant only for messages absent
                                    // from the file.
                                    AppServices.IntFieldWriter.Write(AppServices.InsuredFields.GetStatus(AppServices.MessageInsured.GetInsured(appak1Entry)), 0);
                                    continue;
                                }
                                // An unmatched message gets the code "NF", the current time
                                // instead of the file's BHS.7 date, and a fixed error text. Its
                                // insured status is left unchanged.
                                AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetAppak1Code(appak1Entry), "NF");
                                AppServices.DateFieldWriter.Write(AppServices.MessageDateFields.GetAppak1Date(appak1Entry), AppServices.Clock.Now());
                                AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetErrorText(appak1Entry), "Не найден в ответном сообщении Appak1");
                            }
                        }
                        finally {
                            if ((messageEnumerator != null)) {
                                AppServices.Disposables.Dispose(messageEnumerator);
                            }
                        }
                        // The pack is linked to the Appak1 message only after all entries are
                        // updated. It is then saved and returned as the response.
                        AppServices.Appak1Links.Attach(appak1Pack, appak1Message);
                        AppServices.EntitySaver.Save(appak1Pack);
                        AppServices.ResponseWriter.Write(output, process, appak1Pack);
                        return;
                    }
                    AppServices.ResponseWriter.Write(output, process, null);
                    return;
                }
            }
            else {
                // Mirrors the Appak1 branch on the Appak2 fields. The differences are the success
                // code "AA" and the status 1 written on success.
                if ((AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "GosZnakMessagesProcess") && (AppServices.ProcessSubjects.GetSubject(process) is Appak2Message))) {
                    appak2Message = ((Appak2Message)(AppServices.ProcessSubjects.GetSubject(process)));
                    appak2Document = new XmlDocument();
                    appak2Stream = new MemoryStream(((byte[])(AppServices.FileContents.GetContent(AppServices.MessageFiles.GetFile(appak2Message)))));
                    try {
                        AppServices.XmlDocuments.Load(appak2Document, appak2Stream);
                    }
                    finally {
                        if ((appak2Stream != null)) {
                            AppServices.Disposables.Dispose(appak2Stream);
                        }
                    }
                    // The same BHS.12 and BHS.7 paths as Appak1, so the pack number and date come
                    // from the same header positions.
                    appak2NumberNode = AppServices.XmlNodeSelectors.SelectSingleNode(appak2Document, ".//*[local-name()=\'ZPIMessageBatch\']/*[local-name()=\'BHS\']/*[local-name()=\'BHS.12\']");
                    appak2DateNode = AppServices.XmlNodeSelectors.SelectSingleNode(appak2Document, ".//*[local-name()=\'ZPIMessageBatch\']/*[local-name()=\'BHS\']/*[local-name()=\'BHS.7\']");
                    // A missing BHS.12 ends the call with no response, as in the Appak1 branch.
                    if ((appak2NumberNode != null)) {
                        appak2Number = AppServices.XmlTexts.GetInnerText(appak2NumberNode);
                        appak2Query = new EntityQuery("IES.GOSZNAK_MESSAGE_PACK");
                        AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(appak2Query), new ConditionGroup(((CompareOperator)(GosZnakMessagePack.Messages))));
                        AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(appak2Query), new ConditionGroup(new Condition[] {
                                        GosZnakMessagePack.Messages,
                                        GosZnakMessage.Insured,
                                        InsuredPerson.State}));
                        ((FilterableQuery)(appak2Query)).Filter = new FilterClause(GosZnakMessagePack.Number, new ConstantValue(((object)(appak2Number))));
                        ((FilterableQuery)(appak2Query)).MaxCount = 1;
                        appak2Result = AppServices.QueryRunner.Execute(appak2Query);
                        if ((AppServices.ResultCounts.GetCount(appak2Result) > 0)) {
                            appak2Pack = ((GosZnakMessagePack)(AppServices.ResultItems.GetItem(appak2Result, 0)));
                            XmlNodeList appak2Acks = AppServices.XmlNodeListSelectors.SelectNodes(appak2Document, ".//*[local-name()=\'ZPIMessageBatch\']/*[local-name()=\'ACK\']/*[local-name()=\'MSA\']");
                            appak2Codes = new Dictionary<Guid, string>();
                            nodeEnumerator = AppServices.XmlNodeLists.GetEnumerator(appak2Acks);
                            try {
                                for (; AppServices.Enumerators.MoveNext(nodeEnumerator); ) {
                                    XmlNode appak2Ack = ((XmlNode)(AppServices.EnumeratorItems.GetCurrent(nodeEnumerator)));
                                    appak2AckCode = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(appak2Ack, ".//*[local-name()=\'MSA.1\']"));
                                    appak2AckMessageId = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(appak2Ack, ".//*[local-name()=\'MSA.2\']"));
                                    // A malformed or duplicate MSA.2 throws here, before any
                                    // entity changes, as in the Appak1 branch.
                                    appak2Codes.Add(new Guid(appak2AckMessageId), appak2AckCode);
                                }
                            }
                            finally {
                                disposable = (nodeEnumerator as IDisposable);
                                if ((disposable != null)) {
                                    AppServices.Disposables.Dispose(disposable);
                                }
                            }
                            messageEnumerator = AppServices.MessageCollections.GetEnumerator(AppServices.PackMessages.GetMessages(appak2Pack));
                            try {
                                for (; AppServices.Enumerators.MoveNext(messageEnumerator); ) {
                                    appak2Entry = ((GosZnakMessage)(messageEnumerator.Current));
                                    // Messages in the pack with no MSA entry fall through to the
                                    // "NF" marking below.
                                    if (appak2Codes.ContainsKey(AppServices.GuidFieldReader.Read(AppServices.MessageFields.GetId(appak2Entry)))) {
                                        AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetAppak2Code(appak2Entry), appak2Codes[AppServices.GuidFieldReader.Read(AppServices.MessageFields.GetId(appak2Entry))]);
                                        AppServices.DateFieldWriter.Write(AppServices.MessageDateFields.GetAppak2Date(appak2Entry), AppServices.DateParser.Parse(AppServices.XmlTexts.GetInnerText(appak2DateNode)));
                                        // The normalized code must equal "AA" for success, giving
                                        // status 1. Any other code gives status 5 and an error
                                        // text naming the code.
                                        if (AppServices.TextMatcher.AreNotEqual(AppServices.TextNormalizer.Normalize(AppServices.StringFieldReader.Read(AppServices.MessageCodeFields.GetAppak2Code(appak2Entry))), "AA")) {
                                            AppServices.IntFieldWriter.Write(AppServices.InsuredFields.GetStatus(AppServices.MessageInsured.GetInsured(appak2Entry)), 5);
                                            AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetErrorText(appak2Entry), AppServices.SingleFormat.Format("Ошибка в ответе Appak2, код: {0}", AppServices.StringFieldReader.Read(AppServices.MessageCodeFields.GetAppak2Code(appak2Entry))));
                                            continue;
                                        }
                                        AppServices.IntFieldWriter.Write(AppServices.InsuredFields.GetStatus(AppServices.MessageInsured.GetInsured(appak2Entry)), 1);
                                        continue;
                                    }
                                    // Marks an unmatched message "NF", with the current time and a
                                    // fixed error text.
                                    AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetAppak2Code(appak2Entry), "NF");
                                    AppServices.DateFieldWriter.Write(AppServices.MessageDateFields.GetAppak2Date(appak2Entry), AppServices.Clock.Now());
                                    AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetErrorText(appak2Entry), "Не найден в ответном сообщении Appak2");
                                }
                            }
                            finally {
                                if ((messageEnumerator != null)) {
                                    AppServices.Disposables.Dispose(messageEnumerator);
                                }
                            }
                            // Links, saves and returns the pack only after every message has been
                            // processed.
                            AppServices.Appak2Links.Attach(appak2Pack, appak2Message);
                            AppServices.EntitySaver.Save(appak2Pack);
                            AppServices.ResponseWriter.Write(output, process, appak2Pack);
                            return;
                        }
                        AppServices.ResponseWriter.Write(output, process, null);
                        return;
                    }
                }
                else {
                    // Policy order branch. It writes no response. Its entities are changed through
                    // ProcessPolicyOrders.
                    if ((AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "GosZnakMessagesProcess") && (AppServices.ProcessSubjects.GetSubject(process) is PolicyOrderMessage))) {
                        orderMessage = ((PolicyOrderMessage)(AppServices.ProcessSubjects.GetSubject(process)));
                        orderDocument = new XmlDocument();
                        orderStream = new MemoryStream(((byte[])(AppServices.FileContents.GetContent(AppServices.MessageFiles.GetFile(orderMessage)))));
                        try {
                            AppServices.XmlDocuments.Load(orderDocument, orderStream);
                        }
                        finally {
                            if ((orderStream != null)) {
                                AppServices.Disposables.Dispose(orderStream);
                            }
                        }
                        // The MSH.10 text becomes each matched entry's PolicyOrderId as a Guid. A
                        // later ACK file finds these entries by that same Guid in its MSA.2.
                        orderIdNode = AppServices.XmlNodeSelectors.SelectSingleNode(orderDocument, ".//*[local-name()=\'ZPI_ZA2\']/*[local-name()=\'MSH\']/*[local-name()=\'MSH.10\']");
                        orderId = AppServices.XmlTexts.GetInnerText(orderIdNode);
                        // Each POLICY_ORDER node adds one pair: the IN1.49/CX.1 key and the ZQH.3
                        // number.
                        orders = AppServices.XmlNodeListSelectors.SelectNodes(orderDocument, ".//*[local-name()=\'ZPI_ZA2\']/*[local-name()=\'ZPI_ZA2.POLICY_ORDER_BATCH\']/*[local-name()=\'ZPI_ZA2.SIGNED_POLICY_ORDER\']/*[local-name()=\'ZPI_ZA2.POLICY_ORDER\']");
                        orderDate = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(orderDocument, ".//*[local-name()=\'ZPI_ZA2\']/*[local-name()=\'MSH\']/*[local-name()=\'MSH.7\']"));
                        // At most 2000 orders are handled in a single ProcessPolicyOrders call.
                        // Larger files go through the chunking below, so each query's IN list
                        // stays at 2000 numbers or fewer.
                        if ((AppServices.XmlNodeCounts.GetCount(orders) <= 2000)) {
                            orderNumbers = new List<string>();
                            orderNumbersByKey = new Dictionary<string, string>();
                            for (orderIndex = 0; (orderIndex < AppServices.XmlNodeCounts.GetCount(orders)); orderIndex = (orderIndex + 1)) {
                                // The CX.1 key is later looked up by the insured's policy number.
                                // ZQH.3 is matched against GosZnakMessage.MessageNumber and
                                // becomes the stored order number.
                                orderKey = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(AppServices.XmlNodeItems.GetItem(orders, orderIndex), ".//*[local-name()=\'IN1\']/*[local-name()=\'IN1.49\']/*[local-name()=\'CX.1\']"));
                                orderNumber = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(AppServices.XmlNodeItems.GetItem(orders, orderIndex), ".//*[local-name()=\'ZQH\']/*[local-name()=\'ZQH.3\']"));
                                orderNumbers.Add(orderNumber);
                                // A repeated CX.1 key makes Dictionary.Add throw
                                // ArgumentException, which aborts the file before any query runs.
                                orderNumbersByKey.Add(orderKey, orderNumber);
                            }
                            ProcessPolicyOrders(process, orderMessage, orderId, orderNumbers, orderNumbersByKey, orderDate);
                            return;
                        }
                        // Splits the orders into consecutive chunks of up to 2000. For 4500 orders
                        // the chunks are [0,2000), [2000,4000) and [4000,4500), after which
                        // chunkStart is 6000 and the loop stops.
                        orderChunks = new List<List<string>>();
                        chunkedNumbersByKey = new Dictionary<string, string>();
                        chunkStart = 0;
                        chunkEnd = 2000;
                        chunkIndex = 0;
                        for (; (chunkStart < AppServices.XmlNodeCounts.GetCount(orders)); ) {
                            orderChunks.Add(new List<string>());
                            // Fills the current chunk from chunkStart up to, but not including,
                            // chunkEnd.
                            for (chunkItem = chunkStart; (chunkItem < chunkEnd); chunkItem = (chunkItem + 1)) {
                                chunkKey = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(AppServices.XmlNodeItems.GetItem(orders, chunkItem), ".//*[local-name()=\'IN1\']/*[local-name()=\'IN1.49\']/*[local-name()=\'CX.1\']"));
                                chunkNumber = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(AppServices.XmlNodeItems.GetItem(orders, chunkItem), ".//*[local-name()=\'ZQH\']/*[local-name()=\'ZQH.3\']"));
                                orderChunks[chunkIndex].Add(chunkNumber);
                                chunkedNumbersByKey.Add(chunkKey, chunkNumber);
                            }
                            chunkStart = (chunkStart + 2000);
                            // For 4500 orders: after the first chunk, 2000+2000=4000 is below
                            // 4500, so chunkEnd becomes 4000. After the second, 6000 is not below
                            // 4500, so chunkEnd becomes 4000+(4500-4000)=4500.
                            if (((chunkEnd + 2000) 
                                        < AppServices.XmlNodeCounts.GetCount(orders))) {
                                chunkEnd = (chunkEnd + 2000);
                            }
                            else {
                                // This arithmetic simply sets chunkEnd to the node count. With
                                // exactly 4000 orders it gives the chunks [0,2000) and
                                // [2000,4000).
                                chunkEnd = (chunkEnd + (AppServices.XmlNodeCounts.GetCount(orders) - chunkEnd));
                            }
                            chunkIndex = (chunkIndex + 1);
                        }
                        // Every chunk call gets the full key-to-number dictionary, so a policy
                        // number can be resolved whichever chunk its message was matched in.
                        foreach (List<string> orderChunk in orderChunks) {
                            ProcessPolicyOrders(process, orderMessage, orderId, orderChunk, chunkedNumbersByKey, orderDate);
                        }
                    }
                    else {
                        // ACK branch. It updates the messages of a previously sent order and
                        // writes no response.
                        if ((AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "GosZnakMessagesProcess") && (AppServices.ProcessSubjects.GetSubject(process) is AckMessage))) {
                            ackMessage = ((AckMessage)(AppServices.ProcessSubjects.GetSubject(process)));
                            ackDocument = new XmlDocument();
                            ackStream = new MemoryStream(((byte[])(AppServices.FileContents.GetContent(AppServices.MessageFiles.GetFile(ackMessage)))));
                            try {
                                AppServices.XmlDocuments.Load(ackDocument, ackStream);
                            }
                            finally {
                                if ((ackStream != null)) {
                                    AppServices.Disposables.Dispose(ackStream);
                                }
                            }
                            // Only the first ACK/MSA is read, so one code, one reference and one
                            // MSH.7 date apply to every entry this file matches.
                            ackCodeNode = AppServices.XmlNodeSelectors.SelectSingleNode(ackDocument, ".//*[local-name()=\'ACK\']/*[local-name()=\'MSA\']/*[local-name()=\'MSA.1\']");
                            ackReferenceNode = AppServices.XmlNodeSelectors.SelectSingleNode(ackDocument, ".//*[local-name()=\'ACK\']/*[local-name()=\'MSA\']/*[local-name()=\'MSA.2\']");
                            ackDateNode = AppServices.XmlNodeSelectors.SelectSingleNode(ackDocument, ".//*[local-name()=\'ACK\']/*[local-name()=\'MSH\']/*[local-name()=\'MSH.7\']");
                            ackCodeValue = AppServices.XmlTexts.GetInnerText(ackCodeNode);
                            ackReferenceValue = AppServices.XmlTexts.GetInnerText(ackReferenceNode);
                            ackDateValue = AppServices.XmlTexts.GetInnerText(ackDateNode);
                            // Selects messages whose PolicyOrderId equals the MSA.2 Guid and whose
                            // AckDate is still DBNull. Entries that already have an ACK date are
                            // not matched again. The includes load each entry's pack, insured
                            // person and state.
                            ackQuery = new EntityQuery("IES.GOSZNAK_MESSAGE");
                            ackParameters = new ParameterCollection();
                            // MSA.2 must be Guid text, or the constructor throws FormatException
                            // before the query runs.
                            AppServices.ParameterLists.Add(ackParameters, new FilterClause(new ConditionGroup(((CompareOperator)(GosZnakMessage.PolicyOrderId))), new ConstantValue(((object)(new Guid(ackReferenceValue))))));
                            AppServices.ParameterLists.Add(ackParameters, new FilterClause(new ConditionGroup(((CompareOperator)(GosZnakMessage.AckDate))), new ConstantValue(((object)(DBNull.Value)))));
                            ((FilterableQuery)(ackQuery)).Filter = ackParameters;
                            AppServices.IncludeFields.Add(AppServices.QueryIncludes.GetIncludes(ackQuery), GosZnakMessage.Pack);
                            AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(ackQuery), new ConditionGroup(new Condition[] {
                                            GosZnakMessage.Insured,
                                            InsuredPerson.State}));
                            ackResult = AppServices.QueryRunner.Execute(ackQuery);
                            // When nothing matches, the branch ends with no changes.
                            if ((AppServices.ResultCounts.GetCount(ackResult) > 0)) {
                                ackPacks = new Dictionary<Guid, bool>();
                                messageEnumerator = AppServices.ResultEnumeration.GetEnumerator(ackResult);
                                try {
                                    for (; AppServices.Enumerators.MoveNext(messageEnumerator); ) {
                                        ackEntry = ((GosZnakMessage)(messageEnumerator.Current));
                                        // Every matched entry gets the same parsed MSH.7 date and
                                        // raw MSA.1 code.
                                        AppServices.DateFieldWriter.Write(AppServices.MessageDateFields.GetAckDate(ackEntry), AppServices.DateParser.Parse(ackDateValue));
                                        AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetAckCode(ackEntry), ackCodeValue);
                                        // ackPacks keeps the ACK link to one per pack, even when
                                        // many entries of the same pack are in the result.
                                        if (!ackPacks.ContainsKey(AppServices.GuidFieldReader.Read(AppServices.PackFields.GetId(AppServices.MessagePacks.GetPack(ackEntry))))) {
                                            AppServices.AckLinks.Attach(AppServices.MessagePacks.GetPack(ackEntry), ackMessage);
                                            ackPacks.Add(AppServices.GuidFieldReader.Read(AppServices.PackFields.GetId(AppServices.MessagePacks.GetPack(ackEntry))), true);
                                        }
                                        // The raw code is compared with "AA" without the
                                        // normalization the Appak branches use. A mismatch sets
                                        // status 5 and an error text, and a match sets status 3.
                                        if (AppServices.TextMatcher.AreNotEqual(ackCodeValue, "AA")) {
                                            AppServices.IntFieldWriter.Write(AppServices.InsuredFields.GetStatus(AppServices.MessageInsured.GetInsured(ackEntry)), 5);
                                            AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetErrorText(ackEntry), AppServices.SingleFormat.Format("Ошибка в ответе Ordak2, код: {0}", ackCodeValue));
                                        }
                                        else {
                                            AppServices.IntFieldWriter.Write(AppServices.InsuredFields.GetStatus(AppServices.MessageInsured.GetInsured(ackEntry)), 3);
                                        }
                                        // Reports progress once per updated entry, using its
                                        // description.
                                        AppServices.ProcessProgress.Report(process, AppServices.MessageDescriptions.Describe(ackEntry));
                                    }
                                }
                                finally {
                                    if ((messageEnumerator != null)) {
                                        AppServices.Disposables.Dispose(messageEnumerator);
                                    }
                                }
                            }
                        }
                        else {
                            // Invoice branch. It writes no response. Each number list goes to
                            // ProcessInvoices.
                            if ((AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "GosZnakMessagesProcess") && (AppServices.ProcessSubjects.GetSubject(process) is InvoiceMessage))) {
                                invoiceMessage = ((InvoiceMessage)(AppServices.ProcessSubjects.GetSubject(process)));
                                invoiceDocument = new XmlDocument();
                                invoiceStream = new MemoryStream(((byte[])(AppServices.FileContents.GetContent(AppServices.MessageFiles.GetFile(invoiceMessage)))));
                                try {
                                    AppServices.XmlDocuments.Load(invoiceDocument, invoiceStream);
                                }
                                finally {
                                    if ((invoiceStream != null)) {
                                        AppServices.Disposables.Dispose(invoiceStream);
                                    }
                                }
                                // Each ZPI_ZA3.INSURANCE node gives one ZQH.3 number. The single
                                // MSH.7 text becomes the invoice date for all of them.
                                invoiceInsurances = AppServices.XmlNodeListSelectors.SelectNodes(invoiceDocument, ".//*[local-name()=\'ZPI_ZA3\']/*[local-name()=\'ZPI_ZA3.INVOICE\']/*[local-name()=\'ZPI_ZA3.INSURANCE\']");
                                invoiceDate = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(invoiceDocument, ".//*[local-name()=\'ZPI_ZA3\']/*[local-name()=\'MSH\']/*[local-name()=\'MSH.7\']"));
                                // Up to 2000 numbers are handled in one ProcessInvoices call.
                                // Otherwise the same 2000-wide chunking as the order branch
                                // applies.
                                if ((AppServices.XmlNodeCounts.GetCount(invoiceInsurances) <= 2000)) {
                                    invoiceNumbers = new List<string>();
                                    for (invoiceIndex = 0; (invoiceIndex < AppServices.XmlNodeCounts.GetCount(invoiceInsurances)); invoiceIndex = (invoiceIndex + 1)) {
                                        invoiceNumber = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(AppServices.XmlNodeItems.GetItem(invoiceInsurances, invoiceIndex), ".//*[local-name()=\'ZQH\']/*[local-name()=\'ZQH.3\']"));
                                        invoiceNumbers.Add(invoiceNumber);
                                    }
                                    ProcessInvoices(process, invoiceMessage, invoiceNumbers, invoiceDate);
                                    return;
                                }
                                // Chunking works as for orders. For 2500 insurances the chunks are
                                // [0,2000) and [2000,2500). No key map is needed, because invoices
                                // only stamp a date and status.
                                invoiceChunks = new List<List<string>>();
                                invoiceChunkStart = 0;
                                invoiceChunkEnd = 2000;
                                invoiceChunkIndex = 0;
                                for (; (invoiceChunkStart < AppServices.XmlNodeCounts.GetCount(invoiceInsurances)); ) {
                                    invoiceChunks.Add(new List<string>());
                                    for (invoiceChunkItem = invoiceChunkStart; (invoiceChunkItem < invoiceChunkEnd); invoiceChunkItem = (invoiceChunkItem + 1)) {
                                        invoiceChunkNumber = AppServices.XmlTexts.GetInnerText(AppServices.XmlNodeSelectors.SelectSingleNode(AppServices.XmlNodeItems.GetItem(invoiceInsurances, invoiceChunkItem), ".//*[local-name()=\'ZQH\']/*[local-name()=\'ZQH.3\']"));
                                        invoiceChunks[invoiceChunkIndex].Add(invoiceChunkNumber);
                                    }
                                    invoiceChunkStart = (invoiceChunkStart + 2000);
                                    // Extends the end by 2000, or clamps it to the node count when
                                    // the next full step would reach or pass it.
                                    if (((invoiceChunkEnd + 2000) 
                                                < AppServices.XmlNodeCounts.GetCount(invoiceInsurances))) {
                                        invoiceChunkEnd = (invoiceChunkEnd + 2000);
                                    }
                                    else {
                                        invoiceChunkEnd = (invoiceChunkEnd + (AppServices.XmlNodeCounts.GetCount(invoiceInsurances) - invoiceChunkEnd));
                                    }
                                    invoiceChunkIndex = (invoiceChunkIndex + 1);
                                }
                                // Each chunk produces its own query and its own pack-link
                                // bookkeeping inside ProcessInvoices.
                                foreach (List<string> invoiceChunk in invoiceChunks) {
                                    ProcessInvoices(process, invoiceMessage, invoiceChunk, invoiceDate);
                                }
                            }
                            else {
                                // Send branch. It needs the process name "GosZnakSendMessage" and
                                // a PolicyPack subject.
                                if ((AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "GosZnakSendMessage") && (AppServices.ProcessSubjects.GetSubject(process) is PolicyPack))) {
                                    policyPack = ((PolicyPack)(AppServices.ProcessSubjects.GetSubject(process)));
                                    // The new message pack is created in the policy pack's
                                    // session. It is stored with Create before the stored
                                    // procedure runs, so the procedure receives the pack's id.
                                    messagePack = ((GosZnakMessagePack)(AppServices.EntityFactory.Create(((ActEntry)(policyPack)).Session, "IES.GOSZNAK_MESSAGE_PACK", true)));
                                    // The first value of the insurance source cache supplies the
                                    // region's FOMS code for the packet names and the outgoing
                                    // folder for the written file.
                                    insuranceSource = ((RecordCacheBase<string, InsuranceSource.Entry>)(EmptyCast)).GetValues()[0];
                                    AppServices.EntitySaver.Create(messagePack);
                                    procedureParameters = new Dictionary<string, object>();
                                    procedureParameters.Add("PolicyPackID", AppServices.GuidFieldReader.Read(AppServices.PolicyPackFields.GetId(policyPack)));
                                    // The procedure gets the current date with its time cut off as
                                    // "date" and the full current time as "time". They come from
                                    // two separate Clock.Now calls.
                                    procedureParameters.Add("date", AppServices.Clock.Now().Date);
                                    procedureParameters.Add("time", AppServices.Clock.Now());
                                    procedureParameters.Add("GosznakMessagePackID", AppServices.GuidFieldReader.Read(AppServices.PackFields.GetId(messagePack)));
                                    // The stored procedure receives both pack ids and the
                                    // timestamps. The messages read from the reloaded pack below
                                    // are the ones it leaves attached to it.
                                    AppServices.CommandRunner.Execute(AppServices.StoredProcedures.Create("sp_CreateGosznakPolicyPack", procedureParameters));
                                    filledPack = null;
                                    // Reloads the pack by comparing GosZnakMessagePack.Number with
                                    // the new entity's key.
                                    packQuery = new EntityQuery("IES.GOSZNAK_MESSAGE_PACK", new FilterClause(GosZnakMessagePack.Number, new ConstantValue(AppServices.EntityKeys.GetKey(messagePack))));
                                    // The includes are reset to a new MessageList and then
                                    // extended path by path. Each path loads data that
                                    // CreatePolicyRequest reads from the insured person: names,
                                    // policy type code, series and number, ENP, SNILS, sex, SMO,
                                    // issue point, birthplace and others.
                                    AppServices.QueryIncludeSetter.SetIncludes(packQuery, new MessageList());
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Name,
                                                    PersonName.LastName}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Name,
                                                    PersonName.FirstName}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Name,
                                                    PersonName.MiddleName}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Policy,
                                                    PolicyRecord.PolicyType,
                                                    PolicyTypeRecord.Code}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Policy,
                                                    PolicyRecord.Series}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Policy,
                                                    PolicyRecord.Number}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Identity,
                                                    PersonIdentity.Enp}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Identity,
                                                    PersonIdentity.Snils}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Person}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Sex}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Smo}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.IssuePoint}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.BirthPlace}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Address}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Territory,
                                                    TerritoryRecord.Region}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Citizenship}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Representative}));
                                    AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(packQuery), new ConditionGroup(new Condition[] {
                                                    GosZnakMessagePack.Messages,
                                                    GosZnakMessage.Insured,
                                                    InsuredPerson.Request,
                                                    RequestRecord.Document}));
                                    packResult = AppServices.QueryRunner.Execute(packQuery);
                                    // filledPack stays null when the query returns nothing or
                                    // returns null.
                                    if (((((object)(packResult)) != null) 
                                                && (AppServices.ResultCounts.GetCount(packResult) > 0))) {
                                        filledPack = ((GosZnakMessagePack)(AppServices.ResultItems.GetItem(packResult, 0)));
                                    }
                                    // The PersonCard header takes its identificator from the
                                    // filled pack. It targets the region's FOMS code, with a fixed
                                    // text prefix on the application name.
                                    personCard = new FOMS_HL7.PersonTemplate.PersonCard();
                                    AppServices.PersonCards.Initialize(personCard);
                                    AppServices.BeginPackets.Initialize(personCard.BeginPacket);
                                    personCard.BeginPacket.Identificator = AppServices.Identificators.Get(filledPack);
                                    personCard.BeginPacket.TargetApplicationName.Application = AppServices.Texts.Concat("АРМ ВПДП ", AppServices.StringFieldReader.Read(AppServices.FomsCodes.Get(AppServices.RegionFoms.Get(AppServices.SourceRegions.Get(insuranceSource)))));
                                    personCard.BeginPacket.TargetOrganizationName.FomsCode = AppServices.StringFieldReader.Read(AppServices.FomsCodes.Get(AppServices.RegionFoms.Get(AppServices.SourceRegions.Get(insuranceSource))));
                                    // The format writes local time with a literal T and the zone
                                    // offset, for example "+03:00", at the end.
                                    personCard.BeginPacket.DateTimeNow = AppServices.Clock.Now().ToString("yyyy-MM-dd\\THH:mm:sszzz");
                                    // The end packet stores the pack's message count as text.
                                    personCard.EndPacket.CountMessages = AppServices.CollectionCounts.GetCount(AppServices.PackMessages.GetMessages(filledPack)).ToString();
                                    // One ZPI_ZA7 request is added per message in the filled pack,
                                    // in collection order.
                                    if ((filledPack != null)) {
                                        messageEnumerator = AppServices.MessageCollections.GetEnumerator(AppServices.PackMessages.GetMessages(filledPack));
                                        try {
                                            for (; AppServices.Enumerators.MoveNext(messageEnumerator); ) {
                                                GosZnakMessage packEntry = ((GosZnakMessage)(messageEnumerator.Current));
                                                try {
                                                    personCard.ZpiZA7.Add(this.CreatePolicyRequest(packEntry));
                                                }
                                                catch (Exception exception) {
                                                    // Any failure while building one request is rethrown
                                                    // wrapped with a fixed context text. The original
                                                    // exception is kept as InnerException, and the whole
                                                    // send stops.
                                                    throw new Exception(AppServices.ExceptionTexts.Format("Ошибка при создании пакета ZA7 :", Array.Empty<object>()), exception);
                                                }
                                            }
                                        }
                                        finally {
                                            if ((messageEnumerator != null)) {
                                                AppServices.Disposables.Dispose(messageEnumerator);
                                            }
                                        }
                                    }
                                    // Serialize returns the stored file and fills messageText with
                                    // the same content as a string. The as-cast assigns null if
                                    // the result is not a StoredFile.
                                    AppServices.PackFiles.SetFile(messagePack, (AppServices.MessageSerializer.Serialize(personCard, "IES.GOSZNAK_APPMES", ref messageText) as StoredFile));
                                    AppServices.EntitySaver.Save(messagePack);
                                    // Only the file-name part of the stored file's name is kept,
                                    // and it is combined with the source's outgoing folder.
                                    fileName = AppServices.FileNames.GetFileName(AppServices.StringFieldReader.Read(AppServices.StoredFileFields.GetName(AppServices.PackStoredFiles.GetFile(messagePack))));
                                    // The text is written in code page 1251 (Windows-1251). The
                                    // response then carries the same text.
                                    AppServices.FileWriter.WriteAllText(AppServices.Texts.Combine(AppServices.StringFieldReader.Read(AppServices.SourceFolders.GetOutgoingFolder(insuranceSource)), fileName), messageText, AppServices.Encodings.Get(1251));
                                    AppServices.ResponseWriter.Write(output, process, messageText);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Applies one chunk of a policy order. It queries the messages whose number is in
        /// orderNumbers, stamps order date, order id, order number and status 2 on each, and links
        /// every affected pack to the order message.
        /// </summary>
        private static void ProcessPolicyOrders(RaldaVia.Common.Process process, PolicyOrderMessage orderMessage, string orderId, List<string> orderNumbers, Dictionary<string, string> orderNumbersByKey, string orderDate) {
            EntityQuery query;
            ParameterCollection parameters;
            query = new EntityQuery("IES.GOSZNAK_MESSAGE");
            parameters = new ParameterCollection();
            // The three filters need an Appak2 code of "AA", a PolicyOrderDate still DBNull, and a
            // MessageNumber in the chunk. Entries that failed Appak2 or were already ordered are
            // therefore skipped.
            AppServices.ParameterLists.Add(parameters, new FilterClause(new ConditionGroup(((CompareOperator)(GosZnakMessage.Appak2Code))), new ConstantValue(((object)("AA")))));
            AppServices.ParameterLists.Add(parameters, new FilterClause(new ConditionGroup(((CompareOperator)(GosZnakMessage.PolicyOrderDate))), new ConstantValue(((object)(DBNull.Value)))));
            // An IN filter over the chunk's ZQH.3 values. Chunking in the caller keeps this array
            // at 2000 values or fewer.
            AppServices.ParameterLists.Add(parameters, new FilterClause(new ConditionGroup(((CompareOperator)(GosZnakMessage.MessageNumber))), new ConstantValue(((object)(orderNumbers.ToArray()))), FilterOperator.In));
            ((FilterableQuery)(query)).Filter = parameters;
            // Loads each entry's pack and its insured policy number, because the loop needs the
            // number to look up the order number and the pack to attach the link.
            AppServices.IncludeFields.Add(AppServices.QueryIncludes.GetIncludes(query), GosZnakMessage.Pack);
            AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(query), new ConditionGroup(new Condition[] {
                            GosZnakMessage.Insured,
                            InsuredPerson.Policy,
                            PolicyRecord.Number}));
            AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(query), new ConditionGroup(new Condition[] {
                            GosZnakMessage.Insured,
                            InsuredPerson.State}));
            ExecutionPlan result;
            result = AppServices.QueryRunner.Execute(query);
            // When no entry matches, nothing is written and no link is attached.
            if ((AppServices.ResultCounts.GetCount(result) > 0)) {
                Dictionary<Guid, bool> attachedPacks;
                attachedPacks = new Dictionary<Guid, bool>();
                IEnumerator<ActEntry> entries;
                entries = AppServices.ResultEnumeration.GetEnumerator(result);
                try {
                    for (; AppServices.Enumerators.MoveNext(entries); ) {
                        GosZnakMessage entry;
                        entry = ((GosZnakMessage)(entries.Current));
                        // Every entry gets the same parsed MSH.7 date, and orderId parsed as a
                        // Guid. A non-Guid MSH.10 throws FormatException on the first entry.
                        AppServices.DateFieldWriter.Write(AppServices.MessageDateFields.GetPolicyOrderDate(entry), AppServices.DateParser.Parse(orderDate));
                        AppServices.GuidFieldWriter.Write(AppServices.MessageFields.GetPolicyOrderId(entry), new Guid(orderId));
                        // The order number is looked up by the insured's policy number. A policy
                        // number missing from the file's CX.1 keys throws KeyNotFoundException and
                        // stops the remaining entries.
                        AppServices.StringFieldWriter.Write(AppServices.MessageCodeFields.GetOrderNumber(entry), orderNumbersByKey[AppServices.StringFieldReader.Read(AppServices.PolicyFields.GetNumber(AppServices.InsuredPolicy.Get(AppServices.MessageInsured.GetInsured(entry))))]);
                        AppServices.IntFieldWriter.Write(AppServices.InsuredFields.GetStatus(AppServices.MessageInsured.GetInsured(entry)), 2);
                        // attachedPacks is created per call. With a chunked file, a pack whose
                        // entries fall into several chunks gets one Attach call per chunk.
                        if (!attachedPacks.ContainsKey(AppServices.GuidFieldReader.Read(AppServices.PackFields.GetId(AppServices.MessagePacks.GetPack(entry))))) {
                            AppServices.PolicyOrderLinks.Attach(AppServices.MessagePacks.GetPack(entry), orderMessage);
                            attachedPacks.Add(AppServices.GuidFieldReader.Read(AppServices.PackFields.GetId(AppServices.MessagePacks.GetPack(entry))), true);
                        }
                        AppServices.ProcessProgress.Report(process, AppServices.MessageDescriptions.Describe(entry));
                    }
                }
                finally {
                    if ((entries != null)) {
                        AppServices.Disposables.Dispose(entries);
                    }
                }
            }
        }
        
        /// <summary>
        /// Applies one chunk of an invoice. It stamps the invoice date and status 4 on matching
        /// messages and links each affected pack to the invoice message.
        /// </summary>
        private static void ProcessInvoices(RaldaVia.Common.Process process, InvoiceMessage invoiceMessage, List<string> invoiceNumbers, string invoiceDate) {
            EntityQuery query;
            ParameterCollection parameters;
            query = new EntityQuery("IES.GOSZNAK_MESSAGE");
            parameters = new ParameterCollection();
            // Matches only entries with ACK code "AA", no InvoiceDate yet, and a MessageNumber in
            // this chunk, so a repeated invoice file does not restamp entries.
            AppServices.ParameterLists.Add(parameters, new FilterClause(new ConditionGroup(((CompareOperator)(GosZnakMessage.AckCode))), new ConstantValue(((object)("AA")))));
            AppServices.ParameterLists.Add(parameters, new FilterClause(new ConditionGroup(((CompareOperator)(GosZnakMessage.InvoiceDate))), new ConstantValue(((object)(DBNull.Value)))));
            AppServices.ParameterLists.Add(parameters, new FilterClause(new ConditionGroup(((CompareOperator)(GosZnakMessage.MessageNumber))), new ConstantValue(((object)(invoiceNumbers.ToArray()))), FilterOperator.In));
            ((FilterableQuery)(query)).Filter = parameters;
            AppServices.IncludeFields.Add(AppServices.QueryIncludes.GetIncludes(query), GosZnakMessage.Pack);
            AppServices.IncludeLists.Add(AppServices.QueryIncludes.GetIncludes(query), new ConditionGroup(new Condition[] {
                            GosZnakMessage.Insured,
                            InsuredPerson.State}));
            ExecutionPlan result;
            result = AppServices.QueryRunner.Execute(query);
            if ((AppServices.ResultCounts.GetCount(result) > 0)) {
                Dictionary<Guid, bool> attachedPacks;
                attachedPacks = new Dictionary<Guid, bool>();
                IEnumerator<ActEntry> entries;
                entries = AppServices.ResultEnumeration.GetEnumerator(result);
                try {
                    for (; AppServices.Enumerators.MoveNext(entries); ) {
                        GosZnakMessage entry;
                        entry = ((GosZnakMessage)(entries.Current));
                        // All entries share the parsed MSH.7 date. Unlike orders, no number from
                        // the invoice is written back.
                        AppServices.DateFieldWriter.Write(AppServices.MessageDateFields.GetInvoiceDate(entry), AppServices.DateParser.Parse(invoiceDate));
                        AppServices.IntFieldWriter.Write(AppServices.InsuredFields.GetStatus(AppServices.MessageInsured.GetInsured(entry)), 4);
                        // Each pack is linked once within this call, tracked by the pack's Guid
                        // id.
                        if (!attachedPacks.ContainsKey(AppServices.GuidFieldReader.Read(AppServices.PackFields.GetId(AppServices.MessagePacks.GetPack(entry))))) {
                            AppServices.InvoiceLinks.Attach(AppServices.MessagePacks.GetPack(entry), invoiceMessage);
                            attachedPacks.Add(AppServices.GuidFieldReader.Read(AppServices.PackFields.GetId(AppServices.MessagePacks.GetPack(entry))), true);
                        }
                        AppServices.ProcessProgress.Report(process, AppServices.MessageDescriptions.Describe(entry));
                    }
                }
                finally {
                    if ((entries != null)) {
                        AppServices.Disposables.Dispose(entries);
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds one ZPI_ZA7 request from a message's insured person, filling the MSH header, the
        /// IN1 insurance segment and the ZAH application segment. When the insured has an SMO but
        /// no ENP, it also generates and writes an ENP onto the identity entity.
        /// </summary>
        private FOMS_HL7.PersonTemplate.Messages.ZPI_ZA7 CreatePolicyRequest(GosZnakMessage message) {
            InsuredPerson insured;
            InsuranceSource.Entry insuranceSource;
            FOMS_HL7.PersonTemplate.Messages.ZPI_ZA7 request;
            FOMS_HL7.PersonTemplate.TargetClasses.In1Card insurance;
            insured = AppServices.MessageInsured.GetInsured(message);
            // Uses the same first cache value as the send branch, so header names and region codes
            // match the packet's BeginPacket.
            insuranceSource = ((RecordCacheBase<string, InsuranceSource.Entry>)(EmptyCast)).GetValues()[0];
            request = new FOMS_HL7.PersonTemplate.Messages.ZPI_ZA7();
            // Origin and target names use the region FOMS code with fixed text prefixes. The
            // header identificator comes from the message, not the pack.
            AppServices.MshHeaders.Initialize(request.Msh, request);
            request.Msh.OriginApplicationName.Application = AppServices.Texts.Concat("СРЗ ", AppServices.StringFieldReader.Read(AppServices.FomsCodes.Get(AppServices.RegionFoms.Get(AppServices.SourceRegions.Get(insuranceSource)))));
            request.Msh.OriginOrganizationName.CodeOfRegion = AppServices.StringFieldReader.Read(AppServices.FomsCodes.Get(AppServices.RegionFoms.Get(AppServices.SourceRegions.Get(insuranceSource))));
            request.Msh.ApplicationName.Application = AppServices.Texts.Concat("АРМ ВПДП ", AppServices.StringFieldReader.Read(AppServices.FomsCodes.Get(AppServices.RegionFoms.Get(AppServices.SourceRegions.Get(insuranceSource)))));
            request.Msh.OrganizationName.FomsCode = AppServices.StringFieldReader.Read(AppServices.FomsCodes.Get(AppServices.RegionFoms.Get(AppServices.SourceRegions.Get(insuranceSource))));
            request.Msh.DateTimeCreation = AppServices.Clock.Now().ToString("yyyy-MM-dd\\THH:mm:sszzz");
            request.Msh.Identificator = AppServices.Identificators.Get(message);
            // Set ID is always "1", and the optional IN1 fields start out null. Only the SMO block
            // below can set the company and region values.
            request.In1 = new FOMS_HL7.PersonTemplate.TargetClasses.In1Card();
            request.In1.Id = "1";
            request.In1.Employment = null;
            request.In1.PlanId = null;
            request.In1.CompanyName = null;
            request.In1.AddressSmo = null;
            request.In1.FioInSmo = null;
            request.In1.Phone = null;
            // Without an SMO the request keeps its null company fields, and no ENP is generated.
            if ((AppServices.InsuredSmo.Get(insured) != null)) {
                // The next value comes from the "IES.INSURED" counter with the given format
                // strings. The arguments are the region FOMS code and the birth part of the
                // identity.
                if (AppServices.FieldChecks.IsEmpty(AppServices.IdentityFields.GetEnp(AppServices.InsuredIdentity.Get(insured)))) {
                    string enpPrefix = AppServices.NumberGenerator.Next("IES.INSURED", "{0}{1}", "{1}{2}{0:00000}", new object[] {
                                AppServices.StringFieldReader.Read(AppServices.FomsCodes.Get(AppServices.RegionFoms.Get(AppServices.SourceRegions.Get(insuranceSource)))),
                                AppServices.EnpParts.GetBirthPart(AppServices.InsuredIdentity.Get(insured))});
                    // The control digit is computed over the generated value with "0" appended.
                    // The stored ENP is the generated value followed by that digit.
                    AppServices.StringFieldWriter.Write(AppServices.IdentityFields.GetEnp(AppServices.InsuredIdentity.Get(insured)), AppServices.PairFormat.Format("{0}{1}", enpPrefix, ((object)(AppServices.ControlDigits.Compute(AppServices.Texts.Concat(enpPrefix, "0"))))));
                }
                // The SMO region code fills both the IN1 region and the ZAH five-digit territory
                // code.
                request.In1.CodeOfRegion = AppServices.StringFieldReader.Read(AppServices.SmoFields.GetRegionCode(AppServices.InsuredSmo.Get(insured)));
                request.In1.CompanyId.Id = AppServices.StringFieldReader.Read(AppServices.SmoFields.GetCompanyId(AppServices.InsuredSmo.Get(insured)));
                request.In1.CompanyId.CompanyIdType = "NII";
                request.In1.CompanyName = null;
                request.Zah.CodeOfTeritory.FiveDigitCode = AppServices.StringFieldReader.Read(AppServices.SmoFields.GetRegionCode(AppServices.InsuredSmo.Get(insured)));
                request.Zah.ApplicationIDAtTheOrganizationReceivedIt.OrganizationCode = AppServices.StringFieldReader.Read(AppServices.SmoFields.GetOrganizationCode(AppServices.InsuredSmo.Get(insured)));
            }
            // Reads the policy start date as yyyy-MM-dd. This block runs for every insured person,
            // with or without an SMO.
            request.In1.DateBeginInsurence = AppServices.DateFieldReader.Read(AppServices.InsuredDates.GetPolicyStart(insured)).ToString("yyyy-MM-dd");
            {
                // Policy type codes 1, 2 and 3 each map to a one-letter Cyrillic value. Any other
                // code leaves InsuranceType at its initial value.
                int code = AppServices.IntConverter.ToInt32(AppServices.PolicyTypeFields.GetCode(AppServices.PolicyTypes.Get(AppServices.InsuredPolicy.Get(insured))));
                switch (code) {
                    case 1:
                    request.In1.InsuranceType = "С";
                    break;
                    case 2:
                    request.In1.InsuranceType = "В";
                    break;
                    case 3:
                    request.In1.InsuranceType = "П";
                    break;
                }
                // Name order is "L", and an empty or null patronymic is sent as null instead of an
                // empty string.
                request.In1.FioList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.Fio(new FOMS_HL7.PersonTemplate.TargetClasses.Surname(AppServices.StringFieldReader.Read(AppServices.InsuredNames.GetSurname(insured))), AppServices.StringFieldReader.Read(AppServices.InsuredNames.GetFirstName(insured)), !AppServices.NullChecks.IsNullOrEmpty(AppServices.InsuredNames.GetPatronymic(insured)) ? AppServices.StringFieldReader.Read(AppServices.InsuredNames.GetPatronymic(insured)) : null, "L"));
                request.In1.BirthDay = AppServices.DateFieldReader.Read(AppServices.InsuredDates.GetBirthDate(insured)).ToString("yyyy-MM-dd");
                insurance = request.In1;
                // The sex code is sent as its integer text, for example 1 as "1".
                code = AppServices.IntConverter.ToInt32(AppServices.SexFields.GetCode(AppServices.InsuredSex.Get(insured)));
                insurance.Sex = code.ToString();
                // The insurance end date is always an empty string.
                request.In1.DateEndInsurence = string.Empty;
                // PlaceOfBirth is filled only when the insured has a birthplace value.
                if ((AppServices.InsuredNames.GetBirthPlace(insured) != null)) {
                    request.In1.PlaceOfBirth = AppServices.StringFieldReader.Read(AppServices.InsuredNames.GetBirthPlace(insured));
                }
                // An "NI" identifier with the ENP is always added. If there is no SMO and no ENP
                // was generated, its value is whatever the identity holds, possibly empty.
                request.In1.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.IdentificatorsCard() {
                            identificatorType = "NI",
                            identificator = AppServices.StringFieldReader.Read(AppServices.IdentityFields.GetEnp(AppServices.InsuredIdentity.Get(insured))), enp = null, Organization = null, ActualFrom = null, Country = null});
                // A "PEN" identifier is added only when SNILS is present and is not "000-000-000
                // 00". Hyphens and spaces are removed, so "123-456-789 01" becomes "12345678901".
                if ((!AppServices.NullChecks.IsNullOrEmpty(AppServices.IdentityFields.GetSnils(AppServices.InsuredIdentity.Get(insured))) && AppServices.TextMatcher.AreNotEqual(AppServices.StringFieldReader.Read(AppServices.IdentityFields.GetSnils(AppServices.InsuredIdentity.Get(insured))), "000-000-000 00"))) {
                    request.In1.IdentificatorsList.Add(new FOMS_HL7.PersonTemplate.TargetClasses.IdentificatorsCard() {
                                identificatorType = "PEN",
                                identificator = AppServices.TextReplace.Replace(AppServices.TextReplace.Replace(AppServices.StringFieldReader.Read(AppServices.IdentityFields.GetSnils(AppServices.InsuredIdentity.Get(insured))), "-", ""), " ", ""), enp = null, Organization = null, ActualFrom = null, Country = null});
                }
                // ZAH fields this packet does not fill are set to null explicitly.
                request.Zah.IntercessorialOrganizationTypeCode = null;
                request.Zah.MethodOfApplicationSubmission = null;
                request.Zah.ProcessingEndingDateTime = null;
                request.Zah.DeclineReason = null;
                request.Zah.PreferenceOrChangeSmoType = null;
                request.Zah.PolicyIssueApplicationType = null;
                request.Zah.PolicyIssueOrChangeReason = null;
                request.Zah.ApplicationIDAtTheOrganizationReceivedIt.Iso = null;
                request.Zah.PolicyIssuingPointID.Iso = null;
                request.Zah.CodeOfTeritory.Oid = null;
                // The policy form is fixed as the letter "П" with its OID.
                request.Zah.PolicyForm.FiveDigitCode = "П";
                request.Zah.PolicyForm.Oid = "1.2.643.2.40.5.100.86";
                // Without a series the identificator is just the policy number. With one it is
                // series, "№", then number, so series "AB" and number "123456" give "AB № 123456".
                request.Zah.ApplicationIDAtTheOrganizationReceivedIt.Identificator = AppServices.FieldChecks.IsEmpty(
                            AppServices.PolicyFields.GetSeries(
                                AppServices.InsuredPolicy.Get(insured)))
                                ? AppServices.StringFieldReader.Read(
                                    AppServices.PolicyFields.GetNumber(
                                        AppServices.InsuredPolicy.Get(insured)))
                                : AppServices.PairFormat.Format("{0} № {1}", 
                                    AppServices.StringFieldReader.Read(
                                        AppServices.PolicyFields.GetSeries(
                                            AppServices.InsuredPolicy.Get(insured))),
                                    AppServices.StringFieldReader.Read(
                                        AppServices.PolicyFields.GetNumber(
                                            AppServices.InsuredPolicy.Get(insured))));
                request.Zah.ApplicationIDAtTheOrganizationReceivedIt.Oid = "1.2.643.2.40.3.1.4.0";
                // With an issue point, its code is passed through VersionFormatter. Without one,
                // the identificator is "100".
                request.Zah.PolicyIssuingPointID.Identificator = AppServices.InsuredIssuePoints.Get(insured) != null ? AppServices.VersionFormatter.Format(AppServices.StringFieldReader.Read(AppServices.IssuePointFields.GetCode(AppServices.InsuredIssuePoints.Get(insured)))) : "100";
                return request;
            }
        }
        
        public GosZnakMessageProcessor() {
        }
    }
}
