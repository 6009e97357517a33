/*
 * Guards the three kernel insert, update and delete messages: they reach the base processor only
 * when the process inputs carry a BaseObjectProcessor.
 */
using RaldaVia.Common;
using RaldaVia.SDProcessing;
using RaldaVia.Server;
using RaldaVia.Smev;
using RaldaVia.Tools;

namespace KernelProcessing
{
    internal class KernelChangeProcessor : ProcessorBase
    {
        #region Processor

        public override void Execute(RaldaVia.Common.Process process, ProcessOutput output)
        {
            string name = Globals.MessageProcessor(process);
            if (NamesEqual(name, "KERNEL_INSERT") || NamesEqual(name, "KERNEL_UPDATE") || NamesEqual(name, "KERNEL_DELETE"))
            {
                // A null or wrongly typed input fails the is test, ending the call with no output.
                if (!(process.Inputs["BASE_OBJECT_PROCESSOR"] is BaseObjectProcessor))
                    return;
            }
            base.Execute(process, output);
        }

        #endregion
    }
}
