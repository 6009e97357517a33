using System;
using System.Collections.Generic;
using System.Linq;
using BusinessDiagramModel.Core;
using BusinessDiagramModel.Core.Executable;
using GEst.Expression;
using IXRARIX.Server.ProcessDiagram;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The process diagram: a scheme of 007's model read through the server's BusinessDiagramConverter,
	/// and the reconnecting loop threads (SafeLoopThreadWithUpdate).
	/// </summary>
	public class ProcessDiagramTests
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
		public void SchemeOf007sModelLoadsThroughTheServersConverterAsItsItemTypes()
		{
			MessageTools.Converter = new BusinessDiagramConverter();
			ProcessItem.RegistredTypes = new Dictionary<Type, string>
			{
				[typeof(StartProcessItem)] = "Стартовый обработчик",
				[typeof(BufferProcessItem)] = "Очередь обработки",
			};
			var start = new StartProcessItem { ID = Guid.NewGuid() };
			var buffer = new BufferProcessItem { ID = Guid.NewGuid() };
			buffer.Parameters["ProcessCount"].Value = 3;
			var scheme = new BaseDiagramScheme<BaseProcessItem, BaseProcessItemPath<Lexem>, Lexem> { Version = new Version(1, 0) };
			scheme.ProcessItems.Add(new BaseProcessItem(start));
			scheme.ProcessItems.Add(new BaseProcessItem(buffer));
			scheme.ProcessItemPaths.Add(new BaseProcessItemPath<Lexem> { ID = Guid.NewGuid(), From = start, To = buffer, IsActive = true });

			var back = MessageTools.Unpack<BaseDiagramScheme<BaseProcessItem, BaseProcessItemPath<Lexem>, Lexem>>(MessageTools.Pack(scheme));
			var items = back.ProcessItems.Select(ProcessItem.Create).ToList();

			Assert.Equal(new[] { typeof(StartProcessItem), typeof(BufferProcessItem) }, items.Select(i => i.GetType()));
			Assert.Equal(3, items[1].Parameters["ProcessCount"].Value);
			Assert.Equal(typeof(Lexem), items[1].Parameters["OrderLexem"].SystemType);
			Assert.Equal(new[] { start.ID, buffer.ID }, new[] { back.ProcessItemPaths[0].FromID, back.ProcessItemPaths[0].ToID });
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
