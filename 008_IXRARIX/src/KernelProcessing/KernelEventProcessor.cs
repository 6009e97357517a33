/*
 * Passes processes on to the dispatcher, but drops kernel insert, update and delete processes
 * whose BASE_OBJECT_PROCESSOR attribute is not a BaseObjectProcessor; other names are dispatched
 * unchecked.
 */
using KernelProcessing;
using f70f9fca4bbb40ef9c994324512c546f;
using __nb59ba341b36587ff79b02827;
using RaldaVia.Common;


namespace KernelProcessing
{
    internal class KernelEventProcessor : ProcessorBase
    {
        public override void Run(Process process, ProcessOutput output)
        {
            string name = ec.ProcessNames.GetName(process);
            if (ec.StringUtils.EqualsIgnoreCase(name, "KERNEL_INSERT") || ec.StringUtils.EqualsIgnoreCase(name, "KERNEL_UPDATE") || ec.StringUtils.EqualsIgnoreCase(name, "KERNEL_DELETE"))
            {
                // A null attribute also fails the is test, so such a process ends here without
                // being dispatched.
                if (!(ec.ProcessAttributes.GetAttribute(process, "BASE_OBJECT_PROCESSOR") is __nb59ba341b36587ff79b02827.BaseObjectProcessor))
                {
                    return;
                }
            }
            ec.ProcessDispatcher.Dispatch(this, process, output);
        }
    }
}
