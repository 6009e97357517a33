/*
 * Polls a RabbitMQ queue and handles each message it pulls. TryGetNextDelay opens one connection
 * and channel per poll, drains the queue with manual acknowledgement, and returns the wait before
 * the next poll. processMessage parses each body into a PacketToProcess and, by message type and
 * delivery mode, imports it, forwards it, or answers it, then acknowledges it. Replies go out
 * through MakeRoute, which opens a fresh connection per package, with CorrectReceiveSMO choosing
 * the exchange. Acknowledgements from all holders share one static lock. The bh part builds
 * CoefficientRule values whose coefficient may come from an evaluated expression.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using RabbitMQ.Client;
using IXRARIX.Entities;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using RaldaVia.Server;
using RaldaVia.Tools;

namespace Ies.Messaging.RabbitMq
{
	public partial class RabbitMqHolder : ScheduledTask
	{
		/// <summary>
		/// Always returns true, so the scheduler keeps polling. Failures are not thrown; they only
		/// lengthen the delay.
		/// </summary>
		protected override bool TryGetNextDelay(out TimeSpan a)
		{
			try
			{
				RabbitMQ.Client.IConnection connection = m_connectionFactory.CreateConnection();
				try
				{
					RabbitMQ.Client.IModel channel = connection.CreateModel();
					try
					{
						// Waits up to 600 seconds for the broker's replies to synchronous channel
						// calls.
						channel.ContinuationTimeout = TimeSpan.FromSeconds(600);
						// Passing false turns off auto-acknowledgement, so every message stays
						// unacknowledged until processMessage calls BasicAck.
						RabbitMQ.Client.BasicGetResult Result = channel.BasicGet(m_queueSuffix, false);
						// The delay resets to PollInterval only after the broker answered. If the
						// connection keeps failing, the increments in the catch block pile up on
						// the previous value.
						m_nextDelay = PollInterval;
						// Drains the queue until BasicGet returns null. The isTaskRunning check
						// lets a stop request end the loop between messages.
						while (Result != null && isTaskRunning())
						{
							processMessage(channel, Result);
							Result = channel.BasicGet(m_queueSuffix, false);
							m_nextDelay = PollInterval;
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
					if (connection != null)
					{
						connection.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				if (ex is RabbitMQ.Client.Exceptions.BrokerUnreachableException)
				{
					// An unreachable broker adds 120 seconds on each failed poll. Starting from a
					// 30 second delay, that gives 150 seconds, then 270 seconds.
					m_nextDelay = m_nextDelay + TimeSpan.FromSeconds(120);
					Logger.addLogRecord(string.Format("RabbitMQHolder [{0}]/[{1}]: Ошибка при установке соединения до раббита. Время до следующей попытки {2}с.", m_connectionFactory.HostName, m_queueSuffix, m_nextDelay.TotalSeconds));
				}
				else
				{
					// Any other failure adds 15 seconds to the current delay.
					m_nextDelay = m_nextDelay + TimeSpan.FromSeconds(15);
					Logger.addLogRecord(ex.ToString(), string.Format("RabbitMQHolder [{0}]: Ошибка при получении пакета. Время до следующей попытки {1}с.", m_queueSuffix, m_nextDelay.TotalSeconds), LogLevel.Error);
				}
			}
			a = m_nextDelay;
			return true;
		}

		private void processMessage(RabbitMQ.Client.IModel packetRoute, RabbitMQ.Client.BasicGetResult Result)
		{
			PayloadFormat payloadFormat = PayloadFormat.Json;
			// Paired with SetLogging(false) in the outer finally, so it is switched off on every
			// exit path, including the early returns.
			ExecSQL.SetLogging(true);
			try
			{
				try
				{
					LOG_ROW_DATA_BUS log = (LOG_ROW_DATA_BUS)VCT.NewObject("IES.LOG_ROW_DATA_BUS", true);
					log.Sign.Value = 0;
					log.Queue.Value = m_queueSuffix;
					// A null LogContent setting counts as false.
					log.LogContent.Value = !m_queueSettings.LogContent.IsNull && m_queueSettings.LogContent.Value;
					log.RoutingKey.Value = Result.RoutingKey;
					log.MessageType.Value = Result.BasicProperties.Type;
					Encoding messageEncoding = Encoding.UTF8;
					if (Result.BasicProperties.ContentEncoding != null)
					{
						// The ContentEncoding header is passed to Encoding.GetEncoding as an
						// encoding name. An unknown name throws, which lands in the eProcess
						// handler. That handler logs the error and acknowledges the message.
						messageEncoding = Encoding.GetEncoding(Result.BasicProperties.ContentEncoding);
					}
					string message = messageEncoding.GetString(Result.Body.ToArray());
					JavaScriptSerializer serializer = new JavaScriptSerializer();
					PacketToProcess ptp = new PacketToProcess();
					// A null ParseMethod or the value 1 selects JSON parsing. Any other value
					// selects the legacy raw path.
					if (m_queueSettings.ParseMethod.IsNull || m_queueSettings.ParseMethod.Value == 1)
					{
						// The maximum recursion limit keeps deeply nested JSON from being
						// rejected. The root must be a JSON object, or the cast on the next line
						// throws.
						serializer.RecursionLimit = int.MaxValue;
						IDictionary<string, object> resDictionary = (IDictionary<string, object>)serializer.DeserializeObject(message);
						ptp.initPackage(resDictionary);
						log.PacketType.Value = ptp.Type;
						payloadFormat = PayloadFormat.Json;
					}
					else // Для совместимости со старым форматом
					{
						// On the legacy path the packet type comes from the AMQP Type property,
						// and ptp receives no content.
						ptp.Type = Result.BasicProperties.Type;
						log.PacketType.Value = ptp.Type;
						payloadFormat = PayloadFormat.Raw;
					}
					PROCESS_IMPORT_OBJECT itemData = (PROCESS_IMPORT_OBJECT)VCT.NewObject("IES.PROCESS_IMPORT_OBJECT", true);
					itemData.Sign.Value = 2;
					itemData.Queue_ID.Value = m_queueSettings.ID.Value;
					// ChildData takes priority over Parent. If neither is set, Doc_Content stays
					// null, which the default case of the switch below checks.
					if (ptp.ChildData != null)
					{
						itemData.Doc_File_Name.Value = ptp.ChildData.FileName;
						itemData.IsParent.Value = false;
						itemData.SetContent(ptp.ChildData.getPackageData(), false);
					}
					else if (ptp.Parent != null)
					{
						itemData.Doc_File_Name.Value = ptp.Parent.Name;
						itemData.IsParent.Value = true;
						itemData.SetContent(ptp.Parent.Content, false);
					}
					itemData.Doc_Type.Value = ptp.Type;
					// An empty Id is stored as null, not as an empty string.
					itemData.Doc_GUID.Value = !string.IsNullOrEmpty(ptp.Id) ? ptp.Id : null;
					itemData.ReplyTo.Value = Result.BasicProperties.ReplyTo;
					itemData.SetCommonInfo(ptp.PackageCommonInfo.Serialize());

					string messageType = Result.BasicProperties.Type;
					// The switch tests the AMQP Type property, not ptp.Type. For "Schet" or
					// "RabbitMessageObject", the import level comes from the packet type:
					// calculate gives 1, bill gives 100, signedAct gives 101, and anything else
					// gives the queue's configured level.
					switch (messageType)
					{
						case "Schet":
						case "RabbitMessageObject":
						{
							if (ptp.Type == "calculate")
							{
								itemData.ImportLevel.Value = 1;
							}
							else if (ptp.Type == "bill")
							{
								itemData.ImportLevel.Value = 100;
							}
							else if (ptp.Type == "signedAct")
							{
								itemData.ImportLevel.Value = 101;
							}
							else
							{
								itemData.ImportLevel.Value = m_queueSettings.ImportLevel.Value;
							}
							break;
						}
						case "SMOAct":
						{
							// SMOAct messages always import at level 4.
							itemData.ImportLevel.Value = 4;
							break;
						}
						case "Error":
						{
							// Error and SchetResult messages are acknowledged and the method
							// returns at once. No import and no reply happen, and the log row is
							// never passed to ExecSQL.Add.
							log.Error.Value = ptp.ErrorText;
							lock (s_ackLock)
							{
								packetRoute.BasicAck(Result.DeliveryTag, false);
							}
							return;
						}
						case "SchetResult":
						{
							log.Error.Value = "Тип SchetResult не может быть входящим, по крайней мере пока";
							Logger.addLogRecord("Тип SchetResult не может быть входящим, по крайней мере пока", "RABBITMQ", LogLevel.Error);
							lock (s_ackLock)
							{
								packetRoute.BasicAck(Result.DeliveryTag, false);
							}
							return;
						}
						default:
						{
							// For other types, a packet that gave no content has the raw body
							// imported as is. The message's MessageId becomes the GUID and its
							// Type becomes the file name.
							itemData.ImportLevel.Value = m_queueSettings.ImportLevel.Value;
							if (itemData.Doc_Content.IsNull)
							{
								itemData.SetContent(Result.Body.ToArray(), false);
								itemData.Doc_GUID.Value = Result.BasicProperties.MessageId;
								itemData.Doc_File_Name.Value = Result.BasicProperties.Type;
							}
							break;
						}
					}
					// Collects the outbound replies. Whether the list is empty decides between
					// publishing and a plain acknowledgement further down.
					List<OutboundMessage> packages = new List<OutboundMessage>();
					bool sendRWH = true;
					// A null packet type is looked up as the empty string. The packet counts as
					// RWH-routed when its mapped queue equals the queue Code plus "RWH"; for Code
					// "ABC" that is "ABCRWH". The packet is then re-queued unchanged at level 103:
					// the parsed packet on the JSON path, or the raw body named by its Type on the
					// legacy path.
					if (RabbitQueueByPositionsPRW.ContainsKey(ptp.Type ?? string.Empty))
					{
						if (string.Equals(RabbitQueueByPositionsPRW[ptp.Type ?? string.Empty], string.Format("{0}RWH", m_queueSettings.Code.Value)))
						{
							sendRWH = false;
							if (m_queueSettings.ParseMethod.IsNull || m_queueSettings.ParseMethod.Value == 1)
							{
								log.Level.Value = 103;
								ptp.RoutingKey = Result.RoutingKey;
								ptp.ReplyTo = Result.BasicProperties.ReplyTo;
								packages.Add(ptp);
							}
							else // Старый формат
							{
								log.Level.Value = 103;
								string receiveType = Result.BasicProperties.Type;
								packages.Add(new NamedAttachment(receiveType, Result.Body.ToArray()));
							}
						}
					}
					// In Forward mode, a packet not already RWH-routed and whose queue key is
					// registered in the async registry is forwarded at level 102 instead of
					// imported. Otherwise every mode except None imports it, and that includes
					// packets that took the RWH branch above.
					if (m_deliveryMode == DeliveryMode.Forward && sendRWH && QueueRegistry.QueuesAsyncMode.IsRegistered(m_queueSettings, itemData.QueueKey))
					{
						log.Level.Value = 102;
						ptp.RoutingKey = Result.RoutingKey;
						ptp.ReplyTo = Result.BasicProperties.ReplyTo;
						packages.Add(ptp);
					}
					else if (m_deliveryMode != DeliveryMode.None)
					{
						QueueResult queueResult = null;
						// Overwrites any level set by the RWH branch with the queue's import
						// level.
						log.Level.Value = m_queueSettings.ImportLevel.Value;
						try
						{
							try
							{
								if (m_deliveryMode == DeliveryMode.Tracked)
								{
									QueueRegistry.QueuesAsyncMode.AcquireReaderLock();
									try
									{
										int state;
										// Tracked mode marks a registered key as 1 unless its
										// state is already 2. Writing needs an upgrade from the
										// reader lock. The downgrade restores the reader lock,
										// which ReleaseReaderLock then frees.
										if (QueueRegistry.QueuesAsyncMode.Get(m_queueSettings).TryGetValue(itemData.QueueKey, out state) && state != 2)
										{
											LockCookie lc = QueueRegistry.QueuesAsyncMode.UpgradeToWriterLock();
											try
											{
												QueueRegistry.QueuesAsyncMode.Get(m_queueSettings)[itemData.QueueKey] = 1;
											}
											finally
											{
												QueueRegistry.QueuesAsyncMode.DowngradeFromWriterLock(ref lc);
											}
										}
									}
									finally
									{
										QueueRegistry.QueuesAsyncMode.ReleaseReaderLock();
									}
								}
								// The Tag and Files of the result decide which replies, if any,
								// are sent back.
								queueResult = itemData.Import(null);
								// An SMOUnload import that produced files but no Tag is answered
								// with a ClientIdInfo, addressed both from and to the incoming
								// ReplyTo.
								if (string.Equals(ptp.Type, "SMOUnload") && queueResult != null && queueResult.Tag == null && queueResult.Files.Count > 0)
								{
									ClientIdInfo clientIdInfo = new ClientIdInfo();
									clientIdInfo.MessageId = ptp.Id;
									clientIdInfo.Type = ptp.Type;
									clientIdInfo.SenderID = itemData.ReplyTo.Value;
									clientIdInfo.ReceiverID = itemData.ReplyTo.Value;
									clientIdInfo.InFileData = new InFileData { FileName = queueResult.ZipName };
									clientIdInfo.FEDExchangeResult = new FedExchangeResult();
									foreach (KeyValuePair<string, SingleResult> file in queueResult.Files)
									{
										if (file.Value.File is string)
										{
											// Text files whose name without its extension contains
											// the letter L become ReplyToOO; "abcL01.xml" gives
											// "ABCL01" and goes there. Other text files become
											// ReplyToRPO. When several files qualify, the last one
											// wins.
											if (Path.GetFileNameWithoutExtension(file.Key).ToUpperInvariant().IndexOf('L') >= 0)
											{
												clientIdInfo.FEDExchangeResult.ReplyToOO = new NamedAttachment(file.Key, Encoding.UTF8.GetBytes((string)file.Value.File));
											}
											else
											{
												clientIdInfo.FEDExchangeResult.ReplyToRPO = new NamedAttachment(file.Key, Encoding.UTF8.GetBytes((string)file.Value.File));
											}
										}
										else
										{
											// Binary files are added to InFileData, a Zip file
											// becomes the Archive, and other types are skipped.
											switch (file.Value.Type)
											{
												case SingleResult.SRType.Binary:
												{
													clientIdInfo.InFileData.Files.Add(new NamedAttachment(file.Key, (byte[])file.Value.File));
													break;
												}
												case SingleResult.SRType.Zip:
												{
													clientIdInfo.Archive = new NamedAttachment(file.Key, (byte[])file.Value.File);
													break;
												}
											}
										}
									}
									packages.Add(clientIdInfo);
								}
								else if (queueResult != null && queueResult.Tag != null && queueResult.Tag is List<OutboundMessage>)
								{
									// A Tag that is a list of messages replaces the whole package
									// list, including anything the RWH branch added.
									packages = (List<OutboundMessage>)queueResult.Tag;
								}
								else if (queueResult != null && queueResult.Tag != null)
								{
									// Any other Tag is cast to string and sent back under the
									// incoming message type.
									NamedAttachment package = new NamedAttachment(Result.BasicProperties.Type, Encoding.UTF8.GetBytes((string)queueResult.Tag));
									packages.Add(package);
								}
							}
							catch (Exception e)
							{
								// A failed import is answered with an AttachmentCancel that
								// carries the exception text. The flag is set when the incoming
								// message was itself an AttachmentCancel.
								AttachmentCancel cancelPackage = new AttachmentCancel(itemData.ImportLevel.Value, Result.BasicProperties.Type == "AttachmentCancel");
								cancelPackage.ErrorText = e.ToString();
								cancelPackage.MessageId = ptp.Id;
								cancelPackage.Receiver = itemData.ReplyTo.Value;
								cancelPackage.PacketType = ptp.Type;
								packages.Add(cancelPackage);
								Logger.addLogRecord(e.ToString());
								log.Error.Value = e.Message;
							}
						}
						finally
						{
							// Tracked mode removes the queue key after the import whether it
							// succeeded or failed, using the same upgrade and downgrade pattern as
							// above.
							if (m_deliveryMode == DeliveryMode.Tracked)
							{
								QueueRegistry.QueuesAsyncMode.AcquireReaderLock();
								try
								{
									int CountData;
									if (QueueRegistry.QueuesAsyncMode.Options.Mode != AsyncMode.None && QueueRegistry.QueuesAsyncMode.ContainsKey(m_queueSettings) && QueueRegistry.QueuesAsyncMode.Get(m_queueSettings).TryGetValue(itemData.QueueKey, out CountData))
									{
										LockCookie lc = QueueRegistry.QueuesAsyncMode.UpgradeToWriterLock();
										try
										{
											QueueRegistry.QueuesAsyncMode.Get(m_queueSettings).Remove(itemData.QueueKey);
										}
										finally
										{
											QueueRegistry.QueuesAsyncMode.DowngradeFromWriterLock(ref lc);
										}
									}
								}
								finally
								{
									QueueRegistry.QueuesAsyncMode.ReleaseReaderLock();
								}
							}
						}
					}
					// The incoming log row is queued after the import and before anything is
					// published.
					ExecSQL.Add(log);
					// Транспортная операция отправки пакета.
					try
					{
						// The message is acknowledged before any reply is published, so a failed
						// publish is only logged and the message is not redelivered.
						if (packages.Count > 0)
						{
							lock (s_ackLock)
							{
								packetRoute.BasicAck(Result.DeliveryTag, false);
							}
							try
							{
								// Each reply gets its own outgoing log row with Sign 1. A publish
								// failure is rethrown out of the loop, so the remaining packages
								// are skipped, but the finally block still queues that package's
								// row.
								foreach (OutboundMessage package in packages)
								{
									LOG_ROW_DATA_BUS logOut = (LOG_ROW_DATA_BUS)VCT.NewObject("IES.LOG_ROW_DATA_BUS", true);
									logOut.MessageType.Value = package.Type;
									logOut.Sign.Value = 1;
									logOut.LogContent.Value = false;
									logOut.Level.Value = log.Level.Value;
									logOut.PacketType.Value = ptp.Type;
									RoutedPacket routedPacket = package as RoutedPacket;
									try
									{
										try
										{
											string replyTo = string.Empty;
											// A routed packet with a routing key uses its own
											// exchange, key and ReplyTo. Everything else goes back
											// to the incoming message's ReplyTo.
											if (routedPacket != null && !string.IsNullOrEmpty(routedPacket.RoutingKey))
											{
												logOut.Queue.Value = CorrectReceiveSMO(ptp.Type ?? string.Empty, routedPacket.Exchange);
												logOut.RoutingKey.Value = routedPacket.RoutingKey;
												replyTo = routedPacket.ReplyTo;
											}
											else
											{
												logOut.Queue.Value = CorrectReceiveSMO(ptp.Type ?? string.Empty, null);
												logOut.RoutingKey.Value = itemData.ReplyTo.Value;
												replyTo = itemData.ReplyTo.Value;
											}
											// The incoming MessageId becomes the correlation id of
											// the reply.
											MakeRoute(package, logOut.RoutingKey.Value, Result.BasicProperties.MessageId, logOut.Queue.Value, replyTo, payloadFormat);
											AttachmentCancel cancelPackage = package as AttachmentCancel;
											if (cancelPackage != null)
											{
												logOut.Error.Value = cancelPackage.ErrorText;
												logOut.Linked.Value = cancelPackage.LinkedId;
											}
										}
										catch (Exception e)
										{
											logOut.Error.Value = e.Message;
											throw new Exception("Ошибка отправки пакета в очередь. ", e);
										}
									}
									finally
									{
										ExecSQL.Add(logOut);
									}
								}
							}
							catch (Exception ex)
							{
								Logger.addLogRecord(String.Concat("RabbitMQHolder [", m_queueSuffix, "]: Session message error.: ", ex.ToString()));
							}
						}
						else
						{
							// With no replies, the message is only acknowledged.
							lock (s_ackLock)
							{
								packetRoute.BasicAck(Result.DeliveryTag, false);
							}
							Logger.addLogRecord(String.Concat("RabbitMQHolder [", m_queueSuffix, "]: Message OnAck."));
						}
					}
					catch (Exception eAck)
					{
						// The log text differs by whether replies were pending when the failure
						// happened.
						if (packages.Count > 0)
						{
							Logger.addLogRecord(String.Concat(new string[] { "RabbitMQHolder [", m_queueSuffix, "]: BasicAckException (", eAck.ToString(), ")." }));
						}
						else
						{
							Logger.addLogRecord(String.Concat(new string[] { "RabbitMQHolder [", m_queueSuffix, "]: BasicOnAckException (", eAck.ToString(), ")." }));
						}
					}
				}
				catch (Exception eProcess)
				{
					// Any unhandled failure while processing is logged, and the message is still
					// acknowledged, so it is dropped from the queue rather than retried.
					Logger.addLogRecord(String.Concat(new string[] { "RabbitMQHolder [", m_queueSuffix, "]: ProcessException (", eProcess.ToString(), ")." }));
					try
					{
						lock (s_ackLock)
						{
							packetRoute.BasicAck(Result.DeliveryTag, false);
						}
					}
					catch (Exception op)
					{
						Logger.addLogRecord(String.Concat(new string[] { "RabbitMQHolder [", m_queueSuffix, "]: BasicOnAckException2 (", op.ToString(), ")." }));
					}
				}
			}
			finally
			{
				ExecSQL.SetLogging(false);
			}
		}

		private string CorrectReceiveSMO(string packageType, string exchange)
		{
			// An explicit exchange wins. Otherwise the packet type is looked up in
			// RabbitQueueByPositionsPRW, and m_defaultExchange is the fallback.
			if (!string.IsNullOrEmpty(exchange))
			{
				return exchange;
			}
			String CR="";
			if (RabbitQueueByPositionsPRW != null && RabbitQueueByPositionsPRW.Count > 0 && RabbitQueueByPositionsPRW.TryGetValue(packageType, out CR))
			{
				return CR;
			}
			return m_defaultExchange;
		}

		/// <summary>
		/// Opens a new connection and channel for every package, reusing the host name, port, virtual
		/// host, TLS settings and credentials of the polling factory.
		/// </summary>
		private void MakeRoute(OutboundMessage package, string routingKey, string correlationId, string exchange, string replyTo, PayloadFormat payloadFormat = PayloadFormat.Json)
		{
			RabbitMQ.Client.ConnectionFactory connectionFactory = new RabbitMQ.Client.ConnectionFactory();
			connectionFactory.HostName = m_connectionFactory.HostName;
			connectionFactory.Port = m_connectionFactory.Port;
			connectionFactory.VirtualHost = m_connectionFactory.VirtualHost;
			connectionFactory.Ssl = m_connectionFactory.Ssl;
			connectionFactory.UserName = m_connectionFactory.UserName;
			connectionFactory.Password = m_connectionFactory.Password;
			// Each call builds its own factory and connection, and both are disposed when the call
			// returns.
			connectionFactory.AutomaticRecoveryEnabled = true;
			RabbitMQ.Client.IConnection Connection = connectionFactory.CreateConnection();
			try
			{
				RabbitMQ.Client.IModel Channel = Connection.CreateModel();
				try
				{
					RabbitMQ.Client.IBasicProperties basicProperties = Channel.CreateBasicProperties();
					basicProperties.Persistent = true;
					// Falls back to a fresh GUID when the incoming message had no MessageId.
					basicProperties.CorrelationId = correlationId ?? Guid.NewGuid().ToString();
					basicProperties.AppId = "Cyrizo.IES";
					// The content type is the enum name, for example "Json" or "Raw".
					basicProperties.ContentType = payloadFormat.ToString();
					basicProperties.Headers = null;
					basicProperties.Type = package.Type;
					// Sets the user id to the same user name the connection logs in with.
					basicProperties.UserId = m_connectionFactory.UserName;
					if (!string.IsNullOrEmpty(replyTo))
					{
						basicProperties.ReplyTo = replyTo;
					}
					// A raw NamedAttachment is published without serialization. Its Name serves as
					// both the Type and the routing key, and the routingKey argument is ignored.
					if (payloadFormat == PayloadFormat.Raw && package is NamedAttachment)
					{
						NamedAttachment attachment = (NamedAttachment)package;
						basicProperties.Type = attachment.Name;
						try
						{
							Channel.BasicPublish(exchange, attachment.Name, basicProperties, attachment.Content);
							return;
						}
						catch (Exception e)
						{
							throw new Exception("Ошибка отправки сообщения", e);
						}
					}
					// All other packages have their payload serialized in the requested format.
					byte[] body = PacketSerializer.Serialize(package.GetPayload(), payloadFormat);
					try
					{
						Channel.BasicPublish(exchange, routingKey, basicProperties, body);
					}
					catch (Exception e)
					{
						throw new Exception("Ошибка отправки сообщения", e);
					}
				}
				finally
				{
					if (Channel != null)
					{
						Channel.Dispose();
					}
				}
			}
			finally
			{
				if (Connection != null)
				{
					Connection.Dispose();
				}
			}
		}

		static RabbitMqHolder()
		{
			s_enableHeartbeat = SettingDefinition.Register("EnableRabbitHeartbeat", "Включить Heartbeat для поддержания IDLE соединения с сервером Rabbit");
			// Being static, this lock serializes BasicAck calls across every RabbitMqHolder
			// instance.
			s_ackLock = new object();
		}
	}
}

namespace bh
{
	using ContextNamespace;
	using LexemNamespace;

	public partial struct CoefficientRule
	{
		/// <summary>
		/// Создание объекта
		/// </summary>
		public CoefficientRule(decimal coef, bool isRdop, bool isRvreat, bool isMtr, string name, bool isRound, int decimals, bool isLexem, Lexem calcCoefficent, string info, string groupName, bool isIgnore = false, string comment = null, bool isKSLP = false, bool isNotMultiply = false, bool isSum = false, int prioriry = 0)
		{
			// Parameters map to properties with different names: isRdop sets IsDopPayment,
			// isRvreat sets IsSpec, and prioriry sets Priority.
			Name = name; 
			Coefficient = coef; 
			IsDopPayment = isRdop; 
			IsSpec = isRvreat; 
			IsMTR = isMtr; 
			IsRound=isRound;
			Decimals=decimals;
			IsLexem = isLexem; 
			CalcCoefficent = calcCoefficent; 
			Info = info; 
			GroupName = groupName; 
			IsIgnore = isIgnore; 
			Comment = comment; 
			IsKSLP = isKSLP;
			IsNotMultiply = isNotMultiply; 
			IsSum = isSum; 
			Priority = prioriry; 
		}

		/// <summary>
		/// Returns a copy with a fixed coefficient. IsLexem is cleared and the expression dropped,
		/// so ApplyCoefficient returns the copy unchanged. The second argument becomes IsIgnore.
		/// </summary>
		public CoefficientRule WithCoefficient(decimal a, bool b = false)
		{
			return new CoefficientRule(
				coef: a, 
				isRdop: IsDopPayment, 
				isRvreat: IsSpec, 
				isMtr: IsMTR, 
				name: Name, 
				isRound: IsRound,
				decimals: Decimals,
				isLexem: false, 
				calcCoefficent: null, 
				info: Info, 
				groupName: GroupName, 
				isIgnore: b, 
				comment: Comment, 
				isKSLP: IsKSLP, 
				isNotMultiply: IsNotMultiply, 
				isSum: IsSum, 
				prioriry: Priority
			);
		}

		/// <summary>
		/// Non-expression rules come back as they are. Expression rules are evaluated against the
		/// child item and turned into a fixed-coefficient copy.
		/// </summary>
		public CoefficientRule ApplyCoefficient(ChildItem a)
		{
			if (!IsLexem) 
			{ 
				return this; 
			} 
			object calcValue=ExpressionEvaluator.Evaluate(CalcCoefficent, a, null); 
			decimal parseValue=0; 
			if (calcValue != null) 
			{
				// A double result is cast directly, so 2.0 gives 2.0m. Other results are parsed
				// from their string form, so "1.5" gives 1.5m.
				double? doubleValue = calcValue as double?;
				if (doubleValue.HasValue) 
				{ 
					return WithCoefficient((decimal)doubleValue.Value, false); 
				}
				else if (decimal.TryParse(calcValue.ToString(), out parseValue)) 
				{ 
					return WithCoefficient(parseValue, false); 
				} 
			} 
			// A null or unparsable result gives coefficient 1 and marks the rule as ignored.
			return WithCoefficient(decimal.One, true); 
		}
	}
}
