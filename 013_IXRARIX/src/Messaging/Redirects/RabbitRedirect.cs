/*
 * Defines the persistent redirect entity stored as "IES.RABBIT_REDIRECT", with an identifier, two
 * text fields and a reference to a RabbitQueue. Each property reads its field by string name from
 * the entity's data. The RabbitQueue property converts that field to an entity when read and
 * writes through ValueWriter when assigned. GetList and GetItem choose a session-free or a
 * session-bound loader depending on whether a session is passed.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Messaging.Queues;
using Runtime2;
using Types;

namespace Messaging.Redirects
{
    [Serializable]
    public class RabbitRedirect : PersistentObjectBase
    {
        /// <summary>
        /// Each key's text must match the string literal that the corresponding getter passes to
        /// FieldAccessor.
        /// </summary>
        public static readonly FieldName RabbitRedirectIDKey;
        public static readonly FieldName ResultKey;
        public static readonly FieldName ReplyToKey;
        public static readonly FieldName RabbitQueueKey;

        static RabbitRedirect() {
            RabbitRedirectIDKey = new FieldName("RabbitRedirectID");
            ResultKey = new FieldName("Result");
            ReplyToKey = new FieldName("ReplyTo");
            RabbitQueueKey = new FieldName("RabbitQueue");
        }
        public RabbitRedirect()
            : base ("IES.RABBIT_REDIRECT") {
        }

        protected RabbitRedirect(string DataName)
            : base (DataName) {
        }

        protected RabbitRedirect(ObjectDefinition od, Session apartment, object pkValue)
            : base (od, apartment, pkValue) {
        }

        protected RabbitRedirect(SerializationInfo info, StreamingContext context)
            : base (info, context) {
        }

        /// <summary>
        /// Makes sure entities the framework creates for this definition come back as
        /// RabbitRedirect instances.
        /// </summary>
        protected override EntityInstance CreateEntity(ObjectDefinition definition, Session session, object key) { return new RabbitRedirect(definition, session, key); }

        protected override EntityInstance CloneEntity() { return new RabbitRedirect(EntityHelper.GetDataName(this)); }

        public IdValue RabbitRedirectID { get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetData(this), "RabbitRedirectID"); } }

        public TextValue Result { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetData(this), "Result"); } }

        public TextValue ReplyTo { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetData(this), "ReplyTo"); } }

        /// <summary>
        /// The getter casts the result of ValueConverter.ToEntity to RabbitQueue, so a stored
        /// reference that resolves to another type makes the cast throw InvalidCastException.
        /// </summary>
        public RabbitQueue RabbitQueue { get { return (RabbitQueue)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetData(this), "RabbitQueue")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetData(this), "RabbitQueue"), value); } }

        /// <summary>
        /// A null session selects EntityFactory; any other session routes the load through
        /// EntityLoader with that session.
        /// </summary>
        public static RabbitRedirect GetList(bool load = true, Session session = null) {
            if (session == null)
                return (RabbitRedirect)EntityFactory.CreateList("IES.RABBIT_REDIRECT", load);
            return (RabbitRedirect)EntityLoader.LoadList(session, "IES.RABBIT_REDIRECT", load);
        }

        public static RabbitRedirect GetItem(object key, Session session = null) {
            if (session == null)
                return (RabbitRedirect)EntityCreator.GetByKey("IES.RABBIT_REDIRECT", key);
            return (RabbitRedirect)EntityFinder.FindByKey(session, "IES.RABBIT_REDIRECT", key);
        }
    }
}
