// Stands in for the framework's process (RaldaVia.Common.Process): the flags that keep the child processes
// in the order they were added (no sorting of inserts/updates/deletes, no moving of children among groups).
namespace RaldaVia.Common
{
    public partial class Process
    {
        public bool DisableSorting { get; set; }

        public bool DisableMoving { get; set; }
    }
}
