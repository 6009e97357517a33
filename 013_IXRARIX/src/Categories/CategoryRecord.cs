/*
 * Wraps the stored object "IXRARIX.V013_CATEGORY" as a typed record. Four accessors each read one
 * column by name and cast the value to its value type. Callers get instances through Create for a
 * new record or FromKey for an existing key. Each of these goes through a session-bound runtime
 * call when a session is passed and a session-free call otherwise. The base hooks CreateWith and
 * CreateCopy produce further CategoryRecord instances, and the static constructor builds FieldName
 * objects whose spellings repeat the column strings in the accessors.
 */
namespace Categories {
    using Common.Data;
    using System;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Xml.Serialization;
    using __ne48c0643124cfecc19c98cff;
    using b48ed280d5714673a5a2285833469aac;
    using b1c603af8c644ee58514013cfeecb0ef;
    
    
    [Serializable()]
    public partial class CategoryRecord : PersistentObjectBase {
        
        /// <summary>
        /// Binds a new instance to "IXRARIX.V013_CATEGORY"; Create and FromKey use the same name
        /// and must be changed together with it.
        /// </summary>
        public CategoryRecord() : 
                base("IXRARIX.V013_CATEGORY") {
        }
        
        /// <summary>
        /// Lets a derived class bind to a stored object name other than the one the public
        /// constructor fixes.
        /// </summary>
        protected CategoryRecord(string DataName) : 
                base(DataName) {
        }
        
        protected CategoryRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Has the constructor shape used to rebuild an ISerializable object; the saved state is
        /// passed unchanged to the base.
        /// </summary>
        protected CategoryRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Constructs through the protected definition, session and key constructor, so the
        /// instance the base asks for is a CategoryRecord rather than a bare base type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new Categories.CategoryRecord(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() {
            return new Categories.CategoryRecord(Runtime2.EntityHelper.osj(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public CodeValue CategoryId() {
            // Reads column "IDKAT" and casts it to CodeValue; the cast throws if the stored value
            // is of another type.
            return ((CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDKAT")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextValue CategoryName() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "KATNAME")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue BeginDate() {
            return ((DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue EndDate() {
            return ((DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND")));
        }
        
        /// <summary>
        /// With s null the record comes from EntityFactory by name and flag f; with a session it
        /// comes from EntityLoader for that session, and either result is cast to this class.
        /// </summary>
        public static Categories.CategoryRecord Create(bool f = true, Domain.Session s = null) {
            if ((s == null)) {
                return ((Categories.CategoryRecord)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V013_CATEGORY", f)));
            }
            else {
                return ((Categories.CategoryRecord)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.V013_CATEGORY", f)));
            }
        }
        
        /// <summary>
        /// f is the key value; with no session it goes to EntityCreator.osz, otherwise to
        /// EntityFinder for the given session.
        /// </summary>
        public static Categories.CategoryRecord FromKey(object f, Domain.Session s = null) {
            if ((s == null)) {
                return ((Categories.CategoryRecord)(Runtime2.EntityCreator.osz("IXRARIX.V013_CATEGORY", f)));
            }
            else {
                return ((Categories.CategoryRecord)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.V013_CATEGORY", f)));
            }
        }
        
        /// <summary>
        /// Each name here must match, letter for letter, the string its accessor passes, so a
        /// column rename has to change both places.
        /// </summary>
        static CategoryRecord() {
            jtu = new FieldNames.FieldName("IDKAT");
            jtv = new FieldNames.FieldName("KATNAME");
            a6adc049b5234539a3eccfda1d77a929 = new FieldNames.FieldName("DATEBEG");
            jtw = new FieldNames.FieldName("DATEEND");
        }
    }
}
