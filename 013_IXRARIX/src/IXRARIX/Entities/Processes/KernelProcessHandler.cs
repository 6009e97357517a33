using GEst.Processes.LowLevel;

namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// Names of the kernel's object processes that the IES holders and rules listen to, and the head process's
    /// parameter that carries whether a watched field was edited from the vote phase to after the commit.
    /// </summary>
    public static class KernelProcessHandler
    {
        public const string InsertProcessName = KernelInsertProcess.Name;
        public const string UpdateProcessName = KernelUpdateProcess.Name;
        public const string DeleteProcessName = KernelDeleteProcess.Name;
        public const string WasEditedParameter = "WasEdited";
    }
}
