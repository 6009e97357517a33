/*
 * Holds one record of the entity "IES.ALLOWED_DISP_RSLT": an id and begin and end dates that can
 * only be read, plus two references, to a DispositionType and a DispositionResult, that can be
 * read and assigned. Reading a reference fetches its field and converts it into the related object
 * with ValueConverter.ToObject; assigning hands the object to ValueWriter.SetValue on the same
 * field. Create and Find use the session-bound loader or finder when a session is given and the
 * default factory or finder otherwise. The static constructor keeps column names equal to the
 * field keys.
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
using DateValues;
using App.Dispositions;
using App.DispositionResults;

namespace DispositionResults {
    [Serializable()]
    public partial class AllowedDispResult : PersistentObjectBase {
        public AllowedDispResult() : base("IES.ALLOWED_DISP_RSLT") {
        }

        protected AllowedDispResult(string DataName) : base(DataName) {
        }

        protected AllowedDispResult(ObjectDefinition m_oEntity, Session m_Session, object PKValue) : 
                base(m_oEntity, m_Session, PKValue) {
        }

        protected AllowedDispResult(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// Builds an instance tied to the given definition, session and primary key, so the base
        /// type's instances are AllowedDispResult and casts in Create and Find succeed.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition m_oEntity, Session m_Session, object PKValue) {
            return new AllowedDispResult(m_oEntity, m_Session, PKValue);
        }

        protected override EntityInstance CreateCopy() {
            // Only the data name is passed, so the copy carries no session or key of its own.
            return new AllowedDispResult(EntityHelper.GetDataName(this));
        }

        public IdValue AllowedDispResultId {
            get {
                return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "AllowedDispRsltID")));
            }
        }

        public DateValue DateBegin {
            get {
                return ((DateValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "DateBegin")));
            }
        }

        public DateValue DateEnd {
            get {
                return ((DateValue)(FieldAccessor.GetField(EntityAccess.GetProperties(this), "DateEnd")));
            }
        }

        public DispositionType DispositionType {
            get {
                // The raw field is not returned; ToObject turns it into a DispositionType, and the
                // cast throws InvalidCastException if another type comes back.
                return ((DispositionType)(ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetProperties(this), "V016Dispt"))));
            }
            set {
                // Setter and getter share the key "V016Dispt", so an assigned value is what the
                // next read converts back.
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetProperties(this), "V016Dispt"), value);
            }
        }

        public DispositionResult DispositionResult {
            get {
                // Same pattern as DispositionType, on the field "V017DispResult".
                return ((DispositionResult)(ValueConverter.ToObject(FieldAccessor.GetField(EntityAccess.GetProperties(this), "V017DispResult"))));
            }
            set {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetProperties(this), "V017DispResult"), value);
            }
        }

        /// <summary>
        /// With the defaults this is EntityFactory.GetEntity("IES.ALLOWED_DISP_RSLT", true); a
        /// non-null session goes to EntityLoader instead.
        /// </summary>
        public static AllowedDispResult Create(bool forcedFill=true, Session session=null) {
            if ((session == null)) {
                return ((AllowedDispResult)(EntityFactory.GetEntity("IES.ALLOWED_DISP_RSLT", forcedFill)));
            }
            else {
                return ((AllowedDispResult)(EntityLoader.GetEntity(session, "IES.ALLOWED_DISP_RSLT", forcedFill)));
            }
        }

        /// <summary>
        /// obj is passed on unchanged; a null result stays null through the cast.
        /// </summary>
        public static AllowedDispResult Find(object obj, Session session=null) {
            if ((session == null)) {
                return ((AllowedDispResult)(EntityCreator.FindBy("IES.ALLOWED_DISP_RSLT", obj)));
            }
            else {
                return ((AllowedDispResult)(EntityFinder.FindBy(session, "IES.ALLOWED_DISP_RSLT", obj)));
            }
        }

        /// <summary>
        /// Each name must equal the key its property uses, e.g. "V016Dispt" for DispositionType.
        /// </summary>
        static AllowedDispResult() {
            AllowedDispResultIdColumn = new FieldName("AllowedDispRsltID");
            DateBeginColumn = new FieldName("DateBegin");
            DateEndColumn = new FieldName("DateEnd");
            DispositionTypeColumn = new FieldName("V016Dispt");
            DispositionResultColumn = new FieldName("V017DispResult");
        }
    }
}
