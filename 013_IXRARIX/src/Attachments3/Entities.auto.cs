/*
 * Defines the attachment data entity bound to the data name "IXRARIX.ATTACHMENT_DATA_FILE". Each
 * typed accessor looks up a field by its string name in the entity's field set and casts the
 * result, or converts it to an entity, or writes a value back through Runtime2 helpers. The static
 * Retrieve and RetrieveByKey methods take one path when no session is passed and another when one
 * is. The base class calls the CreateInstance and CreateCopy overrides to build new objects of
 * this type.
 */
namespace Attachments3 {
    [System.Serializable()]
    public partial class AttachmentData : global::Persistence.EntityBase {
        
        /// <summary>
        /// The public constructor always binds the new instance to the fixed data name, the same
        /// one the static lookups use.
        /// </summary>
        public AttachmentData() : 
                base("IXRARIX.ATTACHMENT_DATA_FILE") {
        }
        
        /// <summary>
        /// Lets a subclass or CreateCopy pass a different data name to the base class.
        /// </summary>
        protected AttachmentData(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Used by CreateInstance, so the base class can build an instance for a given definition,
        /// session and primary key value.
        /// </summary>
        protected AttachmentData(global::Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Needed for the class's Serializable attribute, so serialized state is restored through
        /// the base class.
        /// </summary>
        protected AttachmentData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override global::EntityModels.EntityInstance CreateInstance(global::Data2.ObjectDefinition f, global::Domain.Session s, object ap) {
            return new AttachmentData(f, s, ap);
        }
        
        /// <summary>
        /// The copy keeps this instance's data name, read through EntityHelper, instead of the
        /// fixed default. Any field values are left to the base class.
        /// </summary>
        protected override global::EntityModels.EntityInstance CreateCopy() {
            return new AttachmentData(global::Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <summary>
        /// The string passed to GetField must match a field name exactly. A C# cast throws
        /// InvalidCastException if the stored field is not of the cast type.
        /// </summary>
        public global::Values.TextValue MoCode() {
            return ((global::Values.TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "MoCode")));
        }
        
        public global::Values.TextValue SmoCode() {
            return ((global::Values.TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "SmoCode")));
        }
        
        public global::Codes.CodeValue Type() {
            return ((global::Codes.CodeValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "Type")));
        }
        
        public global::Codes.CodeValue Destination() {
            return ((global::Codes.CodeValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "Destination")));
        }
        
        /// <summary>
        /// The raw field value is passed through ValueConverter.ToEntity before the cast, unlike
        /// the plain value accessors above.
        /// </summary>
        public global::Insured.InsuredPerson GetInsured() {
            return ((global::Insured.InsuredPerson)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "Insured"))));
        }
        
        /// <summary>
        /// Writes through ValueWriter to the same named field that GetInsured reads.
        /// </summary>
        public void SetInsured(global::Insured.InsuredPerson value) {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "Insured"), value);
        }
        
        public global::Insurance.Attachments.AttachmentInfo GetAttachmentInfo() {
            return ((global::Insurance.Attachments.AttachmentInfo)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "AttachmentInfo"))));
        }
        
        public void SetAttachmentInfo(global::Insurance.Attachments.AttachmentInfo value) {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "AttachmentInfo"), value);
        }
        
        /// <summary>
        /// The entity can refer to another AttachmentData through this single-valued field, kept
        /// apart from the AttachmentDataFiles collection below.
        /// </summary>
        public global::Attachments3.AttachmentData GetAttachmentDataFile() {
            return ((global::Attachments3.AttachmentData)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "AttachmentDataFile"))));
        }
        
        public void SetAttachmentDataFile(global::Attachments3.AttachmentData value) {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "AttachmentDataFile"), value);
        }
        
        public global::Collections.EntityCollection AttachmentDataFiles() {
            return ((global::Collections.EntityCollection)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFields(this), "AttachmentDataFiles")));
        }
        
        /// <summary>
        /// A null session, which is the default, goes through EntityFactory.Retrieve. Otherwise
        /// EntityLoader loads within that session. The flag f is passed unchanged either way, so
        /// Retrieve() uses the factory path with f true.
        /// </summary>
        public static global::Attachments3.AttachmentData Retrieve(bool f = true, global::Domain.Session s = null) {
            if ((s == null)) {
                return ((global::Attachments3.AttachmentData)(global::Runtime2.EntityFactory.Retrieve("IXRARIX.ATTACHMENT_DATA_FILE", f)));
            }
            else {
                return ((global::Attachments3.AttachmentData)(global::Runtime2.EntityLoader.Load(s, "IXRARIX.ATTACHMENT_DATA_FILE", f)));
            }
        }
        
        /// <summary>
        /// The key f is passed unchanged. Without a session, EntityCreator resolves it. With one,
        /// EntityFinder searches inside that session.
        /// </summary>
        public static global::Attachments3.AttachmentData RetrieveByKey(object f, global::Domain.Session s = null) {
            if ((s == null)) {
                return ((global::Attachments3.AttachmentData)(global::Runtime2.EntityCreator.RetrieveByKey("IXRARIX.ATTACHMENT_DATA_FILE", f)));
            }
            else {
                return ((global::Attachments3.AttachmentData)(global::Runtime2.EntityFinder.FindByKey(s, "IXRARIX.ATTACHMENT_DATA_FILE", f)));
            }
        }
        
        /// <summary>
        /// FieldInitializer runs first so that the key, collection and relation settings that
        /// follow have fields to act on.
        /// </summary>
        protected override void DefineFields() {
            global::Runtime2.FieldInitializer.Initialize(this);
            // Sets key index 0 on the entity's key set.
            global::Runtime2.KeySettings.SetKeyIndex(global::Runtime2.KeyAccess.GetKeys(this), 0);
            global::Runtime2.CollectionSettings.SetCollectionName(global::Runtime2.CollectionAccess.GetCollections(this), "AttacmentDataFiles");
            global::Runtime2.RelationSettings.SetRelation(global::Runtime2.RelationAccess.GetRelations(this), global::Runtime2.RelationDefaults.Create());
        }
        
        /// <summary>
        /// Runs once per type before first use, creating one FieldName for each field that the
        /// accessors above read by string.
        /// </summary>
        static AttachmentData() {
            MoCodeField = new global::FieldNames.FieldName("MoCode");
            SmoCodeField = new global::FieldNames.FieldName("SmoCode");
            TypeField = new global::FieldNames.FieldName("Type");
            DestinationField = new global::FieldNames.FieldName("Destination");
            InsuredField = new global::FieldNames.FieldName("Insured");
            AttachmentInfoField = new global::FieldNames.FieldName("AttachmentInfo");
            AttachmentDataFileField = new global::FieldNames.FieldName("AttachmentDataFile");
            AttachmentDataFilesField = new global::FieldNames.FieldName("AttachmentDataFiles");
        }
    }
}
