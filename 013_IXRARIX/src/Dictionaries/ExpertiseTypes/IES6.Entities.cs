/*
 * Represents records stored under "IES.EXPERTISE_TYPE_PODVID" as an entity with a read-only
 * ExpertiseTypePodvidID key and read-only Code and Name text values. Instances are created by the
 * public constructor with that data name, by the runtime's CreateFromSession and CreateCopy
 * overrides, or by deserialization. Retrieval goes through Find and FindByKey, which branch on
 * whether a session is passed. The getters and the static constructor name the same three fields
 * with matching string literals.
 */
namespace Dictionaries.ExpertiseTypes {
    [System.Serializable()]
    public partial class ExpertiseTypePodvid : Common.Data.PersistentObjectBase {
        
        public ExpertiseTypePodvid() : 
                base("IES.EXPERTISE_TYPE_PODVID") {
        }
        
        protected ExpertiseTypePodvid(string DataName) : 
                base(DataName) {
        }
        
        protected ExpertiseTypePodvid(global::Data2.ObjectDefinition od,  global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Uses the standard ISerializable deserialization signature and leaves all state
        /// restoration to the base constructor.
        /// </summary>
        protected ExpertiseTypePodvid(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityModels.EntityInstance CreateFromSession(global::Data2.ObjectDefinition f,  global::Domain.Session s, object ap) {
            // Forwards the runtime-supplied definition, session and key to the protected
            // three-argument constructor, which hands them to the base class.
            return new ExpertiseTypePodvid(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() {
            return new ExpertiseTypePodvid(global::Runtime2.EntityHelper.osj(this));
        }
        
        /// <summary>Первичный ключ</summary>
        public global::Types.IdValue ExpertiseTypePodvidID {
            get {
                return ((global::Types.IdValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "ExpertiseTypePodvidID")));
            }
        }
        
        public global::__ne48c0643124cfecc19c98cff.TextValue Code {
            get {
                // Here Code is a TextValue, read by the same field-name lookup as Name; the
                // literal "Code" must match the FieldName built in the static constructor.
                return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Code")));
            }
        }
        
        /// <summary>Наименование</summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue Name {
            get {
                return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Name")));
            }
        }
        
        public static ExpertiseTypePodvid Find(bool f = true, global::Domain.Session s = null) {
            if ((s == null)) {
                // Called with no arguments, Find uses f = true and takes this sessionless branch,
                // so EntityFactory receives ("IES.EXPERTISE_TYPE_PODVID", true).
                return ((ExpertiseTypePodvid)(global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.EXPERTISE_TYPE_PODVID", f)));
            }
            return ((ExpertiseTypePodvid)(global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.EXPERTISE_TYPE_PODVID", f)));
        }
        
        /// <summary>Возвращает объект по первичному ключу</summary>
        public static ExpertiseTypePodvid FindByKey(object f, global::Domain.Session s = null) {
            if ((s == null)) {
                return ((ExpertiseTypePodvid)(global::Runtime2.EntityCreator.osz("IES.EXPERTISE_TYPE_PODVID", f)));
            }
            return ((ExpertiseTypePodvid)(global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.EXPERTISE_TYPE_PODVID", f)));
        }
        
        /// <summary>
        /// Runs once per application domain, before the type is first used, so the three FieldName
        /// fields are ready before any static member is read.
        /// </summary>
        static ExpertiseTypePodvid() {
            kga = new global::FieldNames.FieldName("ExpertiseTypePodvidID");
            ac5b8c94d5d04bd79e297bbdd76465ab = new global::FieldNames.FieldName("Code");
            kgb = new global::FieldNames.FieldName("Name");
        }
    }
}
