/*
 * Moves process objects through a diagram of process items, with a remote business server
 * coordinating the moves. The diagram's items and paths are loaded from and saved to an XML layout
 * kept in the client's local base; a file next to the assembly is the fallback, and only
 * registered item types may appear in it. OnChangeSettings connects a BusinessMonitor, whose loop
 * listens on a WebSocket for server messages and hands file metadata to DoWork on the thread pool.
 * ProcessedOuter registers an incoming task, asks the server to start it, then polls the shared
 * process table until DoWork marks the process completed, failed or moved to background. The
 * singleton Current, the process table and the monitor's per-object last-item cache are the state
 * these paths share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Reflection;

using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Common.Logging.Output;

using NHapi.Base.Parser;

using GEst;
using GEst.Expression;
using RaldaVia.Expressions;
using IXRARIX.Common.ProcessDiagram;

using cg = IXRARIX.Common;
using IXRARIX.Common;
using Newtonsoft.Json;
using System.Runtime.Serialization.Formatters.Binary;
using IES.XmlSerializers;
using IXRARIX.Entities;
using System.Net.WebSockets;
using RaldaVia.Common.Components;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using IXRARIX.Entities.Common;
using BusinessDiagramModel.ServerLibrary;
using BusinessDiagramModel;
using RaldaVia.Common.Threading;
using BusinessDiagramModel.Tools;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// Реализует поведение диаграммы 
    /// по интеграции с Бизнес-Сервером
    /// </summary>
    partial class ComponentsDiagram : TaskHolder<Guid, ProcessInfo>
    {
        /// <summary>
        /// Class-wide transaction isolation level, set to Snapshot when the type is initialised.
        /// </summary>
        private static System.Data.IsolationLevel isolationLevel
            = System.Data.IsolationLevel.Snapshot;

        /// <summary>
        /// Версия приложения
        /// </summary>
        public static Version ClientVersion
            => Current.clientVersion;

        /// <summary>
        /// Версия сервера
        /// </summary>
        public static Version ServerVersion
            => Current.serverVersion;

        /// <summary>
        ///  Поток синхронизации 
        /// </summary>
        public BusinessMonitor Thread => thread;

        /// <summary>
        /// Routing key read lazily from the first company settings entry and cached in the backing
        /// field.
        /// </summary>
        private string DiagrammRoutingKey
        {
            get
            {
                // The value is computed only while the field is still null, so once an empty
                // string or any other value is stored, later reads return it without consulting
                // the settings again.
                if (diagrammRoutingKey == null)
                {
                    // First throws InvalidOperationException if the company settings holder has no
                    // items.
                    var companySettings = CompanySettingsHolder.CurrentHolder.Items.First();
                    // A blank setting value becomes String.Empty; any other value is passed
                    // through ComponentTools.ValueOrNull before it is cached.
                    diagrammRoutingKey = String.IsNullOrWhiteSpace(XMLCommonFunctions.getSettingValue(companySettings.Value)) ? String.Empty : ComponentTools.ValueOrNull(XMLCommonFunctions.getSettingValue(companySettings.Value));
                }

                return diagrammRoutingKey;
            }
        }

        /// <summary>
        /// Произошло перемещение процесса
        /// </summary>
        public event ProcessEnteredHandler ProcessMoved;

        /// <summary>
        /// Обработка события перемещения процесса
        /// </summary>
        protected virtual void OnProcessMoved(ProcessItemEventArgs e)
        {
            // With no subscribers the event is null and nothing is raised.
            if (ProcessMoved != null)
                ProcessMoved(this, e);
        }

        /// <summary>
        /// Builds the collections, registers every built-in item type and publishes the instance as
        /// the singleton.
        /// </summary>
        public ComponentsDiagram()
        {
            processItems = new Dictionary<Guid, ProcessItem>();
            runningThreads = new Dictionary<int, ProcessInfo>();
            types = new Dictionary<Type, string>();
            type_items_etalon = new Dictionary<Type, ProcessItem>();
            _paths = new List<ProcessItemPath>();

            lock_obj = new object();
            threads = new List<Thread>();
            // Client version compared in OnChangeSettings against the version the server reports;
            // a server older than this is refused.
            clientVersion = new Version("1.0.8.0");
            ackedIDs = new System.Collections.Concurrent.ConcurrentDictionary<Guid, byte>();
            rwl = new ReaderWriterLock();
            // The singleton field is assigned before Init and RegisterDiagrammTypes run, because
            // RegisterDiagrammTypes goes through Current; if the field were still null, that call
            // would construct a second diagram.
            current = this;

            this.Init("Диаграмма процессов");
            RegisterDiagrammTypes();
            // The process table is created here after Init, and InitVariables creates it again, so
            // each reinitialisation starts with no tracked processes.
            innerHashtable = new Dictionary<Guid, ProcessInfo>();
        }

        /// <summary>
        /// Runs base initialisation and then replaces the process table with an empty one.
        /// </summary>
        protected override void InitVariables()
        {
            base.InitVariables();
            innerHashtable = new Dictionary<Guid, ProcessInfo>();
        }

        #region регистрация типов

        /// <summary>
        /// Регистрация типов элементов диаграммы
        /// </summary>
        private static void RegisterDiagrammTypes()
        {
            // Each call creates one instance of the type to keep as its reference item; a type
            // that cannot be created is logged and left unregistered, so AddProcessItem and
            // LoadSettings will reject it.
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
            Current.RegisterType(typeof(UpdateFilesByCriteriasProcessItem), "Выполнение обновления файлов по критериям обновления");
            Current.RegisterType(typeof(FrzlCreateProcessItem), "Создание сообщений в ФРЗЛ");
        }

        #endregion

        #region публичные поля

        /// <summary>
        /// Зарегистрированные типы
        /// </summary>
        public Dictionary<Type, string> RegistredTypes
            => types;


        public Dictionary<Guid, ProcessItem> ProcessItems
            => processItems;

        public List<ProcessItemPath> ProcessItemPaths
            => _paths;

        /// <summary>
        /// Finds the first item that is a StartProcessItem; throws InvalidOperationException when
        /// the diagram has no start item, which DoWork and ProcessedOuter need whenever an object
        /// has no current item.
        /// </summary>
        public Guid StartID
            => processItems.First(x => x.Value is StartProcessItem).Value.ID;
        #endregion

        /// <summary>
        /// Lazily created singleton; the constructor also assigns it, so the instance built here is
        /// the one returned.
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

        #region публичные методы

        /// <summary>
        /// Возвращает эталонный объект ProcessItem
        /// по заданному типу type
        /// </summary>
        public ProcessItem GetEtalonItem(Type type)
        {
            // Returns null for a type that was never registered or whose registration failed.
            ProcessItem result;
            type_items_etalon.TryGetValue(type, out result);
            return result;
        }

        /// <summary>
        /// Загружает настройки диаграммы
        /// </summary>
        public void LoadSettings()
        {
            // The memory stream collects the layout from whichever source supplies it and is
            // disposed in the outer finally.
            Stream stream = new MemoryStream();
            try
            {
                // Both checks run before any reading, because the local base is keyed through the
                // business client that SettingsID configures.
                if (settingsID == null)
                {
                    throw new Exception("В IESHolders.xml необходимо указывать SettingsID, если Вы используете BusinessClient");
                }
                if (settingsID.Value == Guid.Empty)
                {
                    throw new Exception("В IESHolders.xml необходимо указывать ненулевой SettingsID, если Вы используете BusinessClient");
                }

                // The local base is tried first; only when it has nothing is the file next to the
                // assembly used.
                if (!DiagramLocalBase.Get(thread.Client, stream))
                {
                    String path;
                    path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    path = IOTools.CombinePath(path, "process_diagram.xml");
                    // With neither source present the method returns and the diagram stays empty.
                    if (!File.Exists(path))
                    {
                        return;
                    }

                    FileStream fStream = File.OpenRead(path);
                    try
                    {
                        // The file is copied into the parsing stream, then the file is rewound and
                        // copied again into the local base, so a later load finds it there. The
                        // memory stream is rewound last so the XML reader starts at its beginning.
                        fStream.CopyTo(stream);
                        fStream.Seek(0, SeekOrigin.Begin);
                        DiagramLocalBase.Set(thread.Client, fStream);
                        stream.Seek(0, SeekOrigin.Begin);
                    }
                    finally
                    {
                        if (fStream != null) fStream.Dispose();
                    }
                }

                // Most recently created process item; each param element that follows a
                // process_item element is applied to that item. A param before any process_item
                // throws NullReferenceException, which the per-element catch logs.
                ProcessItem current_item = null;
                try
                {
                    using (XmlReader xr = XmlReader.Create(stream))
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                // Each element is parsed inside its own try, so a malformed
                                // element is logged and skipped while the rest of the document is
                                // still read.
                                try
                                {
                                    String el_name = xr.Name;
                                    if (el_name.Equals("param"))
                                    {
                                        String par_name = xr.GetAttribute("name");
                                        String par_descr = xr.GetAttribute("description");           // при чтении описание параметра получаем, 
                                        Type par_type = LexemsHelper.ParseType(xr.GetAttribute("type"));  // но оно не применяется на самом деле!!!

                                        // Parameters are only filled in, never added: a name the
                                        // item does not define is logged and ignored, and an
                                        // unparsable type name leaves the default value.
                                        if (!current_item.Parameters.ContainsKey(par_name))
                                        {
                                            log(String.Format("В обработчике процессов {0} нет параметра с именем {1}", current_item.GetType().Name, par_name));
                                            continue;
                                        }
                                        if (par_type == null)
                                        {
                                            continue;
                                        }

                                        // параметр - списочный тип
                                        if (par_type.GetInterface("IDictionary") != null)
                                        {
                                            // The dictionary value already present on the item is
                                            // filled in place from the XML. It must implement
                                            // IXmlSerializable, or the cast fails and is logged.
                                            SerializationHelper.Deserialize((IXmlSerializable)current_item.Parameters[par_name].value, xr);
                                        }
                                        // параметр - лексема или выражение
                                        else if (par_type == typeof(Lexem))
                                        {
                                            String structure = xr.ReadInnerXml();
                                            // An empty lexeme element keeps the item's default
                                            // value.
                                            if (String.IsNullOrEmpty(structure)) continue;

                                            current_item.Parameters[par_name].value = Lexem.structureToLexem(structure);
                                        }
                                        else
                                        {
                                            // параметр - простой тип
                                            String str_val = xr.ReadInnerXml();
                                            // Inner XML is converted to the declared type; for
                                            // example "5" with Int32 gives 5. An empty element
                                            // converts to an empty string for string parameters,
                                            // while for numeric types the conversion throws and is
                                            // logged.
                                            current_item.Parameters[par_name].value = Convert.ChangeType(str_val, par_type);
                                        }
                                    }
                                    // обработчик процесса
                                    else if (el_name.Equals("process_item"))
                                    {
                                        String id = xr.GetAttribute("id");
                                        String type_name = xr.GetAttribute("type");

                                        // создаем экземпляр по типу
                                        KeyValuePair<Type, String> et = types.First(x => x.Key.Name == type_name);
                                        // The type attribute is matched against the short names of
                                        // registered types; an unknown name makes First throw,
                                        // which is logged, and no item is added.
                                        ProcessItem pi = (ProcessItem)Activator.CreateInstance(et.Key);

                                        // A missing or malformed id makes the Guid constructor
                                        // throw before the item is added.
                                        pi.ID = new Guid(id);

                                        AddProcessItem(pi);
                                        current_item = pi;
                                    }
                                    // путь процесса
                                    else if (el_name.Equals("process_path"))
                                    {
                                        ProcessItemPath path = new ProcessItemPath();

                                        path.ID = new Guid(xr.GetAttribute("id"));

                                        // Source and target are matched by comparing Guid strings
                                        // against item keys, so process_item elements must come
                                        // before the paths that reference them; an unknown source
                                        // id throws and the path is skipped.
                                        var pi_from = processItems.First(x => x.Key.ToString() == xr.GetAttribute("from"));
                                        path.from = pi_from.Value;

                                        var to = xr.GetAttribute("to");
                                        // A missing or empty to attribute leaves the path without
                                        // a target.
                                        if (!String.IsNullOrEmpty(to))
                                        {
                                            var pi_to = processItems.First(x => x.Key.ToString() == to);
                                            path.to = pi_to.Value;
                                        }
                                        // A missing priority attribute converts to 0, because
                                        // Convert.ToInt32 of a null string returns 0.
                                        path.priority = Convert.ToInt32(xr.GetAttribute("priority"));
                                        String temp = xr.GetAttribute("active");
                                        // Only the exact strings "true" and "1" activate the path;
                                        // "True", a missing attribute or anything else gives
                                        // false.
                                        path.active = (String.Equals(temp, "true") || String.Equals(temp, "1")) ? true : false;

                                        // The condition is optional; ReadToDescendant returns
                                        // false for a path element without a condition child.
                                        if (xr.ReadToDescendant("condition"))
                                        {
                                            String str = xr.ReadInnerXml();
                                            path.condition = (Lexem)Lexem.structureToLexem(str);
                                        }

                                        AddProcessItemPath(path);
                                    }
                                    else if (el_name.Equals("ui_item_info"))
                                    {
                                        String pi_id_str = xr.GetAttribute("process_item_id");
                                        ProcessItem process_item;
                                        // Layout info for an id not in the diagram is ignored; a
                                        // missing attribute makes the Guid constructor throw,
                                        // which is logged.
                                        if (processItems.TryGetValue(new Guid(pi_id_str), out process_item))
                                        {
                                            process_item.X = Convert.ToInt32(xr.GetAttribute("x"));
                                            process_item.Y = Convert.ToInt32(xr.GetAttribute("y"));
                                            process_item.Width = Convert.ToInt32(xr.GetAttribute("width"));
                                            process_item.Height = Convert.ToInt32(xr.GetAttribute("height"));
                                            process_item.ZIndex = Convert.ToInt32(xr.GetAttribute("zindex"));
                                        }
                                    }
                                    else if (el_name.Equals("ui_path_info"))
                                    {
                                        String pi_id_str = xr.GetAttribute("process_path_id");
                                        // The path is matched by comparing Guid strings; layout
                                        // info for an unknown path is ignored.
                                        ProcessItemPath process_path = _paths.FirstOrDefault(x => x.ID.ToString() == pi_id_str);
                                        if (process_path != null)
                                        {
                                            process_path.OrientationFrom = Convert.ToInt32(xr.GetAttribute("orientation_from"));
                                            process_path.OrientationTo = Convert.ToInt32(xr.GetAttribute("orientation_to"));
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log(String.Format("Ошибка парсинга диаграммы процессов {0}", ex));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log(String.Format("Ошибка загрузки диаграммы процессов {0}", ex));
                }
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
        }

        /// <summary>
        /// Сохраняет настройки диаграммы
        /// </summary>
        public void SaveSettings()
        {
            // Writes the diagram as tab-indented UTF-8 XML in the same element layout LoadSettings
            // reads, then copies the written file into the local base.
            XmlWriterSettings st = new XmlWriterSettings();
            st.Indent = true;
            st.IndentChars = "\t";
            st.Encoding = System.Text.Encoding.UTF8;

            String path;
            path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            path = IOTools.CombinePath(path, "process_diagram.xml");

            using (XmlWriter writer = XmlWriter.Create(path, st))
            {
                writer.WriteStartDocument();

                writer.WriteStartElement("diagramm_info");
                // Empty comments only separate the sections visually; the reader skips comments
                // and type elements.
                writer.WriteComment("");

                // Type elements list the registered types by short name, full name and
                // description; LoadSettings does not read them back.
                foreach (var t in Current.RegistredTypes)
                {
                    writer.WriteStartElement("type");
                    writer.WriteAttributeString("name", t.Key.Name);
                    writer.WriteAttributeString("fullname", t.Key.FullName);
                    writer.WriteAttributeString("descr", t.Value);
                    writer.WriteEndElement();
                }
                writer.WriteComment("");

                foreach (var pi in Current.ProcessItems)
                {
                    writer.WriteStartElement("process_item");
                    writer.WriteAttributeString("id", pi.Key.ToString());
                    writer.WriteAttributeString("type", pi.Value.GetType().Name);

                    foreach (var par in pi.Value.Parameters)
                    {
                        var par_value = par.Value;
                        writer.WriteStartElement("param");
                        writer.WriteAttributeString("name", par_value.Name);
                        writer.WriteAttributeString("description", par_value.Description);
                        writer.WriteAttributeString("type", LexemsHelper.GetTypeName(par_value.Type));

                        // параметр - IDictionary
                        if (par_value.value != null)
                        {
                            // The dictionary branch needs both interfaces, matching the loader,
                            // which detects dictionaries by the IDictionary interface and then
                            // deserialises through IXmlSerializable.
                            if (par_value.value is IDictionary && par_value.value is IXmlSerializable)
                            {
                                SerializationHelper.Serialize((IXmlSerializable)par_value.value, writer);
                            }
                            // параметр - Lexem
                            else if (par_value.value is Lexem)
                            {
                                writer.WriteRaw(SerializationHelper.CompressIfNeeded((Lexem)par_value.value));
                            }
                            // простой тип
                            else
                            {
                                // WriteValue uses XML conversion rules, which the loader's
                                // Convert.ChangeType must be able to parse back.
                                writer.WriteValue(par_value.value);
                            }
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteComment("");

                foreach (var path_item in Current.ProcessItemPaths)
                {
                    writer.WriteStartElement("process_path");
                    writer.WriteAttributeString("id", path_item.ID.ToString());
                    writer.WriteAttributeString("from", path_item.from.ID.ToString());
                    // The to attribute is left out for a path without a target, matching the
                    // loader's treatment of an empty to.
                    if (path_item.to != null)
                        writer.WriteAttributeString("to", path_item.to.ID.ToString());
                    writer.WriteAttributeString("priority", path_item.priority.ToString());
                    writer.WriteAttributeString("active", path_item.active ? "true" : "false");

                    // Cast to object so the null check is a plain reference comparison rather than
                    // any equality operator the condition type may define.
                    if ((object)path_item.condition != null)
                    {
                        writer.WriteStartElement("condition");
                        writer.WriteRaw(SerializationHelper.CompressIfNeeded(path_item.condition));
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteComment("");

                foreach (var ui_pi in Current.ProcessItems)
                {
                    writer.WriteStartElement("ui_item_info");
                    writer.WriteAttributeString("process_item_id", ui_pi.Key.ToString());
                    writer.WriteAttributeString("x", ui_pi.Value.X.ToString());
                    writer.WriteAttributeString("y", ui_pi.Value.Y.ToString());
                    writer.WriteAttributeString("width", ui_pi.Value.Width.ToString());
                    writer.WriteAttributeString("height", ui_pi.Value.Height.ToString());
                    writer.WriteAttributeString("zindex", ui_pi.Value.ZIndex.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteComment("");

                foreach (var ui_path in Current.ProcessItemPaths)
                {
                    writer.WriteStartElement("ui_path_info");
                    writer.WriteAttributeString("process_path_id", ui_path.ID.ToString());
                    writer.WriteAttributeString("orientation_from", ui_path.OrientationFrom.ToString());
                    writer.WriteAttributeString("orientation_to", ui_path.OrientationTo.ToString());
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            // These checks run only after the file has been written, so without a valid SettingsID
            // the local file is updated, the exception is thrown and the local base is not.
            if (settingsID == null)
            {
                throw new Exception("В IESHolders.xml необходимо указывать SettingsID, если Вы используете BusinessClient");
            }
            if (settingsID.Value == Guid.Empty)
            {
                throw new Exception("В IESHolders.xml необходимо указывать ненулевой SettingsID, если Вы используете BusinessClient");
            }

            // The whole file is read back into memory and stored as the layout for this client in
            // the local base.
            using (var memoryStream = new MemoryStream(File.ReadAllBytes(path)))
            {
                DiagramLocalBase.Set(thread.Client, memoryStream);
            }
        }

        /// <summary>
        /// Adds the DIAGRAMM_PROCESS task context, the task handle ProcessedOuter accepts.
        /// </summary>
        public override List<ITaskContextRequest> GetTaskContextRequests()
        {
            List<ITaskContextRequest> l = base.GetTaskContextRequests();
            l.Add(new TaskContextRequest("DIAGRAMM_PROCESS", (string)null));
            return l;
        }


        /// <summary>
        /// Adds locks on the company settings, temporary file and reset holders to the base locks.
        /// </summary>
        public override IList<ILockContextRequest> GetLockContextRequests()
        {
            IList<ILockContextRequest> l = base.GetLockContextRequests();
            l.Add(new LockContextRequest("IES", nameof(CompanySettingsHolder)));
            l.Add(new LockContextRequest("IES", nameof(TempFileHolder)));
            l.Add(new LockContextRequest("IES", nameof(ResetProcessObjectHolder)));
            return l;
        }

        #endregion

        #region публичные методы, как ни странно

        /// <summary>
        /// Регистрирует тип ProcessItem
        /// </summary>
        /// <param name="type"></param>
        /// <param name="description"></param>
        public void RegisterType(Type type, String description)
        {
            try
            {
                // Instantiation comes first, so a type without a public parameterless constructor,
                // or one that is not a ProcessItem, fails here and is never added to the type
                // table.
                ProcessItem pi = (ProcessItem)Activator.CreateInstance(type);

                // Add throws for a type already registered; the catch logs it and the earlier
                // reference item is kept, because the indexer line below is not reached.
                types.Add(type, description);
                type_items_etalon[type] = pi;
            }
            catch (Exception ex)
            {
                log(String.Format("Не возможно создать экземпляр ProcessItem ({0}) : {1}",
                    type.FullName, ex
                ));
            }
        }

        /// <summary>
        /// Добавление
        /// </summary>
        /// <param name="pi"></param>
        public void AddProcessItem(ProcessItem pi)
        {
            // Only types registered through RegisterType are accepted; the check uses the exact
            // runtime type.
            if (!types.ContainsKey(pi.GetType()))
                throw new ArgumentException("Попытка использования незарегистрированного типа элемента диаграммы!");

            // Each item's ProcessMoved is forwarded to the diagram's own ProcessMoved event, so
            // subscribers see moves from every item.
            pi.ProcessMoved += new ProcessItem.ProcessEnteredHandler(pi_ProcessMoved);
            // A duplicate ID makes Add throw ArgumentException.
            processItems.Add(pi.ID, pi);
        }

        /// <summary>
        /// Обработка перемещения процесса
        /// </summary>
        private void pi_ProcessMoved(object sender, ProcessItemEventArgs e)
        {
            OnProcessMoved(e);
        }

        /// <summary>
        /// Добавляет путь в диаграмму
        /// </summary>
        public void AddProcessItemPath(ProcessItemPath path)
        {
            // The path is registered on its source item as well as in the diagram's list, so from
            // must be set before the call.
            path.from.AddPath(path);
            _paths.Add(path);
        }

        public ProcessItem GetProcessItem(Guid key)
        {
            try
            {
                // Reads the item table under the shared reader lock; an unknown key throws
                // KeyNotFoundException.
                rwl.AcquireReaderLock(ReaderWriterLockTimeout);
                return processItems[key];

            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Добавляет задачу-поток
        /// </summary>
        /// <param name="thread"></param>
        public void AddThread(Thread thread)
        {
            // The thread list is guarded by lock_obj so concurrent adds and removes do not corrupt
            // it.
            lock (lock_obj)
            {
                threads.Add(thread);
            }
        }

        /// <summary>
        /// Удаляет поток из списка
        /// и закрывает канал channel
        /// </summary>
        /// <param name="thread"></param>
        public void RemoveThread(Thread thread, RabbitMQ.Client.IModel channel)
        {
            lock (lock_obj)
            {
                threads.Remove(thread);
            }
            // The channel is disposed outside the lock; a null channel only removes the thread.
            if (channel != null)
                channel.Dispose();
        }

        /// <summary>
        /// When the company settings say the diagram is used, connects to the business server and
        /// starts the monitor; on any failure the error is logged and the diagram stays
        /// disconnected.
        /// </summary>
        protected override void OnChangeSettings(Dictionary<string, object> data)
        {
            base.OnChangeSettings(data);
            var companySettings = CompanySettingsHolder.CurrentHolder.Items.First();
            isUsingDiagram = LexemsHelper.GetBoolValue(companySettings.Value);
            if (isUsingDiagram)
            {
                try
                {
                    // A missing or malformed SettingsID makes this line throw, which is caught and
                    // logged below.
                    settingsID = new Guid(this._params["SettingsID"]);
                    string db_path = this._params["ServerPath"];
                    if (string.IsNullOrEmpty(db_path))
                    {
                        throw new Exception("Для работы через BusinessMonitor необходимо указать \"Путь до сервера BusinessDiagram\" (параметр ServerPath)");
                    }
                    // The monitor is cleared first, so if any later step throws, the monitor stays
                    // null.
                    thread = null;

                    var business_client = new BusinessClient(db_path, settingsID.Value, Current);

                    serverVersion = business_client.Version;
                    log($"{serverVersion}");
                    log($"{clientVersion}");
                    if (serverVersion == null)
                    {
                        throw new Exception("Не удалось получить версию сервера");
                    }
                    if (serverVersion < clientVersion)
                    {
                        throw new Exception(String.Format("Версия сервера меньше версии клиента: {0} < {1}. Обновитесь до версии {2}", serverVersion, clientVersion, serverVersion));
                    }

                    // Order matters: the monitor is created, the diagram's queue is registered,
                    // the client connects, and only then does the monitor's loop start receiving
                    // messages.
                    thread = new BusinessMonitor(business_client);
                    AddNewQueue(this);
                    thread.Client.Connect();
                    thread.Start();
                }
                catch (Exception e)
                {
                    log(e.ToString(), "BusinessClient", RaldaVia.Common.Logging.LogLevel.Error);
                }
            }
        }

        private void model_ModelShutdown(object sender, RabbitMQ.Client.ShutdownEventArgs e)
        {
        }

        private void connection_ConnectionShutdown(object sender, RabbitMQ.Client.ShutdownEventArgs e)
        {
        }

        private void model_ModelShutdown(RabbitMQ.Client.IModel model, RabbitMQ.Client.ShutdownEventArgs reason)
        {
        }

        private void model_CallbackException(object sender, RabbitMQ.Client.Events.CallbackExceptionEventArgs e)
        {
        }

        private void connection_ConnectionShutdown(RabbitMQ.Client.IConnection connection, RabbitMQ.Client.ShutdownEventArgs reason)
        {
        }

        private void connection_CallbackException(object sender, RabbitMQ.Client.Events.CallbackExceptionEventArgs e)
        {
        }

        /// <summary>
        /// Clears acknowledged message IDs and deregisters the queue, then closes the monitor
        /// synchronously before cancelling its token; with no monitor both monitor steps are
        /// skipped.
        /// </summary>
        protected override void OnClear()
        {
            base.OnClear();
            this.ackedIDs.Clear();
            RemoveQueue(this);
            thread?.Close().Wait();
            thread?.CancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Returns a new context filled from the object's stored context and the given context pc.
        /// </summary>
        private static ProcessContext getNormilizedPc(cg.PROCESS_OBJECT po, ProcessContext pc)
        {
            ProcessContext result = new ProcessContext();
            result.Fill(po.PO.CONTEXT, po.PO.CONTEXT, pc, false);
            return result;
        }

        /// <summary>
        /// Runs one diagram step for a process object, then, while the process is unfinished and
        /// the processor runs, saves the updated context and asks the server to continue. It always
        /// returns true; errors are recorded on the tracked process instead of being thrown.
        /// </summary>
        public bool DoWork(cg.PROCESS_OBJECT po)
        {
            // Flag set for the whole step and reset in the finally block.
            Program.IsInDiagram = true;
            ProcessInfo pi = null;
            try
            {
                // An object with no current item starts at the start item, and an object with an
                // empty ID takes the item ID as its ID.
                if (po.ProcessItemID == Guid.Empty)
                {
                    po.ProcessItemID = Current.StartID;
                }
                if (po.PO.ID.Value == Guid.Empty)
                {
                    po.PO.ID.Value = po.ProcessItemID;
                }

                // A step for an object that is not in the process table is logged and dropped.
                if (!Current.TryGetValue(po.PO.ID.Value, out pi))
                {
                    log($"{po}", GetType().Name, RaldaVia.Common.Logging.LogLevel.Info);
                    return true;
                }

                pi.PO = po;
                // Records the process against the current managed thread so SetProcesStatus,
                // called from the item's work, can find it.
                Current.AddThreadInfo(pi);

                ProcessItem nextItem = Current.GetProcessItem(po.ProcessItemID);
                // The monitor skips an item already recorded as the last one for this object, so a
                // repeated message does not run the same step twice. An object unknown to the
                // monitor's cache makes the lookup throw, which is caught below and fails the
                // process.
                if (!thread.CheckLastItem(po, nextItem))
                {
                    log($"{po} {nextItem}", GetType().Name, RaldaVia.Common.Logging.LogLevel.Info);
                    return true;
                }
                log($"{nextItem} {po}");
                nextItem.DoWork(pi, po);
                if (!pi.isProcessCompleted && this.TaskProcessor.State == TaskProcessorState.Running)
                {
                    // Builds the context to persist: the required context read from the stored
                    // object is merged with its CONTEXT, step parameters are applied and holders
                    // are filled. A clone goes to po.Context, while the original is stored in and
                    // saved with the object, which is then refilled from the saved entity.
                    ProcessContext context = po.PO.GetContext(new IXRARIX.Entities.DiagramRequiredContext());
                    context = ProcessContext.Merge(po.PO.CONTEXT, context);
                    context.SetParameters(po.Parameters);
                    context = HolderReseter.FillHolders(po, context);
                    ProcessContext poContext = (ProcessContext)context.Clone();
                    po.Context = poContext;
                    po.PO.SetContext(context);
                    po.PO.Save(false, true);
                    Processes.fillPO(po, EntityHelper.Apply<IXRARIX.Entities.PROCESS_OBJECT>(po.PO, context, null));
                    // Asks the server to confirm the move so the next step arrives as a new
                    // message.
                    thread.Continue(po);
                }
            }
            catch (Exception e)
            {
                log(string.Format("Ошибка в диаграмме процессов на этапе {0}, {1}: {2}", po.CurrentItem, po, e), GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
                // A failure marks the process completed with its exception; ProcessedOuter's
                // polling loop then sees it and throws.
                if (pi != null)
                {
                    pi.Exception = e;
                    pi.isProcessCompleted = true;
                }
            }
            finally
            {
                Current.SafeSubmitChanges();
                // Only processes that completed without an exception are removed here; failed ones
                // stay in the table so ProcessedOuter can report the error.
                if (pi != null && pi.isProcessCompleted && pi.Exception == null)
                {
                    Current.RemoveProcess(po.PO.ID.Value);
                }
                Program.IsInDiagram = false;
            }
            return true;
        }

        /// <summary>
        /// Turns a JSON or XML string into a dictionary. JSON must be an object so it can convert
        /// to a dictionary; XML must be a serialised XmlSerializableDictionary. Any other format
        /// value returns null.
        /// </summary>
        static IDictionary<string, object> GetObjectFromString(string content, JSON_XML_COMPRESS type)
        {
            IDictionary<string, object> result = null;
            switch (type)
            {
                case JSON_XML_COMPRESS.JSON:
                    result = ((Newtonsoft.Json.Linq.JToken)JsonConvert.DeserializeObject(content)).ToObject<IDictionary<string, object>>();
                    break;
                case JSON_XML_COMPRESS.XML:
                    XmlSerializer serializer = new XmlSerializer(typeof(XmlSerializableDictionary<string, object>));
                    using (StringReader sr = new StringReader(content))
                    {
                        result = (XmlSerializableDictionary<string, object>)serializer.Deserialize(sr);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Устанавливает текущий процент и состояние выполнения блока процесса
        /// </summary>
        /// <param name="percent">Процент выполнения (0-100).</param>
        /// <param name="status">Текст текущего состояния, например: Ожидание файла счета от КЗП.</param>
        public void SetProcesStatus(int percent, string status)
        {
            // The lookup is by the calling thread's managed ID, so the call only has an effect on
            // the thread where DoWork registered the process; elsewhere, or with no process
            // attached, nothing happens.
            ProcessInfo info = GetProcessInfo(System.Threading.Thread.CurrentThread.ManagedThreadId);
            if (info != null && info.Process != null)
            {
                info.Process.GetTask().SetPercentsStatus(status, percent);
            }
        }

        /// <summary>
        /// Entry point for tasks handed to the diagram. A TRY_LOAD_PROCESS task is answered with
        /// true at once, any other handle except DIAGRAMM_PROCESS is ignored, and a diagram task is
        /// registered, started on the server and awaited by polling.
        /// </summary>
        public override void ProcessedOuter(Process process, ProcessOutput processOutput)
        {
            var taskHand = process.TaskHand;
            bool isTryLoad;
            if (taskHand != "TRY_LOAD_PROCESS")
            {
                if (taskHand != "DIAGRAMM_PROCESS")
                {
                    return;
                }
            }
            else
            {
                isTryLoad = true;
                processOutput.SetResult(process, isTryLoad);
                return;
            }

            // The in-memory process object is built from the stored entity, with the stored
            // context merged with the required context and holders filled.
            cg.PROCESS_OBJECT po = new cg.PROCESS_OBJECT();
            IXRARIX.Entities.PROCESS_OBJECT dbProcessObject = (IXRARIX.Entities.PROCESS_OBJECT)process.ProcessObject;
            Processes.fillPO(po, dbProcessObject);

            ProcessContext context = ProcessContext.Merge(dbProcessObject.CONTEXT, dbProcessObject.GetContext(new IXRARIX.Entities.DiagramRequiredContext()));
            context = HolderReseter.FillHolders(po, context);
            po.Context = context;
            po.ProcessID = process.GetID();

            ProcessInfo pi = default;
            try
            {
                // A new object is placed on the start item, and that ID is written to the entity
                // as well so the saved state agrees.
                if (po.ProcessItemID == Guid.Empty)
                {
                    po.ProcessItemID = Current.StartID;
                    po.PO.PROCESS_ITEM_ID.Value = po.ProcessItemID;
                }
                // An object already tracked keeps its existing entry; only a new one gets an entry
                // linking it to this task and its output.
                if (!this.ContainsKey(dbProcessObject.ID.Value))
                {
                    ProcessInfo info = new ProcessInfo();
                    info.Process = process;
                    info.ProcessOut = processOutput;
                    info.PO = po;
                    info.isProcessCompleted = false;
                    AddNewProcess(info);
                }
                // Asks the server to move the object into its current item; the step itself
                // arrives later through the monitor and runs in DoWork.
                thread.Start(po);
                log($"{po}", GetType().Name, RaldaVia.Common.Logging.LogLevel.Info);

                // Polls every 100 ms for as long as the task processor is running. Removal from
                // the table ends the wait, completion removes the entry and either returns or
                // throws with DoWork's exception, and a background update detaches the task and
                // returns while the process goes on.
                while (this.TaskProcessor.State == TaskProcessorState.Running)
                {
                    if (!TryGetValue(dbProcessObject.ID.Value, out pi))
                    {
                        break;
                    }
                    if (pi.isProcessCompleted)
                    {
                        Current.RemoveProcess(dbProcessObject.ID.Value);
                        if (pi.Exception == null)
                        {
                            break;
                        }
                        throw new Exception("Ошибка обработки!", pi.Exception);
                    }
                    if (pi.isUpdateInBackground)
                    {
                        pi.Process = null;
                        break;
                    }
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch (Exception e)
            {
                // Any failure, including a failure reported by DoWork, drops the tracking entry
                // and reaches the caller wrapped in a message naming the object and its stage.
                if (this.ContainsKey(dbProcessObject.ID.Value))
                {
                    Current.RemoveProcess(dbProcessObject.ID.Value);
                }
                string dbg_msg = string.Format("Ошибка обработки объекта {0} диаграммы на стадии {1}", po, po.CurrentItem);
                log($"{dbg_msg} {e}");

                throw new Exception(dbg_msg, e);
            }
        }

        /// <summary>
        /// Добавление обрабатываемого процесса
        /// </summary>
        public void AddNewProcess(ProcessInfo info)
        {
            try
            {
                // Writes under the holder's lock and replaces any existing entry for the same
                // object ID.
                Lock();
                log(String.Format("AddNewProcess({0})", info.PO.PO.ID.Value), GetType().Name, RaldaVia.Common.Logging.LogLevel.Info);
                innerHashtable[info.PO.PO.ID.Value] = info;
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Удаление обрабатываемого процесса
        /// </summary>
        public void RemoveProcess(Guid id)
        {
            try
            {
                Lock();
                log(String.Format("RemoveProcess({{{0}}})", id), GetType().Name, RaldaVia.Common.Logging.LogLevel.Info);
                // An unknown ID leaves the table unchanged, but the ID is still removed from the
                // business client's local dictionary, which needs a connected monitor.
                if (innerHashtable.ContainsKey(id))
                    innerHashtable.Remove(id);
                thread.Client.RemoveFromLocalDictionary(id);
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Добавление информации о задачах, запущенных асинхронно
        /// </summary>
        public void AddThreadInfo(ProcessInfo info)
        {
            try
            {
                // Writes under the writer lock; a later DoWork on the same thread replaces the
                // entry.
                rwl.AcquireWriterLock(ReaderWriterLockTimeout);
                runningThreads[System.Threading.Thread.CurrentThread.ManagedThreadId] = info;
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Удаление информации о задачах, запущенных асинхронно
        /// </summary>
        public void RemoveThreadInfo()
        {
            try
            {
                rwl.AcquireWriterLock(ReaderWriterLockTimeout);
                // Removes only the entry of the calling thread; a thread with no entry is a no-op.
                if (runningThreads.ContainsKey(System.Threading.Thread.CurrentThread.ManagedThreadId))
                    runningThreads.Remove(System.Threading.Thread.CurrentThread.ManagedThreadId);
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Информация о запущенной асинхронно задачи
        /// по id потока
        /// </summary>
        private ProcessInfo GetProcessInfo(int threadID)
        {
            try
            {
                // Returns null when the thread has no registered process.
                rwl.AcquireReaderLock(ReaderWriterLockTimeout);
                ProcessInfo pi;
                if (runningThreads.TryGetValue(threadID, out pi))
                    return pi;
                else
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
        #endregion

        /// <summary>
        /// Builds a process object from server file metadata: object, process and item IDs are
        /// filled as relational objects, and import objects also get the file name and signature.
        /// </summary>
        public static cg.PROCESS_OBJECT GetProcessObject(FileMetadata meta)
        {
            IDictionary<String, object> objects = new Dictionary<string, object>();
            objects["Object"] = meta.Object;
            objects["ProcessID"] = meta.ProcessID;
            objects["ProcessItemID"] = meta.ProcessItemID;

            cg.PROCESS_OBJECT result = new cg.PROCESS_OBJECT();
            Processes.fillRelationalObjects(result, objects);
            IXRARIX.Entities.PROCESS_IMPORT_OBJECT processImportObject = result.PO as IXRARIX.Entities.PROCESS_IMPORT_OBJECT;
            if (processImportObject != null)
            {
                Objects.SetStringSafe(processImportObject.FILE_NAME, DataFile.Get(meta));
                Objects.SetStringSafe(processImportObject.SIGNATURE, DataFile.GetSignature(meta));
            }

            // An empty context string gives an empty context; otherwise the string must parse as a
            // JSON object, or JObject.Parse throws.
            result.Context = string.IsNullOrEmpty(DataFile.GetContext(meta)) ? new ProcessContext() : new ProcessContext(Newtonsoft.Json.Linq.JObject.Parse(DataFile.GetContext(meta)));
            return result;
        }

        public partial class BusinessMonitor : SafeLoopThreadWithUpdate
        {
            /// <summary>
            /// Message types recorded as acknowledged after handling, so a later message with the
            /// same ID is only logged. FileMetadata and process move messages are not in this list
            /// and are handled every time they arrive.
            /// </summary>
            List<MessageType> _messageTypesForAcks = new List<MessageType>()
            {
                MessageType.FileDeletedFromServer,
                MessageType.FileMetadataListForceResend,
                MessageType.GetRunningsWithPosition
            };
            /// <summary>
            /// WebSocket address built in the constructor; set only when SignalR is off.
            /// </summary>
            string _wsUrl;

            /// <summary>
            /// TryAdd keeps an existing entry. A fresh entry holds the start item, so CheckLastItem
            /// returns false for a start-item request under that ID until another item is recorded.
            /// </summary>
            void AddRunning(Guid id)
            {
                _cachedLastItems.TryAdd(id, ComponentsDiagram.Current.StartID);
            }
            /// <summary>
            /// Drops the object from the last-item cache and from the diagram's process table.
            /// </summary>
            void RemoveRunning(Guid id)
            {
                Guid leftOnTheWay;
                _cachedLastItems.TryRemove(id, out leftOnTheWay);
                ComponentsDiagram.Current.RemoveProcess(id);
            }
            void SetLastItem(Guid poId, Guid piId)
            {
                _cachedLastItems[poId] = piId;
            }
            /// <summary>
            /// Throws KeyNotFoundException for an object never added through AddRunning.
            /// </summary>
            Guid GetLastItem(Guid poId)
                => _cachedLastItems[poId];

            /// <summary>
            /// Returns false when the item equals the last one recorded for the object; otherwise
            /// records it and returns true. For example, with A recorded, B returns true and
            /// records B, and a second B returns false.
            /// </summary>
            public bool CheckLastItem(cg.PROCESS_OBJECT po, ProcessItem newItem)
            {
                if (GetLastItem(po.ID) == newItem.ID)
                {
                    return false;
                }
                SetLastItem(po.ID, newItem.ID);
                return true;
            }
            BusinessClient _client;
            public BusinessClient Client
            {
                get
                {
                    return _client;
                }
            }

            public bool IsSignalR
            {
                get
                {
                    // Read from the diagram's parameters on every access, defaulting to false,
                    // which selects WebSockets.
                    return ComponentTools.GetParameter(ComponentsDiagram.Current, "IsSignalR", false);
                }
            }
            public Guid SettingsID
            {
                get
                {
                    // Throws InvalidOperationException if the diagram's SettingsID has no value.
                    return ComponentsDiagram.Current.settingsID.Value;
                }
            }
            public CancellationToken CancellationToken
            {
                get
                {
                    return CancellationTokenSource.Token;
                }
            }

            /// <summary>
            /// Creates the last-item cache and cancellation source, and when SignalR is off derives
            /// the WebSocket address from the client's connection string.
            /// </summary>
            public BusinessMonitor(BusinessClient client) : base("BusinessMonitorLoopThread", null)
            {
                _client = client;
                _cachedLastItems = new System.Collections.Concurrent.ConcurrentDictionary<Guid, Guid>();
                CancellationTokenSource = new CancellationTokenSource();
                if (!IsSignalR)
                {
                    string connectionString = client.ConnectionString;
                    var match = new Regex("(\\w+):\\/\\/([^\\/]+)\\/(.+)");
                    var m = match.Match(connectionString);
                    _wsUrl = $"ws://{m.Groups[2]}/ws/{m.Groups[3]}";
                    ComponentsDiagram.log($"Используются Веб-сокеты (\"{_wsUrl}\")");
                }
            }

            /// <summary>
            /// Connects once and handles messages until the socket closes or the token is
            /// cancelled; any exception, cancellation included, is logged and ends this call, and
            /// TryLoop reconnects on a later iteration.
            /// </summary>
            private async Task Listen()
            {
                try
                {
                    using (ClientWebSocket webSocket = new ClientWebSocket())
                    {
                        Uri serverUri = new Uri(_wsUrl);
                        ComponentsDiagram.log($"Подключение к {serverUri}...");
                        await webSocket.ConnectAsync(serverUri, CancellationToken).ConfigureAwait(false);
                        ComponentsDiagram.log($"Подключено к {serverUri}");
                        while (webSocket.State == WebSocketState.Open)
                        {
                            CancellationToken.ThrowIfCancellationRequested();

                            // A message may span several frames, so each frame goes into its own
                            // 4096-byte buffer until EndOfMessage; for example receives of 4096,
                            // 4096 and 1808 bytes are joined into one 10000-byte array.
                            var readedMessages = new List<ArraySegment<byte>>();
                            int totalCountOfReadBytes = 0;
                            bool endOfMessage;
                            do
                            {
                                var arraySegment = new ArraySegment<byte>(new byte[4096]);
                                var result = await webSocket.ReceiveAsync(arraySegment, CancellationToken).ConfigureAwait(false);
                                readedMessages.Add(new ArraySegment<byte>(arraySegment.Array, 0, result.Count));
                                totalCountOfReadBytes += result.Count;
                                arraySegment = default;
                                endOfMessage = result.EndOfMessage;
                            }
                            while (!endOfMessage);
                            CancellationToken.ThrowIfCancellationRequested();
                            byte[] serializedMessage = new byte[totalCountOfReadBytes];
                            int currentCount = 0;
                            for (int i = 0; i < readedMessages.Count; i++)
                            {
                                ArraySegment<byte> send = readedMessages[i];
                                var count = send.Count;
                                Buffer.BlockCopy(send.Array, 0, serializedMessage, currentCount, count);
                                currentCount += count;
                            }
                            var msg = MsgPackHelper.Deserialize(serializedMessage);
                            byte acked;
                            // A message whose ID was already acknowledged is only logged, so a
                            // redelivered reset or deletion runs once.
                            if (ComponentsDiagram.Current.ackedIDs.TryGetValue(msg.GetID(), out acked))
                            {
                                ComponentsDiagram.log($"{msg}", GetType().Name, RaldaVia.Common.Logging.LogLevel.Info);
                            }
                            else
                            {
                                Guid runningId;
                                // Every message carrying a running ID seeds the last-item cache
                                // before it is dispatched.
                                if (msg.TryGetRunningID(out runningId))
                                {
                                    AddRunning(runningId);
                                }
                                CancellationToken.ThrowIfCancellationRequested();
                                WrappedMessage wrappedMessage = msg as WrappedMessage;
                                if (wrappedMessage != null)
                                {
                                    FileMetadata fileMetadata = wrappedMessage.ToFileMetadata();
                                    // The process object is built for every single message,
                                    // although only the move notifications use it.
                                    cg.PROCESS_OBJECT po = ComponentsDiagram.GetProcessObject(fileMetadata);
                                    var meta_type = MessageTypeAccessor.GetMessageType(msg);
                                    switch (meta_type)
                                    {
                                        case MessageType.FileMetadata:
                                            {
                                                // File metadata triggers a diagram step on the
                                                // thread pool, after restoring its data file if
                                                // needed.
                                                Execute(fileMetadata);
                                                break;
                                            }
                                        case MessageType.ProcessEntered:
                                            {
                                                ProcessItemEventArgs processItemEventArgs = new ProcessItemEventArgs(po.CurrentItem, po.PO);
                                                processItemEventArgs.SetAction(ProcessItemAction.ProcessEntered);
                                                ComponentsDiagram.Current.OnProcessMoved(processItemEventArgs);
                                                break;
                                            }
                                        case MessageType.ProcessOut:
                                            {
                                                ProcessItemEventArgs processItemEventArgs = new ProcessItemEventArgs(po.CurrentItem, po.PO);
                                                processItemEventArgs.SetAction(ProcessItemAction.ProcessOut);
                                                ComponentsDiagram.Current.OnProcessMoved(processItemEventArgs);
                                                break;
                                            }
                                        case MessageType.FileDeletedFromServer:
                                            {
                                                // The read position is stored on the server before
                                                // the object is dropped locally.
                                                Client.SetLastRead(MessageType.FileDeletedFromServer, fileMetadata.ID);
                                                RemoveRunning(fileMetadata.ID);
                                                break;
                                            }
                                        // An unexpected message type throws out of the receive
                                        // loop, ending this connection; the message is not
                                        // acknowledged.
                                        default:
                                            throw new NotSupportedException();
                                    }
                                }
                                else
                                {
                                    WrappedMessageList wrappedMessageList = msg as WrappedMessageList;
                                    if (wrappedMessageList != null)
                                    {
                                        var meta_type = MessageTypeAccessor.GetMessageType(msg);
                                        switch (meta_type)
                                        {
                                            case MessageType.FileMetadataListForceResend:
                                                {
                                                    // Marks the resend as read, then for each listed
                                                    // object downloads its file, runs the reset process
                                                    // with it and stops tracking the object.
                                                    Client.SetLastRead(MessageType.FileMetadataListForceResend, default(Guid?));
                                                    foreach (var dataBackup_file_metadata in wrappedMessageList.ToFileMetadataList())
                                                    {
                                                        byte[] file = LoadFile(dataBackup_file_metadata.ID);
                                                        RaldaVia.Common.Process taskProcess
                                                            = new RaldaVia.Common.Process("ResetProcessObjectProcess", ComponentsDiagram.GetProcessObject(dataBackup_file_metadata));
                                                        taskProcess.SetInArg("file", file);
                                                        Env.Current.HandleProcess(taskProcess);
                                                        RemoveRunning(dataBackup_file_metadata.ID);
                                                        ComponentsDiagram.log(String.Format("[Reset] Удалён ProcessObject({{{0}}})", dataBackup_file_metadata.ID), GetType().Name, RaldaVia.Common.Logging.LogLevel.Info);
                                                    }
                                                    break;
                                                }
                                            case MessageType.GetRunningsWithPosition:
                                                {
                                                    // Re-announces every tracked process as out of its
                                                    // item, then asks the server again to start or
                                                    // continue each unfinished one, depending on whether
                                                    // it sits on the start item.
                                                    Client.SetLastRead(MessageType.GetRunningsWithPosition, default(Guid?));
                                                    foreach (var info in ComponentsDiagram.Current.Values)
                                                    {
                                                        ProcessItemEventArgs processItemEventArgs = new ProcessItemEventArgs(info.PO.CurrentItem, info.PO.PO);
                                                        processItemEventArgs.SetAction(ProcessItemAction.ProcessOut);
                                                        ComponentsDiagram.Current.OnProcessMoved(processItemEventArgs);
                                                        if (!info.isProcessCompleted)
                                                        {
                                                            if (info.PO.CurrentItem.ID == ComponentsDiagram.Current.StartID)
                                                            {
                                                                Start(info.PO);
                                                            }
                                                            else
                                                            {
                                                                Continue(info.PO);
                                                            }
                                                        }
                                                    }
                                                    break;
                                                }
                                            default:
                                                throw new NotSupportedException();
                                        }
                                    }
                                    else
                                    {
                                        throw new NotSupportedException();
                                    }
                                }

                                // Acknowledgement is recorded only after handling succeeded, so a
                                // message whose handling threw is handled again if resent.
                                if (_messageTypesForAcks.Contains(MessageTypeAccessor.GetMessageType(msg)))
                                {
                                    ComponentsDiagram.Current.ackedIDs[msg.GetID()] = 0;
                                }
                            }
                        }
                        // Reached only when the socket is no longer open; the using block then
                        // disposes the socket.
                        await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken).ConfigureAwait(false);
                    }
                }
                catch (Exception e)
                {
                    ComponentsDiagram.log(e.ToString(), GetType().Name + ".Listen", RaldaVia.Common.Logging.LogLevel.Error);
                }
            }
            /// <summary>
            /// Requests a move into the object's current item and then confirms it; web errors are
            /// logged, and any other exception reaches the caller.
            /// </summary>
            public void Start(cg.PROCESS_OBJECT po)
            {
                try
                {
                    ComponentsDiagram.log($"{po}", GetType().Name, RaldaVia.Common.Logging.LogLevel.Info);
                    Client.ChangeToMoveToItem(po, po.ID);
                    ComponentsDiagram.log(string.Format("Запрос перемещения {0} из {1}", po, po.CurrentItem), GetType().Name, RaldaVia.Common.Logging.LogLevel.Info);
                    Client.Confirm(po, po.ID);
                }
                catch (WebException we)
                {
                    ComponentsDiagram.log(string.Format("{0} {1}", po, we), GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
                }
            }
            /// <summary>
            /// Confirms only, without requesting a move first; web errors are logged.
            /// </summary>
            public void Continue(cg.PROCESS_OBJECT po)
            {
                try
                {
                    ComponentsDiagram.log(string.Format("Запрос перемещения {0} из {1}", po, po.CurrentItem), GetType().Name, RaldaVia.Common.Logging.LogLevel.Info);
                    Client.Confirm(po, po.ID);
                }
                catch (WebException we)
                {
                    ComponentsDiagram.log(string.Format("{0} {1}", po, we), GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
                }
            }
            /// <summary>
            /// Downloads the whole file into memory and returns it as an array.
            /// </summary>
            public byte[] LoadFile(Guid id)
            {
                MemoryStream ms = new MemoryStream();
                try
                {
                    this.Client.GetFile(id, ms);
                    return ms.ToArray();
                }
                finally
                {
                    ms.Dispose();
                }
            }
            /// <summary>
            /// Restores the data file when its recorded path is missing locally, then runs DoWork
            /// on the thread pool. If the restore fails, the step is logged and not run.
            /// </summary>
            public void Execute(FileMetadata meta)
            {
                try
                {
                    // An empty path means the object has no data file and nothing is downloaded.
                    if (!string.IsNullOrEmpty(DataFile.Get(meta)) && !File.Exists(DataFile.Get(meta)))
                    {
                        string fileName = IOTools.GetTempFileName(IOTools.TempDirectory);
                        using (Stream fs = File.Create(fileName))
                        {
                            _client.GetFile(meta.ID, fs);
                        }
                        // The metadata is pointed at the new temporary file, so the process object
                        // built below uses the restored path.
                        DataFile.Set(meta, fileName);
                    }
                }
                catch (Exception e)
                {
                    ComponentsDiagram.log(string.Format("Ошибка при восстановлении файла {0}:\n{1}", DataFile.Get(meta), e), GetType().Name + ".Listen", RaldaVia.Common.Logging.LogLevel.Error);
                    return;
                }
                // The process object is built inside the task, after the file path has been
                // updated. Only faulted tasks are logged; a task cancelled before it starts is
                // silent, and DoWork logs its own errors.
                Task.Run(() => ComponentsDiagram.Current.DoWork(ComponentsDiagram.GetProcessObject(meta)), CancellationToken).ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        ComponentsDiagram.log(string.Format("{0}", t.Exception), GetType().Name + ".DoWork", RaldaVia.Common.Logging.LogLevel.Error);
                    }
                    return;
                });
            }

            #region связь

            /// <summary>
            /// Закрываем соединение
            /// </summary>
            public async Task Close()
            {
                // A set connection is stopped and always disposed, even when stopping fails.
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

                // Waits up to 20 seconds for the loop thread to exit, then logs and aborts it.
                if (!this.Join(TimeSpan.FromSeconds(20)))
                {
                    ComponentsDiagram.log("ComponentsDiagram: Stop by hand. MessageReceiveThread exit timeout.");
                    this.Abort();
                }
            }



            /// <summary>
            /// With WebSockets each iteration blocks in Listen until that connection ends; errors
            /// wait ErrorTimeout and a normal end waits LoopTimeout. With SignalR the loop only
            /// waits. Both paths return true.
            /// </summary>
            protected override bool TryLoop(out TimeSpan timeout)
            {
                if (!IsSignalR)
                {
                    try
                    {
                        Listen().Wait();
                    }
                    catch (Exception we)
                    {
                        ComponentsDiagram.log(we.ToString(), GetType().Name + ".Loop", RaldaVia.Common.Logging.LogLevel.Error);
                        timeout = TimeSpan.FromSeconds(ErrorTimeout);
                        return true;
                    }
                }
                timeout = TimeSpan.FromSeconds(LoopTimeout);
                return true;
            }
            #endregion
        }
    }
}
