using System;
using System.Data;
using System.Linq;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Volume-control cut settings. They tie a fact calculation setting to an optional plan
	/// section, and CreateCutFilter selects the fact records to check against the plan.
	/// </summary>
	[Serializable]
	public class PLAN_CUT_DICTIONARY : IESDataObject
	{
		/// <summary>
		/// Наименование поля ID.
		/// </summary>
		public const string aPlanCutDictionaryID = "PlanCutDictionaryID";
		/// <summary>
		/// Наименование поля Дата редактирования.
		/// </summary>
		public const string aEditDate = "EditDate";
		/// <summary>
		/// Наименование поля Лексема сортировки.
		/// </summary>
		public const string aSortingLexem = "SortingLexem";
		/// <summary>
		/// Наименование поля Фильтр исключения.
		/// </summary>
		public const string aExclusionFilter = "ExclusionFilter";
		/// <summary>
		/// Наименование поля Статус.
		/// </summary>
		public const string chStatus = "Status";
		/// <summary>
		/// Настройка.
		/// </summary>
		public const string pFactCalcSetting = "FactCalcSetting";
		/// <summary>
		/// Раздел Плана.
		/// </summary>
		public const string pCutPlanSection = "CutPlanSection";
		/// <summary>
		/// Наименование свойства Атрибуты.
		/// </summary>
		public const string aCutAttributes = "CutAttributes";

		/// <summary>
		/// Описание объекта.
		/// </summary>
		public const string ObjectDescription = "Настройки среза";
		/// <summary>
		/// Имя класса.
		/// </summary>
		public const string _Entity = "IES.PLAN_CUT_DICTIONARY";
		public const string EntityName = _Entity;
		public static IObjectDescription Od { get { return BaseObject.GetObjectDescription(_Entity); } }

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public PLAN_CUT_DICTIONARY() : base (_Entity) {}

		/// <summary>
		/// Конструктор по имени класса объекта.
		/// </summary>
		protected PLAN_CUT_DICTIONARY(string DataName) : base(DataName) {}

		/// <summary>
		/// Конструктор по классу, контексту данных и ключу.
		/// </summary>
		protected PLAN_CUT_DICTIONARY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected PLAN_CUT_DICTIONARY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Framework hook that builds a typed cut-settings object.
			return new PLAN_CUT_DICTIONARY(od, apartment, pkValue);
		}

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Framework hook for a fresh instance under the current DataName.
			return new PLAN_CUT_DICTIONARY(DataName);
		}

		/// <summary>
		/// Возвращает поле ID - Guid.
		/// </summary>
		/// <value>Поле ID (Guid).</value>
		public GuidField PlanCutDictionaryID { get { return (GuidField)Fields[aPlanCutDictionaryID]; } }

		/// <summary>
		/// Возвращает поле Дата редактирования - DateTime.
		/// </summary>
		/// <value>Поле Дата редактирования (DateTime).</value>		
		public DateTimeField EditDate { get { return (DateTimeField)Fields[aEditDate]; } }

		/// <summary>
		/// Возвращает поле Лексема сортировки - String.
		/// </summary>
		/// <value>Поле Лексема сортировки (String).</value>		
		public StringField SortingLexem { get { return (StringField)Fields[aSortingLexem]; } }

		/// <summary>
		/// Возвращает поле Фильтр исключения - String.
		/// </summary>
		/// <value>Поле Фильтр исключения (String).</value>		
		public StringField ExclusionFilter { get { return (StringField)Fields[aExclusionFilter]; } }

		/// <summary>
		/// Возвращает поле Статус - Choice.
		/// </summary>
		/// <value>Поле Статус (Choice).</value>		
		public ChoiceField Status { get { return (ChoiceField)Fields[chStatus]; } }

		/// <summary>
		/// Получает или устанавливает Настройка - FACT_CALC_SETTING.
		/// </summary>
		/// <value>Настройка (FACT_CALC_SETTING).</value>
		public FACT_CALC_SETTING FactCalcSetting
		{
			// Must be set before saving, because InternalValidate rejects a null value. While it
			// is null, CreateCutFilter matches nothing.
			get { return (FACT_CALC_SETTING)Fields[pFactCalcSetting].Value; }
			set { Fields[pFactCalcSetting].Value = value; }
		}

		/// <summary>
		/// Получает или устанавливает Раздел Плана - PLAN_SECTION.
		/// </summary>
		/// <value>Раздел Плана (PLAN_SECTION).</value>
		public PLAN_SECTION CutPlanSection
		{
			// Optional. It decides which attribute list CutAttributes shows.
			get { return (PLAN_SECTION)Fields[pCutPlanSection].Value; }
			set { Fields[pCutPlanSection].Value = value; }
		}


		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="isNew">Является новым.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static PLAN_CUT_DICTIONARY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment means the default data context.
			if (apartment == null)
				return (PLAN_CUT_DICTIONARY)GetInstance(_Entity, isNew);
			return (PLAN_CUT_DICTIONARY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static PLAN_CUT_DICTIONARY GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads by key, from the given context or the default one.
			if (apartment == null)
				return (PLAN_CUT_DICTIONARY)GetInstance(_Entity, primaryKey);
			return (PLAN_CUT_DICTIONARY)apartment.GetInstance(_Entity, primaryKey);
		}

		#region Code generator parameters // Параметры генератора кода

		/// <summary>
		/// Unlike the other entities, defaults are set before base.Initialize, so base logic can
		/// see or override them. New settings start as status 0, new.
		/// </summary>
		protected override void Initialize()
		{
			EditDate.Value = LocalConfiguration.GetDateTime();
			Status.Value = _Status._0;

			base.Initialize();
		}

		/// <summary>
		/// Computes the display-only CutAttributes property. Every other attribute goes to the
		/// base.
		/// </summary>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			switch (of.Description.Name)
			{
				case aCutAttributes:
					{
						// Attribute names come from the ITEM_FACT description, not from this
						// entity.
						var planFactDescription = GetObjectDescription(ITEM_FACT._Entity);
						string[] attributesNames;
						// With no plan section, the Value-type plan/fact attributes are listed.
						// With a section, only that section's GroupValue attributes are listed.
						if (CutPlanSection == null)
						{
							attributesNames = planFactDescription
								.GetPlanFactAttributes(IXRARIX.Entities.PlanFact.PlanFactFieldType.Value)
								.Select(ad => ad.Description)
								.ToArray();
						}
						else
						{
							attributesNames = planFactDescription
								.GetSectionAttributes(CutPlanSection.PlanSectionID.Value, IXRARIX.Entities.PlanFact.PlanFactFieldType.GroupValue)
								.Select(ad => ad.Description)
								.ToArray();
						}
						// Joined with "; ". An empty attribute list gives an empty string.
						of.Value = string.Join("; ", attributesNames);
					}
					break;
				// Any field not handled above must go to the base, or it would never be
				// calculated.
				default:
					base.CalculateAttribute(of, step);
					break;
			}
		}

		#endregion

		// InternalValidate
		/// <summary>
		/// Внутренняя валидация объекта.
		/// </summary>
		/// <returns>Результат валидации.</returns>		
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			// Base errors are kept, and this check only adds to them.
			var res = base.InternalValidate(context);

			if (FactCalcSetting == null)
			{
				// The error is attached to the FactCalcSetting field, so the UI marks that field.
				res[this, sipFactCalcSetting] = "Не удалось найти расчёт факта для проведения контроля объемов";
			}

			return res;
		}
		
		/// <summary>
		/// Значения перечисления "Статус".
		/// </summary>
		public static class _Status
		{
			/// <summary>
			/// Новый.
			/// </summary>
			public const int _0 = 0;

			/// <summary>
			/// Выполняется.
			/// </summary>
			public const int _1 = 1;

			/// <summary>
			/// Завершен.
			/// </summary>
			public const int _2 = 2;
		}

		/// <summary>
		/// Создать фильтр поиска
		/// </summary>
		public Criteria CreateCutFilter()
		{
			// All criteria added below are combined into one filter over SCHET_ITEM_FAKT records.
			var criteria = new Criteria();

			if (FactCalcSetting == null) // без расчета нам не с чем сравнивать
			{
				// The criterion 1 = 0 is always false. Without a calculation, the filter returns
				// an empty set instead of every fact.
				criteria.Add(new Criterion(1.Operand(), 0.Operand()));
			}
			else
			{
				// берем только факт того периода за который считает его расчет
				if (FactCalcSetting.PeriodValue.Value < 13)
					criteria.Add(new Criterion(SCHET_ITEM_FAKT.sichPlanMonth.Path(), FactCalcSetting.PeriodValue.Value.Operand()));
				else
					criteria.Add(new Criterion(SCHET_ITEM_FAKT.sichPlanQuarter.Path(), (FactCalcSetting.PeriodValue.Value - 12).Operand()));

				// берем только те файты которые были синхронизированны целиком
				criteria.Add(new Criterion(SCHET_ITEM_FAKT.siaIsFull.Path(), true.Operand()));

				// берем только те факты которые не были синхронизированны с МЭК
				criteria.Add(new Criterion(SCHET_ITEM_FAKT.siaIsMek.Path(), false.Operand()));

				// берем только те факты к которым привязан план
				criteria.Add(new Criterion (
					SCHET_ITEM_FAKT.sipItemFact.Path(ITEM_FACT.siaItemFactID),
					new ConstOperand(null), true));

				// берем только те факты, у которых задан тип плана
				criteria.Add(new Criterion(
					SCHET_ITEM_FAKT.sipItemFact.Path(
						ITEM_FACT.sipPlanClassificationNoFk,
						PLAN_CLASSIFICATION.siaPlanClassificationID), new ConstOperand(null), true));

				// только нужный год
				criteria.Add(new Criterion(
					SCHET_ITEM_FAKT.siaPeriodYear, FactCalcSetting.PeriodYear.Value.Operand()));
			}

			// Without a calculation the filter is empty. With one, it holds six conditions:
			// period, IsFull true, IsMek false, linked fact, plan type, and year.
			return criteria;
		}

		/// <summary>
		/// Шаг PlanCutDictionaryID.
		/// </summary>
		public static readonly StepString siaPlanCutDictionaryID = new StepString("PlanCutDictionaryID");

		/// <summary>
		/// Шаг EditDate.
		/// </summary>
		public static readonly StepString siaEditDate = new StepString("EditDate");

		/// <summary>
		/// Шаг SortingLexem.
		/// </summary>
		public static readonly StepString siaSortingLexem = new StepString("SortingLexem");

		/// <summary>
		/// Шаг ExclusionFilter.
		/// </summary>
		public static readonly StepString siaExclusionFilter = new StepString("ExclusionFilter");

		/// <summary>
		/// Шаг Status.
		/// </summary>
		public static readonly StepString sichStatus = new StepString("Status");

		/// <summary>
		/// Шаг FactCalcSetting.
		/// </summary>
		public static readonly StepString sipFactCalcSetting = new StepString("FactCalcSetting");

		/// <summary>
		/// Шаг CutPlanSection.
		/// </summary>
		public static readonly StepString sipCutPlanSection = new StepString("CutPlanSection");

		/// <summary>
		/// Шаг CutAttributes.
		/// </summary>
		public static readonly StepString siaCutAttributes = new StepString("CutAttributes");

	}
}
