using RaldaVia.Common;

namespace IXRARIX.Common
{
	/// <summary>
	/// Simple Empty Handler that instantly finishes the calculation.
	/// </summary>
	public class EmptyHandler : BaseProcessHandler
	{
		/// <summary>
		/// Dummy method that instantly stops the calculation.
		/// </summary>
		/// <param name="process">Unneeded process paramter for the CalculationEnded event method.</param>
		/// <param name="processOutput">Unneeded process output paramter for the CalculationEnded event method.</param>
		public override void CalculationEnded(Process process, ProcessOutput processOutput)
		{//dont do anything, we dont wait for or process results
			// Called on the base type rather than this instance; the process and its output are
			// ignored, so every ended calculation stops.
			BaseProcessHandler.SetStopVariable();
		}
	}
}
