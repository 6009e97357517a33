// Stands in for the framework's process (RaldaVia.Common.Process): a named request with a start object,
// parameters and child processes, run through Process.Runner (see IApplicationServer.cs for the contract).
using System;
using System.Collections.Generic;

namespace RaldaVia.Common
{
    [Serializable]
    public partial class Process
    {
        /// <summary>
        /// Runs every process.Run(): the application server on the server side, the client's runner on the client.
        /// </summary>
        public static IApplicationServer Runner;

        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private readonly List<Process> processes = new List<Process>();
        private readonly List<string> errors = new List<string>();

        public Process(string name) : this(name, null) { }

        public Process(string name, object obj)
        {
            Name = name;
            Object = obj;
        }

        public Guid ID { get; } = Guid.NewGuid();
        public string Name { get; set; }
        public object Object { get; set; }
        public object StartObject { get { return Object; } set { Object = value; } }
        public Process ParentProcess { get; private set; }
        public IList<Process> Processes { get { return processes; } }

        /// <summary>
        /// False when a client module has done all the work and nothing goes to the server.
        /// </summary>
        public bool SendOnServer { get; set; } = true;
        public bool NeedTransaction { get; set; }
        public bool IsHandled { get; set; }
        public int Status { get; private set; }
        public string StatusText { get; private set; }
        public string AbortMessage { get; private set; }
        public bool IsAborted { get { return AbortMessage != null; } }
        public IList<string> Errors { get { return errors; } }
        public ProcessParameters InputParams { get { return new ProcessParameters(parameters); } }

        public Process Add(Process process)
        {
            process.ParentProcess = this;
            processes.Add(process);
            return process;
        }

        public Process GetHeadProcess()
        {
            return ParentProcess == null ? this : ParentProcess.GetHeadProcess();
        }

        public object GetParameterValue(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? value : null;
        }

        public object GetParameter(string name) { return GetParameterValue(name); }

        public bool TryGetParameterValue(string name, out object value) { return parameters.TryGetValue(name, out value); }

        public void SetParameterValue(string name, object value) { parameters[name] = value; }

        public void SetParameter(string name, object value) { SetParameterValue(name, value); }

        public void SetProcesStatus(int status, string text)
        {
            Status = status;
            StatusText = text;
        }

        public void Abort(string message)
        {
            AbortMessage = message;
            AddError(message);
        }

        public void AddError(string message) { errors.Add(message); }

        public ProcessOutput Run()
        {
            if (Runner == null)
                throw new InvalidOperationException("Process.Runner is not set: no application server to run " + Name);
            return Runner.Run(this);
        }

        public override string ToString() { return Name; }
    }

    /// <summary>
    /// A process's parameters by name; a name not set reads as null.
    /// </summary>
    public partial class ProcessParameters
    {
        private readonly Dictionary<string, object> parameters;

        internal ProcessParameters(Dictionary<string, object> parameters)
        {
            this.parameters = parameters;
        }

        public object this[string name]
        {
            get { object value; return parameters.TryGetValue(name, out value) ? value : null; }
            set { parameters[name] = value; }
        }

        public bool ContainsKey(string name) { return parameters.ContainsKey(name); }
    }
}
