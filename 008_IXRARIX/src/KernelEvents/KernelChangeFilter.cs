/*
 * Passes requests down the processor chain, but stops kernel insert, update and delete commands
 * whose process holds no BaseObjectProcessor under BASE_OBJECT_PROCESSOR.
 */
namespace KernelEvents {
    class KernelChangeFilter : ProcessorBase {
        public override void ProcessRequest(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
            string commandName = AppServices.ProcessNames.GetCommandName(process);
            if (AppServices.TextMatcher.Matches(commandName, "KERNEL_INSERT") || AppServices.TextMatcher.Matches(commandName, "KERNEL_UPDATE") || AppServices.TextMatcher.Matches(commandName, "KERNEL_DELETE")) {
                if (!(AppServices.ProcessLookup.GetObject(process, "BASE_OBJECT_PROCESSOR") is BaseObjectProcessor)) {
                    // Returning without Continue means no later processor sees this request.
                    return;
                }
            }
            AppServices.ProcessChain.Continue(this, process, output);
        }
    }
}
