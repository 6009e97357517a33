using CommonApp;
using GlobalEntities;
using RaldaVia.Common;

/// <summary> Обработчик изменений объектов ядра
/// </summary>
internal class KernelChangeHandler : TriggerActionKernelHandler
{
    /// <summary> Execute (Прикладной обработчик процесса)
    /// </summary>
    /// <param name="process"></param>
    /// <param name="output"></param>
    public override void ExecuteProcess(Process process, ProcessOutput output)
    {
        string processType = process.Name;

        // Kernel insert, update and delete events are passed on only when they carry a BaseProcess
        // in "BASE_OBJECT_PROCESSOR"; other process names always go to the base handler.
        if (processType == "KERNEL_INSERT" || processType == "KERNEL_UPDATE" || processType == "KERNEL_DELETE")
        {
            if (!(process.GetParameter("BASE_OBJECT_PROCESSOR") is BaseProcess))
            {
                return;
            }
        }
        base.ExecuteProcess(process, output);
    }
}
