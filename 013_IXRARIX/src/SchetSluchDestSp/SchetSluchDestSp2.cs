namespace SchetSluchDestSp {

	using global::System;
	using global::App.Specialties;
	using global::Billing.OmsCases;
	using global::Common.Data;
	using global::Data2;
	using global::Domain;
	using global::EntityModels;
	using global::FieldNames;
	using global::Runtime2;
	using global::Types;

	/// <summary>
	/// IXRARIX.SCHET_SLUCH_DEST_SP
	/// </summary>
	[Serializable]
	public class SchetSluchDestSp2 : PersistentObjectBase {

		/// <summary>
		/// These names must match the accessor literals, such as "V015Medspec", exactly, including
		/// case.
		/// </summary>
		public static readonly FieldName SchetSluchDestSpIdField;
		public static readonly FieldName OmsSchetSluchField;
		public static readonly FieldName V015MedspecField;

		/// <summary>
		/// SCHET_SLUCH_DEST_SP default constructor
		/// </summary>
		public SchetSluchDestSp2() : base("IXRARIX.SCHET_SLUCH_DEST_SP") {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST_SP with the specified DataName
		/// </summary>
		/// <param name="DataName"></param>
		protected SchetSluchDestSp2(string DataName) : base(DataName) {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST_SP with the specified object
		/// </summary>
		/// <param name="od">object definition</param>
		/// <param name="apartment">session</param>
		/// <param name="pkValue">primary key value</param>
		protected SchetSluchDestSp2(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {
		}

		/// <summary>
		/// Create an instance of SCHET_SLUCH_DEST_SP with the specified context
		/// </summary>
		/// <param name="info">The context in which the data to create the instance object</param>
		/// <param name="context">The source (see StreamingContext) for this serialization.</param>
		protected SchetSluchDestSp2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}

		/// <summary>
		/// Returns a new instance of the SCHET_SLUCH_DEST_SP class
		/// </summary>
		/// <param name="f">object definition</param>
		/// <param name="s">session</param>
		/// <param name="pkValue">primary key value</param>
		/// <returns>a new instance of the SCHET_SLUCH_DEST_SP class</returns>
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, object pkValue) {
			// Loaded rows of this table are built as this class, with the definition, session and
			// key passed through.
			return new SchetSluchDestSp2(f, s, pkValue);
		}

		/// <summary>
		/// Returns a new instance with the same data name
		/// </summary>
		/// <returns>a new instance of SCHET_SLUCH_DEST_SP</returns>
		protected override EntityInstance CloneEntity() {
			// The clone shares only the data name. Field values and the session are not copied.
			return new SchetSluchDestSp2(EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// Поле: SchetSluchDestSpID
		/// </summary>
		public IdValue GetSchetSluchDestSpId() {
			// The identifier has a getter only and is returned as IdValue.
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchDestSpID");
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
		/// Поле: V015Medspec
		/// </summary>
		public MedicalSpecialty GetV015Medspec() {
			// The specialty reference is converted, then cast to MedicalSpecialty, and the cast
			// throws on any other type.
			return (MedicalSpecialty)ValueConverter.ToValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "V015Medspec"));
		}

		/// <summary>
		/// Поле: V015Medspec
		/// </summary>
		public void SetV015Medspec(MedicalSpecialty value) {
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "V015Medspec"), value);
		}

		/// <summary>
		/// A null session routes creation to EntityFactory, and otherwise to EntityLoader in that
		/// session. needCache passes through unchanged.
		/// </summary>
		public static SchetSluchDestSp2 FindSchetSluchDestSp(bool needCache = true, Session s = null) {

			if(s == null) {
				return (SchetSluchDestSp2) EntityFactory.Create("IXRARIX.SCHET_SLUCH_DEST_SP", needCache);
			}
			return (SchetSluchDestSp2)EntityLoader.Create(s, "IXRARIX.SCHET_SLUCH_DEST_SP", needCache);
		}

		/// <summary>
		/// Key loading uses EntityCreator when there is no session and EntityFinder when there is
		/// one.
		/// </summary>
		public static SchetSluchDestSp2 FindSchetSluchDestSpByKey(object pkValue, Session s = null) {

			if(s == null) {
				return (SchetSluchDestSp2) EntityCreator.Load("IXRARIX.SCHET_SLUCH_DEST_SP", pkValue);
			}
			return (SchetSluchDestSp2)EntityFinder.Load(s, "IXRARIX.SCHET_SLUCH_DEST_SP", pkValue);
		}

		/// <summary>
		/// The field names are assigned once, before the first access to the class.
		/// </summary>
		static SchetSluchDestSp2() {
			SchetSluchDestSpIdField = new FieldName("SchetSluchDestSpID");
			OmsSchetSluchField = new FieldName("OmsSchetSluch");
			V015MedspecField = new FieldName("V015Medspec");
		}
	}
}
