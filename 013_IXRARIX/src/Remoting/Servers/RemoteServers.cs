/*
 * Defines the persistent server entity stored as "IES.REMOTE_SERVERS". It has an identifier, text
 * fields for IP, endpoint name and name, an active flag and a RemoteServersLinks collection. Every
 * property here is getter-only and returns the field object fetched by name, so this class
 * declares no setter for any of them. GetList and GetItem choose session-free or session-bound
 * loading by whether a session is passed.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;

namespace Remoting.Servers
{
    [Serializable]
    public class RemoteServers : PersistentObjectBase
    {
        /// <summary>
        /// Each key's text must equal the string literal its getter passes to FieldAccessor, or the
        /// key and the property would point at different fields.
        /// </summary>
        public static readonly FieldName RemoteServersIDKey;
        public static readonly FieldName IPKey;
        public static readonly FieldName EndpointNameKey;
        public static readonly FieldName IsActiveKey;
        public static readonly FieldName NameKey;
        public static readonly FieldName RemoteServersLinksKey;

        static RemoteServers() {
            RemoteServersIDKey = new FieldName("RemoteServersID");
            IPKey = new FieldName("IP");
            EndpointNameKey = new FieldName("EndpointName");
            IsActiveKey = new FieldName("IsActive");
            NameKey = new FieldName("Name");
            RemoteServersLinksKey = new FieldName("RemoteServersLinks");
        }
        /// <summary>
        /// Binds the instance to "IES.REMOTE_SERVERS", the same data name GetList and GetItem pass
        /// to the loaders.
        /// </summary>
        public RemoteServers()
            : base ("IES.REMOTE_SERVERS") {
        }

        protected RemoteServers(string DataName)
            : base (DataName) {
        }

        protected RemoteServers(ObjectDefinition od, Session apartment, object pkValue)
            : base (od, apartment, pkValue) {
        }

        protected RemoteServers(SerializationInfo info, StreamingContext context)
            : base (info, context) {
        }

        /// <summary>
        /// The framework calls this with a definition, session and key, and gets back a
        /// RemoteServers so that loaded rows expose this type's properties.
        /// </summary>
        protected override EntityInstance CreateEntity(ObjectDefinition definition, Session session, object key) { return new RemoteServers(definition, session, key); }

        /// <summary>
        /// Creates a fresh instance from this object's data name; no field values are copied in
        /// this method.
        /// </summary>
        protected override EntityInstance CloneEntity() { return new RemoteServers(EntityHelper.GetDataName(this)); }

        public IdValue RemoteServersID { get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetData(this), "RemoteServersID"); } }

        public TextValue IP { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetData(this), "IP"); } }

        public TextValue EndpointName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetData(this), "EndpointName"); } }

        /// <summary>
        /// Returned as a FlagValue field object, so callers read or test the flag through that
        /// value rather than a bool.
        /// </summary>
        public FlagValue IsActive { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetData(this), "IsActive"); } }

        public TextValue Name { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetData(this), "Name"); } }

        /// <summary>
        /// Returned as an untyped EntityCollection; nothing here casts its items to
        /// RemoteServersLink.
        /// </summary>
        public EntityCollection RemoteServersLinks { get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetData(this), "RemoteServersLinks"); } }

        /// <summary>
        /// A null session uses EntityFactory.CreateList; otherwise EntityLoader loads within that
        /// session. The load argument is forwarded unchanged either way.
        /// </summary>
        public static RemoteServers GetList(bool load = true, Session session = null) {
            if (session == null)
                return (RemoteServers)EntityFactory.CreateList("IES.REMOTE_SERVERS", load);
            return (RemoteServers)EntityLoader.LoadList(session, "IES.REMOTE_SERVERS", load);
        }

        /// <summary>
        /// Lookup by key uses EntityCreator without a session and EntityFinder scoped to the given
        /// session otherwise.
        /// </summary>
        public static RemoteServers GetItem(object key, Session session = null) {
            if (session == null)
                return (RemoteServers)EntityCreator.GetByKey("IES.REMOTE_SERVERS", key);
            return (RemoteServers)EntityFinder.FindByKey(session, "IES.REMOTE_SERVERS", key);
        }
    }
}
