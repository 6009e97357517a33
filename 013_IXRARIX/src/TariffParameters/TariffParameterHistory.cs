/*
 * Wraps one record of the IXRARIX.TARIFF_PARAMETER_HISTORY data name as a typed object. The static
 * CreateNew and GetByKey methods pick a different runtime helper depending on whether a session is
 * supplied. Every property looks up its field by a string column name through the entity's
 * accessor. The plain values are read-only, while linked values are resolved when read and written
 * back through ValueWriter.
 */
namespace TariffParameters {
	
	[global::System.Serializable()]
	public partial class TariffParameterHistory : Common.Data.PersistentObjectBase {
		/// <summary>
		/// Default constructor binds the record to the IXRARIX.TARIFF_PARAMETER_HISTORY data name;
		/// CreateNew and GetByKey use the same string, so all three must change together.
		/// </summary>
		public TariffParameterHistory() : 
				base("IXRARIX.TARIFF_PARAMETER_HISTORY") {
		}
		
		/// <summary>
		/// Lets CreateCopy bind an instance to whatever data name it is given instead of the fixed
		/// default string.
		/// </summary>
		protected TariffParameterHistory(string DataName) : 
				base(DataName) {
		}
		
		/// <summary>
		/// Used by CreateFromSession so that an instance built for a session carries its object
		/// definition, session and primary key value.
		/// </summary>
		protected TariffParameterHistory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue) {
		}
		
		protected TariffParameterHistory(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}
		
		/// <summary>
		/// The branch depends only on whether session is null: null goes to EntityFactory with just
		/// the data name, and otherwise EntityLoader also receives the session. initialize is
		/// passed through unchanged on both paths, and the result is cast, so an entity of another
		/// type throws InvalidCastException.
		/// </summary>
		public static TariffParameterHistory CreateNew(bool initialize=true, Domain.Session session=null) {
			if ((session == null)) {
				return ((TariffParameterHistory)(Runtime2.EntityFactory.CreateEntity("IXRARIX.TARIFF_PARAMETER_HISTORY", initialize)));
			}
			return ((TariffParameterHistory)(Runtime2.EntityLoader.CreateEntity(session, "IXRARIX.TARIFF_PARAMETER_HISTORY", initialize)));
		}
		
		/// <summary>
		/// Uses the same null-session split as CreateNew, with EntityCreator when there is no
		/// session and EntityFinder when there is one. key is passed on untouched as an object, so
		/// its expected type is decided by those helpers.
		/// </summary>
		public static TariffParameterHistory GetByKey(object key, Domain.Session session=null) {
			if ((session == null)) {
				return ((TariffParameterHistory)(Runtime2.EntityCreator.GetByKey("IXRARIX.TARIFF_PARAMETER_HISTORY", key)));
			}
			return ((TariffParameterHistory)(Runtime2.EntityFinder.GetByKey(session, "IXRARIX.TARIFF_PARAMETER_HISTORY", key)));
		}
		
		/// <summary>
		/// The five plain values from here through ParamDescription have no setter and are cast
		/// directly from the field object returned for their column name.
		/// </summary>
		public Codes.CodeValue HistoryId {
			get {
				// "HistoryID" must match the column exactly, and it differs in case from the
				// property name. HistoryIdField in the static constructor repeats the same string.
				return ((Codes.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "HistoryID")));
			}
		}
		
		public Types.IdValue TariffParameterId {
			get {
				return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "TariffParameterID")));
			}
		}
		
		public Values.TextValue Name {
			get {
				return ((Values.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "Name")));
			}
		}
		
		public Values.TextValue CalcValue {
			get {
				return ((Values.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "CalcValue")));
			}
		}
		
		public Values.TextValue ParamDescription {
			get {
				return ((Values.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "ParamDescription")));
			}
		}
		
		/// <summary>
		/// Unlike the plain values, the getter passes the field through ValueConverter.Resolve
		/// before casting. The setter hands the field object and the new value to
		/// ValueWriter.SetValue instead of replacing the field itself.
		/// </summary>
		public Tariff.Agreement.TariffAgreement TariffAgreement {
			get {
				return ((Tariff.Agreement.TariffAgreement)(Runtime2.ValueConverter.Resolve(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "TariffAgreement"))));
			}
			set {
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "TariffAgreement"), value);
			}
		}
		
		public Collections.EntityCollection Entities {
			get {
				return ((Collections.EntityCollection)(Runtime2.ValueConverter.Resolve(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "Entities"))));
			}
			set {
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "Entities"), value);
			}
		}
		
		public Changes.ChangeType ChangeType {
			get {
				return ((Changes.ChangeType)(Runtime2.ValueConverter.Resolve(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "ChangeType"))));
			}
			set {
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "ChangeType"), value);
			}
		}
		
		public Changesets.ChangesetValue Changeset {
			get {
				return ((Changesets.ChangesetValue)(Runtime2.ValueConverter.Resolve(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "Changeset"))));
			}
			set {
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "Changeset"), value);
			}
		}
		
		/// <summary>
		/// Produces this concrete type from a definition, session and key through the protected
		/// constructor, so session-built instances stay typed as TariffParameterHistory.
		/// </summary>
		protected override EntityModels.EntityInstance CreateFromSession(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey) {
			return new TariffParameterHistory(definition, session, primaryKey);
		}
		
		/// <summary>
		/// The copy takes its data name from this instance rather than from the default
		/// constructor, so an instance bound through the string constructor keeps that name. Only
		/// the binding is set here, and no field values are copied.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy() {
			return new TariffParameterHistory(Runtime2.EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// Runs once per type before first use. Each FieldName wraps the same column string that
		/// the matching property passes, so renaming a column means editing both places.
		/// </summary>
		static TariffParameterHistory() {
			HistoryIdField = new FieldNames.FieldName("HistoryID");
			TariffParameterIdField = new FieldNames.FieldName("TariffParameterID");
			NameField = new FieldNames.FieldName("Name");
			CalcValueField = new FieldNames.FieldName("CalcValue");
			ParamDescriptionField = new FieldNames.FieldName("ParamDescription");
			TariffAgreementField = new FieldNames.FieldName("TariffAgreement");
			EntitiesField = new FieldNames.FieldName("Entities");
			ChangeTypeField = new FieldNames.FieldName("ChangeType");
			ChangesetField = new FieldNames.FieldName("Changeset");
		}
	}
}
