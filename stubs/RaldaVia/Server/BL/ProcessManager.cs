// Stands in for the framework's server process dispatch (RaldaVia.Server.BL: ProcessManager, ProcessBuilder,
// TypeRuleManager, ProcessHandler): handlers registered from an assembly or as components, found for a process
// by ProcessKey (and by type rules on its object), builders (ProcessBase) found by process name (a module's builders
// take no process for another schema's entity), and the run
// of one process: Notify(Before), Prepare, Execute (in a transaction when asked), builders, Notify(Commit), Notify(After),
// then its child processes, all in one ServerProcessor: the run commits when they are done, or fails as a whole (what it
// changed in the store is put back; kept once it completes, unless a process around it needs a transaction).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GEst.Common;
using GEst.Server.Processing;
using RaldaVia.Common;

namespace RaldaVia.Server.BL
{
    public static partial class ProcessManager
    {
        private static readonly List<KeyValuePair<BaseHandler, List<ProcessKey>>> handlers = new List<KeyValuePair<BaseHandler, List<ProcessKey>>>();

        public static IEnumerable<BaseHandler> Handlers { get { return handlers.Select(h => h.Key); } }

        /// <summary>
        /// Registers every handler class of the named assembly (made by its parameterless constructor).
        /// </summary>
        public static void AddResourceFromAssembly(string assemblyName)
        {
            Assembly assembly = Assembly.Load(assemblyName);
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsAbstract || !typeof(BaseHandler).IsAssignableFrom(type) || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                    continue;
                if (!handlers.Any(h => h.Key.GetType() == type))
                    AddHandler((BaseHandler)Activator.CreateInstance(type, true));
            }
        }

        /// <summary>
        /// Registers a handler with its process keys; a handler whose keys rest on a holder not started yet
        /// (its GetProcessKeys throws) gets them when the server starts.
        /// </summary>
        public static void AddHandler(BaseHandler handler)
        {
            List<ProcessKey> keys;
            try
            {
                keys = handler.GetProcessKeys();
            }
            catch (Exception)
            {
                keys = null;
            }
            handlers.Add(new KeyValuePair<BaseHandler, List<ProcessKey>>(handler, keys));
        }

        /// <summary>
        /// The registered handler of that class name (or full name).
        /// </summary>
        public static BaseHandler GetHandler(string name)
        {
            return Handlers.FirstOrDefault(h => h.GetType().Name == name || h.GetType().FullName == name);
        }

        /// <summary>
        /// Handlers whose keys match the process, then those a type rule binds to its object.
        /// </summary>
        public static List<BaseHandler> FindHandlers(Process process)
        {
            var found = handlers.Where(h => h.Value != null && h.Value.Any(k => k.Matches(process))).Select(h => h.Key).ToList();
            if (found.Count == 0)
                found = handlers.Where(h => h.Value != null && h.Value.Any(k => k.MatchesBaseEntity(process))).Select(h => h.Key).ToList();
            foreach (var handler in TypeRuleManager.FindHandlers(process.Object))
                if (!found.Contains(handler))
                    found.Add(handler);
            return found;
        }

        /// <summary>
        /// Handlers with no process or notify keys: they hear of every process (and filter it themselves).
        /// </summary>
        private static IEnumerable<BaseHandler> Listeners { get { return handlers.Where(h => h.Value != null && h.Value.Count == 0 && h.Key.GetNotifyKeys().Count == 0).Select(h => h.Key); } }

        /// <summary>
        /// Starts every handler; one that fails to start is logged and the others go on. A handler whose start type
        /// a component manager started before it has turned off for the server's mode is dropped instead.
        /// </summary>
        public static void Start()
        {
            var starter = GEst.Common.Starter.CurrentStarter;
            foreach (var handler in Handlers.ToList())
            {
                var info = starter?.Components.FirstOrDefault(c => c.Instance == handler);
                if (info != null && (info.ActualStartup & starter.StartupMode) == 0)
                {
                    handlers.RemoveAll(h => h.Key == handler);
                    continue;
                }
                try
                {
                    handler.Start();
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine("On Start: " + ex, handler.GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
                }
            }
            for (int i = 0; i < handlers.Count; i++)
            {
                if (handlers[i].Value != null)
                    continue;
                try
                {
                    handlers[i] = new KeyValuePair<BaseHandler, List<ProcessKey>>(handlers[i].Key, handlers[i].Key.GetProcessKeys());
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine("GetProcessKeys: " + ex, handlers[i].Key.GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
                }
            }
            foreach (var holder in Handlers.OfType<HolderBase>().ToList())
            {
                try
                {
                    holder.AfterStart();
                }
                catch (Exception ex)
                {
                    TraceWrapper.WriteLine("On AfterStart: " + ex, holder.GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
                }
            }
        }

        public static void Stop()
        {
            foreach (var handler in Handlers.Reverse().ToList())
                handler.Stop();
        }

        public static void Clear()
        {
            handlers.Clear();
            ProcessBuilder.Clear();
            TypeRuleManager.Clear();
        }

        public static ProcessOutput Run(Process process)
        {
            var output = new ProcessOutput();
            Run(process, output);
            return output;
        }

        public static void Run(Process process, ProcessOutput output)
        {
            try
            {
                RunHandlers(process, output);
            }
            finally
            {
                foreach (var error in process.Errors)
                    output.Errors.Add(error);
            }
        }

        private static void RunHandlers(Process process, ProcessOutput output)
        {
            var found = FindHandlers(process);
            var builders = ProcessBuilder.FindBuilders(process);
            if (found.Count == 0 && builders.Count == 0 && process.Processes.Count == 0 && process.Name != RaldaVia.Processes.BlankProcess.Name)
                process.AddError("Не найден обработчик процесса " + process.Name);

            var listeners = Listeners.Concat(found).Concat(Handlers.Where(h => h.GetNotifyKeys().Any(k => k.Matches(process)))).Distinct().ToList();
            foreach (var handler in listeners)
                handler.Notify(NotifyStage.Before, process, output);
            if (process.StopProcessing)
                return;
            using (var scope = new ServerProcessor(process))
            {
                foreach (var handler in found)
                    if (!process.IsAborted)
                        handler.Prepare(process, output);
                // aborted (undone), or answered with another process for the client to run first (parameters to collect, a
                // message: what Prepare did is kept)
                if (process.IsAborted || output[process] is Process)
                {
                    if (!process.IsAborted)
                        scope.Complete();
                    return;
                }
                foreach (var handler in listeners)
                    handler.Notify(NotifyStage.BeforeExecute, process, output);
                foreach (var handler in found)
                    handler.Execute(process, output);
                foreach (var handler in listeners)
                    handler.Notify(NotifyStage.AfterExecute, process, output);
                foreach (var builder in builders)
                {
                    builder.OnStart(process, output);
                    if (process.IsHandled)
                        builder.OnCall(process, output);
                }
                foreach (var handler in listeners)
                    handler.Notify(NotifyStage.Commit, process, output);
                // (a failure in what follows undoes the run too, e.g. a holder's reload after a save that throws)
                foreach (var handler in listeners)
                    handler.Notify(NotifyStage.After, process, output);
                foreach (var handler in listeners)
                    handler.Notify(NotifyStage.Notify, process, output);
                foreach (var child in process.Processes.ToList())
                    Run(child, output);
                foreach (var handler in found)
                    handler.PostExecute(process, output);
                foreach (var handler in listeners)
                    handler.Notify(NotifyStage.End, process, output);
                scope.Complete();
            }
        }
    }

    public static partial class ProcessBuilder
    {
        private static readonly List<KeyValuePair<string, ProcessBase>> builders = new List<KeyValuePair<string, ProcessBase>>();
        private static readonly Dictionary<ProcessBase, string> modules = new Dictionary<ProcessBase, string>();

        /// <summary>
        /// Registers every ProcessBase class of the assembly under the names of the processes it builds, as builders
        /// of the module whose extension assembly it is.
        /// </summary>
        public static void AddBuilder(Assembly assembly)
        {
            var module = (GEst.Common.Starter.CurrentStarter as ModuleStarter)?.Extenders.FirstOrDefault(e => e.ExtensionAssembly == assembly)?.ModuleName;
            foreach (Type type in assembly.GetTypes().Where(t => !t.IsAbstract && typeof(ProcessBase).IsAssignableFrom(t)))
            {
                var builder = (ProcessBase)Activator.CreateInstance(type, true);
                modules[builder] = module;
                foreach (var entry in builder.GetChildProcesses())
                    builders.Add(new KeyValuePair<string, ProcessBase>(entry.Name, builder));
            }
        }

        /// <summary>
        /// The builders of the process's name; a process for an entity of one schema (its object's, or the
        /// entity index of its EntityID parameter, as the numbering processes send it) goes to no other module's.
        /// </summary>
        public static List<ProcessBase> FindBuilders(Process process)
        {
            var schema = ProcessKey.EntityOf(process)?.SchemaName;
            return builders.Where(b => b.Key == process.Name && (schema == null || modules[b.Value] == null || modules[b.Value] == schema))
                .Select(b => b.Value).Distinct().ToList();
        }

        internal static void Clear() { builders.Clear(); modules.Clear(); }
    }

    /// <summary>
    /// A handler named by its class; found among the registered handlers when a process needs it.
    /// </summary>
    public partial class ProcessHandler
    {
        public ProcessHandler(ModuleStarter starter, string handlerName)
        {
            Starter = starter;
            HandlerName = handlerName;
        }

        public ModuleStarter Starter { get; }
        public string HandlerName { get; }

        public BaseHandler Handler { get { return ProcessManager.GetHandler(HandlerName); } }
    }

    /// <summary>
    /// Binds objects of a type (and its subclasses) to a handler: their processes go to it too.
    /// </summary>
    public static partial class TypeRuleManager
    {
        private static readonly List<Tuple<Assembly, ProcessHandler, Type>> rules = new List<Tuple<Assembly, ProcessHandler, Type>>();

        public static void Add(Assembly assembly, ProcessHandler handler, Type type)
        {
            rules.Add(Tuple.Create(assembly, handler, type));
        }

        public static IEnumerable<BaseHandler> FindHandlers(object obj)
        {
            if (obj == null)
                yield break;
            foreach (var rule in rules)
                if (rule.Item3.IsInstanceOfType(obj) && rule.Item2.Handler != null)
                    yield return rule.Item2.Handler;
        }

        internal static void Clear() { rules.Clear(); }
    }
}
