/*
 * Keeps one shared diagram instance that holds the registered item types, the diagram's items and
 * the paths between them, and a table of running ProcessInfo entries keyed by process ID.
 * Initialize reads the company settings and, when the diagram is enabled, opens a
 * ServerConnection, checks the server version against the client version, creates a
 * BusinessMonitor, loads the latest scheme into items and paths, and then connects and starts the
 * monitor. ExecuteProcess registers a ProcessInfo, queues the process object to the monitor and
 * polls until the entry is gone, has failed or has finished. DoWork runs one item for a process
 * object and moves it on to the next item. SaveSettings and LoadSettings convert between the
 * in-memory items, parameters and paths and their stored base forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Linq;
using System.Xml.Serialization;
using IXRARIX.Common.ProcessDiagram;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Server;
using System.Text;
using IXRARIX.Common;
using System.Collections.Concurrent;
using BusinessDiagramModel.ServerLibrary;
using RaldaVia.Common.Logging;
using System.Xml;
using System.IO;
using GEst.Expression;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// Коллекция процессов диаграммы процесса IES
    /// представлена как словарь соответствия идентификатора процесса информации о процессе
    /// </summary>
    internal partial class ComponentsDiagram : DiagramTable<Guid, ProcessInfo>
    {
        /// <summary>
        /// The shared instance. The constructor sets it, and Current creates it on first access
        /// when it is still null.
        /// </summary>
        static ComponentsDiagram current;
        /// <summary>
        /// Read from the "SettingsID" parameter in Initialize. LoadSettings and SaveSettings throw
        /// while it is null or Guid.Empty.
        /// </summary>
        Guid? settingsID;
        /// <summary>
        /// Filled by Initialize from the server connection and compared there with clientVersion.
        /// </summary>
        Version serverVersion;
        /// <summary>
        /// True when USE_PROCESS_DIAGRAM in the first company settings row is nonzero. Only then
        /// does Initialize set up the connection and the monitor.
        /// </summary>
        bool isUsingDiagram;
        /// <summary>
        /// Cache for DiagrammRoutingKey. Once set, even to string.Empty, the settings are not read
        /// again.
        /// </summary>
        string diagrammRoutingKey;
        public delegate void ProcessEnteredHandler(object sender, ProcessItemEventArgs e);

        public event ProcessEnteredHandler ProcessMoved;

        /// <summary>
        /// Goes through Current, so the first read may construct the shared instance.
        /// </summary>
        public static Version ClientVersion => Current.clientVersion;

        public static Version ServerVersion => Current.serverVersion;

        /// <summary>
        /// Initialize sets this to null and assigns it only after the server version check has
        /// passed. If setup fails before that point, it stays null.
        /// </summary>
        public BusinessMonitor Thread => thread;

        public static Encoding SettingsEncoding => Encoding.UTF8;

        string DiagrammRoutingKey
        {
            get
            {
                // Computed lazily on first access. A null or empty ROUTING_KEY gives string.Empty,
                // and any other value is trimmed, so " key " becomes "key".
                if (diagrammRoutingKey == null)
                {
                    // Indexing with [0] requires at least one row in the company settings holder.
                    var config = ((DiagramTable<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetItems()[0];
                    diagrammRoutingKey = string.IsNullOrEmpty(config.Value.ROUTING_KEY) ? string.Empty : config.Value.ROUTING_KEY.Trim();
                }
                return diagrammRoutingKey;
            }
        }

        protected virtual void OnProcessMoved(ProcessItemEventArgs e)
        {
            // With no subscribers the event is null, and the call is skipped.
            if (ProcessMoved != null)
            {
                ProcessMoved(this, e);
            }
        }

        #region Сериализация
        /// <summary>
        /// Items keyed by their ID and filled through AddProcessItem. Dictionary.Add throws if the
        /// same ID is added twice.
        /// </summary>
        private readonly Dictionary<Guid, ProcessItem> processItems = new Dictionary<Guid, ProcessItem>();

        /// <summary>
		/// Потоки обработки счетов
		/// </summary>
        private readonly Dictionary<int, ProcessInfo> runningThreads = new Dictionary<int, ProcessInfo>();

        /// <summary>
		/// Регистрация типов элементов диаграммы для загрузки из БД
		/// </summary>
        private readonly Dictionary<Type, string> types = new Dictionary<Type, string>();

        /// <summary>
		/// Хранимые экземпляры ProcessItem: эталоны
		/// </summary>
        private readonly Dictionary<Type, ProcessItem> type_items_etalon = new Dictionary<Type, ProcessItem>();

        /// <summary>
        /// All paths in the order they were added. AddProcessItemPath also attaches each one to its
        /// begin item.
        /// </summary>
        private readonly List<ProcessItemPath> _paths = new List<ProcessItemPath>();

        private readonly object lock_obj = new object();

        private readonly List<System.Threading.Thread> threads = new List<System.Threading.Thread>();

        private readonly Version clientVersion = new Version("1.0.9.1");

        /// <summary>
        /// Emptied by Cleanup.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, byte> ackedIDs = new ConcurrentDictionary<Guid, byte>();

        /// <summary>
        /// GetProcessItem and GetProcessInfo take it for reading, and AddThreadInfo and
        /// RemoveThreadInfo take it for writing. The ProcessInfo table uses the base Lock/Unlock
        /// instead.
        /// </summary>
        protected readonly ReaderWriterLock rwl = new ReaderWriterLock();
		#endregion Сериализация

        #region Конструкторы

        /// <summary>
        /// The constructor assigns current first. RegisterDiagrammTypes goes through Current, so
        /// the types are registered on this instance instead of causing a second instance to be
        /// built.
        /// </summary>
        public ComponentsDiagram()
        {
            current = this;
            LoadFromRegistry("");
            RegisterDiagrammTypes();
            innerHashtable = new Dictionary<Guid, ProcessInfo>();
        }

        /// <summary>
        /// After the base reset, the process table is replaced with an empty one.
        /// </summary>
        protected override void ResetState()
        {
            base.ResetState();
            innerHashtable = new Dictionary<Guid, ProcessInfo>();
        }

        /// <summary>
        /// Регистрация типов элемнтов диаграммы
        /// </summary>
        private static void RegisterDiagrammTypes()
        {
            // Each call builds a template instance of the type. A type whose construction fails is
            // only logged and stays unregistered, so AddProcessItem and ProcessItemFrom will later
            // reject or fail to find it.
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

        /// <summary>
        /// Зарегистророванные типы элементов диаграммы
        /// </summary>
        public Dictionary<Type, string> RegistredTypes => types;

        /// <summary>
        /// Элементы диаграммы
        /// </summary>
        public Dictionary<Guid, ProcessItem> ProcessItems => processItems;

        /// <summary>
        /// Переходы между элементами диаграммы
        /// </summary>
        public List<ProcessItemPath> ProcessItemPaths => _paths;

        /// <summary>
        /// Start-элемент диаграммы процесса
        /// </summary>
        public Guid StartID => processItems.First(x => x.Value is StartProcessItem).Value.ID;
        #endregion Конструкторы

        #region Методы доступа
        /// <summary>
        /// Статический объект
        /// </summary>
        public static ComponentsDiagram Current => current = (current ?? new ComponentsDiagram());

        /// <summary>
        /// Выдать эталонный элемент для типа
        /// </summary>
        public ProcessItem GetEtalonItem(Type type)
        {
            // Returns null for a type that was never registered or whose registration failed.
            type_items_etalon.TryGetValue(type, out ProcessItem item);
            return item;
        }

		#region Загрузка и сохранение Диаграммы из\в БД
        
		/// <summary>
		/// Создание параметра элемента при загрузке диаграммы
		/// </summary>
		/// <param name="processItem"></param>
		/// <param name="baseParameter"></param>
		/// <returns></returns>
	    private static ProcessItemParameter ProcessItemParameterFrom(ProcessItem processItem, BaseProcessItemParameter baseParameter)
        {

	        // Turns a stored parameter into a runtime one. ParameterType holds the
	        // assembly-qualified name written by SaveSettings, and Type.GetType returns null for a
	        // name it cannot resolve.
	        ProcessItemParameter parameter = new ProcessItemParameter
	        {
		        Name = baseParameter.Name, 
		        Description = baseParameter.Description, 
		        Type = Type.GetType(baseParameter.ParameterType)
	        };

	        ProcessItemParameter _result = parameter;

            // A null Expression leaves Value unset. Otherwise the text is decoded by type: types
            // implementing IDictionary are read from XML, Lexem types are parsed, and any other
            // type goes through Convert.ChangeType, so "5" with Int32 gives 5.
            if (baseParameter.Expression != null)
            {
                if (_result.Type.GetInterface("IDictionary") != null)
                {
                    // The dictionary is created empty and then filled by its own
                    // IXmlSerializable.ReadXml from the stored XML text, which is given to
                    // XmlReader as UTF-16 bytes.
                    _result.Value = Activator.CreateInstance(_result.Type);
                    using (var md = new MemoryStream(Encoding.Unicode.GetBytes(baseParameter.Expression)))
                    using (var xml = System.Xml.XmlReader.Create(md))
                        ((IXmlSerializable)_result.Value).ReadXml(xml);
                }
                else if (_result.Type == typeof(Lexem) || _result.Type.IsSubclassOf(typeof(Lexem)))
                {
                    // An empty expression for a Lexem parameter leaves Value unset instead of
                    // parsing an empty string.
                    if (!string.IsNullOrEmpty(baseParameter.Expression))
                    {
                        _result.Value = (Lexem)Lexem.Parse(baseParameter.Expression);
                    }
                }
                else
                {
                    _result.Value = Convert.ChangeType(baseParameter.Expression, _result.Type);
                }
            }
            // If the new item already has a parameter with the same name, it supplies Description
            // and Type wherever the stored values are null. Values that were stored take priority.
            if (
                processItem.Parameters.TryGetValue(parameter.Name, out var defaultParameter)
               )
            {
                if (_result.Description == null)
                {
                    _result.Description = defaultParameter.Description;
                }
                if (_result.Type == null)
                {
                    _result.Type = defaultParameter.Type;
                }
            }
            return _result;
        }

        /// <summary>
        /// Создание перехода между элементами при загрузке диаграммы
        /// </summary>
        /// <param name="basePath"></param>
        /// <returns></returns>
        private static ProcessItemPath ProcessItemPathFrom(BaseProcessItemPath basePath)
        {
            // Copies the scalar fields as stored. The condition is parsed only when text was
            // saved, so a path without a condition keeps Condition null.
            ProcessItemPath path = new ProcessItemPath
            {
                PathID =  basePath.PathID,
                Additional = basePath.Additional,
                ErrorCount = basePath.ErrorCount,
                LogicalNot = basePath.LogicalNot,
                MaxErrorCount = basePath.MaxErrorCount
            };

            if (basePath.Condition != null)
            {
                path.Condition = (Lexem)Lexem.Parse(basePath.Condition);
            }

            // Both ends are looked up by ID in Current.ProcessItems, and First throws if either is
            // missing. For this reason LoadSettings adds all items before any path.
            ProcessItem __item_from = Current.ProcessItems.First(x => x.Key.Equals(basePath.BeginItemID)).Value;
            ProcessItem __item_to = Current.ProcessItems.First(x => x.Key.Equals(basePath.EndItemID)).Value;
            path.BeginItem = __item_from;
            path.EndItem = __item_to;
            return path;
        }

        /// <summary>
        /// Создание элемента при загрузке диаграммы
        /// </summary>
        /// <param name="baseItem"></param>
        /// <returns></returns>
        private static ProcessItem ProcessItemFrom(BaseProcessItem baseItem)
        {
            // Finds the type by its short class name among the registered types, which matches the
            // TypeName that SaveSettings writes with GetType().Name. First throws when no
            // registered type has that name.
            ProcessItem __item = (ProcessItem)Activator.CreateInstance(Current.RegistredTypes.First(x => x.Key.Name == baseItem.TypeName).Key);

            __item.ID = baseItem.ID;
            __item.Description = baseItem.Description;
            __item.FormX = baseItem.FormX;
            __item.FormY = baseItem.FormY;
            __item.FormWidth = baseItem.FormWidth;
            __item.FormHeigth = baseItem.FormHeight;

            // Each stored parameter is written under its key into the new item's Parameters.
            // Entries that were not stored keep whatever the new instance already held.
            foreach (var parameter in baseItem.BaseProcessItemParameters)
            {
                __item.Parameters[parameter.Key] = ProcessItemParameterFrom(__item, parameter.Value);
            }
            return __item;
        }

        /// <summary>
        /// Requires a non-empty settingsID and a monitor whose connection supplies the last saved
        /// scheme. Items are added to Current before paths, and nothing is cleared first, so
        /// loading the same IDs again makes AddProcessItem throw.
        /// </summary>
        public void LoadSettings()
        {
            if (!settingsID.HasValue)
            {
                throw new Exception("В IESHolders.xml необходимо указывать SettingsID, если Вы используете BusinessClient");
            }
            else if (settingsID.Value.Equals(Guid.Empty))
            {
                throw new Exception("В IESHolders.xml необходимо указывать ненулевой SettingsID, если Вы используете BusinessClient");
            }
            // Initialize calls this only after thread has been assigned.
            DiagramScheme ds = thread.Connection.GetLastVersion();
            foreach (var i in ds.BaseProcessItems)
            {
                Current.AddProcessItem(ProcessItemFrom(i));
            }
            foreach (var i in ds.BaseProcessItemPaths)
            {
                Current.AddProcessItemPath(ProcessItemPathFrom(i));
            }
        }

        public void SaveSettings()
        {
            if(!settingsID.HasValue)
            {
                throw new Exception("В IESHolders.xml необходимо указывать SettingsID, если Вы используете BusinessClient");
            }
            else if (settingsID.Value.Equals(Guid.Empty))
            {
                throw new Exception("В IESHolders.xml необходимо указывать ненулевой SettingsID, если Вы используете BusinessClient");
            }
            // Builds the stored form in the format LoadSettings reads back: short type name for
            // items, and assembly-qualified name for parameter types.
            DiagramScheme scheme = new DiagramScheme();
            foreach (ProcessItem item in this.ProcessItems.Values)
            {
                BaseProcessItem baseItem = new BaseProcessItem
                {
                    ID = item.ID,
                    TypeName = item.GetType().Name,
                    Description = item.Description,
                    FormX = item.FormX,
                    FormY = item.FormY,
                    FormWidth = item.FormWidth,
                    FormHeight = item.FormHeigth
                };

                BaseProcessItem savedItem = baseItem;

                foreach (var parameter in item.Parameters.Values)
                {
                    BaseProcessItemParameter baseParameter = new BaseProcessItemParameter
                    {
                        Name = parameter.Name,
                        ParameterType = parameter.Type.AssemblyQualifiedName,
                        Description = parameter.Description,
                        ParameterID = parameter.ID
                    };

                    BaseProcessItemParameter savedParameter = baseParameter;

                    // A null Value leaves Expression null, and the loader skips decoding for it.
                    if (parameter.Value != null)
                    {
                        // Types implementing IDictionary are written with their own WriteXml. The
                        // text is then loaded into an XmlDocument and only the root element's
                        // OuterXml is kept, which leaves out the XML declaration that XmlWriter
                        // writes first.
                        if (parameter.Type.GetInterface("IDictionary") != null)
                        {
                            using (StringWriter write = new StringWriter())
                            {
                                using (var xml = XmlWriter.Create(write))
                                    ((IXmlSerializable)parameter.Value).WriteXml(xml);
                                XmlDocument xmlParameterDocument = new XmlDocument();
                                xmlParameterDocument.LoadXml(write.ToString());
                                savedParameter.Expression = xmlParameterDocument.DocumentElement.OuterXml;
                            }
                        }
                        else if (parameter.Type == typeof(Lexem) || parameter.Type.IsSubclassOf(typeof(Lexem)))
                        {
                            // Lexem values are stored with Serialize and read back with
                            // Lexem.Parse.
                            savedParameter.Expression = ((Lexem)parameter.Value).Serialize();
                        }
                        else
                        {
                            // Any other value is stored as its ToString text, which the loader
                            // converts back with Convert.ChangeType.
                            savedParameter.Expression = parameter.Value.ToString();
                        }
                    }

                    // Keyed by parameter name, so a later parameter with the same Name replaces an
                    // earlier one.
                    savedItem.BaseProcessItemParameters[savedParameter.Name] = savedParameter;
                }
                scheme.BaseProcessItems.Add(savedItem);
            }

            foreach (ProcessItemPath item in ProcessItemPaths)
            {
                var basePath = new BaseProcessItemPath
                {
                    PathID = item.PathID,
                    BeginItemID = item.BeginItem.ID,
                    EndItemID = item.EndItem.ID,
                    Condition = item.Condition?.GetText(),
                    LogicalNot = item.LogicalNot,
                    Additional = item.Additional,
                    MaxErrorCount = item.MaxErrorCount,
                    ErrorCount = item.ErrorCount
                };

                BaseProcessItemPath __basePath = basePath;
                scheme.BaseProcessItemPaths.Add(__basePath);
            }
            // The whole scheme, with all items and paths, goes to the server in a single call.
            thread.Connection.PutNewVersion(scheme);
        }


		#endregion Загрузка и сохранение Диаграммы из\в БД

        /// <summary>
        /// Adds DIAGRAMM_PROCESS, the process name that ExecuteProcess handles, to the base list.
        /// </summary>
        public override List<ProcessTypeEntry> GetProcessTypeEntries()
        {
            List<ProcessTypeEntry> entries = base.GetProcessTypeEntries();
            entries.Add(new ProcessTypeEntry("DIAGRAMM_PROCESS", (string)null));
            return entries;
        }

        /// <summary>
        /// Declares the holders this one relies on. Initialize and DiagrammRoutingKey read
        /// CompanySettingsHolder.
        /// </summary>
        public override IList<HolderReference> GetHolderReferences()
        {
            IList<HolderReference> references = base.GetHolderReferences();
            references.Add(new HolderReference("IES", "CompanySettingsHolder"));
            references.Add(new HolderReference("IES", "TempFileHolder"));
            references.Add(new HolderReference("IES", "ResetProcessObjectHolder"));
            return references;
        }

		/// <summary>
		/// Регистрация дополнительных типов
		/// </summary>
		/// <param name="type"></param>
		/// <param name="description"></param>
		public void RegisterType(Type type, string description)
        {
            // The instance is created before the type is recorded. A type without a usable
            // parameterless constructor, or one that is not a ProcessItem, throws before it
            // reaches the dictionaries. types.Add also throws for a type already registered, which
            // is caught as well and leaves the first description and template in place.
            try
            {
                ProcessItem etalon_item = (ProcessItem)Activator.CreateInstance(type);

                types.Add(type, description);

                type_items_etalon[type] = etalon_item;

            }
            catch (Exception ex)
            {
                Logger.Debug(string.Format("Не возможно создать экземпляр ProcessItem ({0}) : {1}", type.FullName, ex.ToString()));
            }
        }

        /// <summary>
        /// Добавить элемент в диаграмму
        /// </summary>
        /// <param name="pi"></param>
        public void AddProcessItem(ProcessItem pi)
        {
            // Only exact runtime types that are registered are accepted. A subclass of a
            // registered type is refused unless it was registered itself.
            if (!types.ContainsKey(pi.GetType()))
            {
                throw new ArgumentException("Попытка использования незарегистрированного типа элемента диаграммы!");
            }
            processItems.Add(pi.ID, pi);
        }

        /// <summary>
        /// Добавить связь между элементами диаграммы
        /// </summary>
        /// <param name="path"></param>
        public void AddProcessItemPath(ProcessItemPath path)
        {
            // The path is attached to its begin item first, so that item knows its outgoing path,
            // and then it is added to the global list.
            path.BeginItem.AddPath(path);

            _paths.Add(path);
        }

        /// <summary>
        /// Возвращает элемент диаграммы по его идентификатору
        /// </summary>
        public ProcessItem GetProcessItem(Guid key)
        {
            // An unknown key makes the indexer throw KeyNotFoundException. The finally block still
            // releases the reader lock.
            try
            {
                rwl.AcquireReaderLock(Timeout.Infinite);
                return processItems[key];
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

		#endregion Методы доступа
		/// <summary>
		/// Any failure from here on, including a bad SettingsID, a missing ServerPath or a too-old
		/// server, is logged at Error level and swallowed, so the holder stays up without a
		/// monitor.
		/// </summary>
		protected override void Initialize(Dictionary<string, object> data)
		{
			base.Initialize(data);
			var config = ((DiagramTable<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetItems()[0];

			isUsingDiagram = config.Value.USE_PROCESS_DIAGRAM.GetInt() != 0;
			if (isUsingDiagram)
			{
				try
				{
					// new Guid throws FormatException for text that is not a GUID, and the catch
					// below handles it.
					settingsID = new Guid(Current.GetParameter("SettingsID"));
					string serverPath = Current.GetParameter("ServerPath");
					if (string.IsNullOrEmpty(serverPath))
					{
						throw new Exception("Для работы через BusinessMonitor необходимо указать \"Путь до сервера BusinessDiagram\" (параметр ServerPath)");
					}
					thread = null;
                    // The connection is bound to the shared instance.
                    var connection = new ServerConnection(serverPath, settingsID.Value, Current);
					// Получение текущей версии сервера и версии клиента и проверка, что версия сервера >= версии клиента
					serverVersion = connection.GetServerVersion();
					Logger.Debug(string.Format("Версия сервера: {0}", serverVersion));
                    Logger.Debug(string.Format("Версия клиента: {0}", clientVersion));
                    // A server that reports no version is treated as unreachable.
                    if (serverVersion == null)
					{
						throw new Exception("Не удалось получить версию сервера");
					}
					else if (serverVersion < clientVersion)
					{
						throw new Exception(string.Format("Версия сервера меньше версии клиента: {0} < {1}. Обновитесь до версии {2}", serverVersion, clientVersion, clientVersion));
					}
					// The order matters: the monitor must exist before LoadSettings reads the
					// scheme through its connection, and the diagram is loaded before the
					// connection is opened and the monitor thread starts.
					thread = new BusinessMonitor(connection);
					LoadSettings();
					thread.Connection.Connect();
					thread.StartThread();
				}
				catch (Exception e)
				{
					Logger.Write(string.Format("Не удалось подключиться к BusinessDiagram:\n{0}", e), "BusinessClient", LogLevel.Error);
				}
            }
		}

		/// <summary>
		/// The null-conditional calls let cleanup run even when the monitor was never created.
		/// </summary>
		protected override void Cleanup()
		{
			ClearCache();
			ackedIDs.Clear();
            thread?.Cache.Clear();
			thread?.Imports.Reset();
		}
        #region Обработка записи диаграммы процессов

        /// <summary>
        /// Returns a new context built by calling RegistryPath with the object's Information as
        /// both source arguments, so pc itself is not changed.
        /// </summary>
        private static DiagramContext getNormilizedPc(ProcessObject po, DiagramContext pc)
        {
            DiagramContext result = new DiagramContext();
            result.RegistryPath(po.Object.Information, po.Object.Information, pc, false);
            return result;
        }

        /// <summary>
        /// Runs one diagram item for a process object on the calling thread. It always returns
        /// true, and failures are recorded on the ProcessInfo so that the ExecuteProcess loop sees
        /// them. PROCESS_STATUSESHolder.Hold stays set for the whole call and is cleared in
        /// finally.
        /// </summary>
        public bool DoWork(ProcessObject po)
        {
            PROCESS_STATUSESHolder.Hold = true;
            ProcessInfo pi = null;
            try
            {
                // A fresh object starts at the start item. If its context has no ProcessID either,
                // it takes the same ID, so both become StartID.
                if (po.CurrentProcessItemID == Guid.Empty)
                {
                    po.CurrentProcessItemID = Current.StartID;
                }
                if (po.Object.Context.ProcessID == Guid.Empty)
                {
                    po.Object.Context.ProcessID = po.CurrentProcessItemID;
                }
                // An object whose process is not in the table is logged and skipped.
                if (!Current.TryGetValue(po.Object.Context.ProcessID, out pi))
                {
                    Logger.Write(string.Format("{0}: [DoWork] ProcessInfo не найден.", po), GetType().Name, LogLevel.Info);
                    return true;
                }
                pi.last_process_object = po;
                // Records this thread's ProcessInfo so that SetProcesStatus, when called during
                // Execute on the same thread, can find it. The finally block removes it.
                Current.AddThreadInfo(pi);
                ProcessItem process_item = Current.GetProcessItem(po.CurrentProcessItemID);
                // When RegisterDiagramDo refuses the pair, it is logged as a duplicate and not
                // executed.
                if (!thread.RegisterDiagramDo(po, process_item))
                {
                    Logger.Write(string.Format("Найден дубль {0}: {1} пропущен.", po, process_item), GetType().Name, LogLevel.Info);
                    return true;
                }
                Logger.Debug(string.Format("Запуск процесса {0} для {1}", process_item, po));
                process_item.Execute(pi, po);
                // The object only moves on when the item reported no error and the holder is still
                // running. The context is built from the required context merged with Information
                // plus the object's parameters, and GetNextItem picks the next item.
                if (!pi.IsError && Status.State == HolderState.Running)
                {
                    DiagramContext information = po.Object.GetContext(new DiagramRequiredContext());
                    information = PackagedParameter.Merge(po.Object.Information, information);
                    information.Add(po.Parameters);
                    information = po.GetNextItem(information);
                    // The object gets a clone, so the context passed to AddProcessObjectHolder and
                    // Refresh is a separate instance from the one stored on the object.
                    DiagramContext new_information = (DiagramContext)information.Clone();
                    po.SetInformation(new_information);
                    AddProcessObjectHolder.Add(po.Object, information);
                    SortingProgressCacheHolder.ReshetProgress(po.Object, false, true);
                    po.Object = EntityQueries.Refresh<PROCESS_OBJECT>(po.Object, information, (ExpressionContext)null);
                    thread.PutFilesToRabbitMQ(po);
                }
             }
            catch (Exception e)
            {
                // Storing the exception lets ExecuteProcess find it while polling, remove the
                // process and rethrow it.
                Logger.Write(string.Format("Ошибка в диаграмме процессов на этапе {0}, {1}: {2}", po.CurrentDiagramProcess, po, e), GetType().Name, LogLevel.Error);
                if (pi != null)
                {
                    pi.Exception = e;
                    pi.IsError = true;
                }
            }
            finally
            {
                Current.RemoveThreadInfo();
                // Here the process is removed only when it was flagged as failed without an
                // exception. Failures that carry an exception are left for the ExecuteProcess loop
                // to remove and report.
                if (pi != null && pi.IsError && pi.Exception == null)
                {
                    Current.RemoveProcess(po.Object.Context.ProcessID);
                }
                PROCESS_STATUSESHolder.Hold = false;
            }

            return true;
        }

        /// <summary>
        /// Looks up the ProcessInfo registered for the calling thread. Nothing happens when the
        /// thread is not inside DoWork or when FinalResultObject is null.
        /// </summary>
        public void SetProcesStatus(int percent, string status)
        {
            var pi = GetProcessInfo(System.Threading.Thread.CurrentThread.ManagedThreadId);
            if (pi != null && pi.FinalResultObject != null)
            {
                PROCESS_STATUSESHolder.TryPut(PROCESS_STATUSESHolder.GetCode(pi.FinalResultObject), status, percent);
            }
        }

        /// <summary>
        /// TRY_LOAD_PROCESS just reports success. Any name other than DIAGRAMM_PROCESS is ignored
        /// without a result.
        /// </summary>
        public override void ExecuteProcess(Process process, ProcessOutput processOutput)
        {
            string type = process.Name;
            if (type.Equals("TRY_LOAD_PROCESS"))
            {
				processOutput.SetResult(process, true);
				return;
            }
            else if (type != "DIAGRAMM_PROCESS")
            {
                return;
            }
            ProcessObject processObject = new ProcessObject();
            PROCESS_OBJECT entity = (PROCESS_OBJECT)process.ProcessObject;
            processObject.Object = entity;

            // The stored Information is merged with the required context, and GetNextItem decides
            // which item the object is at.
            DiagramContext info = PackagedParameter.Merge(entity.Information, entity.GetContext(new DiagramRequiredContext()));
            info = processObject.GetNextItem(info);
            processObject.SetInformation(info);
            processObject.ProcessID = process.ID;
            try
            {
                // On a first run the object starts at the start item, and the root context's
                // ProcessID is set to that item's ID.
                if (processObject.CurrentProcessItemID == Guid.Empty)
                {
                    processObject.CurrentProcessItemID = Current.StartID;
                    processObject.Object.RootContext.ProcessID = processObject.CurrentProcessItemID;
                }

                // A new ProcessInfo is registered only when none exists for this ProcessID, so a
                // repeated run reuses the existing entry.
                if (!ContainsKey(entity.Context.ProcessID))
                {
                    ComponentsDiagram diagram = this;
                    var _pi = new ProcessInfo();
                    _pi.SetRunProcess(process);
                    _pi.SetRunProcessOutput(processOutput);
                    _pi.last_process_object = processObject;
                    _pi.IsError = false;
                    diagram.AddNewProcess(_pi);
                }

                thread.PutNewFileOnProccess(processObject);

                Logger.Write(string.Format("Запущен процесс обработки объекта {0}", processObject), GetType().Name, LogLevel.Info);
                // Polls every 100 ms while the holder runs. A missing entry ends the wait. An
                // error removes the process and rethrows when there is an exception. A finished
                // operation clears the run process and stops. If the holder stops, the loop simply
                // ends.
                while (Status.State == HolderState.Running)
                {
                    if (!TryGetValue(entity.Context.ProcessID, out var pi))
                    {
                        break;
                    }
                    if (pi.IsError)
                    {
                        Current.RemoveProcess(entity.Context.ProcessID);
                        if (pi.Exception == null)
                        {
                            break;
                        }
                        // RemoveProcess runs before this throw, so the catch below finds no entry
                        // and does not remove it a second time.
                        throw new Exception("Ошибка обработки!", pi.Exception);
                    }
                    else if (pi.IsProcessOperationFinished)
                    {
                        pi.SetRunProcess(null);
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure removes a remaining entry and is rethrown wrapped in a message that
                // names the object and its current stage.
                if (ContainsKey(entity.Context.ProcessID))
                {
                    Current.RemoveProcess(entity.Context.ProcessID);
                }
                string msg = string.Format("Ошибка обработки объекта {0} диаграммы на стадии {1}", processObject, processObject.CurrentDiagramProcess);
                Logger.Debug(string.Format("{0}: {1}", msg, e));
                throw new Exception(msg, e);
            }
        }

		/// <summary>
		/// Добавление ProcessInfo
		/// </summary>
		/// <param name="info"></param>
		public void AddNewProcess(ProcessInfo info)
        {
            // Takes the base lock. Assigning by index replaces any existing entry with the same
            // ProcessID.
            try
            {
                Lock();
                Logger.Write(string.Format("AddNewProcess({0})", info.Result.Object.Context.ProcessID), GetType().Name, LogLevel.Info);
                innerHashtable[info.Result.Object.Context.ProcessID] = info;
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Under the base lock, removes the entry locally, where a missing ID is ignored by Remove,
        /// and reports the removal over the monitor's connection.
        /// </summary>
        public void RemoveProcess(Guid id)
        {
            try
            {
                Lock();
                Logger.Write(string.Format("RemoveProcess({0})", id), GetType().Name, LogLevel.Info);
                innerHashtable.Remove(id);
                thread.Connection.RemoveProcess(id);
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Keyed by managed thread ID. A later call on the same thread overwrites the earlier
        /// entry.
        /// </summary>
        public void AddThreadInfo(ProcessInfo info)
        {
            try
            {
                rwl.AcquireWriterLock(Timeout.Infinite);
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
                rwl.AcquireWriterLock(Timeout.Infinite);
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
        /// Returns null when no ProcessInfo is registered for the thread.
        /// </summary>
        private ProcessInfo GetProcessInfo(int threadID)
        {
            try
            {
                rwl.AcquireReaderLock(Timeout.Infinite);
                if (runningThreads.TryGetValue(threadID, out var pi))
                {
                    return pi;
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
		/// Загрузка процесс-объекта из диаграммы
		/// </summary>
		/// <param name="meta"></param>
		/// <returns></returns>
		public static ProcessObject GetProcessObject(FileMetadata meta)
        {
            // Builds the record that ProcessObject.Load expects under the keys Object, ProcessID
            // and ProcessItemID.
            IDictionary<string, object> _record = new Dictionary<string, object>();
            _record["Object"] = meta.Object;
            _record["ProcessID"] = meta.ProcessID;
            _record["ProcessItemID"] = meta.ProcessItemID;

            ProcessObject po = new ProcessObject();
            po.Load(_record);
            PROCESS_IMPORT_OBJECT process_import_object = po.Object as PROCESS_IMPORT_OBJECT;
            // Import objects also get the last processed file name and file list from the
            // metadata.
            if (process_import_object != null)
            {
                process_import_object.IMPORTED_FILENAME.Value = meta.LastProcessedFileName;
                process_import_object.IMPORTED_FILENAMES.Value = meta.LastProcessedFiles;
            }
            // Empty PackedInformation gives an empty context. Otherwise the JSON is deserialized
            // into one.
            po.SetInformation(string.IsNullOrEmpty(meta.PackedInformation) ? new DiagramContext() : new DiagramContext(SerializeHelper.ObjectFromJsonString(meta.PackedInformation)));
            return po;
        }

        public static readonly IsolationLevel isolationLevel = IsolationLevel.Snapshot;
        #endregion Обработка записи диаграммы процессов
    }
}
