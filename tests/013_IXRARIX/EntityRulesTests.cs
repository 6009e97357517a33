using System.Collections.Generic;
using GEst;
using GEst.Common;
using IXRARIX.Entities;
using Xunit;

namespace Tests.IesEntities
{
	public class EntityRulesTests
	{
		static EntityRulesTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		[Fact]
		public void ProcessObjectGetsTheCompanySettingsAndKeepsIntegerParameters()
		{
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			var holder = new CompanySettingsHolder();
			holder.Load();

			PROCESS_OBJECT po = PROCESS_OBJECT.GetInstance(true, new Apartment());
			po.SetParameters(new Dictionary<string, object> { { "Year", 2024 }, { "Name", "x" } });
			var parameters = po.GetParameters<Dictionary<string, object>>();

			Assert.Equal(holder.GetValues()[0].PrimaryKey, po.CompanySettings.PrimaryKey);
			Assert.IsType<int>(parameters["Year"]);
			Assert.Equal("x", parameters["Name"]);
		}

		[Fact]
		public void CallOfAComplaintClosedWithinADayIsGreenOnlyWhenEveryItemHasActions()
		{
			var apartment = new Apartment();
			var complaint = (COMPLAINT)apartment.GetInstance(COMPLAINT._Entity, true);
			complaint.CloseDate.Value = new System.DateTime(2024, 1, 1, 20, 0, 0);
			COMPLAINT_ORGANIZATION organization = COMPLAINT_ORGANIZATION.GetInstance(true, apartment);
			COMPLAINT_ITEM item = COMPLAINT_ITEM.GetInstance(true, apartment);
			organization.ComplaintItems.Add(item);
			complaint.ComplaintOrganizations.Add(organization);
			CONTROL_REGISTRATION_CARD card = CONTROL_REGISTRATION_CARD.GetInstance(false, apartment);
			card.DateCall.Value = new System.DateTime(2024, 1, 1, 10, 0, 0);
			card.InsuredRigthProtect = complaint;

			Assert.Equal("ORANGE", card.GetStyle("COLOR_TYPE2", null));
			item.Actions.Value = "Разъяснено";
			Assert.Equal("GREEN", card.GetStyle("COLOR_TYPE2", null));
		}

		[Fact]
		public void AnMtrCaseWithoutItsAccomplishedCaseLeavesItsRowsUncoloured()
		{
			var apartment = new Apartment();
			var zap = (MTR_SCHET_ZAP)apartment.GetInstance(MTR_SCHET_ZAP._Entity, true);
			var sluch = (MTR_SCHET_SLUCH)apartment.GetInstance(MTR_SCHET_SLUCH._Entity, true);
			zap.SchetSluchs.Add(sluch);

			Assert.Null(sluch.GetStyle("COLOR_TYPE", null));
			Assert.Null(zap.GetStyle("COLOR_TYPE", null));
		}

		[Fact]
		public void ComplaintCodesJoinTheReasonsOfEveryItem()
		{
			var apartment = new Apartment();
			var complaint = (COMPLAINT)apartment.GetInstance(COMPLAINT._Entity, true);
			foreach (int code in new[] { 3, 7 })
			{
				COMPLAINT_ORGANIZATION organization = COMPLAINT_ORGANIZATION.GetInstance(true, apartment);
				COMPLAINT_ITEM item = COMPLAINT_ITEM.GetInstance(true, apartment);
				item.ComplaintReason = COMPLAINT_REASON.GetInstance(true, apartment);
				item.ComplaintReason.Code.Value = code;
				organization.ComplaintItems.Add(item);
				complaint.ComplaintOrganizations.Add(organization);
			}

			Assert.Equal("3; 7", complaint.Fields[COMPLAINT.aCodesasString].Value);
		}

		[Fact]
		public void PlanCutIsRefusedWithoutAFactCalculation()
		{
			PLAN_CUT_DICTIONARY cut = PLAN_CUT_DICTIONARY.GetInstance(true, new Apartment());

			Assert.Equal("Не удалось найти расчёт факта для проведения контроля объемов",
				cut.Validate(new ValidationContext())[cut, PLAN_CUT_DICTIONARY.sipFactCalcSetting]);
		}
	
		[Fact]
		public void TariffParameterNameIsALatinNameNoFunctionBears()
		{
			var apartment = new Apartment();
			TARIFF_AGREEMENT agreement = TARIFF_AGREEMENT.GetInstance(true, apartment);
			TARIFF_VALUE_GROUP function = TARIFF_VALUE_GROUP.GetInstance(true, apartment);
			function.Name.Value = "Base";
			function.TariffAgreement = agreement;
			TARIFF_PARAMETER parameter = TARIFF_PARAMETER.GetInstance(true, apartment);
			parameter.TariffAgreement = agreement;

			parameter.Name.Value = "1Base";
			Assert.Equal("Наименование параметра не должно начинаться с цифры и может состоять только из латинских букв и цифр",
				parameter.Validate(new ValidationContext())[parameter, TARIFF_PARAMETER.siaName]);
			parameter.Name.Value = "Base";
			Assert.Equal("Обнаружено персечение с именем функции", parameter.Validate(new ValidationContext())[parameter, TARIFF_PARAMETER.siaName]);
			parameter.Name.Value = "Koef_1";
			Assert.Null(parameter.Validate(new ValidationContext())[parameter, TARIFF_PARAMETER.siaName]);
		}
	
		[Fact]
		public void CriteriaGroupOnInvoicesIsRefusedWithoutCaseItems()
		{
			var apartment = new Apartment();
			var schema = RaldaVia.Entities.SCHEMAS.GetInstance(true, apartment);
			schema.Name.Value = "IES";
			RaldaVia.Entities.ENTITIES Entity(string name)
			{
				var entity = RaldaVia.Entities.ENTITIES.GetInstance(true, apartment);
				entity.EntName.Value = name;
				entity.Schema = schema;
				return entity;
			}
			CRITERIA_GROUP group = CRITERIA_GROUP.GetInstance(true, apartment);
			group.Entities = Entity("OMS_SCHET");

			group.ItemEntity = Entity("OMS_SCHET_ZAP");
			Assert.Equal("Сущность метаданных элементов должна соответствовать сущности метаданных",
				group.Validate(new ValidationContext())[group, CRITERIA_GROUP.sipItemEntity]);
			group.ItemEntity = Entity("OMS_SCHET_SLUCH");
			Assert.Null(group.Validate(new ValidationContext())[group, CRITERIA_GROUP.sipItemEntity]);
		}

		[Fact]
		public void CriteriaGroupNeedsAControlTypeOnlyForExpertiseType5()
		{
			CRITERIA_GROUP group = CRITERIA_GROUP.GetInstance(true, new Apartment());
			group.ExpertiseType.Value = CRITERIA_GROUP._ExpertiseType._1;
			Assert.Null(group.Validate(new ValidationContext())[group, CRITERIA_GROUP.sipF006ControlType]);
			group.ExpertiseType.Value = CRITERIA_GROUP._ExpertiseType._5;
			Assert.Equal("Обязательное поле", group.Validate(new ValidationContext())[group, CRITERIA_GROUP.sipF006ControlType]);
		}
	
		[Fact]
		public void TimestampsConvertToUnixTimeAndBack()
		{
			var timestamp = new IXRARIX.Expression.UnixTimeToTimestamp(new GEst.Expression.LexemList(new GEst.Expression.ConstOperand(0L))).Evaluate(null);
			var unixTime = new IXRARIX.Expression.TimestampToUnixTime(new GEst.Expression.LexemList(new GEst.Expression.ConstOperand(timestamp))).Evaluate(null);

			Assert.Equal(0L, unixTime);
			Assert.Throws<System.ArgumentException>(() => new IXRARIX.Expression.TimestampToUnixTime(new GEst.Expression.LexemList(new GEst.Expression.ConstOperand(new byte[4]))).Evaluate(null));
		}
	
		[Fact]
		public void PenaltiesAreSortedByTheNumbersOfTheirCodes()
		{
			var apartment = new Apartment();
			var items = new List<IXRARIX.Entities.ViewModels.SmoErrorsViewModelItem>();
			foreach (string code in new[] { "5.10", "5.2", "4", "5.2.1" })
			{
				SMO_ERRORS error = SMO_ERRORS.GetInstance(true, apartment);
				error.Code.Value = code;
				items.Add(new IXRARIX.Entities.ViewModels.SmoErrorsViewModelItem(error));
			}

			items.Sort(new IXRARIX.Entities.ViewModels.Comparators.SmoErrorsComparer());

			Assert.Equal(new[] { "4", "5.2", "5.2.1", "5.10" }, items.ConvertAll(i => i.Code));
		}

		[Fact]
		public void NewTemporaryCertificateIsOfTypeTwoAndLeavesItsNumberToTheFund()
		{
			var policy = (TEMP_POLICY)new Apartment().GetInstance(TEMP_POLICY._Entity, true);
			Assert.Equal(2, policy.OmsType.IDDOC.Value);
			Assert.Equal(0, policy.Validate().Count);
			policy.Number.Value = "123456789";
			Assert.Equal(1, policy.Validate().Count);
		}

		[Fact]
		public void DictionariesAreFoundByTheCodesANewPolicyAndAnInvoiceLoadLookUp()
		{
			// INSURED_POLICY.Initialize: policy form and claim method 1; the invoice load: a medical organisation by MCOD
			var apartment = new Apartment();
			Assert.Equal(1, ((R002_POLICY_FORM)apartment.GetInstance(R002_POLICY_FORM._Entity, 1)).Kod.Value);
			Assert.Equal(1, ((R003_CLAIM_METHOD)apartment.GetInstance(R003_CLAIM_METHOD._Entity, 1)).Kod.Value);
			Assert.Equal("630001", ((F003_MO)apartment.GetInstance(F003_MO._Entity, "630001")).MCOD.Value);
		}

		[Fact]
		public void AnEmptyNamePartPassesWithTheReliabilityFlagThatNamesIt()
		{
			INSURED_POLICY policy = INSURED_POLICY.GetInstance(false, new Apartment());
			policy.FirstName.Value = "Иван";
			policy.DOST.Value = INSURED_POLICY._DOST._2 | INSURED_POLICY._DOST._8;

			ValidateErrorsCollection errors = policy.Validate(new ValidationContext());
			Assert.Null(errors[policy, INSURED_POLICY.siaLastName]);
			Assert.Null(errors[policy, INSURED_POLICY.siaPatronymic]);
		}

		[Fact]
		public void AnActIsClosedNoEarlierThanItIsSentForPayment()
		{
			MEDICAL_ACT act = MEDICAL_ACT.GetInstance(true, new Apartment());
			act.DateOfPay.Value = new System.DateTime(2024, 3, 1);
			act.DateConfirm.Value = new System.DateTime(2024, 3, 5);
			Assert.Null(act.Validate(new ValidationContext())[act, MEDICAL_ACT.siaDateOfPay]);

			act.DateConfirm.Value = new System.DateTime(2024, 2, 20);
			Assert.Equal("Дата закрытия не может быть меньше даты направления на оплату",
				act.Validate(new ValidationContext())[act, MEDICAL_ACT.siaDateOfPay]);
		}

		[Fact]
		public void AnExpertWithoutItsRequestGetsAFieldError()
		{
			MEDICAL_REQUEST_EXPERT expert = MEDICAL_REQUEST_EXPERT.GetInstance(true, new Apartment());

			Assert.Equal("Обязательное поле",
				expert.Validate(new ValidationContext())[expert, MEDICAL_REQUEST_EXPERT.sipMedicalRequest]);
		}

		[Fact]
		public void ASanctionWithAReasonButNoControlTypeIsValidated()
		{
			var apartment = new Apartment();
			SCHET_SLUCH_SANK sanction = SCHET_SLUCH_SANK.GetInstance(true, apartment);
			sanction.S_OSN = F014_DENY_REASON.GetInstance(true, apartment);
			sanction.S_OSN.DenyType.Value = 4;

			Assert.Null(sanction.Validate(new ValidationContext())[sanction, SCHET_SLUCH_SANK.sipS_OSN]);
		}

		[Fact]
		public void AFunctionReportsItsUnknownVariableWhenAnEarlierFunctionHasNoEntity()
		{
			var apartment = new Apartment();
			TARIFF_AGREEMENT agreement = TARIFF_AGREEMENT.GetInstance(true, apartment);
			TARIFF_VALUE_GROUP earlier = TARIFF_VALUE_GROUP.GetInstance(true, apartment);
			earlier.TariffAgreement = agreement;
			earlier.Priority.Value = 0;
			TARIFF_VALUE_GROUP function = TARIFF_VALUE_GROUP.GetInstance(true, apartment);
			function.TariffAgreement = agreement;
			function.Priority.Value = 1;
			function.Entities = RaldaVia.Entities.ENTITIES.GetInstance(BaseObject.GetObjectDescription(SCHET_SLUCH._Entity).Index, apartment);
			function.CalcLexem.Value = new GEst.Expression.VariableLexem("KOEF").Xml;

			Assert.StartsWith("Не удалось инициализировать перменную KOEF",
				function.Validate(new ValidationContext())[function, TARIFF_VALUE_GROUP.siaCalcLexem]);
		}
	}
}
