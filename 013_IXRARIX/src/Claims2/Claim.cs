/*
 * Defines the claim as a persistent entity whose fields are read by string name from the field set
 * returned for the instance. It has incoming and outgoing reference dates and numbers, creation
 * and control dates, and a description, all returned as getter-only value objects. Three
 * references, to an SMO act, a medical request and a main SMO act, are converted to entities on
 * read and written through Runtime2.ValueWriter. Two entity collections hold statuses and
 * attachment documents, whose own classes each carry a settable Claim reference. Unlike the other
 * entities here, Claim overrides RegisterMappings to register itself and then bind its mappings.
 */
namespace Claims2
{
    /// <summary>
    /// Claim entity with incoming and outgoing references, dates, a description, links to acts and
    /// a request, and collections of statuses and attachments. It is stored under the data name
    /// "IXRARIX.CLAIM".
    /// </summary>
    [System.Serializable()]
    public class Claim : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The data name fixed here appears again in Create and Find, so a rename has to touch all
        /// three.
        /// </summary>
        public Claim() : 
                base("IXRARIX.CLAIM")
        {
        }
        protected Claim(string DataName) : 
                base(DataName)
        {
        }
        protected Claim(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        /// <summary>
        /// Deserialization constructor signature; it only hands the serialization info and context
        /// to the base.
        /// </summary>
        protected Claim(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Returns a Claim built from the definition, session and key the base supplies, so
            // base-driven creation yields this concrete type.
            return new Claim(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // Uses the data name read from this instance rather than the literal, so a claim made
            // under another name through the protected constructor keeps that name.
            return new Claim(Runtime2.EntityHelper.GetDataName(this));
        }
        private static FieldNames.FieldName claimIdField;
        public Types.IdValue ClaimId {
            get {
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClaimID")));
            }
        }
        private static FieldNames.FieldName directDateInField;
        public DateValues.DateValue DirectDateIn {
            get {
                // Incoming and outgoing values are separate fields: DirectDateIn and
                // DirectNumberIn hold the incoming pair, and DirectDateOut and DirectNumberOut
                // hold the outgoing pair.
                return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DirectDateIn")));
            }
        }
        private static FieldNames.FieldName directNumberInField;
        public TextValues.TextValue DirectNumberIn {
            get {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DirectNumberIn")));
            }
        }
        private static FieldNames.FieldName directDateOutField;
        public DateValues.DateValue DirectDateOut {
            get {
                return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DirectDateOut")));
            }
        }
        private static FieldNames.FieldName directNumberOutField;
        public TextValues.TextValue DirectNumberOut {
            get {
                // The property is DirectNumberOut, but the stored field it reads is spelled
                // DirectNumerOut, and the static constructor uses the same spelling; a change to
                // either string must match the field definition.
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DirectNumerOut")));
            }
        }
        private static FieldNames.FieldName dateCreateField;
        public DateValues.DateValue DateCreate {
            get {
                return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateCreate")));
            }
        }
        private static FieldNames.FieldName descriptionField;
        public TextValues.TextValue Description {
            get {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Description")));
            }
        }
        private static FieldNames.FieldName controlDateField;
        public DateValues.DateValue ControlDate {
            get {
                // Like the other dates, ControlDate is returned as a DateValue object, and no
                // setter is offered here.
                return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ControlDate")));
            }
        }
        private static FieldNames.FieldName smoActField;
        public Medical.Smo.SmoAct SmoAct {
            get {
                // Runtime2.ValueConverter.ToEntity turns the raw field into an entity before the
                // cast to Medical.Smo.SmoAct, and a converted value of another type throws
                // InvalidCastException.
                return ((Medical.Smo.SmoAct)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoAct"))));
            }
            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoAct"), value);
            }
        }
        private static FieldNames.FieldName medicalRequestField;
        public MedicalRequests.MedicalRequest MedicalRequest {
            get {
                return ((MedicalRequests.MedicalRequest)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalRequest"))));
            }
            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalRequest"), value);
            }
        }
        private static FieldNames.FieldName mainSmoActField;
        /// <summary>
        /// MainSmoAct is a field separate from SmoAct, with its own type from IxrarixSmoActs, so
        /// setting one leaves the other unchanged.
        /// </summary>
        public IxrarixSmoActs.MainSmoAct MainSmoAct {
            get {
                return ((IxrarixSmoActs.MainSmoAct)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MainSmoAct"))));
            }
            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MainSmoAct"), value);
            }
        }
        private static FieldNames.FieldName claimStatusField;
        /// <summary>
        /// Returns the collection object held in the ClaimStatus field; with no setter, callers
        /// change its contents through the collection rather than replacing it.
        /// </summary>
        public EntityCollections.EntityCollection ClaimStatus {
            get {
                return ((EntityCollections.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClaimStatus")));
            }
        }
        private static FieldNames.FieldName claimAttachmentDocsField;
        /// <summary>
        /// As with ClaimStatus, only the collection held in ClaimAttachmentDocs is exposed, and
        /// nothing here can replace it.
        /// </summary>
        public EntityCollections.EntityCollection ClaimAttachmentDocs {
            get {
                return ((EntityCollections.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClaimAttachmentDocs")));
            }
        }
        /// <summary>
        /// With no session, Runtime2.EntityFactory.Create makes the claim; with a session,
        /// Runtime2.EntityLoader.Load does so for that session, and f is passed on unchanged.
        /// </summary>
        public static Claim Create(bool f = true, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((Claim)(Runtime2.EntityFactory.Create("IXRARIX.CLAIM", f)));
            }
            return ((Claim)(Runtime2.EntityLoader.Load(s, "IXRARIX.CLAIM", f)));
        }
        /// <summary>
        /// Looks up key f with Runtime2.EntityCreator.Find when there is no session, or with
        /// Runtime2.EntityFinder.Find in the given one; a null lookup result stays null after the
        /// cast.
        /// </summary>
        public static Claim Find(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((Claim)(Runtime2.EntityCreator.Find("IXRARIX.CLAIM", f)));
            }
            return ((Claim)(Runtime2.EntityFinder.Find(s, "IXRARIX.CLAIM", f)));
        }
        /// <summary>
        /// Adds this instance to Runtime2.MappingRegistry first, then binds the mappings that
        /// Runtime2.MappingSource returns for it to the current mapping context; the binding step
        /// comes after registration.
        /// </summary>
        protected override void RegisterMappings()
        {
            Runtime2.MappingRegistry.Register(this);
            Runtime2.MappingBinder.Bind(Runtime2.MappingSource.GetMappings(this), Runtime2.MappingContext.Current());
        }
        /// <summary>
        /// Builds one FieldName per stored field from the same strings the accessors use, including
        /// the DirectNumerOut spelling.
        /// </summary>
        static Claim()
        {
            claimIdField = new FieldNames.FieldName("ClaimID");
            directDateInField = new FieldNames.FieldName("DirectDateIn");
            directNumberInField = new FieldNames.FieldName("DirectNumberIn");
            directDateOutField = new FieldNames.FieldName("DirectDateOut");
            directNumberOutField = new FieldNames.FieldName("DirectNumerOut");
            dateCreateField = new FieldNames.FieldName("DateCreate");
            descriptionField = new FieldNames.FieldName("Description");
            controlDateField = new FieldNames.FieldName("ControlDate");
            smoActField = new FieldNames.FieldName("SmoAct");
            medicalRequestField = new FieldNames.FieldName("MedicalRequest");
            mainSmoActField = new FieldNames.FieldName("MainSmoAct");
            claimStatusField = new FieldNames.FieldName("ClaimStatus");
            claimAttachmentDocsField = new FieldNames.FieldName("ClaimAttachmentDocs");
        }
    }
}
