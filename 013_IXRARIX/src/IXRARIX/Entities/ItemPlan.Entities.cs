using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Persisted plan record, the plan-side counterpart of ITEM_FACT. It carries the same
	/// NeedValuesUpdate flag and plan-type link, and ItemFact names the matching fact.
	/// </summary>
	[Serializable]
	public class ITEM_PLAN : IESDataObject
	{
		/// <summary>
		/// Наименование поля ID.
		/// </summary>
		public const string aItemPlanID = "ItemPlanID";
		/// <summary>
		/// Наименование поля Требуется обновление.
		/// </summary>
		public const string aNeedValuesUpdate = "NeedValuesUpdate";
		/// <summary>
		/// Тип плана.
		/// </summary>
		public const string pPlanClassificationNoFk = "PlanClassificationNoFk";
		/// <summary>
		/// Запись факта.
		/// </summary>
		public const string pItemFact = "ItemFact";

		/// <summary>
		/// Описание объекта.
		/// </summary>
		public const string ObjectDescription = "Запись плана";
		/// <summary>
		/// Имя класса.
		/// </summary>
		public const string _Entity = "IES.ITEM_PLAN";
		public const string FullName = _Entity;

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public ITEM_PLAN() : base (_Entity) {}

		/// <summary>
		/// Конструктор по имени класса объекта.
		/// </summary>
		protected ITEM_PLAN(string DataName) : base(DataName) {}

		/// <summary>
		/// Конструктор по классу, контексту данных и ключу.
		/// </summary>
		protected ITEM_PLAN(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected ITEM_PLAN(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Framework hook that builds a typed ITEM_PLAN. It must return this exact type,
			// because GetInstance casts the result.
			return new ITEM_PLAN(od, apartment, pkValue);
		}

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Framework hook for a fresh instance under the current DataName.
			return new ITEM_PLAN(DataName);
		}

		/// <summary>
		/// Возвращает поле ID - Guid.
		/// </summary>
		/// <value>Поле ID (Guid).</value>
		public GuidField ItemPlanID { get { return (GuidField)Fields[aItemPlanID]; } }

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
			// An unset plan type reads as null.
			get { return (PLAN_CLASSIFICATION)Fields[pPlanClassificationNoFk].Value; }
			set { Fields[pPlanClassificationNoFk].Value = value; }
		}


		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="isNew">Является новым.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static ITEM_PLAN GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment means the default data context. A given apartment keeps the new
			// object inside that context.
			if (apartment == null)
				return (ITEM_PLAN)GetInstance(_Entity, isNew);
			return (ITEM_PLAN)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static ITEM_PLAN GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads by primary key, from the given context if one is passed, otherwise from the
			// default one.
			if (apartment == null)
				return (ITEM_PLAN)GetInstance(_Entity, primaryKey);
			return (ITEM_PLAN)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Шаг ItemPlanID.
		/// </summary>
		public static readonly StepString siaItemPlanID = new StepString("ItemPlanID");

		/// <summary>
		/// Шаг NeedValuesUpdate.
		/// </summary>
		public static readonly StepString siaNeedValuesUpdate = new StepString("NeedValuesUpdate");

		/// <summary>
		/// Шаг PlanClassificationNoFk.
		/// </summary>
		public static readonly StepString sipPlanClassificationNoFk = new StepString("PlanClassificationNoFk");

		/// <summary>
		/// Шаг ItemFact.
		/// </summary>
		public static readonly StepString sipItemFact = new StepString("ItemFact");

	}
}
