/*
 * Process init handler whose InitProcess leaves the process and its output unchanged.
 */
using RaldaVia.Common;

namespace IXRARIX.Common
{
	public class EmptyHandler : ProcessInitHandler
	{
		public override void InitProcess(Process process, ProcessOutput processOutput)
		{
		}
	}
}
