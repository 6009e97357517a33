namespace SchetSluchCons {

	using global::System;
	using global::Common.Data;
	using global::Data2;
	using global::DataTypes;
	using global::Domain;
	using global::EntityModels;
	using global::FieldNames;
	using global::Insurance.Claims;
	using global::OnkConsultations;
	using global::Runtime2;
	using global::Types;

	/// <summary>
	/// IXRARIX.SCHET_SLUCH_CONS
	/// </summary>
	[Serializable]
	public class SchetSluchCons2 : PersistentObjectBase {

		/// <summary>
		/// Each static field name matches the string literal its accessor passes to the field
		/// lookup, so a rename must change both places or the accessor and the field name will
		/// drift apart.
		/// </summary>
		public static readonly FieldName SchetSluchConsIdField;
		public static readonly FieldName DtConsField;
		public static readonly FieldName N019OnkConsField;
		public static readonly FieldName SchetSluchField;

		/// <summary>
		/// SCHET_SLUCH_CONS default constructor
		/// </summary>
		public SchetSluchCons2() : base("IXRARIX.SCHET_SLUCH_CONS") {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_CONS with the specified DataName
		/// </summary>
		/// <param name="DataName"></param>
		protected SchetSluchCons2(string DataName) : base(DataName) {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_CONS with the specified object
		/// </summary>
		/// <param name="od">object definition</param>
		/// <param name="apartment">session</param>
		/// <param name="pkValue">primary key value</param>
		protected SchetSluchCons2(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_CONS with the specified context
		/// </summary>
		/// <param name="info">The context in which the data to create the instance object</param>
		/// <param name="context">The source (see StreamingContext) for this serialization.</param>
		protected SchetSluchCons2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}

		/// <summary>
		/// Returns a new instance of the SCHET_SLUCH_CONS class
		/// </summary>
		/// <param name="f">object definition</param>
		/// <param name="s">session</param>
		/// <param name="pkValue">primary key value</param>
		/// <returns>a new instance of the SCHET_SLUCH_CONS class</returns>
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, object pkValue) {
			// The framework calls this to build the concrete type for a loaded row, so the object
			// definition, session and key are handed through unchanged.
			return new SchetSluchCons2(f, s, pkValue);
		}

		/// <summary>
		/// Returns a new instance with the same data name
		/// </summary>
		/// <returns>a new instance of SCHET_SLUCH_CONS</returns>
		protected override EntityInstance CloneEntity() {
			// The clone is only bound to the same data name; it gets no session, key or field
			// values from this instance.
			return new SchetSluchCons2(EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// Поле: SchetSluchConsID
		/// </summary>
		public IdValue GetSchetSluchConsId() {
			// The key is read as a raw IdValue, and there is no setter, so callers cannot assign
			// it through this class.
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchConsID");
		}

		/// <summary>
		/// Поле: DT_CONS
		/// </summary>
		public DateValue GetDtCons() {
			// The date is also returned as a raw DateValue with no setter, unlike the reference
			// fields, which go through the converter.
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DT_CONS");
		}

		/// <summary>
		/// Поле: N019OnkCons
		/// </summary>
		public OnkConsultation GetOnkCons() {
			// The cast throws if the stored reference converts to some other type.
			return (OnkConsultation)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "N019OnkCons"));
		}

		/// <summary>
		/// Поле: N019OnkCons
		/// </summary>
		public void SetOnkCons(OnkConsultation value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "N019OnkCons"), value);
		}

		/// <summary>
		/// Поле: SchetSluch
		/// </summary>
		public AccountCase GetSchetSluch() {
			return (AccountCase)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"));
		}

		/// <summary>
		/// Поле: SchetSluch
		/// </summary>
		public void SetSchetSluch(AccountCase value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
		}

		/// <summary>
		/// With no session the call goes to EntityFactory, and with one it goes to EntityLoader.
		/// Despite the name, both create an entity and do not search. needCache is passed through
		/// in both cases.
		/// </summary>
		public static SchetSluchCons2 FindSchetSluchCons(bool needCache = true, Session s = null) {

			if(s == null) {
				// The data name here must stay identical to the one in the default constructor and
				// the key lookup.
				return (SchetSluchCons2) EntityFactory.Create("IXRARIX.SCHET_SLUCH_CONS", needCache);
			}
			return (SchetSluchCons2)EntityLoader.Create(s, "IXRARIX.SCHET_SLUCH_CONS", needCache);
		}

		/// <summary>
		/// With no session the key is loaded through EntityCreator, otherwise through EntityFinder
		/// in that session. The cast throws if the result is some other type.
		/// </summary>
		public static SchetSluchCons2 FindSchetSluchConsByKey(object pkValue, Session s = null) {

			if(s == null) {
				return (SchetSluchCons2) EntityCreator.Load("IXRARIX.SCHET_SLUCH_CONS", pkValue);
			}
			return (SchetSluchCons2)EntityFinder.Load(s, "IXRARIX.SCHET_SLUCH_CONS", pkValue);
		}

		/// <summary>
		/// The static constructor runs before the first use of the class, so the public field names
		/// are never read while still null.
		/// </summary>
		static SchetSluchCons2() {
			SchetSluchConsIdField = new FieldName("SchetSluchConsID");
			DtConsField = new FieldName("DT_CONS");
			N019OnkConsField = new FieldName("N019OnkCons");
			SchetSluchField = new FieldName("SchetSluch");
		}
	}
}
