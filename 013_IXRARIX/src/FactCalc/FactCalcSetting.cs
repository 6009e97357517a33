/*
 * Holds a fact calculation setting for one period of one year. The period code is a month from 1
 * to 12, or one of the codes 13 to 16, which GetPeriodCodes expands into the three months of a
 * quarter. Each field is read from the entity's field list by its string name, and only the limit
 * dictionary can be assigned. New instances take their defaults from the setting held in
 * FactCalcSettingHolder.Current and continue it with the next period. Validation reads the same
 * holder to require periods in order within a year, and GetPeriodCodes turns the year and period
 * into query conditions on billing statement columns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Runtime2;
namespace FactCalc
{
    
    [Serializable()]
    public partial class FactCalcSetting : Common.Data.PersistentObjectBase
	{
		
		/// <summary>
		/// Binds the object to the IXRARIX.FACT_CALC_SETTING definition, which is the same data
		/// name the static loaders pass.
		/// </summary>
		public FactCalcSetting() : base("IXRARIX.FACT_CALC_SETTING")
		{
		}
		
		protected FactCalcSetting(string DataName) : base(DataName)
		{
		}
		
		/// <summary>
		/// MakeNew calls this constructor so the framework can build an instance for a given
		/// definition, session and key.
		/// </summary>
		protected FactCalcSetting(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		/// <summary>
		/// Deserialization constructor for the [Serializable] type; the base restores the state
		/// from info.
		/// </summary>
		protected FactCalcSetting(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		protected override EntityModels.EntityInstance MakeNew(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
		{
			return new FactCalcSetting(od, apartment, pkValue);
		}
		
		protected override EntityModels.EntityInstance CreateCopy()
		{
			// The copy takes this instance's data name rather than the fixed one, so a copy of an
			// object created under another data name keeps that name.
			return new FactCalcSetting(EntityHelper.GetDataName(this));
		}
		/// <summary>
		/// Первичный ключ
		/// </summary>
		public Types.IdValue FactCalcSettingID
	    {
	        get
	        {
				// Each getter fetches the field by its string name and casts it to the field's
				// value type; the string matches the FieldName created for it in the static
				// constructor.
				return ((Types.IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "FactCalcSettingID")));
	        }
		}
		/// <summary>
		/// Дата редактирования записи
		/// </summary>
		public Dates.DateValue EditDate
	    {
	        get
	        {
				return ((Dates.DateValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "EditDate")));
	        }
		}
		/// <summary>
		/// Условия проверки включения фактов в расчёт
		/// </summary>
		public Texts.TextValue FilterLexem
	    {
	        get
	        {
				return ((Texts.TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "FilterLexem")));
	        }
		}
		/// <summary>
		/// Пересчитать значения за предыдущие периоды
		/// </summary>
		public Flags.FlagValue RecalcPreviousValues
	    {
	        get
	        {
				return ((Flags.FlagValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "RecalcPreviousValues")));
	        }
		}
		/// <summary>
		/// Закрыт
		/// </summary>
		public Flags.FlagValue IsClosed
	    {
	        get
	        {
				return ((Flags.FlagValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "IsClosed")));
	        }
		}
		/// <summary>
		/// Год периода
		/// </summary>
		public Years.CodeValue PeriodYear
	    {
	        get
	        {
				return ((Years.CodeValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "PeriodYear")));
	        }
		}
		/// <summary>
		/// Значение периода
		/// </summary>
		public Codes.CodeValue PeriodValue
	    {
	        get
	        {
				return ((Codes.CodeValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "PeriodValue")));
	        }
		}
		/// <summary>
		/// Словарь лимитов
		/// </summary>
		public PlanCuts.PlanCutDictionary PlanCutDictionary
	    {
	        get
	        {
				// The stored field is turned into the limit dictionary entity by
				// ValueConverter.ToEntity before the cast.
				return ((PlanCuts.PlanCutDictionary)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "PlanCutDictionary"))));
	        }
			set
	        {
				// Writes go through ValueWriter on the same named field; no other property here
				// has a setter.
				ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "PlanCutDictionary"), value);
	        }
		}
		/// <summary>
		/// Подчинённый объект Расчёт факта
		/// </summary>
		public EntitySets.EntityCollection FactRecalcInfos
		{
			get
			{
				// ValidateSettings reads this child collection and treats a non-empty one as a
				// volume cut already made.
				return ((EntitySets.EntityCollection)(FieldAccessor.GetField(EntityAccess.GetFields(this), "FactRecalcInfos")));
			}
		}
		/// <summary>
		/// Получить экземпляр объекта
		/// </summary>
		public static FactCalcSetting GetInstance(bool create = true, Domain.Session session = null)
		{
			// Without a session the object comes from EntityFactory; with one it comes from
			// EntityLoader bound to that session, and create is passed to both unchanged.
			if (session == null)
			{
				return ((FactCalcSetting)(EntityFactory.Load("IXRARIX.FACT_CALC_SETTING", create)));
			}
			else
			{
				return ((FactCalcSetting)(EntityLoader.Load(session, "IXRARIX.FACT_CALC_SETTING", create)));
			}
		}
		/// <summary>
		/// Выбрать объект по ключу
		/// </summary>
		public static FactCalcSetting GetByKey(object key, Domain.Session session = null)
		{
			// The key lookup follows the same split, using EntityCreator without a session and
			// EntityFinder with one.
			if (session == null)
			{
				return ((FactCalcSetting)(EntityCreator.Select("IXRARIX.FACT_CALC_SETTING", key)));
			}
			else
			{
				return ((FactCalcSetting)(EntityFinder.Select(session, "IXRARIX.FACT_CALC_SETTING", key)));
			}
		}
		/// <summary>
		/// Инициализация значений по умолчанию
		/// </summary>
		protected override void InitializeDefaults()
		{
			#region Инициализация объекта
            // Base initialization runs before the writes below, so the values written here are the
            // ones left in place.
            EntityInitializer.Initialize(this);
            DateWriter.Write(DateAccess.EditDateField(this), Clock.Now());
            FlagWriter.Write(FlagAccess.RecalcPreviousValuesField(this), false);
            FlagWriter.Write(FlagAccess.IsClosedField(this), false);
            // The year defaults to the current calendar year and is overwritten below when a held
            // setting is continued.
            CodeWriter.Write(PeriodYearAccess.PeriodYearField(this), Clock.Today().Year);
			FactCalcSetting settings;
			// Если предыдущий период не декабрь и не последний квартал, то продолжаем в том же году со следующим периодом
			if (ObjectHelper.TryGetValue(FactCalculation.FactCalcSettingHolder.Current, out settings) && NumberConverter.ToInt32(PeriodValueAccess.PeriodValue(settings)) != 12 && NumberConverter.ToInt32(PeriodValueAccess.PeriodValue(settings)) != 16)
			{
				// Continuing copies the filter text and the year from the held setting and adds
				// one to its period: held period 3 gives 4, and held 14 gives 15. After 12 or 16
				// nothing is copied, so the year stays current and no period is written here.
				TextValueWriter.Write(FilterLexemAccess.FilterLexemField(this), StringFormatter.ToText(FilterLexemAccess.FilterLexem(settings)));
				CodeWriter.Write(PeriodYearAccess.PeriodYearField(this), CodeConverter.ToInt32(PeriodYearAccess.PeriodYear(settings)));
				NumberWriter.Write(PeriodValueAccess.PeriodValueField(this), NumberConverter.ToInt32(PeriodValueAccess.PeriodValue(settings)) + 1);
			}
			#endregion
		}
		
		public override MetaResults.ValidationResult CreateMetaInfo(Meta.ValidationContext context)
		{
			// The metadata built by QueryBuilder gets the PeriodYear member name appended before
			// it is returned.
			MetaResults.ValidationResult result = QueryBuilder.Build(this, context);
			MemberAppender.Append(result, PeriodYearName);
			return result;
		}
		
		protected override ValidationResults.ValidationResult ValidateSettings(ValidationContexts.ValidationContext perform)
		{
			ValidationResults.ValidationResult validation = ValidationBuilder.Create(this, perform);
			
			// The checks below run only when the base validation returned no errors.
			if (ValidationState.ErrorCount(validation) == 0)
			{
	            // Срез факта
				if (MethodHelper.IsMethod(perform.MethodName, "ProcessFactRecalcInfo"))
				{
					// For the ProcessFactRecalcInfo call the only check is that no child
					// recalculation records exist; one or more records add an error against the
					// limit dictionary field.
					if (CollectionAccess.FactRecalcInfos(this) != null && NumberConverter.ToInt32(CollectionHelper.Count(CollectionAccess.FactRecalcInfos(this))) != 0)
					{
						ValidationErrors.Add(validation, this, PlanCutDictionaryName, "По текущей настройке расчёта факта произведён срез объемов");
					}
				}
				else
				{
					FactCalcSetting prevSetting;
	                // Проверка корректности условий отбора
					if (!ValueHelper.IsEmpty(FilterLexemAccess.FilterLexemField(this)))
					{
						try
						{
							// The filter text is parsed as an expression and its parameters are
							// collected. Any parameter would require input from the user, so it is
							// rejected, and a parse exception becomes a validation error carrying
							// its message instead of propagating.
							Values.ParameterValue lexem = ExpressionParser.Parse(StringFormatter.ToText(FilterLexemAccess.FilterLexemField(this)));
							List<Parameters.ParameterDefinition> actualParameters = new List<Parameters.ParameterDefinition>();
							ExpressionHelper.CollectParameters(lexem, actualParameters);
							if (actualParameters.Count > 0)
							{
								ValidationErrors.Add(validation, this, FilterLexemName, "Настройка расчёта факта не поддерживает запрос параметров у пользователя!");
							}
						}
						catch (System.Exception vEx)
						{
							ValidationErrors.Add(validation, this, FilterLexemName, ErrorHelper.GetMessage(vEx));
						}
					}
					// Проверка закрытия настройки за период
					if (FlagHelper.IsTrue(FlagAccess.IsClosedField(this)))
					{
						ValidationErrors.Add(validation, this, IsClosedName, "Настройка расчёта факта за данный период закрыта");
					}
					// Проверка последовательности периодов внутри года
					if (ObjectHelper.TryGetValue(FactCalculation.FactCalcSettingHolder.Current, out prevSetting) && CodeConverter.ToInt32(PeriodYearAccess.PeriodYear(prevSetting)) == CodeConverter.ToInt32(PeriodYearAccess.PeriodYearField(this)))
					{
						// In the same year as the held setting the period must be exactly one
						// higher: held 3 with this 5 gives a difference of 2, so the error names 4
						// as the only allowed period.
						if (NumberConverter.ToInt32(PeriodValueAccess.PeriodValueField(this)) - NumberConverter.ToInt32(PeriodValueAccess.PeriodValue(prevSetting)) != 1)
						{
							// Период не является последовательным
							Periods.PeriodDate DateLiteral = (Periods.PeriodDate)ValueReader.Read(PeriodValueAccess.PeriodValueField(this));
							ValidationErrors.Add(validation, this, PeriodValueName, StringHelper.Concat("Расчёт можно произвести только по периоду: ", PeriodFormatter.Format(DateLiteral, NumberConverter.ToInt32(PeriodValueAccess.PeriodValue(prevSetting)) + 1)));
						}
						// When this setting is explicitly not closed, while the held one is closed
						// and has no limit dictionary, PeriodValue is marked invalid without an
						// added message.
						if (ValueHelper.HasValue(FlagAccess.IsClosedField(this)) && !FlagHelper.IsTrue(FlagAccess.IsClosedField(this)) && FlagHelper.IsTrue(FlagAccess.IsClosed(prevSetting)) && CollectionAccess.PlanCutDictionary(prevSetting) == null)
						{
							InvalidMarker.Mark(validation, this, "PeriodValue");
						}
					}
					else if (NumberConverter.ToInt32(PeriodValueAccess.PeriodValueField(this)) != 1 && NumberConverter.ToInt32(PeriodValueAccess.PeriodValueField(this)) != 13)
					{
						// Предыдущего расчёта в году нет, и текущий период не первый в году
						ValidationErrors.Add(validation, this, PeriodValueName, "Отсутствует расчёт за первый период");
					}
				}
			}
			
			// One result object carries the base errors and any added above.
			return validation;
		}
		/// <summary>
		/// Сформировать условия отбора за период
		/// </summary>
		public Queries.ParameterSet GetPeriodCodes(bool f)
		{
			// All conditions go into one parameter set, the period condition first and the fixed
			// ones after; f chooses between comparing the period code directly with the month key
			// and expanding it into a month list.
			Queries.ParameterSet vResult = new Queries.ParameterSet();
			
			if (ValueHelper.IsEmpty(PeriodValueAccess.PeriodValueField(this)))
			{
				// Without a period, a condition between the constants 1 and 0 takes the place of
				// the month condition, and the year and other conditions below are still added.
				ParameterSetBuilder.Add(vResult, new Conditions.ConditionExpression(new Constants.ConstantValue(1), new Constants.ConstantValue(0)));
			}
			else if (f)
			{
				// With f set the code itself is matched against the month key, so a code from 13
				// to 16 is compared as it is.
				ParameterSetBuilder.Add(vResult, new Conditions.ConditionExpression(new Columns.ColumnSet(new Values.ParameterValue[] { Insurance.Claims.AccountCase.InvoiceRecordKey, InsuranceClaimsExport.InvoiceRecord.InvoiceKey, MedicalBilling.BillingStatement.monthKey }), new Constants.ConstantValue(NumberConverter.ToInt32(PeriodValueAccess.PeriodValueField(this)))));
			}
			else
			{
				Filters.FilterSet months = new Filters.FilterSet();
				// Codes 13 to 16 expand to three months each, for example 14 gives 4, 5 and 6; any
				// other code, including a month from 1 to 12, leaves the list empty, and the In
				// condition is still added with that empty list.
				switch (NumberConverter.ToInt32(PeriodValueAccess.PeriodValueField(this)))
				{
					case 13:
						FilterSetBuilder.Add(months, new Constants.ConstantValue(1));
						FilterSetBuilder.Add(months, new Constants.ConstantValue(2));
						FilterSetBuilder.Add(months, new Constants.ConstantValue(3));
						break;
					case 14:
						FilterSetBuilder.Add(months, new Constants.ConstantValue(4));
						FilterSetBuilder.Add(months, new Constants.ConstantValue(5));
						FilterSetBuilder.Add(months, new Constants.ConstantValue(6));
						break;
					case 15:
						FilterSetBuilder.Add(months, new Constants.ConstantValue(7));
						FilterSetBuilder.Add(months, new Constants.ConstantValue(8));
						FilterSetBuilder.Add(months, new Constants.ConstantValue(9));
						break;
					case 16:
						FilterSetBuilder.Add(months, new Constants.ConstantValue(10));
						FilterSetBuilder.Add(months, new Constants.ConstantValue(11));
						FilterSetBuilder.Add(months, new Constants.ConstantValue(12));
						break;
				}
				ParameterSetBuilder.Add(vResult, new Conditions.ConditionExpression(new Columns.ColumnSet(new Values.ParameterValue[] { Insurance.Claims.AccountCase.InvoiceRecordKey, InsuranceClaimsExport.InvoiceRecord.InvoiceKey, MedicalBilling.BillingStatement.monthKey }), months, Operators.CompareOperator.In));
			}
			// These conditions apply in every branch: the close info key compared with a null
			// constant, the year key equal to PeriodYear, the statement type key equal to 693, and
			// the account case not excluded.
			ParameterSetBuilder.Add(vResult, new Conditions.ConditionExpression(new Columns.ColumnSet(new Values.ParameterValue[] { Insurance.Claims.AccountCase.InvoiceRecordKey, InsuranceClaimsExport.InvoiceRecord.InvoiceKey, MedicalBilling.BillingStatement.reestrCloseInfoKey }), new Constants.ConstantValue((Constants.ConstantValue)null), true));
			ParameterSetBuilder.Add(vResult, new Conditions.ConditionExpression(new Columns.ColumnSet(new Values.ParameterValue[] { Insurance.Claims.AccountCase.InvoiceRecordKey, InsuranceClaimsExport.InvoiceRecord.InvoiceKey, MedicalBilling.BillingStatement.yearKey }), new Constants.ConstantValue(CodeConverter.ToInt32(PeriodYearAccess.PeriodYearField(this)))));
			ParameterSetBuilder.Add(vResult, new Conditions.ConditionExpression(new Columns.ColumnSet(new Values.ParameterValue[] { Insurance.Claims.AccountCase.InvoiceRecordKey, InsuranceClaimsExport.InvoiceRecord.InvoiceKey, MedicalBilling.BillingStatement.schetTypeKey }), new Constants.ConstantValue(693)));
			ParameterSetBuilder.Add(vResult, new Conditions.ConditionExpression(new Columns.ColumnSet(Insurance.Claims.AccountCase.IsExcludedKey), new Constants.ConstantValue(false)));
			return vResult;
		}
		
		static FactCalcSetting()
		{
			// These field names address validation errors and metadata to fields; each string
			// matches the one its property getter looks up.
			FactCalcSettingIdName = new FieldNames.FieldName("FactCalcSettingID");
			EditDateName = new FieldNames.FieldName("EditDate");
			FilterLexemName = new FieldNames.FieldName("FilterLexem");
			RecalcPreviousValuesName = new FieldNames.FieldName("RecalcPreviousValues");
			IsClosedName = new FieldNames.FieldName("IsClosed");
			PeriodYearName = new FieldNames.FieldName("PeriodYear");
			PeriodValueName = new FieldNames.FieldName("PeriodValue");
			PlanCutDictionaryName = new FieldNames.FieldName("PlanCutDictionary");
			FactRecalcInfosName = new FieldNames.FieldName("FactRecalcInfos");
		}
	}
}
