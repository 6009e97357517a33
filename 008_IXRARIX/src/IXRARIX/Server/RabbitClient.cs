/*
 * Publishes single messages to RabbitMQ exchanges, opening and closing a connection for each call.
 * The two Send overloads differ in where the broker settings come from. The first always uses the
 * first company settings row; the second uses GetConnectionFactory, which prefers the given queue
 * row. Both set the same persistent message properties and save a log row only after BasicPublish
 * returns; publish and log errors are rethrown wrapped. GetContent serializes bodies here and is
 * also called by QueueFactory for its replies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.XmlSerializers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;

namespace IXRARIX.Server
{
    public class RabbitClient
    {
        /// <summary>
        /// Sends to the exchange named by queue. Throws before connecting when the company settings
        /// lack server, user name or password; the virtual host is optional. Unlike the other
        /// overload, XML files are not sent raw here: the body always comes from the message's JSON
        /// object.
        /// </summary>
        public void Send(string queue, string routingKey, IMessageObject message, string objectType, ContentType type = ContentType.JSON)
        {
            var ms = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            ConnectionFactory cf = new ConnectionFactory();
            if (QueueFactory.EnableHeartbeat.Enabled)
                cf.RequestedHeartbeat = TimeSpan.FromMinutes(5);
            cf.AutomaticRecoveryEnabled = true;
            if (!ms.RCSServer.IsNull && !ms.RCSUserName.IsNull && !ms.RCSPassword.IsNull)
            {
                cf.HostName = ms.RCSServer.Value;
                cf.UserName = ms.RCSUserName.Value;
                cf.Password = ms.RCSPassword.Value;
                if (!ms.RCSVirtualHost.IsNull)
                    cf.VirtualHost = ms.RCSVirtualHost.Value;
            }
            else
            {
                throw new Exception("AMPQ клиент не настроен!");
            }

            using (IConnection connection = cf.CreateConnection())
            {
                using (IModel channel = connection.CreateModel())
                {
                    IBasicProperties basicProperties = channel.CreateBasicProperties();
                    basicProperties.Persistent = true; //Если true — будет применена настройка message durable. Сообщения будут сохранены на диск.
                    basicProperties.MessageId = Guid.NewGuid().ToString();
                    basicProperties.AppId = "Cyrizo.IES";
                    basicProperties.ContentType = type.ToString();
                    basicProperties.Headers = null;
                    basicProperties.Type = message.TypeName;
                    basicProperties.UserId = cf.UserName;
                    // The body is built before the try, so a serialization error propagates
                    // unwrapped.
                    byte[] body = GetContent(message.GetJsonObject(), type);
                    try
                    {
                        var log = (LOG_ROW_DATA_BUS)BaseObject.GetInstance("IES.LOG_ROW_DATA_BUS");
                        log.ProcessName.Value = "SendByClient";
                        log.PacketType.Value = 1;
                        log.QueueName.Value = cf.HostName + ":" + queue;
                        log.IsRPC.Value = false;
                        log.RoutingKey.Value = routingKey;
                        log.PacketObjectType.Value = objectType;
                        log.LogDate.Value = DateTime.Now.Date;
                        log.LogTime.Value = DateTime.Now;
                        // The log row is saved only after a successful publish, so a failed send
                        // leaves no saved row.
                        channel.BasicPublish(exchange: queue, routingKey: routingKey, basicProperties: basicProperties, body: body);
                        log.Save();
                    }
                    catch (Exception eee)
                    {
                        throw new Exception("Ошибка отправки сообщения", eee);
                    }
                    channel.Close();
                }
                connection.Close();
            }
        }
        /// <summary>
        /// Sends to the queue row's Output exchange; a null queue falls back to the company
        /// settings through GetConnectionFactory. For XML file messages the raw file bytes are
        /// published with the file name as routing key and Type, and the routingKey argument is
        /// only used for other messages.
        /// </summary>
        public void Send(RABBIT_QUEUE queue, string routingKey, IMessageObject message, string objectType, ContentType type = ContentType.JSON)
        {
            ConnectionFactory cf = GetConnectionFactory(queue);

            using (IConnection connection = cf.CreateConnection())
            {
                using (IModel channel = connection.CreateModel())
                {
                    IBasicProperties basicProperties = channel.CreateBasicProperties();
                    basicProperties.Persistent = true; //Если true — будет применена настройка message durable. Сообщения будут сохранены на диск.
                    basicProperties.MessageId = Guid.NewGuid().ToString();
                    basicProperties.AppId = "Cyrizo.IES";
                    basicProperties.ContentType = type.ToString();
                    basicProperties.Headers = null;
                    basicProperties.Type = message.TypeName;
                    basicProperties.UserId = cf.UserName;
                    try
                    {
                        var log = (LOG_ROW_DATA_BUS)BaseObject.GetInstance("IES.LOG_ROW_DATA_BUS");
                        log.ProcessName.Value = "SendByClient";
                        log.PacketType.Value = 1;
                        log.QueueName.Value = cf.HostName + ":" + queue.Output.Value;
                        log.IsRPC.Value = false;
                        log.PacketObjectType.Value = objectType;
                        log.LogDate.Value = DateTime.Now.Date;
                        log.LogTime.Value = DateTime.Now;
                        if (type == ContentType.XML && message is File file)
                        {
                            log.RoutingKey.Value = file.Name;
                            basicProperties.Type = file.Name;
                            channel.BasicPublish(exchange: queue.Output.Value, routingKey: file.Name, basicProperties: basicProperties, body: file.Content);
                        }
                        else
                        {
                            log.RoutingKey.Value = routingKey;
                            byte[] body = GetContent(message.GetJsonObject(), type);
                            channel.BasicPublish(exchange: queue.Output.Value, routingKey: routingKey, basicProperties: basicProperties, body: body);

                        }
                        log.Save();
                    }
                    catch (Exception eee)
                    {
                        throw new Exception("Ошибка отправки сообщения", eee);
                    }
                    channel.Close();
                }
                connection.Close();
            }
        }

        /// <summary>
        /// Serializes a dictionary to UTF-8 bytes: JSON through Json.NET's JObject, or XML through
        /// an XmlSerializer built for XmlSerializableDictionary. Any other content type returns
        /// null.
        /// </summary>
        public static byte[] GetContent(IDictionary<string,object> dict, ContentType type)
        {
            string res = null;
            switch (type)
            {
                case ContentType.JSON:
                    res = JObject.FromObject(dict).ToString();
                    break;
                case ContentType.XML:
                    System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(XmlSerializableDictionary<string, object>));
                    using (MemoryStream stream = new MemoryStream())
                    {
                        // UTF8Encoding(false) keeps the byte-order mark out of the stream, so the
                        // decoded string does not start with U+FEFF. Disposing the writer flushes
                        // it before ToArray reads the stream.
                        using (StreamWriter textWriter = new StreamWriter(stream, new UTF8Encoding(false)))
                        {
                            ser.Serialize(textWriter, dict);
                        }
                        res = Encoding.UTF8.GetString(stream.ToArray());
                    }
                    break;
            }
            if (res != null)
                return Encoding.UTF8.GetBytes(res);
            return null;
        }

        /// <summary>
        /// Chooses the broker settings. With a null queue it uses the company settings, provided
        /// server, user and password are all set. With a queue it uses that row's server and
        /// credentials and sets no virtual host. Otherwise it throws. Heartbeat follows
        /// QueueFactory.EnableHeartbeat, and automatic recovery is on.
        /// </summary>
        public static ConnectionFactory GetConnectionFactory(RABBIT_QUEUE queue)
        {
            var ms = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            ConnectionFactory cf = new ConnectionFactory();
            if (QueueFactory.EnableHeartbeat.Enabled)
                cf.RequestedHeartbeat = TimeSpan.FromMinutes(5);
            cf.AutomaticRecoveryEnabled = true;
            if (queue == null && !ms.RCSServer.IsNull && !ms.RCSUserName.IsNull && !ms.RCSPassword.IsNull)
            {
                cf.HostName = ms.RCSServer.Value;
                cf.UserName = ms.RCSUserName.Value;
                cf.Password = ms.RCSPassword.Value;
                if (!ms.RCSVirtualHost.IsNull)
                    cf.VirtualHost = ms.RCSVirtualHost.Value;
            }
            else if (queue != null)
            {
                cf.HostName = queue.ServerName.Value;
                cf.UserName = queue.UserName.Value;
                cf.Password = queue.Password.Value;
            }
            else
            {
                throw new Exception("AMPQ клиент не настроен!");
            }
            return cf;
        }
    }
}
