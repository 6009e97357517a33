/*
 * Defines a claim attachment as a persistent entity whose values are read by string field name
 * from the field set that Runtime2.EntityAccess.GetFields returns for the instance. The content,
 * name, date and type code are returned as value objects and have no setters here. The owning
 * claim is a reference that is converted to an entity when read and written back through
 * Runtime2.ValueWriter. Create and Find use a session-bound runtime call when a session is given
 * and a sessionless one otherwise.
 */
namespace ClaimAttachments
{
    /// <summary>
    /// Document attached to a claim, stored under the data name "IXRARIX.CLAIM_ATTACHMENT_DOC".
    /// </summary>
    [System.Serializable()]
    public class ClaimAttachmentDoc : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The data name fixed here is repeated as a literal in Create and Find, so all three must
        /// change together.
        /// </summary>
        public ClaimAttachmentDoc() : 
                base("IXRARIX.CLAIM_ATTACHMENT_DOC")
        {
        }
        protected ClaimAttachmentDoc(string DataName) : 
                base(DataName)
        {
        }
        protected ClaimAttachmentDoc(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        protected ClaimAttachmentDoc(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        /// <summary>
        /// Builds this concrete type through the protected three-argument constructor and passes
        /// the definition, session and key unchanged, so the base receives a ClaimAttachmentDoc
        /// rather than a plain base instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new ClaimAttachmentDoc(f, s, ap);
        }
        /// <summary>
        /// Takes the data name from this object instead of the literal, so an instance built
        /// through the protected string constructor keeps its own name.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new ClaimAttachmentDoc(Runtime2.EntityHelper.GetDataName(this));
        }
        private static FieldNames.FieldName claimAttachmentDocIdField;
        public Types.IdValue ClaimAttachmentDocId {
            get {
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClaimAttachmentDocID")));
            }
        }
        private static FieldNames.FieldName contentBase64Field;
        public TextValues.TextValue ContentBase64 {
            get {
                // The stored field is named ContentB64, not ContentBase64, and this string must
                // match the one in the static constructor.
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ContentB64")));
            }
        }
        private static FieldNames.FieldName nameField;
        public TextValues.TextValue Name {
            get {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name")));
            }
        }
        private static FieldNames.FieldName dateField;
        public DateValues.DateValue Date {
            get {
                return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Date")));
            }
        }
        private static FieldNames.FieldName typeField;
        public CodeValues.CodeValue Type {
            get {
                return ((CodeValues.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Type")));
            }
        }
        private static FieldNames.FieldName claimField;
        public Claims2.Claim Claim {
            get {
                // The raw value goes through Runtime2.ValueConverter.ToEntity before the cast, so
                // a value that converts to some other type throws InvalidCastException here.
                return ((Claims2.Claim)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Claim"))));
            }
            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Claim"), value);
            }
        }
        /// <summary>
        /// Without a session the object comes from Runtime2.EntityFactory.Create; with one it comes
        /// from Runtime2.EntityLoader.Load for that session, and f is passed on unchanged either
        /// way.
        /// </summary>
        public static ClaimAttachmentDoc Create(bool f = true, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((ClaimAttachmentDoc)(Runtime2.EntityFactory.Create("IXRARIX.CLAIM_ATTACHMENT_DOC", f)));
            }
            return ((ClaimAttachmentDoc)(Runtime2.EntityLoader.Load(s, "IXRARIX.CLAIM_ATTACHMENT_DOC", f)));
        }
        /// <summary>
        /// Looks up key f through Runtime2.EntityCreator.Find when no session is given, otherwise
        /// through Runtime2.EntityFinder.Find in that session; a null lookup result stays null
        /// through the cast.
        /// </summary>
        public static ClaimAttachmentDoc Find(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((ClaimAttachmentDoc)(Runtime2.EntityCreator.Find("IXRARIX.CLAIM_ATTACHMENT_DOC", f)));
            }
            return ((ClaimAttachmentDoc)(Runtime2.EntityFinder.Find(s, "IXRARIX.CLAIM_ATTACHMENT_DOC", f)));
        }
        static ClaimAttachmentDoc()
        {
            claimAttachmentDocIdField = new FieldNames.FieldName("ClaimAttachmentDocID");
            contentBase64Field = new FieldNames.FieldName("ContentB64");
            nameField = new FieldNames.FieldName("Name");
            dateField = new FieldNames.FieldName("Date");
            typeField = new FieldNames.FieldName("Type");
            claimField = new FieldNames.FieldName("Claim");
        }
    }
}
