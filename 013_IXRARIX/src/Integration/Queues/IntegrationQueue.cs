/*
 * Maps one record of the data name "IXRARIX.INTEGRATION_QUEUE" to a typed object. Each accessor
 * looks up a named field in this entity's field store and casts the result, so values are read
 * through the runtime and not kept in local fields. Callers get records through NewQueue or
 * FromKey. Each of these takes a session-bound path when a session is given and a sessionless path
 * otherwise. The runtime calls back into CreateEntity and CloneEntity to build instances, and into
 * InitializeFields to write defaults on a new record.
 */
namespace Integration.Queues
{
    [global::System.Serializable()]
    public partial class IntegrationQueue : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Creates an unbound record for the data name "IXRARIX.INTEGRATION_QUEUE". NewQueue and
        /// FromKey use the same string, so a rename has to change all three places together.
        /// </summary>
        public IntegrationQueue() : 
                base("IXRARIX.INTEGRATION_QUEUE")
        {
        }
        
        /// <summary>
        /// Lets a subclass bind to another data name while reusing every accessor here. Field
        /// lookups go by string, so that other definition must carry the same field names.
        /// </summary>
        protected IntegrationQueue(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// Binds the instance to a loaded definition, a session and a primary key value.
        /// CreateEntity builds instances through this constructor.
        /// </summary>
        protected IntegrationQueue(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor for the [Serializable] type. It passes the SerializationInfo
        /// and StreamingContext straight to the base and adds nothing of its own.
        /// </summary>
        protected IntegrationQueue(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>
        /// Runs once, before the type is first used, and builds one FieldName per stored field.
        /// Each string must equal the one the matching accessor passes. For example,
        /// IsSignResponseDescriptor and IsSignResponse both use the stored spelling
        /// "IsSignResonse", not the method's spelling.
        /// </summary>
        static IntegrationQueue()
        {
            IntegrationQueueIdDescriptor = new FieldNames.FieldName("IntegrationQueueID");
            InputDescriptor = new FieldNames.FieldName("Input");
            OutputDescriptor = new FieldNames.FieldName("Output");
            TimeOutDescriptor = new FieldNames.FieldName("TimeOut");
            NameDescriptor = new FieldNames.FieldName("Name");
            NameZipLexemDescriptor = new FieldNames.FieldName("NameZipLexem");
            ThreadCountDescriptor = new FieldNames.FieldName("ThreadCount");
            IsSignedContentDescriptor = new FieldNames.FieldName("IsSignedContent");
            IsZipFlkDescriptor = new FieldNames.FieldName("IsZipFLK");
            IsSignResponseDescriptor = new FieldNames.FieldName("IsSignResonse");
            StateDescriptor = new FieldNames.FieldName("State");
            ProcessNameCodeDescriptor = new FieldNames.FieldName("ProcessNameCode");
            SignatureCheckDescriptor = new FieldNames.FieldName("SignatureCheck");
            SignatureRevocationModeDescriptor = new FieldNames.FieldName("SignatureRevocationMode");
            SignatureTypeDescriptor = new FieldNames.FieldName("SignatureType");
            SaveAnswersDescriptor = new FieldNames.FieldName("SaveAnswers");
            EntityTypeDescriptor = new FieldNames.FieldName("EntityType");
            CompanySettingsDescriptor = new FieldNames.FieldName("CompanySettings");
            QueueResponsesDescriptor = new FieldNames.FieldName("QueueResponses");
            QueueSignaturesDescriptor = new FieldNames.FieldName("QueueSignatures");
        }
        
        /// <summary>
        /// Factory hook for the base class. It returns an IntegrationQueue, not a plain entity, so
        /// the objects the runtime builds can be cast to this type, as NewQueue and FromKey do.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition definition, Domain.Session session, object primaryKeyValue)
        {
            return new IntegrationQueue(definition, session, primaryKeyValue);
        }
        protected override EntityModels.EntityInstance CloneEntity()
        {
            // Passes the helper's result for this instance to the one-argument constructor, so the
            // clone is always a new IntegrationQueue object.
            return new IntegrationQueue(Runtime2.EntityHelper.osj(this));
        }
        
        public Types.IdValue IntegrationQueueId()
        {
            // Every plain read accessor follows this pattern: get the field store for this entity,
            // look up the field by its stored name, then cast. A null value passes through the
            // cast. A value of another type throws InvalidCastException at run time, not at
            // compile time.
            return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IntegrationQueueID")));
        }
        
        public __ne48c0643124cfecc19c98cff.TextValue Input()
        {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Input")));
        }
        
        public __ne48c0643124cfecc19c98cff.TextValue Output()
        {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Output")));
        }
        
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue TimeOut()
        {
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TimeOut")));
        }
        
        public __ne48c0643124cfecc19c98cff.TextValue Name()
        {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Name")));
        }
        
        public __ne48c0643124cfecc19c98cff.TextValue NameZipLexem()
        {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NameZipLexem")));
        }
        
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue ThreadCount()
        {
            return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ThreadCount")));
        }
        
        public __n3bc8671d28339bdca1440b46.FlagValue IsSignedContent()
        {
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsSignedContent")));
        }
        
        public __n3bc8671d28339bdca1440b46.FlagValue IsZipFlk()
        {
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsZipFLK")));
        }
        
        public __n3bc8671d28339bdca1440b46.FlagValue IsSignResponse()
        {
            // The method name and the stored field name are spelled differently, and the lookup
            // uses the stored spelling.
            return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsSignResonse")));
        }
        
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue State()
        {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "State")));
        }
        
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue ProcessNameCode()
        {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ProcessNameCode")));
        }
        
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue SignatureCheck()
        {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SignatureCheck")));
        }
        
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue SignatureRevocationMode()
        {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SignatureRevocationMode")));
        }
        
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue SignatureType()
        {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SignatureType")));
        }
        
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue SaveAnswers()
        {
            return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SaveAnswers")));
        }
        
        public __n515363ab2484adad2abe5726.EntityCollection EntityType()
        {
            // Unlike the plain accessors, this one passes the field value through a conversion
            // helper before the cast, and it is paired with a setter.
            return (__n515363ab2484adad2abe5726.EntityCollection)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "EntityType"));
        }
        
        public void SetEntityType(__n515363ab2484adad2abe5726.EntityCollection value)
        {
            // Writes through the same lookup that EntityType reads from, so reads and writes both
            // depend on the "EntityType" string.
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "EntityType"), value);
        }
        
        public CompanySettingsModel.CompanySettings2 CompanySettings()
        {
            // Same converted read as EntityType, here typed as CompanySettings2.
            // SetCompanySettings below writes to the same "CompanySettings" field.
            return (CompanySettingsModel.CompanySettings2)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CompanySettings"));
        }
        
        public void SetCompanySettings(CompanySettingsModel.CompanySettings2 value)
        {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "CompanySettings"), value);
        }
        
        public __nef40760483bc017dbaefce9e.EntityCollection QueueResponses()
        {
            // No setter accompanies this accessor or QueueSignatures. Both cast the stored value
            // directly, without the conversion helper that EntityType and CompanySettings use.
            return ((__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "QueueResponses")));
        }
        
        public __nef40760483bc017dbaefce9e.EntityCollection QueueSignatures()
        {
            return ((__nef40760483bc017dbaefce9e.EntityCollection)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "QueueSignatures")));
        }
        
        public static IntegrationQueue NewQueue(bool initialize = true, Domain.Session session = null)
        {
            // A null session selects the sessionless factory, and any other session creates the
            // record through that session. The initialize flag is passed on unchanged on both
            // paths.
            if ((session == null))
            {
                return ((IntegrationQueue)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.INTEGRATION_QUEUE", initialize)));
            }
            else
            {
                return ((IntegrationQueue)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.INTEGRATION_QUEUE", initialize)));
            }
        }
        
        public static IntegrationQueue FromKey(object key, Domain.Session session = null)
        {
            // Same split as NewQueue: with no session the key goes to the sessionless helper,
            // otherwise it is resolved through the given session. Both paths cast the result, so a
            // non-null record of another type makes the cast throw InvalidCastException.
            if ((session == null))
            {
                return ((IntegrationQueue)(Runtime2.EntityCreator.osz("IXRARIX.INTEGRATION_QUEUE", key)));
            }
            else
            {
                return ((IntegrationQueue)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.INTEGRATION_QUEUE", key)));
            }
        }
        
        /// <summary>
        /// Override that sets defaults on a fresh record. It first calls a helper on this entity.
        /// It then writes the literals 0, 1, 10, 4095, 0, false and 0 in that order, each through a
        /// field handle fetched for this entity. To change a default, edit the literal in its own
        /// call.
        /// </summary>
        protected override void InitializeFields()
        {
            Runtime2.ata.oly(this);
            Runtime2.ce8068dd979147aeb70a48b8c6109f81.faf73f5e59914b8d953501dc233ba411(Runtime2.b841c02193244490987bc1c0c1e3b737.ca7bcdb463294e58ab26d5c63d8f3128(this), 0);
            Runtime2.f0b0f4c86c734cad99df88de7726cd93.oqx(Runtime2.bbr.pqb(this), 1);
            Runtime2.f0b0f4c86c734cad99df88de7726cd93.oqx(Runtime2.bbr.pqc(this), 10);
            Runtime2.ce8068dd979147aeb70a48b8c6109f81.faf73f5e59914b8d953501dc233ba411(Runtime2.b841c02193244490987bc1c0c1e3b737.ppw(this), 4095);
            Runtime2.ce8068dd979147aeb70a48b8c6109f81.faf73f5e59914b8d953501dc233ba411(Runtime2.b841c02193244490987bc1c0c1e3b737.ppx(this), 0);
            Runtime2.bao.d4554a6bbed141cb91e71e322c8b1f0a(Runtime2.bbs.pqe(this), false);
            Runtime2.ce8068dd979147aeb70a48b8c6109f81.faf73f5e59914b8d953501dc233ba411(Runtime2.b841c02193244490987bc1c0c1e3b737.ppy(this), 0);
        }
    }
}
