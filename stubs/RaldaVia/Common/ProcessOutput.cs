// Stands in for the framework's process output (RaldaVia.Common.ProcessOutput): the values a run answers,
// keyed by process (its ID, so keys survive Remoting) or by name, and the errors met.
using System;
using System.Collections.Generic;

namespace RaldaVia.Common
{
    [Serializable]
    public partial class ProcessOutput
    {
        private readonly Dictionary<object, object> values = new Dictionary<object, object>();
        private readonly List<string> errors = new List<string>();

        public object this[Process process]
        {
            get { return GetResult(process); }
            set { values[process.ID] = value; }
        }

        public object this[string key]
        {
            get { object value; return values.TryGetValue(key, out value) ? value : null; }
            set { values[key] = value; }
        }

        public IList<string> Errors { get { return errors; } }

        public ICollection<object> Keys { get { return values.Keys; } }

        public bool Contains(Process process) { return values.ContainsKey(process.ID); }

        public bool Contains(string key) { return values.ContainsKey(key); }

        public void SetValue(Process process, object value) { this[process] = value; }

        public void SetResult(Process process, object value) { this[process] = value; }

        public object GetResult(Process process)
        {
            object value;
            return values.TryGetValue(process.ID, out value) ? value : null;
        }

        /// <summary>
        /// Takes in another run's values and errors (a child's output).
        /// </summary>
        public void Merge(ProcessOutput other)
        {
            if (other == null || other == this)
                return;
            foreach (var pair in other.values)
                values[pair.Key] = pair.Value;
            errors.AddRange(other.errors);
        }
    }
}
