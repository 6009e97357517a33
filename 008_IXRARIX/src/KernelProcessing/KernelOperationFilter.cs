/*
 * Acts as a gate in the kernel process chain: insert, update and delete processes go on only when
 * they carry a BaseObjectProcessor under the BASE_OBJECT_PROCESSOR attribute, while any other
 * process is passed on unchanged.
 */
using WELTELIN.Server;
using FOMS.Reports.Expressions;
using IXRARIX.Entities;
using IXRARIX.Server;
using System;
using System.Security;
using System.ServiceModel;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Kernel;
using RaldaVia.Kernel.Process;
using RaldaVia.SDProcessing;
using RaldaVia.Server;
using RaldaVia.Smev;
using RaldaVia.Tools;
using RaldaVia.WebApi;

namespace KernelProcessing
{
    class KernelOperationFilter : ProcessHandlerBase
    {
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            string pType = ProcessNameReader.GetName(process);
            if (StringComparer.AreEqual(pType, "KERNEL_INSERT") || StringComparer.AreEqual(pType, "KERNEL_UPDATE") || StringComparer.AreEqual(pType, "KERNEL_DELETE"))
            {
                // The is test fails for a missing attribute or one of another type, and returning
                // here drops the process without calling the next handler.
                if (!(ProcessAttributes.GetAttribute(process, "BASE_OBJECT_PROCESSOR") is BaseObjectProcessor))
                    return;
            }
            KernelChain.Continue(this, process, output);
        }
    }
}
