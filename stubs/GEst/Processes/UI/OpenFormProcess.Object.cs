// Stands in for the framework's open-form process of an object or a form (GEst.Processes.UI.OpenFormProcess):
// COMMAND_OPEN_FORM with it, in the context named, modal when asked (the client's command handler reads ForceModal).
using RaldaVia.Common;

namespace GEst.Processes.UI
{
    public static partial class OpenFormProcess
    {
        public static Process Create(object data, bool modal = false, string context = null, object module = null)
        {
            var process = new Process("COMMAND_OPEN_FORM", data);
            process.Context["ForceModal"] = modal;
            process.SetParameterValue("Context", context);
            return process;
        }

        public static ProcessOutput Run(object data, bool modal, string context = null, object module = null, object owner = null)
        {
            return Create(data, modal, context, module).Run();
        }
    }
}
