using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// «Проведение экспертизы МЭК по счету»: runs ExpertiseSchet (ExpertiseSchetProcessHandler) on the invoice of the
    /// process object (written from its registration in ComponentsDiagram; no file held it).
    /// </summary>
    public class SchetExpertiseProcessItem : ProcessItem
    {
        public SchetExpertiseProcessItem(BaseProcessItem other)
            : base(other)
        {
        }

        public SchetExpertiseProcessItem()
            : this(new BaseProcessItem())
        {
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            new Process("ExpertiseSchet", ((PROCESS_OBJECT_SCHET)((ProcessObject)basePo).Object).Schet).Run();
        }
    }
}
