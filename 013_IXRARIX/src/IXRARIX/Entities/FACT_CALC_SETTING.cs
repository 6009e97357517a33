/*
 * Describes a stored fact-calculation setting for one period of a year and builds the query
 * criteria that select records for that period. A new object is pre-filled from the closed setting
 * that FactCalcSettingHolder.CurrentHolder returns, moving to the next period. InternalValidate
 * checks the filter expression, the order of periods within a year and the closed flag, and
 * CreateFactCalcFilter combines the period, year and readiness conditions with an object-type
 * check. The three parsed-lexem properties give each condition, either by parsing the stored XML
 * or by falling back to a fixed path through SCHET_SLUCH, SCHET_ZAP and SCHET.
 */
using System;
using System.Collections.Generic;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable()]
	public class FACT_CALC_SETTING : IESDataObject
	{
		#region Объявление
		public const string aFactCalcSettingID = "FactCalcSettingID";
		public const string aEditDate = "EditDate";
		public const string aFilterLexem = "FilterLexem";
		public const string aCalculationReadyLexem = "CalculationReadyLexem";
		public const string aMonthLexem = "MonthLexem";
		public const string aYearLexem = "YearLexem";
		public const string aRecalcPreviousValues = "RecalcPreviousValues";
		public const string aIsClosed = "IsClosed";
		public const string aPeriodYear = "PeriodYear";
		public const string chPeriodValue = "PeriodValue";
		public const string lPlanCutDictionary = "PlanCutDictionary";
		public const string ObjectDescription = "Настройка расчёта факта";
		public const string _Entity = "IES.FACT_CALC_SETTING";
		public const string EntityName = _Entity;
		/// <summary>
		/// Looks the description up again on every access, with no cached result.
		/// </summary>
		public static IObjectDescription Od { get { return BaseObject.GetObjectDescription(_Entity); } }

		/// <summary>
		/// InternalValidate compares context.Context with these strings, and a matching
		/// PlanPeriodSettingsCommand context skips all validation.
		/// </summary>
		public const string PlanPeriodSettingsCommand = "PlanPeriodSettingsCommand";
		public const string SchetClosedSettingsCommand = "SchetClosedSettingsCommand";

		/// <summary>
		/// Values 1 to 12 are used directly as the month in the month filter, and 13 to 16 are
		/// expanded in CreateFactCalcFilter into three-month groups, for example 14 becomes months
		/// 4, 5 and 6.
		/// </summary>
		public static class _PeriodValue
		{
			public const System.Int32 _1 = 1;
			public const System.Int32 _2 = 2;
			public const System.Int32 _3 = 3;
			public const System.Int32 _4 = 4;
			public const System.Int32 _5 = 5;
			public const System.Int32 _6 = 6;
			public const System.Int32 _7 = 7;
			public const System.Int32 _8 = 8;
			public const System.Int32 _9 = 9;
			public const System.Int32 _10 = 10;
			public const System.Int32 _11 = 11;
			public const System.Int32 _12 = 12;
			public const System.Int32 _13 = 13;
			public const System.Int32 _14 = 14;
			public const System.Int32 _15 = 15;
			public const System.Int32 _16 = 16;
		}

		#endregion

		#region Конструкторы
		/// <summary>
		/// The public constructor binds the object to _Entity, the same name GetInstance and Od
		/// use.
		/// </summary>
		public FACT_CALC_SETTING() : base(_Entity) {}
		protected FACT_CALC_SETTING(String DataName) : base(DataName) {}
		protected FACT_CALC_SETTING(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) {}
		protected FACT_CALC_SETTING(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		
		/// <summary>
		/// Both factory overrides must return this subclass so copies made by the base class keep
		/// the typed accessors and the filter logic.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new FACT_CALC_SETTING(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new FACT_CALC_SETTING(DataName);
		}



		#region Поля
		/// <summary>
		/// Each accessor casts the named Fields entry on every call, and values go through the
		/// field's Value.
		/// </summary>
		public GuidField FactCalcSettingID { get { return (GuidField)Fields[aFactCalcSettingID]; } }
		public DateTimeField EditDate { get { return (DateTimeField)Fields[aEditDate]; } }
		public StringField FilterLexem { get { return (StringField)Fields[aFilterLexem]; } }
		public StringField CalculationReadyLexem { get { return (StringField)Fields[aCalculationReadyLexem]; } }
		public StringField MonthLexem { get { return (StringField)Fields[aMonthLexem]; } }
		public StringField YearLexem { get { return (StringField)Fields[aYearLexem]; } }
		public BoolField RecalcPreviousValues { get { return (BoolField)Fields[aRecalcPreviousValues]; } }
		public BoolField IsClosed { get { return (BoolField)Fields[aIsClosed]; } }
		public IntField PeriodYear { get { return (IntField)Fields[aPeriodYear]; } }
		public ChoiceField PeriodValue { get { return (ChoiceField)Fields[chPeriodValue]; } }
		#endregion

		#region Свойства связей
		/// <summary>
		/// The linked object is stored directly in the field's Value, so an unset link reads as
		/// null.
		/// </summary>
		public PLAN_CUT_DICTIONARY PlanCutDictionary
		{
			get { return (PLAN_CUT_DICTIONARY)Fields[lPlanCutDictionary].Value; }
			set { Fields[lPlanCutDictionary].Value = value; }
		}
		#endregion

		#region GetInstance
		/// <summary>
		/// With no apartment the object comes from BaseObject, and otherwise it is owned by the
		/// given apartment.
		/// </summary>
		public static FACT_CALC_SETTING GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (FACT_CALC_SETTING)BaseObject.GetInstance(_Entity, isNew);

			return (FACT_CALC_SETTING)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// A key typed as bool at compile time binds to the overload above.
		/// </summary>
		public static FACT_CALC_SETTING GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (FACT_CALC_SETTING)BaseObject.GetInstance(_Entity, primaryKey);

			return (FACT_CALC_SETTING)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Переопределяемые методы

		protected override void Initialize()
		{
			base.Initialize();

			// EditDate comes from LocalConfiguration, while PeriodYear below comes from the local
			// clock through DateTime.Now, so the two values may come from different sources.
			EditDate.Value = LocalConfiguration.GetDateTime();
			RecalcPreviousValues.Value = false;
			IsClosed.Value = false;

			PeriodYear.Value = DateTime.Now.Year;

			// When a closed setting exists and its period is neither 12 nor 16, the new object
			// copies its four lexems and year and takes the next period, for example closed period
			// 5 gives 6 and closed 15 gives 16. After 12 or 16 nothing is copied, so the year
			// stays the current one and this method sets no PeriodValue.
			if (FactCalcSettingHolder.CurrentHolder.TryGetClosedSetting(out var closedSetting) && closedSetting.PeriodValue.Value != 12 && closedSetting.PeriodValue.Value != 16)
			{
				YearLexem.Value = closedSetting.YearLexem.Value;
				MonthLexem.Value = closedSetting.MonthLexem.Value;
				CalculationReadyLexem.Value = closedSetting.CalculationReadyLexem.Value;
				FilterLexem.Value = closedSetting.FilterLexem.Value;
				PeriodYear.Value = closedSetting.PeriodYear.Value;
				PeriodValue.Value = closedSetting.PeriodValue.Value + 1;
			}
		}

		/// <summary>
		/// Возвращение обязательных атрибутов для данного объекта
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			// Only PeriodYear becomes required, and only in a validation context.
			var lexems = base.GetRequiredAttributes(context);
			var vContext = context as ValidationContext;
			if (vContext != null)
			{
				lexems.Add(siaPeriodYear);
			}
			return lexems;
		}

		/// <summary>
		/// Кернел проверки
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			// This returns before base validation, so in this context no rule, including the
			// required attributes, is checked.
			if (context.Context == PlanPeriodSettingsCommand)
			{
				return new ValidateErrorsCollection();
			}

			var baseValidateResult = base.InternalValidate(context);
			// The extra rules run only when the base validation found no errors.
			if (baseValidateResult.Count == 0)
			{
				if (!FilterLexem.IsNull)
				{
					try
					{
						// Any exception from parsing or collecting operands becomes the error text
						// for FilterLexem, and a filter that asks the user for parameters is
						// rejected even when it parses.
						var parsedFilter = LexemProcessor.ParseXml(FilterLexem.Value);
						var userQueryOperands = new List<UserQueryOperand>();
						UserQueryOperand.CollectUserQueryOperands(parsedFilter, userQueryOperands);
						if (userQueryOperands.Count > 0)
						{
							baseValidateResult[this, siaFilterLexem] = "Настройка расчёта факта не поддерживает запрос параметров у пользователя!";
						}
					}
					catch (Exception ex)
					{
						baseValidateResult[this, siaFilterLexem] = ex.Message;
					}
				}

				// Unless the period is 1 or 13, a closed setting must exist and have the same
				// PeriodYear, otherwise the period value gets an error. Only the year is compared,
				// so a closed setting from any earlier period of that year passes.
				if ((!FactCalcSettingHolder.CurrentHolder.TryGetClosedSetting(out var closedSetting) || closedSetting.PeriodYear.Value != PeriodYear.Value) && PeriodValue.Value != 1 && PeriodValue.Value != 13)
				{
					baseValidateResult[this, sichPeriodValue] = "Отсутствует расчёт за первый период";
				}

				// A closed setting fails validation in every context except
				// RecalculateFactPeriodsProcess.
				if (context.Context != "RecalculateFactPeriodsProcess" && IsClosed.Value)
				{
					baseValidateResult[this, siaIsClosed] = "Настройка расчёта факта за данный период закрыта";
				}
			}

			return baseValidateResult;
		}

		/// <summary>
		/// The period condition, the readiness and year conditions and the OR group of object types
		/// are all added to one top-level Criteria, and isMonthPeriodType chooses between an
		/// equality with a single month and an In over a three-month group.
		/// </summary>
		public Criteria CreateFactCalcFilter(bool isMonthPeriodType)
		{
			var resultCriteria = new Criteria();
			if (PeriodValue.IsNull)
			{
				// When no period is set, a comparison of the constants 1 and 0 takes the place of
				// the month condition.
				resultCriteria.Add(new Criterion(1.Const(), 0.Const()));
			}
			else
			{
				if (isMonthPeriodType)
				{
					// PeriodValue is compared with the month expression as it is, so 7 matches
					// month 7.
					resultCriteria.Add(
						new Criterion(
							MonthLexemParsed,
							PeriodValue.Value.Const()));
				}
				else
				{
					var periodCriteriaMonths = new LexemList();
					// Only 13 to 16 add months here, so a value from 1 to 12 leaves the list empty
					// and the In criterion gets no values.
					switch (PeriodValue.Value)
					{
						case _PeriodValue._13:
							periodCriteriaMonths.Add(1.Const());
							periodCriteriaMonths.Add(2.Const());
							periodCriteriaMonths.Add(3.Const());
							break;
						case _PeriodValue._14:
							periodCriteriaMonths.Add(4.Const());
							periodCriteriaMonths.Add(5.Const());
							periodCriteriaMonths.Add(6.Const());
							break;
						case _PeriodValue._15:
							periodCriteriaMonths.Add(7.Const());
							periodCriteriaMonths.Add(8.Const());
							periodCriteriaMonths.Add(9.Const());
							break;
						case _PeriodValue._16:
							periodCriteriaMonths.Add(10.Const());
							periodCriteriaMonths.Add(11.Const());
							periodCriteriaMonths.Add(12.Const());
							break;
					}
					resultCriteria.Add(
						new Criterion(
							MonthLexemParsed,
							periodCriteriaMonths,
							CriterionOperator.In));
				}
			}

			// The readiness and year conditions are added whatever the period is, and the year
			// always comes from PeriodYear.
			resultCriteria.Add(CalculationReadyParsed);
			resultCriteria.Add(
				new Criterion(
					YearLexemParsed,
					PeriodYear.Value.Const()));

			// This group is ORed inside itself, so a record passes when the object type of its
			// account matches either name with Like.
			var objectTypeCriteria = new Criteria(ConditionType.Or);
			objectTypeCriteria.Add(
				new Criterion(
					new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, BaseObject.SSObjectTypeID),
					"IES.OMS_SCHET".Const(),
					CriterionOperator.Like));
			objectTypeCriteria.Add(
				new Criterion(
					new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, BaseObject.SSObjectTypeID),
					"IES.TEMP_SCHET".Const(),
					CriterionOperator.Like));
			resultCriteria.Add(objectTypeCriteria);

			return resultCriteria;
		}

		/// <summary>
		/// Each access parses again, and ParseXml exceptions are not caught here. An empty lexem
		/// falls back to requiring a non-null ReestrCloseInfo on the linked account.
		/// </summary>
		public ILexem CalculationReadyParsed
		{
			get
			{
				if (CalculationReadyLexem.IsEmpty)
				{
					return LexemExtensions.NotEquals(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.silReestrCloseInfo), new ConstOperand((ConstOperand)null));
				}

				return LexemProcessor.ParseXml(CalculationReadyLexem.Value);
			}
		}

		/// <summary>
		/// An empty YearLexem falls back to the YEAR attribute of the linked account, and otherwise
		/// the stored XML is parsed on each access.
		/// </summary>
		public ILexem YearLexemParsed
		{
			get
			{
				if (YearLexem.IsEmpty)
				{
					var resultLexem = new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaYEAR);
					return resultLexem;
				}

				return LexemProcessor.ParseXml(YearLexem.Value);
			}
		}

		/// <summary>
		/// An empty MonthLexem falls back to the MONTH choice of the linked account, and this
		/// result is the left side of both month criteria in CreateFactCalcFilter.
		/// </summary>
		public ILexem MonthLexemParsed
		{
			get
			{
				if (MonthLexem.IsEmpty)
				{
					var resultLexem = new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichMONTH);
					return resultLexem;
				}

				return LexemProcessor.ParseXml(MonthLexem.Value);
			}
		}
		#endregion



	    /// <summary>
	    /// Validation reports errors under these paths, for example siaFilterLexem and
	    /// sichPeriodValue.
	    /// </summary>
	    public static readonly StepString siaFactCalcSettingID = new StepString(aFactCalcSettingID);
	    public static readonly StepString siaEditDate = new StepString(aEditDate);
	    public static readonly StepString siaFilterLexem = new StepString(aFilterLexem);
	    public static readonly StepString siaCalculationReadyLexem = new StepString(aCalculationReadyLexem);
	    public static readonly StepString siaMonthLexem = new StepString(aMonthLexem);
	    public static readonly StepString siaYearLexem = new StepString(aYearLexem);
	    public static readonly StepString siaRecalcPreviousValues = new StepString(aRecalcPreviousValues);
	    public static readonly StepString siaIsClosed = new StepString(aIsClosed);
	    public static readonly StepString siaPeriodYear = new StepString(aPeriodYear);
	    public static readonly StepString sichPeriodValue = new StepString(chPeriodValue);
	    public static readonly StepString silPlanCutDictionary = new StepString(lPlanCutDictionary);
	}
}
