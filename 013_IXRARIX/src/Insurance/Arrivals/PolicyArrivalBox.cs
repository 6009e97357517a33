/*
 * Wraps one persisted "IES.POLICY_ARRIVAL_BOX" record in a typed entity. Each getter fetches a
 * named field from the entity's field set through Runtime2.FieldAccessor and casts it to its value
 * type. The static FieldName members repeat those field names for callers. Find and FindByKey
 * return instances. Without a session they go through the factory or creator; with one they go
 * through the loader or finder. The framework calls CreateEntity and CreateCopy to build instances
 * of this exact type.
 */
using System;
#pragma warning disable

namespace Insurance.Arrivals
{
	// Объект "Коробка поступления бланков полиса"
	[Serializable]
	public class PolicyArrivalBox : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds a new instance to the data name "IES.POLICY_ARRIVAL_BOX". Find and FindByKey use
		/// the same literal, so all three must be changed together.
		/// </summary>
		public  PolicyArrivalBox() : 
				base("IES.POLICY_ARRIVAL_BOX")
		{
		}
		
		protected  PolicyArrivalBox(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Only CreateEntity calls this, to wrap an existing definition, session and primary key.
		/// </summary>
		protected  PolicyArrivalBox(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
				: base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Deserialization path; it hands the serialization data straight to the base class.
		/// </summary>
		protected  PolicyArrivalBox
    (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		#region Автогенерированный код

		#region Конструкторы

		// Returns an uninitialized instance
		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
		{
			return new PolicyArrivalBox(definition, session, primaryKey);
		}

		// Returns initialized instance
		protected override EntityModels.EntityInstance CreateCopy()
		{
			// The copy takes this instance's own data name rather than the fixed literal, so it
			// keeps whatever name the source carries.
			return new PolicyArrivalBox(Runtime2.EntityHelper.GetDataName(this));
		}

		#endregion

		#region Attributes

		#region Integer
		#region Identifier

		#region Get

		// PolicyArrivalBoxID
		public Types.IdValue PolicyArrivalBoxId()
		{
			// The explicit cast throws InvalidCastException if the stored field object is not an
			// IdValue. The string must match PolicyArrivalBoxIdField.
			return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PolicyArrivalBoxID")));
		}

		#endregion

		#endregion

		#endregion

		#region Date
		#region Time

		#region Get

		// ArrivalDate
		public DateValues.DateValue ArrivalDate()
		{
			return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ArrivalDate")));
		}

		#endregion

		#endregion

		#endregion

		#region String
		#region Text

		#region Get

		// ArrivalDescription
		public TextValues.TextValue ArrivalDescription()
		{
			return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ArrivalDescription")));
		}

		// Number
		public TextValues.TextValue Number()
		{
			return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number")));
		}

		#endregion

		#endregion

		#endregion

		#region Refs

		#region Get

		// PolicyBlanks
		public EntityCollections.EntityCollection PolicyBlanks()
		{
			// Only a getter is provided for the blanks collection. PolicyBlank.SetArrivalBox
			// writes the link from the blank's side.
			return ((EntityCollections.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PolicyBlanks")));
		}

		#endregion

		#endregion

		#endregion
		#region Сущности

		#region Открыть

		/// <summary>
		/// With a null session, EntityFactory creates a standalone entity. Otherwise EntityLoader
		/// loads it inside the given session. The initialize flag is passed through unchanged on
		/// both paths.
		/// </summary>
		public static PolicyArrivalBox Find(bool initialize = true, Domain.Session session = null)
		{
			if (session == null)
				return (PolicyArrivalBox)Runtime2.EntityFactory.Create("IES.POLICY_ARRIVAL_BOX", initialize);
			return (PolicyArrivalBox)Runtime2.EntityLoader.Load(session, "IES.POLICY_ARRIVAL_BOX", initialize);
		}

		// Открывает сущность с заданным идентификатором, PolicyArrivalBoxID
		public static PolicyArrivalBox FindByKey(object key, Domain.Session session = null)
		{
			// Opens the record whose PolicyArrivalBoxID equals key, using the creator when there
			// is no session and the session's finder otherwise.
			if (session == null)
				return (PolicyArrivalBox)Runtime2.EntityCreator.Open("IES.POLICY_ARRIVAL_BOX", key);
			return (PolicyArrivalBox)Runtime2.EntityFinder.Find(session, "IES.POLICY_ARRIVAL_BOX", key);
		}

		#endregion

		#region Hook methods


		#endregion
		
		#region Deprecated



		#endregion
		#endregion
		#region Static

		/// <summary>
		/// These names must match the string literals used in the getters above.
		/// </summary>
		public static readonly FieldNames.FieldName PolicyArrivalBoxIdField = new FieldNames.FieldName("PolicyArrivalBoxID");
		public static readonly FieldNames.FieldName ArrivalDateField = new FieldNames.FieldName("ArrivalDate");
		public static readonly FieldNames.FieldName ArrivalDescriptionField = new FieldNames.FieldName("ArrivalDescription");
		public static readonly FieldNames.FieldName NumberField = new FieldNames.FieldName("Number");
		public static readonly FieldNames.FieldName PolicyBlanksField = new FieldNames.FieldName("PolicyBlanks");
		#endregion
		#endregion
	}
}
#pragma warning restore
