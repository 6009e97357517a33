/*
 * Runs the UpdateSchet_Process subprocess on the wrapped object. When that returns a result, it
 * marks the process info as having an invoice update and, if the info holds an invoice, sends that
 * invoice an update message with the company settings and the result.
 */
using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    public class SchetUpdateProccesItem : ProcessItem
    {
        public SchetUpdateProccesItem(BaseProcessItem other)
            : base(other)
        {
        }

        public SchetUpdateProccesItem()
            : this(new BaseProcessItem())
        {
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            ProcessInfo processInfo = (ProcessInfo) baseInfo;
            IProcessObjectWrapper processObject = (IProcessObjectWrapper) basePo;
            Process process = new Process("UpdateSchet_Process", processObject.GetObject());
            ProcessOutput processOutput = process.RunProcess();
            if (processOutput.GetResult(process) == null)
                return;
            processInfo.SetSchetUpdate(true);
            // A null result above leaves the info untouched, but a missing invoice here still
            // leaves the update flag set.
            if (processInfo.GetSchet() == null)
                return;
            processInfo.GetSchet().SendUpdateMessage(processInfo.GetCompanySettings(),
                processOutput.GetResult(process));
        }
    }
}
