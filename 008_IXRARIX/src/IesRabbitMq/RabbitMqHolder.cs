/*
 * Pulls messages from a RabbitMQ queue one at a time, turns each into an import record, then
 * imports it, forwards it or ignores it, and publishes any resulting packets back to the broker.
 * ReceiveLoop opens a fresh connection on each pass and drains the queue with manual-ack BasicGet
 * while IsRunning holds, handing every message to ProcessMessage; the delay it reports grows after
 * failures. ProcessMessage fills a log row and a PROCESS_IMPORT_OBJECT, picks an income state from
 * the message type and branches on deliveryMode. It then acks the message and sends each outgoing
 * packet through Send, which opens its own connection and uses GetExchange to choose the exchange.
 * Acks are serialized through the static dchannelLocker, and Exclusive mode marks and clears the
 * message Uri in the shared queue settings map under its reader/writer lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using IXRARIX.Entities;
using RabbitMQ.Client;
using RabbitMQ.Client.Exceptions;
using RaldaVia.Common.Logging;

namespace IesRabbitMq
{
    public partial class RabbitMqHolder : PoolThreadBase
    {
        /// <summary>
        /// Always returns true and reports waiting as the delay before the next pass. Successful
        /// gets reset waiting to ONTIME, while failures add to it. Example: two broker-unreachable
        /// failures in a row with no success between them give ONTIME plus 240 seconds.
        /// </summary>
        protected override bool ReceiveLoop(out TimeSpan timeSpan)
        {
            try
            {
                using IConnection con = RabbitFactory.CreateConnection();
                using IModel channel = con.CreateModel();
                // Lets slow synchronous channel operations wait up to 600 seconds before they time
                // out.
                channel.ContinuationTimeout = TimeSpan.FromSeconds(600);
                // autoAck is false, so the message stays unacknowledged until ProcessMessage acks
                // it. BasicGet returns null when the queue is empty.
                var message = channel.BasicGet(queueName, false);

                waiting = ONTIME;//Если все норм, то сбрасывем пересоединение

                // The loop ends when the queue is empty or the holder stops. Per RabbitMQ
                // semantics, a message left unacked when the channel is disposed is returned to
                // the queue.
                while (message != null && IsRunning)
                {
                    ProcessMessage(channel, message);
                    message = channel.BasicGet(queueName, false);
                    waiting = ONTIME;//Если все норм, то сбрасывем пересоединение
                }
            }
            catch (Exception exc)
            {
                // Both back-off steps accumulate across consecutive failures. They are reset only
                // by a later successful BasicGet.
                if (exc is BrokerUnreachableException)
                {
                    waiting += TimeSpan.FromSeconds(120);//Если раббит лежит, то пересоединяемся каждые 120 секунд (с накоплением)
                    log(string.Format("RabbitMQHolder [{0}]/[{1}]: Ошибка при установке соединения до раббита. Время до следующей попытки {2}с.", RabbitFactory.HostName, queueName, waiting.TotalSeconds));
                }
                else
                {
                    waiting += TimeSpan.FromSeconds(15);//Если раббит работает, но что-то пошло не так, то попробовать приконнекиться через 15 секунд (с накоплением)
                    Logger.Log(exc.ToString(), string.Format("RabbitMQHolder [{0}]: Ошибка при получении пакета. Время до следующей попытки {1}с.", queueName, waiting.TotalSeconds), LogLevel.Error);
                }
            }

            timeSpan = waiting;
            return true;
        }

        /// <summary>
        /// Handles one fetched message from start to end, ending with an ack on every path that
        /// reaches one. It parses the body into an ExportRequest and builds an import record, then
        /// collects outgoing packets in packs. Depending on deliveryMode it either queues the
        /// request for forwarding or runs ImportProcessor.Process. Any exception escaping the inner
        /// steps is logged, and the message is acked anyway.
        /// </summary>
        private void ProcessMessage(IModel channel, BasicGetResult receivedMessage)
        {
            // mt is passed to Send for every outgoing packet. It becomes Binary only for queues
            // whose VERSION is set to a value other than 1.
            var mt = Delivery.DeliveryMode.Json;
            // The finally block at the end clears the busy flag even when processing throws.
            ProcessingState.SetBusy(true);
            try
            {
                try
                {
                    // This log row describes the incoming message (DIRECTION 0). It is saved once
                    // processing is over, before the ack.
                    var logEntitiy = (LOG_ROW_DATA_BUS)EntitiesHolder.Create("IES.LOG_ROW_DATA_BUS", true);
                    logEntitiy.DIRECTION.Value = 0;
                    logEntitiy.QUEUE.Value = queueName;
                    // A null SAVE_BODY on the queue counts as false.
                    logEntitiy.SAVE_BODY.Value = !rabbitQueue.SAVE_BODY.IsNull && rabbitQueue.SAVE_BODY.Value;
                    logEntitiy.RoutingKey.Value = receivedMessage.RoutingKey;
                    logEntitiy.MESSAGE_TYPE.Value = receivedMessage.BasicProperties.Type;

                    // UTF-8 is the default when the message carries no ContentEncoding. An unknown
                    // encoding name makes GetEncoding throw, which lands in the outer catch that
                    // logs and acks.
                    Encoding encode = Encoding.UTF8;
                    if (receivedMessage.BasicProperties.ContentEncoding != null)
                        encode = Encoding.GetEncoding(receivedMessage.BasicProperties.ContentEncoding);

                    var items = receivedMessage.Body.ToArray();
                    var json = encode.GetString(items);

                    var ent = new ExportRequest();
                    // When VERSION is null or 1, the body is parsed as JSON and fills ent.
                    // Otherwise the body is left unparsed, and only the type from the message
                    // properties is copied into ent.
                    if (rabbitQueue.VERSION.IsNull || rabbitQueue.VERSION.Value == 1) //Новый тип сообщений (JSON или если не указана версия)
                    {
                        System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                        // Raising MaxJsonLength keeps large bodies from being rejected. If the
                        // top-level JSON is not an object, the cast to IDictionary throws and the
                        // outer catch handles it.
                        serializer.MaxJsonLength = Int32.MaxValue;
                        var obj = (IDictionary<string, object>)serializer.DeserializeObject(json);

                        ent.Fill(obj);
                        logEntitiy.OBJECT_TYPE.Value = ent.RabbitType;
                        mt = Delivery.DeliveryMode.Json;
                    }
                    else
                    {
                        ent.RabbitType = receivedMessage.BasicProperties.Type;
                        logEntitiy.OBJECT_TYPE.Value = ent.RabbitType;
                        mt = Delivery.DeliveryMode.Binary;
                    }

                    // The import record starts at STAGE_ID 2 and is tied to this queue's ID.
                    var incomeMessage = (PROCESS_IMPORT_OBJECT)EntitiesHolder.Create("IES.PROCESS_IMPORT_OBJECT", true);
                    incomeMessage.STAGE_ID.Value = 2;
                    incomeMessage.RABBIT_QUEUE.Value = rabbitQueue.ID.Value;

                    // When both are present, Binary wins over Attachment. The two differ only in
                    // INTERACT_WITH_FILE.
                    if (ent.Binary != null)
                    {
                        incomeMessage.FILENAME.Value = ent.Binary.FileName;
                        incomeMessage.INTERACT_WITH_FILE.Value = false;
                        incomeMessage.BINARY(ent.Binary.FileData, false);
                    }
                    else if (ent.Attachment != null)
                    {
                        incomeMessage.FILENAME.Value = ent.Attachment.FileName;
                        incomeMessage.INTERACT_WITH_FILE.Value = true;
                        incomeMessage.BINARY(ent.Attachment.FileData, false);
                    }
                    incomeMessage.OBJECT_TYPE.Value = ent.RabbitType;
                    incomeMessage.CONVERSATION_ID.Value = !string.IsNullOrEmpty(ent.ConversationId) ? ent.ConversationId : null;
                    incomeMessage.RoutingKey.Value = receivedMessage.BasicProperties.UserId;
                    incomeMessage.SRCDB(ent.SrcDB.ToString());

                    // The property Type chooses the branch below, while ent.RabbitType, taken from
                    // the body, chooses the state inside the Schet/RabbitMessageObject branch.
                    // Example: property Type "Schet" with body type "bill" gives state 100, and an
                    // unlisted body type falls back to the queue's INCOME_STATE.
                    var rabbitType = receivedMessage.BasicProperties.Type;
                    if (rabbitType == "Schet" || rabbitType == "RabbitMessageObject")
                    {
                        switch (ent.RabbitType)
                        {
                            case "calculate":
                                incomeMessage.INCOME_MESSAGE_STATE.Value = 1;
                                break;
                            case "bill":
                                incomeMessage.INCOME_MESSAGE_STATE.Value = 100;
                                break;
                            case "signedAct":
                                incomeMessage.INCOME_MESSAGE_STATE.Value = 101;
                                break;
                            default:
                                incomeMessage.INCOME_MESSAGE_STATE.Value = rabbitQueue.INCOME_STATE.Value;
                                break;
                        }
                    }
                    else
                    {
                        if (rabbitType == "SMOAct")
                        {
                            incomeMessage.INCOME_MESSAGE_STATE.Value = 4;
                        }
                        else if (rabbitType == "Error")
                        {
                            // Error messages are acked and dropped here. The early return skips
                            // import, forwarding and sending, and the outer finally still clears
                            // the busy flag.
                            logEntitiy.DATASET_INFO.Value = ent.Message;

                            lock (dchannelLocker)
                            {
                                channel.BasicAck(receivedMessage.DeliveryTag, false);
                            }
                            return;
                        }
                        else if (rabbitType == "SchetResult")
                        {
                            //Тип SchetResult не может быть входящим, по крайней мере пока
                            logEntitiy.DATASET_INFO.Value = "Тип SchetResult не может быть входящим, по крайней мере пока";
                            // SchetResult is treated like Error: it is logged, acked and dropped
                            // without import.
                            Logger.Log("Тип SchetResult не может быть входящим, по крайней мере пока", "RABBITMQ", LogLevel.Error);

                            lock (dchannelLocker)
                            {
                                channel.BasicAck(receivedMessage.DeliveryTag, false);
                            }
                            return;
                        }
                        else
                        {
                            incomeMessage.INCOME_MESSAGE_STATE.Value = rabbitQueue.INCOME_STATE.Value;

                            // When DATA is empty, the raw body, CorrelationId and property Type
                            // replace the binary, conversation id and file name set from ent
                            // above.
                            if (incomeMessage.DATA.IsNull)//Нормального объекта в РОД нет, значи в первый раз парсим - кладем тело сообщения в бинарник
                            {
                                incomeMessage.BINARY(receivedMessage.Body.ToArray(), false);
                                incomeMessage.CONVERSATION_ID.Value = receivedMessage.BasicProperties.CorrelationId;
                                incomeMessage.FILENAME.Value = receivedMessage.BasicProperties.Type;
                            }
                        }
                    }

                    // packs collects everything to publish after processing. If it ends up empty,
                    // the message is only acked.
                    var packs = new List<IQueueItem>();
                    var canForward = true;
                    // supportedRabbitMessageVersions maps a message type to an exchange name
                    // (GetExchange reads it that way). If the mapped name equals this queue's CODE
                    // plus "RWH", the message is resent instead of forwarded. Example: CODE "ABC"
                    // with an entry mapping the type to "ABCRWH" sets canForward to false.
                    if (supportedRabbitMessageVersions.ContainsKey(ent.RabbitType ?? string.Empty))
                    {
                        if (string.Equals(supportedRabbitMessageVersions[ent.RabbitType ?? string.Empty], string.Format("{0}RWH", rabbitQueue.CODE.Value)))
                        {
                            canForward = false;
                            // JSON queues resend the parsed request with the original routing key
                            // and user id. Other queues resend the raw body as a FileAttachment
                            // named after the property Type.
                            if (rabbitQueue.VERSION.IsNull || rabbitQueue.VERSION.Value == 1)
                            {
                                logEntitiy.STATE.Value = 103;
                                ent.RoutingKey = receivedMessage.RoutingKey;
                                ent.UserId = receivedMessage.BasicProperties.UserId;
                                packs.Add(ent);
                            }
                            else
                            {
                                logEntitiy.STATE.Value = 103;
                                var attachment = new FileAttachment(receivedMessage.BasicProperties.Type, receivedMessage.Body.ToArray());
                                packs.Add(attachment);
                            }
                        }
                    }

                    // The map is keyed by queue, and each value maps a message Uri to an int
                    // state. Exclusive mode reads and writes it under the map's own reader/writer
                    // lock.
                    var queues = (SettingsRuntime.SettingsMap<RABBIT_QUEUE, Dictionary<string, int>>)RabbitQueueSettings.Queues;

                    // Forwarding requires Forward mode, no block from the check above, and
                    // NeedsCopy returning true. If any of these fails and the mode is not None,
                    // the message is imported below instead, and this also happens in Forward
                    // mode.
                    if (deliveryMode == DeliveryMode.Forward && canForward && queues.NeedsCopy(rabbitQueue, incomeMessage.Uri)) //Нужно копировать
                    {
                        logEntitiy.STATE.Value = 102;
                        ent.RoutingKey = receivedMessage.RoutingKey;
                        ent.UserId = receivedMessage.BasicProperties.UserId;
                        packs.Add(ent);
                    }
                    else if (deliveryMode != DeliveryMode.None)
                    {
                        QueueResult result = null;
                        // This overwrites any 103 set above, since a blocked resend also reaches
                        // this branch whenever deliveryMode is not None.
                        logEntitiy.STATE.Value = rabbitQueue.INCOME_STATE.Value;
                        try
                        {
                            try
                            {
                                if (deliveryMode == DeliveryMode.Exclusive)
                                {
                                    // The map is read under a read lock and upgraded to a write
                                    // lock only when the Uri is present with a state other than 2;
                                    // the entry is then set to 1. DowngradeFromWrite restores the
                                    // read lock, so ExitRead in the outer finally still balances
                                    // EnterRead.
                                    queues.EnterRead();
                                    try
                                    {
                                        int state;
                                        if (queues[rabbitQueue].TryGetValue(incomeMessage.Uri, out state) && state != 2)
                                        {
                                            LockCookie lc = queues.UpgradeToWrite();
                                            try
                                            {
                                                queues[rabbitQueue][incomeMessage.Uri] = 1;
                                            }
                                            finally
                                            {
                                                queues.DowngradeFromWrite(ref lc);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        queues.ExitRead();
                                    }
                                }

                                // A null result adds no packets. A Tag, when present, decides what
                                // is sent back.
                                result = ImportProcessor.Process(incomeMessage, null);

                                // An SMOUnload import that returns files and no Tag is packed into
                                // one UnloadMessage. Files that are strings become UTF-8 text
                                // attachments, and byte arrays go into the archive or content
                                // slot.
                                if (string.Equals(ent.RabbitType, "SMOUnload") && result != null && result.Tag == null && result.Files.Count > 0)
                                {
                                    var bc = new UnloadMessage();
                                    bc.ConversationId = ent.ConversationId;
                                    bc.MessageType = ent.RabbitType;
                                    bc.SrcDB = incomeMessage.RoutingKey.Value;
                                    bc.RoutingKey = incomeMessage.RoutingKey.Value;
                                    bc.Archive = new ZipModel.ZipArchive() { FileName = result.ZipName };
                                    bc.Attachments = new AttachmentSet();
                                    foreach (var item in result.Files)
                                    {
                                        if (item.Value.File is string)
                                        {
                                            // The role is chosen by the upper-cased name without
                                            // its extension. Example: "hl12.xml" becomes "HL12",
                                            // which contains L, so it is the person file;
                                            // "h12.xml" becomes the main file. A later file with
                                            // the same role replaces an earlier one.
                                            if (Path.GetFileNameWithoutExtension(item.Key.ToUpper()).IndexOf('L') >= 0)
                                                bc.Attachments.PersonFile = new FileAttachment(item.Key, Encoding.UTF8.GetBytes((string)item.Value.File));
                                            else
                                                bc.Attachments.MainFile = new FileAttachment(item.Key, Encoding.UTF8.GetBytes((string)item.Value.File));
                                        }
                                        else
                                        {
                                            // Non-string file data is cast to byte[]. Archive
                                            // entries are appended, Content replaces any previous
                                            // content, and other types are skipped.
                                            switch (item.Value.Type)
                                            {
                                                case SingleResult.SRType.Archive:
                                                    bc.Archive.Files.Add(new FileAttachment(item.Key, (byte[])item.Value.File));
                                                    break;
                                                case SingleResult.SRType.Content:
                                                    bc.Content = new FileAttachment(item.Key, (byte[])item.Value.File);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                    }
                                    packs.Add(bc);
                                }
                                else if (result != null && result.Tag != null && result.Tag is List<IQueueItem>)
                                {
                                    // A list Tag replaces packs entirely, so anything added
                                    // earlier, such as the resend at the RWH check, is no longer
                                    // sent.
                                    packs = (List<IQueueItem>)result.Tag;
                                }
                                else if (result != null && result.Tag != null) //Просто ошибку вернуть
                                {
                                    // Any other Tag is cast to string and returned as a text
                                    // attachment. A non-string Tag throws here and is turned into
                                    // an ErrorMessage by the catch below.
                                    var b = new FileAttachment(receivedMessage.BasicProperties.Type, Encoding.UTF8.GetBytes((string)result.Tag));
                                    packs.Add(b);
                                }
                            }
                            catch (Exception e)
                            {
                                // iiee refers to the same list as packs, so the ErrorMessage is
                                // added to the outgoing packets and sent back like any other
                                // packet.
                                var iiee = packs;
                                // The second argument is true only when the property Type is
                                // "AttachmentCancel".
                                var wwrr = new ErrorMessage(incomeMessage.INCOME_MESSAGE_STATE.Value, receivedMessage.BasicProperties.Type == "AttachmentCancel");
                                wwrr.Text = e.ToString();
                                wwrr.ConversationId = ent.ConversationId;
                                wwrr.RoutingKey = incomeMessage.RoutingKey.Value;
                                wwrr.MessageType = ent.RabbitType;
                                iiee.Add(wwrr);

                                log(e.ToString());
                                logEntitiy.DATASET_INFO.Value = e.Message;
                            }
                        }
                        finally
                        {
                            // Whatever the outcome of the import, the Uri entry is removed again.
                            // This happens only when the section state is not None and the queue
                            // is still in the map, and the lock pattern is the same as the marking
                            // step above.
                            if (deliveryMode == DeliveryMode.Exclusive)
                            {
                                queues.EnterRead();
                                try
                                {
                                    int qid;
                                    if (queues.Section.State != SectionState.None && queues.ContainsKey(rabbitQueue) &&
                                        queues[rabbitQueue].TryGetValue(incomeMessage.Uri, out qid))
                                    {
                                        LockCookie lc2 = queues.UpgradeToWrite();
                                        try
                                        {
                                            queues[rabbitQueue].Remove(incomeMessage.Uri);
                                        }
                                        finally
                                        {
                                            queues.DowngradeFromWrite(ref lc2);
                                        }
                                    }
                                }
                                finally
                                {
                                    queues.ExitRead();
                                }
                            }
                        }
                    }

                    // Saved before the ack, so the incoming row is written even if acking or
                    // sending fails later.
                    logEntitiy.Save();

                    try
                    {
                        // The ack comes before sending. If publishing fails afterwards, the
                        // message is not redelivered, and the failure shows only in the log rows
                        // and the log.
                        if (packs.Count > 0)
                        {
                            lock (dchannelLocker)
                            {
                                channel.BasicAck(receivedMessage.DeliveryTag, false);
                            }
                            try
                            {
                                foreach (var pack in packs)
                                {
                                    // Each outgoing packet gets its own log row (DIRECTION 1) that
                                    // copies the state of the incoming row.
                                    var logEntity = (LOG_ROW_DATA_BUS)EntitiesHolder.Create("IES.LOG_ROW_DATA_BUS", true);
                                    logEntity.MESSAGE_TYPE.Value = pack.TypeName;
                                    logEntity.DIRECTION.Value = 1;
                                    logEntity.SAVE_BODY.Value = false;
                                    logEntity.STATE.Value = logEntitiy.STATE.Value;
                                    logEntity.OBJECT_TYPE.Value = ent.RabbitType;

                                    var fpack = pack as BasicMessage;

                                    try
                                    {
                                        try
                                        {
                                            string replyTo = string.Empty;
                                            // A BasicMessage with a routing key supplies its own
                                            // exchange, routing key and ReplyTo. Any other packet
                                            // goes to the exchange chosen by type, and the import
                                            // record's RoutingKey, which was filled from the
                                            // incoming UserId, serves as both routing key and
                                            // reply-to.
                                            if (fpack != null && !string.IsNullOrEmpty(fpack.RoutingKey))
                                            {
                                                logEntity.QUEUE.Value = GetExchange(ent.RabbitType ?? string.Empty, fpack.Exchange);
                                                logEntity.RoutingKey.Value = fpack.RoutingKey;
                                                replyTo = fpack.ReplyTo;
                                            }
                                            else
                                            {
                                                logEntity.QUEUE.Value = GetExchange(ent.RabbitType ?? string.Empty, null);
                                                logEntity.RoutingKey.Value = incomeMessage.RoutingKey.Value;
                                                replyTo = incomeMessage.RoutingKey.Value;
                                            }

                                            // Reuses the incoming CorrelationId so the receiver
                                            // can match the reply. Send creates a new one only
                                            // when that id is null.
                                            Send(pack, logEntity.RoutingKey.Value, receivedMessage.BasicProperties.CorrelationId, logEntity.QUEUE.Value, replyTo, mt);

                                            var errorMessage = pack as ErrorMessage;
                                            if (errorMessage != null)
                                            {
                                                logEntity.DATASET_INFO.Value = errorMessage.Text;
                                                logEntity.SAVE_STATE.Value = errorMessage.Details;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            logEntity.DATASET_INFO.Value = ex.Message;
                                            // The wrapped exception leaves the loop, and the catch
                                            // below logs it. Packets after the failed one are not
                                            // sent, but the finally still saves this packet's log
                                            // row.
                                            throw new Exception("Ошибка отправки пакета в очередь. ", ex);
                                        }
                                    }
                                    finally
                                    {
                                        logEntity.Save();
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                log(string.Concat("RabbitMQHolder [", queueName, "]: Session message error.: ", e.ToString()));
                            }
                        }
                        else
                        {
                            // With nothing to send, the message is only acked.
                            lock (dchannelLocker)
                            {
                                channel.BasicAck(receivedMessage.DeliveryTag, false);
                            }
                            log(string.Concat("RabbitMQHolder [", queueName, "]: Message OnAck."));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The packet count shows which ack path failed, so the two messages can be
                        // told apart in the log.
                        if (packs.Count > 0)
                            log(string.Concat(new string[] { "RabbitMQHolder [", queueName, "]: BasicAckException (", ex.ToString(), ")." }));
                        else
                            log(string.Concat(new string[] { "RabbitMQHolder [", queueName, "]: BasicOnAckException (", ex.ToString(), ")." }));
                    }
                }
                catch (Exception e)
                {
                    // Failures anywhere before the send stage end here. The message is still acked
                    // so it does not return to the queue, and a failed ack is only logged.
                    log(string.Concat(new string[] { "RabbitMQHolder [", queueName, "]: ProcessException (", e.ToString(), ")." }));

                    try
                    {
                        lock (dchannelLocker)
                        {
                            channel.BasicAck(receivedMessage.DeliveryTag, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        log(string.Concat(new string[] { "RabbitMQHolder [", queueName, "]: BasicOnAckException2 (", ex.ToString(), ")." }));
                    }
                }
            }
            finally
            {
                ProcessingState.SetBusy(false);
            }
        }

        /// <summary>
        /// Returns the explicit exchange when one is given, then the mapping for messageType, then
        /// thisRabbitMessageVersion. Example: a null exchange and a type missing from the map give
        /// thisRabbitMessageVersion. Callers pass string.Empty instead of null, because TryGetValue
        /// rejects a null key.
        /// </summary>
        private string GetExchange(string messageType, string exchange)
        {
            if (!string.IsNullOrEmpty(exchange)) return exchange;
            else
            {
                String result = string.Empty;
                if (supportedRabbitMessageVersions != null && supportedRabbitMessageVersions.Count > 0 && supportedRabbitMessageVersions.TryGetValue(messageType, out result))
                    return result;
                else
                    return thisRabbitMessageVersion;
            }
        }

        /// <summary>
        /// Publishes one packet on a new connection built from the factory's host and credentials
        /// with automatic recovery enabled. The connection and channel are disposed when the method
        /// returns, and publish failures are rethrown wrapped.
        /// </summary>
        private void Send(IQueueItem pack, string routingKey, string correlationId, string exchange, string replyTo, Delivery.DeliveryMode mode = Delivery.DeliveryMode.Json)
        {
            ConnectionFactory connectionFactory = new ConnectionFactory()
            {
                HostName = RabbitFactory.HostName,
                UserName = RabbitFactory.UserName,
                Password = RabbitFactory.Password,
                AutomaticRecoveryEnabled = true,
            };

            using IConnection connection = connectionFactory.CreateConnection();
            using IModel channel = connection.CreateModel();

            // Messages are marked persistent.
            var properties = channel.CreateBasicProperties();
            properties.Persistent = true;
            // A new GUID is used when no correlation id is supplied.
            properties.CorrelationId = correlationId ?? Guid.NewGuid().ToString();
            properties.AppId = "Cyrizo.IES";
            // ContentType carries the enum name, for example "Json" or "Binary".
            properties.ContentType = mode.ToString();
            properties.Headers = null;
            properties.Type = pack.TypeName;
            // UserId matches the user name of the connection. RabbitMQ rejects a publish whose
            // user_id differs from the authenticated user.
            properties.UserId = RabbitFactory.UserName;

            if (!string.IsNullOrEmpty(replyTo))
                properties.ReplyTo = replyTo;

            // если бинарник, то через Binary мы быстрее протолкнем и не будем кодировать в строку
            if (mode == Delivery.DeliveryMode.Binary && pack is FileAttachment)
            {
                // A FileAttachment in Binary mode is published unchanged, using its file name as
                // both Type and routing key, so the routingKey argument is not used on this path.
                FileAttachment bin = (FileAttachment)pack;
                properties.Type = bin.FileName;

                try
                {
                    channel.BasicPublish(exchange, bin.FileName, properties, bin.FileData);
                    return;
                }
                catch (Exception e2)
                {
                    throw new Exception("Ошибка отправки сообщения", e2);
                }
            }
            else
            {
                // Every other packet has its Payload serialized in the chosen mode and is
                // published with the given routing key.
                var body = RabbitSerializer.Serialize(pack.Payload, mode);

                try
                {
                    channel.BasicPublish(exchange, routingKey, properties, body);
                    return;
                }
                catch (Exception e2)
                {
                    throw new Exception("Ошибка отправки сообщения", e2);
                }
            }
        }

        /// <summary>
        /// Runs once per type, so every instance shares the registered heartbeat setting and the
        /// same ack lock.
        /// </summary>
        static RabbitMqHolder()
        {
            enableRabbitHeartbeat = AppSettings.Register("EnableRabbitHeartbeat", "Включить Heartbeat для поддержания IDLE соединения с сервером Rabbit");
            // One static lock serializes BasicAck calls across all holders and threads.
            dchannelLocker = new object();
        }
    }
}
