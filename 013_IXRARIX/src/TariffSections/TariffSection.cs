/*
 * Wraps one IXRARIX.TARIFF_SECTION record as a typed object, created or fetched through static
 * methods that choose a runtime helper by whether a session is given. Properties fetch their
 * fields by string column name through the entity's accessor. Only Company can be written: the
 * identifier, the two text values and the TariffAgreements collection are read-only.
 */
namespace TariffSections {
	
	[global::System.Serializable()]
	public partial class TariffSection : Common.Data.PersistentObjectBase {
		/// <summary>
		/// Default constructor binds the record to IXRARIX.TARIFF_SECTION, the same string
		/// CreateNew and GetByKey pass.
		/// </summary>
		public TariffSection() : 
				base("IXRARIX.TARIFF_SECTION") {
		}
		
		protected TariffSection(string DataName) : 
				base(DataName) {
		}
		
		/// <summary>
		/// Used by CreateFromSession to build an instance tied to a definition, session and primary
		/// key value.
		/// </summary>
		protected TariffSection(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue) {
		}
		
		protected TariffSection(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}
		
		/// <summary>
		/// A null session uses EntityFactory with only the data name, and otherwise EntityLoader
		/// receives the session as well. initialize is passed on as given, and a result of another
		/// type fails the cast with InvalidCastException.
		/// </summary>
		public static TariffSection CreateNew(bool initialize=true, Domain.Session session=null) {
			if ((session == null)) {
				return ((TariffSection)(Runtime2.EntityFactory.CreateEntity("IXRARIX.TARIFF_SECTION", initialize)));
			}
			return ((TariffSection)(Runtime2.EntityLoader.CreateEntity(session, "IXRARIX.TARIFF_SECTION", initialize)));
		}
		
		/// <summary>
		/// Mirrors the split in CreateNew, using EntityCreator without a session and EntityFinder
		/// with one.
		/// </summary>
		public static TariffSection GetByKey(object key, Domain.Session session=null) {
			if ((session == null)) {
				return ((TariffSection)(Runtime2.EntityCreator.GetByKey("IXRARIX.TARIFF_SECTION", key)));
			}
			return ((TariffSection)(Runtime2.EntityFinder.GetByKey(session, "IXRARIX.TARIFF_SECTION", key)));
		}
		
		public Types.IdValue TariffSectionId {
			get {
				// The column string "TariffSectionID" differs in case from the property name and
				// must match the one used in the static constructor.
				return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "TariffSectionID")));
			}
		}
		
		public Values.TextValue SectionName {
			get {
				return ((Values.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "SectionName")));
			}
		}
		
		public Values.TextValue Condition {
			get {
				return ((Values.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "Condition")));
			}
		}
		
		/// <summary>
		/// This is the only settable property here. The getter resolves the raw field through
		/// ValueConverter before casting to Company2, and the setter writes through ValueWriter.
		/// </summary>
		public App.Company.Company2 Company {
			get {
				return ((App.Company.Company2)(Runtime2.ValueConverter.Resolve(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "Company"))));
			}
			set {
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "Company"), value);
			}
		}
		
		/// <summary>
		/// The raw field object is returned with no Resolve step and no setter, so the property
		/// itself can never be reassigned.
		/// </summary>
		public Relations.EntityCollection TariffAgreements {
			get {
				return ((Relations.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetAccessor(this), "TariffAgreements")));
			}
		}
		
		protected override EntityModels.EntityInstance CreateFromSession(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey) {
			return new TariffSection(definition, session, primaryKey);
		}
		
		/// <summary>
		/// Copies only the data-name binding read from this instance and no field values.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy() {
			return new TariffSection(Runtime2.EntityHelper.GetDataName(this));
		}
		
		/// <summary>
		/// Runs once before first use. These FieldName strings repeat the ones the properties pass,
		/// so the two must stay in step.
		/// </summary>
		static TariffSection() {
			TariffSectionIdField = new FieldNames.FieldName("TariffSectionID");
			SectionNameField = new FieldNames.FieldName("SectionName");
			ConditionField = new FieldNames.FieldName("Condition");
			CompanyField = new FieldNames.FieldName("Company");
			TariffAgreementsField = new FieldNames.FieldName("TariffAgreements");
		}
	}
}
