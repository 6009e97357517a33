/*
 * Holds one record of the entity "IES.VIOLATION_FROM_ISZL": an id, a text code, a date and an
 * assignable reference to an AccountCase. Plain fields are read as typed wrappers from the
 * property set; the reference is converted to its object on read and written through ValueWriter
 * on assignment. Create and Find pick the session-bound loader or finder when a session is given
 * and the default ones otherwise. The static constructor sets the column names used to address
 * these fields.
 */
using System;
using System.Data;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using TextValues;
using DateValues;
using Insurance.Claims;

namespace IszlViolations {
    [Serializable()]
    public partial class ViolationFromIszl : PersistentObjectBase {
        public ViolationFromIszl() : base("IES.VIOLATION_FROM_ISZL") {
        }

        protected ViolationFromIszl(string DataName) : base(DataName) {
        }

        protected ViolationFromIszl(ObjectDefinition m_oEntity, Session m_Session, object PKValue) : 
                base(m_oEntity, m_Session, PKValue) {
        }

        protected ViolationFromIszl(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Used to build instances bound to a definition, session and key, so Create and Find can
        /// cast what they get back.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition m_oEntity, Session m_Session, object PKValue) {
            return new ViolationFromIszl(m_oEntity, m_Session, PKValue);
        }

        protected override EntityInstance CreateCopy() {
            return new ViolationFromIszl(EntityHelper.GetDataName(this));
        }

        public IdValue ViolationFromIszlId {
            get {
                return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "ViolationFromIszlID")));
            }
        }

        public TextValue CodeV {
            get {
                return ((TextValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "CODE_V")));
            }
        }

        /// <summary>
        /// Despite its name this is a DateValue read from the field "DATA".
        /// </summary>
        public DateValue Data {
            get {
                return ((DateValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "DATA")));
            }
        }

        /// <summary>
        /// The property name differs from its key: CaseSchedule reads and writes the field
        /// "SchetSluch", which SchetSluchColumn also names, so searches for the key will not find
        /// the property name.
        /// </summary>
        public AccountCase CaseSchedule {
            get {
                return ((AccountCase)(ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetProperties(this), "SchetSluch"))));
            }
            set {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetProperties(this), "SchetSluch"), value);
            }
        }

        /// <summary>
        /// With defaults this runs EntityFactory.GetEntity("IES.VIOLATION_FROM_ISZL", true); with a
        /// session, EntityLoader.GetEntity(session, ...).
        /// </summary>
        public static ViolationFromIszl Create(bool forcedFill=true, Session session=null) {
            if ((session == null)) {
                return ((ViolationFromIszl)(EntityFactory.GetEntity("IES.VIOLATION_FROM_ISZL", forcedFill)));
            }
            else {
                return ((ViolationFromIszl)(EntityLoader.GetEntity(session, "IES.VIOLATION_FROM_ISZL", forcedFill)));
            }
        }

        /// <summary>
        /// obj goes to the finder as is; a wrong result type throws InvalidCastException, and null
        /// passes through.
        /// </summary>
        public static ViolationFromIszl Find(object obj, Session session=null) {
            if ((session == null)) {
                return ((ViolationFromIszl)(EntityCreator.FindBy("IES.VIOLATION_FROM_ISZL", obj)));
            }
            else {
                return ((ViolationFromIszl)(EntityFinder.FindBy(session, "IES.VIOLATION_FROM_ISZL", obj)));
            }
        }

        /// <summary>
        /// ViolationColumn is set to "Violation", a key none of the getters above use; the other
        /// four pair with properties, SchetSluchColumn with CaseSchedule.
        /// </summary>
        static ViolationFromIszl() {
            ViolationFromIszlIdColumn = new FieldName("ViolationFromIszlID");
            CodeVColumn = new FieldName("CODE_V");
            DataColumn = new FieldName("DATA");
            SchetSluchColumn = new FieldName("SchetSluch");
            ViolationColumn = new FieldName("Violation");
        }
    }
}
