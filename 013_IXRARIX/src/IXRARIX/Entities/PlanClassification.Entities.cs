using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Plan type record. It is referenced as PlanClassificationNoFk from both plan and fact
	/// records, and the cut filter requires facts to have one.
	/// </summary>
	[Serializable]
	public class PLAN_CLASSIFICATION : IESDataObject
	{
		/// <summary>
		/// Наименование поля ID.
		/// </summary>
		public const string aPlanClassificationID = "PlanClassificationID";
		/// <summary>
		/// План.
		/// </summary>
		public const string lItemPlan = "ItemPlan";
		/// <summary>
		/// Факт.
		/// </summary>
		public const string lItemFact = "ItemFact";

		/// <summary>
		/// Описание объекта.
		/// </summary>
		public const string ObjectDescription = "Классификация плана";
		/// <summary>
		/// Имя класса.
		/// </summary>
		public const string _Entity = "IES.PLAN_CLASSIFICATION";

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public PLAN_CLASSIFICATION() : base (_Entity) {}

		/// <summary>
		/// Конструктор по имени класса объекта.
		/// </summary>
		protected PLAN_CLASSIFICATION(string DataName) : base(DataName) {}

		/// <summary>
		/// Конструктор по классу, контексту данных и ключу.
		/// </summary>
		protected PLAN_CLASSIFICATION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Конструктор для сериализации.
		/// </summary>
		protected PLAN_CLASSIFICATION(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Framework hook that builds a typed PLAN_CLASSIFICATION for the description, context
			// and key.
			return new PLAN_CLASSIFICATION(od, apartment, pkValue);
		}

		/// <summary>
		/// Создание экземпляра объекта класса.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Framework hook for a fresh instance under the current DataName.
			return new PLAN_CLASSIFICATION(DataName);
		}

		/// <summary>
		/// Возвращает поле ID - Guid.
		/// </summary>
		/// <value>Поле ID (Guid).</value>
		public GuidField PlanClassificationID { get { return (GuidField)Fields[aPlanClassificationID]; } }

		/// <summary>
		/// Получает или устанавливает План - ITEM_PLAN.
		/// </summary>
		/// <value>План (ITEM_PLAN).</value>
		public ITEM_PLAN ItemPlan
		{
			// Link to a plan record. It reads as null when unset.
			get { return (ITEM_PLAN)Fields[lItemPlan].Value; }
			set { Fields[lItemPlan].Value = value; }
		}

		/// <summary>
		/// Получает или устанавливает Факт - ITEM_FACT.
		/// </summary>
		/// <value>Факт (ITEM_FACT).</value>
		public ITEM_FACT ItemFact
		{
			// Link to a fact record. It reads as null when unset.
			get { return (ITEM_FACT)Fields[lItemFact].Value; }
			set { Fields[lItemFact].Value = value; }
		}


		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="isNew">Является новым.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static PLAN_CLASSIFICATION GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment means the default data context.
			if (apartment == null)
				return (PLAN_CLASSIFICATION)GetInstance(_Entity, isNew);
			return (PLAN_CLASSIFICATION)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает экземпляр объекта класса.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ.</param>
		/// <param name="apartment">Контекст данных.</param>
		public static PLAN_CLASSIFICATION GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads by key, from the given context or the default one.
			if (apartment == null)
				return (PLAN_CLASSIFICATION)GetInstance(_Entity, primaryKey);
			return (PLAN_CLASSIFICATION)apartment.GetInstance(_Entity, primaryKey);
		}

		#region Custom methods // Дополнительные методы

		/// <summary>
		/// The base commands are built first and then pruned. Users cannot create, open or delete
		/// plan types from the interface, so these records can only change through code.
		/// </summary>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			base.DefineCommands(collection, bo, context, requestType);

			// Создание
			collection.RemoveByName(NewObjectCommandName);

			// Открыть
			collection.RemoveByName(OpenFormCommandName);

			// Удалить
			collection.RemoveByName(DeleteObjectCommandName);


		}

		#endregion

		/// <summary>
		/// Шаг PlanClassificationID.
		/// </summary>
		public static readonly StepString siaPlanClassificationID = new StepString("PlanClassificationID");

		/// <summary>
		/// Шаг ItemPlan.
		/// </summary>
		public static readonly StepString silItemPlan = new StepString("ItemPlan");

		/// <summary>
		/// Шаг ItemFact.
		/// </summary>
		public static readonly StepString silItemFact = new StepString("ItemFact");

	}
}
