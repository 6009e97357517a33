// Stand-in for the framework's client process pipeline (GEst.Client.ClientModules.ClientModulesProcessor):
// keeps the loaded client modules by key, runs a process through the modules that take part in it (an open-form
// kept on the client by a module that opened nothing goes to no further module),
// sends it to the server app unless a module kept it on the client (and takes the server's answer), then runs the
// processes it added.
using System.Collections.Generic;
using System.Windows.Forms;
using GEst.Common;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Server;

namespace GEst.Client.ClientModules
{
    public static partial class ClientModulesProcessor
    {
        /// <summary>The client's Process.Runner: runs each process through ClientModulesProcessor.Run.</summary>
        public static readonly IApplicationServer Runner = new ClientRunner();

        sealed class ClientRunner : IApplicationServer
        {
            public ProcessOutput Run(Process process)
            {
                return ClientModulesProcessor.Run(process);
            }
        }

        static readonly List<ClientModuleBase> modules = new List<ClientModuleBase>();

        /// <summary>The modules preparing a process on this thread, each with the process.</summary>
        [System.ThreadStatic]
        static List<KeyValuePair<ClientModuleBase, Process>> preparing;

        public static IList<ClientModuleBase> Modules { get { return modules; } }

        public static void Load(ClientModuleBase module)
        {
            modules.Add(module);
        }

        public static void UnloadAll()
        {
            modules.Clear();
        }

        public static bool IsModuleLoaded(object key)
        {
            return modules.Exists(m => Equals(m.Key, key));
        }

        /// <summary>The entity a process is for: an entity name, a data object's type name, or null.</summary>
        public static string EntityOf(Process process)
        {
            if (process.Object is DatabaseObjectInfo)
                return ((DatabaseObjectInfo)process.Object).method().ToString();
            if (process.Object is BaseObject)
                return ((BaseObject)process.Object).DataName;
            return null;
        }

        public static ProcessOutput Run(Process process)
        {
            var output = new ProcessOutput();
            string entity = EntityOf(process);
            foreach (var module in modules.ToArray())
                if (module.GetClientDataMessagesToReceive().Exists(d => d.Matches(process)))
                    module.HandleClientUIRPCCommandStage(RemoteCommandExecutionStage.Before, process, output);
            var takers = modules.FindAll(m => m.GetProcessKeys().Exists(k => k.ProcessName == process.Name && SameEntity(k.EntityName, entity)));
            if (takers.Count == 0)   // a key naming a base entity takes the object when no key names its own
                takers = modules.FindAll(m => m.GetProcessKeys().Exists(k => k.MatchesBaseEntity(process)));
            foreach (var module in takers)
            {
                // a module that runs on a process of the name it is preparing, for the same object (ExpertiseSluch sending
                // ExpertiseSluch on to the server), is not given it again
                preparing = preparing ?? new List<KeyValuePair<ClientModuleBase, Process>>();
                if (preparing.Exists(p => p.Key == module && p.Value.Name == process.Name && Equals(p.Value.Object, process.Object)))
                    continue;
                preparing.Add(new KeyValuePair<ClientModuleBase, Process>(module, process));
                try
                {
                    module.Prepare(process, output);
                }
                finally
                {
                    preparing.RemoveAt(preparing.Count - 1);
                }
                // a module that took an open-form, kept it on the client and opened nothing (a new invoice loads a file
                // instead) opens nothing: another module's form of the object is not opened
                if (process.Name == "COMMAND_OPEN_FORM" && !process.SendOnServer && !System.Linq.Enumerable.Any(process.Processes, p => p.Object is GEst.UI.Common.IForm))
                    break;
            }
            foreach (var module in modules.ToArray())
                if (module.GetClientUpdateMessagesToReceive().Exists(d => d.Matches(process)))
                    module.HandleClientUIRPCCommand(process, output);

            GEst.UI.UserInterface.ClientCommandUIHandler.CommandUIHandler.HandleProcess(process, output);
            if (process.Name == "COMMAND_OPEN_LIST")
                process.SendOnServer = false;   // a list window is the client's own
            if (process.SendOnServer && !process.StopProcessing)   // a module that stopped it (a choice cancelled) sends nothing
                TakeAnswer(process, RemoteServer.Execute(process), output);

            foreach (var module in modules.ToArray())
                if (module.GetClientDataMessagesToReceive().Exists(d => d.Matches(process)))
                    module.HandleClientUIRPCCommandStage(RemoteCommandExecutionStage.After, process, output);
            var opened = new List<GEst.UI.Common.IForm>();
            if (!process.SendOnServer)
                foreach (var child in new List<Process>(process.Processes))
                {
                    // one command opens one form: a second module's form of the same kind for the same object is not opened
                    var form = child.Name == "COMMAND_OPEN_FORM" ? child.Object as GEst.UI.Common.IForm : null;
                    if (form != null && opened.Exists(f => f.GetType() == form.GetType() && f.Data == form.Data))
                        continue;
                    if (form != null)
                        opened.Add(form);
                    output.Merge(Run(child));
                }
            if (process.NextProcess != null)
                Run(process.NextProcess);
            return output;
        }

        /// <summary>
        /// The server's answer as the client takes it: its errors are shown in a box (and kept in the output), the result
        /// processes it hands on (UnclaimedResults: the files to open) run here and its ProcessResultInfo is shown; a process
        /// answered with another process runs that one on the client (e.g. an export asked without its parameters answers the
        /// CollectExportParamsProcess that collects them).
        /// </summary>
        static void TakeAnswer(Process process, ProcessOutput answer, ProcessOutput output)
        {
            output.Merge(answer);
            if (answer.Errors.Count > 0)
                MessageBox.Show(string.Join(System.Environment.NewLine, answer.Errors), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            foreach (var result in answer[UnclaimedResultsHandler.OutputKey] as List<Process> ?? new List<Process>())
                output.Merge(Run(result));
            var info = answer[ProcessResultInfo.OutputKey] as ProcessResultInfo;
            if (info != null)
                MessageBox.Show(info.Message, info.Caption ?? "");
            if (answer[process] is Process first)
            {
                first.SendOnServer = false;   // the client's to run, not sent back
                output.Merge(Run(first));
            }
        }
    }
}
