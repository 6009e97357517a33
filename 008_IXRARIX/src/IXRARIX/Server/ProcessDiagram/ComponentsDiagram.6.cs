/*
 * Keeps one shared registry of a processing diagram (registered node types, node instances and the
 * paths between them) and runs process objects through it by exchanging them with a remote diagram
 * server. When the company setting enables the diagram, LoadFromSettings checks the server
 * version, creates the BusinessMonitor, uploads the diagram as XML through SaveSettings and then
 * starts the monitor. OnProcessOutput hands a DIAGRAMM_PROCESS object to the server and polls its
 * ProcessInfo until it is completed or marked for output. Meanwhile the monitor receives metadata
 * messages over SignalR or a WebSocket and runs DoWork on the thread pool; DoWork executes one
 * node and sends the object on along each outgoing path. ProcessInfo entries are shared between
 * these threads through the registry, and a per-thread map lets SetProcesStatus find the process
 * that belongs to the calling thread.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using WELTELIN.Server;
using IXRARIX.Entities;
using IES.Interfaces;
using IXRARIX.Server.ProcessDiagram.ProcessItems;
using IXRARIX.Server.ProcessDiagram.ProcessItems.SchetProcessItems;
using IXRARIX.Server.ProcessDiagram.ProcessItems.SchetProcessItems.cl_expert;
using IXRARIX.Server.ProcessDiagram.Services;
using IES.XmlSerializers;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using RaldaVia.Common;
using RaldaVia.Common.Config;
using RaldaVia.Common.Logging;
using RaldaVia.Expressions;
using RaldaVia.PersistentData;
using RaldaVia.SDProcessing;
using RaldaVia.Smev;
using RaldaVia.Tools;

namespace IXRARIX.Server.ProcessDiagram {
    public partial class ComponentsDiagram : ProcessInfoRegistryBase<Guid, ProcessInfo> {
        private static readonly IsolationLevel isolationLevel = IsolationLevel.Snapshot;

        /// <summary>
        /// The version set in the constructor; LoadFromSettings refuses to start the monitor when
        /// this is lower than the version the server reports.
        /// </summary>
        public static Version ClientVersion {
            get {
                return Current.clientVersion;
            }
        }
        
        /// <summary>
        /// The monitor created by LoadFromSettings; it stays null when the diagram is disabled or
        /// startup failed, and DoWork, SaveSettings and OnProcessOutput call it without a null
        /// check.
        /// </summary>
        public ComponentsDiagram.BusinessMonitor Thread {
            get => this.thread;
        }
      
        /// <summary>
        /// Computed once from the first settings holder and cached. A null or empty ROUTING_KEY is
        /// stored as the empty string rather than null, so later reads also return the cached value
        /// instead of repeating the lookup.
        /// </summary>
        private string DiagrammRoutingKey {
            get {
                if (this.diagrammRoutingKey == null) {
                    // Enumerable.First throws InvalidOperationException when there are no holders.
                    var holder = CompanySettingsHolder
                        .CurrentHolder.Holders().First();
                    if (holder.Value.ROUTING_KEY.IsNullOrEmpty()) {
                        this.diagrammRoutingKey = string.Empty;
                    } else {
                        this.diagrammRoutingKey = holder.Value.ROUTING_KEY.Trim();
                    }
                }
                return this.diagrammRoutingKey;
            }
        }

        /// <summary>
        /// Raised again for every ProcessMoved event of an item added through AddProcessItem; the
        /// item's event args are passed through unchanged, and the diagram becomes the sender.
        /// </summary>
        public event ProcessEnteredHandler ProcessMoved;
        protected virtual void OnProcessMoved(ProcessItemEventArgs e) {
            if (ProcessMoved != null) {
                ProcessMoved(this, e);
            }
        }

        /// <summary>
        /// Each construction makes the new instance the one returned by Current, so a second
        /// construction replaces the shared diagram.
        /// </summary>
        public ComponentsDiagram() {
            this.processItems = new Dictionary<Guid, ProcessItem>();
            this.runningThreads = new Dictionary<int, ProcessInfo>();
            this.types = new Dictionary<Type, string>();
            this.type_items_etalon = new Dictionary<Type, ProcessItem>();
            this._paths = new List<ProcessItemPath>();
            this.lock_obj = new object();
            this.threads = new List<Thread>();
            this.clientVersion = new Version("1.0.4.1");
            this.rwl = new ReaderWriterLock();
            current = this;

            this.GUID = "";
            IESHolder.WriteCycleStartInformation();
            this.innerHashtable = new Dictionary<Guid, ProcessInfo>();
        }

        /// <summary>
        /// Also replaces the inner process table, so processes stored through AddNewProcess do not
        /// survive a reset.
        /// </summary>
        protected override void ResetCollections() {
            base.ResetCollections();
            this.innerHashtable = new Dictionary<Guid, ProcessInfo>();
        }

        /// <summary>
        /// Registers the node types a diagram may contain, each with a display description;
        /// AddProcessItem rejects any item whose exact runtime type is not in this list.
        /// </summary>
        private static void RegisterDiagrammTypes() {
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
        }

        public Dictionary<Type, string> RegistredTypes {
            get {
                return this.types;
            }
        }

        public Dictionary<Guid, ProcessItem> ProcessItems {
            get {
                return this.processItems;
            }
        }

        public List<ProcessItemPath> ProcessItemPaths {
            get {
                return this._paths;
            }
        }
        
        /// <summary>
        /// The ID of the first item that is a StartProcessItem. First throws
        /// InvalidOperationException when the diagram has none, and DoWork and OnProcessOutput
        /// reach this whenever an object arrives without an item ID.
        /// </summary>
        public Guid StartID {
            get {
                return this.processItems.First(x => x.Value is StartProcessItem).Value.ID;
            }
        }

        /// <summary>
        /// Creates an instance lazily on the first read when none exists yet.
        /// </summary>
        public static ComponentsDiagram Current {
            get {
                if (current == null) {
                    current = new ComponentsDiagram();
                }
                return current;
            }
        }

        /// <summary>
        /// Returns the template instance created during registration, or null for a type that was
        /// never registered or whose construction failed.
        /// </summary>
        public ProcessItem GetEtalonItem(Type type) {
            ProcessItem result;
            this.type_items_etalon.TryGetValue(type, out result);
            return result;
        }

        /// <summary>
        /// Writes the whole diagram to process_diagram.xml beside the executing assembly in five
        /// sections: types, items with their parameters, paths, item layout and path layout. It
        /// then uploads the file through the monitor's client, so Thread must already be set;
        /// LoadFromSettings assigns it before calling.
        /// </summary>
        public void SaveSettings() {
            var settings = new XmlWriterSettings { Indent = true, IndentChars = "\t", Encoding = Encoding.UTF8 };
            var path = Assembly.GetExecutingAssembly().Location;
            path = Path.Combine(
               Path.GetDirectoryName(path),
               "process_diagram.xml");
            XmlWriter writer = XmlWriter.Create(path, settings);
            try {
                writer.WriteStartDocument();
                writer.WriteStartElement("diagramm_info");
                writer.WriteComment("");
                foreach (var item in Current.RegistredTypes) {
                    writer.WriteStartElement("type");
                    writer.WriteAttributeString("name", item.Key.Name);
                    writer.WriteAttributeString("fullname", item.Key.FullName);
                    writer.WriteAttributeString("descr", item.Value);
                    writer.WriteEndElement();
                }
                writer.WriteComment("");
                foreach (var item in Current.ProcessItems) {
                    writer.WriteStartElement("process_item");
                    writer.WriteAttributeString("id", item.Key.ToString());
                    writer.WriteAttributeString("type", item.Value.GetType().Name);
                    foreach (var param in item.Value.Parameters) {
                        var parameter = param.Value;
                        writer.WriteStartElement("param");
                        writer.WriteAttributeString("name", parameter.Name);
                        writer.WriteAttributeString("description", parameter.Description);
                        writer.WriteAttributeString("type", parameter.ValueType.ToString());
                        if (parameter.Value != null) {
                            // A dictionary that is also IXmlSerializable writes its own XML inside
                            // param, an XmlValueNode is written as CDATA text, and any other value
                            // is written as JSON by XmlUtils. A null value leaves the param
                            // element with attributes only.
                            if (parameter.Value is IDictionary && parameter.Value is IXmlSerializable) {
                                ((IXmlSerializable)parameter.Value).WriteXml(writer);
                            } else if (parameter.Value is XmlValueNode) {
                                writer.WriteCData(((XmlValueNode)parameter.Value).ToString());
                            } else {
                                XmlUtils.WriteJson(writer, parameter.Value);
                            }
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteComment("");
                foreach (var p_item in Current.ProcessItemPaths) {
                    writer.WriteStartElement("process_path");
                    writer.WriteAttributeString("id", p_item.ID.ToString());
                    writer.WriteAttributeString("from", p_item.From.ID.ToString());
                    // A path without a target gets no "to" attribute.
                    if (p_item.To != null) {
                        writer.WriteAttributeString("to", p_item.To.ID.ToString());
                    }
                    writer.WriteAttributeString("priority", p_item.Priority.ToString());
                    writer.WriteAttributeString("active", p_item.Active ? "true" : "false");
                    if (p_item.Condition != null) {
                        writer.WriteStartElement("condition");
                        writer.WriteCData(p_item.Condition.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteComment("");
                // The layout sections are kept apart from the item and path sections and are
                // joined back to them by process_item_id and process_path_id.
                foreach (var item in Current.ProcessItems) {
                    writer.WriteStartElement("ui_item_info");
                    writer.WriteAttributeString("process_item_id", item.Key.ToString());
                    writer.WriteAttributeString("x", item.Value.X.ToString());
                    writer.WriteAttributeString("y", item.Value.Y.ToString());
                    writer.WriteAttributeString("width", item.Value.Width.ToString());
                    writer.WriteAttributeString("height", item.Value.Height.ToString());
                    writer.WriteAttributeString("zindex", item.Value.ZIndex.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteComment("");
                foreach (var p_item in Current.ProcessItemPaths) {
                    writer.WriteStartElement("ui_path_info");
                    writer.WriteAttributeString("process_path_id", p_item.ID.ToString());
                    writer.WriteAttributeString("orientation_from", p_item.PathFrom.ToString());
                    writer.WriteAttributeString("orientation_to", p_item.PathTo.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            } finally {
                if (writer != null) {
                    writer.Close();
                }
            }

            // SettingsID is checked only after the file is written, so a missing or empty
            // SettingsID still leaves the local XML file on disk but stops the upload with an
            // exception.
            if (!settingsID.HasValue) {
                throw new Exception("В IESHolders.xml необходимо указывать SettingsID, если Вы используете BusinessClient");
            }
            if (settingsID.Value == Guid.Empty) {
                throw new Exception("В IESHolders.xml необходимо указывать ненулевой SettingsID, если Вы используете BusinessClient");
            }
            // The file is reopened only after the writer has been closed in the finally block
            // above, so the upload reads the finished document.
            using (Stream stream = File.OpenRead(path)) {
                this.thread.Client.UploadSettings(stream);
            }
        }

        /// <summary>
        /// Adds the DIAGRAMM_PROCESS routing, which is the key OnProcessOutput handles.
        /// </summary>
        public override List<CompanySettingRouting> GetPermissions() {
            var routings = base.GetPermissions();
            routings.Add(new CompanySettingRouting("DIAGRAMM_PROCESS", null));
            return routings;
        }

        public override IList<SettingItem> GetSettingItems() {
            var descriptions = base.GetSettingItems();
            descriptions.Add(SettingItem.PrintedForm(StandartScriptsHolder.GetScript(PrintedFormTypes.PROCESSING_DIAGRAM)));
            return descriptions;
        }

        /// <summary>
        /// The instance is created first with Activator, which needs a public parameterless
        /// constructor; if that fails, nothing is added. Registering the same type twice fails on
        /// types.Add, gets logged, and leaves the first template in place because the indexer line
        /// is never reached.
        /// </summary>
        public void RegisterType(Type type, string description) {
            try {
                ProcessItem pi = (ProcessItem)Activator.CreateInstance(type);
                this.types.Add(type, description);
                this.type_items_etalon[type] = pi;
            } catch (Exception e) {
                Logger.Write(string.Format("Не возможно создать экземпляр ProcessItem ({0}) : {1}", type.FullName, e.DetailedMessage()));
            }
        }

        /// <summary>
        /// The check uses the exact runtime type, so a subclass of a registered type is rejected. A
        /// duplicate ID makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public void AddProcessItem(ProcessItem pi) {
            if (!this.types.ContainsKey(pi.GetType())) {
                throw new ArgumentException("Попытка использования незарегистрированного типа элемента диаграммы!");
            }
            pi.ProcessMoved += pi_ProcessMoved;
            this.processItems.Add(pi.ID, pi);
        }

        private void pi_ProcessMoved(Object sender, ProcessItemEventArgs e) {
            this.OnProcessMoved(e);
        }

        /// <summary>
        /// The path is attached to its source item through AddOut before it is stored; DoWork later
        /// gets a node's outgoing paths from that item's GetOuts.
        /// </summary>
        public void AddProcessItemPath(ProcessItemPath path) {
            path.From.AddOut(path);
            this._paths.Add(path);
        }

        /// <summary>
        /// Reads under the reader lock; a key that is not in the dictionary throws
        /// KeyNotFoundException.
        /// </summary>
        public ProcessItem GetProcessItem(Guid key) {
            try {
                rwl.AcquireReaderLock(LockSettings.Timeout);
                return this.processItems[key];
            } finally {
                rwl.ReleaseReaderLock();
            }
        }

        public void AddThread(Thread thread) {
            lock (this.lock_obj) {
                this.threads.Add(thread);
            }
        }

        /// <summary>
        /// The thread list is guarded by lock_obj, but the RabbitMQ channel is disposed after the
        /// lock is released.
        /// </summary>
        public void RemoveThread(Thread thread, IModel channel) {
            lock (this.lock_obj) {
                this.threads.Remove(thread);
            }
            if (channel != null) {
                channel.Dispose();
            }
        }

        /// <summary>
        /// The diagram mode runs only when IS_USING_DRALALIX parses to 1. The steps are: parse
        /// SettingsID, require ServerPath, compare versions, create the monitor, upload through
        /// SaveSettings, start. Any failure is logged under "BusinessClient" instead of being
        /// thrown.
        /// </summary>
        protected override void LoadFromSettings(Dictionary<string,object> data) {
            base.LoadFromSettings(data);
            var holder = CompanySettingsHolder
                        .CurrentHolder.Holders().First();
            isUsingDiagram = holder.Value.IS_USING_DRALALIX.NumParser<decimal>()==1;
            if (this.isUsingDiagram) {

                try {
                    settingsID = Guid.Parse(Current.GetParamString("SettingsID"));
                    var path = Current.GetParamString("ServerPath");
                    if (path.IsNullOrEmpty()) {
                        throw new Exception("Для работы через BusinessMonitor необходимо указать " +
                                            "\"Путь до сервера BusinessDiagram\" (параметр ServerPath)");
                    }

                    // Thread is reset before the server is contacted, so after a failure in any
                    // later step Thread reads null.
                    this.thread = null;
                    var client = new ServerClient(path, settingsID.Value);
                    Version serverVersion = client.GetVersion();
                    if (serverVersion == null) {
                        throw new Exception("Не удалось получить версию сервера");
                    }

                    if (clientVersion < serverVersion) {
                        throw new Exception(
                            $"Версия клиента меньше версии сервера: {clientVersion} < {serverVersion}. " +
                            $"Обновитесь до версии {serverVersion}");
                    }

                    this.thread = new ComponentsDiagram.BusinessMonitor(client);
                    // The diagram is uploaded before Start, so the server has it before the
                    // monitor begins receiving messages.
                    this.SaveSettings();
                    this.thread.Start();
                } catch (Exception e) {
                    Logger.Write(e.DetailedMessage(), "BusinessClient", LogLevel.Error);
                }
            }
        }

        #region RabbitMQ model
        private void model_ModelShutdown(object sender, ShutdownEventArgs e) {
        }

        private void model_ModelShutdown(IModel model, ShutdownEventArgs reason) {
        }

        private void model_CallbackException(object sender, CallbackExceptionEventArgs e) {
        }
        #endregion

        #region RabbitMQ connection
        private void connection_ConnectionShutdown(object sender, ShutdownEventArgs e) {
        }

        private void connection_ConnectionShutdown(IConnection connection, ShutdownEventArgs reason) {
        }

        private void connection_CallbackException(object sender, CallbackExceptionEventArgs e) {
        }
        #endregion

        /// <summary>
        /// Clears the collections and then blocks until the monitor's Close finishes, which can
        /// include Close's 20-second stop wait.
        /// </summary>
        protected override void ReleaseResources() {
            base.ReleaseResources();
            this.ResetCollections();
            this.thread?.Close().Wait();
        }

        /// <summary>
        /// Processes one node step for a received object. It binds the ProcessInfo to the calling
        /// thread, runs the node's Execute, then either forwards the object along each outgoing
        /// path or ends the process. Errors are recorded on the ProcessInfo rather than thrown, so
        /// OnProcessOutput's polling loop sees them.
        /// </summary>
        public bool DoWork(ProcessObject po) {
            RuntimeData.RegisterThreadProcessObject(true);
            ProcessInfo pi = null;
            try {
                // An object without an item ID starts at the start node, and an object whose ID is
                // empty takes the ID of the node being run.
                if (po.ProcessItemID == Guid.Empty) {
                    po.ProcessItemID = Current.StartID;
                }
                if (po.Object.ID.Value == Guid.Empty) {
                    po.Object.ID.Value = po.ProcessItemID;
                }

                // An existing ProcessInfo is reused by object ID; otherwise a new one is filled
                // from po and stored with AddNewProcess.
                if (!Current.TryGetItem(po.Object.ID.Value, ref pi)) {
                    ProcessInfo newInfo = new ProcessInfo();
                    newInfo.FillFromProcessObject(po);
                    pi = newInfo;
                    Current.AddNewProcess(pi);
                }
                // Binds this thread to pi so that SetProcesStatus, called during Execute, can find
                // it; the finally block removes the binding.
                Current.AddThreadInfo(pi);

                ProcessItem pItem = Current.GetProcessItem(po.ProcessItemID);
                Logger.Write(string.Format("Запуск  обработчика: {0}", (po == null) ? null : (object)po.ProcessItemID));

                // 1. Действуем элементом pItem в соответствии с обрабатываемым po
                if (!pItem.Execute(pi, po)) {
                    // A false result ends the call with false, with no routing or removal; the
                    // finally block still unbinds the thread.
                    return false;
                }

                // 2. Определяем, требуется ли обработка далее.
                if (!pi.IsCompleted && this.State == ThreadManagingStates.Running) {
                    // All condition parameters of the outgoing paths go into one shared lookup
                    // argument set. That set is copied to the object, the object is saved and then
                    // reloaded with those arguments, and only then sent.
                    List<ProcessItemPath> paths = pItem.GetOuts(po.Object);
                    LookupFactory.LookupArguments p_holder = new LookupFactory.LookupArguments(po.Object.CreateContext(new DiagramRequiredContext()));
                    paths.ForEach(p => {
                        p.Condition.AcceptParameterItems(p_holder);
                    });
                    po.Object.SetProcessParametersToNextProcessObject(p_holder);
                    po.Object.Save(false, true);
                    po.Object = EntityLoader.Reload<PROCESS_OBJECT>(po.Object, p_holder);

                    // Определяем все последующие пути обработки
                    if (paths.Count > 0) {
                        try {
                            // The same ProcessObject is retargeted to each path's target before it
                            // is sent, and pi is refilled each time, so after the loop pi reflects
                            // the last path. Example: with two paths to A and B, two sends go out,
                            // carrying A and then B.
                            foreach (ProcessItemPath p in paths) {
                                po.ProcessItemID = p.To.ID;
                                po.Object.PROCESS_ITEM_ID.Value = p.To.ID;
                                pi.FillFromProcessObject(po);
                                Logger.Write(string.Format("{0} -> {1}: {{{2}}}", pItem.GetType().Name, p.To.GetType().Name, po.Object.ID.Value));
                                this.thread.SendObject(po);
                            }
                        } catch (Exception e) {
                            Logger.Write(e.DetailedMessage(), this.GetType().Name ?? "", LogLevel.Error);
                            // This SendException is caught by the outer handler below, which
                            // records it on pi and marks pi completed.
                            throw new SendException("Ошибка отправки процесса.", e);
                        }
                        return true;
                    } else if (pi.Entity != null) {
                        pi.IsCompleted = true;
                    } else {
                        this.thread.RemoveID(po);
                        Current.RemoveProcess(pi);
                    }
                } else if (pi.Entity == null) {
                    this.thread.RemoveID(po);
                    Current.RemoveProcess(pi);
                }
            } catch (Exception e) {
                Logger.Write(string.Format("Ошибка в диаграмме процессов на Обработчике: {0}({1})  - {2}",
                   (po == null) ? null : po.ToString(),
                   (po == null) ? null : (object)po.ProcessItemID,
                   e.DetailedMessage()));
                
                // The exception is stored on pi and pi is marked completed, so the waiting
                // OnProcessOutput rethrows it; DoWork itself still returns true.
                if (pi != null) {
                    pi.AddException(e);
                    pi.IsCompleted = true;
                    if (pi.Entity == null) {
                        this.thread.RemoveID(po);
                        Current.RemoveProcess(pi);
                    }
                }
            } finally {
                // A process marked as garbage has its key removed from the monitor whatever the
                // outcome was.
                if (pi != null && pi.IsGarbage) {
                    this.thread.RemoveID(po);
                }
                Current.RemoveThreadInfo();
                RuntimeData.RegisterThreadProcessObject(false);
            }
            return true;
        }

        /// <summary>
        /// Json content is parsed with JToken and Xml content with an XmlSerializer over
        /// XmlSerializableDictionary; any other option returns null.
        /// </summary>
        private static IDictionary<string, object> GetObjectFromString(string content, SaveOption type) {
            IDictionary<string, object> result = null;
            switch (type) {
                case SaveOption.Json:
                    result = JToken.Parse(content).ToObject<IDictionary<string, object>>();
                    break;
                case SaveOption.Xml:
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(XmlSerializableDictionary<String, Object>));
                    using (StringReader reader = new StringReader(content)) {
                        result = (XmlSerializableDictionary<String, Object>)xmlSerializer.Deserialize(reader);
                    }

                    break;
            }
            return result;
        }

        /// <summary>
        /// Works only on a thread that DoWork has bound through AddThreadInfo. On any other thread,
        /// or when the process has no Entity, nothing happens.
        /// </summary>
        public void SetProcesStatus(int percent, string status) {
            ProcessInfo pinfo = this.GetProcessInfo(System.Threading.Thread.CurrentThread.ManagedThreadId);
            if (pinfo != null && pinfo.Entity != null) {
                PROCESS_CURRSTATUec.SetStatus(PROCESS_CURRSTATUec.GetByObjectID(pinfo.Entity), status, percent);
            }
        }

        public override void OnProcessOutput(Process process, ProcessOutput processOutput) {
            string routingKey = process.RoutingKey;
            // TRY_LOAD_PROCESS is answered at once with a true result. Every other routing key
            // except DIAGRAMM_PROCESS is ignored.
            if (routingKey == "TRY_LOAD_PROCESS") {
                bool shouldOutAnswer = true;
                var processObject = process.Object as PROCESS_OBJECT_SCHET;
                processOutput.AddResult(process, shouldOutAnswer);
                return;
            }

            if (routingKey != "DIAGRAMM_PROCESS") {
                return;
            }
            ProcessObject po = new ProcessObject();
            var diagrammProcess = (PROCESS_OBJECT)process.Object;
            po.Object = diagrammProcess;
            po.ProcessID = process.ID;

            try {
                // When there is no item yet, the run starts at the start node, and the entity's
                // PROCESS_ITEM_ID is set to match.
                if (po.ProcessItemID == Guid.Empty) {
                    po.ProcessItemID = Current.StartID;
                    po.Object.PROCESS_ITEM_ID.Value = po.ProcessItemID;
                }

                // The ProcessInfo is registered under the object ID before the first send; that ID
                // is the key DoWork's TryGetItem looks up.
                if (!base.ContainsKey(diagrammProcess.ID.Value)) {
                    ComponentsDiagram holder = this;
                    ProcessInfo pi = new ProcessInfo();

                    pi.FillFromProcessObjectItemParameters(process);
                    pi.FillRemoteTypes(processOutput);
                    pi.FillFromProcessObject(po);
                    pi.IsCompleted = false;
                    holder.Add(pi);
                }
                this.thread.SendFirstObject(po);

                // Polls every 100 ms. On completion the entry is removed and the method either
                // returns or rethrows the recorded exception. IsUpdateOut clears the item
                // parameters and returns with the entry still registered. If the manager leaves
                // Running, the loop ends without removing the entry.
                while (this.State == ThreadManagingStates.Running) {
                    var pi = GetItem(diagrammProcess.ID.Value);

                    if (pi.IsCompleted) {
                        Current.Remove(diagrammProcess.ID.Value);
                        if (pi.GetException() == null) {
                            break;
                        }
                        throw new Exception("Ошибка обработки!", pi.GetException());
                    }
                    if (pi.IsUpdateOut) {
                        // обмен
                        pi.FillFromProcessObjectItemParameters(null);
                        break;
                    }
                    System.Threading.Thread.Sleep(100);
                }
            } catch (Exception e) {
                // Any failure removes the entry if it is still present and wraps the error with
                // the item ID of the stage reached.
                if (base.ContainsKey(diagrammProcess.ID.Value)) {
                    Current.Remove(diagrammProcess.ID.Value);
                }
                throw new Exception(string.Format("Ошибка обработки объекта диаграммы на стадии {0}", (object)po.ProcessItemID), e);
            }
        }

        /// <summary>
        /// Writes to the inner table inside the base class's Enter/Exit; a second process with the
        /// same object ID overwrites the first.
        /// </summary>
        public void AddNewProcess(ProcessInfo info) {
            try {
                this.Enter();
                this.innerHashtable[info.ProcessObject.Object.ID.Value] = info;
            } finally {
                this.Exit();
            }
        }

        public void RemoveProcess(ProcessInfo info) {
            this.RemoveProcess(info.ProcessObject.Object.ID.Value);
        }

        public void RemoveProcess(Guid id) {
            try {
                this.Enter();
                this.innerHashtable.Remove(id);
            } finally {
                this.Exit();
            }
        }

        /// <summary>
        /// Keyed by ManagedThreadId under the writer lock; a later DoWork on the same pool thread
        /// overwrites the entry.
        /// </summary>
        public void AddThreadInfo(ProcessInfo info) {
            try {
                this.rwl.AcquireWriterLock(LockSettings.Timeout);
                this.runningThreads[System.Threading.Thread.CurrentThread.ManagedThreadId] = info;
            } finally {
                this.rwl.ReleaseWriterLock();
            }
        }

        public void RemoveThreadInfo() {
            try {
                this.rwl.AcquireWriterLock(LockSettings.Timeout);
                if (this.runningThreads.ContainsKey(System.Threading.Thread.CurrentThread.ManagedThreadId)) {
                    this.runningThreads.Remove(System.Threading.Thread.CurrentThread.ManagedThreadId);
                }
            } finally {
                this.rwl.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Returns null when the thread has no binding.
        /// </summary>
        private ProcessInfo GetProcessInfo(int threadID) {
            try {
                this.rwl.AcquireReaderLock(LockSettings.Timeout);
                ProcessInfo result;
                if (this.runningThreads.TryGetValue(threadID, out result)) {
                    return result;
                }
                return null;
            } finally {
                this.rwl.ReleaseReaderLock();
            }
        }

        public void Start() {
        }

        public partial class BusinessMonitor : SafeLoopThreadWithUpdate {
            /// <summary>
            /// The client passed in from LoadFromSettings, used for uploads, sends, downloads and
            /// key removal.
            /// </summary>
            public ServerClient Client {
                get => this.client;
            }

            /// <summary>
            /// Read from the parameters every time it is used; the constructor and TryRunLoop both
            /// use it to choose between SignalR and the WebSocket transport.
            /// </summary>
            public bool IsSignalR {
                get => Current.GetParamBoolean("IsSignalR", false);
            }

            /// <summary>
            /// Throws InvalidOperationException when Current.settingsID has no value;
            /// LoadFromSettings parses it before constructing the monitor.
            /// </summary>
            public new Guid SettingsID {
                get {
                    return Current.settingsID.Value;
                }
            }

            /// <summary>
            /// In SignalR mode, connects to SignalRAddress plus "/" plus SettingsID. The initial
            /// connect runs in a background task, so the constructor does not block and a failure
            /// there is only logged. The early return leaves wsUrl unset, which is why TryRunLoop
            /// skips Listen in this mode.
            /// </summary>
            public BusinessMonitor(ServerClient client) : base("BusinessMonitorLoopThread", null) {
                running = new ConcurrentDictionary<Guid, Guid>();

                this.client = client;

                if (this.IsSignalR) {
                    this.signalRAddress = string.Format("{0}/{1}", Current.GetParamString("SignalRAddress"), SettingsID);
                    Logger.Write($"Используется SignalR (\"{signalRAddress}\")");
                    connection = new HubConnectionBuilder().WithUrl(signalRAddress).Build();
                    // After a disconnect, the handler waits 1000 ms, reconnects, then asks the
                    // server to enqueue the waiting messages and send them.
                    connection.Closed += async (error) => {
                        Logger.Write(string.Format("Соединение с {0} разорвано: {1}. Возобновление через {2} мс...", signalRAddress, error, 1000));
                        await Task.Delay(1000);
                        await connection.StartAsync();
                        Logger.Write("Успешное подключение по адресу: " + signalRAddress);
                        await connection.InvokeAsync("EnqueueWaitingJsonMessages");
                        await connection.InvokeAsync("SendJsonMessage");
                    };

                    connection.On<string>("SendJsonMessage", ReadJsonMessage);
                    _ = Task.Run(async () => {
                        try {
                            await connection.StartAsync();
                            Logger.Write("Успешное подключение по адресу: " + signalRAddress);
                            await connection.InvokeAsync("EnqueueWaitingJsonMessages");
                            await connection.InvokeAsync("SendJsonMessage");
                        } catch(Exception e) {
                            Logger.Write(e.DetailedMessage());
                        }
                    });
                    return;
                }
                var address = client.serverPath;
                var m = new Regex(@"(\w+):\/\/([^\/]+)\/(.+)").Match(address);
                this.wsUrl = $"ws://{m.Groups[2]}/ws/{m.Groups[3]}";

                Logger.Write($"Используются Веб-сокеты (\"{wsUrl}\")");
            }

            /// <summary>
            /// Handles one metadata message pushed over SignalR, following the same steps that
            /// Listen uses for WebSocket messages.
            /// </summary>
            public void ReadJsonMessage(string json) {
                try {
                    var meta = JsonConvert.DeserializeObject<ServerClient.FileMetadata>(json);
                    var filterID = meta.SenderID;
                    var delID = meta.ProcessItemID;

                    // A message whose sender already has the same item ID recorded is skipped as a
                    // repeat. A different item ID for the same sender is processed and replaces
                    // the record.
                    if (this.running.TryGetValue(filterID, out var prevDelID) &&
                        prevDelID == delID) {
                        return;
                    }

                    try {
                        // When FileName is not blank, the file is downloaded by sender ID to the
                        // path supplied by FilesHolder. If the download fails, the message is
                        // logged and dropped without being recorded, so a redelivery is not
                        // treated as a repeat.
                        if (!string.IsNullOrEmpty(meta.FileName) && !string.IsNullOrWhiteSpace(meta.FileName)) {
                            var filePath = FilesHolder.GetPath(PrintedFormTypes.PROCESSING_DIAGRAM);
                            using (Stream data = File.Create(filePath)) {
                                client.DownloadFileTo(filterID, data);
                            }
                            meta.FilePath = filePath;
                        }
                    } catch (Exception e) {
                        Logger.Write($"Ошибка при восстановлении файла {meta.FileName}:\n{e}", this.GetType().Name + ".ReadJsonMessage", LogLevel.Error);
                        return;
                    }

                    // The message is recorded before DoWork starts, so a repeat that arrives while
                    // DoWork runs is skipped. DoWork runs on the thread pool, and its errors are
                    // only logged.
                    this.running[filterID] = delID;
                    Task.Run(RunDoWork).ContinueWith((t) => {
                        if (TaskUtils.HasError(t)) {
                            Logger.Write(string.Format("{0}", t.GetErrorMessage()), this.GetType().Name + ".DoWork", LogLevel.Error);
                        }
                    });

                    bool RunDoWork() {
                        return Current.DoWork(this.GetProcessObject(meta));
                    }
                } catch (Exception e) {
                    Logger.Write(e.DetailedMessage(), this.GetType().Name ?? "", LogLevel.Error);
                }
            }

            /// <summary>
            /// Runs one WebSocket session and handles messages until the socket stops being open;
            /// TryRunLoop calls it again after LoopInterval, which reconnects.
            /// </summary>
            private async Task Listen() {
                try {
                    using (var socket = new ClientWebSocket()) {
                        await socket.ConnectAsync(new Uri(this.wsUrl), CancellationToken.None).ConfigureAwait(continueOnCapturedContext: false);
                        while (socket.State == WebSocketState.Open) {
                            var list = new List<ArraySegment<byte>>();
                            var length = 0;
                            while (true) {
                                // Each read gets a fresh 4096-byte buffer, so the segments already
                                // kept stay valid. Example: a 10000-byte message read in full
                                // chunks gives 4096, 4096 and 1808 bytes, for a length of 10000.
                                var array = new ArraySegment<byte>(new byte[4096]);
                                var result = await socket.ReceiveAsync(array, CancellationToken.None).ConfigureAwait(continueOnCapturedContext: false);

                                list.Add(new ArraySegment<byte>(array.Array, 0, result.Count));
                                length += result.Count;

                                if (result.EndOfMessage) {
                                    break;
                                }
                            }
                            var mergedJsonData = new byte[length];
                            var num = 0;

                            for (var i = 0; i < list.Count; i++) {
                                var current = list[i];
                                Buffer.BlockCopy(current.Array, 0, mergedJsonData, num, current.Count);
                                num += current.Count;
                            }
                            string json = Encoding.UTF8.GetString(mergedJsonData);

                            var meta = JsonConvert.DeserializeObject<ServerClient.FileMetadata>(json);
                            var filterID = meta.SenderID;
                            var delID = meta.ProcessItemID;

                            if (this.running.TryGetValue(filterID, out var prevDelID) &&
                                prevDelID == delID) {
                                continue;
                            }

                            try {
                                if (!string.IsNullOrEmpty(meta.FileName) && !string.IsNullOrWhiteSpace(meta.FileName)) {
                                    var filePath = FilesHolder.GetPath(PrintedFormTypes.PROCESSING_DIAGRAM);
                                    using (Stream data = File.Create(filePath)) {
                                        this.client.DownloadFileTo(filterID, data);
                                    }
                                    meta.FilePath = filePath;
                                }
                            } catch (Exception e) {
                                Logger.Write($"Ошибка при восстановлении файла {meta.FileName}:\n{e}", this.GetType().Name + ".Listen", LogLevel.Error);
                                // A failed download ends the whole session rather than just
                                // skipping the message; the using block disposes the socket, and
                                // the next loop pass reconnects.
                                return;
                            }

                            this.running[filterID] = delID;
                            Task.Run(RunDoWorkForMeta).ContinueWith((t) => {
                                if (TaskUtils.HasError(t)) {
                                    Logger.Write(string.Format("{0}", t.GetErrorMessage()), this.GetType().Name + ".DoWork", LogLevel.Error);
                                }
                            });

                            bool RunDoWorkForMeta() {
                                return Current.DoWork(this.GetProcessObject(meta));
                            }
                        }

                        await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ConfigureAwait(continueOnCapturedContext: false);
                    }
                } catch (Exception e) {
                    Logger.Write(e.DetailedMessage(), this.GetType().Name + ".Listen", LogLevel.Error);
                }
            }

            /// <summary>
            /// Builds the object from parameter keys Object, ProcessID and ProcessItemID. When the
            /// resulting Object is a PROCESS_IMPORT_OBJECT, meta.FileName (not the downloaded
            /// FilePath) is stored in its expression context.
            /// </summary>
            public ProcessObject GetProcessObject(ServerClient.FileMetadata meta) {
                IDictionary<string, object> item = new Dictionary<String, Object>();
                item["Object"] = meta.ObjectID;
                item["ProcessID"] = meta.ProcessID;
                item["ProcessItemID"] = meta.ProcessItemID;

                ProcessObject result = new ProcessObject();
                result.Parameters = item;

                PROCESS_IMPORT_OBJECT obj = result.Object as PROCESS_IMPORT_OBJECT;
                if (obj != null) {
                    PROCESS_EXPR_CONTEXTec.SetValue(PROCESS_EXPR_CONTEXTec.GetByPROCESS_OBJECT(obj), meta.FileName);
                }

                return result;
            }

            /// <summary>
            /// Both send methods pass the object's own ID as the key to the server.
            /// </summary>
            public void SendObject(ProcessObject po) {
                this.Client.SendObject(po, po.Object.ID.Value);
            }

            public void SendFirstObject(ProcessObject po) {
                this.Client.SendFirstObject(po, po.Object.ID.Value);
            }

            /// <summary>
            /// Besides the base removal, drops the repeat-check entry and asks the server to remove
            /// the key.
            /// </summary>
            public override void RemoveID(ProcessObject po) {
                base.RemoveID(po);
                this.RemoveKey(po.Object.ID.Value);
            }

            /// <summary>
            /// The SignalR connection is disposed even when StopAsync throws. The loop thread is
            /// then given 20 seconds to stop before it is aborted.
            /// </summary>
            public async Task Close() {
                if (this.connection != null) {
                    try {
                        await this.connection.StopAsync();
                    } finally {
                        await this.connection.DisposeAsync();
                    }
                }
                if (!this.Stop(TimeSpan.FromSeconds(20))) {
                    Logger.Write("ComponentsDiagram: Stop by hand. MessageReceiveThread exit timeout.");
                    this.Abort();
                }
            }

            /// <summary>
            /// In WebSocket mode this blocks for a whole Listen session; in SignalR mode messages
            /// arrive through the handler, so the loop only waits. It returns true on both paths,
            /// waiting ErrorInterval instead of LoopInterval after an error.
            /// </summary>
            protected override bool TryRunLoop(out TimeSpan timeout) {
                try {
                    if (!this.IsSignalR) {
                        this.Listen().Wait();
                    }
                    timeout = TimeSpan.FromSeconds(this.LoopInterval);
                    return true;
                } catch (Exception e) {
                    Logger.Write(e.DetailedMessage(), this.GetType().Name + ".Loop", LogLevel.Error);
                    timeout = TimeSpan.FromSeconds(this.ErrorInterval);
                    return true;
                }
            }

            /// <summary>
            /// Acts only on keys present in running; client.Remove is called only in that case.
            /// </summary>
            public void RemoveKey(Guid id) {
                if (running.ContainsKey(id)) {
                    Guid removed;
                    running.TryRemove(id, out removed);
                    client.Remove(id);
                }
            }
        }
    }
}
