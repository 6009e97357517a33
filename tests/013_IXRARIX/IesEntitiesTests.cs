using System;
using System.Linq;
using GEst;
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using Xunit;

namespace Tests.IesEntities
{
	public class IesEntitiesTests
	{
		static IesEntitiesTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		[Fact]
		public void QueueResultsTravelInABinaryStream()
		{
			RaldaVia.Common.BinarySerializer.RegisterType<QueueResult>("QueueResult");
			RaldaVia.Common.BinarySerializer.RegisterType<QueueResultList>("QueueResultList");
			var denyType = F014_DENY_TYPE.GetInstance(true, new Apartment());
			denyType.DenyForm.Value = F014_DENY_TYPE._DenyForm._4;
			var result = new QueueResult((KernelId)null) { Success = true, ZipName = "a.zip", obj = denyType, ArchiveUploadType = 2 };
			result.Files.Add("a.xml", new SingleResult(new byte[] { 1, 2 }, SingleResult.SRType.XML));
			var stream = new System.IO.MemoryStream();
			System.IO.BinaryObjectExtensions.WriteObject(new System.IO.BinaryWriter(stream), new QueueResultList(new System.Collections.Generic.List<QueueResult> { result }));
			stream.Position = 0;

			var read = ((QueueResultList)System.IO.BinaryObjectExtensions.ReadObject(new System.IO.BinaryReader(stream))).Single();

			Assert.True(read.Success);
			Assert.Equal("a.zip", read.ZipName);
			Assert.Equal(2, read.ArchiveUploadType);
			Assert.Equal(SingleResult.SRType.XML, read.Files["a.xml"].Type);
			Assert.Equal(new byte[] { 1, 2 }, read.Files["a.xml"].File);
			Assert.Equal(F014_DENY_TYPE._DenyForm._4, ((F014_DENY_TYPE)read.obj).DenyForm.Value);
		}

		[Fact]
		public void PlanFactStructSortsColumnsAndReadsNullsAsZero()
		{
			var items = new System.Collections.Generic.List<PlanFactStruct.QueryItem>
			{
				new PlanFactStruct.QueryItem { QueryType = PlanFactStruct.QueryItem.Type.Section, Name = "Отделение" },
				new PlanFactStruct.QueryItem { QueryType = PlanFactStruct.QueryItem.Type.PlanValue, Name = "План" },
				new PlanFactStruct.QueryItem { QueryType = PlanFactStruct.QueryItem.Type.FactValue, Name = "Факт" },
			};
			var stream = new System.IO.MemoryStream();
			new PlanFactStruct(items, new object[] { 12, 5.5m, DBNull.Value }).Serialize(new System.IO.BinaryWriter(stream));
			stream.Position = 0;

			var read = new PlanFactStruct(new System.IO.BinaryReader(stream));

			Assert.Equal("12", read.Sections["Отделение"]);
			Assert.Equal(5.5m, read.PlanValues["План"]);
			Assert.Equal(0m, read.FactValues["Факт"]);
		}

		[Fact]
		public void NsiUpdateParametersMayNotShareANameInAnyCase()
		{
			var apartment = new Apartment();
			NSI_UPDATE update = NSI_UPDATE.GetInstance(true, apartment);
			NSI_UPDATE_PARAMETERS code = NSI_UPDATE_PARAMETERS.GetInstance(true, apartment);
			code.ParamName.Value = "Code";
			code.NsiUpdate = update;
			NSI_UPDATE_PARAMETERS other = NSI_UPDATE_PARAMETERS.GetInstance(true, apartment);
			other.ParamName.Value = "Name";
			other.NsiUpdate = update;

			Assert.Null(code.Validate(new ValidationContext())[code, NSI_UPDATE_PARAMETERS.pNsiUpdate]);
			other.ParamName.Value = "CODE";
			Assert.Equal("Нельзя добавить параметры с одинаковыми наименованиями", other.Validate(new ValidationContext())[other, NSI_UPDATE_PARAMETERS.pNsiUpdate]);
		}

		[Fact]
		public void NewDenyTypeGetsItsDefaults()
		{
			F014_DENY_TYPE denyType = F014_DENY_TYPE.GetInstance(true, new Apartment());

			Assert.True(denyType.IsNew);
			Assert.Equal(F014_DENY_TYPE._DenyForm._0, denyType.DenyForm.Value);
			Assert.Equal(F014_DENY_TYPE._DenyType._0, denyType.DenyType.Value);
		}

		[Fact]
		public void DenyByExpressionIsRefusedWithoutItsExpression()
		{
			var apartment = new Apartment();
			F014_DENY_TYPE denyType = F014_DENY_TYPE.GetInstance(true, apartment);
			denyType.DenyForm.Value = F014_DENY_TYPE._DenyForm._4;

			ValidateErrorsCollection errors = denyType.Validate(new ValidationContext());
			Assert.Equal("Должна быть указана вычислимая сумма", errors[denyType, F014_DENY_TYPE.sipCalcSumLexem]);

			denyType.CalcSumLexem = F014_DENY_LEXEM.GetInstance(true, apartment);
			Assert.Null(denyType.Validate(new ValidationContext())[denyType, F014_DENY_TYPE.sipCalcSumLexem]);
		}

		[Fact]
		public void ControlTypeHolderAnswersTheOpenRecordOfAKindElseTheLatestClosed()
		{
			var apartment = new Apartment();
			F006_CONTROL_TYPE open = NewControlType(apartment, 51, new DateTime(2020, 1, 1), null);
			NewControlType(apartment, 51, new DateTime(2019, 1, 1), new DateTime(2021, 1, 1));
			NewControlType(apartment, 52, new DateTime(2019, 1, 1), new DateTime(2021, 1, 1));
			F006_CONTROL_TYPE latest = NewControlType(apartment, 52, new DateTime(2022, 1, 1), new DateTime(2023, 1, 1));
			apartment.Commit();

			var holder = new F006Holder();
			holder.Load();

			Assert.Same(open, holder.GetInstanceByIDVID(51));
			Assert.Same(latest, holder.GetInstanceByIDVID(52));
			Assert.Null(holder.GetInstanceByIDVID(53));
		}

		[Fact]
		public void CompanySettingsHolderFindsTheCompanyOfARoutingKey()
		{
			var apartment = new Apartment();
			COMPANY_SETTINGS smo = NewSettings(apartment, COMPANY._CompanyType._0);
			smo.Company.Smo = F002_SMO.GetInstance(true, apartment);
			smo.Company.Smo.SMOCOD.Value = "45001";
			COMPANY_SETTINGS tfoms = NewSettings(apartment, COMPANY._CompanyType._1);
			tfoms.Company.Tfoms = F001_TFOMS.GetInstance(true, apartment);
			tfoms.Company.Tfoms.TF_KOD.Value = "45";
			apartment.Commit();

			var holder = new CompanySettingsHolder();
			holder.Load();

			Assert.Same(smo, holder.GetCSByRoutingKey("45001"));
			Assert.Same(tfoms, holder.GetCSByRoutingKey("4599"));
			Assert.Null(holder.GetCSByRoutingKey("4601"));
		}

		[Fact]
		public void PricesAreReadInDateOrderByKind()
		{
			var apartment = new Apartment();
			CBRF_TYPE mrot = CBRF_TYPE.GetInstance(true, apartment);
			mrot.Code.Value = "1";
			NewPrice(apartment, mrot, new DateTime(2021, 1, 1), 200);
			NewPrice(apartment, mrot, new DateTime(2020, 1, 1), 100);
			NewSettings(apartment, COMPANY._CompanyType._0);
			apartment.Commit();

			var holder = new CompanySettingsHolder();
			holder.Load();

			Assert.Equal(new decimal[] { 100, 200 }, holder.PricesStorage.Mrot.Select(p => p.Price));
			Assert.Empty(holder.PricesStorage.CorrectCoef);
		}

		[Fact]
		public void MkbFullCodeIsComputedFromItsCodes()
		{
			MKB mkb = MKB.GetInstance(true, new Apartment());
			mkb.MCBCode.Value = "A00";
			Assert.Equal("A00", mkb.Fields[MKB.aFullCode].Value);

			mkb = MKB.GetInstance(true, new Apartment());
			mkb.MCBCode.Value = "A00";
			mkb.EndCode.Value = "A09";
			Assert.Equal("A00-A09", mkb.Fields[MKB.aFullCode].Value);
		}

		[Fact]
		public void AddressLineSeparatesTheHouseFromItsBlockWithoutALetter()
		{
			ADDRESS address = ADDRESS.GetInstance(true, new Apartment());
			address.House.Value = "5";
			address.Block.Value = "2";
			Assert.Equal("д.5, корп.2", address.Fields[ADDRESS.aAddress].Value);
		}

		[Fact]
		public void SavedInsuredIsNoDuplicateOfItsOwnSnils()
		{
			var apartment = new Apartment();
			INSURED insured = INSURED.GetInstance(true, apartment);
			insured.SNILS.Value = "200-300-400 48";
			apartment.Commit();
			try
			{
				Assert.Null(insured.Validate(new ValidationContext())[insured, INSURED.siaSNILS]);
				INSURED other = INSURED.GetInstance(true, new Apartment());
				other.SNILS.Value = "200-300-400 48";
				Assert.StartsWith("Уже существует", other.Validate(new ValidationContext())[other, INSURED.siaSNILS]);
			}
			finally
			{
				Apartment.Root.Remove(insured);
			}
		}

		[Fact]
		public void SavedWeekendIsNoDuplicateOfItsOwnDate()
		{
			var apartment = new Apartment();
			WEEKEND_DICTIONARY weekend = WEEKEND_DICTIONARY.GetInstance(true, apartment);
			weekend.WeekendDate.Value = new DateTime(2031, 5, 9);
			apartment.Commit();
			try
			{
				Assert.Null(weekend.Validate(new ValidationContext())[weekend, WEEKEND_DICTIONARY.siaWeekendDate]);
				WEEKEND_DICTIONARY other = WEEKEND_DICTIONARY.GetInstance(true, new Apartment());
				other.WeekendDate.Value = new DateTime(2031, 5, 9);
				Assert.Equal("эта дата уже отмечена как выходной день", other.Validate(new ValidationContext())[other, WEEKEND_DICTIONARY.siaWeekendDate]);
			}
			finally
			{
				Apartment.Root.Remove(weekend);
			}
		}

		[Fact]
		public void FactCalcSettingsAreTakenByYearThenPeriod()
		{
			var holder = new FactCalcSettingHolder();
			holder.Load();
			var apartment = new Apartment();
			FACT_CALC_SETTING firstOpen = NewFactCalcSetting(apartment, false, 2023, 3, new DateTime(2024, 1, 1));
			FACT_CALC_SETTING laterOpen = NewFactCalcSetting(apartment, false, 2023, 4, new DateTime(2024, 2, 1));
			FACT_CALC_SETTING earlierClosed = NewFactCalcSetting(apartment, true, 2022, 12, new DateTime(2024, 3, 1));
			FACT_CALC_SETTING lastClosed = NewFactCalcSetting(apartment, true, 2023, 1, new DateTime(2023, 2, 1));
			apartment.Commit();
			try
			{
				holder.Load();

				FACT_CALC_SETTING open, closed;
				Assert.True(holder.TryGetOpenSetting(out open));
				Assert.Equal(firstOpen.FactCalcSettingID.Value, open.FactCalcSettingID.Value);
				Assert.True(holder.TryGetClosedSetting(out closed));
				Assert.Equal(lastClosed.FactCalcSettingID.Value, closed.FactCalcSettingID.Value);
			}
			finally
			{
				// the shared store keeps no settings for the other tests' holders
				foreach (FACT_CALC_SETTING setting in new[] { firstOpen, laterOpen, earlierClosed, lastClosed })
					Apartment.Root.Remove(setting);
			}
		}

		[Fact]
		public void CertificateRangeMayEndOnANumberWithMoreDigits()
		{
			CERTIFICATE_NUMBER_RANGE range = CERTIFICATE_NUMBER_RANGE.GetInstance(true, new Apartment());
			range.StartsOn.Value = "900";
			range.EndsOn.Value = "1000";

			Assert.Null(range.Validate(new ValidationContext())[range, CERTIFICATE_NUMBER_RANGE.siaStartsOn]);
		}

		[Fact]
		public void SettingsRowsValidateWithoutTheirSettingsOrASiblingsKey()
		{
			var apartment = new Apartment();
			COMPANY_STOP_LIST_SETTINGS stopList = COMPANY_STOP_LIST_SETTINGS.GetInstance(true, apartment);
			stopList.REASON.Value = COMPANY_STOP_LIST_SETTINGS._REASON._1;
			Assert.Null(stopList.Validate(new ValidationContext())[stopList, COMPANY_STOP_LIST_SETTINGS.sichREASON]);

			COMPANY_SETTINGS settings = NewSettings(apartment, COMPANY._CompanyType._0);
			COMPANY_SETTINGS_PARAMETER blank = COMPANY_SETTINGS_PARAMETER.GetInstance(true, apartment);
			blank.CompanySettings = settings;
			COMPANY_SETTINGS_PARAMETER keyed = COMPANY_SETTINGS_PARAMETER.GetInstance(true, apartment);
			keyed.ParamKey.Value = "UnloadPath";
			keyed.CompanySettings = settings;
			Assert.Null(keyed.Validate(new ValidationContext())[keyed, COMPANY_SETTINGS_PARAMETER.siaParamKey]);
		}

		private static COMPANY_SETTINGS NewSettings(Apartment apartment, int companyType)
		{
			COMPANY_SETTINGS settings = COMPANY_SETTINGS.GetInstance(true, apartment);
			settings.Company = COMPANY.GetInstance(true, apartment);
			settings.Company.CompanyType.Value = companyType;
			return settings;
		}

		private static void NewPrice(Apartment apartment, CBRF_TYPE kind, DateTime begin, decimal price)
		{
			MIN_CBRF minCbrf = MIN_CBRF.GetInstance(true, apartment);
			minCbrf.CbrfType = kind;
			minCbrf.DateBegin.Value = begin;
			minCbrf.Price.Value = price;
		}

		private static FACT_CALC_SETTING NewFactCalcSetting(Apartment apartment, bool closed, int year, int period, DateTime edited)
		{
			FACT_CALC_SETTING setting = FACT_CALC_SETTING.GetInstance(true, apartment);
			setting.IsClosed.Value = closed;
			setting.PeriodYear.Value = year;
			setting.PeriodValue.Value = period;
			setting.EditDate.Value = edited;
			return setting;
		}

		private static F006_CONTROL_TYPE NewControlType(Apartment apartment, int idvid, DateTime begin, DateTime? end)
		{
			F006_CONTROL_TYPE controlType = F006_CONTROL_TYPE.GetInstance(true, apartment);
			controlType.IDVID.Value = idvid;
			controlType.DATEBEG.Value = begin;
			if (end.HasValue)
				controlType.DATEEND.Value = end.Value;
			return controlType;
		}
	}
}
