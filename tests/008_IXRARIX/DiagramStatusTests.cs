using System;
using System.Net;
using System.Net.Sockets;
using GEst.Common;
using IXRARIX.Communication;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The diagram's status service (IES.Communication.DiagramStatusService) over the in-memory store, and the
	/// diagram's monitoring server (DiagramMonitoringHolder) on the port the company settings give.
	/// </summary>
	[Collection("IXRARIX server")]
	public class DiagramStatusTests
	{
		static DiagramStatusTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		[Fact]
		public void AnInvoicesStatusIsTheItemItsProcessObjectStandsOnAndNoneOutsideTheDiagram()
		{
			Apartment.ResetRoot();
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			var item = Guid.NewGuid();
			var inDiagram = MTR_SCHET_CORRECT.GetInstance(true, apartment);
			var outside = MTR_SCHET_CORRECT.GetInstance(true, apartment);
			var pos = PROCESS_OBJECT_SCHET.GetInstance(true, apartment);
			pos.Schet = inDiagram;
			pos.ProcessItemID.Value = item;
			apartment.Commit();

			var service = new DiagramStatusService();

			Assert.Equal(item, service.GetStatus(inDiagram.SchetID.Value));
			Assert.Null(service.GetStatus(outside.SchetID.Value));
		}
	
		[Fact]
		public void TheMonitoringHolderListensOnTheSettingsPortUntilItStops()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			var apartment = new Apartment();
			var settings = COMPANY_SETTINGS.GetInstance(true, apartment);
			settings.Company = COMPANY.GetInstance(true, apartment);
			var parameter = (COMPANY_SETTINGS_PARAMETER)settings.CompanySettingsParameters.AddNewChild();
			parameter.ParamKey.Value = "MONITORING_PORT";
			parameter.ParamValue.Value = port.ToString();
			apartment.Commit();
			var starter = new ModuleStarter();
			starter.AddComponent(CompanySettingsHolder.Key, typeof(CompanySettingsHolder));
			var holder = typeof(IXRARIX.Server.FrzlAutorizationHander).Assembly.GetType("IXRARIX.Server.ProcessDiagram.DiagramMonitoringHolder", true);
			starter.AddComponent((ComponentKey)holder.GetField("Key").GetValue(null), holder);
			starter.StartSchemas();
			ProcessManager.Start();
			try
			{
				using (var client = new TcpClient())
				{
					client.Connect(IPAddress.Loopback, port);
					Assert.True(client.Connected);
				}
			}
			finally
			{
				ProcessManager.Stop();
				ProcessManager.Clear();
			}
			Assert.Throws<SocketException>(() => new TcpClient().Connect(IPAddress.Loopback, port));
		}
	}
}
