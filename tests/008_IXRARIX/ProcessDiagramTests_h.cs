using System;
using System.Linq;
using IXRARIX.Server.ProcessDiagram;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The process diagram's reconnecting loop threads (SafeLoopThreadWithUpdate).
	/// </summary>
	public class ProcessDiagramTests_h
	{
		private class Monitor : SafeLoopThreadWithUpdate
		{
			public Monitor() : base("BusinessMonitorLoopThread", null) { }

			protected override bool Loop(out TimeSpan timeout)
			{
				timeout = TimeSpan.Zero;
				return false;
			}
		}

		[Fact]
		public void ReconnectDelayGrowsByTwoSecondsUpToTenAndARegularRoundResetsIt()
		{
			var monitor = new Monitor();
			var failures = Enumerable.Range(0, 6).Select(i => monitor.TryUpdateTime).ToArray();
			Assert.Equal(new double[] { 2, 4, 6, 8, 10, 10 }, failures);
			Assert.Equal(2, monitor.ConstUpdateTime);
			Assert.Equal(2, monitor.TryUpdateTime);
		}
	}
}
