/*
 * Lets KERNEL_INSERT, KERNEL_UPDATE and KERNEL_DELETE reach the base handler only when the process
 * carries a BaseObjectProcessor output. Other process names pass straight through.
 */
namespace KernelGuard;

using RaldaVia.Common;

internal class KernelProcessFilter : KernelProcessBase
{
	public override void ExecuteProcess(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput params_)
	{
		string proText = p.GetName();
		if (proText is "KERNEL_INSERT" or "KERNEL_UPDATE" or "KERNEL_DELETE") if (p.Output<object>("BASE_OBJECT_PROCESSOR") is not BaseObjectProcessor) return;
		base.ExecuteProcess(p, params_);
	}
}
