namespace SchetSluchDest {

	using global::System;
	using global::Billing.OmsCases;
	using global::Common.Data;
	using global::Data2;
	using global::Dictionaries.Destinations;
	using global::Domain;
	using global::EntityModels;
	using global::FieldNames;
	using global::Runtime2;
	using global::Types;

	/// <summary>
	/// IXRARIX.SCHET_SLUCH_DEST
	/// </summary>
	[Serializable]
	public class SchetSluchDest2 : PersistentObjectBase {

		/// <summary>
		/// These names must match the literals used in the accessors below, for example
		/// "OmsSchetSluch", or lookups by field name and by accessor will disagree.
		/// </summary>
		public static readonly FieldName SchetSluchDestIdField;
		public static readonly FieldName OmsSchetSluchField;
		public static readonly FieldName DestinationTypeField;

		/// <summary>
		/// SCHET_SLUCH_DEST default constructor
		/// </summary>
		public SchetSluchDest2() : base("IXRARIX.SCHET_SLUCH_DEST") {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST with the specified DataName
		/// </summary>
		/// <param name="DataName"></param>
		protected SchetSluchDest2(string DataName) : base(DataName) {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST with the specified object
		/// </summary>
		/// <param name="od">object definition</param>
		/// <param name="apartment">session</param>
		/// <param name="pkValue">primary key value</param>
		protected SchetSluchDest2(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST with the specified context
		/// </summary>
		/// <param name="info">The context in which the data to create the instance object</param>
		/// <param name="context">The source (see StreamingContext) for this serialization.</param>
		protected SchetSluchDest2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}

		/// <summary>
		/// Returns a new instance of the SCHET_SLUCH_DEST class
		/// </summary>
		/// <param name="f">object definition</param>
		/// <param name="s">session</param>
		/// <param name="pkValue">primary key value</param>
		/// <returns>a new instance of the SCHET_SLUCH_DEST class</returns>
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, object pkValue) {
			// Each loaded row is built as this class from the definition, session and key, without
			// changes.
			return new SchetSluchDest2(f, s, pkValue);
		}

		/// <summary>
		/// Returns a new instance with the same data name
		/// </summary>
		/// <returns>a new instance of SCHET_SLUCH_DEST</returns>
		protected override EntityInstance CloneEntity() {
			// The new instance shares only the data name. No field values or session are carried
			// over.
			return new SchetSluchDest2(EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// Поле: SchetSluchDestID
		/// </summary>
		public IdValue GetSchetSluchDestId() {
			// The identifier is read-only here. It has a getter but no setter.
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchDestID");
		}

		/// <summary>
		/// Поле: OmsSchetSluch
		/// </summary>
		public OmsCase GetOmsSchetSluch() {
			return (OmsCase)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OmsSchetSluch"));
		}

		/// <summary>
		/// Поле: OmsSchetSluch
		/// </summary>
		public void SetOmsSchetSluch(OmsCase value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OmsSchetSluch"), value);
		}

		/// <summary>
		/// Поле: DestinationType
		/// </summary>
		public DestinationType GetDestinationType() {
			// The stored reference is converted and then cast to DestinationType, and the cast
			// throws if the type differs.
			return (DestinationType)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DestinationType"));
		}

		/// <summary>
		/// Поле: DestinationType
		/// </summary>
		public void SetDestinationType(DestinationType value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DestinationType"), value);
		}

		/// <summary>
		/// A null session sends creation through EntityFactory, and any other session sends it
		/// through EntityLoader. The name says find, but the call creates a new entity.
		/// </summary>
		public static SchetSluchDest2 FindSchetSluchDest(bool needCache = true, Session s = null) {

			if(s == null) {
				// The table name literal is repeated in the constructor and both factory methods,
				// and every copy must change together.
				return (SchetSluchDest2) EntityFactory.Create("IXRARIX.SCHET_SLUCH_DEST", needCache);
			}
			return (SchetSluchDest2)EntityLoader.Create(s, "IXRARIX.SCHET_SLUCH_DEST", needCache);
		}

		/// <summary>
		/// Loading by key takes one of two paths: EntityCreator when there is no session, and
		/// EntityFinder within the given session.
		/// </summary>
		public static SchetSluchDest2 FindSchetSluchDestByKey(object pkValue, Session s = null) {

			if(s == null) {
				return (SchetSluchDest2) EntityCreator.Load("IXRARIX.SCHET_SLUCH_DEST", pkValue);
			}
			return (SchetSluchDest2)EntityFinder.Load(s, "IXRARIX.SCHET_SLUCH_DEST", pkValue);
		}

		/// <summary>
		/// The public field names are set once, before any static member or instance is used.
		/// </summary>
		static SchetSluchDest2() {
			SchetSluchDestIdField = new FieldName("SchetSluchDestID");
			OmsSchetSluchField = new FieldName("OmsSchetSluch");
			DestinationTypeField = new FieldName("DestinationType");
		}
	}
}
