/*
 * Maps records stored under "IES.EXPERTISE_ERROR_TYPE" onto an entity whose key,
 * ExpertiseErrorTypeID, is read-only, while the ExpertiseError and Q019TypeDat references can be
 * both read and written. Those two getters pass the FieldAccessor result through
 * ValueConverter.ovy before casting. Their setters hand the same accessor plus the new value to
 * ValueWriter, so reads and writes target the same named field. Construction, lookups and the
 * static FieldName set-up follow the same pattern as the sibling dictionary classes.
 */
namespace Dictionaries.ExpertiseErrors {
    [System.Serializable()]
    public partial class ExpertiseErrorType : Common.Data.PersistentObjectBase {
        
        public ExpertiseErrorType() : 
                base("IES.EXPERTISE_ERROR_TYPE") {
        }
        
        protected ExpertiseErrorType(string DataName) : 
                base(DataName) {
        }
        
        protected ExpertiseErrorType(global::Data2.ObjectDefinition od,  global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected ExpertiseErrorType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityModels.EntityInstance CreateFromSession(global::Data2.ObjectDefinition f,  global::Domain.Session s, object ap) {
            return new ExpertiseErrorType(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() {
            return new ExpertiseErrorType(global::Runtime2.EntityHelper.osj(this));
        }
        
        /// <summary>Первичный ключ</summary>
        public global::Types.IdValue ExpertiseErrorTypeID {
            get {
                // The key is read like any plain field, and this property offers no setter.
                return ((global::Types.IdValue)(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "ExpertiseErrorTypeID")));
            }
        }
        
        /// <summary>Выявленное нарушение</summary>
        public global::Expertise2.ExpertiseError ExpertiseError {
            get {
                // Reference fields are not cast straight from the accessor. The value first goes
                // through ValueConverter.ovy, and the cast to ExpertiseError throws if the
                // converted object is of another type.
                return ((global::Expertise2.ExpertiseError)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "ExpertiseError"))));
            }
            set {
                // The setter passes the field accessor, not a field name, to ValueWriter, so the
                // write goes to the same field the getter reads.
                global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "ExpertiseError"), value);
            }
        }
        
        public global::IesCatalog.TypeDatRecord Q019TypeDat {
            get {
                // Uses the same read path as ExpertiseError, with the converted value cast to
                // TypeDatRecord from IesCatalog.
                return ((global::IesCatalog.TypeDatRecord)(global::Runtime2.ValueConverter.ovy(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Q019TypeDat"))));
            }
            set {
                global::Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(global::Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(global::Runtime2.EntityAccess.phc(this), "Q019TypeDat"), value);
            }
        }
        
        public static ExpertiseErrorType Find(bool f = true, global::Domain.Session s = null) {
            if ((s == null)) {
                return ((ExpertiseErrorType)(global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.EXPERTISE_ERROR_TYPE", f)));
            }
            return ((ExpertiseErrorType)(global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.EXPERTISE_ERROR_TYPE", f)));
        }
        
        /// <summary>Возвращает объект по первичному ключу</summary>
        public static ExpertiseErrorType FindByKey(object f, global::Domain.Session s = null) {
            if ((s == null)) {
                // For example, FindByKey(key) with no session calls
                // EntityCreator.osz("IES.EXPERTISE_ERROR_TYPE", key), and the cast then narrows
                // the result to ExpertiseErrorType.
                return ((ExpertiseErrorType)(global::Runtime2.EntityCreator.osz("IES.EXPERTISE_ERROR_TYPE", f)));
            }
            return ((ExpertiseErrorType)(global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.EXPERTISE_ERROR_TYPE", f)));
        }
        
        /// <summary>
        /// Builds the FieldName objects for all three properties, including both writable
        /// references, once before the type is first used.
        /// </summary>
        static ExpertiseErrorType() {
            kfv = new global::FieldNames.FieldName("ExpertiseErrorTypeID");
            kfw = new global::FieldNames.FieldName("ExpertiseError");
            b9bb8e94d43c43a5a63829cae32bc2ab = new global::FieldNames.FieldName("Q019TypeDat");
        }
    }
}
