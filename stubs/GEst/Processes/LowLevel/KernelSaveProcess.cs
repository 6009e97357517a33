// Stands in for the framework's low-level save (GEst.Processes.LowLevel.KernelSaveProcess): an insert of a new
// object, an update of a stored one.
using GEst.Common;
using RaldaVia.Common;

namespace GEst.Processes.LowLevel
{
    public static partial class KernelSaveProcess
    {
        public static Process Create(BaseObject bo)
        {
            return bo.IsNew ? KernelInsertProcess.Create(bo) : KernelUpdateProcess.Create(bo);
        }
    }
}
