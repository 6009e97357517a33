// Stands in for the framework's application server (GEst.Server.ApplicationServer): loads the plug-ins the
// settings name (schema starters and server extenders, as "Type, Assembly"), starts them in the framework's
// order, runs processes sent to it (the object the server app publishes through .NET Remoting, see
// RaldaVia/Common/IApplicationServer.cs), each as the user who sent it, and stops them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using GEst.Authentication;
using GEst.Common;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Server;
using RaldaVia.Server.BL;

namespace GEst.Server
{
    public partial class ApplicationServer : MarshalByRefObject, IApplicationServer
    {
        private readonly List<string> plugins;

        public ApplicationServer(IEnumerable<string> plugins)
        {
            this.plugins = plugins.Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
        }

        public ModuleStarter Starter { get; private set; }

        public bool IsStarted { get; private set; }

        public void Start()
        {
            ProcessManager.Clear();
            // The framework's own handlers.
            ProcessManager.AddHandler(new GEst.Processes.ExecStoredProcedureHandler());
            ProcessManager.AddHandler(new GEst.Processes.KernelProcessHandler());
            ProcessManager.AddHandler(new RaldaVia.Processes.EmailNotifySendHandler());
            ProcessManager.AddHandler(new GEst.Processes.GenerateNumberHandler());
            ProcessManager.AddHandler(new GEst.Processes.ListDataRequestHandler());
            Starter = new ModuleStarter();
            foreach (string plugin in plugins)
            {
                Type type = Type.GetType(plugin, true);
                object instance = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { Starter }, null);
                if (instance is SchemaStarter)
                    Starter.AddSchema((SchemaStarter)instance);
                else if (instance is ServerExtender)
                    Starter.Extenders.Add((ServerExtender)instance);
                else
                    throw new ArgumentException("Не является модулем сервера: " + plugin);
            }

            foreach (var extender in Starter.Extenders)
                extender.InitializeResources();
            // components run processes while they start
            Process.Runner = this;
            Starter.StartSchemas();
            foreach (var extender in Starter.Extenders)
                extender.RegisterHandlers();
            ProcessManager.Start();
            foreach (var extender in Starter.Extenders)
            {
                extender.OnStart();
                TraceWrapper.WriteLine("Модуль " + extender.ModuleName + " запущен", "Server", LogLevel.Info);
            }
            IsStarted = true;
        }

        public void Stop()
        {
            if (!IsStarted)
                return;
            IsStarted = false;
            foreach (var extender in Starter.Extenders)
                extender.OnStop();
            ProcessManager.Stop();
            foreach (var extender in Starter.Extenders)
                extender.OnUnload();
            ProcessManager.Clear();
            if (Process.Runner == this)
                Process.Runner = null;
        }

        public ProcessOutput Run(Process process)
        {
            TraceWrapper.WriteLine("Процесс " + process.Name, "Server", LogLevel.Debug);
            if (process.UserLogin == null)
                return ProcessManager.Run(process);
            // the thread runs the process as its sender (the current user of BASE_USERS.GetCurrentUser)
            var principal = Thread.CurrentPrincipal;
            Thread.CurrentPrincipal = new ConnectedUser(process.UserLogin);
            try
            {
                return ProcessManager.Run(process);
            }
            finally
            {
                Thread.CurrentPrincipal = principal;
            }
        }

        /// <summary>
        /// Published for as long as the server runs.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }
    }
}
