/*
 * Runs business process objects through a diagram of process items whose scheme is held by a
 * remote diagram server. On initialization the singleton connects a DiagramServerClient, checks
 * the server version, loads items and paths from the server scheme and starts a BusinessMonitor
 * worker; in WebSocket mode the worker's loop listens for server messages and dispatches them to
 * DoWork, Start, Continue or reset handling. RunProcess registers a ProcessInfo per object GUID,
 * asks the server to move the object on, then polls that ProcessInfo until it finishes, fails or
 * disappears, while DoWork, run on a pool task per Execute message, updates the same ProcessInfo.
 * When a monitor exists, shutdown writes the diagram to a local XML file and uploads it before
 * closing the monitor.
 */
using System;
using System.Data;

using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.WebSockets;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;
using System.Threading.Tasks;

using BusinessDiagramModel.ServerLibrary;
using Microsoft.AspNetCore.SignalR.Client;

using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Tools;

using GEst.Expression;

using IXRARIX.Entities;

using IXRARIX.Common.ProcessDiagram;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// Обработчик процессов диаграммы
    /// </summary>
    internal partial class ComponentsDiagram : KeyedStoreBase<Guid, ProcessInfo>
    {
        private static IsolationLevel isolationLevel = IsolationLevel.Snapshot;

        /// <summary>
        /// Items keyed by their ID; AddProcessItem uses Dictionary.Add, so a second item with the
        /// same ID throws ArgumentException. GetProcessItem reads it under the rwl reader lock.
        /// </summary>
        private Dictionary<Guid, ProcessItem> processItems = new Dictionary<Guid, ProcessItem>();
        /// <summary>
        /// Maps a managed thread ID to the ProcessInfo that thread is working on inside DoWork, so
        /// SetProcesStatus can find the process from the current thread alone; guarded by rwl.
        /// </summary>
        private Dictionary<int, ProcessInfo> runningThreads = new Dictionary<int, ProcessInfo>();
        /// <summary>
        /// Registered ProcessItem types with their descriptions; AddProcessItem refuses any item
        /// whose exact runtime type is missing here, and ProcessItemFrom picks the type by matching
        /// its short Name against these keys.
        /// </summary>
        private Dictionary<Type, string> types = new Dictionary<Type, string>();
        /// <summary>
        /// One instance per registered type, created during RegisterType and handed out by
        /// GetEtalonItem.
        /// </summary>
        private Dictionary<Type, ProcessItem> type_items_etalon = new Dictionary<Type, ProcessItem>();
        /// <summary>
        /// Paths in the order they were added; SaveSettings writes them in this list's order.
        /// </summary>
        private List<ProcessItemPath> _paths = new List<ProcessItemPath>();
        private object lock_obj = new object();
        private List<System.Threading.Thread> threads = new List<System.Threading.Thread>();
        /// <summary>
        /// Lowest server version this client accepts: InitializeFromData aborts the connection when
        /// the server reports a version that compares lower.
        /// </summary>
        private System.Version clientVersion = new System.Version("1.0.9.0");
        /// <summary>
        /// IDs of Complete, Reset and Restart messages already handled; Listen skips any incoming
        /// message whose ID is a key here. Only the keys matter, the byte value is always 0.
        /// Shutdown clears it.
        /// </summary>
        private ConcurrentDictionary<Guid, byte> ackedIDs = new ConcurrentDictionary<Guid, byte>();
        /// <summary>
        /// Guards runningThreads for all access and processItems for reads in GetProcessItem.
        /// </summary>
        private ReaderWriterLock rwl = new ReaderWriterLock();

        /// <summary>
        /// Both static accessors go through Current, so reading them creates the singleton if it
        /// does not exist yet.
        /// </summary>
        public static System.Version ClientVersion => Current.clientVersion;
        public static System.Version ServerVersion => Current.serverVersion;

        /// <summary>
        /// The monitor is assigned in InitializeFromData only after the version check passes;
        /// before that, or when connecting failed earlier, it stays null.
        /// </summary>
        public BusinessMonitor Thread
        {
            get
            {
                return thread;
            }
        }

        public static Encoding SettingsEncoding => Encoding.Default;
        /// <summary>
        /// Read lazily from the first company settings entry; a null or empty setting becomes
        /// String.Empty, so after the first read the field is never null and the settings are not
        /// consulted again.
        /// </summary>
        private string DiagrammRoutingKey
        {
            get
            {
                if (diagrammRoutingKey == null)
                {
                    var companySetting = CompanySettingsHolder.CurrentHolder.AllEntities()[0];
                    diagrammRoutingKey = String.IsNullOrEmpty(companySetting.Value.DIAGRAM_ROUTING_KEY) ? String.Empty : companySetting.Value.DIAGRAM_ROUTING_KEY;
                }

                return diagrammRoutingKey;
            }
        }

        /// <summary>
        /// Событие перемещения процесса
        /// </summary>
        public event ProcessEnteredHandler ProcessMoved;

        /// <summary>
        /// Метод вызова обработчика события ProcessMoved
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnProcessMoved(ProcessItemEventArgs e)
        {
            // Handlers run synchronously on the caller's thread, which for ProcessEntered and
            // ProcessOut messages is the Listen loop, so a slow handler delays reading the next
            // message.
            if (ProcessMoved != null)
            {
                ProcessMoved(this, e);
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public ComponentsDiagram()
        {
            // The singleton must be set before RegisterDiagrammTypes runs, because that method
            // goes through Current; without this assignment the Current getter would see null and
            // construct another ComponentsDiagram, which would recurse again.
            current = this;


            Description = "Диаграмма процессов";
            RegisterDiagrammTypes();
            // The ProcessInfo store is keyed by the process object's GUID; AddNewProcess and
            // RemoveProcess change it under a lock on this instance.
            innerHashtable = new Dictionary<Guid, ProcessInfo>();
        }

        /// <summary>
        /// Метод инициализации
        /// </summary>
        protected override void ResetState()
        {
            base.ResetState();
            // Replacing the dictionary drops every tracked ProcessInfo, so a RunProcess still
            // polling for its object will find nothing and end its loop.
            innerHashtable = new Dictionary<Guid, ProcessInfo>();
        }

        /// <summary>
        /// Метод выполняемый при запуске для дополнительной регистрации типов ProcessItem
        /// </summary>
        private static void RegisterDiagrammTypes()
        {
            // Each call creates an etalon instance of the type; a type whose constructor throws,
            // or one registered twice (Dictionary.Add throws), is only logged, and for a duplicate
            // the first description and etalon are kept.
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

        #region свойства
        /// <summary>
        ///  Хранилище для зарегистрированных элементов диаграммы
        /// </summary>
        public Dictionary<Type, string> RegistredTypes => types;

        /// <summary>
        /// Хранилище для элементов диаграммы
        /// </summary>
        public Dictionary<Guid, ProcessItem> ProcessItems => processItems;

        /// <summary>
        /// Хранилище для переходов диаграммы
        /// </summary>
        public List<ProcessItemPath> ProcessItemPaths => _paths;

        /// <summary>
        /// Возвращает id элемента диаграммы с которого начинается диаграмма
        /// </summary>
        public Guid StartID
        {
            get
            {
                // Takes the first StartProcessItem found; Enumerable.First throws
                // InvalidOperationException when the diagram has none, so StartID must not be read
                // before LoadSettings has filled processItems.
                return (processItems.First(x => x.Value is StartProcessItem)).Value.ID;
            }
        }

        /// <summary>
        /// Возвращает текущий экземпляр диаграммы
        /// </summary>
        public static ComponentsDiagram Current
        {
            get
            {
                // Created on first access; the constructor itself assigns current, so the
                // assignment here stores the same instance.
                if (current == null)
                {
                    current = new ComponentsDiagram();
                }

                return current;
            }
        }
        #endregion

        #region публичные методы
        /// <summary>
        /// Возвращает эталонный элемент диаграммы с определенным типом
        /// </summary>
        /// <param name="type"> тип элемента диаграммы</param>
        /// <returns> эталонный экземпляр элемента диаграммы</returns>
        public ProcessItem GetEtalonItem(Type type)
        {
            // Returns null for a type that was never registered or whose registration failed,
            // because TryGetValue leaves the out value at its default.
            ProcessItem etelon;
            type_items_etalon.TryGetValue(type, out etelon);
            return etelon;
        }

        /// <summary>
        /// Builds a runtime parameter from the server description. A null ParameterValue leaves
        /// Value unset; otherwise the value is decoded by BaseType: non-generic IDictionary types
        /// are created empty and filled through IXmlSerializable.ReadXml from the UTF-8 XML text,
        /// Lexem types through AsLexem, anything else through ExpressionConverter. Finally
        /// ValueType and ValueUnloader are taken from the parameter of the same name already on
        /// processItem when the new one lacks them; in ProcessItemFrom that is the default
        /// parameter of the freshly created item.
        /// </summary>
        static ProcessItemParameter ProcessItemParameterFrom(ProcessItem processItem, BusinessDiagramModel.ServerLibrary.BaseProcessItemParameter baseParameter)
        {
            var newParameter = new ProcessItemParameter
            {
                Name = baseParameter.Name,
                Description = baseParameter.Description,
                BaseType = BaseTypesServices.ObtainByName(baseParameter.TypeStr)
            };


            if (baseParameter.ParameterValue != null)
            {
                // Type.GetInterface with a plain name matches the non-generic IDictionary only,
                // not IDictionary`2; the cast below throws InvalidCastException if such a type
                // does not also implement IXmlSerializable. SaveSettings writes values of this
                // kind inline with WriteXml, which is what this branch reads back.
                if (newParameter.BaseType.GetInterface("IDictionary") != null)
                {
                    newParameter.Value = newParameter.BaseType.Create();
                    using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(baseParameter.ParameterValue)))
                    using (var xr = XmlSerializeHelpers.XmlReaderWithConfigure(stream))
                    {
                        ((IXmlSerializable)newParameter.Value).ReadXml(xr);
                    }
                }
                else
                {
                    if ((newParameter.BaseType == typeof(GEst.Expression.Lexem)) ||
                        newParameter.BaseType.IsSubclassOf(typeof(GEst.Expression.Lexem)))
                    {
                        // Если это Lexem, и закодирован как base64, то ExpressionConverter не обрабатывает
                        if (!string.IsNullOrEmpty(baseParameter.ParameterValue))
                        {
                            newParameter.Value = baseParameter.ParameterValue.AsLexem();
                        }
                    }
                    else
                    {
                        newParameter.Value = ExpressionConverter.Convert(baseParameter.ParameterValue, newParameter.BaseType);
                    }
                }
            }
            // Runs whether or not a value was decoded, so a parameter without a value still
            // inherits the item's ValueType and ValueUnloader.
            if (processItem.Parameters.TryGetValue(newParameter.Name, out var copyFromParameter))
            {
                if (newParameter.ValueType == null)
                {
                    newParameter.ValueType = copyFromParameter.ValueType;
                }
                if (newParameter.ValueUnloader == null)
                {
                    newParameter.ValueUnloader = copyFromParameter.ValueUnloader;
                }

            }
            return newParameter;
        }

        /// <summary>
        /// Converts a server path; the optional condition is parsed from XmlData as a Lexem. Both
        /// endpoints are looked up in Current.ProcessItems with First, so every item must be added
        /// before its paths, and an unknown FromID or ToID throws InvalidOperationException.
        /// </summary>
        static ProcessItemPath ProcessItemPathFrom(BusinessDiagramModel.ServerLibrary.BaseProcessItemPath basePath)
        {
            var path = new ProcessItemPath
            {
                ID = basePath.ID,
                IsMajor = basePath.IsMajor
            };

            path.OrientationFrom = basePath.OrientationFrom;
            path.OrientationTo = basePath.OrientationTo;
            path.Priority = basePath.Priority;


            if (basePath.XmlData != null)
            {
                path.Condition = basePath.XmlData.AsLexem();
            }


            path.ProcessItemFrom = Current.ProcessItems.First(x => x.Key == basePath.FromID).Value;
            path.ProcessItemTo = Current.ProcessItems.First(x => x.Key == basePath.ToID).Value;

            return path;
        }

        /// <summary>
        /// The concrete type is the first registered type whose short Name equals TypeStr; First
        /// throws when none matches, and two registered types sharing a short name would resolve to
        /// whichever is enumerated first. Server parameters then replace the item's default
        /// parameters key by key.
        /// </summary>
        static ProcessItem ProcessItemFrom(BusinessDiagramModel.ServerLibrary.BaseProcessItem baseItem)
        {
            ProcessItem newItem = (ProcessItem)Current.RegistredTypes.First(x => x.Key.Name == baseItem.TypeStr).Key.Create();

            newItem.ID = baseItem.ID;
            newItem.X = baseItem.X;
            newItem.Y = baseItem.Y;
            newItem.height = baseItem.Height;
            newItem.width = baseItem.Width;
            newItem.zIndex = baseItem.ZIndex;

            foreach (var paramerter in baseItem.Parameters)
            {
                newItem.Parameters[paramerter.Key] = ProcessItemParameterFrom(newItem, paramerter.Value);
            }

            return newItem;
        }

        /// <summary>
        /// Запросить схему диаграммы у сервера диаграмм
        /// </summary>
        public void LoadSettings()
        {
            // Requires a non-empty SettingsID; both checks throw before anything is requested from
            // the server.
            if (!settingsID.HasValue)
            {
                throw new Exception("В IESHolders.xml необходимо указывать SettingsID, если Вы используете BusinessClient");
            }
            if (settingsID.Value == Guid.Empty)
            {
                throw new Exception("В IESHolders.xml необходимо указывать ненулевой SettingsID, если Вы используете BusinessClient");
            }

            // Goes through the monitor's client, so thread must already be assigned;
            // InitializeFromData creates it right before calling this method.
            var scheme = thread.Client.GetDiagrammScheme();

            // Items are added before paths because ProcessItemPathFrom resolves path endpoints
            // from the items already stored. Calling LoadSettings a second time without resetting
            // throws on the first duplicate item ID.
            foreach (var bitem in scheme.Items)
            {
                Current.AddProcessItem(ProcessItemFrom(bitem));
            }
            foreach (var bpath in scheme.Paths)
            {
                Current.AddProcessItemPath(ProcessItemPathFrom(bpath));
            }

        }

        /// <summary>
        /// Сохранить конфигурацию диаграммы
        /// </summary>
        public void SaveSettings()
        {
            // Writes the whole diagram to process_diagram.xml and then uploads that file. Sections
            // follow in this order: registered types, process items with their parameters, paths
            // with optional base64 conditions, item geometry, path orientations. Parameter values
            // use the same encoding that ProcessItemParameterFrom reads: IXmlSerializable
            // dictionaries as inline XML, Lexem values as base64 text, and everything else through
            // WriteValue.
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            xmlSettings.IndentChars = "\t";
            xmlSettings.Encoding = Encoding.UTF8;

            string path = RaldaVia.Tools.PathTools.MakeGlobalPath(MainConfig.WorkingPath());
            // The file lands in the directory part of the resolved working path; XmlWriter.Create
            // overwrites an existing file there.
            path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), "process_diagram.xml");
            using (XmlWriter writer = XmlWriter.Create(path, xmlSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("diagramm_info");
                writer.WriteWhitespace("");
                foreach (KeyValuePair<Type, string> type in Current.RegistredTypes)
                {
                    writer.WriteStartElement("type");
                    writer.WriteAttributeString("name", type.Key.Name);
                    writer.WriteAttributeString("fullname", type.Key.FullName);
                    writer.WriteAttributeString("descr", type.Value);
                    writer.WriteEndElement();
                }
                writer.WriteWhitespace("");
                foreach (KeyValuePair<Guid, ProcessItem> item in Current.ProcessItems)
                {
                    writer.WriteStartElement("process_item");
                    writer.WriteAttributeString("id", item.Key.ToString());
                    writer.WriteAttributeString("type", item.Value.GetType().Name);
                    foreach (var p in item.Value.Parameters)
                    {
                        var iep = p.Value;
                        writer.WriteStartElement("param");
                        writer.WriteAttributeString("name", iep.Name);
                        writer.WriteAttributeString("description", iep.Description);
                        writer.WriteAttributeString("type", BaseTypesServices.ToName(iep.BaseType));
                        if (iep.Value != null)
                        {
                            if (iep.Value is System.Collections.IDictionary && iep.Value is IXmlSerializable)
                            {
                                ((IXmlSerializable)iep.Value).WriteXml(writer);
                            }
                            else if (iep.Value is GEst.Expression.Lexem)
                            {
                                writer.WriteString(((GEst.Expression.Lexem)iep.Value).AsBase64());
                            }
                            else
                            {
                                writer.WriteValue(iep.Value);
                            }
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteWhitespace("");
                foreach (var processPath in Current.ProcessItemPaths)
                {
                    writer.WriteStartElement("process_path");
                    writer.WriteAttributeString("id", processPath.ID.ToString());
                    writer.WriteAttributeString("from", processPath.ProcessItemFrom.ID.ToString());
                    // Omitted for a path without a target item, so a reader must treat "to" as
                    // optional.
                    if (processPath.ProcessItemTo != null)
                    {
                        writer.WriteAttributeString("to", processPath.ProcessItemTo.ID.ToString());
                    }
                    writer.WriteAttributeString("priority", processPath.Priority.ToString());
                    // IsMajor is stored under the attribute name "active" as "true" or "false".
                    writer.WriteAttributeString("active", processPath.IsMajor ? "true" : "false");
                    if (processPath.Condition != null)
                    {
                        writer.WriteStartElement("condition");
                        writer.WriteString(processPath.Condition.AsBase64());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteWhitespace("");
                foreach (KeyValuePair<Guid, ProcessItem> item in Current.ProcessItems)
                {
                    writer.WriteStartElement("ui_item_info");
                    writer.WriteAttributeString("process_item_id", item.Key.ToString());
                    writer.WriteAttributeString("x", item.Value.X.ToString());
                    writer.WriteAttributeString("y", item.Value.Y.ToString());
                    writer.WriteAttributeString("width", item.Value.width.ToString());
                    writer.WriteAttributeString("height", item.Value.height.ToString());
                    writer.WriteAttributeString("zindex", item.Value.zIndex.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteWhitespace("");
                foreach (var processPath in Current.ProcessItemPaths)
                {
                    writer.WriteStartElement("ui_path_info");
                    writer.WriteAttributeString("process_path_id", processPath.ID.ToString());
                    writer.WriteAttributeString("orientation_from", processPath.OrientationFrom.ToString());
                    writer.WriteAttributeString("orientation_to", processPath.OrientationTo.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }


            // These checks come after the local file is written, so an invalid SettingsID still
            // leaves process_diagram.xml on disk but nothing is uploaded.
            if (!settingsID.HasValue)
            {
                throw new Exception("В IESHolders.xml необходимо указывать SettingsID, если Вы используете BusinessClient");
            }
            if (settingsID == Guid.Empty)
            {
                throw new Exception("В IESHolders.xml необходимо указывать ненулевой SettingsID, если Вы используете BusinessClient");
            }
            // The whole file is read into memory before being passed to the client.
            using (var ms = new MemoryStream(File.ReadAllBytes(path)))
            {
                thread.Client.SaveDiagrammScheme(ms);
            }
        }


        /// <summary>
        /// Возвращает описания процессов, обрабатываемых диаграммой
        /// </summary>
        /// <returns>Список описаний процессов</returns>
        public override List<ProcessDependency> GetProcessDescriptors()
        {
            // Adds DIAGRAMM_PROCESS to the inherited descriptors; RunProcess handles this process
            // type and TRY_LOAD_PROCESS, and ignores every other.
            var allFactories = base.GetProcessDescriptors();
            allFactories.Add(new ProcessDependency("DIAGRAMM_PROCESS", null));
            return allFactories;
        }

        /// <summary>
        /// Возвращает хранилища, необходимые для работы диаграммы
        /// </summary>
        /// <returns>Список хранилищ</returns>
        public override IList<HolderReference> GetRequiredHolders()
        {
            // Declares the IES holders this component depends on; CompanySettingsHolder is read in
            // InitializeFromData and DiagrammRoutingKey.
            IList<HolderReference> holders = base.GetRequiredHolders();
            holders.Add(new HolderReference("IES", "CompanySettingsHolder"));
            holders.Add(new HolderReference("IES", "TempFileHolder"));
            holders.Add(new HolderReference("IES", "ResetProcessObjectHolder"));
            return holders;
        }
        
        /// <summary>
        /// Регистрация типов ProcessItem
        /// </summary>
        /// <param name="type"> тип</param>
        /// <param name="description"> описание</param>
        public void RegisterType(Type type, string description)
        {
            try
            {
                // The instance is created before anything is stored, so a type that cannot be
                // constructed is left out of both dictionaries.
                ProcessItem newItem = (ProcessItem)type.Create();
                types.Add(type, description);
                type_items_etalon[type] = newItem;
            }
            catch (Exception e)
            {
                ServerLogger.AddLog(string.Format("Не возможно создать экземпляр ProcessItem ({0}) : {1}", type.FullName, e.Message));
            }
        }


        /// <summary>
        /// Добавляет новый элемент в диаграмму
        /// </summary>
        /// <param name="pi">Новый элемент</param>
        public void AddProcessItem(ProcessItem pi)
        {
            // Only the exact runtime type is checked, so a subclass of a registered type is
            // rejected unless it is registered itself.
            if (!types.ContainsKey(pi.GetType()))
            {
                throw new ArgumentException("Попытка использования незарегистрированного типа элемента диаграммы!");
            }

            processItems.Add(pi.ID, pi);
        }

        /// <summary>
        /// добавляет path в диаграмму
        /// </summary>
        /// <param name="path"> Новый элемент</param>
        public void AddProcessItemPath(ProcessItemPath path)
        {
            // The path is attached to its source item's outputs before it is stored;
            // ProcessItemFrom must be set, otherwise this line throws and the path is not added.
            path.ProcessItemFrom.AddOutputPath(path);
            _paths.Add(path);
        }

        /// <summary>
        /// Получить элемент диаграммы по идентификатору
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ProcessItem GetProcessItem(Guid key)
        {
            // The indexer throws KeyNotFoundException for an unknown ID; the reader lock is
            // released in finally whether the lookup succeeds or not.
            try
            {
                rwl.AcquireReaderLock(LockTimeouts.Default);
                return processItems[key];
            }
            finally { rwl.ReleaseReaderLock(); }
        }
        #endregion

        /// <summary>
        /// Выполняется при регистрации класса на главном сервере
        /// </summary>
        /// <param name="data">Данные регистрации</param>
        protected override void InitializeFromData(Dictionary<string, object> data)
        {
            // Connects only when USE_DIAGRAMM in the first company settings entry is true. The
            // steps are SettingsID and ServerPath from the component settings, a new client, the
            // server version check, then monitor creation, LoadSettings, client initialization and
            // monitor start. Any exception is logged and swallowed; if it happens before the
            // monitor is assigned, thread stays null, and if LoadSettings or Initialize fail,
            // thread is set but never started.
            base.InitializeFromData(data);
            KeyValuePair<string, COMPANY_SETTINGS> allEntity = CompanySettingsHolder.CurrentHolder.AllEntities()[0];
            isUsingDiagram = allEntity.Value.USE_DIAGRAMM.AsBool();
            if (isUsingDiagram)
            {
                try
                {
                    settingsID = Helpers.ToGuid(Current.GetValue("SettingsID"));
                    string testServerPath = Current.GetValue("ServerPath");
                    if (String.IsNullOrEmpty(testServerPath))
                    {
                        throw new Exception("Для работы через BusinessMonitor необходимо указать \"Путь до сервера BusinessDiagram\" (параметр ServerPath)");
                    }


                    // Cleared first so that a failed reconnect does not leave an earlier monitor
                    // in place.
                    thread = null;
                    string serverPath = testServerPath;
                    var client = new DiagramServerClient(serverPath, settingsID.Value, Current);
                    serverVersion = client.GetServerVersion();
                    ServerLogger.AddLog($"Версия сервера: {serverVersion}");
                    ServerLogger.AddLog($"Версия клиента: {clientVersion}");
                    if (serverVersion == null)
                    {
                        throw new Exception("Не удалось получить версию сервера");
                    }
                    int compareResult = ((System.IComparable)serverVersion).CompareTo(clientVersion);
                    if (compareResult < 0)
                    {
                        throw new Exception(string.Format("Версия сервера меньше версии клиента: {0} < {1}. Обновитесь до версии {2}", serverVersion, clientVersion, serverVersion));
                    }

                    thread = new BusinessMonitor(client);

                    LoadSettings();
                    thread.Client.Initialize();
                    thread.Start();
                }
                catch (Exception ex)
                {
                    ServerLogger.AddLog($"Не удалось подключиться к BusinessDiagram:\n{ex}", "BusinessClient", LogLevel.ERROR);
                }
            }
        }



        /// <summary>
        /// Unregisters the entered handler and forgets acknowledged message IDs, then, when a
        /// monitor exists, saves and uploads the diagram, waits for Close, and only after Close
        /// returns signals the monitor's CancellationTokenSource.
        /// </summary>
        protected override void Shutdown()
        {
            MainServer.UnregProcessItemEnteredHandler(this);

            ackedIDs.Clear();

            // Without a started monitor there is no diagram to save and nothing to close.
            if (thread != null)
            {
                SaveSettings();
                thread.Close().Wait();
                thread.CancellationTokenSource.Cancel();
            }
        }

        /// <summary>
        /// Returns a new context that ExtractInnerExpessions fills from pc for the object's key;
        /// callers use the returned context, not pc.
        /// </summary>
        private static ProcessRequestContext getNormilizedPc(ProcessObjectHandle po, ProcessRequestContext pc)
        {
            var local = new ProcessRequestContext();
            ExpressionConverter.ExtractInnerExpessions(local, po.ObjectInstance.Key, po.ObjectInstance.Key, pc, false);
            return local;
        }

        /// <summary>
        /// Выполнение текущего элемента диаграммы для объекта
        /// </summary>
        /// <param name="po"></param>
        /// <returns></returns>
        public bool DoWork(ProcessObjectHandle po)
        {
            // Run on a pool task for each Execute message. Empty IDs are defaulted first: the item
            // becomes the start item and an empty object GUID takes the item ID. The ProcessInfo
            // registered by RunProcess is looked up by object GUID; without one nothing runs. The
            // info is bound to the current thread for progress reporting, duplicates are dropped
            // through CheckLastItem, and, when validation passes and the service is running, the
            // object gets a fresh context, is saved and rebound, and the monitor asks the server
            // to start it. Always returns true; failures are recorded on the ProcessInfo.
            Helpers.SetCriticalRegion(true);

            ProcessInfo info = null;
            try
            {
                if (po.ProcessItemID == Guid.Empty)
                {
                    po.ProcessItemID = Current.StartID;
                }

                if (po.ObjectInstance.GUID.Value == Guid.Empty)
                {
                    po.ObjectInstance.GUID.Value = po.ProcessItemID;
                }

                // A missing ProcessInfo means no RunProcess is waiting for this object, so the
                // message is logged and treated as handled.
                if (!Current.TryGetValue(po.ObjectInstance.GUID.Value, out info))
                {
                    ServerLogger.AddLog(string.Format("{0}: [DoWork] ProcessInfo не найден.", po), this.GetType().Name, LogLevel.INFO);

                    return true;
                }

                info.CreatedPO = po;

                // Paired with RemoveThreadInfo in finally; managed thread IDs are reused by the
                // thread pool, so the entry must not outlive this call.
                Current.AddThreadInfo(info);


                var currentProcessItem = Current.GetProcessItem(po.ProcessItemID);

                // Проверяем, возможно есть уже обработка этого объекта на другом компоненте.
                if (!thread.CheckLastItem(po, currentProcessItem))
                {
                    ServerLogger.AddLog(String.Format("Найден дубль {0}: {1} пропущен.", po, currentProcessItem), this.GetType().Name, LogLevel.INFO);
                    return true;
                }

                ServerLogger.AddLog(String.Format("Запуск процесса {0} для {1}", currentProcessItem, po));

                // CheckValidity may set info.IsError, which skips the run below and makes the
                // finally block drop the process.
                currentProcessItem.CheckValidity(info, po);
                if (!info.IsError && Status.State == ServiceState.Running)
                {
                    ProcessRequestContext templateExp = po.ObjectInstance.GetContext(new DiagramRequiredContext());
                    templateExp = RequiredContexts.Resolve(po.ObjectInstance.Key, templateExp);
                    templateExp.AddCount(po.ProcessTypeID);
                    templateExp = getNormilizedPc(po, templateExp);

                    // The handle gets a clone, while the object instance keeps and saves
                    // templateExp, so later changes to the handle's context do not alter what was
                    // saved.
                    ProcessRequestContext newpExp = (ProcessRequestContext)templateExp.Clone();
                    po.ProcessContext = newpExp;
                    po.ObjectInstance.Context = templateExp;
                    po.ObjectInstance.Save(false, true);
                    po.ObjectInstance = EntityContextBinder.Bind<PROCESS_OBJECT>(po.ObjectInstance, templateExp, null);
                    thread.Start(po);
                }
            }
            catch (Exception ex)
            {
                ServerLogger.AddLog(string.Format("Ошибка в диаграмме процессов на этапе {0}, {1}: {2}", po.Stage, po, ex), this.GetType().Name, LogLevel.ERROR);

                // Setting Exception together with IsError leaves the ProcessInfo in the store;
                // RunProcess's polling loop then removes it and rethrows the exception to its
                // caller.
                if (info != null)
                {
                    info.Exception = ex;
                    info.IsError = true;
                }
            }
            finally
            {
                Current.RemoveThreadInfo();


                // Only an error without an exception, as set by CheckValidity, is removed here.
                // Example: validation fails, the entry is removed and the server queue item
                // cleared, RunProcess's next TryGetValue misses, and its loop ends without
                // throwing.
                if (info != null && info.IsError && info.Exception == null)
                {
                    Current.RemoveProcess(po.ObjectInstance.GUID.Value);
                }
                Helpers.SetCriticalRegion(false);

            }
            return true;
        }

        /// <summary>
        /// Works only on a thread that is currently inside DoWork, since only such a thread has an
        /// entry in runningThreads; elsewhere, or once info.Process has been cleared on finish, the
        /// call does nothing.
        /// </summary>
        public void SetProcesStatus(int percent, string status)
        {
            ProcessInfo info = GetProcessInfo(System.Threading.Thread.CurrentThread.ManagedThreadId);
            if (info != null && info.Process != null)
            {
                info.Process.Progress.Update(status, percent);
            }
        }

        /// <summary>
        /// Запуск процесса диаграммы
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processOutput"></param>
        public override void RunProcess(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // TRY_LOAD_PROCESS is answered at once with SetObject(process, true), DIAGRAMM_PROCESS
            // continues below, and any other name returns without output.
            string name = process.ProcessTypeName;

            if (name != "TRY_LOAD_PROCESS")
            {
                if (name != "DIAGRAMM_PROCESS")
                {
                    return;
                }
            }
            else
            {
                processOutput.SetObject(process, true);
                return;
            }

            ProcessObjectHandle processObject = new ProcessObjectHandle();
            PROCESS_OBJECT _object = (PROCESS_OBJECT)process.Object;
            processObject.ObjectInstance = _object;
            var processContext = RequiredContexts.Resolve(_object.Key, _object.GetContext(new DiagramRequiredContext()));
            processContext = getNormilizedPc(processObject, processContext);
            processObject.ProcessContext = processContext;
            processObject.ProcessID = process.ID;

            try
            {
                // The stage of the object instance is moved to the start item as well, so that the
                // handle and the stored object agree.
                if (processObject.ProcessItemID == Guid.Empty)
                {
                    processObject.ProcessItemID = Current.StartID;
                    processObject.ObjectInstance.STAGE_ID.Value = processObject.ProcessItemID;
                }


                // An existing entry for the object GUID is kept, so a repeated RunProcess for the
                // same object does not replace the ProcessInfo that DoWork updates.
                if (!ContainsKey(_object.GUID.Value))
                {
                    AddNewProcess(new ProcessInfo
                    {
                        Process = process,
                        ProcessOutput = processOutput,
                        CreatedPO = processObject,
                        IsError = false
                    });
                }

                thread.Continue(processObject);

                ServerLogger.AddLog(String.Format("Запущен процесс обработки объекта {0}", processObject), this.GetType().Name, LogLevel.INFO);
                // Blocks the calling thread, checking every 100 ms: a missing entry ends quietly,
                // an error removes the entry and rethrows its exception if there is one, and a
                // finished entry has its Process cleared so SetProcesStatus stops reporting. When
                // the service leaves the Running state the loop also ends without an error.
                while (Status.State == ServiceState.Running)
                {

                    ProcessInfo info_;
                    if (!TryGetValue(_object.GUID.Value, out info_))
                    {
                        break;
                    }

                    if (info_.IsError)
                    {
                        Current.RemoveProcess(_object.GUID.Value);
                        if (info_.Exception == null)
                        {
                            break;
                        }
                        throw new Exception("Ошибка обработки!", info_.Exception);
                    }

                    if (info_.IsFinish)
                    {
                        info_.Process = null;

                        break; //Завершение выполнения
                    }
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                // Removes the entry on any failure, including the rethrown processing error, then
                // wraps the exception with the object and its stage.
                if (ContainsKey(_object.GUID.Value))
                {
                    Current.RemoveProcess(_object.GUID.Value);
                }

                var sErrorMessage = String.Format("Ошибка обработки объекта {0} диаграммы на стадии {1}", processObject, processObject.Stage);
                ServerLogger.AddLog(String.Format("{0}: {1}", sErrorMessage, ex));
                throw new Exception(sErrorMessage, ex);
            }
        }

        /// <summary>
        /// Overwrites any entry already stored under the same object GUID; the lock on this
        /// instance serializes it with RemoveProcess.
        /// </summary>
        public void AddNewProcess(ProcessInfo info)
        {
            try
            {
                Monitor.Enter(this);
                ServerLogger.AddLog(string.Format("AddNewProcess({0})", info.CreatedPO.ObjectInstance.GUID.Value), GetType().Name, LogLevel.INFO);
                innerHashtable[info.CreatedPO.ObjectInstance.GUID.Value] = info;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Besides dropping the local entry, it always asks the server to clear the queue item,
        /// even when no entry existed for id.
        /// </summary>
        public void RemoveProcess(Guid id)
        {
            try
            {
                Monitor.Enter(this);
                ServerLogger.AddLog(string.Format("RemoveProcess({0})", id), GetType().Name, LogLevel.INFO);
                innerHashtable.Remove(id);

                thread.Client.ClearQueueItem(id);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Keyed by the calling thread's managed ID; a second call on the same thread overwrites
        /// the first entry.
        /// </summary>
        public void AddThreadInfo(ProcessInfo info)
        {
            try
            {
                rwl.AcquireWriterLock(LockTimeouts.Default);
                runningThreads[System.Threading.Thread.CurrentThread.ManagedThreadId] = info;
            }
            finally { rwl.ReleaseWriterLock(); }
        }

        /// <summary>
        /// Removes only the entry of the calling thread, so it must run on the same thread as the
        /// matching AddThreadInfo, as DoWork does in its finally block.
        /// </summary>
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
            finally { rwl.ReleaseWriterLock(); }
        }

        /// <summary>
        /// Возвращает информацию о процессе, выполняемом в потоке
        /// </summary>
        /// <param name="threadID"></param>
        /// <returns></returns>
        private ProcessInfo GetProcessInfo(int threadID)
        {
            try
            {
                rwl.AcquireReaderLock(LockTimeouts.Default);
                if (runningThreads.TryGetValue(threadID, out ProcessInfo result))
                {
                    return result;
                }
                return null;
            }
            finally { rwl.ReleaseReaderLock(); }
        }

        public void Start()
        {
        }

        /// <summary>
        /// Создаёт объект обработки по метаданным файла
        /// </summary>
        /// <param name="meta"></param>
        /// <returns></returns>
        public static ProcessObjectHandle GetProcessObject(FileMetadata meta)
        {
            // Loads a handle from the Object, ProcessID and ProcessItemID carried in the metadata;
            // for import objects the file name and sender are copied too, and a null or empty
            // Context yields an empty ProcessRequestContext rather than a parsed one.
            IDictionary<string, object> data = new Dictionary<string, object>();
            data["Object"] = meta.Object;
            data["ProcessID"] = meta.ProcessID;
            data["ProcessItemID"] = meta.ProcessItemID;
            ProcessObjectHandle po = new ProcessObjectHandle();
            po.Load(data);
            PROCESS_IMPORT_OBJECT importObject = po.ObjectInstance as PROCESS_IMPORT_OBJECT;
            if (importObject != null)
            {
                importObject.FILE_NAME.Value = meta.FileName;
                importObject.SENDER.Value = meta.Sender;
            }
            po.ProcessContext = string.IsNullOrEmpty(meta.Context) ? new ProcessRequestContext() : new ProcessRequestContext(ContextSerializer.Parse(meta.Context));
            return po;
        }

        public partial class BusinessMonitor : WorkerThreadBase
        {
            /// <summary>
            /// Once a message of one of these types has been dispatched without an exception, its
            /// ID is stored in ackedIDs and a redelivery is skipped; Execute, ProcessEntered and
            /// ProcessOut are not recorded.
            /// </summary>
            private List<MessageType> _messageTypesForAcks = new List<MessageType> { MessageType.Complete, MessageType.Reset, MessageType.Restart };

            /// <summary>
            /// TryAdd keeps an existing entry, so a process already seen keeps its last item; a new
            /// one is seeded with StartID.
            /// </summary>
            private void AddRunning(Guid id)
            {
                _cachedLastItems.TryAdd(id, Current.StartID);
            }

            /// <summary>
            /// Also removes the ProcessInfo and clears the server queue item through RemoveProcess.
            /// </summary>
            private void RemoveRunning(Guid id)
            {
                Guid temp;
                _cachedLastItems.TryRemove(id, out temp);
                Current.RemoveProcess(id);
            }

            private void SetLastItem(Guid poId, Guid piId)
            {
                _cachedLastItems[poId] = piId;
            }

            /// <summary>
            /// Uses the indexer, so it throws KeyNotFoundException when no entry exists for poId.
            /// </summary>
            private Guid GetLastItem(Guid poId)
            {
                return _cachedLastItems[poId];
            }

            /// <summary>
            /// Returns false when newItem is already the last item recorded for the process ID,
            /// otherwise records newItem and returns true. An entry seeded by AddRunning holds
            /// StartID, so for such an entry the start item counts as already reached and any other
            /// item passes.
            /// </summary>
            public bool CheckLastItem(ProcessObjectHandle po, ProcessItem newItem)
            {
                if (GetLastItem(po.ProcessID) == newItem.ID)
                {
                    return false;
                }
                else
                {
                    SetLastItem(po.ProcessID, newItem.ID);
                    return true;
                }
            }

            public DiagramServerClient Client => _client;
            /// <summary>
            /// Read from the component setting on every access, defaulting to false, so the
            /// constructor, Loop and Listen all see the current setting.
            /// </summary>
            public bool IsSignalR => Current.GetValue("IsSignalR", false);
            public CancellationToken CancellationToken => CancellationTokenSource.Token;
            public BusinessMonitor(DiagramServerClient client)
                : base("BusinessMonitorLoopThread", null)
            {
                _client = client;
                _cachedLastItems = new ConcurrentDictionary<Guid, Guid>();
                CancellationTokenSource = new CancellationTokenSource();

                if (!IsSignalR)
                {
                    string url = _client.ServerUrl;
                    Match match = new Regex(@"(\w+):\/\/([^\/]+)\/(.+)").Match(url);
                    _wsUrl = $"ws://{match.Groups[2].Value}/ws/{match.Groups[3].Value}";
                    ServerLogger.AddLog($"Используются Веб-сокеты (\"{_wsUrl}\")");
                }
            }

            /// <summary>
            /// Holds one WebSocket connection open and handles messages one at a time until it
            /// closes. Each message is deserialized, skipped when already acknowledged, used to
            /// register a running process, then dispatched by shape and type. Any exception,
            /// including NotSupportedException for an unknown message and cancellation, is logged
            /// here, so Listen returns normally and Loop reconnects after ConstUpdateTime.
            /// </summary>
            private async Task Listen()
            {
                try
                {
                    using (var socket = new ClientWebSocket())
                    {
                        var socketUri = new Uri(_wsUrl);
                        ServerLogger.AddLog("Подключение к " + socketUri + "...");
                        await socket.ConnectAsync(socketUri, CancellationToken).ConfigureAwait(false);
                        ServerLogger.AddLog("Подключено к " + socketUri);

                        while (socket.State == WebSocketState.Open)
                        {
                            CancellationToken.ThrowIfCancellationRequested();
                            var receivedSegments = new List<ArraySegment<byte>>();
                            int receivedLength = 0;
                            WebSocketReceiveResult result;
                            // Frames are read into buffers of at most 4096 bytes until
                            // EndOfMessage. Example: a 10000-byte message arriving as 4096, 4096
                            // and 1808 bytes gives three segments and a 10000-byte array after
                            // copying.
                            do
                            {
                                var receiveBuffer = new ArraySegment<byte>(new byte[4096]);
                                result = await socket.ReceiveAsync(receiveBuffer, CancellationToken).ConfigureAwait(false);
                                receivedSegments.Add(new ArraySegment<byte>(receiveBuffer.Array, 0, result.Count));
                                receivedLength += result.Count;
                            }
                            while (!result.EndOfMessage);

                            CancellationToken.ThrowIfCancellationRequested();
                            byte[] data = new byte[receivedLength];
                            int offset = 0;
                            for (int i = 0; i < receivedSegments.Count; i++)
                            {
                                ArraySegment<byte> segment = receivedSegments[i];
                                Buffer.BlockCopy(segment.Array, 0, data, offset, segment.Count);
                                offset += segment.Count;
                            }

                            IMessage message = MessageSerializer.Deserialize(data);
                            if (Current.ackedIDs.TryGetValue(message.ID, out byte _))
                            {
                                ServerLogger.AddLog(string.Format("Сообщение {0} пропущено, т.к. уже было обработано.", message), this.GetType().Name, LogLevel.INFO);
                                continue;
                            }

                            if (message.TryGetProcessID(out Guid processId))
                            {
                                AddRunning(processId);
                            }
                            CancellationToken.ThrowIfCancellationRequested();

                            if (message is WrappedMessage wrapped)
                            {
                                FileMetadata meta = wrapped.Metadata;
                                ProcessObjectHandle po = GetProcessObject(meta);
                                ProcessInfo info = po.GetProcessInfo();
                                // Execute and ProcessEntered are dropped for an object with no
                                // ProcessInfo or a stopped one; ProcessOut and Complete are
                                // handled regardless.
                                bool ignore = info == null || info.IsStopped;
                                switch (message.Type)
                                {
                                    case MessageType.Execute:
                                        if (!ignore)
                                        {
                                            Execute(meta);
                                        }
                                        break;
                                    case MessageType.ProcessEntered:
                                        if (!ignore)
                                        {
                                            Current.OnProcessMoved(new ProcessItemEventArgs(po.Stage, po.ObjectInstance) { Action = ProcessItemAction.ProcessEntered });
                                        }
                                        break;
                                    case MessageType.ProcessOut:
                                        Current.OnProcessMoved(new ProcessItemEventArgs(po.Stage, po.ObjectInstance) { Action = ProcessItemAction.ProcessOut });
                                        break;
                                    case MessageType.Complete:
                                        // The acknowledgement goes out before the local state for
                                        // meta.ID is removed.
                                        Client.SendAck(MessageType.Complete, meta.ID);
                                        RemoveRunning(meta.ID);
                                        break;
                                    default:
                                        throw new NotSupportedException();
                                }
                            }
                            else if (message is WrappedMessageList list)
                            {
                                switch (message.Type)
                                {
                                    case MessageType.Restart:
                                        Client.SendAck(MessageType.Restart, null);
                                        // After acknowledging, every tracked process is reported
                                        // as leaving its stage; those without an error are
                                        // resubmitted, with Start (start and continue) when they
                                        // stand on the start item and Continue otherwise.
                                        foreach (ProcessInfo processInfo in Current.GetAll())
                                        {
                                            Current.OnProcessMoved(new ProcessItemEventArgs(processInfo.CreatedPO.Stage, processInfo.CreatedPO.ObjectInstance) { Action = ProcessItemAction.ProcessOut });
                                            if (!processInfo.IsError)
                                            {
                                                if (processInfo.CreatedPO.Stage.ID == Current.StartID)
                                                {
                                                    Start(processInfo.CreatedPO);
                                                }
                                                else
                                                {
                                                    Continue(processInfo.CreatedPO);
                                                }
                                            }
                                        }
                                        break;
                                    case MessageType.Reset:
                                        Client.SendAck(MessageType.Reset, null);
                                        // For each listed object the stored file is downloaded, a
                                        // ResetProcessObjectProcess carrying it is queued, and its
                                        // running state and ProcessInfo are dropped.
                                        foreach (FileMetadata fileMeta in list.Items)
                                        {
                                            byte[] file = LoadFile(fileMeta.ID);
                                            var resetProcess = new RaldaVia.Common.Process("ResetProcessObjectProcess", GetProcessObject(fileMeta));
                                            resetProcess.SetData("file", file);
                                            ProcessManager.AddProcess(resetProcess);
                                            RemoveRunning(fileMeta.ID);
                                            ServerLogger.AddLog(string.Format("[Reset] Удалён ProcessObject({{{0}}})", fileMeta.ID), this.GetType().Name, LogLevel.INFO);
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

                            // Recorded only after dispatch succeeds; an exception thrown during
                            // dispatch leaves the ID unrecorded, so that message is handled again
                            // if it arrives later.
                            if (_messageTypesForAcks.Contains(message.Type))
                            {
                                Current.ackedIDs[message.ID] = 0;
                            }
                        }

                        await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken).ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    ServerLogger.AddLog(string.Format("Ошибка WebSocket'а: {0}", ex), this.GetType().Name + ".Listen", LogLevel.ERROR);
                }
            }

            /// <summary>
            /// Отправка сообщения в BusinessDiagram для запуска нового бизнес процесса
            /// </summary>
            /// <param name="po"></param>
            public void Start(ProcessObjectHandle po)
            {
                // Sends a start request and then a continue request for the same process ID; only
                // WebException is caught and logged, and other exceptions reach the caller.
                try
                {
                    ServerLogger.AddLog(String.Format("Запрос начала движения {0}", po), this.GetType().Name, LogLevel.INFO);
                    _client.StartProcessItem(po, po.ProcessID);
                    ServerLogger.AddLog(String.Format("Запрос перемещения {0} из {1}", po, po.Stage), this.GetType().Name, LogLevel.INFO);
                    _client.ContinueProcessItem(po, po.ProcessID);
                }
                catch (WebException e)
                {
                    ServerLogger.AddLog(String.Format("Ошибка Start({0}): {1}", po, e), this.GetType().Name, LogLevel.ERROR);
                }
            }

            /// <summary>
            /// Отправка сообщения в BusinessDiagram для continue-обработки объекта 
            /// </summary>
            /// <param name="po"></param>
            public void Continue(ProcessObjectHandle po)
            {
                try
                {
                    ServerLogger.AddLog(String.Format("Запрос перемещения {0} из {1}", po, po.Stage), this.GetType().Name, LogLevel.INFO);
                    _client.ContinueProcessItem(po, po.ProcessID);
                }
                catch (WebException e)
                {
                    ServerLogger.AddLog(String.Format("Ошибка Continue({0}): {1}", po, e), this.GetType().Name, LogLevel.ERROR);
                }
            }

            /// <summary>
            /// The whole file is buffered in memory before the bytes are returned.
            /// </summary>
            public byte[] LoadFile(Guid id)
            {
                using (var str = new MemoryStream())
                {
                    _client.LoadFile(id, str);
                    return str.ToArray();
                }
            }

            public void Execute(FileMetadata meta)
            {
                // DoWork runs on the thread pool; the token only prevents a start that has not
                // begun yet, and the continuation logs a faulted task instead of leaving its
                // exception unobserved.
                Task.Run(() => Current.DoWork(GetProcessObject(meta)), CancellationToken).ContinueWith(
                    t =>
                    {
                        if (t.Exception != null)
                        {
                            ServerLogger.AddLog($"{t.Exception}", $"{this.GetType().Name}.DoWork", LogLevel.ERROR);
                        }
                    });
            }

            /// <summary>
            /// Stops and disposes the connection when one is set, disposing it even if stopping
            /// fails, then waits up to 20 seconds for the worker to exit and calls Stop otherwise.
            /// </summary>
            public async Task Close()
            {
                if (_connection != null)
                {
                    try
                    {
                        await _connection.StopAsync();
                    }
                    finally
                    {
                        await _connection.DisposeAsync();
                    }
                }
                if (!WaitFor(TimeSpan.FromSeconds(20)))
                {
                    ServerLogger.AddLog("ComponentsDiagram: Stop by hand. MessageReceiveThread exit timeout.");
                    Stop();
                }
            }

            /// <summary>
            /// Always returns true, so the worker keeps looping, with timeout as the delay before
            /// the next iteration. In WebSocket mode one iteration blocks for the whole life of a
            /// connection; in SignalR mode it only waits ConstUpdateTime.
            /// </summary>
            protected override bool Loop(out TimeSpan timeout)
            {
                if (!IsSignalR)
                {
                    try
                    {
                        Listen().Wait();
                    }
                    catch (Exception e)
                    {
                        ServerLogger.AddLog($"Error adding ID to launch {e}", $"{this.GetType().Name}.Loop", LogLevel.ERROR);

                        // можно попробовать позже
                        timeout = TimeSpan.FromSeconds(TryUpdateTime);
                        return true;
                    }
                }
                timeout = TimeSpan.FromSeconds(ConstUpdateTime);
                return true;
            }

            /// <summary>
            /// Reading the property has side effects: it grows the delay by 2 while it is below 10
            /// and logs every read. Example: successive reads after a reset give 2, 4, 6, 8, 10,
            /// 10.
            /// </summary>
            public double TryUpdateTime
            {
                get
                {
                    if (_updateTime < 10)
                    {
                        this._updateTime += 2;
                    }
                    ServerLogger.AddLog($"Подключение попытается установиться через {_updateTime} секунд", this.GetType().Name ?? "", LogLevel.WARNING);
                    return _updateTime;
                }
            }

            /// <summary>
            /// Resets the backoff kept in _updateTime to 0 and always returns 2 seconds, so the
            /// next TryUpdateTime read starts again at 2.
            /// </summary>
            public double ConstUpdateTime
            {
                get
                {
                    _updateTime = 0;
                    return 2d;
                }
            }
        }
    }
}
