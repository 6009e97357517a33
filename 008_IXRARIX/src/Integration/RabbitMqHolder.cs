/*
 * Keeps a keyed set of RabbitMQ queue receivers, one per packet index of each exchanger, and runs
 * the integration commands that start or stop them and publish results. The keys are "{exchanger
 * guid}_{index}", or the bare guid for the main receiver. On configuration, every active exchanger
 * that is not stopped gets Direct receivers through UpdateMessageStatus. StartReceivers and
 * UpdateMessageStatus change the dictionary under the cache write lock, and StopReceiveThread
 * upgrades from a read lock. ExecuteCommand dispatches by process name, and its send branches
 * build messages through PublishMessage.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using QueueReceiver = RabbitMqBridge.RabbitMqHolder;

namespace Integration
	{
	public sealed partial class RabbitMqHolder : RecordCacheBase<string, object>
		{
		/// <summary>
		/// Stores itself in the static instance field, so the most recently built holder is the one
		/// reachable through it.
		/// </summary>
		public RabbitMqHolder()
			{
			AppServices.Descriptions.Set(this, "Холдер взаимодействия с интеграционной шиной Rabbit");
			instance = this;

			innerHashtable = new Dictionary<string, object>();
			}

		/// <summary>
		/// Replaces the receiver dictionary after the base reset. Receivers held in the old
		/// dictionary are not stopped here.
		/// </summary>
		protected override void Reinitialize()
			{
			base.Reinitialize();

			innerHashtable = new Dictionary<string, object>();
			}

		/// <summary>
		/// With withQueue set, it starts one Queue-mode receiver per packet index, plus a Main
		/// receiver keyed by the bare exchanger guid. Otherwise it hands over to StartReceivers.
		/// For a guid G and a packet count of 2, the keys are G_0, G_1 and then G.
		/// </summary>
		public void UpdateMessageStatus(SmevLibExchanger exchanger, bool withQueue)
			{
			if (withQueue)
				{
				AppServices.CacheLocks.EnterWrite(this);
				try
					{
					// The packet count is read again on every pass. A count of zero or less starts
					// no indexed receivers, but the Main receiver below is still created.
					for (int i = 0; i < AppServices.Numbers.ToInt(AppServices.PacketCounts.Get(exchanger)); i++)
						{
						string key = string.Format("{0}_{1}", AppServices.Guids.From(AppServices.Identifiers.Get(exchanger)), i);

						object existing;
						// The old entry must leave the dictionary before CreateReceiver runs,
						// because Dictionary.Add throws on a duplicate key. This branch only
						// removes the entry and does not call TryStop on it.
						if (innerHashtable.TryGetValue(key, out existing))
							{
							innerHashtable.Remove(key);
							}

						// The queue name is the IdMtr value with "RWHQ" appended, and the routing
						// key is the packet's year.
						AppServices.Receivers.Start(CreateReceiver(string.Format("{0}RWHQ", AppServices.Strings.From(AppServices.PacketFields.IdMtr(exchanger))), AppServices.Strings.From(AppServices.PacketFields.Year(exchanger)), key, exchanger, QueueReceiver.ReceiveMode.Queue));
						}

					// The main receiver's key is the guid on its own, without an index suffix, so
					// it never clashes with the "_i" keys.
					string mainKey = AppServices.Guids.From(AppServices.Identifiers.Get(exchanger)).ToString();

					object main;
					if (innerHashtable.TryGetValue(mainKey, out main))
						{
						innerHashtable.Remove(mainKey);
						}

					string idMtr = AppServices.Strings.From(AppServices.PacketFields.IdMtr(exchanger));
					// In Main mode the routing key is the queue name with "RWH" appended, not the
					// year.
					AppServices.Receivers.Start(CreateReceiver(idMtr, string.Format("{0}RWH", idMtr), mainKey, exchanger, QueueReceiver.ReceiveMode.Main));
					}
				finally
					{
					AppServices.CacheLocks.ExitWrite(this);
					}
				}
			else
				{
				StartReceivers(exchanger);
				}
			}

		/// <summary>
		/// Replaces every indexed receiver of the packet with a Direct-mode receiver. Any receiver
		/// already held under the same key is stopped first, with a 15-second wait. The whole loop
		/// runs under the write lock, so readers in StopReceiveThread wait until every index has
		/// been replaced.
		/// </summary>
		private void StartReceivers(SmevLibExchanger packet)
			{
			AppServices.CacheLocks.EnterWrite(this);
			try
				{
				for (int i = 0; i < AppServices.Numbers.ToInt(AppServices.PacketCounts.Get(packet)); i++)
					{
					string key = string.Format("{0}_{1}", AppServices.Guids.From(AppServices.Identifiers.Get(packet)), i);

					object existing;
					if (innerHashtable.TryGetValue(key, out existing))
						{
						// If the stop times out, only an error is logged. The entry is still
						// removed and a new receiver is started for the same key.
						if (!AppServices.ReceiverStops.TryStop((QueueReceiver)existing, TimeSpan.FromSeconds(15)))
							{
							AppServices.Log.Error("RabbitMQHolder: Restart. MessageReceiveThread exit timeout.");
							}
						innerHashtable.Remove(key);
						}

					// The queue name is the IdMtr value and the routing key is the year, with no
					// suffixes as there are in UpdateMessageStatus.
					AppServices.Receivers.Start(CreateReceiver(AppServices.Strings.From(AppServices.PacketFields.IdMtr(packet)), AppServices.Strings.From(AppServices.PacketFields.Year(packet)), key, packet, QueueReceiver.ReceiveMode.Direct));
					}
				}
			finally
				{
				AppServices.CacheLocks.ExitWrite(this);
				}
			}

		/// <summary>
		/// Asks the receiver under the key to stop, waiting up to 15 seconds. The dictionary entry
		/// stays in place. A later StartReceivers finds it, calls TryStop on it again and then
		/// replaces it. An unknown key does nothing.
		/// </summary>
		public void StopReceiveThread(string key)
			{
			AppServices.CacheLocks.EnterRead(this);
			try
				{
				object receiver;
				if (innerHashtable.TryGetValue(key, out receiver))
					{
					// The read lock is upgraded only once the key is found, so a lookup that finds
					// nothing never takes the write lock. The cookie must be passed back to
					// Downgrade to return to the read lock.
					LockCookie cookie = AppServices.LockUpgrades.Upgrade(this);
					try
						{
						if (!AppServices.ReceiverStops.TryStop((QueueReceiver)receiver, TimeSpan.FromSeconds(15)))
							{
							AppServices.Log.Error("RabbitMQHolder: Stop by hand. MessageReceiveThread exit timeout.");
							}
						}
					finally
						{
						AppServices.LockDowngrades.Downgrade(this, ref cookie);
						}
					}
				}
			finally
				{
				AppServices.CacheLocks.ExitRead(this);
				}
			}

		/// <summary>
		/// Adds five descriptors to the base list. SendResultToLPUByHand is registered twice, once
		/// for invoices and once for signed messages, and ExecuteCommand tells the two apart by the
		/// runtime type of the process data.
		/// </summary>
		public override List<ActionDescriptor> GetCommands()
			{
			List<ActionDescriptor> commands = AppServices.CommandLists.Base(this);

			commands.Add(new ActionDescriptor("IQPRabbitStart", "IES.INTEGRATION_QUEUE"));
			commands.Add(new ActionDescriptor("IQPRabbitStop", "IES.INTEGRATION_QUEUE"));
			commands.Add(new ActionDescriptor("SendOuterResultToLPU", "IES.MTR_SCHET_OUT"));
			commands.Add(new ActionDescriptor("SendResultToLPUByHand", "IES.MTR_SCHET_LPU"));
			commands.Add(new ActionDescriptor("SendResultToLPUByHand", "IES.SIGNED_MESSAGE"));

			return commands;
			}

		protected override void InitializeConfiguration(Dictionary<string, object> Configuration)
			{
			base.InitializeConfiguration(Configuration);

			// Loads the queue records with all their fields, with the exchanger and its fields,
			// and with the type's name.
			EntityQuery query = new EntityQuery("IES.RABBIT_QUEUE");
			AppServices.Includes.Add(AppServices.QueryParts.Includes(query), new AllFields());
			AppServices.IncludeGroups.Add(AppServices.QueryParts.Includes(query), new ConditionGroup(new Condition[] { RabbitQueueRecord.Exchanger, new AllFields() }));
			AppServices.IncludeGroups.Add(AppServices.QueryParts.Includes(query), new ConditionGroup(new Condition[] { RabbitQueueRecord.Type, QueryType.Name }));

			// The filter keeps records with Active equal to 1 and with IsStopped either null or
			// false. An exchanger whose stop flag was never set therefore still counts as running.
			ParameterCollection filter = new ParameterCollection(LogicalOperator.And);
			AppServices.Parameters.Add(filter, new FilterClause(RabbitQueueRecord.Active, new ConstantValue(1)));

			ParameterCollection notStopped = new ParameterCollection(LogicalOperator.Or);
			AppServices.Parameters.Add(notStopped, new FilterClause(SmevLibExchanger.IsStopped, new ConstantValue((ConstantValue)null)));
			AppServices.Parameters.Add(notStopped, new FilterClause(SmevLibExchanger.IsStopped, new ConstantValue(false)));
			AppServices.Parameters.Add(filter, notStopped);

			query.Filter = filter;

			// Each exchanger that matches gets Direct receivers only. Queue and Main receivers are
			// created only by callers of UpdateMessageStatus that pass true.
			foreach (SmevLibExchanger exchanger in AppServices.Queries.Run(query))
				{
				UpdateMessageStatus(exchanger, false);
				}
			}

		/// <summary>
		/// Waits up to 60 seconds for each receiver, which is longer than the 15 seconds used
		/// elsewhere, and logs every timeout. It keeps going, so one slow receiver does not block
		/// the others from being asked to stop. This loop takes no cache lock.
		/// </summary>
		protected override void OnStop()
			{
			//ждём завершения процессов
			foreach (object receiver in innerHashtable.Values)
				{
				if (!AppServices.ReceiverStops.TryStop((QueueReceiver)receiver, TimeSpan.FromSeconds(60)))
					{
					AppServices.Log.Error("RabbitMQHolder: OnStop. MessageReceiveThread exit timeout.");
					}
				}

			AppServices.CacheLocks.Clear(this);
			}

		/// <summary>
		/// Only builds the receiver and registers it under the key, it does not start it. Callers
		/// pass the result to Receivers.Start and must first remove any entry under the same key,
		/// or Add throws.
		/// </summary>
		private QueueReceiver CreateReceiver(string queueName, string routingKey, string key, SmevLibExchanger packet, QueueReceiver.ReceiveMode mode)
			{
			QueueReceiver receiver = new QueueReceiver(packet, queueName, routingKey, mode);

			innerHashtable.Add(key, receiver);

			return receiver;
			}

		/// <summary>
		/// Any exception that escapes a branch reaches the outer catch. That catch writes a false
		/// result and the error details to the output and logs the error. If the process data is
		/// not an invoice or a payment account, the SendResultToLPUByHand branch writes nothing to
		/// the output.
		/// </summary>
		public override void ExecuteCommand(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
			{
			try
				{
				string command = AppServices.ProcessNames.GetName(process);

				if (AppServices.TextMatcher.Same(command, "IQPRabbitStart"))
					{
					// Запуск обработки входящих сообщений
					SmevLibExchanger exchanger = (SmevLibExchanger)AppServices.ProcessData.Get(process);
					StartReceivers(exchanger);

					AppServices.ResponseWriter.Write(output, process, true);
					}
				else if (AppServices.TextMatcher.Same(command, "IQPRabbitStop"))
					{
					// Остановка обработки входящих сообщений
					SmevLibExchanger exchanger = (SmevLibExchanger)AppServices.ProcessData.Get(process);
					// Stops only the indexed "_i" receivers. The Main receiver keyed by the bare
					// guid is not touched by this command.
					for (int i = 0; i < AppServices.Numbers.ToInt(AppServices.PacketCounts.Get(exchanger)); i++)
						{
						StopReceiveThread(string.Format("{0}_{1}", AppServices.Guids.From(AppServices.Identifiers.Get(exchanger)), i));
						}

					AppServices.ResponseWriter.Write(output, process, true);
					}
				else if (AppServices.TextMatcher.Same(command, "SendOuterResultToLPU"))
					{
					OuterResultPackage package = (OuterResultPackage)AppServices.ProcessData.Get(process);

					// Each call adds one include path to the package, so a single Load brings in
					// the cases, their targets, their providers and their files. Some paths are
					// added twice.
					Action<Condition[]> include = path => AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Of(package), new ConditionGroup(path));
					include(new Condition[] { AccountEntity.Groups, CaseGroup.Cases, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.Act, Act.Group, CaseGroup.Target, new ContextKey("IES.MTR_SCHET_LPU"), Invoice.Provider });
					include(new Condition[] { AccountEntity.Groups, CaseGroup.Cases, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.Act, Act.Group, CaseGroup.Target, AccountEntity.Exchange });
					include(new Condition[] { AccountEntity.Groups, CaseGroup.Cases, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.Act, Act.Group, CaseGroup.Target, new ContextKey("IES.MTR_SCHET_LPU"), Invoice.Provider });
					include(new Condition[] { AccountEntity.Groups, CaseGroup.Cases, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.Act, Act.Group, CaseGroup.Target, new ContextKey("IES.OMS_SCHET"), Invoice.Provider, DoctorRef.Doctor });
					include(new Condition[] { AccountEntity.Groups, CaseGroup.Cases, new ContextKey("IES.MTR_SCHET_SLUCH"), Act.Parent, ActGroup.Items });
					include(new Condition[] { AccountEntity.Groups, CaseGroup.Cases, new ContextKey("IES.MTR_SCHET_SLUCH"), Act.Source, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.Act, Act.Group, CaseGroup.Target, new ContextKey("IES.MTR_SCHET_LPU"), Invoice.Provider });
					include(new Condition[] { AccountEntity.Groups, CaseGroup.Cases, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.Act, Act.Group, CaseGroup.Target, AccountEntity.Exchange });
					include(new Condition[] { AccountEntity.Groups, CaseGroup.Cases, new ContextKey("IES.MTR_SCHET_SLUCH"), Act.Source, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.Act, Act.Group, CaseGroup.Target, new ContextKey("IES.MTR_SCHET_LPU"), Invoice.Provider });
					include(new Condition[] { AccountEntity.Groups, CaseGroup.Cases, new ContextKey("IES.MTR_SCHET_SLUCH"), InvoiceCase.Act, Act.Group, CaseGroup.Target, new ContextKey("IES.OMS_SCHET"), Invoice.Provider, DoctorRef.Doctor });
					include(new Condition[] { AccountEntity.OuterActs, OuterAct.Document, DocumentInfo.Files });
					AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Of(package), new ConditionGroup((CompareOperator)AccountEntity.Recipients));
					AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Of(package), new ConditionGroup((CompareOperator)AccountEntity.Sender));
					AppServices.Loader.Load(package);

					Dictionary<Guid, List<TargetRecord>> errorsByInvoice = new Dictionary<Guid, List<TargetRecord>>();
					// The first act file's name is the base name for every error attachment sent
					// below, with ".txt" added.
					string fileName = AppServices.Strings.From(AppServices.Names.Get(AppServices.ActFiles.First(AppServices.ActFileLists.Of(package))));

					foreach (CaseGroup group in AppServices.ActGroups.Of(package))
						{
						foreach (InvoiceCase invoiceCase in AppServices.GroupCases.Of(group))
							{
							// A case is skipped when it has neither a target nor a parent, or when
							// its result lists no errors.
							if (AppServices.CaseTargets.Get(invoiceCase) == null && AppServices.CaseParents.Get(invoiceCase) == null)
								{
								continue;
								}

							if (AppServices.Counts.Of(AppServices.ErrorLists.Of(AppServices.CaseResults.Of(invoiceCase))) <= 0)
								{
								continue;
								}

							InvoiceCase source = invoiceCase;
							// At a nonzero act level the parent case is the source, so its target
							// is the record reported and its invoice is the grouping key.
							if (AppServices.Levels.Value(AppServices.ActLevels.Of(package)) != 0)
								{
								source = (InvoiceCase)AppServices.CaseParents.Get(invoiceCase);
								}

							OutgoingInvoice invoice = (OutgoingInvoice)AppServices.Lookups.Find(AppServices.TargetKeys.Of(AppServices.CaseTargets.Get(source)));
							Guid key = AppServices.Guids.From(AppServices.InvoiceKeys.Of(invoice));
							// Groups the target records by invoice key. For example, three failing
							// cases where two point to invoice A and one to invoice B give two
							// lists, of two records and one record, and so two messages.
							if (!errorsByInvoice.ContainsKey(key))
								{
								errorsByInvoice.Add(key, new List<TargetRecord>());
								}

							errorsByInvoice[key].Add(AppServices.CaseTargets.Get(source));
							}
						}

					SmevLibExchanger exchanger = AppServices.Exchangers.Current();
					foreach (KeyValuePair<Guid, List<TargetRecord>> entry in errorsByInvoice)
						{
						// Every list has at least one record, since a list is created only just
						// before its first Add, so index 0 always exists.
						OutgoingInvoice invoice = (OutgoingInvoice)AppServices.Lookups.Find(AppServices.TargetKeys.Of(entry.Value[0]));
						string code = AppServices.Strings.From(AppServices.Codes.Of(AppServices.Organizations.Of(invoice)));
						string recipient = AppServices.Strings.From(AppServices.Recipients.Of(invoice));

						// A bus log row is prepared before sending, with Sent set to false and an
						// attempt count of 1. It is saved in finally whether the send succeeded or
						// failed, and a failure stores the exception text on the row.
						BusLogRow logRow = (BusLogRow)AppServices.Entities.Create("IES.LOG_ROW_DATA_BUS", true);
						AppServices.Values.Set(AppServices.LogFields.Recipient(logRow), code);
						AppServices.Values.Set(AppServices.LogFields.Message(logRow), "SchetOuterResult");
						AppServices.Values.Set(AppServices.LogFields.Command(logRow), "SendOuterResultToLPU");
						AppServices.Flags.Set(AppServices.LogFlags.Sent(logRow), false);
						AppServices.IntValues.Set(AppServices.LogCounters.Attempts(logRow), 1);
						AppServices.DateValues.Set(AppServices.LogDates.Day(logRow), AppServices.Clock.Now().Date);
						AppServices.DateValues.Set(AppServices.LogDates.Time(logRow), AppServices.Clock.Now());

						try
							{
							ExportRequest request = new ExportRequest();
							OuterMessage message = new OuterMessage();
							message.Recipient = recipient;
							message.Attachment = new ExportFile() { FileName = AppServices.FileNames.WithSuffix(fileName, ".txt"), Content = AppServices.ErrorReports.Build(entry.Value, "OuterErrors") };
							AppServices.Sender.Send(request, exchanger, code, message, "OuterResult", true, DeliveryFlags.Mode.Standard);
							}
						catch (Exception ex)
							{
							AppServices.Values.Set(AppServices.LogErrors.Text(logRow), AppServices.VersionFormatter.Format(ex));
							AppServices.Log.Error(AppServices.VersionFormatter.Format(ex));
							}
						finally
							{
							AppServices.Persistence.Save(logRow);
							}
						}

					AppServices.ResponseWriter.Write(output, process, true);
					}
				else if (AppServices.TextMatcher.Same(command, "SendResultToLPUByHand"))
					{
					//своими хэндами входим для подготовки ответов на сообщения по реестрам
					if (AppServices.ProcessData.Get(process) is OutgoingInvoice)
						{
						// The optional SignedInfo parameter must be a dictionary of file name to
						// bytes. Any other type throws an InvalidCastException, which is handled
						// by the outer catch.
						object signedInfo = AppServices.ProcessLookup.GetParameter(process, "SignedInfo");
						Dictionary<string, byte[]> sigProtocols = null;
						if (signedInfo != null)
							{
							sigProtocols = (Dictionary<string, byte[]>)signedInfo;
							}

						OutgoingInvoice invoice = (OutgoingInvoice)AppServices.ProcessData.Get(process);
						AppServices.Includes.Add(AppServices.EntityIncludes.Of(invoice), AccountEntity.Exchange);
						AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Of(invoice), new ConditionGroup(new Condition[] { Invoice.Provider, DoctorRef.Doctor }));
						AppServices.Loader.Load(invoice);

						SmevLibExchanger exchanger = AppServices.Exchangers.Current();
						// With no current exchanger nothing is published and the result is false.
						if (exchanger != null)
							{
							try
								{
								PublishMessage(invoice, exchanger, AppServices.Strings.From(AppServices.Codes.Of(AppServices.Organizations.Of(invoice))), sigProtocols, "SchetResult(ByHand)", null);
								AppServices.ResponseWriter.Write(output, process, true);
								}
							catch (Exception ex)
								{
								AppServices.Log.Error(AppServices.VersionFormatter.Format(ex));

								AppServices.ResponseWriter.Write(output, process, false);
								}
							}
						else
							{
							AppServices.ResponseWriter.Write(output, process, false);
							}
						}
					else if (AppServices.ProcessData.Get(process) is PaymentAccount)
						{
						//или своими хэндами для подготовки ответов на сообщения по счетам
						SmevLibExchanger exchanger = AppServices.Exchangers.Current();
						if (exchanger != null)
							{
							PaymentAccount account = (PaymentAccount)AppServices.ProcessData.Get(process);
							AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Of(account), new ConditionGroup(new Condition[] { PaymentAccount.Sources, DataSource.Account, AccountEntity.Exchange }));
							AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Of(account), new ConditionGroup(new Condition[] { PaymentAccount.Sources, DataSource.Account, new ContextKey("IES.MTR_SCHET_LPU"), Invoice.Provider, DoctorRef.Doctor }));
							AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Of(account), new ConditionGroup(new Condition[] { PaymentAccount.Documents, DocumentInfo.Files }));
							AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Of(account), new ConditionGroup(new Condition[] { PaymentAccount.Documents, DocumentInfo.Signatures }));
							AppServices.Loader.Load(account);

							// The account's files are keyed by name, so two files with the same
							// name make Add throw, and the outer catch handles it. These files go
							// to PublishMessage as sigProtocols, which keeps the generated
							// document files out of the message.
							Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
							foreach (AttachedFile file in AppServices.AccountFiles.Of(account))
								{
								byte[] content = AppServices.FileContents.Read(file);
								files.Add(AppServices.Strings.From(AppServices.Names.Get(file)), content);
								}

							string recipient = AppServices.PathValues.Get(account, new ConditionGroup(new Condition[] { PaymentAccount.Sources, DataSource.Account, new ContextKey("IES.MTR_SCHET_LPU"), Invoice.Provider, DoctorRef.Doctor }));
							// The sent date is stamped only after publishing succeeds.
							try
								{
								// The invoice sent is parsed from the account's first message, but
								// the recipient code comes from the path through its sources to
								// the provider's doctor.
								PublishMessage((OutgoingInvoice)AppServices.Documents.Parse(AppServices.AccountMessages.First(account)), exchanger, recipient, files, "SchetResult(ByHand)", null);
								AppServices.DateValues.Set(AppServices.AccountDates.Sent(account), AppServices.Clock.Now());
								AppServices.Persistence.Save(account);
								AppServices.ResponseWriter.Write(output, process, true);
								}
							catch (Exception ex)
								{
								AppServices.Log.Error(AppServices.VersionFormatter.Format(ex));

								AppServices.ResponseWriter.Write(output, process, false);
								}
							}
						else
							{
							AppServices.ResponseWriter.Write(output, process, false);
							}
						}
					}
				}
			catch (Exception ex)
				{
				AppServices.ResponseWriter.Write(output, process, false);

				AppServices.ResponseWriter.Write(output, "error", AppServices.ErrorInfo.Of(ex));

				AppServices.Log.Error(string.Format("RabbitMQPrepare: {0}", AppServices.VersionFormatter.Format(ex)));
				}
			}

		/// <summary>
		/// Shared by both manual branches. It fills the template chosen by the packet's message
		/// type, renders the account into the message body and attaches protocol and signed files.
		/// It then sends the message through Sender with the given command. The message's Recipient
		/// is read from the account, while recipientCode goes only to Send.
		/// </summary>
		public void PublishMessage(AccountEntity account, SmevLibExchanger packet, string recipientCode, Dictionary<string, byte[]> sigProtocols, string command, string subject = null)
			{ //общая операция для отправки результатов в Rabbit
			ExportRequest request = new ExportRequest();
			ResultMessage message = new ResultMessage();
			GroupingItem template = (GroupingItem)AppServices.MessageTemplates.Get(AppServices.Strings.From(AppServices.PacketFields.MessageType(packet)));

			MessageList messages = new MessageList();
			AppServices.TemplateMessages.Attach(template, messages);
			AppServices.MessageFill.Fill(account, messages);

			AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Of(account), new ConditionGroup((CompareOperator)AccountEntity.Exchange));
			AppServices.IncludeGroups.Add(AppServices.EntityIncludes.Of(account), new ConditionGroup(new Condition[] { AccountEntity.Attachments, DocumentInfo.Files }));
			// Reloads the account with the exchange and attachment includes added just above, so
			// the rendering and the protocol build see those fields.
			AppServices.Refresh.Load(account, false);

			message.Recipient = AppServices.Strings.From(AppServices.Recipients.Of(account));
			message.Files = new FileSet() { Body = AppServices.VersionFormatter.Format(AppServices.Renderer.Render(template, account, null)) };

			// The subject is set only when it is non-empty. Null, the default, leaves the message
			// subject as it is.
			if (!string.IsNullOrEmpty(subject))
				{
				AppServices.MessageSubjects.Set(message, subject);
				}

			foreach (KeyValuePair<string, ProtocolFile> file in AppServices.Protocols.Build(account, packet, null, false).Files)
				{
				ProtocolFile.FileKind kind = file.Value.Kind;
				// Document files from the protocol build are attached only when no signed set is
				// given, since the signed files take their place. If several Protocol-kind files
				// come back, the last one overwrites message.Protocol.
				if (kind == ProtocolFile.FileKind.Document)
					{
					if (sigProtocols == null)
						{
						AppServices.FileSetItems.Of(message.Files).Add(new ExportFile() { FileName = file.Key, Content = (byte[])file.Value.Data });
						}
					}
				else if (kind == ProtocolFile.FileKind.Protocol)
					{
					message.Protocol = new ExportFile() { FileName = file.Key, Content = (byte[])file.Value.Data };
					}
				}

			if (sigProtocols != null)
				{
				foreach (KeyValuePair<string, byte[]> signed in sigProtocols)
					{
					// A file whose extension is ".sig" becomes the message signature, and the last
					// such file wins. Every other signed file is added to the file set and marked
					// as signed.
					if (AppServices.TextMatcher.Same(AppServices.Extensions.Of(signed.Key), ".sig"))
						{
						message.Signature = new ExportFile() { FileName = signed.Key, Content = signed.Value, Signed = true };
						}
					else
						{
						AppServices.FileSetItems.Of(message.Files).Add(new ExportFile() { FileName = signed.Key, Content = signed.Value, Signed = true });
						}
					}
				}

			AppServices.Sender.Send(request, packet, recipientCode, message, command, true, DeliveryFlags.Mode.Standard);
			}
		}
	}
