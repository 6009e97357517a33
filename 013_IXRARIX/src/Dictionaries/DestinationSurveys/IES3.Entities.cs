/*
 * Exposes records held under the data name "IES.DESTINATION_SURVEY_TYPE" as an entity with a
 * read-only Code, typed as CodeValue, and a read-only Name. Construction, copying and lookup
 * follow one pattern. Each route either passes the data name to the runtime or forwards a
 * runtime-supplied definition, session and key to the base class.
 */
namespace Dictionaries.DestinationSurveys {
    [System.Serializable()]
    public partial class DestinationSurveyType : Common.Data.PersistentObjectBase {
        
        public DestinationSurveyType() : 
                base("IES.DESTINATION_SURVEY_TYPE") {
        }
        
        protected DestinationSurveyType(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// CreateFromSession below calls this constructor, handing the runtime's definition,
        /// session and key to the base class unchanged.
        /// </summary>
        protected DestinationSurveyType(global::Data2.ObjectDefinition od,  global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected DestinationSurveyType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected override EntityModels.EntityInstance CreateFromSession(global::Data2.ObjectDefinition f,  global::Domain.Session s, object ap) {
            return new DestinationSurveyType(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() {
            return new DestinationSurveyType(global::Runtime2.EntityHelper.osj(this));
        }
        
        /// <summary>
        /// Code is read through the same FieldAccessor call as Name but is cast to CodeValue
        /// instead of TextValue, so the stored field must yield that type or the cast throws.
        /// </summary>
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
        
        public static DestinationSurveyType Find(bool f = true, global::Domain.Session s = null) {
            // The bool f is passed through unchanged on both paths; only the presence of a session
            // decides whether EntityFactory or EntityLoader handles the request.
            if ((s == null)) {
                return ((DestinationSurveyType)(global::Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.DESTINATION_SURVEY_TYPE", f)));
            }
            return ((DestinationSurveyType)(global::Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.DESTINATION_SURVEY_TYPE", f)));
        }
        
        /// <summary>Возвращает объект по первичному ключу</summary>
        public static DestinationSurveyType FindByKey(object f, global::Domain.Session s = null) {
            if ((s == null)) {
                return ((DestinationSurveyType)(global::Runtime2.EntityCreator.osz("IES.DESTINATION_SURVEY_TYPE", f)));
            }
            return ((DestinationSurveyType)(global::Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.DESTINATION_SURVEY_TYPE", f)));
        }
        
        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, and fills
        /// b4087d7f034947488fa2f6619ee52ab4 and kfn with FieldName objects for Code and Name.
        /// </summary>
        static DestinationSurveyType() {
            b4087d7f034947488fa2f6619ee52ab4 = new global::FieldNames.FieldName("Code");
            kfn = new global::FieldNames.FieldName("Name");
        }
    }
}
