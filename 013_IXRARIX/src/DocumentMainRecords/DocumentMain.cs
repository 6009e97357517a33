/*
 * Maps a document row to a typed object with an identifier, a number, a date and a collection of
 * attachments, each read from the instance's data by field name. Fetch and FetchById choose a
 * sessionless or a session-bound lookup by whether a Session is given, then cast the result to
 * DocumentMain. The attachments collection is the counterpart of DocumentAttachment's DocumentMain
 * reference, and InitializeChange registers the same two capabilities as DocumentAttachment does.
 */
namespace DocumentMainRecords {
    using System;
    using ChangeTracking;
    using Changes;
    using Collections;
    using Common.Data;
    using Data2;
    using DateTypes;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Runtime2;
    using TextTypes;
    using Types;
    
    
    /// <summary>
    /// Document record bound to "IXRARIX.DOCUMENT_MAIN"; its attachments are reached through the
    /// DocumentAttachments collection.
    /// </summary>
    [Serializable()]
    public class DocumentMain : PersistentObjectBase {
        
        public DocumentMain() : 
                base("IXRARIX.DOCUMENT_MAIN") {
        }
        
        protected DocumentMain(string DataName) : 
                base(DataName) {
        }
        
        protected DocumentMain(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected DocumentMain(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Framework hook that makes loaded rows come back as DocumentMain, the same pattern as in
        /// DocumentAttachment.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object primaryKey) {
            return new DocumentMain(definition, session, primaryKey);
        }
        
        /// <summary>
        /// Keeps this instance's data name, so a subclass built through the protected name
        /// constructor stays bound to its own name.
        /// </summary>
        protected override EntityInstance MyDataCreate() {
            return new DocumentMain(EntityHelper.GetDataName(this));
        }
        
        public IdValue DocumentMainId() {
            // The field string is "DocumentMainID" with capital ID, unlike the method name;
            // DocumentMainIdField uses the same spelling.
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "DocumentMainID")));
        }
        
        public TextValue Number() {
            return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "Number")));
        }
        
        public DateValue DocumentDate() {
            return ((DateValue)(FieldAccessor.GetField(EntityAccess.GetData(this), "DocumentDate")));
        }
        
        /// <summary>
        /// The collection is returned as an untyped EntityCollection; nothing here checks what its
        /// items are.
        /// </summary>
        public EntityCollection DocumentAttachments() {
            return ((EntityCollection)(FieldAccessor.GetField(EntityAccess.GetData(this), "DocumentAttachments")));
        }
        
        public static DocumentMain Fetch(bool flag = true, Session session = null) {
            if (((object)session == null)) {
                return ((DocumentMain)(EntityFactory.Fetch("IXRARIX.DOCUMENT_MAIN", flag)));
            }
            return ((DocumentMain)(EntityLoader.Fetch(session, "IXRARIX.DOCUMENT_MAIN", flag)));
        }
        
        /// <summary>
        /// With no session, EntityCreator looks the id up; with one, EntityFinder does so inside
        /// that session. The id is passed on as an object with no check, so its type must suit the
        /// key field.
        /// </summary>
        public static DocumentMain FetchById(object id, Session session = null) {
            if (((object)session == null)) {
                return ((DocumentMain)(EntityCreator.FetchById("IXRARIX.DOCUMENT_MAIN", id)));
            }
            return ((DocumentMain)(EntityFinder.FetchById(session, "IXRARIX.DOCUMENT_MAIN", id)));
        }
        
        /// <summary>
        /// The same sequence as DocumentAttachment.InitializeChange: base initialization, then
        /// Editable, then Deletable.
        /// </summary>
        public override void InitializeChange(ChangeContext context, EntityInstance instance, string name, ChangeInfo change) {
            EntityInitializer.Initialize(this, context, instance, name, change);
            FieldRegistry.Register(context, EntityInstance.Editable);
            FieldRegistry.Register(context, EntityInstance.Deletable);
        }
        
        /// <summary>
        /// Each FieldName below carries the same string its accessor passes to
        /// FieldAccessor.GetField, so a field rename has to change both.
        /// </summary>
        public static FieldName DocumentMainIdField = new FieldName("DocumentMainID");
        
        public static FieldName NumberField = new FieldName("Number");
        
        public static FieldName DocumentDateField = new FieldName("DocumentDate");
        
        public static FieldName DocumentAttachmentsField = new FieldName("DocumentAttachments");
    }
}
