/*
 * Defines the persistent entity bound to the data name "IXRARIX.MEDICAL_ERROR". It exposes its
 * stored values through typed read-only properties and its links to other entities through
 * read/write properties. Every property finds its field by a string name through FieldAccessor
 * over EntityAccess.GetFields(this). Create and CreateFromValue take one of two paths, depending
 * on whether a session is passed. The overrides add IsMainError to filter results for two context
 * kinds, and map the "COLOR_TYPE" attribute to one of two codes.
 */
namespace Medical
{
    using Runtime2;

    [System.Serializable]
    public class MedicalError : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Each static FieldName gets, in the static constructor, the same string that the matching
        /// property passes to FieldAccessor.GetField, so a renamed field must change in both
        /// places. SupposedSankKoefField and SupposedStrafeKoefField have no matching property in
        /// this class.
        /// </summary>
        public static readonly FieldNames.FieldName MedicalErrorIdField;
        public static readonly FieldNames.FieldName IsMainErrorField;
        public static readonly FieldNames.FieldName EnterDateField;
        public static readonly FieldNames.FieldName SupposedStrafeSumField;
        public static readonly FieldNames.FieldName SupposedSankPercField;
        public static readonly FieldNames.FieldName SupposedStrafePercField;
        public static readonly FieldNames.FieldName SupposedSankSumField;
        public static readonly FieldNames.FieldName DescriptionField;
        public static readonly FieldNames.FieldName IsManualCorrectedField;
        public static readonly FieldNames.FieldName SupposedSankKoefField;
        public static readonly FieldNames.FieldName SupposedStrafeKoefField;
        public static readonly FieldNames.FieldName SanctionTypeField;
        public static readonly FieldNames.FieldName MedicalRequestItemField;
        public static readonly FieldNames.FieldName MedicalRequestField;
        public static readonly FieldNames.FieldName UsersField;
        public static readonly FieldNames.FieldName DenyReasonField;
        public static readonly FieldNames.FieldName SchetSluchAccomplishedField;
        public static readonly FieldNames.FieldName SchetSluchField;
        public static readonly FieldNames.FieldName MedicalRequestExpertField;
        public static readonly FieldNames.FieldName MedicalErrorDescriptionField;
        public static readonly FieldNames.FieldName SchetSluchSanksField;

        /// <summary>
        /// Runs once, before any static member of MedicalError is first used, so the FieldName
        /// fields are set before ApplyFilter can append IsMainErrorField.
        /// </summary>
        static MedicalError()
        {
            MedicalErrorIdField = new FieldNames.FieldName("MedicalErrorID");
            IsMainErrorField = new FieldNames.FieldName("IsMainError");
            EnterDateField = new FieldNames.FieldName("EnterDate");
            SupposedStrafeSumField = new FieldNames.FieldName("SupposedStrafeSum");
            SupposedSankPercField = new FieldNames.FieldName("SupposedSankPerc");
            SupposedStrafePercField = new FieldNames.FieldName("SupposedStrafePerc");
            SupposedSankSumField = new FieldNames.FieldName("SupposedSankSum");
            DescriptionField = new FieldNames.FieldName("Description");
            IsManualCorrectedField = new FieldNames.FieldName("IsManualCorrected");
            SupposedSankKoefField = new FieldNames.FieldName("SupposedSankKoef");
            SupposedStrafeKoefField = new FieldNames.FieldName("SupposedStrafeKoef");
            SanctionTypeField = new FieldNames.FieldName("SanctionType");
            MedicalRequestItemField = new FieldNames.FieldName("MedicalRequestItem");
            MedicalRequestField = new FieldNames.FieldName("MedicalRequest");
            UsersField = new FieldNames.FieldName("Users");
            DenyReasonField = new FieldNames.FieldName("DenyReason");
            SchetSluchAccomplishedField = new FieldNames.FieldName("SchetSluchAccomplished");
            SchetSluchField = new FieldNames.FieldName("SchetSluch");
            MedicalRequestExpertField = new FieldNames.FieldName("MedicalRequestExpert");
            MedicalErrorDescriptionField = new FieldNames.FieldName("MedicalErrorDescription");
            SchetSluchSanksField = new FieldNames.FieldName("SchetSluchSanks");
        }

        /// <summary>
        /// Binds a new instance to the "IXRARIX.MEDICAL_ERROR" data name, the same name Create and
        /// CreateFromValue use.
        /// </summary>
        public MedicalError() : 
                base("IXRARIX.MEDICAL_ERROR")
        {
        }
        
        /// <summary>
        /// Lets a subclass, or CreateCopy, bind an instance to a data name other than
        /// "IXRARIX.MEDICAL_ERROR".
        /// </summary>
        protected MedicalError(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// Used by CreateNewInstance to build an instance from an object definition, a session and
        /// a primary key value.
        /// </summary>
        protected MedicalError(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor; it hands the SerializationInfo and StreamingContext to the
        /// base class, which restores the state.
        /// </summary>
        protected MedicalError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>
        /// Overrides the base factory so that instances the base class builds from a definition,
        /// session and key are MedicalError objects, not plain base instances.
        /// </summary>
        protected override EntityModels.EntityInstance CreateNewInstance(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
        {
            return new MedicalError(definition, session, primaryKey);
        }
        
        /// <summary>
        /// Builds a fresh instance under the data name that EntityHelper.GetDataName reports for
        /// this object; no field values are passed in this call.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new MedicalError(EntityHelper.GetDataName(this));
        }
        
        /// <summary>
        /// Scalar getters cast the object stored under the field name; if that object is not an
        /// IdValue, the cast throws InvalidCastException. There is no setter, so callers change the
        /// value through the returned object.
        /// </summary>
        public Types.IdValue MedicalErrorId
        {
            get
            {
                return ((Types.IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalErrorID")));
            }
        }
        
        public FlagValue IsMainError
        {
            get
            {
                return ((FlagValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "IsMainError")));
            }
        }
        
        public DateValue EnterDate
        {
            get
            {
                return ((DateValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "EnterDate")));
            }
        }
        
        public MoneyValue SupposedStrafeSum
        {
            get
            {
                return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SupposedStrafeSum")));
            }
        }
        
        /// <summary>
        /// SupposedSankPerc and SupposedStrafePerc are typed MoneyValue, the same as the two Sum
        /// fields, so the same cast rule applies.
        /// </summary>
        public MoneyValue SupposedSankPerc
        {
            get
            {
                return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SupposedSankPerc")));
            }
        }
        
        public MoneyValue SupposedStrafePerc
        {
            get
            {
                return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SupposedStrafePerc")));
            }
        }
        
        public MoneyValue SupposedSankSum
        {
            get
            {
                return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SupposedSankSum")));
            }
        }
        
        public TextValue Description
        {
            get
            {
                return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "Description")));
            }
        }
        
        public FlagValue IsManualCorrected
        {
            get
            {
                return ((FlagValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "IsManualCorrected")));
            }
        }
        
        public CodeValue SanctionType
        {
            get
            {
                return ((CodeValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SanctionType")));
            }
        }
        
        /// <summary>
        /// Reference getters pass the stored field to ValueConverter.ToEntity and cast the result
        /// to the linked entity type. Setters pass the field object and the new value to
        /// ValueWriter.SetValue, so the field object stays in place and only its value changes.
        /// </summary>
        public MedicalRequests2.MedicalRequestItem MedicalRequestItem
        {
            get
            {
                return ((MedicalRequests2.MedicalRequestItem)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItem"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestItem"), value);
            }
        }
        
        public MedicalRequests.MedicalRequest MedicalRequest
        {
            get
            {
                return ((MedicalRequests.MedicalRequest)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"), value);
            }
        }
        
        public Accounts.User Users
        {
            get
            {
                return ((Accounts.User)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"), value);
            }
        }
        
        /// <summary>
        /// Inside this class the bare name DenyReason would mean this property. The global:: prefix
        /// makes it resolve from the root namespace to the type instead.
        /// </summary>
        public global::DenyReason DenyReason
        {
            get
            {
                return ((global::DenyReason)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "DenyReason"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DenyReason"), value);
            }
        }
        
        /// <summary>
        /// global:: makes the lookup start at the root namespace rather than inside Medical.
        /// </summary>
        public global::Medical.Billing.AccomplishedCaseInvoice SchetSluchAccomplished
        {
            get
            {
                return ((global::Medical.Billing.AccomplishedCaseInvoice)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"), value);
            }
        }
        
        public Insurance.Claims.AccountCase SchetSluch
        {
            get
            {
                return ((Insurance.Claims.AccountCase)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
            }
        }
        
        public MedicalRequests.Experts.MedicalRequestExpert MedicalRequestExpert
        {
            get
            {
                return ((MedicalRequests.Experts.MedicalRequestExpert)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestExpert"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequestExpert"), value);
            }
        }
        
        public MedicalErrors.MedicalErrorDescription MedicalErrorDescription
        {
            get
            {
                return ((MedicalErrors.MedicalErrorDescription)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalErrorDescription"))));
            }
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalErrorDescription"), value);
            }
        }
        
        /// <summary>
        /// Returns the stored EntityCollection object itself, with no setter. Callers add or remove
        /// items through that object.
        /// </summary>
        public EntityCollection SchetSluchSanks
        {
            get
            {
                return ((EntityCollection)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSanks")));
            }
        }
        
        /// <summary>
        /// With no session, the instance comes from EntityFactory.Create. With a session, it comes
        /// from EntityLoader.Load in that session. Both paths use the same data name and pass
        /// initialize on unchanged. Example: Create() takes the factory path with initialize true.
        /// </summary>
        public static MedicalError Create(bool initialize = true, Domain.Session session = null)
        {
            if ((session == null))
            {
                return ((MedicalError)(EntityFactory.Create("IXRARIX.MEDICAL_ERROR", initialize)));
            }
            return ((MedicalError)(EntityLoader.Load(session, "IXRARIX.MEDICAL_ERROR", initialize)));
        }
        
        /// <summary>
        /// With no session, EntityCreator.Create builds an instance from the key. With a session,
        /// EntityFinder.Find looks the key up in that session. A null result casts to null; an
        /// object of another type makes the cast throw.
        /// </summary>
        public static MedicalError CreateFromValue(object key, Domain.Session session = null)
        {
            if ((session == null))
            {
                return ((MedicalError)(EntityCreator.Create("IXRARIX.MEDICAL_ERROR", key)));
            }
            return ((MedicalError)(EntityFinder.Find(session, "IXRARIX.MEDICAL_ERROR", key)));
        }
        
        /// <summary>
        /// Starts from the result that QueryBuilder.Build produces for this entity and context.
        /// Only when the context is a ColoredRecord or an ArchiveRule does it append
        /// IsMainErrorField; any other context gets the built result unchanged.
        /// </summary>
        public override ValidationResult ApplyFilter(ValidationContext context)
        {
            ValidationResult result = QueryBuilder.Build(this, context);
            if (((context is ColoredRecord) 
                        || (context is ArchiveRule)))
            {
                MemberAppender.Append(result, IsMainErrorField);
            }
            return result;
        }
        
        /// <summary>
        /// TextCompare.AreEqual matches the name "COLOR_TYPE". For it, the result is
        /// "MED_ERROR_MAIN" when BoolHelper.IsTrue accepts the value from
        /// ErrorFields.GetIsMainError, and "MED_ERROR_SECONDARY" for any value it does not accept.
        /// Every other name goes to AttributeResolver.Resolve, which also receives defaultValue.
        /// </summary>
        public override string ResolveAttribute(string attributeName, string defaultValue)
        {
            if (TextCompare.AreEqual(attributeName, "COLOR_TYPE"))
            {
                if (BoolHelper.IsTrue(ErrorFields.GetIsMainError(this)))
                {
                    return "MED_ERROR_MAIN";
                }
                return "MED_ERROR_SECONDARY";
            }
            return AttributeResolver.Resolve(this, attributeName, defaultValue);
        }
        
        /// <summary>
        /// Runs EntityInitializer.Initialize first, then registers the Editable, Visible and
        /// Deletable markers on changeContext in that order. The markers are the same for every
        /// item and field name passed in.
        /// </summary>
        public override void PopulateSchema(ChangeContext changeContext, EntityModels.EntityInstance item, string fieldName, ChangeInfo changeInfo)
        {
            EntityInitializer.Initialize(this, changeContext, item, fieldName, changeInfo);
            FieldRegistry.Register(changeContext, EntityModels.EntityInstance.Editable);
            FieldRegistry.Register(changeContext, EntityModels.EntityInstance.Visible);
            FieldRegistry.Register(changeContext, EntityModels.EntityInstance.Deletable);
        }
    }
}
