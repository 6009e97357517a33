// Stands in for the framework's process (RaldaVia.Common.Process), part: StopProcessing, set by a handler
// that has done the process's work itself in its notification before it; the process runs no further.
namespace RaldaVia.Common
{
    public partial class Process
    {
        public bool StopProcessing { get; set; }
    }
}
