/*
 * Registers a "GetBDVersion" command on top of the inherited command list and answers it by
 * writing a version into the process output, passing any other action to the base class.
 */
using RaldaVia;

namespace BdVersionCommands
{
    public class BdVersionPlugin : Plugins.ProcessCommandBase
    {
        public override System.Collections.Generic.List<Commands.CommandDescriptor> GetCommandList()
        {
            var res = base.GetCommandList();
            res.Add(new Commands.CommandDescriptor("GetBDVersion", null));
            return res;
        }

        public override void ExecuteProcess(RaldaVia.Common.Process __in, RaldaVia.Common.ProcessOutput __out)
        {
            // This name must match the one registered in GetCommandList, or the command falls
            // through to the base handler.
            if (SystemAction.IsActionEqual(__in, "GetBDVersion"))
            {
                System.Version version = BD.GetV();
                OutputManager.CreateOutputDataSD(__out, __in, BD.SITool.GetVersionSD(version));
            }
            else
                base.ExecuteProcess(__in, __out);
        }
    }
}
