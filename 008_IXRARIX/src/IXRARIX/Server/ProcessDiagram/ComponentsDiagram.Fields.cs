using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using BusinessDiagramModel.Core.Executable;
using BusinessDiagramModel.ServerLibrary;
using IXRARIX.Entities;
using Microsoft.AspNetCore.SignalR.Client;
using ProcessItemPath = BusinessDiagramModel.Core.BaseProcessItemPath<GEst.Expression.Lexem>;

namespace IXRARIX.Server.ProcessDiagram
{
    public delegate void ProcessEnteredHandler(object sender, ProcessItemEventArgs e);

    /// <summary>
    /// A process object entering or leaving a diagram item (ComponentsDiagram.ProcessMoved).
    /// </summary>
    public class ProcessItemEventArgs : EventArgs
    {
        public ProcessItemEventArgs(ProcessItem item, PROCESS_OBJECT obj)
        {
            Item = item;
            Object = obj;
        }

        public ProcessItem Item { get; }

        public PROCESS_OBJECT Object { get; }

        public ProcessItemAction Action { get; set; }
    }

    /// <summary>
    /// Поля диаграммы (the fields ComponentsDiagram.cs uses; its other versions declare them beside their code).
    /// </summary>
    partial class ComponentsDiagram
    {
        static ComponentsDiagram current;
        Guid? settingsID;
        Version serverVersion;
        readonly Version clientVersion;
        bool isUsingDiagram;
        BusinessMonitor thread;
        readonly Dictionary<Guid, ProcessItem> processItems;
        readonly Dictionary<int, ProcessInfo> runningThreads;
        readonly Dictionary<Type, string> types;
        readonly Dictionary<Type, ProcessItem> type_items_etalon;
        readonly List<ProcessItemPath> _paths;
        readonly object lock_obj;
        readonly List<Thread> threads;
        readonly ConcurrentDictionary<Guid, byte> ackedIDs;
        readonly ReaderWriterLock rwl;

        public partial class BusinessMonitor
        {
            readonly BusinessClient _client;
            // The SignalR connection (IsSignalR); no file opens it, so Close has only the web socket's loop to end.
            HubConnection _connection;
            readonly string _wsUrl;
            readonly List<MessageType> _messageTypesForAcks;
            readonly ConcurrentDictionary<Guid, Guid> _cachedLastItems;

            public CancellationTokenSource CancellationTokenSource { get; private set; }

            /// <summary>
            /// A new process object enters the diagram at its start item.
            /// </summary>
            public void Push(ProcessObject po)
            {
                AddRunning(po.GetID());
                Start(po);
            }

            /// <summary>
            /// The item the process object stood at is done: its state goes back and it asks to move on.
            /// </summary>
            public void Complete(ProcessObject po)
            {
                Client.Upload(po, po.GetID());
                Continue(po);
            }

            /// <summary>
            /// A process object the server hands over to run is acknowledged and counted as running.
            /// </summary>
            private bool SendAckIfNeeded(IMessage message, out Guid id)
            {
                WrappedMessage wrapped = message as WrappedMessage;
                id = wrapped?.ID ?? Guid.Empty;
                if (wrapped == null || message.MessageType != MessageType.Execute)
                    return false;
                Client.Acknowledge(MessageType.Execute, id);
                return true;
            }
        }
    }
}
