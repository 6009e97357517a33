/*
 * Maps the IES.HANDLING_REASON record onto a typed entity whose Code, Name, RegionalCode,
 * DateSince and DateAfter fields are read by name from its field set; Handling.Reason returns
 * instances of it. LoadByKey and LoadOrNew fetch or create instances with or without a session,
 * and InitializeAssociations hands association setup to HandlingReasonInitializer.
 */
namespace HandlingReasons
{
	[global::System.Serializable]
	public partial class HandlingReason : global::Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Binds new instances to the IES.HANDLING_REASON data name used by both static loaders.
		/// </summary>
		public HandlingReason()
			: base("IES.HANDLING_REASON")
		{
		}
		
		protected HandlingReason(string DataName)
			: base(DataName)
		{}

		protected HandlingReason(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue)
			: base(od, apartment, pkValue)
		{}

		protected HandlingReason(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{}

		protected override global::EntityModels.EntityInstance CreateInstance(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue)
		{
			return new global::HandlingReasons.HandlingReason( od, apartment, pkValue);
		}
		/// <summary>
		/// The copy carries only the data name and is built through the protected DataName
		/// constructor.
		/// </summary>
		protected override global::EntityModels.EntityInstance CreateCopy()
		{
			return new global::HandlingReasons.HandlingReason( global::Runtime2.EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// Get-only accessors that return the field objects themselves, looked up by the same
		/// strings the static constructor turns into keys.
		/// </summary>
		public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue Code
		{
			get
			{
				return (global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)(object)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "Code");
			}
		}
		public global::__ne48c0643124cfecc19c98cff.TextValue Name
		{
			get
			{
				return (global::__ne48c0643124cfecc19c98cff.TextValue)(object)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "Name");
			}
		}
		public global::__ne48c0643124cfecc19c98cff.TextValue RegionalCode
		{
			get
			{
				return (global::__ne48c0643124cfecc19c98cff.TextValue)(object)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "RegionalCode");
			}
		}
		public global::b48ed280d5714673a5a2285833469aac.DateValue DateSince
		{
			get
			{
				return (global::b48ed280d5714673a5a2285833469aac.DateValue)(object)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "DateSince");
			}
		}
		public global::b48ed280d5714673a5a2285833469aac.DateValue DateAfter
		{
			get
			{
				return (global::b48ed280d5714673a5a2285833469aac.DateValue)(object)global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "DateAfter");
			}
		}

		// Static methods
		public static global::HandlingReasons.HandlingReason LoadByKey(object f, global::Domain.Session s = null)
		{
			// A null session goes to EntityCreator.GetByKey, otherwise EntityFinder.GetByKey
			// receives the session; the key is passed unchanged.
			if (s == null)
			{
				return (global::HandlingReasons.HandlingReason)(object)global::Runtime2.EntityCreator.GetByKey("IES.HANDLING_REASON", f);
			}
			return (global::HandlingReasons.HandlingReason)(object)global::Runtime2.EntityFinder.GetByKey(s, "IES.HANDLING_REASON", f);
		}

		#region Initialization
		/// <summary>
		/// Key strings must stay equal to those in the property getters for both to name the same
		/// field.
		/// </summary>
		static HandlingReason()
		{
			CodeKey = new global::FieldNames.FieldName("Code");
			NameKey = new global::FieldNames.FieldName("Name");
			RegionalCodeKey = new global::FieldNames.FieldName("RegionalCode");
			DateSinceKey = new global::FieldNames.FieldName("DateSince");
			DateAfterKey = new global::FieldNames.FieldName("DateAfter");
		}
		#endregion

		protected override void InitializeAssociations()
		{
			// All association setup for this entity is delegated to HandlingReasonInitializer.
			global::Runtime2.HandlingReasonInitializer.Initialize(this);
		}
		public static global::HandlingReasons.HandlingReason LoadOrNew(bool f = true, global::Domain.Session s = null)
		{
			// Mirrors Handling.LoadOrNew: EntityFactory without a session, EntityLoader with one,
			// the flag f passed through.
			if (s == null)
			{
				return (global::HandlingReasons.HandlingReason)(object)global::Runtime2.EntityFactory.Create("IES.HANDLING_REASON", f);
			}
			return (global::HandlingReasons.HandlingReason)(object)global::Runtime2.EntityLoader.Create(s, "IES.HANDLING_REASON", f);
		}

	}
}
