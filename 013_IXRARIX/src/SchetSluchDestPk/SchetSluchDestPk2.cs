namespace SchetSluchDestPk {

	using global::System;
	using global::Billing.OmsCases;
	using global::Common.Data;
	using global::Data2;
	using global::Domain;
	using global::EntityModels;
	using global::FieldNames;
	using global::Ixrarix.BedProfiles;
	using global::Runtime2;
	using global::Types;

	/// <summary>
	/// IXRARIX.SCHET_SLUCH_DEST_PK
	/// </summary>
	[Serializable]
	public class SchetSluchDestPk2 : PersistentObjectBase {

		/// <summary>
		/// Each field name must equal the string given to the matching accessor, because the
		/// accessors look fields up by literal, not through these objects.
		/// </summary>
		public static readonly FieldName SchetSluchDestPkIdField;
		public static readonly FieldName OmsSchetSluchField;
		public static readonly FieldName V020BedProfileField;

		/// <summary>
		/// SCHET_SLUCH_DEST_PK default constructor
		/// </summary>
		public SchetSluchDestPk2() : base("IXRARIX.SCHET_SLUCH_DEST_PK") {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST_PK with the specified DataName
		/// </summary>
		/// <param name="DataName"></param>
		protected SchetSluchDestPk2(string DataName) : base(DataName) {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST_PK with the specified object
		/// </summary>
		/// <param name="od">object definition</param>
		/// <param name="apartment">session</param>
		/// <param name="pkValue">primary key value</param>
		protected SchetSluchDestPk2(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST_PK with the specified context
		/// </summary>
		/// <param name="info">The context in which the data to create the instance object</param>
		/// <param name="context">The source (see StreamingContext) for this serialization.</param>
		protected SchetSluchDestPk2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}

		/// <summary>
		/// Returns a new instance of the SCHET_SLUCH_DEST_PK class
		/// </summary>
		/// <param name="f">object definition</param>
		/// <param name="s">session</param>
		/// <param name="pkValue">primary key value</param>
		/// <returns>a new instance of the SCHET_SLUCH_DEST_PK class</returns>
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, object pkValue) {
			// The framework builds a row of this table as this class, passing the definition,
			// session and key through.
			return new SchetSluchDestPk2(f, s, pkValue);
		}

		/// <summary>
		/// Returns a new instance with the same data name
		/// </summary>
		/// <returns>a new instance of SCHET_SLUCH_DEST_PK</returns>
		protected override EntityInstance CloneEntity() {
			// The clone keeps only the data name and starts with none of this instance's field
			// values.
			return new SchetSluchDestPk2(EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// Поле: SchetSluchDestPkID
		/// </summary>
		public IdValue GetSchetSluchDestPkId() {
			// The key field is exposed as IdValue with no setter.
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchDestPkID");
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
		/// Поле: V020BedProfile
		/// </summary>
		public BedProfile GetBedProfile() {
			// The accessor names drop the V020 prefix, but the stored field is still
			// "V020BedProfile". Any rename must keep the literal.
			return (BedProfile)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "V020BedProfile"));
		}

		/// <summary>
		/// Поле: V020BedProfile
		/// </summary>
		public void SetBedProfile(BedProfile value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "V020BedProfile"), value);
		}

		/// <summary>
		/// A null session creates through EntityFactory, and otherwise the entity is created in the
		/// given session through EntityLoader. needCache is forwarded either way.
		/// </summary>
		public static SchetSluchDestPk2 FindSchetSluchDestPk(bool needCache = true, Session s = null) {

			if(s == null) {
				return (SchetSluchDestPk2) EntityFactory.Create("IXRARIX.SCHET_SLUCH_DEST_PK", needCache);
			}
			return (SchetSluchDestPk2)EntityLoader.Create(s, "IXRARIX.SCHET_SLUCH_DEST_PK", needCache);
		}

		/// <summary>
		/// The two load paths depend on whether a session is given. The cast fails if the key
		/// resolves to an entity of another type.
		/// </summary>
		public static SchetSluchDestPk2 FindSchetSluchDestPkByKey(object pkValue, Session s = null) {

			if(s == null) {
				return (SchetSluchDestPk2) EntityCreator.Load("IXRARIX.SCHET_SLUCH_DEST_PK", pkValue);
			}
			return (SchetSluchDestPk2)EntityFinder.Load(s, "IXRARIX.SCHET_SLUCH_DEST_PK", pkValue);
		}

		/// <summary>
		/// These names are filled by the static constructor before the first use of the type.
		/// </summary>
		static SchetSluchDestPk2() {
			SchetSluchDestPkIdField = new FieldName("SchetSluchDestPkID");
			OmsSchetSluchField = new FieldName("OmsSchetSluch");
			V020BedProfileField = new FieldName("V020BedProfile");
		}
	}
}
