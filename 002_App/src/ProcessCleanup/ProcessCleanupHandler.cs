/*
 * Deletes the path resolved for a process once that process reports completion, but only when the
 * item looked up for it is a cleanup item.
 */
namespace ProcessCleanup
{
    class ProcessCleanupHandler : ProcessHosting.ProcessHandlerBase
    {
        public override void OnProcessEvent(ProcessModel.ProcessEventKind kind, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // Any other event kind, or a looked-up item that is null or not a CleanupItem, leaves
            // the path untouched.
            if (kind == ProcessModel.ProcessEventKind.Complete && FileServices.ItemLookup.GetItem(process) is FileSystemModel.CleanupItem)
            {
                FileServices.Actions.Execute(FileServices.PathResolver.GetPath(process), "Delete");
            }
        }
    }
}
