/*
 * Defines the persistent link entity stored as "IES.REMOTE_SERVERS_LINK". It holds an identifier
 * and two references: one to a RemoteServers entity and one to a MedicalOrgForm through the F003Mo
 * field. Both reference properties convert the stored field to an entity when read and write the
 * assigned entity back through ValueWriter. Instances come from GetList or GetItem, which pick a
 * session-free or a session-bound loader depending on whether a session is supplied.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Medical.OrgRegistry;
using Remoting.Servers;
using Runtime2;
using Types;

namespace Remoting.Links
{
    [Serializable]
    public class RemoteServersLink : PersistentObjectBase
    {
        /// <summary>
        /// The key texts must stay identical to the literals used by the getters and setters below.
        /// </summary>
        public static readonly FieldName RemoteServersLinkIDKey;
        public static readonly FieldName RemoteServersKey;
        public static readonly FieldName F003MoKey;

        static RemoteServersLink() {
            RemoteServersLinkIDKey = new FieldName("RemoteServersLinkID");
            RemoteServersKey = new FieldName("RemoteServers");
            F003MoKey = new FieldName("F003Mo");
        }
        /// <summary>
        /// Binds the instance to "IES.REMOTE_SERVERS_LINK", the same data name used by GetList and
        /// GetItem.
        /// </summary>
        public RemoteServersLink()
            : base ("IES.REMOTE_SERVERS_LINK") {
        }

        protected RemoteServersLink(string DataName)
            : base (DataName) {
        }

        protected RemoteServersLink(ObjectDefinition od, Session apartment, object pkValue)
            : base (od, apartment, pkValue) {
        }

        protected RemoteServersLink(SerializationInfo info, StreamingContext context)
            : base (info, context) {
        }

        protected override EntityInstance CreateEntity(ObjectDefinition definition, Session session, object key) { return new RemoteServersLink(definition, session, key); }

        protected override EntityInstance CloneEntity() { return new RemoteServersLink(EntityHelper.GetDataName(this)); }

        public IdValue RemoteServersLinkID { get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetData(this), "RemoteServersLinkID"); } }

        /// <summary>
        /// The getter casts the converted value to RemoteServers, so a field holding another entity
        /// type would make the cast throw. The setter writes into the same named field.
        /// </summary>
        public RemoteServers RemoteServers { get { return (RemoteServers)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetData(this), "RemoteServers")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "RemoteServers"), value); } }

        /// <summary>
        /// F003Mo works the same way but casts to MedicalOrgForm; its name is kept verbatim in the
        /// key, the getter and the setter.
        /// </summary>
        public MedicalOrgForm F003Mo { get { return (MedicalOrgForm)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetData(this), "F003Mo")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "F003Mo"), value); } }

        /// <summary>
        /// A null session builds the list through EntityFactory; otherwise EntityLoader loads it
        /// within the given session.
        /// </summary>
        public static RemoteServersLink GetList(bool load = true, Session session = null) {
            if (session == null)
                return (RemoteServersLink)EntityFactory.CreateList("IES.REMOTE_SERVERS_LINK", load);
            return (RemoteServersLink)EntityLoader.LoadList(session, "IES.REMOTE_SERVERS_LINK", load);
        }

        /// <summary>
        /// Key lookup uses EntityCreator when there is no session and EntityFinder scoped to the
        /// session otherwise.
        /// </summary>
        public static RemoteServersLink GetItem(object key, Session session = null) {
            if (session == null)
                return (RemoteServersLink)EntityCreator.GetByKey("IES.REMOTE_SERVERS_LINK", key);
            return (RemoteServersLink)EntityFinder.FindByKey(session, "IES.REMOTE_SERVERS_LINK", key);
        }
    }
}
