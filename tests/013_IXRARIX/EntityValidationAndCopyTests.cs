using GEst;
using GEst.Common;
using IXRARIX.Entities;
using Xunit;

namespace Tests.IesEntities
{
	public class EntityValidationAndCopyTests
	{
		static EntityValidationAndCopyTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		[Fact]
		public void AnOpenConsultationPassesValidationWithoutItsClosingDate()
		{
			// UserClosingDate is read with every record (IsClosed, COLOR_TYPE), not demanded of it
			var handling = HANDLING.GetInstance(true, new Apartment());
			Assert.Null(handling.Validate(new ValidationContext())[handling, INSURED_RIGTH_PROTECT.siaUserClosingDate]);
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
	
		[Fact]
		public void CopyObjectGivesANewKeyAndCopiesChildrenOnlyByLevel()
		{
			var apartment = new Apartment();
			var patient = PATIENT.GetInstance(true, apartment);
			patient.LastName.Value = "Иванов";
			var sluch = (PATIENT_SLUCH)patient.PatientSluchs.AddNewChild();

			var flat = (PATIENT)Utils.CopyObject(patient, new GEst.Expression.PathsCollection(GEst.Expression.Step.All), apartment, 0, PATIENT._Entity, false);
			var deep = (PATIENT)Utils.CopyObject(patient, new GEst.Expression.PathsCollection(GEst.Expression.Step.All), apartment, 1, PATIENT._Entity, false);

			Assert.Equal("Иванов", flat.LastName.Value);
			Assert.NotEqual(patient.PatientID.Value, flat.PatientID.Value);
			Assert.Empty(flat.PatientSluchs);
			var copied = (PATIENT_SLUCH)Assert.Single(deep.PatientSluchs);
			Assert.NotSame(sluch, copied);
			Assert.Same(deep, copied.Patient);
		}

		[Fact]
		public void NewHandlingTakesTheWayOfCodeZero()
		{
			Assert.Equal(0, HANDLING.GetInstance(true, new Apartment()).Way.Code.Value);
		}
	}
}
