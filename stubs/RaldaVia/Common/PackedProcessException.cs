// Stands in for the framework's RaldaVia.Common.PackedProcessException: a failure of a process packed to travel to
// the client (the process's name, the message and the inner failure's text).
using System;

namespace RaldaVia.Common
{
    [Serializable]
    public partial class PackedProcessException : Exception
    {
        public PackedProcessException(Process process, string message, Exception innerException)
            : base(message, innerException == null ? null : new Exception(innerException.ToString()))
        {
            ProcessName = process?.Name;
        }

        public string ProcessName { get; private set; }
    }
}
