using GEst;
using GEst.Common;
using IXRARIX.Entities;
using Xunit;

namespace Tests.IesEntities
{
	public class EntitiesTests_b
	{
		static EntitiesTests_b()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		[Fact]
		public void ReportOnActionNeedsTheLinkOfItsReportType()
		{
			var apartment = new Apartment();
			var report = REPORT_ON_ACTION.GetInstance(true, apartment);
			report.ReportType.Value = ReportOnActionTypes.List;
			Assert.Equal("Не заполнена ссылка на отчет", report.Validate(new ValidationContext())[report, REPORT_ON_ACTION.sichReportType]);
			report.ConfigReportName.Value = "SchetAct";
			Assert.Null(report.Validate(new ValidationContext())[report, REPORT_ON_ACTION.sichReportType]);

			report.ReportType.Value = ReportOnActionTypes.ExportData;
			Assert.Equal("Не заполнена ссылка на отчет", report.Validate(new ValidationContext())[report, REPORT_ON_ACTION.sichReportType]);
			report.ExportData = (RaldaVia.Entities.EXPORT_DATA)apartment.GetInstance(RaldaVia.Entities.EXPORT_DATA._Entity, true);
			Assert.Null(report.Validate(new ValidationContext())[report, REPORT_ON_ACTION.sichReportType]);
		}
	}
}
