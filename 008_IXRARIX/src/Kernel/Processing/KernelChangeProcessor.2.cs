/*
 * Runs kernel insert, update and delete processes only when a BaseObjectProcessor is registered
 * for them, and sends every other process, or a passing one, on to the default chain.
 */
using RaldaVia.Common;
using db58a503e0f0440ebdffa73fa4d2f1bc;
using __nf6b299f689148f533ec8b5ec;
using e2786000f17445208ab1f38e27f7ab88;

namespace Kernel.Processing
{
    
    class KernelChangeProcessor : ProcessorBase
    {
        public override void Execute(Process processTemplate, ProcessOutput processOutput)
        {
            string processTypeStatus = ProcessReader.ivx(processTemplate);
            if (StringChecks.evs(processTypeStatus, "KERNEL_INSERT") || StringChecks.evs(processTypeStatus, "KERNEL_UPDATE") || StringChecks.evs(processTypeStatus, "KERNEL_DELETE"))
            {
                // A null or differently typed registry entry fails the is check, so the process
                // ends here with no output.
                if (!(ProcessorRegistry.acd696b17b4f4fb4aa01f5d25622c8ac(processTemplate, "BASE_OBJECT_PROCESSOR") is BaseObjectProcessor)) return;
            }
            DefaultChain.psj(this, processTemplate, processOutput);
        }
    }
}
