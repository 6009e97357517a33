// Stands in for the framework's process (RaldaVia.Common.Process): the flags that keep a process's sub-processes
// where they were added (not sorted, not moved to another process); the stand-in's runner always keeps that order.
namespace RaldaVia.Common
{
    public partial class Process
    {
        public bool DisableSorting { get; set; }

        public bool DisableMoving { get; set; }
    }
}
