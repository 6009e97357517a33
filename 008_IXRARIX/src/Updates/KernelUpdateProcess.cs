/*
 * Builds a process from one record by nesting a single-element list under a key taken from the
 * record, inside a dictionary keyed "KERNEL_UPDATE".
 */
using System;
using System.Collections.Generic;
using Core;
using ProcessHandlers;
using RaldaVia.Common;

namespace Updates
{
    class KernelUpdateProcess : ProcessHandlerBase
    {
        Process CreateKernelUpdateProcess(IEntityRecord record)
        {
            var structParam = new Dictionary<string, Dictionary<string, List<object>>>();
            var kernelUpdateStructParam = new Dictionary<string, List<object>>();
            var guidList = new List<object>(1);
            // The Guid constructor throws on a value it cannot convert, so a bad record stops the
            // build here.
            guidList.Add(new Guid(bx.ako.irx(record)));
            kernelUpdateStructParam.Add(bx.ako.irw(record), guidList);

            structParam.Add("KERNEL_UPDATE", kernelUpdateStructParam);

            return bx.alr.f837b253961748309e2493b7d561e7e9(structParam);
        }
    }
}
