/*
 * Maps one kind of stored record onto a C# object. The base class identifies the record kind by
 * the data name "IES.CBRF_TYPE", and the object exposes read-only CbrfTypeID, Code and Name
 * values. Instances come from the public constructor, from the runtime through CreateFromSession
 * or CreateCopy, from deserialization, or from the static Find and FindByKey lookups. Each getter
 * fetches its value with a field-name string, and the static constructor builds FieldName objects
 * from the same strings, so the two sets of literals must stay in step.
 */
namespace Dictionaries.CbrfTypes {
    [System.Serializable()]
    public partial class CbrfType : Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// Binds a new instance to the data name, the same literal that Find and FindByKey pass to
        /// the runtime; changing one without the others would make lookups and new instances refer
        /// to different records.
        /// </summary>
        public CbrfType() : 
                base("IES.CBRF_TYPE") {
        }
        
        protected CbrfType(string DataName) : 
                base(DataName) {
        }
        
        protected CbrfType(global::Data2.ObjectDefinition od,  global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected CbrfType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityModels.EntityInstance CreateFromSession(global::Data2.ObjectDefinition f,  global::Domain.Session s, object ap) {
            // The runtime calls this override to build a session-bound instance, and it simply
            // forwards the definition, session and key to the protected three-argument
            // constructor.
            return new CbrfType(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() {
            return new CbrfType(global::Runtime2.EntityHelper.osj(this));
        }
        
        /// <summary>Первичный ключ</summary>
        public global::Types.IdValue CbrfTypeID {
            get {
                return ((global::Types.IdValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "CbrfTypeID")));
            }
        }
        
        public global::__ne48c0643124cfecc19c98cff.TextValue Code {
            get {
                return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Code")));
            }
        }
        
        /// <summary>Наименование</summary>
        public global::__ne48c0643124cfecc19c98cff.TextValue Name {
            get {
                return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Name")));
            }
        }
        
        public static CbrfType Find(bool f = true, global::Domain.Session s = null) {
            // With s left at its default of null, the lookup takes the sessionless path. For
            // example, Find() sends ("IES.CBRF_TYPE", true) to EntityFactory, while Find(false,
            // session) sends (session, "IES.CBRF_TYPE", false) to EntityLoader.
            if ((s == null)) {
                return ((CbrfType)(global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.CBRF_TYPE", f)));
            }
            return ((CbrfType)(global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.CBRF_TYPE", f)));
        }
        
        /// <summary>Возвращает объект по первичному ключу</summary>
        public static CbrfType FindByKey(object f, global::Domain.Session s = null) {
            if ((s == null)) {
                return ((CbrfType)(global::Runtime2.EntityCreator.osz("IES.CBRF_TYPE", f)));
            }
            return ((CbrfType)(global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.CBRF_TYPE", f)));
        }
        
        static CbrfType() {
            a6d96b2c75754a97ad1c68e64bacee6f = new global::FieldNames.FieldName("CbrfTypeID");
            kfe = new global::FieldNames.FieldName("Code");
            d0f3bc12e69c40688650d8f63d5948e1 = new global::FieldNames.FieldName("Name");
        }
    }
}
