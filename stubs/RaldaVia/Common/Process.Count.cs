// Stands in for the framework's process (RaldaVia.Common.Process), part: the number of its child processes, and
// Abort with the exception that stops it (its message added after the caller's).
using System;

namespace RaldaVia.Common
{
    public partial class Process
    {
        public int Count { get { return processes.Count; } }

        public void Abort(string message, Exception exception)
        {
            Abort(exception == null ? message : message + ": " + exception.Message);
        }
    }
}
