/*
 * Polls one RabbitMQ queue on a background loop thread, turns each fetched message into an import
 * request, and publishes any replies. Loop opens a connection, drains the queue with BasicGet
 * until it is empty or the thread stops, and passes each delivery to DoWork; connection failures
 * lengthen the retry delay. DoWork decodes the body, fills an import object and picks its import
 * record. It then forwards the message along a redirect, echoes it (Main), or runs the import
 * (Secondary, Simple) and builds answer packets. Replies go out through Send, each on its own
 * connection, to the exchange GetAnswerExchange picks. The Secondary path shares per-key status
 * entries in the watcher holder under that holder's reader-writer lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using GEst;
using GEst.Common;
using GEst.Threading;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Processes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Diagnostics.Configuration;

namespace IXRARIX.Server
{
    public class QueueFactory : SafeLoopThread
    {
        /// <summary>
        /// When enabled, both this class and RabbitClient request a five-minute heartbeat on the
        /// connections they create.
        /// </summary>
        public static readonly BooleanSwitch EnableHeartbeat = BooleanSwitchHolder.Create("EnableRabbitHeartbeat", "Включить Heartbeat для поддержания IDLE соединения с сервером Rabbit");
        /// <summary>
        /// Selects how DoWork treats a message: Main only forwards messages the watcher accepts,
        /// Secondary runs the import and maintains the watcher's status entry for the key, and
        /// Simple runs the import without touching the watcher. Secondary instances also load no
        /// redirects.
        /// </summary>
        public enum WorkType
        {
            Main, Secondary, Simple
        }
        /// <summary>
        /// Queue configuration row; it supplies the connection credentials, timeout, redirects,
        /// content type, import record name and the input name used in the redirect check.
        /// </summary>
        private readonly RABBIT_QUEUE RabbitQueue;

        /// <summary>
        /// Base retry delay: 5 seconds unless the queue row sets TimeOut, which is read as seconds.
        /// Timeout is reset to it after every successful BasicGet.
        /// </summary>
        TimeSpan _initialTimeout = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Current retry delay returned from Loop; it grows by 120 s for each unreachable-broker
        /// failure and by 15 s for any other failure. Example with TimeOut 5: two unreachable
        /// failures in a row give 125 s, then 245 s, and the next successful poll brings it back to
        /// 5 s.
        /// </summary>
        private TimeSpan Timeout = TimeSpan.FromSeconds(5);

        private readonly string QueueName;
        private readonly string AnswerQueueName;
        private readonly WorkType Type;
        private readonly ConnectionFactory ConnectionFactory;
        /// <summary>
        /// Maps a message Result to the exchange that replies for that result go to; a redirect row
        /// with no Result is stored under the empty string. The map stays empty for Secondary
        /// instances.
        /// </summary>
        private readonly Dictionary<string, string> Redirects;

        public QueueFactory(RABBIT_QUEUE rq, string qName, string qAnswerTo, WorkType wt) : base("RabbitThread:" + qName)
        {
            RabbitQueue = rq;
            ConnectionFactory = new ConnectionFactory();
            ConnectionFactory.HostName = rq.ServerName.Value;
            ConnectionFactory.UserName = rq.UserName.Value;
            ConnectionFactory.Password = rq.Password.Value;
            // Recovery is off; Loop creates and disposes a new connection on every pass, so a
            // dropped connection surfaces as an exception caught there.
            ConnectionFactory.AutomaticRecoveryEnabled = false;
            if (EnableHeartbeat.Enabled)
                ConnectionFactory.RequestedHeartbeat = TimeSpan.FromMinutes(5);
            QueueName = qName;
            AnswerQueueName = qAnswerTo;
            Type = wt;
            if (!rq.TimeOut.IsNull)
                _initialTimeout = TimeSpan.FromSeconds(rq.TimeOut.Value);
            Timeout = _initialTimeout;

            Redirects = new Dictionary<string, string>();
            // Dictionary.Add throws on a duplicate key, so two redirect rows with the same Result,
            // or two with no Result, make the constructor throw.
            if (wt != WorkType.Secondary)
            {
                foreach (RABBIT_REDIRECT r in rq.RabbitRedirects)
                {
                    Redirects.Add(r.Result.IsNull ? string.Empty : r.Result.Value, r.ReplyTo.Value);
                }
            }
        }

        /// <summary>
        /// Runs one polling pass, always returns true, and reports through timeout the delay before
        /// the next attempt. Messages are fetched without auto-ack, so each stays unacknowledged
        /// until DoWork acks it.
        /// </summary>
        protected override bool Loop(out TimeSpan timeout)
        {
            try
            {
                using (IConnection connection = ConnectionFactory.CreateConnection())
                {
                    using (IModel channel = connection.CreateModel())
                    {
                        // Lets synchronous channel operations wait up to ten minutes before they
                        // time out.
                        channel.ContinuationTimeout = TimeSpan.FromSeconds(600);
                        BasicGetResult result = channel.BasicGet(QueueName, false);
                        Timeout = _initialTimeout;
                        // Keeps pulling until BasicGet returns null (the queue is empty) or the
                        // thread is asked to stop. In the stop case the message just fetched stays
                        // unacked, and the broker returns it to the queue when the channel closes.
                        while (result != null && Started)
                        {
                            DoWork(channel, result);
                            result = channel.BasicGet(QueueName, false);
                            Timeout = _initialTimeout;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An unreachable broker gets a much longer back-off than any other exception
                // raised while connecting or fetching.
                if (ex is RabbitMQ.Client.Exceptions.BrokerUnreachableException)
                {
                    Timeout += TimeSpan.FromSeconds(120);
                    TraceWrapper.WriteLine($"RabbitMQHolder [{ConnectionFactory.HostName}]/[{QueueName}]: Ошибка при установке соединения до раббита. Время до следующей попытки {Timeout.TotalSeconds}с.");
                }
                else
                {
                    Timeout += TimeSpan.FromSeconds(15);
                    TraceWrapper.WriteLine(ex.ToString(),
                        $"RabbitMQHolder [{QueueName}]: Ошибка при получении пакета. Время до следующей попытки {Timeout.TotalSeconds}с.", LogLevel.Error);
                }
            }
            timeout = Timeout;
            return true;
        }

        /// <summary>
        /// Handles one delivery end to end: it logs the delivery, builds the import object, does
        /// the work for this WorkType, then acknowledges the delivery and sends the replies.
        /// Security checks are bypassed for the whole call. Every path tries to ack the delivery,
        /// failures included, so a message that breaks processing is dropped rather than requeued.
        /// </summary>
        private void DoWork(IModel channel, BasicGetResult bgr)
        {
            ContentType ct = ContentType.JSON;
            SecurityManager.BypassSecurity = true;
            try
            {
                // Incoming-packet log row (PacketType 0); it is saved after processing and before
                // any replies go out.
                LOG_ROW_DATA_BUS log = BaseObject.GetInstance("IES.LOG_ROW_DATA_BUS") as LOG_ROW_DATA_BUS;
                log.PacketType.Value = 0;
                log.QueueName.Value = this.QueueName;
                log.IsRPC.Value = (!RabbitQueue.IsRPC.IsNull && RabbitQueue.IsRPC.Value);
                log.RoutingKey.Value = bgr.RoutingKey;
                log.PacketObjectType.Value = bgr.BasicProperties.Type;

                Encoding enc = Encoding.UTF8;
                // The body is decoded with the encoding the sender names. Encoding.GetEncoding
                // throws for an unknown name, and the outer catch then acks and drops the message.
                if (bgr.BasicProperties.ContentEncoding != null)
                {
                    enc = Encoding.GetEncoding(bgr.BasicProperties.ContentEncoding);
                }
                string msg = enc.GetString(bgr.Body.ToArray());
                RabbitMessageObject message = new RabbitMessageObject();

                // MessageContentType 1 means the body is a JSON object that fills the message. Any
                // other value uses the AMQP Type property as the Result, and the replies are then
                // sent as XML.
                if (RabbitQueue.MessageContentType.Value == 1)
                {
                    IDictionary<string, object> jsonResult = JsonConvert.DeserializeObject<IDictionary<string, object>>(msg, IXRARIX.Entities.Common_Classes.JsonInt32Converter.Instance);

                    message.FillFromJsonObject(jsonResult);
                    log.Parameter.Value = message.Result;
                    ct = ContentType.JSON;
                }
                else
                {
                    message.Result = bgr.BasicProperties.Type;
                    log.Parameter.Value = message.Result;
                    ct = ContentType.XML;
                }

                // Import request built from the message; LoadFrom 2 and the queue's
                // IntegrationQueueID tie it to this queue. A plain file takes precedence over a
                // signed file when a message carries both.
                var PIO = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT");
                PIO.LoadFrom.Value = 2;
                PIO.IntegrationQueueKey.Value = RabbitQueue.IntegrationQueueID.Value;
                if (message.File != null)
                {
                    PIO.Filename.Value = message.File.Name;
                    PIO.IsSignedContent.Value = false;
                    PIO.LoadFile(message.File.GetContent());
                }
                else if (message.SignedFile != null)
                {
                    PIO.Filename.Value = message.SignedFile.Name;
                    PIO.IsSignedContent.Value = true;
                    PIO.LoadFile(message.SignedFile.Content);
                }
                PIO.Result.Value = message.Result;
                // An empty SchetID becomes null, so the outer id is left unset.
                PIO.OuterID.Value = (!string.IsNullOrEmpty(message.SchetID)) ? message.SchetID : null;
                // The sender's ReplyTo is stored here and later serves as the routing key and
                // reply-to for the answers.
                PIO.RoutingKey.Value = bgr.BasicProperties.ReplyTo;
                PIO.SetParameters(message.SchetInfo.GetDictionary());
                // The AMQP Type property selects the import record. For Schet and
                // RabbitMessageObject the Result refines the choice: Type Schet with Result bill
                // uses the RequestCertificateCost record, and an unlisted Result falls back to the
                // queue's configured record.
                switch (bgr.BasicProperties.Type)
                {
                    case "Schet":
                    case nameof(RabbitMessageObject):
                        if (message.Result == "calculate")
                        {
                            PIO.ImportRecord = ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName("TempSchetImport");
                        }
                        else if (message.Result == "bill")
                        {
                            PIO.ImportRecord = ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName("RequestCertificateCost");
                        }
                        else if (message.Result == "signedAct")
                        {
                            PIO.ImportRecord = ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName("SignatureReturnedAct");
                        }
                        else
                        {
                            PIO.ImportRecord = ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName(RabbitQueue.ImportRecordName.Value);
                        }
                        break;
                    case "SMOAct":
                        PIO.ImportRecord = ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName("SmoExpertiseAct");
                        break;
                    // Error and SchetResult packets are only logged and acknowledged; they return
                    // here without running an import or sending replies.
                    case "Error":
                        log.ErrorText.Value = message.Error;
                        lock (channel)
                            channel.BasicAck(bgr.DeliveryTag, false);
                        return;
                    case nameof(SchetResult):
                        log.ErrorText.Value = "Тип SchetResult не может быть входящим, по крайней мере пока";
                        TraceWrapper.WriteLine("Тип SchetResult не может быть входящим, по крайней мере пока", "RABBITMQ", LogLevel.Error);
                        lock (channel)
                            channel.BasicAck(bgr.DeliveryTag, false);
                        return;
                    // Other types use the queue's configured record. When no file path was set,
                    // the raw body becomes the import file, named after the Type and identified by
                    // the AMQP MessageId.
                    default:
                        PIO.ImportRecord = ImportRecordHolder.CurrentHolder.GetImportRecordByProcessName(RabbitQueue.ImportRecordName.Value);
                        if (PIO.FilePath.IsNull)
                        {
                            PIO.LoadFile(bgr.Body.ToArray());
                            PIO.OuterID.Value = bgr.BasicProperties.MessageId;
                            PIO.Filename.Value = bgr.BasicProperties.Type;
                        }
                        break;
                }

                QueueResult sr = null;
                List<IMessageObject> res = new List<IMessageObject>();
                bool needMain = true;
                // A redirect applies when one exists for this Result and its target is not the
                // queue's input name plus RWH; with Input Q, a redirect to QRWH is ignored and the
                // message is processed normally. A matching redirect passes the message on as is:
                // the JSON object with its original routing, or for non-JSON queues the raw body
                // wrapped as a file named after Type.
                if (Redirects.ContainsKey(message.Result ?? string.Empty) && Redirects[message.Result ?? string.Empty] != string.Format("{0}RWH", RabbitQueue.Input.Value))
                {
                    needMain = false;
                    if (RabbitQueue.MessageContentType.IsNull || RabbitQueue.MessageContentType.Value == 1)
                    {
                        message.RoutingKey = bgr.RoutingKey;
                        message.ReplyTo = bgr.BasicProperties.ReplyTo;
                        res.Add(message);
                    }
                    else
                    {
                        File xml = new File(bgr.BasicProperties.Type, bgr.Body.ToArray());
                        res.Add(xml);
                    }
                }

                // Main instances forward the message only if the watcher accepts this queue and
                // key. The condition short-circuits, so ProcessMessage is not called when a
                // redirect already applied. A Main instance that does not get true here sends
                // nothing beyond any redirect.
                if (Type == WorkType.Main && needMain && RabbitWatcherHolder.CurrentHolder.ProcessMessage(RabbitQueue, PIO.GetKey()))
                {
                    message.RoutingKey = bgr.RoutingKey;
                    message.ReplyTo = bgr.BasicProperties.ReplyTo;
                    res.Add(message);
                }
                else
                {
                    // Only Secondary and Simple instances run the import; Main never reaches it.
                    if (Type != WorkType.Main)
                    {
                        try
                        {
                            // Secondary sets an existing watcher entry for this key to 1, unless
                            // its status is 2. The entry is changed only if it is present. The
                            // upgradeable read lock lets the check and the write happen with no
                            // other writer in between.
                            if (Type == WorkType.Secondary)
                            {
                                RabbitWatcherHolder.CurrentHolder.EnterUpgradeableReadLock();
                                try
                                {
                                    if (RabbitWatcherHolder.CurrentHolder[RabbitQueue].TryGetValue(PIO.GetKey(), out int status))
                                    {
                                        if (status != 2) // Если специальный тип ответа, то оставляем
                                        {
                                            LockCookie cookie = RabbitWatcherHolder.CurrentHolder.UpgradeToWriterLock();
                                            try
                                            {
                                                RabbitWatcherHolder.CurrentHolder[RabbitQueue][PIO.GetKey()] = 1; // Ставим, чтобы не позволять принять ответ в основной очереди
                                            }
                                            finally
                                            {
                                                RabbitWatcherHolder.CurrentHolder.DowngradeFromWriterLock(ref cookie);
                                            }
                                        }
                                    }                                            
                                }
                                finally
                                {
                                    RabbitWatcherHolder.CurrentHolder.ExitUpgradeableReadLock();
                                }
                            }

                            // Forces UTF-8 as the output encoding for the FLK files the import
                            // produces.
                            Dictionary<string, object> defaultParameters = new Dictionary<string, object>
                            {
                                { "FlkFileOutputEncodingParam", Encoding.UTF8 }
                            };

                            sr = ImportDataProcess.RunWithDefaultDeployer(PIO, defaultParameters: defaultParameters);
                            // Picks the reply shape from the import result. With no Tag and at
                            // least one file (Result other than SMOUnload), it builds a packet of
                            // result files. A Tag that is a list of messages is used as is, and
                            // any other Tag is sent as text in a file named after Type. A null
                            // result, no files and no Tag, or SMOUnload with files but no Tag,
                            // adds nothing.
                            if (message.Result != "SMOUnload" && sr != null && sr.Tag == null && sr.Files.Count > 0)
                            {
                                SchetResult snm = new SchetResult()
                                {
                                    SchetID = message.SchetID,
                                    Result = message.Result,
                                    RoutingKey = PIO.RoutingKey.Value,
                                    ReplyTo = PIO.RoutingKey.Value,
                                    AktXls = new FileZip() { Name = sr.ZipName },
                                    Flk = new Flk(),
                                };
                                // Result files are sorted into the packet by their type; files of
                                // any other type are skipped.
                                foreach (KeyValuePair<string, SingleResult> item in sr.Files)
                                {
                                    switch (item.Value.Type)
                                    {
                                        case SingleResult.SRType.Flk:
                                            // An FLK file whose upper-cased name without extension
                                            // contains L goes into the L slot, and any other goes
                                            // into H. For example, HM1.XML goes to H and LM1.XML
                                            // to L. A later file for the same slot replaces an
                                            // earlier one.
                                            if (System.IO.Path.GetFileNameWithoutExtension(item.Key.ToUpper()).IndexOf('L') >= 0)
                                                snm.Flk.L = new File(item.Key, item.Value.FileContent);
                                            else
                                                snm.Flk.H = new File(item.Key, item.Value.FileContent);
                                            break;
                                        case SingleResult.SRType.AktXml:
                                            snm.AktXml = new File(item.Key, item.Value.FileContent);
                                            break;
                                        case SingleResult.SRType.AktHtml:
                                            snm.AktXls.Files.Add(new File(item.Key, item.Value.FileContent));
                                            break;
                                    }
                                }
                                res.Add(snm);
                            }
                            else if (sr != null && sr.Tag != null && sr.Tag is List<IMessageObject>)
                            {
                                // Replaces the whole list, so any redirect message added earlier
                                // is not sent.
                                res = (List<IMessageObject>)sr.Tag;
                            }
                            else if (sr != null && sr.Tag != null)
                            {
                                // A Tag that is not a list is cast to string; a Tag of any other
                                // type throws here, and the catch below turns that into an error
                                // packet.
                                File file = new File(bgr.BasicProperties.Type, Encoding.UTF8.GetBytes((string)sr.Tag));
                                res.Add(file);
                            }
                        }
                        catch (Exception eee)
                        {
                            // A failed import still produces a reply: an error packet that carries
                            // the full exception text, the SchetID and the Result, routed back by
                            // the sender's ReplyTo and flagged when the Type was AttachmentCancel.
                            ErrorPacket s = new ErrorPacket(PIO.ImportRecord.ProcessName.Value, bgr.BasicProperties.Type == "AttachmentCancel") { Error = eee.ToString(), ID = message.SchetID, RoutingKey = PIO.RoutingKey.Value, Result = message.Result };
                            res.Add(s);
                            TraceWrapper.WriteLine(eee.ToString());
                            log.ErrorText.Value = eee.Message;
                        }
                        finally
                        {
                            // Secondary removes its watcher entry afterwards on success or
                            // failure, but only while the watcher is started and still holds this
                            // queue and key.
                            if (Type == WorkType.Secondary)
                            {
                                RabbitWatcherHolder.CurrentHolder.EnterUpgradeableReadLock();
                                try
                                {
                                    if (RabbitWatcherHolder.CurrentHolder.CI.State != ExecutionState.NotStarted &&
                                        RabbitWatcherHolder.CurrentHolder.Contains(RabbitQueue) &&
                                        RabbitWatcherHolder.CurrentHolder[RabbitQueue].TryGetValue(PIO.GetKey(), out int status))
                                    {
                                        LockCookie cookie = RabbitWatcherHolder.CurrentHolder.UpgradeToWriterLock();
                                        try
                                        {
                                            RabbitWatcherHolder.CurrentHolder[RabbitQueue].Remove(PIO.GetKey());
                                        }
                                        finally
                                        {
                                            RabbitWatcherHolder.CurrentHolder.DowngradeFromWriterLock(ref cookie);
                                        }
                                    }
                                }
                                finally
                                {
                                    RabbitWatcherHolder.CurrentHolder.ExitUpgradeableReadLock();
                                }
                            }
                        }
                    }
                }

                // The incoming log row is saved before the delivery is acknowledged.
                log.Save();

                try
                {
                    // The delivery is acknowledged before any reply is published, so a failed send
                    // does not bring the message back.
                    if (res.Count > 0)
                    {
                        lock (channel)
                            channel.BasicAck(bgr.DeliveryTag, false);
                        try
                        {
                            foreach (IMessageObject mess in res)
                            {
                                // Each outgoing packet gets its own log row (PacketType 1), saved
                                // in finally whether or not the send succeeds.
                                LOG_ROW_DATA_BUS logSendingPackage = (LOG_ROW_DATA_BUS)BaseObject.GetInstance("IES.LOG_ROW_DATA_BUS");
                                logSendingPackage.PacketObjectType.Value = mess.TypeName;
                                logSendingPackage.PacketType.Value = 1;
                                logSendingPackage.IsRPC.Value = false;
                                logSendingPackage.Parameter.Value = message.Result;

                                try
                                {
                                    string replyTo = String.Empty;
                                    // Packets with their own routing key are routed by it, and
                                    // their AnswerTo can choose the exchange. All other packets
                                    // fall back to the sender's ReplyTo for both the routing key
                                    // and the reply-to.
                                    if (mess is IRoutedObject r && !String.IsNullOrEmpty(r.RoutingKey))
                                    {
                                        logSendingPackage.QueueName.Value = GetAnswerExchange(message.Result ?? string.Empty, r.AnswerTo);
                                        logSendingPackage.RoutingKey.Value = r.RoutingKey;
                                        replyTo = r.ReplyTo;
                                    }
                                    else
                                    {
                                        logSendingPackage.QueueName.Value = GetAnswerExchange(message.Result ?? string.Empty, null);
                                        logSendingPackage.RoutingKey.Value = PIO.RoutingKey.Value;
                                        replyTo = PIO.RoutingKey.Value;
                                    }

                                    Send(mess, logSendingPackage.RoutingKey.Value, bgr.BasicProperties.MessageId, logSendingPackage.QueueName.Value, replyTo, ct);

                                    if (mess is ErrorPacket ep)
                                    {
                                        logSendingPackage.ErrorText.Value = ep.Error;
                                        logSendingPackage.MessageContent.Value = ep.ID;
                                    }

                                }
                                catch (Exception eee)
                                {
                                    logSendingPackage.ErrorText.Value = eee.Message;
                                    // Rethrowing ends the foreach, so packets after a failed one
                                    // are not sent; the outer catch only traces the error.
                                    throw new Exception("Ошибка отправки пакета в очередь. ", eee);
                                }
                                finally
                                {
                                    logSendingPackage.Save();
                                }
                            }
                        }
                        catch (Exception aaa)
                        {
                            TraceWrapper.WriteLine("RabbitMQHolder [" + QueueName + "]: Session message error.: " + aaa.ToString());
                        }
                    }
                    else
                    {
                        // No replies to send, so the delivery is just acknowledged.
                        lock (channel)
                            channel.BasicAck(bgr.DeliveryTag, false);
                        TraceWrapper.WriteLine("RabbitMQHolder [" + QueueName + "]: Message OnAck.");
                    }

                }
                catch (Exception ee3)
                {
                    if (res.Count > 0)
                        TraceWrapper.WriteLine($"RabbitMQHolder [{QueueName}]: BasicAckException ({ee3.ToString()}).");
                    else
                        TraceWrapper.WriteLine($"RabbitMQHolder [{QueueName}]: BasicOnAckException ({ee3.ToString()}).");
                }
            }
            catch (Exception ex)
            {
                // Any error before the replies are sent still acks the delivery, so a message that
                // fails in decoding or setup is dropped rather than redelivered.
                TraceWrapper.WriteLine($"RabbitMQHolder [{QueueName}]: ProcessException ({ex.ToString()}).");
                try
                {
                    lock (channel)
                        channel.BasicAck(bgr.DeliveryTag, false);
                }
                catch (Exception ee)
                {
                    TraceWrapper.WriteLine($"RabbitMQHolder [{QueueName}]: BasicOnAckException2 ({ee.ToString()}).");
                }
            }
            finally
            {
                // Restored on every exit, including the early returns for Error and SchetResult.
                SecurityManager.BypassSecurity = false;
            }
        }

        /// <summary>
        /// Reply target precedence: the packet's own AnswerTo, then the redirect registered for the
        /// Result, then AnswerQueueName. For Result calculate with no AnswerTo and a redirect
        /// calculate→X, it returns X; without that redirect it returns AnswerQueueName.
        /// </summary>
        private string GetAnswerExchange(string result, string replyTo)
        {
            if (!String.IsNullOrEmpty(replyTo))
            {
                return replyTo;
            }
            else if (Redirects != null && Redirects.Count > 0)
            {
                if (Redirects.TryGetValue(result, out string s))
                    return s;
            }

            return AnswerQueueName;
        }

        /// <summary>
        /// Publishes one persistent packet on a new connection that copies this instance's host and
        /// credentials, with automatic recovery on. The incoming MessageId is reused when present,
        /// and a new GUID is used otherwise.
        /// </summary>
        private void Send(IMessageObject message, string routingKey, string mesID, string usingExchange, string replyTo, ContentType replyType = ContentType.JSON)
        {
            ConnectionFactory cf = new ConnectionFactory();
            cf.HostName = ConnectionFactory.HostName;
            cf.UserName = ConnectionFactory.UserName;
            cf.Password = ConnectionFactory.Password;
            cf.AutomaticRecoveryEnabled = true;

            using (IConnection connection = cf.CreateConnection())
            {
                using (IModel channel = connection.CreateModel())
                {
                    IBasicProperties basicProperties = channel.CreateBasicProperties();
                    basicProperties.Persistent = true; //Если true — будет применена настройка message durable. Сообщения будут сохранены на диск.
                    basicProperties.MessageId = mesID ?? Guid.NewGuid().ToString();
                    basicProperties.AppId = "Cyrizo.IES";
                    basicProperties.ContentType = replyType.ToString();
                    basicProperties.Headers = null;
                    basicProperties.Type = message.TypeName;
                    basicProperties.UserId = cf.UserName;
                    if (!String.IsNullOrEmpty(replyTo))
                        basicProperties.ReplyTo = replyTo;
                    // XML replies that are files are published as raw bytes, with the file name as
                    // both routing key and Type. Everything else is serialized from the packet's
                    // JSON object by RabbitClient.GetContent in the chosen format.
                    if (replyType == ContentType.XML && message is File file)
                    {
                        // Делаем тип сообщения равным названию XML-файла и отправляем
                        basicProperties.Type = file.Name;
                        try
                        {
                            channel.BasicPublish(exchange: usingExchange, routingKey: file.Name, basicProperties: basicProperties, body: file.Content);
                        }
                        catch (Exception eee)
                        {
                            throw new Exception("Ошибка отправки сообщения", eee);
                        }
                    }
                    else
                    {
                        byte[] body = RabbitClient.GetContent(message.GetJsonObject(), replyType);
                        try
                        {
                            channel.BasicPublish(exchange: usingExchange, routingKey: routingKey, basicProperties: basicProperties, body: body);
                        }
                        catch (Exception eee)
                        {
                            throw new Exception("Ошибка отправки сообщения", eee);
                        }
                    }
                }
            }
        }
    }
}
