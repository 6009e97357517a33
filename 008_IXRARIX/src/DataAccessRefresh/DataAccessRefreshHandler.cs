/*
 * Adds a "Delete" command for DATA_ACCESS to the inherited command list, and after a Save or
 * Delete of a DATA_ACCESS object runs the object-refresh process item. A flag in the process
 * parameters lets the refresh run once per process.
 */
using IXRARIX.Common.ProcessDiagram;

namespace DataAccessRefresh
{
    public class DataAccessRefreshHandler : IXRARIX.Entities.Render.BaseModuleLinker
    {
        public override System.Collections.Generic.List<ProcessDescriptor> GetCommandList()
        {
            // The base list is extended, not replaced, so the inherited commands stay available.
            var list = base.GetCommandList();
            list.Add(new ProcessDescriptor("Delete", "RaldaVia.DATA_ACCESS"));
            return list;
        }

        public override void HandleProcessOutput(IXRARIX.Common.RenderAction ra, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput po)
        {
            if (ra == IXRARIX.Common.RenderAction.ContinueInvokeHandlerPostMethod)
            {
                if ((process.Information.MethodName == "Save" ||
                    process.Information.MethodName == "Delete")
                    && process.AdditionalParameter is RaldaVia.Entities.DATA_ACCESS
                    && process.Params.Get("DATA_ACCESS_REFRESHED") == null
                    )
                {
                    // The flag is set before Invoke, so if the refresh brings this same process
                    // back through the handler, the null check above skips a second refresh.
                    process.Params.Set("DATA_ACCESS_REFRESHED", true);
                    GetProcessItemTypeById<RaldaVia.CoreProcesses.ProcessObjectRefreshProcessItem>().Invoke(this);
                }
            }
        }

    }
}
