// Stands in for the framework's process (RaldaVia.Common.Process): the thread record of a running process, which
// reports its state and percent done (kept on the process for the client that asks); a child process put
// once at the head of a process's children; whether the result goes back; data kept by key while it runs.
namespace RaldaVia.Common
{
    public partial class Process
    {
        [System.NonSerialized]
        private ProcessThread threadObject;

        /// <summary>The record of the thread that runs the process.</summary>
        public ProcessThread ThreadObject
        {
            get { return threadObject ?? (threadObject = new ProcessThread(this)); }
        }

        /// <summary>False when the caller wants no result back.</summary>
        public bool NeedReturn { get; set; } = true;

        /// <summary>The value kept under the key while the process runs, else the parameter of that name.</summary>
        public object GetData(string key)
        {
            return GetDataValue(key) ?? GetParameterValue(key);
        }

        /// <summary>
        /// Adds the child (to this process, else to its head); with insert, a child of the same name already there
        /// is given back instead and the new one is not added.
        /// </summary>
        public Process Add(Process process, bool needAtCurrentProcess, bool insert)
        {
            Process parent = needAtCurrentProcess ? this : GetHeadProcess();
            if (insert)
                foreach (Process child in parent.processes)
                    if (child.Name == process.Name)
                        return child;
            process.ParentProcess = parent;
            if (insert)
                parent.processes.Insert(0, process);
            else
                parent.processes.Add(process);
            return process;
        }
    }

    public partial class ProcessThread
    {
        private readonly Process process;

        public ProcessThread(Process process)
        {
            this.process = process;
        }

        public void SetProcesStatus(string text)
        {
            process.SetProcesStatus(process.Status, text);
        }

        public void SetProcesStatus(string text, int percent)
        {
            process.SetProcesStatus(percent, text);
        }
    }
}
