/*
 * Holds one record of the entity "IES.VIOLATION" as a read-only id, code and name, each fetched by
 * key from the property set and cast to its value type. Create and Find choose the session-bound
 * loader or finder when given a session and the default factory or finder otherwise. The static
 * constructor sets column names equal to the getters' keys.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using TextValues;

namespace Violations {
    [Serializable()]
    public partial class Violation : PersistentObjectBase {
        public Violation() : base("IES.VIOLATION") {
        }

        protected Violation(string DataName) : base(DataName) {
        }

        protected Violation(ObjectDefinition m_oEntity, Session m_Session, object PKValue) : 
                base(m_oEntity, m_Session, PKValue) {
        }

        protected Violation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Lets the base type build Violation instances bound to a definition, session and key.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition m_oEntity, Session m_Session, object PKValue) {
            return new Violation(m_oEntity, m_Session, PKValue);
        }

        protected override EntityInstance CreateCopy() {
            // The copy receives only the data name, with no session or key.
            return new Violation(EntityHelper.GetDataName(this));
        }

        public IdValue ViolationId {
            get {
                return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "ViolationID")));
            }
        }

        public TextValue Code {
            get {
                // Keys here are mixed case ("Code", "Name"); they must match CodeColumn and
                // NameColumn exactly.
                return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "Code")));
            }
        }

        public TextValue Name {
            get {
                return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "Name")));
            }
        }

        /// <summary>
        /// With the defaults this is EntityFactory.GetEntity("IES.VIOLATION", true).
        /// </summary>
        public static Violation Create(bool forcedFill=true, Session session=null) {
            if ((session == null)) {
                return ((Violation)(EntityFactory.GetEntity("IES.VIOLATION", forcedFill)));
            }
            else {
                return ((Violation)(EntityLoader.GetEntity(session, "IES.VIOLATION", forcedFill)));
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException on a non-Violation result; null passes through.
        /// </summary>
        public static Violation Find(object obj, Session session=null) {
            if ((session == null)) {
                return ((Violation)(EntityCreator.FindBy("IES.VIOLATION", obj)));
            }
            else {
                return ((Violation)(EntityFinder.FindBy(session, "IES.VIOLATION", obj)));
            }
        }

        /// <summary>
        /// Renaming a key here without its getter splits property reads from column-based queries.
        /// </summary>
        static Violation() {
            ViolationIdColumn = new FieldName("ViolationID");
            CodeColumn = new FieldName("Code");
            NameColumn = new FieldName("Name");
        }
    }
}
