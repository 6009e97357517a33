/*
 * Maps one PLAN_CLASSIFICATION row to an object with a read-only id and read-write ItemPlan and
 * ItemFact references. Every accessor fetches its field through FieldAccessor on
 * EntityAccess.phc(this) by a literal column name, and reference reads also pass through
 * ValueConverter.ovy before the cast. The static Fetch and FetchByKey methods pick a session-free
 * or a session-bound runtime call depending on whether a session is given.
 */
namespace Planning.Classifications
{
	#region Using directives
	
using System;
using System.Runtime.Serialization;

using FieldNames;

	#endregion
	
	
	
	/// <summary>
	/// Строка таблицы "Классификации плановых данных"
	///	(PLAN_CLASSIFICATION)
	/// </summary>
	[Serializable]
	public class PlanClassification : Common.Data.PersistentObjectBase
	{
		
		#region Constructors
		
		/// <summary>
		/// Creates a new row bound to the IXRARIX.PLAN_CLASSIFICATION table; Fetch and FetchByKey
		/// use the same name and must change with it.
		/// </summary>
		public PlanClassification() : 
				base("IXRARIX.PLAN_CLASSIFICATION")
		{
		}
		
		protected PlanClassification(string DataName) : 
				base(DataName)
		{
		}
		
		protected PlanClassification(
			Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}
		
		protected PlanClassification(SerializationInfo info, StreamingContext context) : 
				base(info, context)
		{
		}
		
		#endregion

		#region Methods of Access to Properties of the Class "Data row"

		/// <summary>
		/// Factory hook: anything the base builds through it is a PlanClassification, so it carries
		/// the typed accessors below.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(
			Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
		{
			return new PlanClassification(definition, session, pkValue);
		}

		protected override EntityModels.EntityInstance  CreateCopy()
		{
			// The data-name constructor is the only one-argument overload, so the value from
			// EntityHelper.osj goes there and nothing else is set on the copy.
			return new PlanClassification(Runtime2.EntityHelper.osj(this));
		}

		/// <summary>
		/// Идентификатор
		/// </summary>
		public Types.IdValue PlanClassificationId
		{
			get 
			{
				// There is no setter, so the id cannot be assigned through this class, and this
				// literal must match PlanClassificationIdColumn.
				return (Types.IdValue)(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PlanClassificationID"));
			}
		}

		private static readonly FieldNames.FieldName PlanClassificationIdColumn = new FieldNames.FieldName("PlanClassificationID");

		/// <summary>
		/// Ссылка на мероприятие
		/// Классификация
		/// </summary>
		public Planning.ItemPlans.ItemPlan ItemPlan
		{
			get
			{
				// If ovy returns an object that is not an ItemPlan, the cast throws
				// InvalidCastException, while a null result passes the cast and is returned as
				// null.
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

		/// <summary>
		/// Факт
		/// Классификация
		/// </summary>
		public Planning.Items.ItemFact ItemFact
		{
			get
			{
				return (Planning.Items.ItemFact)
					Runtime2.ValueConverter.ovy(
						Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ItemFact"));
			}
			set 
			{
				Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(
					Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ItemFact"), value);
			}
		}

		private static readonly FieldNames.FieldName ItemFactColumn = new FieldNames.FieldName("ItemFact");

		#endregion

		/// <summary>
		/// EntityInitializer.pue runs first with all four arguments, and then three EntityInstance
		/// members are registered on the same context, Editable first, one call each.
		/// </summary>
		public override void Configure(
			b4ac912222a4416694ef1c75f5b893d7.ChangeContext context,
			EntityModels.EntityInstance instance,
			string memberName,
			__nf7fa79d3bf5a67ea5ddccfd0.ChangeInfo changeInfo)
		{
			Runtime2.EntityInitializer.pue(this, context, instance, memberName, changeInfo);

			Runtime2.FieldRegistry.a402420c74e5401e944508eedaade557(
				context, EntityModels.EntityInstance.Editable);

			Runtime2.FieldRegistry.a402420c74e5401e944508eedaade557(
				context, EntityModels.EntityInstance.bb0042181c9a4a57bd3a4fa0b6007321);

			Runtime2.FieldRegistry.a402420c74e5401e944508eedaade557(
				context, EntityModels.EntityInstance.__n2b9a446e48159c0258c1cd2f);
		}
		
		#region Methods of Access By Primary Key
		
		public static PlanClassification Fetch(
			bool flag = true, Domain.Session session = null)
		{
			// A null session selects EntityFactory with the table name and flag, and the flag
			// defaults to true; otherwise EntityLoader is also given the session.
			return
				session == null ?
					(PlanClassification)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1(
						"IXRARIX.PLAN_CLASSIFICATION", flag) :
					(PlanClassification)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(
						session, "IXRARIX.PLAN_CLASSIFICATION", flag);
		}

		public static PlanClassification FetchByKey(
			object key, Domain.Session session = null)
		{
			return
				session == null ?
					(PlanClassification)Runtime2.EntityCreator.osz("IXRARIX.PLAN_CLASSIFICATION", key) :
					(PlanClassification)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(
						session, "IXRARIX.PLAN_CLASSIFICATION", key);
		}

		
		#endregion
		
	}
}
