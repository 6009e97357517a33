using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Persisted fact record. It links to its plan type through PlanClassificationNoFk, and
	/// ItemPlan names the plan side, so plan and fact can be matched.
	/// </summary>
	[Serializable]
	public class ITEM_FACT : IESDataObject
	{
		/// <summary>
		/// Наименование поля ID.
		/// </summary>
		public const string aItemFactID = "ItemFactID";
		/// <summary>
		/// Наименование поля Требуется обновление.
		/// </summary>
		public const string aNeedValuesUpdate = "NeedValuesUpdate";
		/// <summary>
		/// Тип плана.
		/// </summary>
		public const string pPlanClassificationNoFk = "PlanClassificationNoFk";
		/// <summary>
		/// План.
		/// </summary>
		public const string pItemPlan = "ItemPlan";

		/// <summary>
		/// Описание объекта.
		/// </summary>
		public const string ObjectDescription = "Запись факта";
		/// <summary>
		/// Имя класса.
		/// </summary>
		public const string _Entity = "IES.ITEM_FACT";
		public const string FullName = _Entity;

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public ITEM_FACT() : base (_Entity) {}

		/// <summary>
		/// Конструктор по имени класса объекта.
		/// </summary>
		protected ITEM_FACT(string DataName) : base(DataName) {}

		/// <summary>
		/// Конструктор по классу, контексту данных и ключу.
		/// </summary>
		protected ITEM_FACT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected ITEM_FACT(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Framework hook that builds a typed instance for a given description, data context
			// and key. Without this override the framework would return the base type, and the
			// casts in GetInstance would fail.
			return new ITEM_FACT(od, apartment, pkValue);
		}

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Framework hook for a fresh instance that keeps the current DataName, so a subclass
			// created by name keeps its own description.
			return new ITEM_FACT(DataName);
		}

		/// <summary>
		/// Возвращает поле ID - Guid.
		/// </summary>
		/// <value>Поле ID (Guid).</value>
		public GuidField ItemFactID { get { return (GuidField)Fields[aItemFactID]; } }

		/// <summary>
		/// Возвращает поле Требуется обновление - Bool.
		/// </summary>
		/// <value>Поле Требуется обновление (Bool).</value>		
		public BoolField NeedValuesUpdate { get { return (BoolField)Fields[aNeedValuesUpdate]; } }

		/// <summary>
		/// Получает или устанавливает Тип плана - PLAN_CLASSIFICATION.
		/// </summary>
		/// <value>Тип плана (PLAN_CLASSIFICATION).</value>
		public PLAN_CLASSIFICATION PlanClassificationNoFk
		{
			// The cast throws if the stored value is some other type. An unset link comes back as
			// null, so callers must check for it.
			get { return (PLAN_CLASSIFICATION)Fields[pPlanClassificationNoFk].Value; }
			set { Fields[pPlanClassificationNoFk].Value = value; }
		}


		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="isNew">Является новым.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static ITEM_FACT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment uses the default data context. Otherwise the object is created
			// inside the given context, so it shares that context's unit of work.
			if (apartment == null)
				return (ITEM_FACT)GetInstance(_Entity, isNew);
			return (ITEM_FACT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static ITEM_FACT GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The same context rule as above applies. The result may be null if no record has this
			// key, depending on the framework lookup.
			if (apartment == null)
				return (ITEM_FACT)GetInstance(_Entity, primaryKey);
			return (ITEM_FACT)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Шаг ItemFactID.
		/// </summary>
		public static readonly StepString siaItemFactID = new StepString("ItemFactID");

		/// <summary>
		/// Шаг NeedValuesUpdate.
		/// </summary>
		public static readonly StepString siaNeedValuesUpdate = new StepString("NeedValuesUpdate");

		/// <summary>
		/// Шаг PlanClassificationNoFk.
		/// </summary>
		public static readonly StepString sipPlanClassificationNoFk = new StepString("PlanClassificationNoFk");

		/// <summary>
		/// Шаг ItemPlan.
		/// </summary>
		public static readonly StepString sipItemPlan = new StepString("ItemPlan");

	}
}
