/*
 * Maps one row of IXRARIX.V024_DOP_KR to a typed record whose columns are read by name through
 * FieldAccessor and cast to IdValue, TextValue or DateValue. Open and OpenByKey choose between a
 * session-free factory and a session-bound loader or finder. CreateWith keeps instances made by
 * the base class typed as DopKrRecord. The data-name literal must stay identical in the default
 * constructor and in all four factory calls.
 */
namespace Ixrarix.DopKr {
    using System;
    using Common.Data;
    using EntityModels;
    using Data2;
    using FieldNames;
    using Domain;
    using Runtime2;
    using b48ed280d5714673a5a2285833469aac;

    /// <summary>
    /// Record of the extra-criteria reference book, bound to the data name IXRARIX.V024_DOP_KR,
    /// which every factory call in this class repeats and must keep matching.
    /// </summary>
    [Serializable()]
    public class DopKrRecord : PersistentObjectBase {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public DopKrRecord() : 
                base("IXRARIX.V024_DOP_KR") {
        }
        
        /// <summary>
        /// Gives subclasses another data name for the same accessors; CreateCopy resolves here
        /// because it passes a single argument.
        /// </summary>
        protected DopKrRecord(string DataName) : 
                base(DataName) {
        }
        
        protected DopKrRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Only forwards deserialization data to the base class, as the type is marked
        /// [Serializable].
        /// </summary>
        protected DopKrRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityInstance CreateWith(ObjectDefinition definition, Session session, object pkValue) {
            return new DopKrRecord(definition, session, pkValue);
        }
        
        protected override EntityInstance CreateCopy() {
            // EntityHelper.osj(this) supplies the data name of the copy; no column values are
            // passed along here.
            return new DopKrRecord(EntityHelper.osj(this));
        }
        
        /// <summary>
        /// Each FieldName literal repeats the string its accessor passes to FieldAccessor, so a
        /// column rename must change both places.
        /// </summary>
        public static FieldNames.FieldName DopKrIdField = new FieldNames.FieldName("V024DopKrID");
        
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue DopKrId() {
            return ((Types.IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V024DopKrID")));
        }
        
        public static FieldNames.FieldName IdDkkField = new FieldNames.FieldName("IDDKK");
        
        /// <summary>
        /// Идентификатор ДКК
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue IdDkk() {
            // Both IDDKK and DKKNAME are read as TextValue; the cast throws InvalidCastException
            // if an object of another type is stored.
            return ((__ne48c0643124cfecc19c98cff.TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDDKK")));
        }
        
        public static FieldNames.FieldName DkkNameField = new FieldNames.FieldName("DKKNAME");
        
        /// <summary>
        /// Наименование ДКК
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public __ne48c0643124cfecc19c98cff.TextValue DkkName() {
            return ((__ne48c0643124cfecc19c98cff.TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DKKNAME")));
        }
        
        public static FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DATEBEG");
        
        /// <summary>
        /// Дата начала действия записи
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateBegin() {
            // DATEBEG and DATEEND are read independently; nothing in this class relates them to
            // each other or to the current date.
            return ((DateValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEBEG")));
        }
        
        public static FieldNames.FieldName DateEndField = new FieldNames.FieldName("DATEEND");
        
        /// <summary>
        /// Дата окончания действия записи
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue DateEnd() {
            return ((DateValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEEND")));
        }
        
        public static DopKrRecord Open(bool flag = true, Session session = null) {
            if ((session == null)) {
                // Without a session the factory gets only the data name and flag, which defaults
                // to true.
                return ((DopKrRecord)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V024_DOP_KR", flag)));
            }
            else {
                return ((DopKrRecord)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IXRARIX.V024_DOP_KR", flag)));
            }
        }
        
        public static DopKrRecord OpenByKey(object key, Session session = null) {
            if ((session == null)) {
                return ((DopKrRecord)(EntityCreator.osz("IXRARIX.V024_DOP_KR", key)));
            }
            else {
                // With a session the key goes to EntityFinder together with it; a null session
                // routes it to EntityCreator.osz instead.
                return ((DopKrRecord)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IXRARIX.V024_DOP_KR", key)));
            }
        }
    }
}
