// Stands in for the framework's server handler (GEst.Common.BaseHandler, ProcessKey, NotifyStage): a handler
// names the processes it takes by ProcessKey (process name, optionally the entity of the process's object);
// the process manager calls Notify(Before), Prepare, Execute, Notify(Commit), Notify(After) for a process it matches.
using System;
using System.Collections.Generic;
using RaldaVia.Common;

namespace GEst.Common
{
    /// <summary>
    /// Before: before Prepare; Commit: after Execute and the builders, in the process's transaction;
    /// After: once the transaction is done. The other names are the same stages under the names the handlers use.
    /// </summary>
    public enum NotifyStage
    {
        Before, After,
        Commit,
        before = Before, BeforeExecute = Before, BeforeProcess = Before, BeforeRun = Before, BeforeStage = Before,
        BeforePrepare = Before, BeforeOrigin = Before, BeforeEvent = Before, Start = Before, PreTransaction = Before,
        ParametersChecking = Before, Prepare = Before, Object = Before, BeginExec = Before, ExecutionStated = Before,
        BeforeCommit = Commit, VotePhase = Commit, CommitPhase = Commit, AfterExec = Commit, MainEvent = Commit,
        IntegritySuccess = Commit, AfterRun = Commit, Notify = Commit, FinishCurrentProccess = Commit,
        AfterCommit = After, AfterCommitPhase = After, AfterExecute = After, AfterEvent = After, Complete = After,
        Done = After, End = After, PostTransaction = After, Processed = After, FinishAll = After, AfterChange = After,
    }

    [Serializable]
    public partial class ProcessKey
    {
        public ProcessKey(string processName, string entityName)
        {
            ProcessName = processName;
            EntityName = entityName;
        }

        public string ProcessName { get; }

        /// <summary>
        /// Entity of the process's object ("SCHEMA.NAME"); null: any object.
        /// </summary>
        public string EntityName { get; }

        public bool Matches(Process process)
        {
            return ProcessName == process.Name && (EntityName == null || EntityName == EntityNameOf(process.Object));
        }

        private static string EntityNameOf(object obj)
        {
            return (obj as BaseObject)?.DataName;
        }

        public override string ToString() { return EntityName == null ? ProcessName : ProcessName + "(" + EntityName + ")"; }
    }

    public abstract partial class BaseHandler
    {
        /// <summary>
        /// Processes this handler takes.
        /// </summary>
        public virtual List<ProcessKey> GetProcessKeys() { return new List<ProcessKey>(); }

        /// <summary>
        /// Saves and deletes this handler wants to hear of (a holder's stored entity).
        /// </summary>
        public virtual List<ProcessKey> GetNotifyKeys() { return new List<ProcessKey>(); }

        /// <summary>
        /// Called once when the server starts (after every handler is registered) and when it stops.
        /// </summary>
        protected virtual void OnStart() { }

        protected virtual void OnStop() { }

        public virtual void Notify(NotifyStage stage, Process process, ProcessOutput processOutput) { }

        public virtual void Prepare(Process process, ProcessOutput processOutput) { }

        public virtual void Execute(Process process, ProcessOutput processOutput) { }

        internal void Start() { OnStart(); }

        internal void Stop() { OnStop(); }
    }
}
