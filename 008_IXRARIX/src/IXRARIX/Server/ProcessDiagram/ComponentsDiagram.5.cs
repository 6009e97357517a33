/*
 * Keeps a diagram of handler nodes and the paths between them, loads it as XML and saves it back,
 * and moves process objects through the nodes one step at a time. The XML is read from a CLOB on
 * the BusinessDiagram server; if the server has none, a local process_diagram.xml is used and then
 * uploaded. RunProcess records a ProcessInfo under the current stream's DB_ID, passes the object
 * to the BusinessMonitor and polls until that info stops or finishes. The monitor receives file
 * metadata over SignalR or a raw WebSocket, restores the file and runs DoWork, which executes one
 * handler and then sends the object on. InitializeFromData must succeed before LoadSettings,
 * SaveSettings or RunProcess, because they depend on the monitor and on settingsID, which it sets.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using BusinessDiagramModel.ServerLibrary;
using GEst.Expression;
using IES.BusinessClientBind;
using IES.BusinessDiagram.Common;
using IXRARIX.Common.BusinessDiagram;
using IXRARIX.Common.ProcessDiagram;
using IES.DenormalizedTables;
using IXRARIX.Entities;
using IES.Interface.FrzlService;
using IES.Interface.Helpers;
using IES.Interface.ProcessHelpers;
using IES.Interface.Utility;
using IES.XmlSerializers;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace IXRARIX.Server.ProcessDiagram
{
    internal partial class ComponentsDiagram : CacheTypes.Dictionary2<Guid, ProcessInfo>
    {
        /// <summary>
        /// Both versions are read from the singleton. clientVersion is fixed in the constructor,
        /// and serverVersion is assigned only in InitializeFromData, which refuses to start when
        /// the server is older than the client.
        /// </summary>
        public static Version ClientVersion => Current.clientVersion;
        public static Version ServerVersion => Current.serverVersion;

        /// <summary>
        /// InitializeFromData first sets this to null and assigns a monitor only after the server
        /// version check passes. If it fails before that point, every member that goes through the
        /// monitor fails.
        /// </summary>
        public ComponentsDiagram.BusinessMonitor Thread => thread;

        /// <summary>
        /// Read lazily from the first company settings entry and then cached. A null or whitespace
        /// DIAGRAMM_ROUTING_KEY becomes an empty string, which is also cached. Otherwise the value
        /// is trimmed, so " seg1 " becomes "seg1". Later changes to the settings are not picked up
        /// once a value is stored.
        /// </summary>
        private string DiagrammRoutingKey
        {
            get
            {
                //необходимо получить routingKey-й параметр сегмента для отправки сообщений
                //в очередь сегмента обработки диаграммы. 
                if (diagrammRoutingKey == null)
                {
                    //получаем первый между на сервере (организация такая  только одна)
                    var coSet = ((CacheTypes.Dictionary2<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetItems()[0];
                    //получаем routing key
                    diagrammRoutingKey = String.IsNullOrWhiteSpace(coSet.Value.DIAGRAMM_ROUTING_KEY) ? string.Empty : coSet.Value.DIAGRAMM_ROUTING_KEY.Trim();
                }
                return diagrammRoutingKey;
            }
        }

        /// <summary>
        /// Every handler added through AddProcessItem forwards its own ProcessMoved event here
        /// through pi_ProcessMoved, with the diagram as the sender. One subscription on the diagram
        /// therefore sees moves in every node.
        /// </summary>
        public event ProcessEnteredHandler ProcessMoved;
        protected virtual void OnProcessMoved(ProcessItemEventArgs e)
        {
            ProcessMoved?.Invoke(this, e);
        }

        /// <summary>
        /// current is assigned before RegisterDiagrammTypes because that method calls
        /// Current.RegisterType. This way the registration lands in this instance's types and
        /// type_items_etalon, which must already exist at that point. Creating another instance
        /// replaces the singleton.
        /// </summary>
        public ComponentsDiagram()
        {
            processItems = new Dictionary<Guid, ProcessItem>();
            runningThreads = new Dictionary<int, ProcessInfo>();
            types = new Dictionary<Type, string>();
            type_items_etalon = new Dictionary<Type, ProcessItem>();
            _paths = new List<ProcessItemPath>();
            lock_obj = new object();
            threads = new List<System.Threading.Thread>();
            clientVersion = new Version("1.0.6.2");
            rwl = new ReaderWriterLock();
            current = this;
            Name = "Диаграмма процессов";
            RegisterDiagrammTypes();
            innerHashtable = new Dictionary<Guid, ProcessInfo>();
        }

        /// <summary>
        /// Runs once before any instance exists, so the Snapshot isolation level is already set
        /// when the first constructor runs.
        /// </summary>
        static ComponentsDiagram()
        {
            isolationLevel = IsolationLevel.Snapshot;
        }

        /// <summary>
        /// Only the table of running processes is replaced after the base reset. Diagram nodes,
        /// paths and registered types stay as they are.
        /// </summary>
        protected override void ResetState()
        {
            base.ResetState();
            innerHashtable = new Dictionary<Guid, ProcessInfo>();
        }

        /// <summary>
        /// Only the types listed here can be created by LoadSettings, which matches them by short
        /// class name. AddProcessItem rejects any other type. A type whose constructor throws is
        /// logged by RegisterType and left out, so its nodes later fail to load.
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
            Current.RegisterType(typeof(WaitFileProcessItem), "Ожидание файла");
            Current.RegisterType(typeof(ResponseProcessItem), "Обработка ответов ЦС");
            Current.RegisterType(typeof(SchetMtrOutCreateProcessItem), "Раскассирование");
            Current.RegisterType(typeof(SPExecProcessItem), "Выполнение хранимой процедуры");
            Current.RegisterType(typeof(LogProcessItem), "Логирование");
            Current.RegisterType(typeof(AnswerProcessItem), "Ответ в интеграционную очередь");
            Current.RegisterType(typeof(ExceptionProcessItem), "Прерывание по условию");
            Current.RegisterType(typeof(ProcessRunProcessItem), "Выполнение именованного процесса");
            Current.RegisterType(typeof(DenormalizationUpdateProcessItem), "Выполнение обновления файлов по критериям обновления");
            Current.RegisterType(typeof(FrzlCreateProcessItem), "Создание сообщений в ФРЗЛ");
        }

        #region -- Поля --

        /// <summary>
        /// Maps each registered handler type to its display description. SaveSettings writes these
        /// as type elements, and LoadSettings uses them to resolve type names.
        /// </summary>
        public Dictionary<Type, string> RegistredTypes => types;

        public Dictionary<Guid, ProcessItem> ProcessItems => processItems;

        public List<ProcessItemPath> ProcessItemPaths => _paths;

        /// <summary>
        /// Returns the first StartProcessItem in dictionary order. LINQ First throws
        /// InvalidOperationException if the diagram has no start node, for example when
        /// LoadSettings found no diagram.
        /// </summary>
        public Guid StartID => processItems.First(x => x.Value is StartProcessItem).Value.ID;

        /// <summary>
        /// Creates an instance on first access when none exists. The constructor also stores itself
        /// here, so the last constructed instance is the one every static call uses.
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
        /// Returns the template instance created during registration, or null for a type that was
        /// never registered or whose construction failed.
        /// </summary>
        public ProcessItem GetEtalonItem(Type type)
        {
            type_items_etalon.TryGetValue(type, out var item);
            return item;
        }

        #endregion

        #region -- Методы --

        /// <summary>
        /// Adds the nodes and paths to the existing collections without clearing them. If this runs
        /// a second time, processItems.Add throws on duplicate IDs; that error is caught for each
        /// element, logged, and the element is skipped. Errors outside element parsing are logged
        /// and the method returns normally, so callers never see an exception from it.
        /// </summary>
        public void LoadSettings()
        {
            using (var ms = new MemoryStream())
            {
                try
                {
                    // Both checks run before any server call, because the client is bound to this
                    // settings ID.
                    if (!settingsID.HasValue)
                        throw new Exception("В IESHolders.xml необходимо указывать SettingsID, " +
                            "если Вы используете BusinessClient");
                    if (settingsID == Guid.Empty)
                        throw new Exception("В IESHolders.xml необходимо указывать ненулевой SettingsID, " +
                            "если Вы используете BusinessClient");

                    // When GetClob reports false, the local file is read. If that file does not
                    // exist, the method returns with nothing loaded and logs nothing.
                    if (!thread.Client.GetClob(ms))
                    {
                        string fileName = IESSystem.CurrentHolder.BinDir;
                        // GetDirectoryName strips the last path segment of BinDir. A value like
                        // C:\srv\bin\ keeps bin and gives C:\srv\bin\process_diagram.xml, while
                        // C:\srv\bin gives C:\srv\process_diagram.xml.
                        fileName = Path.Combine(Path.GetDirectoryName(fileName), "process_diagram.xml");
                        if (!File.Exists(fileName))
                        {
                            return;
                        }
                        using (FileStream fs = File.OpenRead(fileName))
                        {
                            fs.CopyTo(ms);

                            // CopyTo leaves the file stream at its end. Rewinding it lets SaveClob
                            // upload the whole file, and rewinding ms lets the XmlReader below
                            // start at the first byte.
                            fs.Seek(0, SeekOrigin.Begin);
                            thread.Client.SaveClob(fs);

                            ms.Seek(0, SeekOrigin.Begin);
                        }
                    }

                    // Holds the most recent process_item. Each following param element is applied
                    // to it, so params must come after their node in document order. A param
                    // before any node dereferences null, which is caught and logged.
                    ProcessItem item = null;
                    using (XmlReader xr = XmlReader.Create(ms))
                    {
                        while (xr.Read())
                        {
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                try
                                {
                                    var currentElement = xr.Name;
                                    if (currentElement == "param")
                                    {
                                        var pName = xr.GetAttribute("name");
                                        var pDescr = xr.GetAttribute("description");
                                        var pType = Helper.GetTypeByName(xr.GetAttribute("type"));

                                        // The parameter set is defined by the handler class
                                        // itself. Names in the XML that the handler lacks are
                                        // logged and ignored.
                                        if (!item.Parameters.ContainsKey(pName))
                                        {
                                            Log.Message($"В обработчике процессов {item.GetType().Name} " +
                                                $"нет параметра с именем {pName}");
                                            continue;
                                        }

                                        // A type name that GetTypeByName cannot resolve skips the
                                        // param silently, after the name check above has passed.
                                        if (pType == null) continue;
                                        // Dictionary-typed parameters read their own child XML
                                        // into the existing RealParameter instance. Lexem
                                        // subclasses are parsed from the element text, and empty
                                        // text keeps the handler's default. Anything else goes
                                        // through Convert.ChangeType, for example "42" with Int32
                                        // gives 42.
                                        if (pType.GetInterface("IDictionary") != null) //Если параметер типа словарь
                                        {
                                            ((IXmlSerializable)item.Parameters[pName].RealParameter).ReadXml(xr);
                                        }
                                        else if (pType.IsSubclassOf(typeof(Lexem)))
                                        {
                                            var str = xr.ReadString();
                                            if (string.IsNullOrEmpty(str)) continue;

                                            item.Parameters[pName].RealParameter = GEst.Expression.Mascot.StringToExpression(str);
                                        }
                                        else
                                        {
                                            var str = xr.ReadString();
                                            item.Parameters[pName].RealParameter = Convert.ChangeType(str, pType);
                                        }
                                    }
                                    else if (currentElement == "process_item")
                                    {
                                        var dgId = xr.GetAttribute("id");
                                        string typeName = xr.GetAttribute("type");
                                        // Lookup is by short class name against the registered
                                        // types. An unknown name makes First throw, which is
                                        // caught and logged. Because item is not reassigned in
                                        // that case, the params that follow are checked against
                                        // the previous node.
                                        var type = Current.RegistredTypes.First(x => String.Equals(x.Key.Name, typeName)).Key;
                                        var obj = (ProcessItem)Activator.CreateInstance(type);
                                        obj.ID = new Guid(dgId);
                                        Current.AddProcessItem(obj);

                                        item = obj;
                                    }
                                    else if (currentElement == "process_path")
                                    {
                                        // The from node must already be loaded, or First throws
                                        // and the path is skipped. An empty to attribute gives a
                                        // path with no target.
                                        var path = new ProcessItemPath();
                                        path.ID = new Guid(xr.GetAttribute("id"));
                                        var @from = Current.ProcessItems.First(
                                            x => String.Equals(x.Key.ToString(), xr.GetAttribute("from")));
                                        path.From = @from.Value;
                                        var to = xr.GetAttribute("to");
                                        if (!String.IsNullOrEmpty(to))
                                        {
                                            var dest = Current.ProcessItems.First(x => String.Equals(x.Key.ToString(), to));
                                            path.To = dest.Value;
                                        }
                                        // Convert.ToInt32 of a missing attribute (null) yields 0.
                                        // active is true only for the exact strings "true" or "1",
                                        // so "True" gives false.
                                        path.Priority = Convert.ToInt32(xr.GetAttribute("priority"));
                                        var active = xr.GetAttribute("active");
                                        path.Active = String.Equals(active, "true") || String.Equals(active, "1");
                                        // ReadToDescendant moves the reader into the condition
                                        // child. The outer loop then continues reading from that
                                        // position.
                                        if (xr.ReadToDescendant("condition"))
                                        {
                                            var condition = xr.ReadString();
                                            path.Condition = (Lexem)GEst.Expression.Mascot.StringToExpression(condition);
                                        }

                                        // AddProcessItemPath also registers the path on its source
                                        // node's outgoing list.
                                        Current.AddProcessItemPath(path);
                                    }
                                    else if (currentElement == "ui_item_info")
                                    {
                                        var dgItemId = xr.GetAttribute("process_item_id");
                                        // Layout entries for node IDs that are not loaded are
                                        // skipped. Missing coordinate attributes convert to 0.
                                        if (!Current.ProcessItems.TryGetValue(new Guid(dgItemId), out var pi)) continue;

                                        pi.X = Convert.ToInt32(xr.GetAttribute("x"));
                                        pi.Y = Convert.ToInt32(xr.GetAttribute("y"));
                                        pi.Width = Convert.ToInt32(xr.GetAttribute("width"));
                                        pi.Height = Convert.ToInt32(xr.GetAttribute("height"));
                                        pi.ZIndex = Convert.ToInt32(xr.GetAttribute("zindex"));
                                    }
                                    else if (currentElement == "ui_path_info")
                                    {
                                        var pathId = xr.GetAttribute("process_path_id");
                                        // Paths are matched by the string form of their Guid. An
                                        // unmatched ID skips the entry.
                                        var path = Current.ProcessItemPaths.FirstOrDefault(x => String.Equals(x.ID.ToString(), pathId));
                                        if (path == null) continue;

                                        path.OrientationFrom =
                                            Convert.ToInt32(xr.GetAttribute("orientation_from"));
                                        path.OrientationTo =
                                            Convert.ToInt32(xr.GetAttribute("orientation_to"));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Message($"Ошибка парсинга диаграммы процессов {ex.CloneMessage()}");
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Message($"Ошибка загрузки диаграммы процессов {ex.CloneMessage()}");
                }
            }
        }

        /// <summary>
        /// Writes the diagram to the local process_diagram.xml first and then uploads that file's
        /// bytes as the server CLOB. Sections are written in the order types, nodes with params,
        /// paths, node layout, path layout. LoadSettings depends on nodes coming before paths and
        /// layout, and it has no branch for the type elements.
        /// </summary>
        public void SaveSettings()
        {
            var settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";
            settings.Encoding = Encoding.Default;

            // Same path rule as in LoadSettings, so the file written here is the one the fallback
            // there reads.
            string fileName = IESSystem.CurrentHolder.BinDir;
            fileName = Path.Combine(Path.GetDirectoryName(fileName), "process_diagram.xml");

            using (var writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("diagramm_info");
                writer.WriteWhitespace("");

                foreach (var item in Current.RegistredTypes)
                {
                    writer.WriteStartElement("type");
                    writer.WriteAttributeString("name", item.Key.Name);
                    writer.WriteAttributeString("fullname", item.Key.FullName);
                    writer.WriteAttributeString("descr", item.Value);
                    writer.WriteEndElement();
                }
                writer.WriteWhitespace("");

                foreach (var item in Current.ProcessItems)
                {
                    writer.WriteStartElement("process_item");
                    writer.WriteAttributeString("id", item.Key.ToString());
                    writer.WriteAttributeString("type", item.Value.GetType().Name);

                    // Each param is written as name, description and short type name, with the
                    // value as element content, which is the layout LoadSettings parses.
                    foreach (var subItem in item.Value.Parameters)
                    {
                        var param = subItem.Value;
                        writer.WriteStartElement("param");
                        writer.WriteAttributeString("name", param.Name);
                        writer.WriteAttributeString("description", param.Description);
                        writer.WriteAttributeString("type", Helper.GetTypeShortName(param.Type));

                        // A null value writes an empty param element. On reload, Lexem parameters
                        // with empty text keep their defaults.
                        if(param.RealParameter != null)
                        {
                            // Dictionaries must also be IXmlSerializable, which mirrors the
                            // IDictionary branch in LoadSettings that calls ReadXml on the same
                            // parameter.
                            if ((param.RealParameter is IDictionary) && (param.RealParameter is IXmlSerializable))
                            {
                                ((IXmlSerializable)param.RealParameter).WriteXml(writer);
                            }
                            else if(param.RealParameter is Lexem)
                            {
                                // Expressions are written as text with
                                // ExpressionHelper.ExpressionToString, and LoadSettings turns that
                                // text back into an expression with Mascot.StringToExpression.
                                writer.WriteString(ExpressionHelper.ExpressionToString((Lexem)param.RealParameter));
                            }
                            else
                            {
                                // XmlWriter.WriteValue formats typed values in XML schema form,
                                // for example true becomes "true".
                                writer.WriteValue(param.RealParameter);
                            }
                        }

                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteWhitespace("");

                foreach (var item in Current.ProcessItemPaths)
                {
                    writer.WriteStartElement("process_path");
                    writer.WriteAttributeString("id", item.ID.ToString());
                    writer.WriteAttributeString("from", item.From.ID.ToString());
                    // The to attribute is left out for paths without a target, which LoadSettings
                    // reads back as To being null.
                    if(item.To != null)
                        writer.WriteAttributeString("to", item.To.ID.ToString());
                    writer.WriteAttributeString("priority", item.Priority.ToString());
                    // Always written as "true" or "false", one of the two forms LoadSettings
                    // accepts.
                    writer.WriteAttributeString("active", item.Active ? "true" : "false");
                    if (item.Condition != null)
                    {
                        writer.WriteStartElement("condition");
                        writer.WriteString(ExpressionHelper.ExpressionToString(item.Condition));
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteWhitespace("");

                foreach (var item in Current.ProcessItems)
                {
                    writer.WriteStartElement("ui_item_info");
                    writer.WriteAttributeString("process_item_id", item.Key.ToString());
                    writer.WriteAttributeString("x", item.Value.X.ToString());
                    writer.WriteAttributeString("y", item.Value.Y.ToString());
                    writer.WriteAttributeString("width", item.Value.Width.ToString());
                    writer.WriteAttributeString("height", item.Value.Height.ToString());
                    writer.WriteAttributeString("zindex", item.Value.ZIndex.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteWhitespace("");

                foreach (var item in Current.ProcessItemPaths)
                {
                    writer.WriteStartElement("ui_path_info");
                    writer.WriteAttributeString("process_path_id", item.ID.ToString());
                    writer.WriteAttributeString("orientation_from", item.OrientationFrom.ToString());
                    writer.WriteAttributeString("orientation_to", item.OrientationTo.ToString());

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            // These checks run after the local file has been written. An exception here leaves the
            // local file updated while the server copy stays unchanged.
            if (!settingsID.HasValue)
                throw new Exception("В IESHolders.xml необходимо указывать SettingsID, " +
                    "если Вы используете BusinessClient");
            if (settingsID == Guid.Empty)
                throw new Exception("В IESHolders.xml необходимо указывать ненулевой SettingsID, " +
                    "если Вы используете BusinessClient");

            // The finished file is read back whole into memory and sent to the server through the
            // monitor's client.
            using (var ms = new MemoryStream(File.ReadAllBytes(fileName)))
            {
                thread.Client.SaveClob(ms);
            }
        }

        #endregion

        /// <summary>
        /// Adds the DIAGRAMM_PROCESS key, the same context type that RunProcess handles.
        /// </summary>
        public override List<ProcessDescriptor> GetRequiredProcessKeys()
        {
            var res = base.GetRequiredProcessKeys();
            res.Add(new ProcessDescriptor("DIAGRAMM_PROCESS", (string)null));
            return res;
        }

        /// <summary>
        /// CompanySettingsHolder is declared because InitializeFromData and DiagrammRoutingKey read
        /// its first entry.
        /// </summary>
        public override IList<ProcessDependency> GetRequiredHolders()
        {
            var list = base.GetRequiredHolders();
            list.Add(new ProcessDependency("IES", "CompanySettingsHolder"));
            list.Add(new ProcessDependency("IES", "TempFileHolder"));
            return list;
        }

        /// <summary>
        /// The template instance is created before the type is added, so a failing constructor or a
        /// type that is not a ProcessItem never enters types. Registering a type twice throws on
        /// types.Add; this is logged and the first description is kept.
        /// </summary>
        public void RegisterType(Type type, string description)
        {
            try
            {
                var item = (ProcessItem)Activator.CreateInstance(type);
                types.Add(type, description);
                type_items_etalon[type] = item;
            }
            catch (Exception ex)
            {
                Log.Message($"Не возможно создать экземпляр ProcessItem ({type.FullName}) : {ex.CloneMessage()}");
            }
        }

        public void AddProcessItem(ProcessItem pi)
        {
            // The check uses the exact runtime type, so a subclass of a registered type is
            // rejected unless it is registered itself.
            if (!types.ContainsKey(pi.GetType()))
            {
                throw new ArgumentException("Попытка использования незарегистрированного типа элемента диаграммы!");
            }

            //Устанавливаем событие окончания каждого процесса
            //чтобы узнавать о его окончании в каждом потоке
            pi.ProcessMoved += new ProcessItem.ProcessEnteredHandler(pi_ProcessMoved);

            // The event is subscribed before Add, so an item rejected for a duplicate ID stays
            // subscribed even though it never enters the diagram.
            processItems.Add(pi.ID, pi);
        }

        private void pi_ProcessMoved(object sender, ProcessItemEventArgs e)
        {
            OnProcessMoved(e);
        }

        /// <summary>
        /// Links the path into its source node and the global list. From must be set, and duplicate
        /// paths are not checked.
        /// </summary>
        public void AddProcessItemPath(ProcessItemPath path)
        {
            path.From.AddOutPath(path);
            _paths.Add(path);
        }

        /// <summary>
        /// Read under rwl, the same lock that guards runningThreads. A missing key throws
        /// KeyNotFoundException, for example when a message names a node not in the loaded diagram.
        /// </summary>
        public ProcessItem GetProcessItem(Guid key)
        {
            rwl.AcquireReaderLock(Timeout.Infinite);
            try
            {
                return processItems[key];
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// The threads list is guarded by lock_obj, which is separate from both reader-writer
        /// locks.
        /// </summary>
        public void AddThread(System.Threading.Thread thread)
        {
            lock (lock_obj)
            {
                threads.Add(thread);
            }
        }

        public void RemoveThread(System.Threading.Thread thread, IModel channel)
        {

            lock (lock_obj)
            {
                threads.Remove(thread);
            }
            // The channel is disposed after the lock is released, and a null channel is allowed.
            channel?.Dispose();
        }

        /// <summary>
        /// Runs the diagram only when the company's USE_DIAGRAMM flag is set; a null flag counts as
        /// false. Every failure in the setup is written to the file log instead of being rethrown.
        /// A failure before the monitor is created leaves thread null, and a failure during Connect
        /// or Start leaves a monitor that may not be connected.
        /// </summary>
        protected override void InitializeFromData(Dictionary<string, object> data)
        {
            base.InitializeFromData(data);

            var coSet = ((CacheTypes.Dictionary2<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetItems()[0];
            isUsingDiagram = coSet.Value.USE_DIAGRAMM.GetValueOrDefault();

            if (isUsingDiagram)
            {
                try
                {
                    // Guid.Parse throws on a missing or malformed SettingsID. That exception ends
                    // up in the catch below, and no client is created.
                    settingsID = Guid.Parse(Current.GetContextValue("SettingsID"));
                    var serverPath = Current.GetContextValue("ServerPath");
                    if(string.IsNullOrEmpty(serverPath))
                    {
                        throw new Exception("Для работы через BusinessMonitor необходимо указать \"Путь до сервера BusinessDiagram\" (параметр ServerPath)");
                    }

                    thread = null;
                    var client = new BusinessClient(serverPath, settingsID.Value, Current);

                    serverVersion = client.GetServerVersion();
                    Log.Message($"{serverVersion}");
                    Log.Message($"{clientVersion}");

                    if (serverVersion == null)
                    {
                        throw new Exception("Не удалось получить версию сервера");
                    }
                    if (serverVersion < clientVersion)
                    {
                        throw new Exception($"Версия сервера меньше версии клиента: {serverVersion} < {clientVersion}. Обновитесь до версии {serverVersion}");
                    }

                    // The monitor chooses SignalR or WebSocket in its constructor. The client then
                    // connects and the monitor's loop starts.
                    thread = new BusinessMonitor(client);
                    Start();
                    thread.Client.Connect();
                    thread.Start();
                }
                catch (Exception ex)
                {
                    FileLogger.WriteLogMessage($"BClientSafe error {ex}", "BusinessClient", LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// These RabbitMQ shutdown and callback-exception handlers have empty bodies, so any event
        /// routed to them is dropped.
        /// </summary>
        private void model_ModelShutdown(object sender, ShutdownEventArgs e)
        {
        }

        private void connection_ConnectionShutdown(object sender, ShutdownEventArgs e)
        {
        }

        private void model_ModelShutdown(IModel model, ShutdownEventArgs reason)
        {
        }

        private void model_CallbackException(object sender, CallbackExceptionEventArgs e)
        {
        }

        private void connection_ConnectionShutdown(IConnection connection, ShutdownEventArgs reason)
        {
        }

        private void connection_CallbackException(object sender, CallbackExceptionEventArgs e)
        {
        }

        /// <summary>
        /// Closing the monitor is awaited synchronously. Shutdown can therefore block through the
        /// SignalR stop plus up to the 20-second loop stop inside Close. When no monitor exists,
        /// that step is skipped.
        /// </summary>
        protected override void Shutdown()
        {
            base.Shutdown();
            Stop();
            thread?.Close().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Builds a new PathSelector and fills it with Helper.LoadRealObjects from pc, passing the
        /// object's business extension for both extension arguments.
        /// </summary>
        private static SortSpecifications.PathSelector getNormilizedPc(ProcessObject po, SortSpecifications.PathSelector pc)
        {
            var localPc = new SortSpecifications.PathSelector();
            Helper.LoadRealObjects(localPc, BusinessProcessManager.GetExtention(po.PO), BusinessProcessManager.GetExtention(po.PO), pc, false);
            return localPc;
        }

        #region -- Разработка --

        /// <summary>
        /// выполнение действия на очередном шаге обработки потока
        /// </summary>
        /// <param name="po">Partition объект процесса</param>
        /// <returns></returns>
        public bool DoWork(ProcessObject po)
        {
            // Runs one handler step for the object and records it for the current IESThread, which
            // SetProcesStatus depends on. If the handler returns false, the method returns false
            // and does not forward the object. Otherwise, while the process is not stopped and the
            // component status is Run, it rebuilds the object's data and POI and sends it on
            // through the monitor. Exceptions are logged, stored on the ProcessInfo and marked as
            // stopped, and the method still returns true.
            ProcessMonitor._TraceMsg = true;

            ProcessInfo info = null;

            try
            {
                //выборка всей необходимой информации по процессу. Создание контекста процесса.
                //если обработка данного процессора не была, то - создание ProcessInfo(при обработке
                //первого процесса),
                if (po.ProcessItemID == Guid.Empty)
                {
                    // An object that has not visited any node yet starts at the diagram's start
                    // node.
                    po.ProcessItemID = Current.StartID;
                }

                // A stream without a DB_ID is first bound to the current node. The DB_ID is then
                // the key used to find or create the ProcessInfo.
                if (po.PO.CurrentStream.DB_ID == Guid.Empty)
                {
                    po.PO.CurrentStream.SetProcessItem(po.ProcessItemID);
                }

                if (!Current.TryGetItem(po.PO.CurrentStream.DB_ID, ref info))
                {
                    info = new ProcessInfo { ProcessObject = po };
                    Current.AddNewProcess(info);
                }

                // Maps the current IESThread ID to this info so SetProcesStatus calls made inside
                // the handler can find it. The finally block removes the mapping.
                Current.AddThreadInfo(info);

                //Запускаем процессор
                var item = Current.GetProcessItem(po.ProcessItemID);
                Log.Message($"Запуск  обработчика: {item.ID} ({item.GetType().Name})");

                if (!item.DoWork(info, po))
                {
                    return false;
                }

                if (!info.IsStop() && Monitor.GetStatus() == ProcessPartStatus.Run)
                {
                    // The persistence form is rebuilt from the current PO and run through the
                    // extension's post-processing before it is sent to the next node.
                    var pot1 = PersistenceProvider.Create(po.PO, new DiagramRequiredContext());

                    // post-processing
                    pot1 = BusinessProcessManager.GetExtention(po.PO).ExecutePostProcessing(pot1);

                    pot1.PARENT_INSTANCE = po.ParentInstance;
                    pot1 = LoadPOData(po, pot1);

                    // po.POI receives a clone, so it is a separate object from pot1, which is then
                    // applied to the PO.
                    var poi = (SortSpecifications.PathSelector)pot1.Clone();
                    po.POI = poi;
                    po.PO.ApplyPOI(pot1);
                    po.PO.Refresh(false, true);
                    // po.PO is replaced by the conversion result, so code holding the old
                    // reference no longer sees later changes.
                    po.PO = ObjectConverter.Convert<PROCESS_OBJECT>(po.PO, pot1, (ConversionSettings)null);

                    // Continue logs the node being left and hands the object to the Sender under
                    // its stream DB_ID.
                    thread.Continue(po);
                }
                else if (info.StatusManager == null)
                {
                    Current.DestroyStatusManager(info);
                }
            }
            catch (Exception pr)
            {
                Log.Message($"Ошибка в диаграмме процессов на Обработчике: {po?.ProcessTypeName}({po?.ProcessItemID})" +
                    $"  - {pr.CloneMessage()}");
                if (info != null)
                {
                    // Setting ErrorException and Stopped is what RunProcess's polling loop detects
                    // through IsStop. That loop then throws an exception with this error as its
                    // inner exception.
                    info.ErrorException = pr;
                    info.Stopped = true;

                    if (info.StatusManager == null)
                    {
                        Current.DestroyStatusManager(info);
                    }
                }
            }
            finally
            {
                //сброс связанных переменных в нити
                Current.RemoveThreadInfo();
                ProcessMonitor._TraceMsg = false;
            }

            return true;
        }

        /// <summary>
        /// JSON content is parsed into a JToken and converted to a dictionary. XML content is
        /// deserialized as an XmlSerializableDictionary. Any other format returns null.
        /// </summary>
        private static IDictionary<string, object> GetObjectFromString(string content, SerializationFormat type)
        {
            IDictionary<string, object> data = null;
            switch (type)
            {
                case SerializationFormat.Json:
                    JToken json = JToken.Parse(content);
                    data = json.ToObject<IDictionary<string, object>>();
                    break;

                case SerializationFormat.Xml:
                    XmlSerializer serializer = new XmlSerializer(typeof(XmlSerializableDictionary<string, object>));
                    using (StringReader reader = new StringReader(content))
                    {
                        data = (XmlSerializableDictionary<string, object>)serializer.Deserialize(reader);
                    }
                    break;
            }
            return data;
        }

        /// <summary>
        /// Finds the info that DoWork registered for the calling IESThread. Outside a DoWork call,
        /// or when the info has no StatusManager, the call does nothing. Otherwise status and
        /// percent go to the top manager's SetMinPercentStatus.
        /// </summary>
        public void SetProcesStatus(int percent, string status)
        {
            IESThread thr = IESThread.Current;
            ProcessInfo info = GetProcessInfo(thr.ID);

            if (info != null)
            {
                if (info.StatusManager != null)
                {
                    info.StatusManager.TopManager.SetMinPercentStatus(status, percent);
                }
            }
        }

        /// <summary>
        /// The first schet context value selects the branch. TRY_LOAD_PROCESS completes the output
        /// at once with instanceOnly set to true. DIAGRAMM_PROCESS starts the object in the diagram
        /// and blocks until it ends. Any other value does nothing.
        /// </summary>
        public override void RunProcess(Process process, ProcessOutput processOutput)
        {
            var type = ProcessImplementTool.GetFirstSchetContextValue(process);

            if (type == "TRY_LOAD_PROCESS")
            {
                bool instanceOnly = true;
                var res = ProcessImplementTool.GetContextObject(process) as PROCESS_OBJECT_SCHET;

                ProcessImplementTool.Complete(processOutput, process, instanceOnly);
            }
            else if (type == "DIAGRAMM_PROCESS")
            {
                //считываем сериализованный PROCESS_OBJECT из процесса и создаем PO для обработки
                ProcessObject po = new ProcessObject();
                PROCESS_OBJECT pObj = (PROCESS_OBJECT)ProcessImplementTool.GetContextObject(process);
                po.PO = pObj;

                // The object's initial data and POI go through the same persistence,
                // post-processing and LoadPOData steps DoWork uses between nodes.
                var processDef = BusinessProcessManager.GetExtention(pObj).ExecutePostProcessing(
                    PersistenceProvider.Create(pObj, new DiagramRequiredContext()));
                processDef = LoadPOData(po, processDef);
                po.POI = processDef;
                po.ProcessID = process.ID;

                ProcessInfo info = null;
                try
                {
                    //если процесс не был начат => настройка информации для запуска процесса и нитей
                    if (po.ProcessItemID == Guid.Empty)
                    {
                        po.ProcessItemID = Current.StartID;
                        po.PO.FirstStream.SetProcessItem(po.ProcessItemID);
                    }

                    // An info is registered only when none exists for this DB_ID. An existing
                    // entry keeps its earlier Process and Output.
                    if (!ContainsItem(pObj.CurrentStream.DB_ID))
                    {
                        AddNewProcess(new ProcessInfo
                        {
                            Process = process,
                            Output = processOutput,
                            ProcessObject = po,
                            Stopped = false
                        });
                    }

                    //отправляем обработчику
                    thread.SendFirstObject(po);
                    // SendFirstObject and Continue both go to the Sender with the stream DB_ID.
                    // Processing then continues asynchronously through the monitor's message
                    // handlers and DoWork.
                    thread.Continue(po);
                    // Polls every 100 ms while the component status is Run. A status change ends
                    // the wait without an error, and so does removal of the info from the table.
                    while (Monitor.GetStatus() == ProcessPartStatus.Run)
                    {
                        if (!TryGetItem(pObj.CurrentStream.DB_ID, ref info))
                            break;

                        //если ошибки процесса - меняем статус диаграммы и выбрасываем их наверх                          
                        if (info.IsStop())
                        {
                            Current.DestroyStatusManager(pObj.CurrentStream.DB_ID);
                            if (info.ErrorException == null)
                                break;
                            throw new Exception("Ошибка обработки!", info.ErrorException);
                        }
                        //если обработка завершилась, то  - запись результата
                        if (info.IsFinish())
                        {
                            info.Process = null;
                            break;
                        }

                        System.Threading.Thread.Sleep(100);
                    }
                }
                catch (Exception pr)
                {
                    // The status manager is destroyed only if the process entry still exists. The
                    // outer exception names the node ID the object had reached when it was last
                    // set here.
                    if (ContainsItem(pObj.CurrentStream.DB_ID))
                    {
                        Current.DestroyStatusManager(pObj.CurrentStream.DB_ID);
                    }
                    throw new Exception($"Ошибка обработки объекта диаграммы на стадии {po.ProcessItemID}", pr);
                }
            }
        }

        /// <summary>
        /// добавление нового процесса в хэш
        /// </summary>
        /// <param name="info">инфо. о процессе</param>
        public void AddNewProcess(ProcessInfo info)
        {
            // The table is keyed by the current stream's DB_ID, and an existing entry with the
            // same key is overwritten. It is guarded by the base class writer lock, not by rwl.
            try
            {
                AcquireWriterLock();
                innerHashtable[info.ProcessObject.PO.CurrentStream.DB_ID] = info;
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        /// <summary>
        /// удаление процесса из innerHashtable
        /// </summary>
        /// <param name="info">инфомрация о процессе</param>
        public void RemoveProcess(ProcessInfo info)
        {
            // Uses the same key as AddNewProcess, the current stream's DB_ID at the time of the
            // call.
            RemoveProcess(info.ProcessObject.PO.CurrentStream.DB_ID);
        }
        /// <summary>
        /// удаление процесса из innerHashtable
        /// </summary>
        /// <param name="id">ключ обработки процесса</param>
        public void RemoveProcess(Guid id)
        {
            try
            {
                // While holding the writer lock, the entry is removed and the monitor is told to
                // Finish. Finish notifies through the Sender and drops the ID from the monitor's
                // running map.
                AcquireWriterLock();
                innerHashtable.Remove(id);
                thread.Finish(id);
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        /// <summary>
        /// добавление информации о процесе по ID нити в runningThreads
        /// </summary>
        /// <param name="info">информация о выполняющемся процессе</param>
        public void AddThreadInfo(ProcessInfo info)
        {
            try
            {
                // Overwrites any earlier mapping for this IESThread ID, so only the latest process
                // on a thread can be found.
                rwl.AcquireWriterLock(Timeout.Infinite);
                runningThreads[IESThread.Current.ID] = info;
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// удаление информации о процессе из runningThreadsd по ID нити
        /// </summary>
        public void RemoveThreadInfo()
        {
            try
            {
                rwl.AcquireWriterLock(Timeout.Infinite);
                // Only the calling thread's mapping is removed; entries of other threads stay.
                if (runningThreads.ContainsKey(IESThread.Current.ID))
                {
                    runningThreads.Remove(IESThread.Current.ID);
                }
            }
            finally
            {
                rwl.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// получение информации о процессе по ID нити
        /// 
        /// используется, если необходимо найти информацию для
        /// отображения состояния процесса
        /// </summary>
        /// <param name="threadID">ID выполняющейся нити</param>
        /// <returns>информация о выполняющемся процессе в потоке с ID=threadID</returns>
        private ProcessInfo GetProcessInfo(int threadID)
        {
            try
            {
                // Returns null when no process is registered for the thread ID, which
                // SetProcesStatus treats as nothing to update.
                rwl.AcquireReaderLock(Timeout.Infinite);
                ProcessInfo info;
                if (runningThreads.TryGetValue(threadID, out info))
                    return info;
                else
                    return null;
            }
            finally
            {
                rwl.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Has no body. InitializeFromData calls it after creating the monitor and before
        /// connecting the client.
        /// </summary>
        public void Start()
        {
        }

        #endregion

        public partial class BusinessMonitor : SafeLoopThreadWithUpdate
        {
            /// <summary>
            /// LoadSettings and SaveSettings use this client for the diagram CLOB, and the file
            /// handlers use it to download file content.
            /// </summary>
            public BusinessClient Client => client;

            /// <summary>
            /// Read from context on every access with a default of false. It decides the transport
            /// in the constructor and again on every Loop call.
            /// </summary>
            public bool IsSignalR => ComponentsDiagram.Current.GetContextValue("IsSignalR", false);

            /// <summary>
            /// Throws if settingsID has no value. InitializeFromData sets it before constructing
            /// the monitor.
            /// </summary>
            public Guid SettingsID => ComponentsDiagram.Current.settingsID.Value;

            /// <summary>
            /// running maps a file ID to the node ID it was last dispatched to and is used to drop
            /// repeated deliveries. In SignalR mode the hub address is the configured
            /// SignalRAddress followed by "/" and the settings Guid. Otherwise a WebSocket URL is
            /// derived from the client's server URL.
            /// </summary>
            public BusinessMonitor(BusinessClient client) : base("BusinessMonitorLoopThread", null)
            {
                running = new ConcurrentDictionary<Guid, Guid>();
                this.client = client;
                if (IsSignalR)
                {
                    signalRAddress = $"{ComponentsDiagram.Current.GetContextValue("SignalRAddress")}/{SettingsID}";
                    Log.Message($"Используется SignalR (\"{signalRAddress}\")");

                    connection = new HubConnectionBuilder()
                        .WithUrl(signalRAddress)
                        .Build();

                    // On every close, the handler waits 1 second, starts again and repeats both
                    // requests, asking for queued and then new messages. An exception here is not
                    // caught inside the handler.
                    connection.Closed += async (error) =>
                    {
                        Log.Message($"Соединение с {signalRAddress} разорвано: {error}. Возобновление через {1000} мс...");
                        await Task.Delay(1000);
                        await connection.StartAsync();
                        Log.Message("Успешное подключение по адресу: " + signalRAddress);
                        await connection.InvokeAsync("EnqueueWaitingJsonMessages");
                        await connection.InvokeAsync("SendJsonMessage");
                    };

                    // Messages the server pushes under the name SendJsonMessage arrive as JSON
                    // strings in ReadJsonMessage.
                    connection.On<string>("SendJsonMessage", ReadJsonMessage);

                    // The first connection is started on a pool task so the constructor does not
                    // block. A failure is only logged.
                    Task.Run(async () =>
                    {
                        try
                        {
                            await connection.StartAsync();
                            Log.Message("Успешное подключение по адресу: " + signalRAddress);
                            //запрос на получение всех необработанных сообщений
                            await connection.InvokeAsync("EnqueueWaitingJsonMessages");
                            //запрос на получение новых сообщений
                            await connection.InvokeAsync("SendJsonMessage");
                        }
                        catch (Exception ex)
                        {
                            Log.Message($"{ex}");
                        }
                    });
                    // Returning here leaves wsUrl unset. Loop never calls Listen in SignalR mode,
                    // so that is not needed.
                    return;
                }

                var url = client.ServerUrl;
                var regex = new Regex(@"(\w+):\/\/([^\/]+)\/(.+)");
                var match = regex.Match(url);
                wsUrl = $"ws://{match.Groups[2]}/ws/{match.Groups[3]}";
                Log.Message($"Используются Веб-сокеты (\"{wsUrl}\")");
            }

            #region FileCatching

            /// <summary>
            /// Deserializes file metadata and skips it when the file was already sent to the same
            /// node. If a path is given and no file exists there, the content is downloaded to a
            /// temp file and passed to Storage.WriteFile. The file is then recorded in running and
            /// DoWork runs on a pool task. All failures are logged, not thrown.
            /// </summary>
            public void ReadJsonMessage(string json)
            {
                try
                {
                    var meta = JsonConvert.DeserializeObject<FileMetadata>(json);
                    Guid file = meta.FILE_ID;
                    Guid processItemID = meta.PROCESS_ITEM_ID;

                    Guid runFileID;
                    if (running.TryGetValue(file, out runFileID)
                        && runFileID == processItemID)
                    { //файл не новый, выход
                        return;
                    }

                    //сохранение файла из потока в темповый каталог
                    try
                    {
                        if (!String.IsNullOrEmpty(meta.Path) && !File.Exists(meta.Path))
                        {
                            var tempFile = Helper.GetTempFilePath(TempFileKind.Temp);
                            using (var fs = File.OpenWrite(tempFile))
                            {
                                SaveStreamToStream(client, file, fs);
                            }
                            //запись файла в базу и обновление PATH в PARAMETERS
                            Storage.WriteFile(meta, tempFile);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed restore returns before the file is recorded in running, so a
                        // later delivery of the same message is tried again.
                        FileLogger.WriteLogMessage($"Ошибка при восстановлении файла {meta.Path}:\n{ex}", GetType().Name + ".ReadJsonMessage", LogLevel.Error);

                        return;
                    }

                    // Recording the new node lets the same file move on. For example, with
                    // running[F] = A, a message for F at node B passes the check and sets
                    // running[F] = B.
                    running[file] = processItemID;

                    //отправка полученных данных на выполнение в компонент
                    Task.Run(() => ComponentsDiagram.Current.DoWork(GetProcessObject(meta))).ContinueWith(t =>
                    {
                        if (t.IsFaulted)
                        {
                            FileLogger.WriteLogMessage($"{t.Exception}", GetType().Name + ".DoWork", LogLevel.Error);
                        }
                    });
                }
                catch (Exception ex)
                {
                    FileLogger.WriteLogMessage($"{ex}", GetType().Name ?? "", LogLevel.Error);
                }
            }

            /// <summary>
            /// One WebSocket session: it connects, then reads whole messages until the socket is no
            /// longer Open. Binary payloads are parsed into FileMetadata, which is handled as in
            /// ReadJsonMessage, or DiagramFinish, which stops the matching process. Exceptions are
            /// logged and end the session. Loop then calls Listen again, which reconnects.
            /// </summary>
            private async Task Listen()
            {
                try
                {
                    using (var webSocket = new ClientWebSocket())
                    {
                        var uri = new Uri(wsUrl);
                        await webSocket.ConnectAsync(uri, CancellationToken.None).ConfigureAwait(false);

                        while (webSocket.State == WebSocketState.Open)
                        {
                            //обработка обьекта
                            int total = 0;
                            var chunks = new List<ArraySegment<byte>>();
                            WebSocketReceiveResult result;

                            do
                            {
                                // A fresh array is used for every receive because the chunks list
                                // keeps references to earlier arrays; reusing one buffer would
                                // overwrite them. A 10,000-byte message arrives as 4096, 4096 and
                                // 1808 bytes.
                                var buffer = new ArraySegment<byte>(new byte[4096]);
                                result = await webSocket.ReceiveAsync(buffer, CancellationToken.None).ConfigureAwait(false);

                                chunks.Add(new ArraySegment<byte>(buffer.Array, 0, result.Count));
                                total += result.Count;
                            } while (!result.EndOfMessage);

                            var data = new byte[total];
                            var current = 0;
                            // Copies the chunks in order into one array of the summed length,
                            // using a running offset.
                            for (int i = 0; i < chunks.Count; i++)
                            {
                                var chunk = chunks[i];
                                Buffer.BlockCopy(chunk.Array, 0, data, current, chunk.Count);
                                current += chunk.Count;
                            }

                            // Results that are neither FileMetadata nor DiagramFinish are ignored,
                            // and the loop waits for the next message.
                            var res = Parser.BinaryFormatterParse(data);
                            var meta = res as FileMetadata;
                            if (meta != null)
                            {
                                Guid file = meta.FILE_ID;
                                Guid processItemID = meta.PROCESS_ITEM_ID;
                                Guid runningFile;

                                if (running.TryGetValue(file, out runningFile)
                                    && runningFile == processItemID)
                                {
                                    //файл не новый, выход                                        
                                    continue;
                                }

                                try
                                {
                                    if (!String.IsNullOrEmpty(meta.Path) && !File.Exists(meta.Path))
                                    {
                                        var fileName = Helper.GetTempFilePath(TempFileKind.Temp);

                                        using (var fs = File.OpenWrite(fileName))
                                        {
                                            SaveStreamToStream(client, file, fs);
                                        }

                                        Storage.WriteFile(meta, fileName);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    FileLogger.WriteLogMessage($"Ошибка при восстановлении файла {meta.Path}:\n{ex}", GetType().Name + ".Listen", LogLevel.Error);
                                    // Here a restore failure leaves Listen entirely. The socket is
                                    // disposed by the using block and the next Loop call
                                    // reconnects.
                                    return;
                                }

                                running[file] = processItemID;

                                //отправка полученных данных на выполнение в компонент
                                Task.Run(() => ComponentsDiagram.Current.DoWork(GetProcessObject(meta))).ContinueWith(t =>
                                {
                                    if (t.IsFaulted)
                                    {
                                        FileLogger.WriteLogMessage($"{t.Exception}", GetType().Name + ".DoWork", LogLevel.Error);
                                    }
                                });
                            }
                            else
                            {
                                // For an unknown process, Finish notifies the Sender and clears
                                // the running entry. For a known one, Stopped is set without
                                // ErrorException, which makes RunProcess stop waiting without
                                // throwing.
                                var processFinish = res as DiagramFinish;
                                if (processFinish != null)
                                {
                                    ProcessInfo info = null;
                                    if (!ComponentsDiagram.Current.TryGetItem(processFinish.ProcessID, ref info))
                                    {
                                        Finish(processFinish.ProcessID);
                                        continue;
                                    }

                                    info.Stopped = true;
                                    ComponentsDiagram.Current.DestroyStatusManager(info);

                                    continue;
                                }
                            }
                        }
                        await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, String.Empty, CancellationToken.None).ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    FileLogger.WriteLogMessage($"{ex}", GetType().Name + ".Listen", LogLevel.Error);
                }
            }

            /// <summary>
            /// Places the metadata's object, process ID and node ID into Data, then reads pot.PO
            /// back. When that object is an import object, its PATH parameter is set to the
            /// metadata path. POI is deserialized from POIJson, or is an empty selector when none
            /// is given.
            /// </summary>
            public ProcessObject GetProcessObject(FileMetadata meta)
            {
                IDictionary<string, object> data = new Dictionary<string, object>();
                data["Object"] = meta.Object;
                data["ProcessID"] = meta.PROCESS_ID;
                data["ProcessItemID"] = meta.PROCESS_ITEM_ID;

                var pot = new ProcessObject();
                pot.Data = data;
                var poi = pot.PO as PROCESS_IMPORT_OBJECT;
                if (poi != null)
                {
                    poi.PARAMETERS.PATH = meta.Path;
                }
                pot.POI = string.IsNullOrEmpty(meta.POIJson)
                    ? new SortSpecifications.PathSelector()
                    : new SortSpecifications.PathSelector(IESJSonConvert.DeserializeObject(meta.POIJson));

                return pot;
            }

            /// <summary>
            /// Перемещение ProcessObject из текущего процесса в очередь
            /// <para>Вызывается после обработки в потоке ObjectSenders</para>
            /// </summary>
            /// <param name="po"></param>
            public void Continue(ProcessObject po)
            {
                // GetProcessItem runs while the log text is built, so an unknown node ID throws
                // before anything is sent.
                Log.Message($"Перемещение ProcessObject({po.PO.CurrentStream.DB_ID}) из {{{ComponentsDiagram.Current.GetProcessItem(po.ProcessItemID).GetType().Name}}}");

                Sender.ContinueSignalR(po, po.PO.CurrentStream.DB_ID);
            }

            public void SendFirstObject(ProcessObject po)
            {
                Sender.SendFirstObjectSignalR(po, po.PO.CurrentStream.DB_ID);
            }

            /// <summary>
            /// Notifies through the Sender first, then drops the ID from running. The debug log is
            /// written only when an entry was actually removed.
            /// </summary>
            public void Finish(Guid id)
            {
                Sender.FinishSignalR(id);

                Guid s;
                if (running.TryRemove(id, out s))
                {
                    FileLogger.WriteLogMessage($"!!! Успешно удалён ProcessObject({id})", GetType().Name, LogLevel.Debug);
                }
            }

            /// <summary>
            /// The SignalR connection is disposed even if stopping it throws. That exception still
            /// propagates and skips the loop stop below. If the loop does not stop within 20
            /// seconds, it is aborted.
            /// </summary>
            public async Task Close()
            {
                if (connection != null)
                {
                    try
                    {
                        await connection.StopAsync();
                    }
                    finally
                    {
                        await connection.DisposeAsync();
                    }
                }

                if (!Stop(TimeSpan.FromSeconds(20)))
                {
                    Log.Message("ComponentsDiagram: Stop by hand. MessageReceiveThread exit timeout.");
                    Abort();
                }
            }

            /// <summary>
            /// In WebSocket mode, each call runs one Listen session to the end. Exceptions that
            /// escape Listen wait ReconnectionTimeout seconds before the next attempt, while a
            /// normal end waits LoopTimeout. In SignalR mode the loop only waits LoopTimeout,
            /// because messages arrive through the hub callback.
            /// </summary>
            protected override bool Loop(out TimeSpan timeout)
            {
                if (!IsSignalR)
                {
                    try
                    {
                        Listen().GetAwaiter().GetResult();
                    }
                    catch (Exception ex)
                    {
                        FileLogger.WriteLogMessage($"{ex}", GetType().Name + ".Loop", LogLevel.Error);
                        timeout = TimeSpan.FromSeconds(ReconnectionTimeout);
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
