// Stand-in for the framework's process, client side (RaldaVia.Common.Process): the client's window
// context of a process, the process to run after it, and its inputs as a client handler reads them.
using System;
using System.Collections;

namespace RaldaVia.Common
{
    public partial class Process
    {
        [NonSerialized]
        Hashtable context;

        /// <summary>Run after this process by the client.</summary>
        public Process NextProcess { get; set; }

        /// <summary>The client's window context of the process (owner form, modality).</summary>
        public Hashtable Context
        {
            get { return context ?? (context = new Hashtable()); }
        }

        /// <summary>The process's name, as a command.</summary>
        public string Command
        {
            get { return Name; }
        }

        /// <summary>The parameters; a missing one reads as null.</summary>
        public ProcessParameters Inputs
        {
            get { return InputParams; }
        }

        /// <summary>Shows the run's progress (percent or not) on the client; a local process runs on the client.</summary>
        public void SetIndicationMode(bool usePercentMode, bool proceedHidden, bool localProcess, string message)
        {
            SetProcesStatus(0, message);
        }
    }
}
