/*
 * Passes each process to the base handler, except that KERNEL_INSERT, KERNEL_UPDATE and
 * KERNEL_DELETE are silently skipped when the data value "BASE_OBJECT_PROCESSOR" is not an
 * IDbProcessor.
 */
using GEst.Parsing;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
    internal class BaseObjectProcessHandler : GEst.Server.BaseObjectProcessHandler
    {
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            switch (process.Name) {
                case "KERNEL_INSERT":
                case "KERNEL_UPDATE":
                case "KERNEL_DELETE":
                    if (!(process.GetDataValue("BASE_OBJECT_PROCESSOR") is IDbProcessor)) { return; }
                    break;
            }
            base.Execute(process, processOutput);
        }
    }
}
