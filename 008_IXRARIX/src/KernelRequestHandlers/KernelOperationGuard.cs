/*
 * Screens kernel insert, update and delete actions: when the process's action matches one of them,
 * handling goes on only if the value obtained for BASE_OBJECT_PROCESSOR is a BaseObjectProcessor,
 * while every other action passes straight on.
 */
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using RaldaVia.Server;
using RaldaVia.Tools;
using RaldaVia.Common;

namespace KernelRequestHandlers
{
    class KernelOperationGuard : ProcessHandlerBase
    {
        public override void HandleKernelOperation(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            string action = be29c1f72cf24e7f93ee4ac3f572484b.a8ccd817a2f945c7885e4d6b2a79c25c.iwr(process);
            if (be29c1f72cf24e7f93ee4ac3f572484b.b30204c590dd4dac9b1bc1daac8fa9bd.evk(action, "KERNEL_INSERT") || be29c1f72cf24e7f93ee4ac3f572484b.b30204c590dd4dac9b1bc1daac8fa9bd.evk(action, "KERNEL_UPDATE") || be29c1f72cf24e7f93ee4ac3f572484b.b30204c590dd4dac9b1bc1daac8fa9bd.evk(action, "KERNEL_DELETE"))
            {
                var processor = be29c1f72cf24e7f93ee4ac3f572484b.cfb25a45d9bd46aba8258cbce1583759.b6b83c0160654eb69b411c8cfa383f72(process, "BASE_OBJECT_PROCESSOR");
                // A null result also fails the is test, so a missing processor ends handling here
                // just as a processor of another type does.
                if(!(processor is BaseObjectProcessor))
                {
                    return;
                }
            }
            // Reached for any non-kernel action, or for a kernel action whose processor check
            // passed.
            be29c1f72cf24e7f93ee4ac3f572484b.cju.ptr(this, process, output);
        }
    }
}
