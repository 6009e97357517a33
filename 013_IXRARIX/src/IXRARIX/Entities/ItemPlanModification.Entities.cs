using System;
using System.Data;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// One change to a plan record's value for a period, given by PeriodYear plus either PlanMonth
	/// (1-12) or PlanQuarter (1-4). Value holds the changed amount.
	/// </summary>
	[Serializable]
	public class ITEM_PLAN_MODIFICATION : IESDataObject
	{
		/// <summary>
		/// Наименование поля ID.
		/// </summary>
		public const string aItemPlanModificationID = "ItemPlanModificationID";
		/// <summary>
		/// Наименование поля Значение.
		/// </summary>
		public const string aValue = "Value";
		/// <summary>
		/// Наименование поля Дата.
		/// </summary>
		public const string aModificationDate = "ModificationDate";
		/// <summary>
		/// Наименование поля Год.
		/// </summary>
		public const string aPeriodYear = "PeriodYear";
		/// <summary>
		/// Наименование поля Месяц.
		/// </summary>
		public const string chPlanMonth = "PlanMonth";
		/// <summary>
		/// Наименование поля Квартал.
		/// </summary>
		public const string chPlanQuarter = "PlanQuarter";
		/// <summary>
		/// Запись плана.
		/// </summary>
		public const string pItemPlan = "ItemPlan";

		/// <summary>
		/// Описание объекта.
		/// </summary>
		public const string ObjectDescription = "Изменения записи плана";
		/// <summary>
		/// Имя класса.
		/// </summary>
		public const string _Entity = "IES.ITEM_PLAN_MODIFICATION";

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public ITEM_PLAN_MODIFICATION() : base (_Entity) {}

		/// <summary>
		/// Конструктор по имени класса объекта.
		/// </summary>
		protected ITEM_PLAN_MODIFICATION(string DataName) : base(DataName) {}

		/// <summary>
		/// Конструктор по классу, контексту данных и ключу.
		/// </summary>
		protected ITEM_PLAN_MODIFICATION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected ITEM_PLAN_MODIFICATION(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Framework hook that builds a typed modification object for the description, context
			// and key.
			return new ITEM_PLAN_MODIFICATION(od, apartment, pkValue);
		}

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Framework hook for a fresh instance under the current DataName.
			return new ITEM_PLAN_MODIFICATION(DataName);
		}

		/// <summary>
		/// Возвращает поле ID - Guid.
		/// </summary>
		/// <value>Поле ID (Guid).</value>
		public GuidField ItemPlanModificationID { get { return (GuidField)Fields[aItemPlanModificationID]; } }

		/// <summary>
		/// Возвращает поле Значение - Decimal.
		/// </summary>
		/// <value>Поле Значение (Decimal).</value>		
		public DecimalField Value { get { return (DecimalField)Fields[aValue]; } }

		/// <summary>
		/// Возвращает поле Дата - DateTime.
		/// </summary>
		/// <value>Поле Дата (DateTime).</value>		
		public DateTimeField ModificationDate { get { return (DateTimeField)Fields[aModificationDate]; } }

		/// <summary>
		/// Возвращает поле Год - Int.
		/// </summary>
		/// <value>Поле Год (Int).</value>		
		public IntField PeriodYear { get { return (IntField)Fields[aPeriodYear]; } }

		/// <summary>
		/// Возвращает поле Месяц - Choice.
		/// </summary>
		/// <value>Поле Месяц (Choice).</value>		
		public ChoiceField PlanMonth { get { return (ChoiceField)Fields[chPlanMonth]; } }

		/// <summary>
		/// Возвращает поле Квартал - Choice.
		/// </summary>
		/// <value>Поле Квартал (Choice).</value>		
		public ChoiceField PlanQuarter { get { return (ChoiceField)Fields[chPlanQuarter]; } }

		/// <summary>
		/// Получает или устанавливает Запись плана - ITEM_PLAN.
		/// </summary>
		/// <value>Запись плана (ITEM_PLAN).</value>
		public ITEM_PLAN ItemPlan
		{
			// The parent plan record. It reads as null until it is assigned.
			get { return (ITEM_PLAN)Fields[pItemPlan].Value; }
			set { Fields[pItemPlan].Value = value; }
		}

		/// <summary>
		/// Значения перечисления "Месяц".
		/// </summary>
		public static class _PlanMonth
		{
			/// <summary>
			/// Январь.
			/// </summary>
			public const int _1 = 1;

			/// <summary>
			/// Февраль.
			/// </summary>
			public const int _2 = 2;

			/// <summary>
			/// Март.
			/// </summary>
			public const int _3 = 3;

			/// <summary>
			/// Апрель.
			/// </summary>
			public const int _4 = 4;

			/// <summary>
			/// Май.
			/// </summary>
			public const int _5 = 5;

			/// <summary>
			/// Июнь.
			/// </summary>
			public const int _6 = 6;

			/// <summary>
			/// Июль.
			/// </summary>
			public const int _7 = 7;

			/// <summary>
			/// Август.
			/// </summary>
			public const int _8 = 8;

			/// <summary>
			/// Сентябрь.
			/// </summary>
			public const int _9 = 9;

			/// <summary>
			/// Октябрь.
			/// </summary>
			public const int _10 = 10;

			/// <summary>
			/// Ноябрь.
			/// </summary>
			public const int _11 = 11;

			/// <summary>
			/// Декабрь.
			/// </summary>
			public const int _12 = 12;
		}

		/// <summary>
		/// Значения перечисления "Квартал".
		/// </summary>
		public static class _PlanQuarter
		{
			/// <summary>
			/// 1-й квартал.
			/// </summary>
			public const int _1 = 1;

			/// <summary>
			/// 2-й квартал.
			/// </summary>
			public const int _2 = 2;

			/// <summary>
			/// 3-й квартал.
			/// </summary>
			public const int _3 = 3;

			/// <summary>
			/// 4-й квартал.
			/// </summary>
			public const int _4 = 4;
		}

		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="isNew">Является новым.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static ITEM_PLAN_MODIFICATION GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment means the default data context.
			if (apartment == null)
				return (ITEM_PLAN_MODIFICATION)GetInstance(_Entity, isNew);
			return (ITEM_PLAN_MODIFICATION)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static ITEM_PLAN_MODIFICATION GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads an existing modification by key, from the given context or the default one.
			if (apartment == null)
				return (ITEM_PLAN_MODIFICATION)GetInstance(_Entity, primaryKey);
			return (ITEM_PLAN_MODIFICATION)apartment.GetInstance(_Entity, primaryKey);
		}

		#region Custom methods // Дополнительные методы

		/// <summary>
		/// Sets defaults for a new modification. The base runs first, so these values win over any
		/// defaults it sets.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			// The date is stamped from LocalConfiguration, not the machine clock, so every record
			// uses the application's configured time.
			ModificationDate.Value = LocalConfiguration.GetDateTime();
			// Starts at zero rather than empty, so a new modification adds nothing until a value
			// is entered.
			Value.Value = 0M;
		}

		#endregion

		/// <summary>
		/// Шаг ItemPlanModificationID.
		/// </summary>
		public static readonly StepString siaItemPlanModificationID = new StepString("ItemPlanModificationID");

		/// <summary>
		/// Шаг Value.
		/// </summary>
		public static readonly StepString siaValue = new StepString("Value");

		/// <summary>
		/// Шаг ModificationDate.
		/// </summary>
		public static readonly StepString siaModificationDate = new StepString("ModificationDate");

		/// <summary>
		/// Шаг PeriodYear.
		/// </summary>
		public static readonly StepString siaPeriodYear = new StepString("PeriodYear");

		/// <summary>
		/// Шаг PlanMonth.
		/// </summary>
		public static readonly StepString sichPlanMonth = new StepString("PlanMonth");

		/// <summary>
		/// Шаг PlanQuarter.
		/// </summary>
		public static readonly StepString sichPlanQuarter = new StepString("PlanQuarter");

		/// <summary>
		/// Шаг ItemPlan.
		/// </summary>
		public static readonly StepString sipItemPlan = new StepString("ItemPlan");

	}
}
