// Stands in for the framework's dispatch of a process on an object of a derived entity: a key that names one of its
// base entities takes it when no key names its own (FRZL_Processes on IES.FRZL_MESSAGE gets a FRZL_MESSAGE_ZP).
using RaldaVia.Common;

namespace GEst.Common
{
    public partial class ProcessKey
    {
        public bool MatchesBaseEntity(Process process)
        {
            var bo = process.Object as BaseObject;
            var od = EntityName == null ? null : BaseObject.GetObjectDescription(EntityName);
            return ProcessName == process.Name && bo?.Description != null && od != null && bo.Description.IsSubclassOf(od);
        }
    }
}
