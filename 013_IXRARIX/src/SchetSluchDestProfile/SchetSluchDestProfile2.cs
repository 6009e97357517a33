namespace SchetSluchDestProfile {

	using global::System;
	using global::Billing.OmsCases;
	using global::Common.Data;
	using global::Data2;
	using global::Domain;
	using global::EntityModels;
	using global::FieldNames;
	using global::Profiles;
	using global::Runtime2;
	using global::Types;

	/// <summary>
	/// IXRARIX.SCHET_SLUCH_DEST_PROFILE
	/// </summary>
	[Serializable]
	public class SchetSluchDestProfile2 : PersistentObjectBase {

		/// <summary>
		/// Each name equals the literal its accessor uses, and the two must be changed together.
		/// </summary>
		public static readonly FieldName SchetSluchDestProfileIdField;
		public static readonly FieldName OmsSchetSluchField;
		public static readonly FieldName V002ProfileField;

		/// <summary>
		/// SCHET_SLUCH_DEST_PROFILE default constructor
		/// </summary>
		public SchetSluchDestProfile2() : base("IXRARIX.SCHET_SLUCH_DEST_PROFILE") {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST_PROFILE with the specified DataName
		/// </summary>
		/// <param name="DataName"></param>
		protected SchetSluchDestProfile2(string DataName) : base(DataName) {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST_PROFILE with the specified object
		/// </summary>
		/// <param name="od">object definition</param>
		/// <param name="apartment">session</param>
		/// <param name="pkValue">primary key value</param>
		protected SchetSluchDestProfile2(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST_PROFILE with the specified context
		/// </summary>
		/// <param name="info">The context in which the data to create the instance object</param>
		/// <param name="context">The source (see StreamingContext) for this serialization.</param>
		protected SchetSluchDestProfile2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}

		/// <summary>
		/// Returns a new instance of the SCHET_SLUCH_DEST_PROFILE class
		/// </summary>
		/// <param name="f">object definition</param>
		/// <param name="s">session</param>
		/// <param name="pkValue">primary key value</param>
		/// <returns>a new instance of the SCHET_SLUCH_DEST_PROFILE class</returns>
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, object pkValue) {
			// Rows of this table materialise as this class, with the definition, session and key
			// passed through as given.
			return new SchetSluchDestProfile2(f, s, pkValue);
		}

		/// <summary>
		/// Returns a new instance with the same data name
		/// </summary>
		/// <returns>a new instance of SCHET_SLUCH_DEST_PROFILE</returns>
		protected override EntityInstance CloneEntity() {
			// The clone carries only the data name, with no fields and no session.
			return new SchetSluchDestProfile2(EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// Поле: SchetSluchDestProfileID
		/// </summary>
		public IdValue GetSchetSluchDestProfileId() {
			// The key is exposed read-only as IdValue.
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchDestProfileID");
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
		/// Поле: V002Profile
		/// </summary>
		public Profile GetV002Profile() {
			// The profile reference is converted and cast to Profile, and an unexpected type makes
			// the cast throw.
			return (Profile)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "V002Profile"));
		}

		/// <summary>
		/// Поле: V002Profile
		/// </summary>
		public void SetV002Profile(Profile value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "V002Profile"), value);
		}

		/// <summary>
		/// The session decides the path: EntityFactory when it is null, EntityLoader otherwise. In
		/// both cases the method creates an entity rather than finding one.
		/// </summary>
		public static SchetSluchDestProfile2 FindSchetSluchDestProfile(bool needCache = true, Session s = null) {

			if(s == null) {
				// The data name literal is shared with the constructor and the key lookup and must
				// stay identical in all three.
				return (SchetSluchDestProfile2) EntityFactory.Create("IXRARIX.SCHET_SLUCH_DEST_PROFILE", needCache);
			}
			return (SchetSluchDestProfile2)EntityLoader.Create(s, "IXRARIX.SCHET_SLUCH_DEST_PROFILE", needCache);
		}

		/// <summary>
		/// Without a session the key goes to EntityCreator, and with one it goes to EntityFinder in
		/// that session.
		/// </summary>
		public static SchetSluchDestProfile2 FindSchetSluchDestProfileByKey(object pkValue, Session s = null) {

			if(s == null) {
				return (SchetSluchDestProfile2)EntityCreator.Load("IXRARIX.SCHET_SLUCH_DEST_PROFILE", pkValue);
			}
			return (SchetSluchDestProfile2)EntityFinder.Load(s, "IXRARIX.SCHET_SLUCH_DEST_PROFILE", pkValue);
		}

		/// <summary>
		/// The static constructor guarantees the field names exist before any static member or
		/// instance is touched.
		/// </summary>
		static SchetSluchDestProfile2() {
			SchetSluchDestProfileIdField = new FieldName("SchetSluchDestProfileID");
			OmsSchetSluchField = new FieldName("OmsSchetSluch");
			V002ProfileField = new FieldName("V002Profile");
		}
	}
}
