using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// «Загрузка счета в базу»: runs ImportSchet_Process (DIAG_SchetImportProcessHandler) on the invoice's process object
    /// (written from its registration in ComponentsDiagram; no file held it).
    /// </summary>
    public class SchetImportProcessItem : ProcessItem
    {
        public SchetImportProcessItem(BaseProcessItem other)
            : base(other)
        {
        }

        public SchetImportProcessItem()
            : this(new BaseProcessItem())
        {
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            new Process("ImportSchet_Process", ((ProcessObject)basePo).Object).Run();
        }
    }
}
