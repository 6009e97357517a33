/*
 * Process handler whose handling override does nothing, so the process and its output are left
 * unchanged.
 */
using RaldaVia.Common;

namespace IXRARIX.Common
{
  using ProcessHandlerBase = __n63cc5c8664f68ec04f59fc04.__n7256d749b87b199690fb9b8e;

  public class EmptyHandler : ProcessHandlerBase
  {
    public override void __nf3e1c5363648cdf6b382a324(Process process, ProcessOutput processOutput)
    {
    }
  }
}
