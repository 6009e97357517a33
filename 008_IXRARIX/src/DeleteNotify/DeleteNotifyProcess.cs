/*
 * Sets the shared handlerKey once, in the static constructor, to IES/DeleteNotifyHandler, and
 * advertises a single process, Delete, replacing the base list instead of extending it.
 */
using System.Collections.Generic;

namespace DeleteNotify
{
    partial class DeleteNotifyProcess : ProcessCore.ProcessHandlerBase
    {
        static DeleteNotifyProcess()
        {
            handlerKey = new __n941caabadd16db0ddcda5f70.HandlerKey("IES", "DeleteNotifyHandler");
        }

        //Список процессов
        public override List<ProcessModel.ProcessDescriptor> GetProcessList()
        {
            List<ProcessModel.ProcessDescriptor> result = new List<ProcessModel.ProcessDescriptor>();
            result.Add(new ProcessModel.ProcessDescriptor("Delete", null));
            return result;
        }
    }
}
