// Stands in for the framework's process builder base (RaldaVia.Common.ProcessBase, ProcessEntry): a class
// that names the processes it builds (GetChildProcesses); OnStart is called for each of them, and OnCall
// when OnStart marked the process handled.
using System.Collections.Generic;

namespace RaldaVia.Common
{
    public partial class ProcessEntry
    {
        public ProcessEntry(string name, object info)
        {
            Name = name;
            Info = info;
        }

        public string Name { get; }
        public object Info { get; }
    }

    public abstract partial class ProcessBase
    {
        public virtual List<ProcessEntry> GetChildProcesses() { return new List<ProcessEntry>(); }

        public virtual void OnStart(Process process, ProcessOutput output) { }

        public virtual void OnCall(Process process, ProcessOutput output) { }
    }
}
