/*
 * Wraps records stored under "IES.DESTINATION_TYPE" in an entity whose read-only Code and Name are
 * fetched through FieldAccessor by field-name string. The public constructor and both static
 * lookups share that data-name literal. The protected constructors serve the runtime's
 * session-bound creation, copying and deserialization.
 */
namespace Dictionaries.Destinations {
    [System.Serializable()]
    public partial class DestinationType : Common.Data.PersistentObjectBase {
        
        public DestinationType() : 
                base("IES.DESTINATION_TYPE") {
        }
        
        /// <summary>
        /// Lets a class deriving from DestinationType pass its own data name to the base class
        /// instead of the fixed one used by the public constructor.
        /// </summary>
        protected DestinationType(string DataName) : 
                base(DataName) {
        }
        
        protected DestinationType(global::Data2.ObjectDefinition od,  global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected DestinationType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityModels.EntityInstance CreateFromSession(global::Data2.ObjectDefinition f,  global::Domain.Session s, object ap) {
            return new DestinationType(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() {
            // The result is a new object built from EntityHelper.osj(this); this instance itself
            // is not returned.
            return new DestinationType(global::Runtime2.EntityHelper.osj(this));
        }
        
        public global::b1c603af8c644ee58514013cfeecb0ef.CodeValue Code {
            get {
                return ((global::b1c603af8c644ee58514013cfeecb0ef.CodeValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Code")));
            }
        }
        
        /// <summary>Наименование</summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue Name {
            get {
                return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Name")));
            }
        }
        
        public static DestinationType Find(bool f = true, global::Domain.Session s = null) {
            if ((s == null)) {
                return ((DestinationType)(global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.DESTINATION_TYPE", f)));
            }
            // When a session is given, the lookup is scoped to it. For example, Find(true,
            // session) calls EntityLoader.a3d150697eda48e7a22563eaa05ab009(session,
            // "IES.DESTINATION_TYPE", true).
            return ((DestinationType)(global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.DESTINATION_TYPE", f)));
        }
        
        /// <summary>Возвращает объект по первичному ключу</summary>
        public static DestinationType FindByKey(object f, global::Domain.Session s = null) {
            if ((s == null)) {
                return ((DestinationType)(global::Runtime2.EntityCreator.osz("IES.DESTINATION_TYPE", f)));
            }
            // Mirrors Find: the same null-session test picks either EntityCreator.osz or
            // EntityFinder, and each is given the data name and the caller's key object as is.
            return ((DestinationType)(global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.DESTINATION_TYPE", f)));
        }
        
        static DestinationType() {
            // kfq and kfr hold the FieldName objects for Code and Name, in the same order as the
            // properties above.
            kfq = new global::FieldNames.FieldName("Code");
            kfr = new global::FieldNames.FieldName("Name");
        }
    }
}
