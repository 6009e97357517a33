#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RaldaVia.Common.Logging;
using RaldaVia.Common;
using RaldaVia.Tools;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using RaldaVia.Common.Infrastructure;
using RaldaVia.Entities;
using System.Xml.Serialization;
using System.Web;

using IXRARIX.Common.ProcessDiagram;
using GEst.Expression;
using RaldaVia.Smev;
using RaldaVia.Reporting;
using RaldaVia.Common.ProcessDiagram;
using IXRARIX.Common.Exceptions;

namespace IXRARIX.Server.ProcessDiagram
{
    partial class ComponentsDiagram : Holder<Guid, ProcessInfo>
	{
		public static ComponentKey Key = new ComponentKey("IES", "ComponentsDiagram");
		public static readonly System.Data.IsolationLevel IsolationLevel = System.Data.IsolationLevel.Snapshot;

		public static Version ClientVersion
		{
			get { return Current.clientVersion; }
		}

		public static Version ServerVersion
		{
			get { return Current.serverVersion; }
		}

		public BusinessMonitor Thread
		{
			get { return thread; }
		}

		public static Encoding SettingsEncoding
		{
			get { return Encoding.Default; }
		}

		private string DiagrammRoutingKey
		{
			get
			{
				if (diagrammRoutingKey == null)
				{
					KeyValuePair<string, COMPANY_SETTINGS> settings = ((Holder<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetItems()[0];
					diagrammRoutingKey = string.IsNullOrWhiteSpace(settings.Value.DIAGRAMM_ROUTING_KEY) ? string.Empty : settings.Value.DIAGRAMM_ROUTING_KEY.Trim();
				}
				return diagrammRoutingKey;
			}
		}

		public event ProcessEnteredHandler ProcessMoved;

		protected virtual void OnProcessMoved(ProcessItemEventArgs e)
		{
			if (ProcessMoved != null)
			{
				ProcessMoved(this, e);
			}
		}

		public ComponentsDiagram()
		{
			processItems = new Dictionary<Guid, ProcessItem>();
			runningThreads = new Dictionary<int, ProcessInfo>();
			types = new Dictionary<Type, string>();
			type_items_etalon = new Dictionary<Type, ProcessItem>();
			_paths = new List<ProcessItemPath>();

			lock_obj = new Object();
			threads = new List<Thread>();
			clientVersion = new Version("1.0.9.1");

			ackedIDs = new System.Collections.Concurrent.ConcurrentDictionary<Guid, byte>();

			rwl = new ReaderWriterLock();

			current = this;
			RegisterDiagrammAssemblies(this, "");

			RegisterDiagrammTypes();

			innerHashtable = new Dictionary<Guid, ProcessInfo>();
		}

		protected override void ResetInnerState()
		{
			base.ResetInnerState();
			innerHashtable = new Dictionary<Guid, ProcessInfo>();
		}

		private static void RegisterDiagrammTypes()
		{
			Current.RegisterType(typeof(StartProcessItem), "Стартовый обработчик");
			Current.RegisterType(typeof(SchetFlkProcessItem), "Проведение ФЛК контроля счета");
			Current.RegisterType(typeof(SchetImportProcessItem), "Загрузка счета в базу");
			Current.RegisterType(typeof(SchetExpertiseProcessItem), "Проведение экспертизы МЭК по счету");
			Current.RegisterType(typeof(BufferProcessItem), "Очередь обработки");
			Current.RegisterType(typeof(CreateMessageProcessItem), "Создание сообщений в ЦС ЕРЗ");
			Current.RegisterType(typeof(SendMessageProcessItem), "Отправка сообщений в ЦС ЕРЗ");
			Current.RegisterType(typeof(WaitFileProcessItem), "Ожидание файла");
			Current.RegisterType(typeof(ResponseProcessItem), "Обработка ответов ЦС");
			Current.RegisterType(typeof(SchetMtrOutCreateProcessItem), "Раскассирование");
			Current.RegisterType(typeof(SPExecProcessItem), "Выполнение хранимой процедуры");
			Current.RegisterType(typeof(LogProcessItem), "Логирование");
			Current.RegisterType(typeof(AnswerProcessItem), "Ответ в интеграционную очередь");
			Current.RegisterType(typeof(ExceptionProcessItem), "Прерывание по условию");
			Current.RegisterType(typeof(ProcessRunProcessItem), "Выполнение именованного процесса");
			Current.RegisterType(typeof(SchetUpdateProccesItem), "Выполнение обновления файлов по критериям обновления");
			Current.RegisterType(typeof(FrzlCreateProcessItem), "Создание сообщений в ФРЗЛ");
		}

		public Dictionary<Type, string> RegistredTypes
		{
			get { return types; }
		}

		public Dictionary<Guid, ProcessItem> ProcessItems
		{
			get { return processItems; }
		}

		public List<ProcessItemPath> ProcessItemPaths
		{
			get { return _paths; }
		}

		public Guid StartID
		{
			get { return processItems.First(x => x.Value is StartProcessItem).Value.ID; }
		}

		public static ComponentsDiagram Current
		{
			get
			{
				if (current == null)
				{
					current = new ComponentsDiagram();
				}
				return current;
			}
		}

		public ProcessItem GetEtalonItem(Type type)
		{
			ProcessItem item;
			type_items_etalon.TryGetValue(type, out item);
			return item;
		}

		private static ProcessItemParameter ProcessItemParameterFrom(ProcessItem processItem, BusinessDiagramModel.ServerLibrary.BaseProcessItemParameter baseParameter)
		{
			ProcessItemParameter parameter = new ProcessItemParameter
			{
				Name = baseParameter.Name,
				DisplayName = baseParameter.DisplayName,
				Type = Type.GetType(baseParameter.TypeName)
			};
			if (baseParameter.Value != null)
			{
				if (parameter.Type.GetInterface("IDictionary") != null)
				{
					parameter.Value = Activator.CreateInstance(parameter.Type);
					using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(baseParameter.Value)))
					using (XmlReader reader = XmlReader.Create(stream))
					{
						((IXmlSerializable)parameter.Value).ReadXml(reader);
					}
				}
				else if (parameter.Type == typeof(Lexem) || parameter.Type.IsSubclassOf(typeof(Lexem)))
				{
					if (!string.IsNullOrEmpty(baseParameter.Value))
					{
						parameter.Value = (Lexem)LexemParser.Parse(baseParameter.Value);
					}
				}
				else
				{
					parameter.Value = Convert.ChangeType(baseParameter.Value, parameter.Type);
				}
			}
			ProcessItemParameter etalon;
			if (processItem.Parameters.TryGetValue(parameter.Name, out etalon))
			{
				if (parameter.Category == null)
				{
					parameter.Category = etalon.Category;
				}
				if (parameter.Description == null)
				{
					parameter.Description = etalon.Description;
				}
			}
			return parameter;
		}

		private static ProcessItemPath ProcessItemPathFrom(BusinessDiagramModel.ServerLibrary.BaseProcessItemPath basePath)
		{
			ProcessItemPath path = new ProcessItemPath
			{
				ID = basePath.ID,
				Order = basePath.Order,
				FromAnchor = basePath.FromAnchor,
				ToAnchor = basePath.ToAnchor,
				Caption = basePath.Caption
			};
			if (basePath.Condition != null)
			{
				path.Condition = (Lexem)LexemParser.Parse(basePath.Condition);
			}
			path.From = Current.ProcessItems.First(x => x.Key == basePath.FromID).Value;
			path.To = Current.ProcessItems.First(x => x.Key == basePath.ToID).Value;
			return path;
		}

		private static ProcessItem ProcessItemFrom(BusinessDiagramModel.ServerLibrary.BaseProcessItem baseItem)
		{
			ProcessItem item = (ProcessItem)Activator.CreateInstance(Current.RegistredTypes.First(x => x.Key.Name == baseItem.TypeName).Key);
			item.ID = baseItem.ID;
			item.Name = baseItem.Name;
			item.Description = baseItem.Description;
			item.Left = baseItem.Left;
			item.Top = baseItem.Top;
			item.Style = baseItem.Style;
			foreach (KeyValuePair<string, BusinessDiagramModel.ServerLibrary.BaseProcessItemParameter> pair in baseItem.Parameters)
			{
				item.Parameters[pair.Key] = ProcessItemParameterFrom(item, pair.Value);
			}
			return item;
		}

		public void LoadSettings()
		{
			if (!settingsID.HasValue)
			{
				throw new Exception("В IXRARIXHolders.xml необходимо указывать SettingsID, если Вы используете BusinessClient");
			}
			if (settingsID.Value == Guid.Empty)
			{
				throw new Exception("В IXRARIXHolders.xml необходимо указывать ненулевой SettingsID, если Вы используете BusinessClient");
			}
			BusinessDiagramModel.ServerLibrary.DiagramScheme scheme = thread.Client.GetScheme();
			foreach (BusinessDiagramModel.ServerLibrary.BaseProcessItem baseItem in scheme.ProcessItems)
			{
				Current.AddProcessItem(ProcessItemFrom(baseItem));
			}
			foreach (BusinessDiagramModel.ServerLibrary.BaseProcessItemPath basePath in scheme.ProcessItemPaths)
			{
				Current.AddProcessItemPath(ProcessItemPathFrom(basePath));
			}
		}

		public void SaveSettings()
		{
			if (!settingsID.HasValue)
			{
				throw new Exception("В IXRARIXHolders.xml необходимо указывать SettingsID, если Вы используете BusinessClient");
			}
			if (settingsID.Value == Guid.Empty)
			{
				throw new Exception("В IXRARIXHolders.xml необходимо указывать ненулевой SettingsID, если Вы используете BusinessClient");
			}
			BusinessDiagramModel.ServerLibrary.DiagramScheme scheme = new BusinessDiagramModel.ServerLibrary.DiagramScheme();
			foreach (ProcessItem item in ProcessItems.Values)
			{
				BusinessDiagramModel.ServerLibrary.BaseProcessItem baseItem = new BusinessDiagramModel.ServerLibrary.BaseProcessItem
				{
					ID = item.ID,
					TypeName = item.GetType().Name,
					Name = item.Name,
					Description = item.Description,
					Left = item.Left,
					Top = item.Top,
					Style = item.Style
				};
				foreach (ProcessItemParameter parameter in item.Parameters.Values)
				{
					BusinessDiagramModel.ServerLibrary.BaseProcessItemParameter baseParameter = new BusinessDiagramModel.ServerLibrary.BaseProcessItemParameter
					{
						Name = parameter.Name,
						DisplayName = parameter.DisplayName,
						TypeName = parameter.Type.AssemblyQualifiedName,
						Description = parameter.Description,
						Category = parameter.Category
					};
					if (parameter.Value != null)
					{
						if (parameter.Type.GetInterface("IDictionary") != null)
						{
							using (StringWriter writer = new StringWriter())
							{
								using (XmlWriter xmlWriter = XmlWriter.Create(writer))
								{
									((IXmlSerializable)parameter.Value).WriteXml(xmlWriter);
								}
								XmlDocument document = new XmlDocument();
								document.LoadXml(writer.ToString());
								baseParameter.Value = document.DocumentElement.OuterXml;
							}
						}
						else if (parameter.Type == typeof(Lexem) || parameter.Type.IsSubclassOf(typeof(Lexem)))
						{
							baseParameter.Value = ((Lexem)parameter.Value).Serialize();
						}
						else
						{
							baseParameter.Value = parameter.Value.ToString();
						}
					}
					baseItem.Parameters[baseParameter.Name] = baseParameter;
				}
				scheme.ProcessItems.Add(baseItem);
			}
			foreach (ProcessItemPath path in ProcessItemPaths)
			{
				BusinessDiagramModel.ServerLibrary.BaseProcessItemPath basePath = new BusinessDiagramModel.ServerLibrary.BaseProcessItemPath
				{
					ID = path.ID,
					FromID = path.From.ID,
					ToID = path.To.ID,
					Condition = path.Condition?.GetText(),
					Caption = path.Caption,
					Order = path.Order,
					FromAnchor = path.FromAnchor,
					ToAnchor = path.ToAnchor
				};
				scheme.ProcessItemPaths.Add(basePath);
			}
			thread.Client.SaveScheme(scheme);
		}

		public override List<ProcessDefinition> GetProcessDescriptors()
		{
			List<ProcessDefinition> descriptors = base.GetProcessDescriptors();
			descriptors.Add(new ProcessDefinition("DIAGRAMM_PROCESS", (string)null));
			return descriptors;
		}

		public override IList<HolderDescriptor> GetRequiredHolders()
		{
			IList<HolderDescriptor> holders = base.GetRequiredHolders();
			holders.Add(new HolderDescriptor("IXRARIX", "CompanySettingsHolder"));
			holders.Add(new HolderDescriptor("IXRARIX", "TempFileHolder"));
			holders.Add(new HolderDescriptor("IXRARIX", "ResetProcessObjectHolder"));
			return holders;
		}

		public void RegisterType(Type type, string description)
		{
			try
			{
				ProcessItem item = (ProcessItem)Activator.CreateInstance(type);
				types.Add(type, description);
				type_items_etalon[type] = item;
			}
			catch (Exception ex)
			{
				Logger.Log(string.Format("Не возможно создать экземпляр ProcessItem ({0}) : {1}", type.FullName, ex.ToString()));
			}
		}

		public void AddProcessItem(ProcessItem pi)
		{
			if (!types.ContainsKey(pi.GetType()))
			{
				throw new ArgumentException("Попытка использования незарегистрированного типа элемента диаграммы!");
			}
			processItems.Add(pi.ID, pi);
		}

		public void AddProcessItemPath(ProcessItemPath path)
		{
			path.From.AddPath(path);
			_paths.Add(path);
		}

		public ProcessItem GetProcessItem(Guid key)
		{
			try
			{
				rwl.AcquireReaderLock(LockTimeouts.Default);
				return processItems[key];
			}
			finally
			{
				rwl.ReleaseReaderLock();
			}
		}

		protected override void LoadConfiguration(Dictionary<string, object> data)
		{
			base.LoadConfiguration(data);
			KeyValuePair<string, COMPANY_SETTINGS> settings = ((Holder<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetItems()[0];
			isUsingDiagram = Convert.ToBoolean(settings.Value.USE_DIAGRAMM);
			if (isUsingDiagram)
			{
				try
				{
					settingsID = new Guid?(Guid.Parse(Current.GetParameter("SettingsID")));
					string serverPath = Current.GetParameter("ServerPath");
					if (string.IsNullOrEmpty(serverPath))
					{
						throw new Exception("Для работы через BusinessMonitor необходимо указать \"Путь до сервера BusinessDiagram\" (параметр ServerPath)");
					}
					thread = null;
					BusinessClient client = new BusinessClient(serverPath, settingsID.Value, Current);
					serverVersion = client.ServerVersion;
					Logger.Log(string.Format("", serverVersion));
					Logger.Log(string.Format("", clientVersion));
					if (serverVersion == null)
					{
						throw new Exception("Не удалось получить версию сервера");
					}
					if (serverVersion < clientVersion)
					{
						throw new Exception(string.Format("Версия сервера меньше версии клиента: {0} < {1}. Обновитесь до версии {2}", serverVersion, clientVersion, serverVersion));
					}
					thread = new BusinessMonitor(client);
					LoadSettings();
					thread.Client.Connect();
					thread.Start();
				}
				catch (Exception ex)
				{
					Logger.Log(string.Format("", ex), "BusinessClient", LogLevel.ERROR);
				}
			}
		}

		protected override void StopMonitoring()
		{
			base.StopMonitoring();
			ackedIDs.Clear();
			thread.Close().Wait();
			thread.CancellationTokenSource.Cancel();
		}

		private static ProcessContext getNormilizedPc(ProcessObject po, ProcessContext pc)
		{
			ProcessContext normalized = new ProcessContext();
			normalized.Merge(po.Object.CONTEXT_SCHEMA, po.Object.CONTEXT_SCHEMA, pc, false);
			return normalized;
		}

		public bool DoWork(ProcessObject po)
		{
			ThreadContext.SetBusy(true);
			ProcessInfo info = null;
			try
			{
				if (po.ProcessItemID == Guid.Empty)
				{
					po.ProcessItemID = Current.StartID;
				}
				if (po.Object.PROCESS.ID == Guid.Empty)
				{
					po.Object.PROCESS.PROCESS_ITEM_ID = po.ProcessItemID;
				}
				if (!Current.TryGetValue(po.Object.PROCESS.ID, out info))
				{
					Logger.Log(string.Format("", po), GetType().Name, LogLevel.VERBOSE);
					return true;
				}
				info.ProcessObject = po;
				Current.AddThreadInfo(info);
				ProcessItem item = Current.GetProcessItem(po.ProcessItemID);
				if (!thread.CheckLastItem(po, item))
				{
					Logger.Log(string.Format("", po, item), GetType().Name, LogLevel.VERBOSE);
					return true;
				}
				Logger.Log(string.Format("", item, po));
				item.Run(info, po);
				if (!info.IsCompleted && Host.State == HostState.Running)
				{
					ProcessContext context = po.Object.GetProcessContext(new DiagramRequiredContext());
					context = po.Object.CONTEXT_SCHEMA.Normalize(context);
					context.Apply(po.Context);
					context = getNormilizedPc(po, context);
					ProcessContext copy = (ProcessContext)context.Clone();
					po.Context = copy;
					po.Object.SaveContext(context);
					po.Object.Save(false, true);
					po.Object = EntityRepository.Reload<PROCESS_OBJECT>(po.Object, context, null);
					thread.Complete(po);
				}
			}
			catch (Exception ex)
			{
				Logger.Log(string.Format("Ошибка в [DoWork] на этапе {0}, {1}: {2}", po.ProcessItem, po, ex), GetType().Name, LogLevel.ERROR);
				if (info != null)
				{
					info.Exception = ex;
					info.IsCompleted = true;
				}
			}
			finally
			{
				Current.RemoveThreadInfo();
				if (info != null && info.IsCompleted && info.Exception == null)
				{
					Current.RemoveProcess(po.Object.PROCESS.ID);
				}
				ThreadContext.SetBusy(false);
			}
			return true;
		}

		public void SetProcessStatus(int percent, string status)
		{
			ProcessInfo info = GetProcessInfo(System.Threading.Thread.CurrentThread.ManagedThreadId);
			if (info != null && info.Process != null)
			{
				info.Process.Output.SetProgress(status, percent);
			}
		}

		public override void ExecuteProcess(Process process, ProcessOutput processOutput)
		{
			string name = process.Name;
			if (name == "TRY_LOAD_PROCESS")
			{
				processOutput.SetResult(process, true);
				return;
			}
			if (name != "DIAGRAMM_PROCESS")
			{
				return;
			}
			ProcessObject po = new ProcessObject();
			PROCESS_OBJECT processObject = (PROCESS_OBJECT)process.Data;
			po.Object = processObject;
			ProcessContext context = processObject.CONTEXT_SCHEMA.Normalize(processObject.GetProcessContext(new DiagramRequiredContext()));
			context = getNormilizedPc(po, context);
			po.Context = context;
			po.Principal = process.Principal;
			try
			{
				if (po.ProcessItemID == Guid.Empty)
				{
					po.ProcessItemID = Current.StartID;
					po.Object.PROCESS_STATE.PROCESS_ITEM_ID = po.ProcessItemID;
				}
				if (!base.ContainsKey(processObject.PROCESS.ID))
				{
					AddNewProcess(new ProcessInfo
					{
						Process = process,
						ProcessOutput = processOutput,
						ProcessObject = po,
						IsCompleted = false
					});
				}
				thread.Push(po);
				Logger.Log(string.Format("", po), GetType().Name, LogLevel.VERBOSE);
				while (Host.State == HostState.Running)
				{
					ProcessInfo info;
					if (!base.TryGetValue(processObject.PROCESS.ID, out info))
					{
						break;
					}
					if (info.IsCompleted)
					{
						if (info.Exception != null)
						{
							throw new Exception("Ошибка обработки!", info.Exception);
						}
						Current.RemoveProcess(processObject.PROCESS.ID);
						break;
					}
					if (info.IsBuffered)
					{
						info.Process = null;
						break;
					}
					System.Threading.Thread.Sleep(100);
				}
			}
			catch (Exception ex)
			{
				ProcessItem item = null;
				ProcessInfo info;
				base.TryGetValue(processObject.PROCESS.ID, out info);
				if (info != null)
				{
					ProcessItems.TryGetValue(info.ProcessObject.ProcessItemID, out item);
				}
				string message = item != null
					? string.Format("Ошибка диаграммы в процессе обработки объекта {0} на стадии {1}", processObject.PROCESS.ID, item)
					: string.Format("Ошибка диаграммы в процессе обработки объекта {0}", processObject.PROCESS.ID);
				if (base.ContainsKey(processObject.PROCESS.ID))
				{
					Current.RemoveProcess(processObject.PROCESS.ID);
				}
				Logger.Log(message + ": " + ex.Message, GetType().Name, LogLevel.ERROR);
				throw new Exception(message, ex);
			}
		}

		public void AddNewProcess(ProcessInfo info)
		{
			try
			{
				Lock();
				Logger.Log(string.Format("AddNewProcess({0})", info.ProcessObject.Object.PROCESS.ID), GetType().Name, LogLevel.VERBOSE);
				innerHashtable[info.ProcessObject.Object.PROCESS.ID] = info;
			}
			finally
			{
				Unlock();
			}
		}

		public void RemoveProcess(Guid id)
		{
			try
			{
				Lock();
				Logger.Log(string.Format("RemoveProcess({0})", id), GetType().Name, LogLevel.VERBOSE);
				innerHashtable.Remove(id);
				thread.Client.ReleaseProcessObject(id);
			}
			finally
			{
				Unlock();
			}
		}

		public void AddThreadInfo(ProcessInfo info)
		{
			try
			{
				rwl.AcquireWriterLock(LockTimeouts.Default);
				runningThreads[System.Threading.Thread.CurrentThread.ManagedThreadId] = info;
			}
			finally
			{
				rwl.ReleaseWriterLock();
			}
		}

		public void RemoveThreadInfo()
		{
			try
			{
				rwl.AcquireWriterLock(LockTimeouts.Default);
				if (runningThreads.ContainsKey(System.Threading.Thread.CurrentThread.ManagedThreadId))
				{
					runningThreads.Remove(System.Threading.Thread.CurrentThread.ManagedThreadId);
				}
			}
			finally
			{
				rwl.ReleaseWriterLock();
			}
		}

		private ProcessInfo GetProcessInfo(int threadID)
		{
			try
			{
				rwl.AcquireReaderLock(LockTimeouts.Default);
				ProcessInfo info;
				if (runningThreads.TryGetValue(threadID, out info))
				{
					return info;
				}
				return null;
			}
			finally
			{
				rwl.ReleaseReaderLock();
			}
		}

		public void Start()
		{
		}

		public static ProcessObject GetProcessObject(BusinessDiagramModel.ServerLibrary.FileMetadata meta)
		{
			IDictionary<string, object> values = new Dictionary<string, object>();
			values["Object"] = meta.Object;
			values["ProcessID"] = meta.ProcessID;
			values["ProcessItemID"] = meta.ProcessItemID;
			ProcessObject po = new ProcessObject();
			po.SetValues(values);
			PROCESS_IMPORT_OBJECT importObject = po.Object as PROCESS_IMPORT_OBJECT;
			if (importObject != null)
			{
				importObject.FILE.NAME = meta.FileName;
				importObject.ARCHIVE.NAME = meta.ArchiveName;
			}
			po.Context = string.IsNullOrEmpty(meta.Context) ? new ProcessContext() : new ProcessContext(ContextSerializer.Deserialize(meta.Context));
			return po;
		}

		static ComponentsDiagram()
		{
			isolationLevel = System.Data.IsolationLevel.Snapshot;
		}

		public partial class BusinessMonitor : LoopThread
		{
			#region cachedLastItems
			private void AddRunning(Guid id)
			{
				_cachedLastItems.TryAdd(id, ComponentsDiagram.Current.StartID);
			}

			private void RemoveRunning(Guid id)
			{
				Guid v;
				_cachedLastItems.TryRemove(id, out v);
				ComponentsDiagram.Current.RemoveProcess(id);
			}

			private void SetLastItem(Guid poId, Guid piId)
			{
				_cachedLastItems[poId] = piId;
			}

			private Guid GetLastItem(Guid poId)
			{
				return _cachedLastItems[poId];
			}

			public bool CheckLastItem(ProcessObject po, ProcessItem newItem)
			{
				if (GetLastItem(po.ObjectID) == newItem.ID)
				{
					return false;
				}
				SetLastItem(po.ObjectID, newItem.ID);
				return true;
			}
			#endregion
			#region props
			public BusinessClient Client
			{
				get { return _client; }
			}

			public bool IsSignalR
			{
				get { return ComponentsDiagram.Current.GetParameter("IsSignalR", false); }
			}
			public CancellationToken CancellationToken
			{
				get
				{
					return CancellationTokenSource.Token;
				}
			}
			#endregion

			#region CTOR
			public BusinessMonitor(BusinessClient client)
				: base("BusinessMonitorLoopThread", null)
			{
				_messageTypesForAcks = new List<BusinessDiagramModel.ServerLibrary.MessageType>()
				{
					BusinessDiagramModel.ServerLibrary.MessageType.ProcessObjectResponse,
					BusinessDiagramModel.ServerLibrary.MessageType.ResetBufferedProcessObject,
					BusinessDiagramModel.ServerLibrary.MessageType.AliveProcessObjects
				};
				_client = client;
				_cachedLastItems = new System.Collections.Concurrent.ConcurrentDictionary<Guid, Guid>();

				CancellationTokenSource = new CancellationTokenSource();

				if (!IsSignalR)
				{
					// Получим URL
					string ru = RaldaVia.WebApi.SPEC.GetRootUri(client);
					System.Text.RegularExpressions.Match m = new System.Text.RegularExpressions.Regex(@"(\w+):\/\/([^\/]+)\/(.+)").Match(ru);
					_wsUrl = $"ws://{m.Groups[2]}/ws/{m.Groups[3]}";
					Logger.Log("Используются Веб-сокеты (\"" + _wsUrl + "\")");
				}
			}
			#endregion

			#region webSockets
			private async Task Listen()
			{
				try
				{
					using (var client = new System.Net.WebSockets.ClientWebSocket())
					{
						Uri uri = new Uri(_wsUrl);

						Logger.Log("Подключение к " + uri + "...");
						await client.ConnectAsync(uri, CancellationToken).ConfigureAwait(continueOnCapturedContext: false);
						Logger.Log("Подключено к " + uri);

						while (client.State == System.Net.WebSockets.WebSocketState.Open)
						{
							CancellationToken.ThrowIfCancellationRequested();

							List<ArraySegment<byte>> parts = new List<ArraySegment<byte>>();
							int m = 0;
							ArraySegment<byte> buffer = default(ArraySegment<byte>);
							System.Net.WebSockets.WebSocketReceiveResult result;

							do
							{
								buffer = new ArraySegment<byte>(new byte[1024 * 4]);
								result = await client.ReceiveAsync(buffer, CancellationToken).ConfigureAwait(continueOnCapturedContext: false);
								parts.Add(new ArraySegment<byte>(buffer.Array, 0, result.Count));
								m += result.Count;
								buffer = default(ArraySegment<byte>);
							} while (!result.EndOfMessage);

							CancellationToken.ThrowIfCancellationRequested();
							byte[] rv = new byte[m];
							int position = 0;
							ArraySegment<byte> part;
							for (int j = 0; j < parts.Count; j++)
							{
								part = parts[j];
								Buffer.BlockCopy(part.Array, 0, rv, position, part.Count);
								position += part.Count;
							}

							BusinessDiagramModel.ServerLibrary.IMessage message = SPEC.Deserialize(rv);
							byte acked;

							if (ComponentsDiagram.Current.ackedIDs.TryGetValue(ProcessItem.GetMessageID(message), out acked))
							{
								Logger.Log(string.Format("", message), GetType().Name, LogLevel.VERBOSE);
								continue;
							}

							Guid id;

							if (ImplProcessItem.SendAckIfNeeded(message, out id))
							{
								AddRunning(id);
							}

							CancellationToken.ThrowIfCancellationRequested();

							if (message as BusinessDiagramModel.ServerLibrary.WrappedMessage != null)
							{
								BusinessDiagramModel.ServerLibrary.WrappedMessage m1 = message as BusinessDiagramModel.ServerLibrary.WrappedMessage;
								BusinessDiagramModel.ServerLibrary.FileMetadata meta = m1.Metadata;
								ProcessObject po1 = ComponentsDiagram.GetProcessObject(meta);
								ProcessInfo pi1 = ComponentsDiagram.FindProcessInfo(po1);
								bool skip = (pi1 == null) || pi1.IsUploading;
								switch (message.Type)
								{
									case BusinessDiagramModel.ServerLibrary.MessageType.ProcessObjectRequest:
										if (!skip)
										{
											Execute(meta);
										}
										break;
									case BusinessDiagramModel.ServerLibrary.MessageType.NewBufferedProcessObject:
										if (!skip)
										{
											ProcessItemEventArgs args = new ProcessItemEventArgs(po1.ProcessItem, po1.Object);
											args.Action = ProcessItemAction.ProcessEntered;
											ComponentsDiagram.Current.OnProcessMoved(args);
										}
										break;
									case BusinessDiagramModel.ServerLibrary.MessageType.BufferedProcessObjectOut:
										{
											ProcessItemEventArgs args = new ProcessItemEventArgs(po1.ProcessItem, po1.Object);
											args.Action = ProcessItemAction.ProcessOut;
											ComponentsDiagram.Current.OnProcessMoved(args);
										}
										break;
									case BusinessDiagramModel.ServerLibrary.MessageType.ProcessObjectResponse:
										Client.Acknowledge(BusinessDiagramModel.ServerLibrary.MessageType.ProcessObjectResponse, meta.ID);
										RemoveRunning(meta.ID);
										break;
									default:
										throw new NotSupportedException();
								}
							}
							else if (message as BusinessDiagramModel.ServerLibrary.WrappedMessageList != null)
							{
								BusinessDiagramModel.ServerLibrary.WrappedMessageList m2 = message as BusinessDiagramModel.ServerLibrary.WrappedMessageList;
								switch (message.Type)
								{
									case BusinessDiagramModel.ServerLibrary.MessageType.AliveProcessObjects:
										Client.Acknowledge(BusinessDiagramModel.ServerLibrary.MessageType.AliveProcessObjects, null);
										foreach (ProcessInfo _pi in ComponentsDiagram.Current.GetValues())
										{
											ProcessItemEventArgs args = new ProcessItemEventArgs(_pi.ProcessObject.ProcessItem, _pi.ProcessObject.Object);
											args.Action = ProcessItemAction.ProcessOut;
											ComponentsDiagram.Current.OnProcessMoved(args);
											if (!_pi.IsCompleted)
											{
												if (_pi.ProcessObject.ProcessItem.ID == ComponentsDiagram.Current.StartID)
												{
													Start(_pi.ProcessObject);
												}
												else
												{
													Continue(_pi.ProcessObject);
												}
											}
										}
										break;
									case BusinessDiagramModel.ServerLibrary.MessageType.ResetBufferedProcessObject:
										Client.Acknowledge(BusinessDiagramModel.ServerLibrary.MessageType.ResetBufferedProcessObject, null);
										foreach (ProcessInfo _pi in ComponentsDiagram.Current.GetValues())
										{
											ProcessItemEventArgs args = new ProcessItemEventArgs(_pi.ProcessObject.ProcessItem, _pi.ProcessObject.Object);
											args.Action = ProcessItemAction.ProcessOut;
											ComponentsDiagram.Current.OnProcessMoved(args);
										}
										foreach (BusinessDiagramModel.ServerLibrary.FileMetadata m3 in m2.Messages)
										{
											byte[] b = LoadFile(m3.ID);
											Process resetPrcs = new Process("ResetProcessObjectProcess", ComponentsDiagram.GetProcessObject(m3));
											resetPrcs.Add("file", b);
											ProcessQueue.Enqueue(resetPrcs);
											RemoveRunning(m3.ID);
											Logger.Log(string.Format("[Reset] Удалён ProcessObject({{{0}}})", m3.ID), GetType().Name, LogLevel.VERBOSE);
										}
										break;
									default:
										throw new NotSupportedException();
								}
							}
							else
							{
								throw new NotSupportedException();
							}

							if (_messageTypesForAcks.Contains(message.Type))
							{
								ComponentsDiagram.Current.ackedIDs[ProcessItem.GetMessageID(message)] = 0;
							}
						}

						await client.CloseAsync(System.Net.WebSockets.WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken).ConfigureAwait(continueOnCapturedContext: false);
					}
				}
				catch (Exception ex)
				{
					Logger.Log(string.Format("", ex), GetType().Name + ".Listen", LogLevel.ERROR);
				}
			}
			#endregion webSockets

			public void Start(ProcessObject po)
			{
				try
				{
					Logger.Log(string.Format("", po), GetType().Name, LogLevel.VERBOSE);
					Client.Upload(po, po.ObjectID);
					Logger.Log(string.Format("Запрос перемещения {0} из {1}", po, po.ProcessItem), GetType().Name, LogLevel.VERBOSE);
					Client.RequestMove(po, po.ObjectID);
				}
				catch (System.Net.WebException we)
				{
					Logger.Log(string.Format("Start({0}) {1}", po, we), GetType().Name, LogLevel.ERROR);
				}
			}

			public void Continue(ProcessObject po)
			{
				try
				{
					Logger.Log(string.Format("Запрос перемещения {0} из {1}", po, po.ProcessItem), GetType().Name, LogLevel.VERBOSE);
					Client.RequestMove(po, po.ObjectID);
				}
				catch (System.Net.WebException we)
				{
					Logger.Log(string.Format("Continue({0}) {1}", po, we), GetType().Name, LogLevel.ERROR);
				}
			}

			public byte[] LoadFile(Guid id)
			{
				MemoryStream memory = new MemoryStream();
				try
				{
					Client.Download(id, memory);
					return memory.ToArray();
				}
				finally
				{
					((IDisposable)memory).Dispose();
				}
			}

			public void Execute(BusinessDiagramModel.ServerLibrary.FileMetadata meta)
			{
				System.Threading.Tasks.Task.Run(() => 
				{
					return ComponentsDiagram.Current.DoWork(ComponentsDiagram.GetProcessObject(meta));
				}, CancellationToken)
				.ContinueWith((t) => 
				{
					if (t.IsFaulted)
					{
						Logger.Log(string.Format("{0}", t.Exception), GetType().Name + ".DoWork", LogLevel.ERROR);
					}
				});
			}

			#region runner
			public async Task Close()
			{
				if (_connection != null)
				{
					try
					{
						await _connection.StopAsync(default(CancellationToken));
					}
					finally
					{
						await _connection.DisposeAsync();
					}
				}
				if (!Join(TimeSpan.FromSeconds(20)))
				{
					Logger.Log("ComponentsDiagram: Stop by hand. MessageReceiveThread exit timeout.");
					ForceStop();
				}
			}
			#endregion runner

			#region loop rewrite

			protected override bool GetLoopTimeout(out TimeSpan timeout)
			{
				try
				{
					if (!IsSignalR)
					{
						Listen().Wait();
					}
					timeout = TimeSpan.FromSeconds(TryUpdateTime);
				}
				catch (Exception ex)
				{
					Logger.Log(string.Format("", ex), GetType().Name + ".Loop", LogLevel.ERROR);
					timeout = TimeSpan.FromSeconds(ConstUpdateTime);
				}
				return true;
			}

			public double TryUpdateTime
			{
				get
				{
					if (_updateTime < 5) _updateTime++;
					Logger.Log(string.Format("Подключение попытается установиться через {0} секунд", _updateTime), GetType().Name ?? "", LogLevel.WARN);
					return _updateTime;
				}
			}

			public double ConstUpdateTime
			{
				get
				{
					_updateTime = 0;
					return 1;
				}
			}
			#endregion loop rewrite
		}
	}
}
#pragma warning restore 1591
