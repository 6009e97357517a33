/*
 * Represents records stored under the data name "IES.CONTACT_TYPE" as an entity with read-only
 * ContactTypeID, Name and FullName values. Reads go through FieldAccessor with the field name as a
 * string literal, matched by the FieldName objects that the static constructor creates once before
 * the type is first used. The static Find and FindByKey choose between sessionless and
 * session-scoped runtime helpers depending on whether a session is supplied, and cast whatever
 * comes back to ContactType.
 */
namespace Dictionaries.Contacts {
    [System.Serializable()]
    public partial class ContactType : Common.Data.PersistentObjectBase {
        
        public ContactType() : 
                base("IES.CONTACT_TYPE") {
        }
        
        protected ContactType(string DataName) : 
                base(DataName) {
        }
        
        protected ContactType(global::Data2.ObjectDefinition od,  global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Its signature matches the one the .NET serialization runtime calls for ISerializable
        /// types; it passes the stored state to the base constructor without reading any of it
        /// here.
        /// </summary>
        protected ContactType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityModels.EntityInstance CreateFromSession(global::Data2.ObjectDefinition f,  global::Domain.Session s, object ap) {
            return new ContactType(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() {
            // Builds the copy from whatever EntityHelper.osj returns for this instance; which
            // constructor overload that call binds to depends on the return type of osj.
            return new ContactType(global::Runtime2.EntityHelper.osj(this));
        }
        
        /// <summary>Первичный ключ</summary>
        public global::Types.IdValue ContactTypeID {
            get {
                return ((global::Types.IdValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "ContactTypeID")));
            }
        }
        
        /// <summary>Краткое наименование</summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue Name {
            get {
                return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Name")));
            }
        }
        
        /// <summary>полное наименование</summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue FullName {
            get {
                return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "FullName")));
            }
        }
        
        public static ContactType Find(bool f = true, global::Domain.Session s = null) {
            if ((s == null)) {
                return ((ContactType)(global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.CONTACT_TYPE", f)));
            }
            return ((ContactType)(global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.CONTACT_TYPE", f)));
        }
        
        /// <summary>Возвращает объект по первичному ключу</summary>
        public static ContactType FindByKey(object f, global::Domain.Session s = null) {
            // A null session sends the key unchanged to EntityCreator.osz. For example,
            // FindByKey(7) calls osz("IES.CONTACT_TYPE", 7), while FindByKey(7, session) calls
            // EntityFinder with the session first. The explicit cast throws InvalidCastException
            // if the helper returns an object of another type.
            if ((s == null)) {
                return ((ContactType)(global::Runtime2.EntityCreator.osz("IES.CONTACT_TYPE", f)));
            }
            return ((ContactType)(global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.CONTACT_TYPE", f)));
        }
        
        /// <summary>
        /// Each FieldName literal here must equal the string used by the matching getter above,
        /// since both name the same stored field.
        /// </summary>
        static ContactType() {
            b3ff653839ce4f51b1cee543876913e2 = new global::FieldNames.FieldName("ContactTypeID");
            kfg = new global::FieldNames.FieldName("Name");
            kfh = new global::FieldNames.FieldName("FullName");
        }
    }
}
