// Stands in for the framework's database writer of objects (GEst.Server.BaseObjectProcessHandler) and its
// processor (GEst.Parsing.IDbProcessor): KERNEL_INSERT, KERNEL_UPDATE and KERNEL_DELETE are written by the
// database processor the process carries (data value "BASE_OBJECT_PROCESSOR"); without a database here,
// the server's store (KernelProcessHandler) keeps the objects.
using System.Collections.Generic;
using GEst.Common;
using GEst.Parsing;
using GEst.Processes.LowLevel;
using RaldaVia.Common;

namespace GEst.Server
{
    public partial class BaseObjectProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("GEst", nameof(BaseObjectProcessHandler));

        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey(KernelInsertProcess.Name, null));
            keys.Add(new ProcessKey(KernelUpdateProcess.Name, null));
            keys.Add(new ProcessKey(KernelDeleteProcess.Name, null));
            return keys;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            (process.GetDataValue("BASE_OBJECT_PROCESSOR") as IDbProcessor)?.Execute(process, processOutput);
        }
    }
}

namespace GEst.Parsing
{
    /// <summary>
    /// Writes a kernel process's object to the database.
    /// </summary>
    public partial interface IDbProcessor
    {
        void Execute(Process process, ProcessOutput processOutput);
    }
}
