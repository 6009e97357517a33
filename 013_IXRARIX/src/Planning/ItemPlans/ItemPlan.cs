/*
 * Maps one ITEM_PLAN row to an object with a read-only id, a read-only recalculation flag and a
 * read-write PlanClassification reference. Each accessor reads its field through FieldAccessor by
 * a literal column name, and the reference also passes through ValueConverter.ovy before the cast.
 * Fetch and FetchByKey choose a session-free or a session-bound runtime call depending on whether
 * a session is given.
 */
namespace Planning.ItemPlans
{
	#region Using directives
	
using System;
using System.Runtime.Serialization;

using FieldNames;

	#endregion
	
	
	
	/// <summary>
	/// Строка таблицы "Планируемые значения мероприятий"
	///	(ITEM_PLAN)
	/// </summary>
	[Serializable]
	public class ItemPlan : Common.Data.PersistentObjectBase
	{
		
		#region Constructors
		
		/// <summary>
		/// Creates a new row bound to the IXRARIX.ITEM_PLAN table; Fetch and FetchByKey use the
		/// same name and must change with it.
		/// </summary>
		public ItemPlan() : 
				base("IXRARIX.ITEM_PLAN")
		{
		}
		
		protected ItemPlan(string DataName) : 
				base(DataName)
		{
		}
		
		protected ItemPlan(
			Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}
		
		protected ItemPlan(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
		
		#endregion

		#region Methods of Access to Properties of the Class "Data row"

		protected override EntityModels.EntityInstance CreateInstance(
			Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
		{
			return new ItemPlan(definition, session, pkValue);
		}

		protected override EntityModels.EntityInstance  CreateCopy()
		{
			// The value from EntityHelper.osj binds to the data-name constructor, which is the
			// only one-argument overload.
			return new ItemPlan(Runtime2.EntityHelper.osj(this));
		}

		/// <summary>
		/// Идентификатор
		/// </summary>
		public Types.IdValue ItemPlanId
		{
			get 
			{
				return (Types.IdValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ItemPlanID"));
			}
		}

		private static readonly FieldNames.FieldName ItemPlanIdColumn = new FieldNames.FieldName("ItemPlanID");

		/// <summary>
		/// Требует пересчета
		/// </summary>
		public __n3bc8671d28339bdca1440b46.FlagValue NeedsValuesUpdate
		{
			get 
			{
				// The property is named NeedsValuesUpdate but the column is NeedValuesUpdate,
				// without the s, as in NeedsValuesUpdateColumn. There is no setter.
				return (__n3bc8671d28339bdca1440b46.FlagValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NeedValuesUpdate"));
			}
		}

		private static readonly FieldNames.FieldName NeedsValuesUpdateColumn = new FieldNames.FieldName("NeedValuesUpdate");

		/// <summary>
		/// Классификация
		/// Классификация
		/// </summary>
		public Planning.Classifications.PlanClassification PlanClassification
		{
			get 
			{
				// The column read is PlanClassificationNoFk, not PlanClassification, and ItemFact
				// reads the same column name for its classification. A non-null result of another
				// type makes the cast throw.
				return (Planning.Classifications.PlanClassification)Runtime2.ValueConverter.ovy(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PlanClassificationNoFk"));
			}
			set 
			{
				Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PlanClassificationNoFk"), value);
			}
		}

		private static readonly FieldNames.FieldName PlanClassificationColumn = new FieldNames.FieldName("PlanClassificationNoFk");

		/// <summary>
		/// Names the ItemFact column, which is the same literal PlanClassification uses for its
		/// ItemFact reference.
		/// </summary>
		private static readonly FieldNames.FieldName ItemFactColumn = new FieldNames.FieldName("ItemFact");

		#endregion

		#region Methods of Access By Primary Key
		
		public static ItemPlan Fetch(
			bool flag = true, Domain.Session session = null)
		{
			return
				session == null ?
					(ItemPlan)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1(
						"IXRARIX.ITEM_PLAN", flag) :
					(ItemPlan)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(
						session, "IXRARIX.ITEM_PLAN", flag);
		}

		public static ItemPlan FetchByKey(
			object key, Domain.Session session = null)
		{
			// Without a session, EntityCreator.osz gets the table name and key; with one,
			// EntityFinder also gets the session. The cast throws if a non-null result has another
			// type.
			return
				session == null ?
					(ItemPlan)Runtime2.EntityCreator.osz("IXRARIX.ITEM_PLAN", key) :
					(ItemPlan)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(
						session, "IXRARIX.ITEM_PLAN", key);
		}

		
		#endregion
		
	}
}
