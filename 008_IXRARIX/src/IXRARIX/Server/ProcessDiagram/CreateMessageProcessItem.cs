using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// «Создание сообщений в ЦС ЕРЗ»: runs CreateHL7Message, the diagram process of that name ValidateDiagramProcessesServerHandler hears,
    /// on the process object (written from its registration in ComponentsDiagram; no file held it).
    /// </summary>
    public class CreateMessageProcessItem : ProcessItem
    {
        public CreateMessageProcessItem(BaseProcessItem other)
            : base(other)
        {
        }

        public CreateMessageProcessItem()
            : this(new BaseProcessItem())
        {
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            new Process("CreateHL7Message", ((ProcessObject)basePo).Object).Run();
        }
    }
}
