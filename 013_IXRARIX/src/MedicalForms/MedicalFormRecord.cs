/*
 * Exposes the stored object "IXRARIX.V014_MEDICAL_FORM" as a typed record with an id, a name and a
 * begin and end date. Each accessor fetches one column by its literal name and casts the result to
 * CodeValue, TextValue or DateValue. New and existing records come from Create and FromKey. Each
 * of these chooses a session-free runtime call when s is null and a session-aware one when a
 * session is given. CreateWith and CreateCopy let the base produce more instances of this class,
 * and the static constructor keeps FieldName objects for the same four column names.
 */
namespace MedicalForms {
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
    public partial class MedicalFormRecord : PersistentObjectBase {
        
        /// <summary>
        /// Binds a new instance to "IXRARIX.V014_MEDICAL_FORM", the name Create and FromKey also
        /// use; they must stay identical.
        /// </summary>
        public MedicalFormRecord() : 
                base("IXRARIX.V014_MEDICAL_FORM") {
        }
        
        /// <summary>
        /// Allows a subclass to target another stored object name while reusing these accessors.
        /// </summary>
        protected MedicalFormRecord(string DataName) : 
                base(DataName) {
        }
        
        protected MedicalFormRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Deserialization entry point; it forwards the stored state to the base without reading
        /// any field itself.
        /// </summary>
        protected MedicalFormRecord(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Returning a MedicalFormRecord here, not a base instance, keeps the typed accessors
        /// available on objects the base creates.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap) {
            return new MedicalForms.MedicalFormRecord(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CreateCopy() {
            return new MedicalForms.MedicalFormRecord(Runtime2.EntityHelper.osj(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public CodeValue FormId() {
            // Column "IDFRMMP" is cast to CodeValue, so an incompatible stored value throws at the
            // cast rather than returning null.
            return ((CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDFRMMP")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextValue FormName() {
            return ((TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FRMMPNAME")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue BeginDate() {
            // Uses the same "DATEBEG" column name as the other records in this namespace group,
            // cast to DateValue.
            return ((DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValue EndDate() {
            return ((DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND")));
        }
        
        /// <summary>
        /// A null session selects EntityFactory; any other session selects EntityLoader bound to
        /// it. Both receive the same object name and flag f.
        /// </summary>
        public static MedicalForms.MedicalFormRecord Create(bool f = true, Domain.Session s = null) {
            if ((s == null)) {
                return ((MedicalForms.MedicalFormRecord)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.V014_MEDICAL_FORM", f)));
            }
            else {
                return ((MedicalForms.MedicalFormRecord)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.V014_MEDICAL_FORM", f)));
            }
        }
        
        /// <summary>
        /// Looks up by key f, through EntityCreator.osz without a session or through EntityFinder
        /// with one.
        /// </summary>
        public static MedicalForms.MedicalFormRecord FromKey(object f, Domain.Session s = null) {
            if ((s == null)) {
                return ((MedicalForms.MedicalFormRecord)(Runtime2.EntityCreator.osz("IXRARIX.V014_MEDICAL_FORM", f)));
            }
            else {
                return ((MedicalForms.MedicalFormRecord)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.V014_MEDICAL_FORM", f)));
            }
        }
        
        /// <summary>
        /// The strings repeat those the accessors pass; if they drift apart, code using these
        /// FieldName objects and code using the accessors refer to different columns.
        /// </summary>
        static MedicalFormRecord() {
            jtz = new FieldNames.FieldName("IDFRMMP");
            dae717154aad415a8df4c3641cda4f46 = new FieldNames.FieldName("FRMMPNAME");
            jua = new FieldNames.FieldName("DATEBEG");
            jub = new FieldNames.FieldName("DATEEND");
        }
    }
}
