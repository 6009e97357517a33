using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// «Ответ в интеграционную очередь»: runs DiagramProcessQueueResult, the diagram process of that name ValidateDiagramProcessesServerHandler hears,
    /// on the process object (written from its registration in ComponentsDiagram; no file held it).
    /// </summary>
    public class AnswerProcessItem : ProcessItem
    {
        public AnswerProcessItem(BaseProcessItem other)
            : base(other)
        {
        }

        public AnswerProcessItem()
            : this(new BaseProcessItem())
        {
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            new Process("DiagramProcessQueueResult", ((ProcessObject)basePo).Object).Run();
        }
    }
}
