using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// «Отправка сообщений в ЦС ЕРЗ»: runs SendHL7Message, the diagram process of that name ValidateDiagramProcessesServerHandler hears,
    /// on the process object (written from its registration in ComponentsDiagram; no file held it).
    /// </summary>
    public class SendMessageProcessItem : ProcessItem
    {
        public SendMessageProcessItem(BaseProcessItem other)
            : base(other)
        {
        }

        public SendMessageProcessItem()
            : this(new BaseProcessItem())
        {
        }

        protected override void DoProcess(BaseProcessInfo baseInfo, BaseProcessObject basePo)
        {
            new Process("SendHL7Message", ((ProcessObject)basePo).Object).Run();
        }
    }
}
