/*
 * Drains a RabbitMQ queue by polling with manual acknowledgement, turns each delivery into an
 * import request, runs it, and publishes any resulting replies. TryProcessMessages opens one
 * connection and channel per call and passes each message to ProcessMessage until the queue is
 * empty or IsRun turns false. ProcessMessage reads the body as a JSON envelope or a raw file,
 * depending on QUEUE_TYPE, and picks a process type from the message Type and status. It then
 * forwards the envelope, executes the import, or acknowledges and returns. In Exclusive mode it
 * marks, and afterwards removes, the message's entry in ProcessRegistry under that registry's
 * reader/writer lock; replies go out through SendMQMessage, with c_domain choosing the exchange.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using RabbitMQ.Client;
using RabbitMQ.Client.Exceptions;
using IXRARIX.Entities;
using RaldaVia.Common.Logging;

namespace RabbitMqIntegration
{
    public partial class RabbitMqHolder : QueueWorkerBase
    {
        /// <summary>
        /// Always returns true; failures only lengthen workProcessSleep. The sleep field is added
        /// to, not assigned, so each failed pass adds its delay to whatever value sleep already
        /// holds.
        /// </summary>
        protected override bool TryProcessMessages(out TimeSpan workProcessSleep)
        {
            try
            {
                // ProcessMessage catches its own exceptions, so what reaches the catch below comes
                // from opening the connection or channel, BasicGet, or disposal.
                IConnection connect = Factory.CreateConnection();
                try
                {
                    IModel model = connect.CreateModel();
                    try
                    {
                        // Gives synchronous channel operations up to 600 seconds to complete
                        // before they time out.
                        model.ContinuationTimeout = TimeSpan.FromSeconds(600);
                        // autoAck is false, so a message stays unacknowledged until ProcessMessage
                        // calls BasicAck on this same channel.
                        var message = model.BasicGet(QueueName, false);
                        // Messages are handled one at a time in queue order. Clearing IsRun stops
                        // the loop after the current message finishes, not in the middle of it.
                        while ((message != null) && (IsRun == true))
                        {
                            ProcessMessage(model, message);
                            message = model.BasicGet(QueueName, false);
                        }
                    }
                    finally
                    {
                        if (model != null)
                        {
                            model.Dispose();
                        }
                    }
                }
                finally
                {
                    if (connect != null)
                    {
                        connect.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // An unreachable broker backs off for 120 seconds and other errors for 15, so a
                // broker outage slows polling much more than a single failed read.
                if (ex is RabbitMQ.Client.Exceptions.BrokerUnreachableException)
                {
                    sleep += TimeSpan.FromSeconds(120); LogFIDDebug($"RabbitMQHolder [{QueueName}]: Ошибка при установки соединения до раббита.");
                }
                else
                {
                    sleep += TimeSpan.FromSeconds(15); Log(ex.ToString(), $"RabbitMQHolder [{QueueName}]: Ошибка при получении пакета.", LogLevel.FID);
                }
            }
            // The accumulated sleep is reported to the caller, which uses it to wait before the
            // next pass.
            workProcessSleep = sleep;
            return true;
        }

        #region Processing
        /// <summary>
        /// Static, so every RabbitMqHolder instance takes this one lock around BasicAck, and
        /// acknowledgements from all of them never run at the same time.
        /// </summary>
        public static object qsync = new object();
        /// <summary>
        /// Every path calls BasicAck on the delivery, failures included, and none rejects it, so a
        /// message that fails to import is not redelivered by this method. defaultWork(true) and
        /// the defaultWork(false) in finally bracket each message.
        /// </summary>
        private void ProcessMessage(IModel channel, BasicGetResult ea)
        {
            // Records whether the message arrived as a JSON envelope or a raw file. SendMQMessage
            // later uses it to choose the reply body format.
            MessageMode operationCode = MessageMode.Json;
            defaultWork(true);
            try
            {
                LOG_ROW_DATA_BUS row = (LOG_ROW_DATA_BUS)ObjectLogExtensions.GetDefaultLogObject("IES.LOG_ROW_DATA_BUS", true);
                row.FLOW_ID.Value = 0;
                row.LOG_MESSAGE.Value = QueueName;
                // A null LOG_ERRORS setting counts as false.
                row.LOG_ERROR.Value = !Settings.LOG_ERRORS.IsNull && Settings.LOG_ERRORS.Value;
                row.LOG_OBJECT.Value = ea.RoutingKey;
                row.CONTENT_TYPE.Value = ea.BasicProperties.Type;
                Encoding encoding = Encoding.UTF8;
                // Falls back to UTF-8 when the sender gave no encoding. An unknown encoding name
                // throws here, which lands in the outer catch, and the message is still
                // acknowledged.
                if (ea.BasicProperties.ContentEncoding != null)
                {
                    encoding = Encoding.GetEncoding(ea.BasicProperties.ContentEncoding);
                }
                // Body is taken as bytes before decoding, and the raw bytes are read again later
                // for file payloads.
                string strContent = encoding.GetString(ea.Body.ToArray());
                JavaScriptSerializer jsonser = new JavaScriptSerializer();
                MessageEnvelope mqobject = new MessageEnvelope();

                // A null QUEUE_TYPE or the value 1 means a JSON envelope: the whole body is
                // deserialized into a dictionary, and MessageEnvelope.FillValue copies its fields,
                // including CStatus.
                if (Settings.QUEUE_TYPE.IsNull || Settings.QUEUE_TYPE.Value == 1)
                {
                    jsonser.MaxJsonLength = int.MaxValue;
                    var dictionarymqobj = (IDictionary<string, object>)jsonser.DeserializeObject(strContent);
                    mqobject.FillValue(dictionarymqobj);
                    row.CONTENT_LOG.Value = mqobject.CStatus;
                    operationCode = MessageMode.Json;
                }
                else
                {
                    // In file mode there is no envelope, so the AMQP Type property acts as the
                    // status and the raw body is attached in the default branch of the switch
                    // below.
                    mqobject.CStatus = ea.BasicProperties.Type;
                    row.CONTENT_LOG.Value = mqobject.CStatus;
                    operationCode = MessageMode.File;
                }

                // upp is the import request executed later. Its PROCESS_TYPE is set by the
                // Type/status switch, and its ProcessKey indexes ProcessRegistry.
                PROCESS_IMPORT_OBJECT upp = (PROCESS_IMPORT_OBJECT)ObjectLogExtensions.GetDefaultLogObject("IES.PROCESS_IMPORT_OBJECT", true);
                upp.ARM_ID.Value = 2;
                upp.QUEUE_ID.Value = Settings.ID.Value;
                // DFile takes precedence over DOriginalFile, and ORIGINAL_FILENAME records which
                // one supplied the body.
                if (mqobject.DFile != null)
                {
                    upp.FILENAME.Value = mqobject.DFile.FileName;
                    upp.ORIGINAL_FILENAME.Value = false;
                    upp.SetFileBody(mqobject.DFile.FileBody, false);
                }
                else if (mqobject.DOriginalFile != null)
                {
                    upp.FILENAME.Value = mqobject.DOriginalFile.FileName;
                    upp.ORIGINAL_FILENAME.Value = true;
                    upp.SetFileBody(mqobject.DOriginalFile.FileBody, false);
                }

                upp.COMAND_TEXT.Value = mqobject.CStatus;
                // A blank or whitespace message id is stored as null rather than as an empty
                // string.
                upp.MESSAGE_ID.Value = !string.IsNullOrWhiteSpace(mqobject.MessageId) ? mqobject.MessageId : null;
                upp.REPLY_TO.Value = ea.BasicProperties.ReplyTo;
                upp.SetParameters(mqobject.Parameters.Serialize());

                // The AMQP Type property routes the message. Error and SchetResult are
                // acknowledged and end processing here, and the other cases only set PROCESS_TYPE
                // before falling through.
                string messageType = ea.BasicProperties.Type;
                switch (messageType)
                {
                    case "Schet":
                    case "RabbitMessageObject":
                        // For these envelope types the status picks the process type; for example,
                        // status "bill" gives 100, and any unlisted status uses the queue's
                        // configured PROCESS_TYPE.
                        switch (mqobject.CStatus)
                        {
                            case "calculate":
                                upp.PROCESS_TYPE.Value = 1;
                                break;
                            case "bill":
                                upp.PROCESS_TYPE.Value = 100;
                                break;
                            case "signedAct":
                                upp.PROCESS_TYPE.Value = 101;
                                break;
                            default:
                                upp.PROCESS_TYPE.Value = Settings.PROCESS_TYPE.Value;
                                break;
                        }
                        break;
                    case "SMOAct":
                        upp.PROCESS_TYPE.Value = 4;
                        break;
                    // Acknowledges and returns before KeepLogging, so this row is not passed to
                    // it. The finally block still runs defaultWork(false).
                    case "Error":
                        row.ERROR_TEXT.Value = mqobject.ErrorText;
                        lock (qsync)
                        {
                            channel.BasicAck(ea.DeliveryTag, false);
                        }
                        return;
                    // Same early exit as Error, but logs a fixed message through Log.
                    case "SchetResult":
                        row.ERROR_TEXT.Value = "Тип SchetResult не может быть входящим, по крайней мере пока";
                        Log("Тип SchetResult не может быть входящим, по крайней мере пока", "RABBITMQ", LogLevel.FID);
                        lock (qsync)
                        {
                            channel.BasicAck(ea.DeliveryTag, false);
                        }
                        return;
                    // Any other Type uses the configured process type. When the envelope carried
                    // no file, the raw body becomes the file, with CorrelationId as message id and
                    // Type as file name.
                    default:
                        upp.PROCESS_TYPE.Value = Settings.PROCESS_TYPE.Value;
                        if (upp.FILE_BODY.IsNull)
                        {
                            upp.SetFileBody(ea.Body.ToArray(), false);
                            upp.MESSAGE_ID.Value = ea.BasicProperties.CorrelationId;
                            upp.FILENAME.Value = ea.BasicProperties.Type;
                        }
                        break;
                }

                // Collects the messages to publish after processing. An empty list means the
                // delivery is acknowledged without any reply.
                List<OutgoingMessage> objs = new List<OutgoingMessage>();
                // Stays true unless the status was forwarded to this domain's RWH exchange, and
                // only then does Relay mode skip its own forwarding.
                bool sendAttachmentCancel = true;
                // The status is looked up with null replaced by an empty string, because a JSON
                // envelope may have no status.
                if (StatusExchanges.ContainsKey(mqobject.CStatus ?? string.Empty))
                {
                    // Matches when the status maps to an exchange named DOMAIN_NAME followed by
                    // "RWH", compared case-insensitively; for example, DOMAIN_NAME "Abc" matches
                    // an exchange "ABCRWH".
                    if (StatusExchanges[mqobject.CStatus ?? string.Empty].EqualsIgnoreCaseInvariant(string.Format("{0}RWH", Settings.DOMAIN_NAME.Value)))
                    {
                        sendAttachmentCancel = false;
                        // JSON messages forward the decoded envelope with the incoming routing key
                        // and ReplyTo. File messages forward the raw body named by Type.
                        if (Settings.QUEUE_TYPE.IsNull || Settings.QUEUE_TYPE.Value == 1)
                        {
                            row.PROCESS_TYPE.Value = 103;
                            mqobject.RoutingKey = ea.RoutingKey;
                            mqobject.ReplyTo = ea.BasicProperties.ReplyTo;
                            objs.Add(mqobject);
                        }
                        else
                        {
                            row.PROCESS_TYPE.Value = 103;
                            string statusname = ea.BasicProperties.Type;
                            var message = new PayloadMessage(statusname, ea.Body.ToArray());
                            objs.Add(message);
                        }
                    }
                }

                // Relay mode never executes upp. It forwards the envelope only when
                // ProcessRegistry reports the key as handled, and otherwise adds nothing, so the
                // message is just acknowledged.
                if (Mode == ProcessingMode.Relay && sendAttachmentCancel && ProcessRegistry.Current.IsHandled(Settings, upp.ProcessKey))
                {
                    row.PROCESS_TYPE.Value = 102;
                    mqobject.RoutingKey = ea.RoutingKey;
                    mqobject.ReplyTo = ea.BasicProperties.ReplyTo;
                    objs.Add(mqobject);
                }
                else if (Mode != ProcessingMode.Relay)
                {
                    // Non-relay modes execute the import. Any exception from locking or Execute
                    // becomes an ErrorMessage reply instead of leaving the method.
                    QueueResult result = null;
                    row.PROCESS_TYPE.Value = Settings.PROCESS_TYPE.Value;
                    try
                    {
                        try
                        {
                            // Exclusive mode flags an existing registry entry as 1 unless it is
                            // already 2. The entry is only updated, never created, so keys must be
                            // registered elsewhere.
                            if (Mode == ProcessingMode.Exclusive)
                            {
                                ProcessRegistry.Current.AcquireReaderLock();
                                try
                                {
                                    int state;
                                    if (ProcessRegistry.Current.GetStates(Settings).TryGetValue(upp.ProcessKey, out state) && state != 2)
                                    {
                                        // Upgrading from the held reader lock avoids releasing it
                                        // between the state check and the write, and
                                        // DowngradeFromWriterLock in finally restores the reader
                                        // lock that ReleaseReaderLock expects.
                                        LockCookie cookie = ProcessRegistry.Current.UpgradeToWriterLock();
                                        try
                                        {
                                            ProcessRegistry.Current.GetStates(Settings)[upp.ProcessKey] = 1;
                                        }
                                        finally
                                        {
                                            ProcessRegistry.Current.DowngradeFromWriterLock(ref cookie);
                                        }
                                    }
                                }
                                finally
                                {
                                    ProcessRegistry.Current.ReleaseReaderLock();
                                }
                            }

                            // Execute's result decides the reply: a zipped unload, a prepared list
                            // of messages, or a single text payload.
                            result = upp.Execute(null);
                            // An SMOUnload result with files and no Tag is packed into an
                            // UnloadMessage. Its routing key and ReplyTo are both the sender's
                            // ReplyTo.
                            if (mqobject.CStatus.EqualsIgnoreCaseInvariant("SMOUnload") && result != null && result.Tag == null && result.Files.Count > 0)
                            {
                                UnloadMessage unload = new UnloadMessage();
                                unload.MessageId = mqobject.MessageId;
                                unload.Status = mqobject.CStatus;
                                unload.RoutingKey = upp.REPLY_TO.Value;
                                unload.ReplyTo = upp.REPLY_TO.Value;
                                unload.Zip = new ZipContainer() { FileName = result.ZipName };
                                unload.Files = new FileSet();
                                foreach (KeyValuePair<string, SingleResult> file in result.Files)
                                {
                                    if (file.Value.File is string)
                                    {
                                        // For string files, a name without extension containing L
                                        // in any case, such as "list.txt", becomes PersonsFile,
                                        // and others become MainFile. If several files match, the
                                        // last one wins.
                                        if (Path.GetFileNameWithoutExtension(file.Key).ToUpper().IndexOf('L') >= 0)
                                        {
                                            unload.Files.PersonsFile = new PayloadMessage(file.Key, Encoding.UTF8.GetBytes((string)file.Value.File));
                                        }
                                        else
                                        {
                                            unload.Files.MainFile = new PayloadMessage(file.Key, Encoding.UTF8.GetBytes((string)file.Value.File));
                                        }
                                    }
                                    else
                                    {
                                        // Byte-array files go into the zip container or become the
                                        // act, and other types are ignored.
                                        SingleResult.SRType fileType = file.Value.Type;
                                        if (fileType == SingleResult.SRType.Zip)
                                        {
                                            unload.Zip.Files.Add(new PayloadMessage(file.Key, (byte[])file.Value.File));
                                        }
                                        else if (fileType == SingleResult.SRType.File)
                                        {
                                            unload.Act = new PayloadMessage(file.Key, (byte[])file.Value.File);
                                        }
                                    }
                                }
                                objs.Add(unload);
                            }
                            else if (result != null && result.Tag is List<OutgoingMessage> tagMessages)
                            {
                                // Replaces objs entirely, so any entry added by the RWH forwarding
                                // step above is dropped.
                                objs = tagMessages;
                            }
                            else if (result != null && result.Tag != null)
                            {
                                // Tag is cast to string; any other type throws
                                // InvalidCastException and is turned into an ErrorMessage by the
                                // catch below.
                                PayloadMessage reply = new PayloadMessage(ea.BasicProperties.Type, Encoding.UTF8.GetBytes((string)result.Tag));
                                objs.Add(reply);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The error reply carries the process type, the exception text and the
                            // original message id and status, and flags whether the incoming Type
                            // was AttachmentCancel.
                            ErrorMessage error = new ErrorMessage(upp.PROCESS_TYPE.Value, ea.BasicProperties.Type == "AttachmentCancel");
                            error.Message = ex.ToString();
                            error.MessageId = mqobject.MessageId;
                            error.ReplyTo = upp.REPLY_TO.Value;
                            error.Status = mqobject.CStatus;
                            objs.Add(error);
                            LogFIDDebug(ex.ToString());
                            row.ERROR_TEXT.Value = ex.Message;
                        }
                    }
                    finally
                    {
                        // Removes the message's registry entry after every execution, successful
                        // or not, provided the registry is active and still knows these settings.
                        if (Mode == ProcessingMode.Exclusive)
                        {
                            ProcessRegistry.Current.AcquireReaderLock();
                            try
                            {
                                int state;
                                if (ProcessRegistry.Current.State != RegistryState.None &&
                                    ProcessRegistry.Current.Contains(Settings) &&
                                    ProcessRegistry.Current.GetStates(Settings).TryGetValue(upp.ProcessKey, out state))
                                {
                                    LockCookie cookie = ProcessRegistry.Current.UpgradeToWriterLock();
                                    try
                                    {
                                        ProcessRegistry.Current.GetStates(Settings).Remove(upp.ProcessKey);
                                    }
                                    finally
                                    {
                                        ProcessRegistry.Current.DowngradeFromWriterLock(ref cookie);
                                    }
                                }
                            }
                            finally
                            {
                                ProcessRegistry.Current.ReleaseReaderLock();
                            }
                        }
                    }
                }
                // The inbound row is logged before any reply is sent, so it records the processing
                // result even if publishing later fails.
                ObjectLogExtensions.KeepLogging(row);

                try
                {
                    // The delivery is acknowledged before replies are published, so a failed
                    // publish does not cause redelivery.
                    if (objs.Count > 0)
                    {
                        lock (qsync)
                        {
                            channel.BasicAck(ea.DeliveryTag, false);
                        }
                        try
                        {
                            foreach (OutgoingMessage it in objs)
                            {
                                // Each outgoing message gets its own log row. FLOW_ID 1 marks
                                // outbound rows, against 0 for the inbound row.
                                LOG_ROW_DATA_BUS rowit = (LOG_ROW_DATA_BUS)ObjectLogExtensions.GetDefaultLogObject("IES.LOG_ROW_DATA_BUS", true);
                                rowit.CONTENT_TYPE.Value = MQContentType.GetSendType(it);
                                rowit.FLOW_ID.Value = 1;
                                rowit.LOG_ERROR.Value = false;
                                rowit.PROCESS_TYPE.Value = row.PROCESS_TYPE.Value;
                                rowit.CONTENT_LOG.Value = mqobject.CStatus;
                                QueuedMessage queued = it as QueuedMessage;
                                try
                                {
                                    try
                                    {
                                        string replyTo = string.Empty;
                                        // A QueuedMessage with its own routing key supplies the
                                        // routing key, ReplyTo and possibly the exchange.
                                        // Otherwise the reply goes to the incoming ReplyTo through
                                        // the exchange c_domain derives from the status.
                                        if (queued != null && !string.IsNullOrWhiteSpace(queued.RoutingKey))
                                        {
                                            rowit.LOG_MESSAGE.Value = c_domain(mqobject.CStatus ?? string.Empty, queued.Exchange);
                                            rowit.LOG_OBJECT.Value = queued.RoutingKey;
                                            replyTo = queued.ReplyTo;
                                        }
                                        else
                                        {
                                            rowit.LOG_MESSAGE.Value = c_domain(mqobject.CStatus ?? string.Empty, null);
                                            rowit.LOG_OBJECT.Value = upp.REPLY_TO.Value;
                                            replyTo = upp.REPLY_TO.Value;
                                        }
                                        // The incoming CorrelationId is reused so the sender can
                                        // match replies to its request.
                                        SendMQMessage(it, rowit.LOG_OBJECT.Value, ea.BasicProperties.CorrelationId, rowit.LOG_MESSAGE.Value, replyTo, operationCode);
                                        ErrorMessage errorMessage = it as ErrorMessage;
                                        if (errorMessage != null)
                                        {
                                            rowit.ERROR_TEXT.Value = errorMessage.Message;
                                            rowit.ERROR_STATUS.Value = errorMessage.Status;
                                        }
                                    }
                                    catch (Exception sendEx)
                                    {
                                        rowit.ERROR_TEXT.Value = sendEx.Message;
                                        // Rethrowing leaves the foreach, so a failed publish stops
                                        // the remaining messages; the row is still logged in
                                        // finally.
                                        throw new Exception("Ошибка отправки пакета в очередь. ", sendEx);
                                    }
                                }
                                finally
                                {
                                    ObjectLogExtensions.KeepLogging(rowit);
                                }
                            }
                        }
                        catch (Exception sessionEx)
                        {
                            // Publishing errors are only logged here; the delivery is already
                            // acknowledged.
                            LogFIDDebug($"RabbitMQHolder [{QueueName}]: Session message error.: {sessionEx}");
                        }
                    }
                    else
                    {
                        lock (qsync)
                        {
                            channel.BasicAck(ea.DeliveryTag, false);
                        }
                        LogFIDDebug($"RabbitMQHolder [{QueueName}]: Message OnAck.");
                    }
                }
                catch (Exception ackEx)
                {
                    // The log text only distinguishes whether replies were pending when the
                    // failure occurred.
                    if (objs.Count > 0)
                        LogFIDDebug($"RabbitMQHolder [{QueueName}]: BasicAckException ({ackEx}).");
                    else
                        LogFIDDebug($"RabbitMQHolder [{QueueName}]: BasicOnAckException ({ackEx}).");
                }
            }
            catch (Exception ex)
            {
                // Any failure during decoding or processing still acknowledges the delivery, and a
                // failing ack is logged separately so nothing escapes to TryProcessMessages.
                LogFIDDebug($"RabbitMQHolder [{QueueName}]: ProcessException ({ex}).");
                try
                {
                    lock (qsync)
                    {
                        channel.BasicAck(ea.DeliveryTag, false);
                    }
                }
                catch (Exception ex2)
                {
                    LogFIDDebug($"RabbitMQHolder [{QueueName}]: BasicOnAckException2 ({ex2}).");
                }
            }
            finally
            {
                defaultWork(false);
            }
        }

        /// <summary>
        /// Chooses an exchange: a non-blank domain wins, then the StatusExchanges entry for the
        /// status ex, then the Domain field. For example, ex "bill" with domain null and a "bill"
        /// entry of "ExA" gives "ExA".
        /// </summary>
        private string c_domain(string ex, string domain)
        {
            if (!string.IsNullOrWhiteSpace(domain))
            {
                return domain;
            }
            else if (StatusExchanges != null && StatusExchanges.Count > 0 && StatusExchanges.TryGetValue(ex, out string resname))
            {
                return resname;
            }
            return Domain;
        }

        /// <summary>
        /// Publishes over its own new connection, copying the host, port, virtual host, TLS settings and credentials from
        /// Factory. Each outgoing message therefore opens and closes one connection.
        /// </summary>
        private void SendMQMessage(OutgoingMessage rmq, string routingKey, string header, string exchange, string replyTo, MessageMode op = MessageMode.Json)
        {
            ConnectionFactory cttql = new ConnectionFactory();
            cttql.HostName = Factory.HostName;
            cttql.Port = Factory.Port;
            cttql.VirtualHost = Factory.VirtualHost;
            cttql.Ssl = Factory.Ssl;
            cttql.UserName = Factory.UserName;
            cttql.Password = Factory.Password;
            cttql.AutomaticRecoveryEnabled = true;
            IConnection conn = cttql.CreateConnection();
            try
            {
                IModel channel = conn.CreateModel();
                try
                {
                    IBasicProperties properties = channel.CreateBasicProperties();
                    properties.Persistent = true;
                    // Reuses the incoming correlation id when one is given; otherwise each publish
                    // gets a new GUID.
                    properties.CorrelationId = (header != null) ? header : Guid.NewGuid().ToString();
                    properties.AppId = "Cyrizo.IES";
                    // The content type is the MessageMode name, such as "Json" or "File", so
                    // receivers can tell the body format.
                    properties.ContentType = op.ToString();
                    properties.Headers = null;
                    properties.Type = MQContentType.GetSendType(rmq);
                    // RabbitMQ checks a user-id property against the connection's user, and this
                    // connection logs in as Factory.UserName, so the two match.
                    properties.UserId = Factory.UserName;
                    if (!string.IsNullOrWhiteSpace(replyTo))
                    {
                        properties.ReplyTo = replyTo;
                    }

                    // File mode with a PayloadMessage sends the raw bytes and uses the file name
                    // as both Type and routing key, ignoring routingKey. Any other message,
                    // including an ErrorMessage in file mode, is serialized by GetMQMessageBody.
                    if ((op == MessageMode.File) && (rmq is PayloadMessage fi))
                    {
                        properties.Type = fi.FileName;
                        try
                        {
                            channel.BasicPublish(exchange, fi.FileName, properties, fi.FileBody);
                        }
                        catch (Exception dex)
                        {
                            throw new Exception("Ошибка отправки сообщения", dex);
                        }
                    }
                    else
                    {
                        byte[] body = GetMQMessageBody(MQMessageBase.GetMQObject(rmq), op);
                        try
                        {
                            channel.BasicPublish(exchange, routingKey, properties, body);
                        }
                        catch (Exception bx)
                        {
                            throw new Exception("Ошибка отправки сообщения", bx);
                        }
                    }
                }
                finally
                {
                    if (channel != null)
                    {
                        channel.Dispose();
                    }
                }
            }
            finally
            {
                if (conn != null)
                {
                    conn.Dispose();
                }
            }
        }
        #endregion
    }
}
