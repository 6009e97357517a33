/*
 * Wraps a row of "IXRARIX.MO_LICENSE" as a persistent entity with an identifier, a document
 * number, three dates, two entity links and one collection. Scalar getters cast the field object
 * fetched by its stored name. Link getters convert the field with ValueConverter.ToEntity first
 * and have write overloads that use ValueWriter.SetValue. Create and Find use session-less helpers
 * when no session is passed and session-bound ones otherwise.
 */
namespace MoLicenses
{
    [global::System.Serializable()]
    public partial class MoLicense : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Binds a new instance to "IXRARIX.MO_LICENSE"; Create and Find repeat this name and must
        /// be kept in step.
        /// </summary>
        public MoLicense() : 
                base("IXRARIX.MO_LICENSE")
        {
        }
        
        /// <summary>
        /// CreateCopy calls this with the data name of the instance being copied.
        /// </summary>
        protected MoLicense(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// CreateInstance calls this with a definition, a session and a primary key value.
        /// </summary>
        protected MoLicense(Data2.ObjectDefinition od, global::Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor that goes with the Serializable attribute.
        /// </summary>
        protected MoLicense(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, global::Domain.Session session, object pkValue)
        {
            // Always builds a MoLicense, so objects built for this definition expose these
            // accessors.
            return new MoLicense(definition, session, pkValue);
        }
        
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The copy keeps this object's data name; this method carries no field values over.
            return new MoLicense(global::Runtime2.EntityHelper.GetDataName(this));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Types.IdValue MoLicenseId()
        {
            return ((global::Types.IdValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "MoLicenseID")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__ne48c0643124cfecc19c98cff.TextValue DocumentNumber()
        {
            // The document number and the three dates have no write overloads here.
            return ((global::__ne48c0643124cfecc19c98cff.TextValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "N_DOC")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::b48ed280d5714673a5a2285833469aac.DateValue StartDate()
        {
            return ((global::b48ed280d5714673a5a2285833469aac.DateValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "D_START")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::b48ed280d5714673a5a2285833469aac.DateValue EndDate()
        {
            return ((global::b48ed280d5714673a5a2285833469aac.DateValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "DATA_E")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::b48ed280d5714673a5a2285833469aac.DateValue TermDate()
        {
            // TermDate reads "D_TERM", a separate field from "DATA_E" behind EndDate; the code
            // here enforces no rule between the three dates.
            return ((global::b48ed280d5714673a5a2285833469aac.DateValue)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "D_TERM")));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Medical.OrgRegistry.MedicalOrgForm MoCode()
        {
            // The organization link is converted to an entity before the cast; the write overload
            // below targets the same "F003Mo" name.
            return ((global::Medical.OrgRegistry.MedicalOrgForm)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "F003Mo"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void MoCode(global::Medical.OrgRegistry.MedicalOrgForm value)
        {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "F003Mo"), value);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::Ixrarix.Departments2.Department Department()
        {
            // Department is stored under "MoDepartment", and the getter and setter must keep that
            // name in step.
            return ((global::Ixrarix.Departments2.Department)(global::Runtime2.ValueConverter.ToEntity(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "MoDepartment"))));
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public void Department(global::Ixrarix.Departments2.Department value)
        {
            global::Runtime2.ValueWriter.SetValue(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "MoDepartment"), value);
        }
        
        [global::System.Runtime.CompilerServices.SpecialName()]
        public global::__nef40760483bc017dbaefce9e.EntityCollection LicenseConditions()
        {
            // Returns the collection field object cast to EntityCollection, without going through
            // ToEntity. There is no write overload, so this class offers no way to replace the
            // collection field.
            return ((global::__nef40760483bc017dbaefce9e.EntityCollection)(global::Runtime2.FieldAccessor.GetField(global::Runtime2.EntityAccess.GetFieldSet(this), "MoLicenseUslOks")));
        }
        
        public static MoLicense Create(bool initialize = true, global::Domain.Session session = null)
        {
            // A null session goes to EntityFactory; otherwise the session is passed to
            // EntityLoader with the same definition name and initialize flag.
            if ((session == null))
            {
                return ((MoLicense)(global::Runtime2.EntityFactory.Create("IXRARIX.MO_LICENSE", initialize)));
            }
            return ((MoLicense)(global::Runtime2.EntityLoader.Create(session, "IXRARIX.MO_LICENSE", initialize)));
        }
        
        public static MoLicense Find(object key, global::Domain.Session session = null)
        {
            // Find mirrors Create: EntityCreator without a session, EntityFinder with one. The key
            // is passed as given, and a null result stays null after the cast.
            if ((session == null))
            {
                return ((MoLicense)(global::Runtime2.EntityCreator.Find("IXRARIX.MO_LICENSE", key)));
            }
            return ((MoLicense)(global::Runtime2.EntityFinder.Find(session, "IXRARIX.MO_LICENSE", key)));
        }
    }
}
