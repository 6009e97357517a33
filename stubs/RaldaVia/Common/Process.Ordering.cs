// Stands in for the framework's process flags that keep a transactional process's children in the order they
// were added (the framework may otherwise move and sort them by entity; this stand-in always keeps the order).
namespace RaldaVia.Common
{
    public partial class Process
    {
        /// <summary>Children are not moved to other parents.</summary>
        public bool DisableMoving { get; set; }

        /// <summary>Children are not sorted by entity.</summary>
        public bool DisableSorting { get; set; }
    }
}
