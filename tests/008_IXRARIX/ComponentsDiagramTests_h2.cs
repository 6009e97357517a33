using System;
using GEst.Common;
using IXRARIX.Communication;
using IXRARIX.Entities;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The diagram's status service (IES.Communication.DiagramStatusService) over the in-memory store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ComponentsDiagramTests_h2
	{
		static ComponentsDiagramTests_h2()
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
	}
}
