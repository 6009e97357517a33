// Stands in for the framework's server handler (GEst.Common.BaseHandler, ProcessKey, NotifyStage): a handler
// names the processes it takes by ProcessKey (process name, optionally the entity of the process's object);
// the process manager calls Notify(Before), Prepare, Notify(BeforeExecute), Execute, Notify(AfterExecute),
// builders, Notify(Commit), Notify(After), Notify(Notify) and, after the child processes, Notify(End).
using System;
using System.Collections.Generic;
using RaldaVia.Common;

namespace GEst.Common
{
    /// <summary>
    /// Before: ahead of Prepare; BeforeExecute/AfterExecute: around Execute, in the transaction; Commit: after
    /// the builders, in the transaction; After: after Commit; Notify: after After; End: once the process and its
    /// child processes ran (the transaction is committed after End, or rolled back when a stage throws). The other names are
    /// the same stages under the names the handlers use.
    /// </summary>
    public enum NotifyStage
    {
        Before, After, BeforeExecute, AfterExecute, Notify, End,
        Commit,
        before = Before, BeforeProcess = Before, BeforeRun = Before, BeforeStage = Before,
        BeforePrepare = Before, BeforeOrigin = Before, BeforeEvent = Before, Start = Before, PreTransaction = Before,
        ParametersChecking = Before, Prepare = Before, Object = Before, BeginExec = BeforeExecute, ExecutionStated = BeforeExecute,
        BeforeCommit = Commit, VotePhase = Commit, CommitPhase = Commit, AfterExec = AfterExecute, MainEvent = Commit,
        IntegritySuccess = Commit, AfterRun = AfterExecute, FinishCurrentProccess = Commit,
        AfterCommit = After, AfterCommitPhase = After, AfterEvent = After, Complete = After,
        Done = After, PostTransaction = After, Processed = After, FinishAll = End, AfterChange = After,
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
            return ProcessName == process.Name && (EntityName == null || EntityName == EntityNameOf(process.Object)
                || process.Object is BaseObject bo && bo.Description != null && bo.Description == BaseObject.GetObjectDescription(EntityName));
        }

        private static string EntityNameOf(object obj)
        {
            return (obj as BaseObject)?.DataName;
        }

        /// <summary>
        /// The description of the entity a process is for: its object's, or the one whose index its EntityID
        /// parameter holds; null when the server describes none.
        /// </summary>
        public static GEst.Description.IObjectDescription EntityOf(Process process)
        {
            if (process.Object is BaseObject)
                return ((BaseObject)process.Object).Description;
            object index = process.GetParameterValue("EntityID");
            return index is int ? BaseObject.GetObjectDescription((int)index) : null;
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

        internal void Start() { OnStart(); IsStarted = true; }

        internal void Stop() { OnStop(); IsStarted = false; }

        /// <summary>Started by the server and not stopped since.</summary>
        internal bool IsStarted { get; private set; }
    }
}
