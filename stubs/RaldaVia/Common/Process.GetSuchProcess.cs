// Stands in for the framework's process (RaldaVia.Common.Process): among the processes run with this one
// (its children, theirs, ...), the one of the same name on the same object, null when none.
namespace RaldaVia.Common
{
    public partial class Process
    {
        public Process GetSuchProcess(Process sample)
        {
            foreach (var child in Processes)
            {
                if (child.Name == sample.Name && Equals(child.Object, sample.Object))
                    return child;
                var found = child.GetSuchProcess(sample);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
