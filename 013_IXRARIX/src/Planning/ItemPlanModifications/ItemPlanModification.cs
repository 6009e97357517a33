/*
 * Maps one ITEM_PLAN_MODIFICATION row: a money value with its modification date, year, month and
 * quarter, plus a read-write reference to an ItemPlan. Apart from that reference, none of these
 * fields can be assigned through this class's properties, and InitializeDefaults fills starting
 * values for a new row. Reads fetch each field by its literal column name through FieldAccessor on
 * EntityAccess.phc(this). Fetch and FetchByKey choose a session-free or a session-bound runtime
 * call depending on whether a session is given.
 */
namespace Planning.ItemPlanModifications
{
	#region Using directives
	
using System;
using System.Runtime.Serialization;

using FieldNames;

	#endregion
	
	
	
	
	/// <summary>
	/// Строка таблицы "Изменение планируемых значений мероприятий"
	///	(ITEM_PLAN_MODIFICATION)
	/// </summary>
	[Serializable]
	public class ItemPlanModification : Common.Data.PersistentObjectBase
	{
		
		#region Constructors
		
		/// <summary>
		/// Creates a new row bound to the IXRARIX.ITEM_PLAN_MODIFICATION table; Fetch and
		/// FetchByKey use the same name and must change with it.
		/// </summary>
		public ItemPlanModification() : 
				base("IXRARIX.ITEM_PLAN_MODIFICATION")
		{
		}
		
		protected ItemPlanModification(string DataName) : 
				base(DataName)
		{
		}
		
		/// <summary>
		/// CreateInstance uses this overload, and the Domain.Session arrives under the parameter
		/// name apartment and goes straight to the base.
		/// </summary>
		protected ItemPlanModification(
			Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}
		
		protected ItemPlanModification(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
		
		#endregion

		#region Methods of Access to Properties of the Class "Data row"

		protected override EntityModels.EntityInstance CreateInstance(
			Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
		{
			return new ItemPlanModification(definition, session, pkValue);
		}

		protected override EntityModels.EntityInstance  CreateCopy()
		{
			// The value from EntityHelper.osj binds to the data-name constructor, which is the
			// only one-argument overload.
			return new ItemPlanModification(Runtime2.EntityHelper.osj(this));
		}

		/// <summary>
		/// Идентификатор
		/// </summary>
		public Types.IdValue ItemPlanModificationId
		{
			get 
			{
				return (Types.IdValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ItemPlanModificationID"));
			}
		}

		private static readonly FieldNames.FieldName ItemPlanModificationIdColumn = new FieldNames.FieldName("ItemPlanModificationID");

		/// <summary>
		/// Значение
		/// </summary>
		public __nc5b769568b2452f55dc268ed.MoneyValue Value
		{
			get 
			{
				// This is a read-only MoneyValue, and the literal Value must match ValueColumn.
				return (__nc5b769568b2452f55dc268ed.MoneyValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Value"));
			}
		}

		private static readonly FieldNames.FieldName ValueColumn = new FieldNames.FieldName("Value");

		/// <summary>
		/// Дата изменения
		/// </summary>
		public b48ed280d5714673a5a2285833469aac.DateValue ModificationDate
		{
			get 
			{
				return (b48ed280d5714673a5a2285833469aac.DateValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ModificationDate"));
			}
		}

		private static readonly FieldNames.FieldName ModificationDateColumn = new FieldNames.FieldName("ModificationDate");

		/// <summary>
		/// Год
		/// </summary>
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue PeriodYear
		{
			get 
			{
				// PeriodYear has its own CodeValue type, while PlanMonth and PlanQuarter share
				// another, so a month value can stand where a quarter is expected but not where a
				// year is.
				return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PeriodYear"));
			}
		}

		private static readonly FieldNames.FieldName PeriodYearColumn = new FieldNames.FieldName("PeriodYear");

		/// <summary>
		/// Месяц
		/// </summary>
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue PlanMonth
		{
			get 
			{
				return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PlanMonth"));
			}
		}

		private static readonly FieldNames.FieldName PlanMonthColumn = new FieldNames.FieldName("PlanMonth");

		/// <summary>
		/// Квартал
		/// </summary>
		public d750f4b30bed4173934c2a4d543d0eb1.CodeValue PlanQuarter
		{
			get 
			{
				return (d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PlanQuarter"));
			}
		}

		private static readonly FieldNames.FieldName PlanQuarterColumn = new FieldNames.FieldName("PlanQuarter");

		/// <summary>
		/// Ссылка на мероприятие
		/// Ссылка на мероприятие
		/// </summary>
		public Planning.ItemPlans.ItemPlan ItemPlan
		{
			get
			{
				// ValueConverter.ovy runs before the cast, which throws for a non-null object of
				// another type.
				return (Planning.ItemPlans.ItemPlan)
					Runtime2.ValueConverter.ovy(
						Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ItemPlan"));
			}
			set 
			{
				// Writes into the same ItemPlan field that the getter reads.
				Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ItemPlan"), value);
			}
		}

		private static readonly FieldNames.FieldName ItemPlanColumn = new FieldNames.FieldName("ItemPlan");

		#endregion

        /// <summary>
        /// Изменение мероприятия - Установка значений по умолчанию
        /// </summary>

        protected override void InitializeDefaults()
		{
			// Defaults are set in three steps, in this order: a call on this row, then phl with
			// values taken from this row and from atk.ona(), then pwf with a value from this row
			// and decimal.Zero. The zero is the only literal default here, and the other arguments
			// come from runtime calls.
			Runtime2.ata.oly(this);

			Runtime2.fb03b050487941fcae2fb3e00c7ecbf3.phl(
				Runtime2.bdf.b2c234b24f65458eb7a02531469c0e1d(this), Runtime2.atk.ona());

			Runtime2.bdg.pwf(
				Runtime2.f1d5276233324942a2e3654297385c1b.cbcd48269a904b5da4af43c72cb87e3f(this), decimal.Zero);
		}
		

		#region Methods of Access By Primary Key
		
		public static ItemPlanModification Fetch(
			bool flag = true, Domain.Session session = null)
		{
			// A null session selects EntityFactory with the table name and flag, and the flag
			// defaults to true; otherwise EntityLoader is also given the session.
			return
				session == null ?
					(ItemPlanModification)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1(
						"IXRARIX.ITEM_PLAN_MODIFICATION", flag) :
					(ItemPlanModification)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(
						session, "IXRARIX.ITEM_PLAN_MODIFICATION", flag);
		}

		public static ItemPlanModification FetchByKey(
			object key, Domain.Session session = null)
		{
			// Uses the same session split, keyed by key: EntityCreator.osz without a session and
			// EntityFinder with one.
			return
				session == null ?
					(ItemPlanModification)Runtime2.EntityCreator.osz("IXRARIX.ITEM_PLAN_MODIFICATION", key) :
					(ItemPlanModification)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(
						session, "IXRARIX.ITEM_PLAN_MODIFICATION", key);
		}

		
		#endregion
		
	}
}
