/*
 * Defines the persistent queue entity stored under the data name "IES.RABBIT_QUEUE". It exposes
 * connection text fields, flag fields, a content-type code and a collection of redirects, each
 * read through FieldAccessor by its field name. The static FieldName keys are built once in the
 * static constructor. Validate and CreateChildCollection reuse them where a key object is needed
 * rather than a string. Instances come from GetList or GetItem, which use a session-free or a
 * session-bound loader. Validate checks sibling queues under the same parent and reports a
 * conflict on the IsUsingForLPU field, and InitializeFields sets a default after base
 * initialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CompanySettingsModel;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Integration.Queues;
using Runtime2;

namespace Messaging.Queues
{
    [Serializable]
    public class RabbitQueue : IntegrationQueue
    {
        /// <summary>
        /// Each key's text mirrors the string literal that the matching getter passes to
        /// FieldAccessor. Renaming a field means changing both the key text in the static
        /// constructor and the getter literal.
        /// </summary>
        public static readonly FieldName ServerNameKey;
        public static readonly FieldName UserNameKey;
        public static readonly FieldName PasswordKey;
        public static readonly FieldName IsRPCKey;
        public static readonly FieldName IsUsingHolderKey;
        public static readonly FieldName IsUsingForLPUKey;
        public static readonly FieldName MessageContentTypeKey;
        public static readonly FieldName RabbitRedirectsKey;

        static RabbitQueue() {
            ServerNameKey = new FieldName("ServerName");
            UserNameKey = new FieldName("UserName");
            PasswordKey = new FieldName("Password");
            IsRPCKey = new FieldName("IsRPC");
            IsUsingHolderKey = new FieldName("IsUsingHolder");
            IsUsingForLPUKey = new FieldName("IsUsingForLPU");
            MessageContentTypeKey = new FieldName("MessageContentType");
            RabbitRedirectsKey = new FieldName("RabbitRedirects");
        }
        /// <summary>
        /// Binds the instance to "IES.RABBIT_QUEUE". The list, lookup and column-set calls below
        /// use the same data name, so all of them must change together.
        /// </summary>
        public RabbitQueue()
            : base ("IES.RABBIT_QUEUE") {
        }

        protected RabbitQueue(string DataName)
            : base (DataName) {
        }

        protected RabbitQueue(ObjectDefinition od, Session apartment, object pkValue)
            : base (od, apartment, pkValue) {
        }

        /// <summary>
        /// This is the deserialization path kept alongside [Serializable]. It hands the stored info
        /// straight to the base and reads no field itself.
        /// </summary>
        protected RabbitQueue(SerializationInfo info, StreamingContext context)
            : base (info, context) {
        }

        /// <summary>
        /// When the framework supplies a definition, session and key, this override returns a
        /// RabbitQueue rather than a base entity, so loaded rows keep this type's properties.
        /// </summary>
        protected override EntityInstance CreateEntity(ObjectDefinition definition, Session session, object key) { return new RabbitQueue(definition, session, key); }

        /// <summary>
        /// Builds a new instance from this object's data name only; nothing in this method copies
        /// field values across.
        /// </summary>
        protected override EntityInstance CloneEntity() { return new RabbitQueue(EntityHelper.GetDataName(this)); }

        public TextValue ServerName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetData(this), "ServerName"); } }

        public TextValue UserName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetData(this), "UserName"); } }

        public TextValue Password { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetData(this), "Password"); } }

        public FlagValue IsRPC { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetData(this), "IsRPC"); } }

        public FlagValue IsUsingHolder { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetData(this), "IsUsingHolder"); } }

        public FlagValue IsUsingForLPU { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetData(this), "IsUsingForLPU"); } }

        public CodeValue MessageContentType { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetData(this), "MessageContentType"); } }

        public EntityCollection RabbitRedirects { get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetData(this), "RabbitRedirects"); } }

        /// <summary>
        /// With no session the result comes from EntityFactory.CreateList, and with a session it is
        /// loaded through that session. In both cases load is forwarded unchanged.
        /// </summary>
        public static RabbitQueue GetList(bool load = true, Session session = null) {
            if (session == null)
                return (RabbitQueue)EntityFactory.CreateList("IES.RABBIT_QUEUE", load);
            return (RabbitQueue)EntityLoader.LoadList(session, "IES.RABBIT_QUEUE", load);
        }

        /// <summary>
        /// Key lookup follows the same split: EntityCreator when no session is given, otherwise
        /// EntityFinder scoped to the given session.
        /// </summary>
        public static RabbitQueue GetItem(object key, Session session = null) {
            if (session == null)
                return (RabbitQueue)EntityCreator.GetByKey("IES.RABBIT_QUEUE", key);
            return (RabbitQueue)EntityFinder.FindByKey(session, "IES.RABBIT_QUEUE", key);
        }

        protected override Validation.ValidationResult Validate(Validation.ValidationContext context) {
            // Base validation runs first. Its result is the object that any conflict error is
            // added to and then returned.
            Validation.ValidationResult result = EntityValidator.ValidateBase(this, context);
            // The sibling check runs only when this queue's flag is non-null and set. Otherwise
            // the base result is returned untouched.
            if (!NullChecker.IsNull(QueueFields.ReadFlag(this)) && FlagConverter.IsSet(QueueFields.ReadFlag(this))) {
                bool isError = false;
                // This walks every queue in the owner's collection, skipping this one, so the
                // peer flag read on each other item decides the outcome.
                IEnumerator<EntityInstance> enumerator = EnumerableHelper.GetEnumerator(CollectionHelper.GetItems(QueueOwner.GetOwnerCollection(this)));
                try {
                    while (EnumeratorHelper.MoveNext(enumerator)) {
                        IntegrationQueue item = (IntegrationQueue)enumerator.Current;
                        // A sibling counts only if it is a different object, is a RabbitQueue, and
                        // has a parent key equal to this queue's parent key. Example: this queue A
                        // and queue B share a parent and B's peer flag is set, so an error is
                        // raised. Queue C under another parent is ignored whatever its flag.
                        if (!ReferenceEquals(item, this) && item is RabbitQueue && ValueComparer.AreEqual(KeyHelper.GetKey(ParentAccessor.GetParentOf(item)), KeyHelper.GetKey(ParentAccessor.GetParent(this)))) {
                            RabbitQueue other = (RabbitQueue)item;
                            if (!NullChecker.IsNull(QueueFields.ReadPeerFlag(other)) && FlagConverter.IsSet(QueueFields.ReadPeerFlag(other))) {
                                isError = true;
                                // Leaving at the first match is enough, since one conflicting
                                // sibling already decides the single error.
                                break;
                            }
                        }
                    }
                } finally {
                    // Disposal sits in finally, so the enumerator is released even when a cast or
                    // accessor inside the loop throws.
                    if (enumerator != null)
                        DisposeHelper.Dispose(enumerator);
                }
                // The error is attached to IsUsingForLPUKey, so it appears on that field rather
                // than on the flag that started the check.
                if (isError)
                    ErrorReporter.AddError(result, this, IsUsingForLPUKey, "Уже выбрана другая очередь для такого взаимодействия");
            }
            return result;
        }

        public override Relations.ValidationResult CreateChildCollection(Relations.ValidationContext context) {
            Relations.ValidationResult result = QueryBuilder.CreateChildCollection(this, context);
            // Extra column sets are added only for validation contexts; other contexts get the
            // base child collection unchanged.
            if (context is Validation.ValidationContext) {
                // This set combines the company-settings descriptor, the integration-queues key,
                // this entity's data name and IsUsingForLPUKey into one column set.
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { IntegrationQueue.CompanySettingsDescriptor, CompanySettings2.IntegrationQueuesKey, new EntityNameRef("IES.RABBIT_QUEUE"), IsUsingForLPUKey }));
                PropertyAdder.Add(result, new ColumnSet((KeyAttributeInfo)MessageContentTypeKey));
            }
            return result;
        }

        protected override void InitializeFields() {
            // Base initialization runs first, so the false default set next is applied after
            // whatever the base assigns.
            BaseInitializer.InitializeFields(this);
            FieldDefaults.SetDefault(QueueFields.GetDefaultField(this), false);
        }
    }
}
