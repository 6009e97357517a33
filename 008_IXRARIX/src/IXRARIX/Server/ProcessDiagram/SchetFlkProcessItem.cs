using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// «Проведение ФЛК контроля счета»: runs FLK_Process (DIAG_SchetImportProcessHandler) on the invoice's process object
    /// (written from its registration in ComponentsDiagram; no file held it).
    /// </summary>
    public class SchetFlkProcessItem : ProcessItem
    {
        public SchetFlkProcessItem(BaseProcessItem other)
            : base(other)
        {
        }

        public SchetFlkProcessItem()
            : this(new BaseProcessItem())
        {
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            new Process("FLK_Process", ((ProcessObject)basePo).Object).Run();
        }
    }
}
