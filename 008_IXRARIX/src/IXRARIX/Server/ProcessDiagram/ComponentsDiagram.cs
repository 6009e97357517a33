/*
 * Holds a process diagram of registered step types, loaded items and connecting paths, and runs
 * process objects through it, keeping one ProcessInfo record per object ID. OnLoad, when the
 * company setting enables it, reads SettingsID and ServerPath, rejects a server older than the
 * client, builds a BusinessMonitor, loads the scheme through it, then connects and starts it.
 * Execute registers a record, hands the object to the monitor and polls until the record
 * completes, is buffered or disappears. The monitor's loop reads web-socket messages, drops
 * repeated ones via ackedIDs, and either runs DoWork on a task, raises ProcessMoved, or walks
 * every record for Continue and Reset. State is shared through the singleton Current, the record
 * map written under AcquireWriterLock, and the per-thread map guarded by rwl.
 */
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
using IXRARIX.Entities;
using System.Xml.Serialization;

using GEst.Common;
using GEst.Expression;
using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using ProcessItemPath = BusinessDiagramModel.Core.BaseProcessItemPath<GEst.Expression.Lexem>;

namespace IXRARIX.Server.ProcessDiagram
{
    partial class ComponentsDiagram : CachedDataHolder<Guid, ProcessInfo>
	{
		public static ComponentKey Key = new ComponentKey("IES", "ComponentsDiagram");
		public static readonly System.Data.IsolationLevel IsolationLevel = System.Data.IsolationLevel.Snapshot;

		/// <summary>
		/// Reads through Current, so touching this property creates the singleton if none exists
		/// yet.
		/// </summary>
		public static Version ClientVersion
		{
			get { return Current.clientVersion; }
		}

		public static Version ServerVersion
		{
			get { return Current.serverVersion; }
		}

		/// <summary>
		/// Null until OnLoad succeeds with the diagram enabled; DoWork, RemoveProcess, LoadSettings
		/// and SaveSettings dereference it, so they need a successful load first.
		/// </summary>
		public BusinessMonitor Thread
		{
			get { return thread; }
		}

		public static Encoding SettingsEncoding
		{
			get { return Encoding.Default; }
		}

		public event ProcessEnteredHandler ProcessMoved;

		/// <summary>
		/// The monitor's listener calls this for enter, exit, Continue and Reset messages, so
		/// handlers run on that listener thread.
		/// </summary>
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

			// Must precede RegisterDiagrammTypes, which goes through Current; if current were
			// still null there, Current would build a second instance and recurse back into this
			// constructor.
			current = this;
			ProcessItem.RegistredTypes = types;
			BusinessDiagramModel.Core.MessageTools.Converter = new BusinessDiagramConverter();
			// Steps report progress through this static hook, and SetProcessStatus routes each
			// report by managed thread ID to the record bound in AddThreadInfo.
			ProcessItem.OnSetProcessStatus = SetProcessStatus;

			RegisterDiagrammTypes();

			innerHashtable = new Dictionary<Guid, ProcessInfo>();
		}

		/// <summary>
		/// RegisterType instantiates each type once; a type whose constructor throws is only logged
		/// and left unregistered, so AddProcessItem later rejects items of that type.
		/// </summary>
		private static void RegisterDiagrammTypes()
		{
			Current.RegisterType(typeof(StartProcessItem), "Стартовый обработчик");
			Current.RegisterType(typeof(SchetFlkProcessItem), "Проведение ФЛК контроля счета");
			Current.RegisterType(typeof(SchetImportProcessItem), "Загрузка счета в базу");
			Current.RegisterType(typeof(SchetExpertiseProcessItem), "Проведение экспертизы МЭК по счету");
			Current.RegisterType(typeof(BufferProcessItem), "Очередь обработки");
			Current.RegisterType(typeof(CreateMessageProcessItem), "Создание сообщений в ЦС ЕРЗ");
			Current.RegisterType(typeof(SendMessageProcessItem), "Отправка сообщений в ЦС ЕРЗ");
			//[not built] Current.RegisterType(typeof(WaitFileProcessItem), "Ожидание файла");
			//[not built] Current.RegisterType(typeof(ResponseProcessItem), "Обработка ответов ЦС");
			Current.RegisterType(typeof(SchetMtrOutCreateProcessItem), "Раскассирование");
			Current.RegisterType(typeof(SPExecProcessItem), "Выполнение хранимой процедуры");
			Current.RegisterType(typeof(LogProcessItem), "Логирование");
			Current.RegisterType(typeof(AnswerProcessItem), "Ответ в интеграционную очередь");
			Current.RegisterType(typeof(ExceptionProcessItem), "Прерывание по условию");
			Current.RegisterType(typeof(ProcessRunProcessItem), "Выполнение именованного процесса");
			//[not built] Current.RegisterType(typeof(SchetUpdateProccesItem), "Выполнение обновления файлов по критериям обновления");
			Current.RegisterType(typeof(FrzlCreateProcessItem), "Создание сообщений в ФРЗЛ");
		}

		/// <summary>
		/// This is the same dictionary instance handed to ProcessItem.RegistredTypes in the
		/// constructor, so changes are visible through both.
		/// </summary>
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

		/// <summary>
		/// Picks the first item that is a StartProcessItem; First throws InvalidOperationException
		/// while no start item is loaded, and with several, dictionary enumeration order decides
		/// which one wins.
		/// </summary>
		public Guid StartID
		{
			get { return processItems.First(x => x.Value is StartProcessItem).Value.ID; }
		}

		/// <summary>
		/// The constructor sets current itself, so any direct construction also replaces the
		/// instance this property returns.
		/// </summary>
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

		/// <summary>
		/// Returns null for a type that was never registered, because TryGetValue leaves item at
		/// its default.
		/// </summary>
		public ProcessItem GetEtalonItem(Type type)
		{
			ProcessItem item;
			type_items_etalon.TryGetValue(type, out item);
			return item;
		}

		/// <summary>
		/// Rebuilds one parameter from its stored form, mirroring SaveSettings: Type.GetType
		/// resolves the assembly-qualified name written there, and the value branch matches the one
		/// used when it was written.
		/// </summary>
		private static ProcessItemParameter ProcessItemParameterFrom(ProcessItem processItem, BusinessDiagramModel.ServerLibrary.BaseProcessItemParameter baseParameter)
		{
			ProcessItemParameter parameter = new ProcessItemParameter
			{
				Name = baseParameter.Name,
				Description = baseParameter.Description,
				SystemType = Type.GetType(baseParameter.Type)
			};
			if (baseParameter.Value != null)
			{
				// GetInterface by name matches the non-generic IDictionary, which Dictionary<K,V>
				// implements; the new instance must also implement IXmlSerializable, otherwise the
				// cast below throws InvalidCastException.
				if (parameter.SystemType.GetInterface("IDictionary") != null)
				{
					parameter.Value = Activator.CreateInstance(parameter.SystemType);
					using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(baseParameter.Value)))
					using (XmlReader reader = XmlReader.Create(stream))
					{
						((IXmlSerializable)parameter.Value).ReadXml(reader);
					}
				}
				else if (parameter.SystemType == typeof(Lexem) || parameter.SystemType.IsSubclassOf(typeof(Lexem)))
				{
					// An empty stored string leaves the value null rather than handing empty XML
					// to the parser.
					if (!string.IsNullOrEmpty(baseParameter.Value))
					{
						parameter.Value = (Lexem)LexemProcessor.ParseXml(baseParameter.Value);
					}
				}
				else
				{
					// Example: a stored "42" with SystemType Int32 becomes the boxed integer 42.
					parameter.Value = Convert.ChangeType(baseParameter.Value, parameter.SystemType);
				}
			}
			ProcessItemParameter etalon;
			// Looks up the same-named parameter still on the item before ProcessItemFrom replaces
			// it, and borrows its description when the stored one is null.
			if (processItem.Parameters.TryGetValue(parameter.Name, out etalon))
			{
				if (parameter.Description == null)
				{
					parameter.Description = etalon.Description;
				}
			}
			return parameter;
		}

		/// <summary>
		/// Endpoints are resolved against Current.ProcessItems, so every item must be added before
		/// any path; an unknown FromID or ToID makes First throw.
		/// </summary>
		private static ProcessItemPath ProcessItemPathFrom(BusinessDiagramModel.ServerLibrary.BaseProcessItemPath basePath)
		{
			ProcessItemPath path = new ProcessItemPath
			{
				ID = basePath.ID,
				Priority = basePath.Priority,
				IsActive = basePath.IsActive,
				OrientationFrom = basePath.OrientationFrom,
				OrientationTo = basePath.OrientationTo
			};
			// A null XmlCondition leaves Condition null, which SaveSettings writes back as null
			// through the null-conditional.
			if (basePath.XmlCondition != null)
			{
				path.Condition = (Lexem)LexemProcessor.ParseXml(basePath.XmlCondition);
			}
			path.From = Current.ProcessItems.First(x => x.Key == basePath.FromID).Value;
			path.To = Current.ProcessItems.First(x => x.Key == basePath.ToID).Value;
			return path;
		}

		/// <summary>
		/// The type is matched on its short Name, the same string SaveSettings writes; an unknown
		/// name makes First throw, and two registered types sharing a short name resolve to
		/// whichever enumerates first.
		/// </summary>
		private static ProcessItem ProcessItemFrom(BusinessDiagramModel.ServerLibrary.BaseProcessItem baseItem)
		{
			ProcessItem item = (ProcessItem)Activator.CreateInstance(Current.RegistredTypes.First(x => x.Key.Name == baseItem.Type).Key);
			item.ID = baseItem.ID;
			item.X = baseItem.X;
			item.Y = baseItem.Y;
			item.Z = baseItem.Z;
			item.Width = baseItem.Width;
			item.Height = baseItem.Height;
			foreach (KeyValuePair<string, BusinessDiagramModel.ServerLibrary.BaseProcessItemParameter> pair in baseItem.Parameters)
			{
				// Each stored parameter overwrites the same-named entry on the new item; entries
				// absent from the stored scheme keep whatever the item already held.
				item.Parameters[pair.Key] = ProcessItemParameterFrom(item, pair.Value);
			}
			return item;
		}

		/// <summary>
		/// Items are added before paths because ProcessItemPathFrom looks endpoints up in
		/// ProcessItems; nothing is cleared first, so a second call with the same item IDs throws
		/// from the dictionary Add.
		/// </summary>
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
			foreach (BusinessDiagramModel.ServerLibrary.BaseProcessItem baseItem in scheme.BaseProcessItems)
			{
				Current.AddProcessItem(ProcessItemFrom(baseItem));
			}
			foreach (BusinessDiagramModel.ServerLibrary.BaseProcessItemPath basePath in scheme.BaseProcessItemPaths)
			{
				Current.AddProcessItemPath(ProcessItemPathFrom(basePath));
			}
		}

		/// <summary>
		/// Writes the current items and paths back to the server in the form LoadSettings reads,
		/// using the same three value encodings as ProcessItemParameterFrom.
		/// </summary>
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
				BusinessDiagramModel.ServerLibrary.BaseProcessItem baseItem = new BusinessDiagramModel.ServerLibrary.BaseProcessItem(item.ID, item.GetType().Name, null)
				{
					X = item.X,
					Y = item.Y,
					Z = item.Z,
					Width = item.Width,
					Height = item.Height
				};
				foreach (ProcessItemParameter parameter in item.Parameters.Values)
				{
					BusinessDiagramModel.ServerLibrary.BaseProcessItemParameter baseParameter = new BusinessDiagramModel.ServerLibrary.BaseProcessItemParameter
					{
						Name = parameter.Name,
						Type = parameter.SystemType.AssemblyQualifiedName,
						Description = parameter.Description
					};
					if (parameter.Value != null)
					{
						if (parameter.SystemType.GetInterface("IDictionary") != null)
						{
							using (StringWriter writer = new StringWriter())
							{
								using (XmlWriter xmlWriter = XmlWriter.Create(writer))
								{
									((IXmlSerializable)parameter.Value).WriteXml(xmlWriter);
								}
								// Reloading the writer output and keeping only
								// DocumentElement.OuterXml drops the XML declaration that
								// XmlWriter.Create emits by default, so the stored value is just
								// the element that ReadXml later parses.
								XmlDocument document = new XmlDocument();
								document.LoadXml(writer.ToString());
								baseParameter.Value = document.DocumentElement.OuterXml;
							}
						}
						else if (parameter.SystemType == typeof(Lexem) || parameter.SystemType.IsSubclassOf(typeof(Lexem)))
						{
							baseParameter.Value = ((Lexem)parameter.Value).Xml;
						}
						else
						{
							// Plain values are stored via ToString and read back with
							// Convert.ChangeType against the saved type.
							baseParameter.Value = parameter.Value.ToString();
						}
					}
					baseItem.Parameters[baseParameter.Name] = baseParameter;
				}
				scheme.BaseProcessItems.Add(baseItem);
			}
			foreach (ProcessItemPath path in ProcessItemPaths)
			{
				BusinessDiagramModel.ServerLibrary.BaseProcessItemPath basePath = new BusinessDiagramModel.ServerLibrary.BaseProcessItemPath
				{
					ID = path.ID,
					FromID = path.From.ID,
					ToID = path.To.ID,
					XmlCondition = path.Condition?.Xml,
					Priority = path.Priority,
					IsActive = path.IsActive,
					OrientationFrom = path.OrientationFrom,
					OrientationTo = path.OrientationTo
				};
				scheme.BaseProcessItemPaths.Add(basePath);
			}
			thread.Client.SaveScheme(scheme);
		}

		/// <summary>
		/// Adds the process name that Execute handles to those the base class reports.
		/// </summary>
		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> descriptors = base.GetProcessKeys();
			descriptors.Add(new ProcessKey("DIAGRAMM_PROCESS", (string)null));
			return descriptors;
		}

		public override IList<ComponentKey> GetReferences()
		{
			IList<ComponentKey> holders = base.GetReferences();
			holders.Add(CompanySettingsHolder.Key);
			holders.Add(Holders.TempFileHolder.Key);
			holders.Add(Holders.SchetWatcherInterceptors.ResetProcessObjectHolder.Key);
			return holders;
		}

		/// <summary>
		/// Construction comes first, so a type that cannot be instantiated never reaches types;
		/// registering the same type twice throws from types.Add, which is caught and logged,
		/// leaving the first description and sample item in place.
		/// </summary>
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
				Log.Debug(string.Format("Не возможно создать экземпляр ProcessItem ({0}) : {1}", type.FullName, ex.ToString()), GetType().Name, LogLevel.Error);
			}
		}

		/// <summary>
		/// Checks the exact runtime type against the registry, so an unregistered subclass of a
		/// registered type is rejected; a repeated ID throws from Add.
		/// </summary>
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
			_paths.Add(path);
		}

		/// <summary>
		/// The indexer throws KeyNotFoundException for an unknown ID; the reader lock is requested
		/// with lockTimeout.
		/// </summary>
		public ProcessItem GetProcessItem(Guid key)
		{
			try
			{
				rwl.AcquireReaderLock(lockTimeout);
				return processItems[key];
			}
			finally
			{
				rwl.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Any failure in this setup is caught and only logged, so the component still finishes
		/// loading with thread left null.
		/// </summary>
		protected override void OnLoad(Dictionary<string, object> data)
		{
			base.OnLoad(data);
			isUsingDiagram = CompanySettingsProcess.GetBoolParamValue("IsUsingDiagram");
			if (isUsingDiagram)
			{
				try
				{
					settingsID = new Guid?(Guid.Parse(Current.GetParameterValue("SettingsID")));
					string serverPath = Current.GetParameterValue("ServerPath");
					if (string.IsNullOrEmpty(serverPath))
					{
						throw new Exception("Для работы через BusinessMonitor необходимо указать \"Путь до сервера BusinessDiagram\" (параметр ServerPath)");
					}
					// Cleared before building a new monitor so a failure below leaves no monitor
					// from an earlier load in place.
					thread = null;
					BusinessClient client = new BusinessClient(serverPath, settingsID.Value, Current);
					serverVersion = client.ServerVersion;
					Log.Debug(string.Format("", serverVersion), GetType().Name, LogLevel.Info);
					Log.Debug(string.Format("", clientVersion), GetType().Name, LogLevel.Info);
					if (serverVersion == null)
					{
						throw new Exception("Не удалось получить версию сервера");
					}
					if (serverVersion < clientVersion)
					{
						throw new Exception(string.Format("Версия сервера меньше версии клиента: {0} < {1}. Обновитесь до версии {2}", serverVersion, clientVersion, serverVersion));
					}
					thread = new BusinessMonitor(client);
					// The scheme is loaded before Connect and Start so the items exist by the time
					// the first message arrives.
					LoadSettings();
					thread.Client.Connect();
					thread.Start();
				}
				catch (Exception ex)
				{
					Log.Debug(string.Format("", ex), "BusinessClient", LogLevel.Error);
				}
			}
		}

		/// <summary>
		/// ackedIDs is cleared, then Close waits for the monitor to stop (up to 20 seconds) before
		/// its token is cancelled.
		/// </summary>
		protected override void OnStop()
		{
			base.OnStop();
			ackedIDs.Clear();
			thread?.Close().Wait();
			thread?.CancellationTokenSource.Cancel();
		}

		/// <summary>
		/// Runs one diagram step for an object on the calling task and always returns true. With no
		/// record for the object it does nothing; otherwise it binds the record to this thread,
		/// skips a step that CheckLastItem reports as repeated, runs the item and, when not
		/// finished, saves the current item ID and reports completion to the monitor.
		/// </summary>
		public bool DoWork(ProcessObject po)
		{
			ProcessInfo info = null;
			try
			{
				if (po.ProcessItemID == Guid.Empty)
				{
					po.ProcessItemID = Current.StartID;
				}
				if (po.Object.ProcessItemID.IsNull)
				{
					po.Object.ProcessItemID.Value = po.ProcessItemID;
				}
				if (!Current.TryGetValue(po.GetID(), out info))
				{
					Log.Debug(string.Format("", po), GetType().Name, LogLevel.Debug);
					return true;
				}
				info.ProcessObject = po;
				Current.AddThreadInfo(info);
				ProcessItem item = Current.GetProcessItem(po.ProcessItemID);
				// GetLastItem indexes the monitor's cache directly, so the object must have been
				// added by AddRunning; otherwise KeyNotFoundException lands in the catch below.
				if (!thread.CheckLastItem(po, item))
				{
					Log.Debug(string.Format("", po, item), GetType().Name, LogLevel.Debug);
					return true;
				}
				Log.Debug(string.Format("", item, po), GetType().Name, LogLevel.Info);
				item.RunProcess(info, po);
				if (!info.IsCompleted && IsLoaded)
				{
					po.Object.ProcessItemID.Value = po.ProcessItemID;
					po.Object.Save();
					thread.Complete(po);
				}
			}
			catch (Exception ex)
			{
				Log.Debug(string.Format("Ошибка в [DoWork] на этапе {0}, {1}: {2}", po.ProcessItemID, po, ex), GetType().Name, LogLevel.Error);
				// Marking the record completed with its exception lets Execute's polling loop see
				// it and rethrow.
				if (info != null)
				{
					info.Exception = ex;
					info.IsCompleted = true;
				}
			}
			finally
			{
				Current.RemoveThreadInfo();
				// A record that completed with an exception is kept, so Execute can still read the
				// exception; Execute then removes it itself in its catch.
				if (info != null && info.IsCompleted && info.Exception == null)
				{
					Current.RemoveProcess(po.GetID());
				}
			}
			return true;
		}

		/// <summary>
		/// Threads with no bound record, or whose record has Process cleared after buffering, make
		/// this a no-op.
		/// </summary>
		public void SetProcessStatus(int percent, string status)
		{
			ProcessInfo info = GetProcessInfo(System.Threading.Thread.CurrentThread.ManagedThreadId);
			if (info != null && info.Process != null)
			{
				info.Process.SetProcesStatus(percent, status);
			}
		}

		/// <summary>
		/// TRY_LOAD_PROCESS is answered with true immediately; every other name except
		/// DIAGRAMM_PROCESS is ignored.
		/// </summary>
		public override void Execute(Process process, ProcessOutput processOutput)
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
			PROCESS_OBJECT processObject = (PROCESS_OBJECT)process.Object;
			po.Object = processObject;
			// A null stored step becomes Guid.Empty and is replaced by StartID just below, also
			// written back to the stored object.
			po.ProcessItemID = processObject.ProcessItemID.IsNull ? Guid.Empty : processObject.ProcessItemID.Value;
			try
			{
				if (po.ProcessItemID == Guid.Empty)
				{
					po.ProcessItemID = Current.StartID;
					po.Object.ProcessItemID.Value = po.ProcessItemID;
				}
				// An existing record for the same object ID is reused, so a repeated request only
				// pushes the object again.
				if (!base.ContainsKey(po.GetID()))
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
				Log.Debug(string.Format("", po), GetType().Name, LogLevel.Debug);
				// Leaves when the component stops loading, the record disappears, completes
				// (rethrowing its exception if set), or becomes buffered; a buffered record stays
				// in the map with Process cleared, so this call returns while the object waits.
				while (IsLoaded)
				{
					ProcessInfo info;
					if (!base.TryGetValue(po.GetID(), out info))
					{
						break;
					}
					if (info.IsCompleted)
					{
						if (info.Exception != null)
						{
							throw new Exception("Ошибка обработки!", info.Exception);
						}
						Current.RemoveProcess(po.GetID());
						break;
					}
					if (info.IsBuffered)
					{
						info.Process = null;
						break;
					}
					// Polls every 100 ms, so completion is noticed up to 100 ms late.
					System.Threading.Thread.Sleep(100);
				}
			}
			catch (Exception ex)
			{
				// Names the step from the record when one exists, removes the record so it does
				// not linger, logs, and rethrows wrapped with the original exception as inner.
				ProcessItem item = null;
				ProcessInfo info;
				base.TryGetValue(po.GetID(), out info);
				if (info != null)
				{
					ProcessItems.TryGetValue(info.ProcessObject.ProcessItemID, out item);
				}
				string message = item != null
					? string.Format("Ошибка диаграммы в процессе обработки объекта {0} на стадии {1}", po.GetID(), item)
					: string.Format("Ошибка диаграммы в процессе обработки объекта {0}", po.GetID());
				if (base.ContainsKey(po.GetID()))
				{
					Current.RemoveProcess(po.GetID());
				}
				Log.Debug(message + ": " + ex.Message, GetType().Name, LogLevel.Error);
				throw new Exception(message, ex);
			}
		}

		/// <summary>
		/// Keyed by the object's ID; a second record for the same ID overwrites the first.
		/// </summary>
		public void AddNewProcess(ProcessInfo info)
		{
			try
			{
				AcquireWriterLock();
				Log.Debug(string.Format("AddNewProcess({0})", info.ProcessObject.GetID()), GetType().Name, LogLevel.Debug);
				innerHashtable[info.ProcessObject.GetID()] = info;
			}
			finally
			{
				ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Also tells the server to release the object, and that call happens while the writer lock
		/// is held.
		/// </summary>
		public void RemoveProcess(Guid id)
		{
			try
			{
				AcquireWriterLock();
				Log.Debug(string.Format("RemoveProcess({0})", id), GetType().Name, LogLevel.Debug);
				innerHashtable.Remove(id);
				thread.Client.ReleaseProcessObject(id);
			}
			finally
			{
				ReleaseWriterLock();
			}
		}

		/// <summary>
		/// One entry per managed thread; a later record bound on the same thread replaces the
		/// earlier one.
		/// </summary>
		public void AddThreadInfo(ProcessInfo info)
		{
			try
			{
				rwl.AcquireWriterLock(lockTimeout);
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
				rwl.AcquireWriterLock(lockTimeout);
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

		/// <summary>
		/// Returns null when the thread has no bound record.
		/// </summary>
		private ProcessInfo GetProcessInfo(int threadID)
		{
			try
			{
				rwl.AcquireReaderLock(lockTimeout);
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

		/// <summary>
		/// Builds a process object from server file metadata through the same dictionary filling
		/// used for JSON; import objects also get their file name from the metadata.
		/// </summary>
		public static ProcessObject GetProcessObject(BusinessDiagramModel.ServerLibrary.FileMetadata meta)
		{
			IDictionary<string, object> values = new Dictionary<string, object>();
			values["Object"] = meta.Object;
			values["ProcessID"] = meta.ProcessID;
			values["ProcessItemID"] = meta.ProcessItemID;
			ProcessObject po = new ProcessObject();
			po.FillFromJsonObject(values);
			PROCESS_IMPORT_OBJECT importObject = po.Object as PROCESS_IMPORT_OBJECT;
			if (importObject != null)
			{
				importObject.Filename.Value = meta.FileName;
			}
			return po;
		}

		public partial class BusinessMonitor : SafeLoopThreadWithUpdate
		{
			#region cachedLastItems
			/// <summary>
			/// TryAdd leaves an existing entry untouched; a new object is recorded as last seen at
			/// StartID, so a DoWork for the start item right after this returns early at
			/// CheckLastItem, while any other item runs.
			/// </summary>
			private void AddRunning(Guid id)
			{
				_cachedLastItems.TryAdd(id, ComponentsDiagram.Current.StartID);
			}

			/// <summary>
			/// Besides forgetting the last item, this removes the diagram record and releases the
			/// object on the server.
			/// </summary>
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

			/// <summary>
			/// Stops the same step from running twice for one object. Example: last item A, new
			/// item A gives false and nothing runs; new item B stores B and returns true.
			/// </summary>
			public bool CheckLastItem(ProcessObject po, ProcessItem newItem)
			{
				if (GetLastItem(po.GetID()) == newItem.ID)
				{
					return false;
				}
				SetLastItem(po.GetID(), newItem.ID);
				return true;
			}
			#endregion
			#region props
			public BusinessClient Client
			{
				get { return _client; }
			}

			/// <summary>
			/// Read from the component parameters on each access, defaulting to false, so the loop
			/// and constructor follow the current setting.
			/// </summary>
			public bool IsSignalR
			{
				get { return ComponentsDiagram.Current.GetParameterValueBool("IsSignalR", false); }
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
				// Only these message types have their IDs recorded in ackedIDs after handling,
				// which is what makes repeats of them be skipped.
				_messageTypesForAcks = new List<BusinessDiagramModel.ServerLibrary.MessageType>()
				{
					BusinessDiagramModel.ServerLibrary.MessageType.Finish,
					BusinessDiagramModel.ServerLibrary.MessageType.Reset,
					BusinessDiagramModel.ServerLibrary.MessageType.Continue
				};
				_client = client;
				_cachedLastItems = new System.Collections.Concurrent.ConcurrentDictionary<Guid, Guid>();

				CancellationTokenSource = new CancellationTokenSource();

				if (!IsSignalR)
				{
					// Получим URL
					string ru = client.RootUri;
					System.Text.RegularExpressions.Match m = new System.Text.RegularExpressions.Regex(@"(\w+):\/\/([^\/]+)\/(.+)").Match(ru);
					_wsUrl = $"ws://{m.Groups[2]}/ws/{m.Groups[3]}";
					Log.Debug("Используются Веб-сокеты (\"" + _wsUrl + "\")", GetType().Name, LogLevel.Info);
				}
			}
			#endregion

			#region webSockets
			/// <summary>
			/// Opens one socket connection and processes messages until it closes or cancellation
			/// is requested; any exception, including an unsupported message, is logged and ends
			/// this call, and Loop then returns normally.
			/// </summary>
			private async Task Listen()
			{
				try
				{
					using (var client = new System.Net.WebSockets.ClientWebSocket())
					{
						Uri uri = new Uri(_wsUrl);

						Log.Debug("Подключение к " + uri + "...", GetType().Name, LogLevel.Info);
						await client.ConnectAsync(uri, CancellationToken).ConfigureAwait(continueOnCapturedContext: false);
						Log.Debug("Подключено к " + uri, GetType().Name, LogLevel.Info);

						while (client.State == System.Net.WebSockets.WebSocketState.Open)
						{
							CancellationToken.ThrowIfCancellationRequested();

							List<ArraySegment<byte>> parts = new List<ArraySegment<byte>>();
							int m = 0;
							ArraySegment<byte> buffer = default(ArraySegment<byte>);
							System.Net.WebSockets.WebSocketReceiveResult result;

							do
							{
								// A fresh array per frame is needed because parts keeps references
								// to the earlier arrays; reusing one buffer would overwrite frames
								// already collected.
								buffer = new ArraySegment<byte>(new byte[1024 * 4]);
								result = await client.ReceiveAsync(buffer, CancellationToken).ConfigureAwait(continueOnCapturedContext: false);
								parts.Add(new ArraySegment<byte>(buffer.Array, 0, result.Count));
								m += result.Count;
								buffer = default(ArraySegment<byte>);
							} while (!result.EndOfMessage);

							CancellationToken.ThrowIfCancellationRequested();
							// Frames are joined in order; for example frames of 4096, 4096 and 100
							// bytes give m = 8292 and one contiguous message buffer.
							byte[] rv = new byte[m];
							int position = 0;
							ArraySegment<byte> part;
							for (int j = 0; j < parts.Count; j++)
							{
								part = parts[j];
								Buffer.BlockCopy(part.Array, 0, rv, position, part.Count);
								position += part.Count;
							}

							BusinessDiagramModel.ServerLibrary.IMessage message = BusinessDiagramModel.ServerLibrary.MessageTools.Unpack(rv);
							byte acked;

							// Repeats of an already handled Finish, Reset or Continue message are
							// dropped here, before any acknowledgement or handling.
							if (ComponentsDiagram.Current.ackedIDs.TryGetValue(message.MessageID, out acked))
							{
								Log.Debug(string.Format("", message), GetType().Name, LogLevel.Debug);
								continue;
							}

							Guid id;

							// When an ID comes back, it is recorded as running from StartID before
							// the message is dispatched.
							if (SendAckIfNeeded(message, out id))
							{
								AddRunning(id);
							}

							CancellationToken.ThrowIfCancellationRequested();

							if (message as BusinessDiagramModel.ServerLibrary.WrappedMessage != null)
							{
								BusinessDiagramModel.ServerLibrary.WrappedMessage m1 = message as BusinessDiagramModel.ServerLibrary.WrappedMessage;
								BusinessDiagramModel.ServerLibrary.FileMetadata meta = m1.Metadata;
								ProcessObject po1 = ComponentsDiagram.GetProcessObject(meta);
								ProcessInfo pi1 = ComponentsDiagram.Current.GetValue(po1.GetID());
								// Execute and enter messages are skipped when there is no record
								// for the object or it is still uploading; exit events are raised
								// regardless.
								bool skip = (pi1 == null) || pi1.IsUploading;
								switch (message.MessageType)
								{
									case BusinessDiagramModel.ServerLibrary.MessageType.Execute:
										if (!skip)
										{
											Execute(meta);
										}
										break;
									case BusinessDiagramModel.ServerLibrary.MessageType.ProcessEnter:
										if (!skip)
										{
											ProcessItemEventArgs args = new ProcessItemEventArgs(ComponentsDiagram.Current.GetProcessItem(po1.ProcessItemID), po1.Object);
											args.Action = ProcessItemAction.ProcessEntered;
											ComponentsDiagram.Current.OnProcessMoved(args);
										}
										break;
									case BusinessDiagramModel.ServerLibrary.MessageType.ProcessExit:
										{
											ProcessItemEventArgs args = new ProcessItemEventArgs(ComponentsDiagram.Current.GetProcessItem(po1.ProcessItemID), po1.Object);
											args.Action = ProcessItemAction.ProcessOut;
											ComponentsDiagram.Current.OnProcessMoved(args);
										}
										break;
									case BusinessDiagramModel.ServerLibrary.MessageType.Finish:
										// Finish acknowledges and then forgets the object both
										// locally and on the server.
										Client.Acknowledge(BusinessDiagramModel.ServerLibrary.MessageType.Finish, meta.ID);
										RemoveRunning(meta.ID);
										break;
									default:
										throw new NotSupportedException();
								}
							}
							else if (message as BusinessDiagramModel.ServerLibrary.WrappedMessageList != null)
							{
								BusinessDiagramModel.ServerLibrary.WrappedMessageList m2 = message as BusinessDiagramModel.ServerLibrary.WrappedMessageList;
								switch (message.MessageType)
								{
									case BusinessDiagramModel.ServerLibrary.MessageType.Continue:
										Client.Acknowledge(BusinessDiagramModel.ServerLibrary.MessageType.Continue, null);
										// Every record gets an exit event; unfinished ones at the
										// start item are uploaded again and moved via Start,
										// others only request a move via Continue.
										foreach (ProcessInfo _pi in ComponentsDiagram.Current.GetValues())
										{
											ProcessItemEventArgs args = new ProcessItemEventArgs(ComponentsDiagram.Current.GetProcessItem(_pi.ProcessObject.ProcessItemID), _pi.ProcessObject.Object);
											args.Action = ProcessItemAction.ProcessOut;
											ComponentsDiagram.Current.OnProcessMoved(args);
											if (!_pi.IsCompleted)
											{
												if (_pi.ProcessObject.ProcessItemID == ComponentsDiagram.Current.StartID)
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
									case BusinessDiagramModel.ServerLibrary.MessageType.Reset:
										Client.Acknowledge(BusinessDiagramModel.ServerLibrary.MessageType.Reset, null);
										foreach (ProcessInfo _pi in ComponentsDiagram.Current.GetValues())
										{
											ProcessItemEventArgs args = new ProcessItemEventArgs(ComponentsDiagram.Current.GetProcessItem(_pi.ProcessObject.ProcessItemID), _pi.ProcessObject.Object);
											args.Action = ProcessItemAction.ProcessOut;
											ComponentsDiagram.Current.OnProcessMoved(args);
										}
										// Each listed file is downloaded, handed to a reset
										// process run on a pool task, and the object is forgotten
										// without waiting for that process.
										foreach (BusinessDiagramModel.ServerLibrary.FileMetadata m3 in m2.MetadataList)
										{
											byte[] b = LoadFile(m3.ID);
											Process resetPrcs = new Process("ResetProcessObjectProcess", ComponentsDiagram.GetProcessObject(m3));
											resetPrcs.SetParameterValue("file", b);
											Task.Run(() => resetPrcs.Run());
											RemoveRunning(m3.ID);
											Log.Debug(string.Format("[Reset] Удалён ProcessObject({{{0}}})", m3.ID), GetType().Name, LogLevel.Debug);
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

							// Recorded after handling, so a message that threw above is not marked
							// and a repeat of it will be handled again.
							if (_messageTypesForAcks.Contains(message.MessageType))
							{
								ComponentsDiagram.Current.ackedIDs[message.MessageID] = 0;
							}
						}

						await client.CloseAsync(System.Net.WebSockets.WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken).ConfigureAwait(continueOnCapturedContext: false);
					}
				}
				catch (Exception ex)
				{
					Log.Debug(string.Format("", ex), GetType().Name + ".Listen", LogLevel.Error);
				}
			}
			#endregion webSockets

			/// <summary>
			/// Uploads the object before asking the server to move it; network errors are only
			/// logged.
			/// </summary>
			public void Start(ProcessObject po)
			{
				try
				{
					Log.Debug(string.Format("", po), GetType().Name, LogLevel.Debug);
					Client.Upload(po, po.GetID());
					Log.Debug(string.Format("Запрос перемещения {0} из {1}", po, po.ProcessItemID), GetType().Name, LogLevel.Debug);
					Client.RequestMove(po, po.GetID());
				}
				catch (System.Net.WebException we)
				{
					Log.Debug(string.Format("Start({0}) {1}", po, we), GetType().Name, LogLevel.Error);
				}
			}

			public void Continue(ProcessObject po)
			{
				try
				{
					Log.Debug(string.Format("Запрос перемещения {0} из {1}", po, po.ProcessItemID), GetType().Name, LogLevel.Debug);
					Client.RequestMove(po, po.GetID());
				}
				catch (System.Net.WebException we)
				{
					Log.Debug(string.Format("Continue({0}) {1}", po, we), GetType().Name, LogLevel.Error);
				}
			}

			/// <summary>
			/// Downloads the whole file into memory and returns its bytes.
			/// </summary>
			public byte[] LoadFile(Guid id)
			{
				MemoryStream memory = new MemoryStream();
				try
				{
					Client.LoadFile(id, memory);
					return memory.ToArray();
				}
				finally
				{
					((IDisposable)memory).Dispose();
				}
			}

			/// <summary>
			/// DoWork runs on a pool task tied to the monitor's token; faults are logged, while a
			/// task cancelled before starting produces no log.
			/// </summary>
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
						Log.Debug(string.Format("{0}", t.Exception), GetType().Name + ".DoWork", LogLevel.Error);
					}
				});
			}

			#region runner
			/// <summary>
			/// Stops and disposes the connection if one exists, then waits up to 20 seconds for the
			/// loop thread and logs a warning if it does not exit.
			/// </summary>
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
				if (!TryStop(TimeSpan.FromSeconds(20)))
				{
					Log.Debug("ComponentsDiagram: Stop by hand. MessageReceiveThread exit timeout.", GetType().Name, LogLevel.Warning);
				}
			}
			#endregion runner

			#region loop rewrite

			/// <summary>
			/// Without SignalR this blocks on Listen until the socket closes; the next run waits
			/// TryUpdateTime seconds, or ConstUpdateTime after an exception, and the loop always
			/// continues by returning true.
			/// </summary>
			protected override bool Loop(out TimeSpan timeout)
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
					Log.Debug(string.Format("", ex), GetType().Name + ".Loop", LogLevel.Error);
					timeout = TimeSpan.FromSeconds(ConstUpdateTime);
				}
				return true;
			}

			#endregion loop rewrite
		}
	}
}
#pragma warning restore 1591
