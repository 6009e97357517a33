/*
 * Maps an attachment row to a typed object whose one shown field, DocumentMain, is read and
 * written as a reference to the owning document. Fetch and FetchById pick a sessionless path or a
 * session-bound path depending on whether a Session is passed, and both cast the result to
 * DocumentAttachment. The framework rebuilds instances through CreateInstance and MyDataCreate,
 * and InitializeChange registers the record as editable and deletable during change tracking.
 */
namespace DocumentAttachmentRecords {
    using System;
    using Attachments;
    using ChangeTracking;
    using Changes;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Runtime2;
    
    
    /// <summary>
    /// Attachment record bound to "IXRARIX.DOCUMENT_ATTACHMENT", holding a reference to its owning
    /// DocumentMain.
    /// </summary>
    [Serializable()]
    public class DocumentAttachment : AttachmentBase {
        
        public DocumentAttachment() : 
                base("IXRARIX.DOCUMENT_ATTACHMENT") {
        }
        
        protected DocumentAttachment(string DataName) : 
                base(DataName) {
        }
        
        protected DocumentAttachment(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Deserialization constructor; the serialized state goes straight to the base class.
        /// </summary>
        protected DocumentAttachment(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Lets the framework materialize rows of this definition as DocumentAttachment rather than
        /// as the base type.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition definition, Session session, object primaryKey) {
            return new DocumentAttachment(definition, session, primaryKey);
        }
        
        /// <summary>
        /// Uses the data name read from this instance rather than the default, so a copy of a
        /// subclass bound to another name keeps that name.
        /// </summary>
        protected override EntityInstance MyDataCreate() {
            return new DocumentAttachment(EntityHelper.GetDataName(this));
        }
        
        public DocumentMainRecords.DocumentMain DocumentMain() {
            // The raw field value is converted to an entity before the cast; an entity of another
            // type makes the direct cast throw InvalidCastException.
            return ((DocumentMainRecords.DocumentMain)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetData(this), "DocumentMain"))));
        }
        
        public void SetDocumentMain(DocumentMainRecords.DocumentMain value) {
            ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetData(this), "DocumentMain"), value);
        }
        
        /// <summary>
        /// A null session routes through EntityFactory, any other through EntityLoader with that
        /// session; flag is forwarded unchanged on both paths.
        /// </summary>
        public static DocumentAttachment Fetch(bool flag = true, Session session = null) {
            if (((object)session == null)) {
                return ((DocumentAttachment)(EntityFactory.Fetch("IXRARIX.DOCUMENT_ATTACHMENT", flag)));
            }
            return ((DocumentAttachment)(EntityLoader.Fetch(session, "IXRARIX.DOCUMENT_ATTACHMENT", flag)));
        }
        
        public static DocumentAttachment FetchById(object id, Session session = null) {
            if (((object)session == null)) {
                return ((DocumentAttachment)(EntityCreator.FetchById("IXRARIX.DOCUMENT_ATTACHMENT", id)));
            }
            return ((DocumentAttachment)(EntityFinder.FetchById(session, "IXRARIX.DOCUMENT_ATTACHMENT", id)));
        }
        
        public override void InitializeChange(ChangeContext context, EntityInstance instance, string name, ChangeInfo change) {
            // Base initialization runs before the two capability registrations on the same
            // context.
            EntityInitializer.Initialize(this, context, instance, name, change);
            FieldRegistry.Register(context, EntityInstance.Editable);
            FieldRegistry.Register(context, EntityInstance.Deletable);
        }
        
        /// <summary>
        /// Must hold the same string that DocumentMain() and SetDocumentMain pass to
        /// FieldAccessor.GetField.
        /// </summary>
        public static FieldName DocumentMainField = new FieldName("DocumentMain");
    }
}
