using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using IXRARIX.Entities.ViewModels;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// Sets (or with isDelete clears) the SMO penalty of the request items, the server's
    /// SetSmoErrorProcess (parameters SmoError, IsDeleteErrors and the rates StrafeInfos).
    /// </summary>
    public static class SetSmoErrorProcess
    {
        public const string Name = "SetSmoErrorProcess";

        public static Process Create(IEnumerable<BaseObject> objects, SMO_ERRORS smoError, bool isDelete, StrafeInfoList? strafeInfos = null)
        {
            Process process = new Process(Name, objects.ToList());
            process.SetParameterValue("SmoError", smoError);
            process.SetParameterValue("IsDeleteErrors", isDelete);
            if (strafeInfos.HasValue)
                process.SetParameterValue("StrafeInfos", strafeInfos.Value);
            return process;
        }
    }
}
