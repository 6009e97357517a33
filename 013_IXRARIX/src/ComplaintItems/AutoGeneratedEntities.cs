/*
 * Defines three persisted entity classes, each tied to a fixed data name string passed to
 * PersistentObjectBase, whose accessors read and write stored values by looking a field up by name
 * in EntityAccess.GetFields(this). Reference fields go through ValueConverter on read and
 * ValueWriter on write, while id, code, text, date and collection fields come back as the field
 * object itself. The static Load and LoadByKey methods pick one of two loader helpers depending on
 * whether a Session is given. ComplaintOrganization also overrides Validate to check its item
 * collection and its two organization references.
 */
namespace ComplaintItems {
    using System;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Runtime2;
    using Types;
    
    
    [Serializable()]
    public partial class ComplaintItemSai : PersistentObjectBase {
        
        /// <summary>
        /// The public constructor always binds to the fixed data name, which must match the string
        /// used in Load and LoadByKey.
        /// </summary>
        public ComplaintItemSai() : 
                base("IES.COMPLAINT_ITEM_SAI") {
        }
        
        /// <summary>
        /// Lets a caller supply a different data name; CreateCopy uses it to keep the name of the
        /// instance being copied.
        /// </summary>
        protected ComplaintItemSai(String DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Used by CreateInstance when the framework builds an instance for a known definition,
        /// session and primary key value.
        /// </summary>
        protected ComplaintItemSai(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Needed because the class is marked Serializable; it hands deserialization straight to
        /// the base class.
        /// </summary>
        protected ComplaintItemSai(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Factory hook that returns this concrete type, so objects built by the base class can be
        /// cast to ComplaintItemSai.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap) {
            return new ComplaintItemSai(f, s, ap);
        }
        
        /// <summary>
        /// The copy is a new unsaved instance created with this object's data name, not through the
        /// key-based constructor, so it carries no primary key value.
        /// </summary>
        protected override EntityInstance CreateCopy() {
            return new ComplaintItemSai(EntityHelper.GetDataName(this));
        }
        
        /// <summary>
        /// Returns the raw field object cast to IdValue rather than its converted value, and there
        /// is no setter for it.
        /// </summary>
        public IdValue ComplaintItemSaiId() {
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ComplaintItemSaiID")));
        }
        
        /// <summary>
        /// The stored field name and this accessor name match here, so the lookup string equals the
        /// method name.
        /// </summary>
        public App.Complaints2.ComplaintItem ComplaintItem() {
            return ((App.Complaints2.ComplaintItem)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ComplaintItem"))));
        }
        
        /// <summary>
        /// Writes through ValueWriter on the same field the getter reads, so a value set here is
        /// what the getter converts back.
        /// </summary>
        public void ComplaintItem(App.Complaints2.ComplaintItem value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ComplaintItem"), value);
        }
        
        public SmoActItems.SmoActItem SmoActItem() {
            return ((SmoActItems.SmoActItem)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoActItem"))));
        }
        
        public void SmoActItem(SmoActItems.SmoActItem value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoActItem"), value);
        }
        
        /// <summary>
        /// With no session the session-less TryLoad helper is used; with one, the session is passed
        /// to the loader, so the same call can run inside or outside a session.
        /// </summary>
        public static ComplaintItemSai Load(bool f = true, Session s = default(Session)) {
            if ((s == null)) {
                return ((ComplaintItemSai)(EntityFactory.TryLoad("IES.COMPLAINT_ITEM_SAI", f)));
            }
            else {
                return ((ComplaintItemSai)(EntityLoader.TryLoad(s, "IES.COMPLAINT_ITEM_SAI", f)));
            }
        }
        
        /// <summary>
        /// Loads one instance by primary key value f, again choosing the helper by whether a
        /// session was supplied.
        /// </summary>
        public static ComplaintItemSai LoadByKey(object f, Session s = default(Session)) {
            if ((s == null)) {
                return ((ComplaintItemSai)(EntityCreator.Load("IES.COMPLAINT_ITEM_SAI", f)));
            }
            else {
                return ((ComplaintItemSai)(EntityFinder.Load(s, "IES.COMPLAINT_ITEM_SAI", f)));
            }
        }
        
        /// <summary>
        /// Builds the FieldName keys with the same strings the accessors use; if a stored field is
        /// renamed, both places must change together.
        /// </summary>
        static ComplaintItemSai() {
            ComplaintItemSai.ComplaintItemSaiIdKey = new FieldName("ComplaintItemSaiID");
            ComplaintItemSai.ComplaintItemKey = new FieldName("ComplaintItem");
            ComplaintItemSai.SmoActItemKey = new FieldName("SmoActItem");
        }
    }
}
namespace ComplaintOrganizations {
    using System;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityCollections;
    using EntityModels;
    using FieldNames;
    using Runtime2;
    using Types;
    using ValidationContexts;
    using ValidationResults;
    
    
    [Serializable()]
    public partial class ComplaintOrganization : PersistentObjectBase {
        
        /// <summary>
        /// Binds to its own data name; the same string appears in Load and LoadByKey below and must
        /// stay identical.
        /// </summary>
        public ComplaintOrganization() : 
                base("IES.COMPLAINT_ORGANIZATION") {
        }
        
        protected ComplaintOrganization(String DataName) : 
                base(DataName) {
        }
        
        protected ComplaintOrganization(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected ComplaintOrganization(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap) {
            return new ComplaintOrganization(f, s, ap);
        }
        
        /// <summary>
        /// As in the other classes, the copy takes this object's data name and no key.
        /// </summary>
        protected override EntityInstance CreateCopy() {
            return new ComplaintOrganization(EntityHelper.GetDataName(this));
        }
        
        public IdValue ComplaintOrganizationId() {
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ComplaintOrganizationID")));
        }
        
        /// <summary>
        /// The accessor name differs from the stored field name "F002Smo"; the static key
        /// SmoOrganizationKey uses that stored name so validation errors attach to the field this
        /// getter reads.
        /// </summary>
        public HealthInsurer.Registry.SmoRecord SmoOrganization() {
            return ((HealthInsurer.Registry.SmoRecord)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F002Smo"))));
        }
        
        public void SmoOrganization(HealthInsurer.Registry.SmoRecord value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F002Smo"), value);
        }
        
        /// <summary>
        /// Reads the stored field "F003Mo", matched by MoOrganizationKey in the static constructor.
        /// </summary>
        public Medical.OrgRegistry.MedicalOrgForm MoOrganization() {
            return ((Medical.OrgRegistry.MedicalOrgForm)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F003Mo"))));
        }
        
        public void MoOrganization(Medical.OrgRegistry.MedicalOrgForm value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F003Mo"), value);
        }
        
        public App.Complaints.Complaint Complaint() {
            return ((App.Complaints.Complaint)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Complaint"))));
        }
        
        public void Complaint(App.Complaints.Complaint value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Complaint"), value);
        }
        
        /// <summary>
        /// Returns the collection field object directly, with no ValueConverter step and no setter;
        /// callers change the contents through the returned collection.
        /// </summary>
        public EntityCollection ComplaintItems() {
            return ((EntityCollection)(FieldAccessor.GetField(EntityAccess.GetFields(this), "ComplaintItems")));
        }
        
        public static ComplaintOrganization Load(bool f = true, Session s = default(Session)) {
            if ((s == null)) {
                return ((ComplaintOrganization)(EntityFactory.TryLoad("IES.COMPLAINT_ORGANIZATION", f)));
            }
            else {
                return ((ComplaintOrganization)(EntityLoader.TryLoad(s, "IES.COMPLAINT_ORGANIZATION", f)));
            }
        }
        
        public static ComplaintOrganization LoadByKey(object f, Session s = default(Session)) {
            if ((s == null)) {
                return ((ComplaintOrganization)(EntityCreator.Load("IES.COMPLAINT_ORGANIZATION", f)));
            }
            else {
                return ((ComplaintOrganization)(EntityFinder.Load(s, "IES.COMPLAINT_ORGANIZATION", f)));
            }
        }
        
        /// <summary>
        /// Starts from the pending result for this object and context, adds errors to it, and
        /// returns that same result object.
        /// </summary>
        protected override ValidationResult Validate(ValidationContext f) {
            ValidationResult s = ValidationHelper.GetPendingResult(this, f);
            // An empty ComplaintItems collection adds one error on that field; a count of 1 or
            // more adds none.
            if ((CollectionHelper.Count(this.ComplaintItems()) == 0)) {
                ValidationWriter.AddError(s, this, ComplaintOrganization.ComplaintItemsKey, "Должна быть указана хотябы одна жалоба");
            }
            // Exactly one of the two organization references must be set. If both are null, the
            // same message is added twice, once on each field, so both inputs are flagged.
            if (((this.SmoOrganization() == null) 
                        && (this.MoOrganization() == null))) {
                ValidationWriter.AddError(s, this, ComplaintOrganization.SmoOrganizationKey, "Нужно указать организацию, на которую подается жалоба");
                ValidationWriter.AddError(s, this, ComplaintOrganization.MoOrganizationKey, "Нужно указать организацию, на которую подается жалоба");
            }
            // This check and the previous one are mutually exclusive, so at most one pair of
            // organization errors is added. For example, with only the first reference set and no
            // items, the result holds exactly one error, on ComplaintItems.
            if (((this.SmoOrganization() != null) 
                        && (this.MoOrganization() != null))) {
                ValidationWriter.AddError(s, this, ComplaintOrganization.SmoOrganizationKey, "Нельзя указать СМО и МО одновременно");
                ValidationWriter.AddError(s, this, ComplaintOrganization.MoOrganizationKey, "Нельзя указать СМО и МО одновременно");
            }
            return s;
        }
        
        /// <summary>
        /// SmoOrganizationKey and MoOrganizationKey hold the stored names "F002Smo" and "F003Mo",
        /// not the accessor names, which keeps Validate's errors on the correct fields.
        /// </summary>
        static ComplaintOrganization() {
            ComplaintOrganization.ComplaintOrganizationIdKey = new FieldName("ComplaintOrganizationID");
            ComplaintOrganization.SmoOrganizationKey = new FieldName("F002Smo");
            ComplaintOrganization.MoOrganizationKey = new FieldName("F003Mo");
            ComplaintOrganization.ComplaintKey = new FieldName("Complaint");
            ComplaintOrganization.ComplaintItemsKey = new FieldName("ComplaintItems");
        }
    }
}
namespace ComplaintReasons {
    using System;
    using CodeValues;
    using Common.Data;
    using Data2;
    using DateValues;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Runtime2;
    using TextValues;
    
    
    [Serializable()]
    public partial class ComplaintReason : PersistentObjectBase {
        
        /// <summary>
        /// Binds to the fixed data name that Load and LoadByKey also use.
        /// </summary>
        public ComplaintReason() : 
                base("IES.COMPLAINT_REASON") {
        }
        
        protected ComplaintReason(String DataName) : 
                base(DataName) {
        }
        
        protected ComplaintReason(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected ComplaintReason(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap) {
            return new ComplaintReason(f, s, ap);
        }
        
        protected override EntityInstance CreateCopy() {
            return new ComplaintReason(EntityHelper.GetDataName(this));
        }
        
        /// <summary>
        /// Every accessor in this class is a getter that returns the field object cast to its value
        /// type; the class declares no setters.
        /// </summary>
        public CodeValue Code() {
            return ((CodeValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "Code")));
        }
        
        public TextValue Name() {
            return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "Name")));
        }
        
        public TextValue RegionalCode() {
            return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "RegionalCode")));
        }
        
        /// <summary>
        /// DateSince and DateAfter are returned as DateValue field objects, and nothing in this
        /// class checks how the two relate.
        /// </summary>
        public DateValue DateSince() {
            return ((DateValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "DateSince")));
        }
        
        public DateValue DateAfter() {
            return ((DateValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "DateAfter")));
        }
        
        /// <summary>
        /// Same session-based choice of loader as the other two classes, cast to ComplaintReason.
        /// </summary>
        public static ComplaintReason Load(bool f = true, Session s = default(Session)) {
            if ((s == null)) {
                return ((ComplaintReason)(EntityFactory.TryLoad("IES.COMPLAINT_REASON", f)));
            }
            else {
                return ((ComplaintReason)(EntityLoader.TryLoad(s, "IES.COMPLAINT_REASON", f)));
            }
        }
        
        public static ComplaintReason LoadByKey(object f, Session s = default(Session)) {
            if ((s == null)) {
                return ((ComplaintReason)(EntityCreator.Load("IES.COMPLAINT_REASON", f)));
            }
            else {
                return ((ComplaintReason)(EntityFinder.Load(s, "IES.COMPLAINT_REASON", f)));
            }
        }
        
        /// <summary>
        /// Each key string must match the field name its accessor looks up, since errors and
        /// lookups are keyed by these names.
        /// </summary>
        static ComplaintReason() {
            ComplaintReason.CodeKey = new FieldName("Code");
            ComplaintReason.NameKey = new FieldName("Name");
            ComplaintReason.RegionalCodeKey = new FieldName("RegionalCode");
            ComplaintReason.DateSinceKey = new FieldName("DateSince");
            ComplaintReason.DateAfterKey = new FieldName("DateAfter");
        }
    }
}
