/*
 * Builds outgoing ZA7 batch files from policy packs and applies incoming reply files (APPAK1,
 * APPAK2, ORDMES, ORDAK2, POLMES) to the stored messages and their insured policies.
 * GetProcessSteps registers step codes with entity names, and RunProcess picks a branch from
 * prc.Code and the runtime type of prc.Input. Each reply branch loads XML from the entity's
 * BinaryContent bytes, reads segment fields by local name, then queries GOSZNAK_MESSAGE or
 * GOSZNAK_MESSAGE_PACK records and writes codes, dates and errors. The replies set the policy
 * field ПризнакВГисполиса to 0, 1, 2, 3 or 4, or to 5 when a reply carries a rejecting code.
 * ORDMES and POLMES select only messages whose preceding reply (APPAK2, ORDAK2) carried "AA" and
 * whose own date is still empty, while ORDAK2 selects by the Guid that ORDMES stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using FOMS_HL7.PersonTemplate;
using FOMS_HL7.PersonTemplate.Messages;
using FOMS_HL7.PersonTemplate.TargetClasses;

namespace GosznakProcessing {

    /// <summary>
    /// Process handler with no fields: every branch of RunProcess reads what it needs from
    /// prc.Input, the database and the company settings, and reports back through output.
    /// </summary>
    internal sealed class GosznakMessageProcess : ProcessCore.ProcessHandlerBase {

        /// <summary>
        /// Keeps the base step list and appends to it. The code "GosZnakMessagesProcess" is listed
        /// five times, once per reply entity name, and RunProcess tells these apart only by the
        /// runtime type of prc.Input. A new reply type therefore needs both an entry here and a
        /// type-checked branch there.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessSteps() {
            List<ProcessModel.ProcessDescriptor> result = base.GetProcessSteps();
            result.Add(new ProcessModel.ProcessDescriptor("ExpertiseOneSluchProcess", null));
            result.Add(new ProcessModel.ProcessDescriptor("GosZnakSendMessage", "IES.POLICY_PACK"));
            result.Add(new ProcessModel.ProcessDescriptor("GosZnakMessagesProcess", "IES.GOSZNAK_APPAK1"));
            result.Add(new ProcessModel.ProcessDescriptor("GosZnakMessagesProcess", "IES.GOSZNAK_APPAK2"));
            result.Add(new ProcessModel.ProcessDescriptor("GosZnakMessagesProcess", "IES.GOSZNAK_ORDMES"));
            result.Add(new ProcessModel.ProcessDescriptor("GosZnakMessagesProcess", "IES.GOSZNAK_ORDAK2"));
            result.Add(new ProcessModel.ProcessDescriptor("GosZnakMessagesProcess", "IES.GOSZNAK_POLMES"));

            return result;
        }

        /// <summary>
        /// Branches are tested in order and the first match runs; an input that matches none of
        /// them does nothing and sets no output. Reply branches expect BinaryContent to hold a byte
        /// array. Where a selected node is missing and its InnerText is read, a
        /// NullReferenceException stops the step.
        /// </summary>
        public override void RunProcess(RaldaVia.Common.Process prc, RaldaVia.Common.ProcessOutput output) {
            if (prc.Code == "GosZnakMessagesProcess" && prc.Input as IXRARIX.Entities.GOSZNAK_APPAK1 != null) {
                IXRARIX.Entities.GOSZNAK_APPAK1 GosznakAppak1 = prc.Input as IXRARIX.Entities.GOSZNAK_APPAK1;
                XmlDocument xmlDocument = new XmlDocument();
                // The stream is disposed right after Load, because the whole document is then held
                // by xmlDocument.
                using (MemoryStream stream = new MemoryStream((byte[])GosznakAppak1.BinaryContent.Value))
                    xmlDocument.Load(stream);
                // The local-name() tests let the paths match whatever namespace the file uses.
                // BHS.12 is used below as the pack id filter, and BHS.7 as the reply date.
                XmlNode messageId = xmlDocument.SelectSingleNode(".//*[local-name()='ZPIMessageBatch']/*[local-name()='BHS']/*[local-name()='BHS.12']");
                XmlNode dateAppak = xmlDocument.SelectSingleNode(".//*[local-name()='ZPIMessageBatch']/*[local-name()='BHS']/*[local-name()='BHS.7']");

                // Without BHS.12 nothing is changed and no output context is set for the step.
                if (messageId != null) {
                    string messageIdStr = messageId.InnerText;
                    // Loads the pack with that id together with its messages and each message's
                    // policy status, so the loop below can read and write these on the loaded
                    // entities.
                    QueryModel.EntityQuery generationSettings = new QueryModel.EntityQuery("IES.GOSZNAK_MESSAGE_PACK");

                    generationSettings.Fields.Add(new GEst.Expression.Path(IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages));

                    generationSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                        IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                        IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                        IXRARIX.Entities.INSURED_POLICY.sichGosznakStatus }));

                    generationSettings.Filter =
                        new FilterModel.FilterCondition(IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.siaGosznakMessagePackID, new ValueModel.ConstantValue(messageIdStr));

                    generationSettings.Level = 1;

                    QueryExecution.QueryResult messagesPacks = generationSettings.Execute();

                    // If no pack has this id, the step output is null; otherwise only the first
                    // row is used.
                    if (messagesPacks.Count > 0) {
                        IXRARIX.Entities.GOSZNAK_MESSAGE_PACK existPack = (IXRARIX.Entities.GOSZNAK_MESSAGE_PACK)messagesPacks[0];

                        // Each MSA node acknowledges one message: MSA.2 holds the message Guid and
                        // MSA.1 the result code.
                        XmlNodeList cpetcs = xmlDocument.SelectNodes(".//*[local-name()='ZPIMessageBatch']/*[local-name()='ACK']/*[local-name()='MSA']");

                        // Maps message Guid to code. new Guid throws on text that is not a Guid,
                        // and Add throws on a Guid listed twice; either stops the step before any
                        // message is changed.
                        Dictionary<Guid, string> messagesIdsAck = new Dictionary<Guid, string>();
                        foreach (XmlNode messageIdNode in cpetcs) {
                            string messageIdValue = messageIdNode.SelectSingleNode(".//*[local-name()='MSA.1']").InnerText;
                            string messageIdEText = messageIdNode.SelectSingleNode(".//*[local-name()='MSA.2']").InnerText;
                            messagesIdsAck.Add(new Guid(messageIdEText), messageIdValue);
                        }

                        // Messages of the pack that the reply does not list get "NF", the current
                        // time and an error text, and their policy status is left as it was.
                        foreach (IXRARIX.Entities.GOSZNAK_MESSAGE mes in existPack.GosznakMessages) {
                            if (messagesIdsAck.ContainsKey(mes.GosznakMessageID.Value)) {
                                mes.Appak1Code.Value = messagesIdsAck[mes.GosznakMessageID.Value];
                                // BHS.7 is parsed with the current culture, so every matched
                                // message gets the same reply date.
                                mes.Appak1Date.Value = DateTime.Parse(dateAppak.InnerText);

                                // Only "CA", after trimming spaces, counts as accepted and sets
                                // the policy field to 0. Any other code, for example "AE", sets 5
                                // and stores the code in Error. An accepted message keeps whatever
                                // Error it already had.
                                if (mes.Appak1Code.Value.Trim() != "CA") {
                                    mes.InsuredPolicy.ПризнакВГисполиса.Value = 5;
                                    mes.Error.Value = string.Format("Ошибка в ответе Appak1, код: {0}", mes.Appak1Code.Value);
                                }
                                else
                                    mes.InsuredPolicy.ПризнакВГисполиса.Value = 0;
                            }
                            else {
                                mes.Appak1Code.Value = "NF";
                                mes.Appak1Date.Value = DateTime.Now;
                                mes.Error.Value = "Не найден в ответном сообщении Appak1";
                            }
                        }

                        // The reply file is linked to the pack before the save, and the saved pack
                        // becomes the step output.
                        existPack.Appak1 = GosznakAppak1;
                        existPack.Save();

                        output.SetOutputContext(prc, existPack);
                    }
                    else {
                        output.SetOutputContext(prc, null);
                    }
                }
            }
            else if (prc.Code == "GosZnakMessagesProcess" && prc.Input as IXRARIX.Entities.GOSZNAK_APPAK2 != null) {
                // Same flow as the APPAK1 branch but on the Appak2 fields: "AA" is the accepting
                // code and sets the policy field to 1, other codes set 5, and unlisted messages
                // get "NF".
                IXRARIX.Entities.GOSZNAK_APPAK2 GosznakAppak2 = prc.Input as IXRARIX.Entities.GOSZNAK_APPAK2;
                XmlDocument xmlDocument = new XmlDocument();
                using (MemoryStream stream = new MemoryStream((byte[])GosznakAppak2.BinaryContent.Value))
                    xmlDocument.Load(stream);
                XmlNode messageId = xmlDocument.SelectSingleNode(".//*[local-name()='ZPIMessageBatch']/*[local-name()='BHS']/*[local-name()='BHS.12']");
                XmlNode dateAppak = xmlDocument.SelectSingleNode(".//*[local-name()='ZPIMessageBatch']/*[local-name()='BHS']/*[local-name()='BHS.7']");

                if (messageId != null) {
                    string messageIdStr = messageId.InnerText;
                    QueryModel.EntityQuery generationSettings = new QueryModel.EntityQuery("IES.GOSZNAK_MESSAGE_PACK");

                    generationSettings.Fields.Add(new GEst.Expression.Path(IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages));

                    generationSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                        IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                        IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                        IXRARIX.Entities.INSURED_POLICY.sichGosznakStatus }));

                    generationSettings.Filter =
                        new FilterModel.FilterCondition(IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.siaGosznakMessagePackID, new ValueModel.ConstantValue(messageIdStr));

                    generationSettings.Level = 1;

                    QueryExecution.QueryResult messagesPacks = generationSettings.Execute();

                    if (messagesPacks.Count > 0) {
                        IXRARIX.Entities.GOSZNAK_MESSAGE_PACK existPack = (IXRARIX.Entities.GOSZNAK_MESSAGE_PACK)messagesPacks[0];

                        XmlNodeList cpetcs = xmlDocument.SelectNodes(".//*[local-name()='ZPIMessageBatch']/*[local-name()='ACK']/*[local-name()='MSA']");

                        Dictionary<Guid, string> messagesIdsAck = new Dictionary<Guid, string>();
                        foreach (XmlNode messageIdNode in cpetcs) {
                            string messageIdValue = messageIdNode.SelectSingleNode(".//*[local-name()='MSA.1']").InnerText;
                            string messageIdEText = messageIdNode.SelectSingleNode(".//*[local-name()='MSA.2']").InnerText;
                            messagesIdsAck.Add(new Guid(messageIdEText), messageIdValue);
                        }

                        foreach (IXRARIX.Entities.GOSZNAK_MESSAGE mes in existPack.GosznakMessages) {
                            if (messagesIdsAck.ContainsKey(mes.GosznakMessageID.Value)) {
                                mes.Appak2Code.Value = messagesIdsAck[mes.GosznakMessageID.Value];
                                mes.Appak2Date.Value = DateTime.Parse(dateAppak.InnerText);

                                // Trimmed comparison, so a code padded with spaces still counts as
                                // "AA".
                                if (mes.Appak2Code.Value.Trim() != "AA")
                                {
                                    mes.InsuredPolicy.ПризнакВГисполиса.Value = 5;
                                    mes.Error.Value = string.Format("Ошибка в ответе Appak2, код: {0}", mes.Appak2Code.Value);
                                }
                                else
                                    mes.InsuredPolicy.ПризнакВГисполиса.Value = 1;
                            }
                            else {
                                mes.Appak2Code.Value = "NF";
                                mes.Appak2Date.Value = DateTime.Now;
                                mes.Error.Value = "Не найден в ответном сообщении Appak2";
                            }
                        }

                        // APPAK1 and APPAK2 files are kept in separate properties of the pack, so
                        // this does not replace the APPAK1 link.
                        existPack.Appak2 = GosznakAppak2;
                        existPack.Save();

                        output.SetOutputContext(prc, existPack);
                    }
                    else {
                        output.SetOutputContext(prc, null);
                    }
                }
            }
            else if (prc.Code == "GosZnakMessagesProcess" && prc.Input as IXRARIX.Entities.GOSZNAK_ORDMES != null)
            {
                // For each policy order in the batch, reads the policy number from IN1.49/CX.1 and
                // the id from ZQH.3, then lets FormGosIdsMessPack mark the matching messages.
                // MSH.10 becomes the federal id stored on those messages and MSH.7 their ORDMES
                // date; both nodes must be present.
                IXRARIX.Entities.GOSZNAK_ORDMES GosznakOrdmes = prc.Input as IXRARIX.Entities.GOSZNAK_ORDMES;

                XmlDocument xmlDocument = new XmlDocument();
                using (MemoryStream stream = new MemoryStream((byte[])GosznakOrdmes.BinaryContent.Value))
                    xmlDocument.Load(stream);
                string sourceId = xmlDocument.SelectSingleNode(".//*[local-name()='ZPI_ZA2']/*[local-name()='MSH']/*[local-name()='MSH.10']").InnerText;

                XmlNodeList FlatpackList = xmlDocument.SelectNodes(".//*[local-name()='ZPI_ZA2']/*[local-name()='ZPI_ZA2.POLICY_ORDER_BATCH']/*[local-name()='ZPI_ZA2.SIGNED_POLICY_ORDER']/*[local-name()='ZPI_ZA2.POLICY_ORDER']");

                string ordmesDate = xmlDocument.SelectSingleNode(".//*[local-name()='ZPI_ZA2']/*[local-name()='MSH']/*[local-name()='MSH.7']").InnerText;

                // Up to 2000 orders go through one call; larger batches are split so that each
                // query's In filter carries at most 2000 ids.
                if (FlatpackList.Count <= 2000) {

                    #region Извлекаем из массива Флэтпаков Id сообщений и номера полисов

                    List<string> packsIds = new List<string>(); //Id сообщений
                    // Keyed by policy number, so two orders with the same number make Add throw
                    // ArgumentException and stop the step.
                    Dictionary<string, string> packsList = new Dictionary<string, string>(); //Сопоставление номера полиса с Id сообщения

                    for (int i = 0; i < FlatpackList.Count; i++) {
                        string insuredPolicyNumber = FlatpackList[i].SelectSingleNode(".//*[local-name()='IN1']/*[local-name()='IN1.49']/*[local-name()='CX.1']").InnerText;
                        string packId = FlatpackList[i].SelectSingleNode(".//*[local-name()='ZQH']/*[local-name()='ZQH.3']").InnerText;

                        packsIds.Add(packId);
                        packsList.Add(insuredPolicyNumber, packId);
                    }

                    #endregion

                    // The whole map is passed so FormGosIdsMessPack can look up each loaded
                    // message's policy number in it.
                    FormGosIdsMessPack(prc, GosznakOrdmes, sourceId, packsIds, packsList, ordmesDate);

                } else {

                    #region Извлекаем из массива Флэтпаков Id сообщений и номера полисов

                    List<List<string>> packsIdsList = new List<List<string>>(); //Список Id сообщений
                    // The ids are split per chunk, while this map is filled once and shared by
                    // every chunk.
                    Dictionary<string, string> packsList = new Dictionary<string, string>(); //Сопоставление номера полиса с Id сообщения

                    // prevCount is the first index of the current chunk and newCount one past its
                    // last index.
                    int prevCount = 0;

                    int newCount = 2000;

                    int arrCount = 0;
                    // Example with 4500 orders: the chunks cover 0–1999, 2000–3999 and 4000–4499.
                    // After the second chunk, newCount + 2000 = 6000 is not below 4500, so
                    // newCount becomes 4500; prevCount then reaches 6000 and the loop ends. With
                    // exactly 4000 orders the else branch gives newCount 4000 and two chunks.
                    while (prevCount < FlatpackList.Count) {
                        packsIdsList.Add(new List<string>());
                        for (int k = prevCount; k < newCount; k++) {
                            string insuredPolicyNumber = FlatpackList[k].SelectSingleNode(".//*[local-name()='IN1']/*[local-name()='IN1.49']/*[local-name()='CX.1']").InnerText;
                            string packId = FlatpackList[k].SelectSingleNode(".//*[local-name()='ZQH']/*[local-name()='ZQH.3']").InnerText;

                            packsIdsList[arrCount].Add(packId);
                            packsList.Add(insuredPolicyNumber, packId);
                        }
                        prevCount += 2000;

                        // Caps the end index at the node count so the last, shorter chunk stays
                        // within the list.
                        if (newCount + 2000 < FlatpackList.Count)
                            newCount += 2000;
                        else
                            newCount += FlatpackList.Count - newCount;

                        arrCount++;
                    }

                    #endregion

                    // Chunks run in order, each with its own query and its own pass of updates.
                    foreach (List<string> packIds in packsIdsList)
                        FormGosIdsMessPack(prc, GosznakOrdmes, sourceId, packIds, packsList, ordmesDate);
                }

            }
            else if (prc.Code == "GosZnakMessagesProcess" && prc.Input as IXRARIX.Entities.GOSZNAK_ORDAK2 != null) {
                // A single acknowledgement covers a whole ORDMES file. MSA.2 must hold the Guid
                // that FormGosIdsMessPack stored as OrdmesFederalId, MSA.1 is the result code and
                // ACK/MSH.7 the date.
                IXRARIX.Entities.GOSZNAK_ORDAK2 GosznakOrdak2 = prc.Input as IXRARIX.Entities.GOSZNAK_ORDAK2;

                XmlDocument xmlDocument = new XmlDocument();
                using (MemoryStream stream = new MemoryStream((byte[])GosznakOrdak2.BinaryContent.Value))
                    xmlDocument.Load(stream);
                string appak2Code = xmlDocument.SelectSingleNode(".//*[local-name()='ACK']/*[local-name()='MSA']/*[local-name()='MSA.1']").InnerText;
                string messageEntityGuid = xmlDocument.SelectSingleNode(".//*[local-name()='ACK']/*[local-name()='MSA']/*[local-name()='MSA.2']").InnerText;
                string sendAk2 = xmlDocument.SelectSingleNode(".//*[local-name()='ACK']/*[local-name()='MSH']/*[local-name()='MSH.7']").InnerText;

                // Selects the messages of that ORDMES whose Ordak2Date is still empty, so running
                // the same ORDAK2 file again finds nothing left to update.
                QueryModel.EntityQuery generationMessPackSett = new QueryModel.EntityQuery("IES.GOSZNAK_MESSAGE");

                ConditionModel.ConditionGroup Ordmes = new ConditionModel.ConditionGroup();
                // new Guid throws FormatException when MSA.2 is not a Guid, before any query runs.
                Ordmes.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.GOSZNAK_MESSAGE.siaOrdmesFederalId), new ValueModel.ConstantValue(new Guid(messageEntityGuid))));
                Ordmes.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.GOSZNAK_MESSAGE.siaOrdak2Date), new ValueModel.ConstantValue(DBNull.Value)));

                generationMessPackSett.Filter = Ordmes;

                generationMessPackSett.Fields.Add(IXRARIX.Entities.GOSZNAK_MESSAGE.sipGosznakMessagePack);

                generationMessPackSett.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sichGosznakStatus
                    }));

                QueryExecution.QueryResult mPackOrdmes = generationMessPackSett.Execute();

                if (mPackOrdmes.Count > 0) {
                    // Pack ids already linked in this run. Several messages can share one pack,
                    // and the pack is linked and saved only for the first of them.
                    Dictionary<Guid, bool> iList = new Dictionary<Guid, bool>();

                    foreach (IXRARIX.Entities.GOSZNAK_MESSAGE entity in mPackOrdmes) {

                        // Parsed per message with the current culture; all messages get the same
                        // date and code.
                        entity.Ordak2Date.Value = DateTime.Parse(sendAk2);
                        entity.Ordak2Code.Value = appak2Code;

                        if (!iList.ContainsKey(entity.GosznakMessagePack.GosznakMessagePackID.Value)) {
                            entity.GosznakMessagePack.Ordak2 = GosznakOrdak2;
                            entity.GosznakMessagePack.Save();

                            iList.Add(entity.GosznakMessagePack.GosznakMessagePackID.Value, true);
                        }

                        // Compared exactly, without trimming: only "AA" sets the policy field to
                        // 3, anything else sets 5 and records the code in Error.
                        if (appak2Code != "AA") {
                            entity.InsuredPolicy.ПризнакВГисполиса.Value = 5;
                            entity.Error.Value = string.Format("Ошибка в ответе Ordak2, код: {0}", appak2Code);
                        }
                        else
                            entity.InsuredPolicy.ПризнакВГисполиса.Value = 3;

                        // Each matched message and its policy are saved here.
                        entity.InsuredPolicy.Save();
                        entity.Save();
                        // The message's LogText is written after both saves.
                        prc.WriteLog(entity.LogText);
                    }
                }
            }
            else if (prc.Code == "GosZnakMessagesProcess" && prc.Input as IXRARIX.Entities.GOSZNAK_POLMES != null)
            {
                // Only the ZQH.3 ids of the INSURANCE entries are needed here, and MSH.7 gives the
                // date written on the matched messages. The split into chunks follows the ORDMES
                // branch.
                IXRARIX.Entities.GOSZNAK_POLMES GosznakPolmes = prc.Input as IXRARIX.Entities.GOSZNAK_POLMES;

                XmlDocument xmlDocument = new XmlDocument();
                using (MemoryStream stream = new MemoryStream((byte[])GosznakPolmes.BinaryContent.Value))
                    xmlDocument.Load(stream);

                XmlNodeList FlatpackList = xmlDocument.SelectNodes(".//*[local-name()='ZPI_ZA3']/*[local-name()='ZPI_ZA3.INVOICE']/*[local-name()='ZPI_ZA3.INSURANCE']");

                string polmesDate = xmlDocument.SelectSingleNode(".//*[local-name()='ZPI_ZA3']/*[local-name()='MSH']/*[local-name()='MSH.7']").InnerText;

                // Same limit of 2000 ids per query as for ORDMES.
                if (FlatpackList.Count <= 2000) {

                    #region Извлекаем из массива Флэтпаков Id сообщений

                    List<string> packsIds = new List<string>(); //Id сообщений

                    for (int i = 0; i < FlatpackList.Count; i++) {
                        string packId = FlatpackList[i].SelectSingleNode(".//*[local-name()='ZQH']/*[local-name()='ZQH.3']").InnerText;

                        packsIds.Add(packId);
                    }

                    #endregion

                    FormPolmesIdsMessPack(prc, GosznakPolmes, packsIds, polmesDate);

                }
                else {

                    #region Извлекаем из массива Флэтпаков Id сообщений

                    List<List<string>> packsIdsList = new List<List<string>>(); //Список Id сообщений

                    int prevCount = 0;

                    int newCount = 2000;

                    int arrCount = 0;
                    // Same chunk arithmetic as the ORDMES loop: for 2500 entries the chunks are
                    // 0–1999 and 2000–2499.
                    while (prevCount < FlatpackList.Count) {
                        packsIdsList.Add(new List<string>());
                        for (int k = prevCount; k < newCount; k++) {
                            string packId = FlatpackList[k].SelectSingleNode(".//*[local-name()='ZQH']/*[local-name()='ZQH.3']").InnerText;

                            packsIdsList[arrCount].Add(packId);
                        }
                        prevCount += 2000;

                        if (newCount + 2000 < FlatpackList.Count)
                            newCount += 2000;
                        else
                            newCount += FlatpackList.Count - newCount;

                        arrCount++;
                    }

                    #endregion

                    // Every chunk is given the same POLMES entity and date.
                    foreach (List<string> packIds in packsIdsList)
                        FormPolmesIdsMessPack(prc, GosznakPolmes, packIds, polmesDate);
                }

            }
            else if (prc.Code == "GosZnakSendMessage" && prc.Input as IXRARIX.Entities.POLICY_PACK != null)
            {
                // Outgoing step: creates a message pack for the policy pack, fills it through a
                // stored procedure, then writes a ZA7 batch file and returns the string written to
                // it as the step output.
                IXRARIX.Entities.POLICY_PACK policyPack = prc.Input as IXRARIX.Entities.POLICY_PACK; // Исходный пакет полисов

                // The new message pack is obtained through getChildProperty from the policy pack's
                // ParentId.
                IXRARIX.Entities.GOSZNAK_MESSAGE_PACK GosMessPack = (IXRARIX.Entities.GOSZNAK_MESSAGE_PACK)IXRARIX.Classes.Files.getChildProperty(policyPack.ParentId, "IES.GOSZNAK_MESSAGE_PACK", true);

                // Uses the first entry of the current company settings; GetValues must return at
                // least one entry or the index throws.
                IXRARIX.Entities.COMPANY_SETTINGS CompSett = ((SettingsRuntime.SettingsMap<string, IXRARIX.Entities.COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder).GetValues()[0];

                // Inserted before the stored procedure call, whose inputs include this pack's id;
                // the query below then reloads the pack by id to read the messages attached to it.
                GosMessPack.Insert();

                Dictionary<string, object> inputList = new Dictionary<string, object>();
                inputList.Add("PolicyPackID", policyPack.PolicyPackID.Value);
                // "date" holds today's date without time and "time" the full current timestamp.
                inputList.Add("date", DateTime.Now.Date);
                inputList.Add("time", DateTime.Now);
                inputList.Add("GosznakMessagePackID", GosMessPack.GosznakMessagePackID.Value);
                IXRARIX.Classes.Entity.ExecuteStoredProcedure(IXRARIX.Classes.procedure.CreateCommandByName("sp_CreateGosznakPolicyPack", inputList));
                IXRARIX.Entities.GOSZNAK_MESSAGE_PACK finalGosMessPack = null;

                // Reloads the pack with everything createZpiZA7 reads for each message: SMO codes,
                // policy type, series and number, ENP, SNILS, dates, names, sex, birthplace and
                // issuing point code.
                QueryModel.EntityQuery genSettings = new QueryModel.EntityQuery("IES.GOSZNAK_MESSAGE_PACK",
                    new FilterModel.FilterCondition(IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.siaGosznakMessagePackID, new ValueModel.ConstantValue(GosMessPack.Id)));
                genSettings.Attributes = new AttributeModel.AttributeList();

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sipSMO,
                    IXRARIX.Entities.F002_SMO.siaTF_OKATO }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sipSMO,
                    IXRARIX.Entities.F002_SMO.siaOGRN }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sipSMO,
                    IXRARIX.Entities.F002_SMO.siaSMOCOD }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                    IXRARIX.Entities.POLICY.sipOmsType,
                    IXRARIX.Entities.F008_OMS_TYPE.siaIDDOC }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                    IXRARIX.Entities.POLICY.siaSeries }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                    IXRARIX.Entities.POLICY.siaNumber }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sipInsured,
                    IXRARIX.Entities.INSURED.siaENP }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sipInsured,
                    IXRARIX.Entities.INSURED.siaSNILS }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.siaDateBegin }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.siaDateEnd }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.siaFirstName }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.siaLastName }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.siaPatronymic }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.siaBirhday }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sipSex,
                    IXRARIX.Entities.V005_SEX.siaIDPOL }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.siaEditDate }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.siaMR }));

                genSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                    IXRARIX.Entities.GOSZNAK_MESSAGE_PACK.sicGosznakMessages,
                    IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                    IXRARIX.Entities.INSURED_POLICY.sipIssuingPoint,
                    IXRARIX.Entities.F013_ISSUING_POINT.siaCODPVP }));

                QueryExecution.QueryResult MessPackCollection = genSettings.Execute();
                // finalGosMessPack stays null when the query returns no row.
                if (MessPackCollection != null && MessPackCollection.Count > 0)
                    finalGosMessPack = (IXRARIX.Entities.GOSZNAK_MESSAGE_PACK)MessPackCollection[0];

                // The outgoing batch has a header (BeginPacket), one ZA7 entry per message and a
                // trailer (EndPacket) with the message count.
                BasePersonTemplate templatePers = new PersonCard();

                templatePers.PacketInitialization();
                templatePers.BeginPacket.Initialization();
                // The header identifier is the pack id, and the target names use the region code
                // from the company's MO settings.
                templatePers.BeginPacket.Identificator = finalGosMessPack.Id.ToString();
                templatePers.BeginPacket.TargetApplicationName.Application = "АРМ ВПДП " + CompSett.MO.TF_OKATO.CODE.Value;
                templatePers.BeginPacket.TargetOrganizationName.FomsCode = CompSett.MO.TF_OKATO.CODE.Value;
                // \T emits a literal T, giving local time as yyyy-MM-ddTHH:mm:ss followed by the
                // UTC offset such as +03:00.
                templatePers.BeginPacket.DateTimeNow = DateTime.Now.ToString(@"yyyy-MM-dd\THH:mm:sszzz");
                // The count is taken over the same message collection the loop below walks, adding
                // one ZA7 per message, so the two numbers match.
                templatePers.EndPacket.CountMessages = finalGosMessPack.GosznakMessages.Count().ToString();

                if (finalGosMessPack != null) {
                    foreach (IXRARIX.Entities.GOSZNAK_MESSAGE bilMes in finalGosMessPack.GosznakMessages) {

                        // An error building one entry is rethrown with the original as inner
                        // exception, which stops the batch before any file is created.
                        try {
                            templatePers.ZpiZA7.Add(createZpiZA7(bilMes));
                        } catch (Exception ex) {
                            throw new Exception(string.Format("Ошибка при создании пакета ZA7 :"), ex);
                        }
                    }
                }

                #region Добавление файла

                string rKey = null;

                // CreateFile builds the APPMES entity from the template and returns a string
                // through rKey; that string is written to disk below and becomes the step output.
                GosMessPack.Appmes = IXRARIX.Classes.Files.CreateFile(templatePers, "IES.GOSZNAK_APPMES", ref rKey) as IXRARIX.Entities.GOSZNAK_APPMES;

                #endregion

                // Saving after the file is created stores the Appmes link on the pack.
                GosMessPack.Save();

                // Only the file-name part of Appmes.FileName is kept and combined with
                // GosznakOutputDirectory. The text is written in code page 1251 and replaces any
                // file of the same name.
                string fileName = Path.GetFileName(GosMessPack.Appmes.FileName.Value);
                File.WriteAllText(Path.Combine(CompSett.GosznakOutputDirectory.Value, fileName), rKey, Encoding.GetEncoding(1251));

                output.SetOutputContext(prc, rKey);
            }
        }

        /// <summary>
        /// Marks the messages of one ORDMES chunk. It picks messages whose APPAK2 code is "AA",
        /// whose OrdmesDate is still empty and whose PackID is in packsIds, so messages already
        /// marked by an earlier run or chunk are not picked again.
        /// </summary>
        private static void FormGosIdsMessPack(RaldaVia.Common.Process prc, IXRARIX.Entities.GOSZNAK_ORDMES GosznakOrdmes, string sourceId, List<string> packsIds, Dictionary<string, string> packsList, string ordmesDate) {
            QueryModel.EntityQuery generationSettings = new QueryModel.EntityQuery("IES.GOSZNAK_MESSAGE");

            ConditionModel.ConditionGroup Ords = new ConditionModel.ConditionGroup();
            Ords.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.GOSZNAK_MESSAGE.siaAppak2Code), new ValueModel.ConstantValue("AA")));
            Ords.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.GOSZNAK_MESSAGE.siaOrdmesDate), new ValueModel.ConstantValue(DBNull.Value)));
            Ords.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.GOSZNAK_MESSAGE.siaPackID), new ValueModel.ConstantValue(packsIds.ToArray()), OperatorModel.ComparisonOperator.In));

            generationSettings.Filter = Ords;

            generationSettings.Fields.Add(IXRARIX.Entities.GOSZNAK_MESSAGE.sipGosznakMessagePack);

            // The policy number is loaded because it is the key into packsList below.
            generationSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                IXRARIX.Entities.INSURED_POLICY.sipPolicy,
                IXRARIX.Entities.POLICY.siaNumber }));

            generationSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                IXRARIX.Entities.INSURED_POLICY.sichGosznakStatus
                }));

            QueryExecution.QueryResult mPackOrdmes = generationSettings.Execute();

            if (mPackOrdmes.Count > 0) {
                Dictionary<Guid, bool> iList = new Dictionary<Guid, bool>();

                foreach (IXRARIX.Entities.GOSZNAK_MESSAGE entity in mPackOrdmes) {
                    // Every message of the file gets the same date and federal id; sourceId must
                    // parse as a Guid.
                    entity.OrdmesDate.Value = DateTime.Parse(ordmesDate);
                    entity.OrdmesFederalId.Value = new Guid(sourceId);
                    // Looks up the ZQH.3 id of the order whose IN1.49 number equals this message's
                    // policy number. A number that is absent from the file throws
                    // KeyNotFoundException.
                    entity.OrdmesPackID.Value = packsList[entity.InsuredPolicy.Policy.Number.Value];

                    // ORDMES sets the policy field to 2 whatever the file contains.
                    entity.InsuredPolicy.ПризнакВГисполиса.Value = 2;

                    // Within one call the pack is linked to the ORDMES file and saved once per
                    // pack id; another chunk that touches the same pack links and saves it again.
                    if (!iList.ContainsKey(entity.GosznakMessagePack.GosznakMessagePackID.Value)) {
                        entity.GosznakMessagePack.Ordmes = GosznakOrdmes;
                        entity.GosznakMessagePack.Save();
                        iList.Add(entity.GosznakMessagePack.GosznakMessagePackID.Value, true);
                    }

                    // The policy is saved before the message, then the message's LogText is
                    // written.
                    entity.InsuredPolicy.Save();
                    entity.Save();
                    prc.WriteLog(entity.LogText);
                }
            }
        }

        /// <summary>
        /// Marks messages of one POLMES chunk: those whose ORDAK2 code is "AA", whose PolmesDate is
        /// empty and whose PackID is among packsIds. Each gets the POLMES date and the policy field
        /// 4, and its pack is linked to the POLMES entity once per pack id within this call.
        /// </summary>
        private static void FormPolmesIdsMessPack(RaldaVia.Common.Process prc, IXRARIX.Entities.GOSZNAK_POLMES GosznakPolmes, List<string> packsIds, string polmesDate) {
            QueryModel.EntityQuery generationSettings = new QueryModel.EntityQuery("IES.GOSZNAK_MESSAGE");

            ConditionModel.ConditionGroup Ords = new ConditionModel.ConditionGroup();
            Ords.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.GOSZNAK_MESSAGE.siaOrdak2Code), new ValueModel.ConstantValue("AA")));
            Ords.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.GOSZNAK_MESSAGE.siaPolmesDate), new ValueModel.ConstantValue(DBNull.Value)));
            Ords.Add(new FilterModel.FilterCondition(new GEst.Expression.Path(IXRARIX.Entities.GOSZNAK_MESSAGE.siaPackID), new ValueModel.ConstantValue(packsIds.ToArray()), OperatorModel.ComparisonOperator.In));

            generationSettings.Filter = Ords;

            generationSettings.Fields.Add(IXRARIX.Entities.GOSZNAK_MESSAGE.sipGosznakMessagePack);

            generationSettings.Fields.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] {
                IXRARIX.Entities.GOSZNAK_MESSAGE.sipInsuredPolicy,
                IXRARIX.Entities.INSURED_POLICY.sichGosznakStatus
                }));

            QueryExecution.QueryResult mPackOrdmes = generationSettings.Execute();

            if (mPackOrdmes.Count > 0) {
                Dictionary<Guid, bool> iList = new Dictionary<Guid, bool>();

                foreach (IXRARIX.Entities.GOSZNAK_MESSAGE entity in mPackOrdmes) {

                    entity.PolmesDate.Value = DateTime.Parse(polmesDate);

                    entity.InsuredPolicy.ПризнакВГисполиса.Value = 4;

                    if (!iList.ContainsKey(entity.GosznakMessagePack.GosznakMessagePackID.Value)) {
                        entity.GosznakMessagePack.Polmes = GosznakPolmes;
                        iList.Add(entity.GosznakMessagePack.GosznakMessagePackID.Value, true);
                    }

                    prc.WriteLog(entity.LogText);
                }
            }
        }

        /// <summary>
        /// Builds one ZA7 entry from a message's policy. The header identifier is the message id
        /// and the application and organization names carry the company's region code. Company
        /// settings are read again on each call, using the first entry as RunProcess does.
        /// </summary>
        private ZPI_ZA7 createZpiZA7(IXRARIX.Entities.GOSZNAK_MESSAGE InsMess) {
            IXRARIX.Entities.INSURED_POLICY entityInsPolicy = InsMess.InsuredPolicy;

            IXRARIX.Entities.COMPANY_SETTINGS CompSett = ((SettingsRuntime.SettingsMap<string, IXRARIX.Entities.COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder).GetValues()[0];

            ZPI_ZA7 templatePers = new ZPI_ZA7();
            templatePers.Msh.Initialization(templatePers);
            templatePers.Msh.OriginApplicationName.Application = "СРЗ " + CompSett.MO.TF_OKATO.CODE.Value;
            templatePers.Msh.OriginOrganizationName.CodeOfRegion = CompSett.MO.TF_OKATO.CODE.Value;
            templatePers.Msh.ApplicationName.Application = "АРМ ВПДП " + CompSett.MO.TF_OKATO.CODE.Value;
            templatePers.Msh.OrganizationName.FomsCode = CompSett.MO.TF_OKATO.CODE.Value;
            templatePers.Msh.DateTimeCreation = DateTime.Now.ToString(@"yyyy-MM-dd\THH:mm:sszzz");
            templatePers.Msh.Identificator = InsMess.Id.ToString();

            // A fresh IN1 card has the listed fields cleared to null; only the fields set below
            // are filled.
            templatePers.In1 = new In1Card();
            templatePers.In1.Id = "1";
            templatePers.In1.Employment = null;
            templatePers.In1.PlanId = null;
            templatePers.In1.CompanyName = null;
            templatePers.In1.AddressSmo = null;
            templatePers.In1.FioInSmo = null;
            templatePers.In1.Phone = null;

            // Region, company code, ZAH territory and OGRN all come from RetSMO. Without RetSMO
            // these stay unset and no ENP is generated.
            if (entityInsPolicy.RetSMO != null)
            {
                // An ENP is generated only when it is empty. The value is the next auto number
                // plus a check digit computed over that number with "0" appended. The new ENP is
                // set on the entity and saved.
                if (entityInsPolicy.Insured.ENP.IsEmpty)
                {
                    string enpNumber = IXRARIX.Generators.AutoNumberGenerator.GetNextNumber("IES.INSURED", "{0}{1}", "{1}{2}{0:00000}", new object[] { CompSett.MO.TF_OKATO.CODE.Value, entityInsPolicy.Insured.AreaCode });
                    entityInsPolicy.Insured.ENP.Value = string.Format("{0}{1}", enpNumber, IXRARIX.Generators.AutoNumberGenerator.GetCheckDigit(enpNumber + "0"));
                    entityInsPolicy.Insured.Save();
                }

                templatePers.In1.CodeOfRegion = entityInsPolicy.RetSMO.TF_OKATO.Value;
                templatePers.In1.CompanyId.Id = entityInsPolicy.RetSMO.SMOCOD.Value;
                templatePers.In1.CompanyId.CompanyIdType = "NII";
                templatePers.In1.CompanyName = null;

                templatePers.Zah.CodeOfTeritory.FiveDigitCode = entityInsPolicy.RetSMO.TF_OKATO.Value;
                templatePers.Zah.ApplicationIDAtTheOrganizationReceivedIt.OrganizationCode = entityInsPolicy.RetSMO.OGRN.Value;

            }

            // DateBegin must have a value; it is written as yyyy-MM-dd.
            templatePers.In1.DateBeginInsurence = entityInsPolicy.DateBegin.Value.ToString("yyyy-MM-dd");

            // IDDOC 1, 2 and 3 map to the letters shown; any other value leaves InsuranceType
            // unset.
            switch (entityInsPolicy.Policy.OmsType.IDDOC.Value)
            {
                case 1:
                    templatePers.In1.InsuranceType = "С"; break;
                case 2:
                    templatePers.In1.InsuranceType = "В"; break;
                case 3:
                    templatePers.In1.InsuranceType = "П"; break;
            }

            // An empty patronymic is passed as null rather than as an empty string.
            templatePers.In1.FioList.Add(new Fio(new Surname(entityInsPolicy.LastName.Value), entityInsPolicy.FirstName.Value, !entityInsPolicy.Patronymic.IsNullOrEmpty() ? entityInsPolicy.Patronymic.Value : null, "L"));
            templatePers.In1.BirthDay = entityInsPolicy.Birhday.Value.ToString("yyyy-MM-dd");
            templatePers.In1.Sex = entityInsPolicy.Sex.IDPOL.Value.ToString();
            // The end date is always sent as an empty string.
            templatePers.In1.DateEndInsurence = string.Empty;
            if (entityInsPolicy.MR != null)
            {
                templatePers.In1.PlaceOfBirth = entityInsPolicy.MR.Value;
            }

            // The ENP is added as the "NI" identifier, including when it is still empty because
            // RetSMO was null.
            templatePers.In1.IdentificatorsList.Add(new IdentificatorsCard { identificatorType = "NI", identificator = entityInsPolicy.Insured.ENP.Value, enp = null, Organization = null, ActualFrom = null, Country = null });


            // SNILS is added only when present and not equal to "000-000-000 00". Separators are
            // stripped, so "123-456-789 01" becomes "12345678901".
            if (!entityInsPolicy.Insured.SNILS.IsNullOrEmpty() && entityInsPolicy.Insured.SNILS.Value != "000-000-000 00")
            {
                templatePers.In1.IdentificatorsList.Add(
                new IdentificatorsCard
                {
                    identificatorType = "PEN",
                    identificator = entityInsPolicy.Insured.SNILS.Value.Replace("-", "").Replace(" ", ""),
                    enp = null,
                    Organization = null,
                    ActualFrom = null,
                    Country = null
                });
            }

            templatePers.Zah.IntercessorialOrganizationTypeCode = null;
            templatePers.Zah.MethodOfApplicationSubmission = null;

            templatePers.Zah.ProcessingEndingDateTime = null;
            templatePers.Zah.DeclineReason = null;
            templatePers.Zah.PreferenceOrChangeSmoType = null;
            templatePers.Zah.PolicyIssueApplicationType = null;
            templatePers.Zah.PolicyIssueOrChangeReason = null;

            templatePers.Zah.ApplicationIDAtTheOrganizationReceivedIt.Iso = null;
            templatePers.Zah.PolicyIssuingPointID.Iso = null;
            templatePers.Zah.CodeOfTeritory.Oid = null;

            templatePers.Zah.PolicyForm.FiveDigitCode = "П";
            templatePers.Zah.PolicyForm.Oid = "1.2.643.2.40.5.100.86";

            // With a series the id reads series, "№", then number, so series AB and number 123
            // give "AB № 123"; without a series it is the number alone.
            templatePers.Zah.ApplicationIDAtTheOrganizationReceivedIt.Identificator = entityInsPolicy.Policy.Series.IsEmpty ? entityInsPolicy.Policy.Number.Value : string.Format("{0} № {1}", entityInsPolicy.Policy.Series.Value, entityInsPolicy.Policy.Number.Value);
            templatePers.Zah.ApplicationIDAtTheOrganizationReceivedIt.Oid = "1.2.643.2.40.3.1.4.0";
            // The issuing point code is trimmed, and "100" is used when the policy has no issuing
            // point.
            templatePers.Zah.PolicyIssuingPointID.Identificator = (entityInsPolicy.IssuingPoint != null) ? entityInsPolicy.IssuingPoint.CODPVP.Value.Trim() : "100";

            return templatePers;
        }
    }
}
