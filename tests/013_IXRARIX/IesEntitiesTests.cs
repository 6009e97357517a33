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
		public void ControlTypeHolderAnswersTheLatestClosedRecordOfAKind()
		{
			var apartment = new Apartment();
			F006_CONTROL_TYPE open = NewControlType(apartment, 51, new DateTime(2020, 1, 1), null);
			NewControlType(apartment, 51, new DateTime(2019, 1, 1), new DateTime(2021, 1, 1));
			F006_CONTROL_TYPE latest = NewControlType(apartment, 51, new DateTime(2022, 1, 1), new DateTime(2023, 1, 1));
			F006_CONTROL_TYPE other = NewControlType(apartment, 52, new DateTime(2018, 1, 1), null);
			apartment.Commit();

			var holder = new F006Holder();
			holder.Load();

			Assert.Same(latest, holder.GetInstanceByIDVID(51));
			Assert.Same(other, holder.GetInstanceByIDVID(52));
			Assert.Null(holder.GetInstanceByIDVID(53));
			Assert.NotSame(open, holder.GetInstanceByIDVID(51));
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
