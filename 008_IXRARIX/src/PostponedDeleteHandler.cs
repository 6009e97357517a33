/*
 * Registers under the "IES"/"PostponedDeleteHandler" key, adds the kernel trigger and
 * entity-holder keys, and publishes one KERNEL_DELETE process per import context; executing it
 * logs the joined claim numbers of an EntityItem.
 */
using System.Collections.Generic;
using PostponedDeleteHolders;
using RaldaVia.Common;

/// <summary> Обработчик процесса Postponed Delete
/// </summary>
internal partial class PostponedDeleteHandler : ProcessHandlerBase
{
    static PostponedDeleteHandler()
    {
        Key = new HandlerKey("IES", "PostponedDeleteHandler");
    }

    /// <summary> Список обработчиков
    /// </summary>
    /// <returns></returns>
    public override IList<HandlerKey> GetHandlerKeys()
    {
        var lst = base.GetHandlerKeys();
        lst.Add(TriggerActionKernelHandler.Key);
        lst.Add(new HandlerKey("IES", "PostponedDeleteEntityHolder"));
        return lst;
    }

    /// <summary> Список процессов
    /// </summary>
    public override List<ProcessDescriptor> GetProcessNames()
    {
        var lst = base.GetProcessNames();
        foreach (var x in PostponedDeleteHolder.instance.GetImportContexts())
        {
            // The context name is passed as the second argument, giving one descriptor per
            // context.
            lst.Add(new ProcessDescriptor("KERNEL_DELETE", x.Name));
        }
        return lst;
    }

    /// <summary> Действия выполняемые в процессе
    /// </summary>
    /// <param name="process"></param>
    /// <param name="output"></param>
    public override void Execute(Process process, ProcessOutput output)
    {
        // For any other object, nothing is logged.
        if (process.obj is EntityItem currentItem)
        {
            process.Log(ClaimsFormatter.Join(currentItem.GetOperationalClaimNumList()));
        }
    }
}
