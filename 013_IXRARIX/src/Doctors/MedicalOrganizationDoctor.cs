/*
 * Maps the persisted record named "IES.LPU_DOCTOR" onto a typed class. Each property looks up one
 * named field in the entity's field set and casts it to a value type. Organization and Speciality
 * instead resolve their field into a referenced entity. Instances come from Create and Load, which
 * take a session-bound runtime path when a Domain.Session is given and a session-free path
 * otherwise. The static FieldName members repeat the same field strings the getters pass, so the
 * two sets have to change together.
 */
namespace Doctors
{
    [global::System.Serializable()]
    public class MedicalOrganizationDoctor : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Binds the instance to the "IES.LPU_DOCTOR" data name, the same literal Create and Load
        /// pass, so a change here must be repeated in both.
        /// </summary>
        public MedicalOrganizationDoctor() :
                base("IES.LPU_DOCTOR")
        {
        }

        protected MedicalOrganizationDoctor(string DataName) :
                base(DataName)
        {
        }

        /// <summary>
        /// Builds an instance from an object definition, a session and a primary-key value;
        /// CreateEntity forwards its arguments here unchanged.
        /// </summary>
        protected MedicalOrganizationDoctor(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor called by the runtime's serialization machinery; this class
        /// holds no state of its own, so everything is restored by the base.
        /// </summary>
        protected MedicalOrganizationDoctor(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }

        /// <summary>
        /// Overridden so that whatever in the base calls this hook receives a
        /// MedicalOrganizationDoctor rather than a bare base instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new MedicalOrganizationDoctor(f, s, ap);
        }

        protected override EntityModels.EntityInstance CloneEntity()
        {
            // The new instance gets only the data name read from this one; no field values are
            // passed to it here.
            return new MedicalOrganizationDoctor(Runtime2.EntityHelper.GetDataName(this));
        }

        public Types.IdValue DoctorId
        {
            get
            {
                // Read-only, and the field set is fetched afresh on every access before
                // "LpuDoctorID" is looked up by name. The explicit cast throws
                // InvalidCastException if that field is not an IdValue.
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LpuDoctorID")));
            }
        }

        public TextValues.TextValue Code
        {
            get
            {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code")));
            }
        }

        public TextValues.TextValue FirstName
        {
            get
            {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FirstName")));
            }
        }

        public TextValues.TextValue LastName
        {
            get
            {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LastName")));
            }
        }

        public TextValues.TextValue Patronymic
        {
            get
            {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Patronymic")));
            }
        }

        public DateValues.DateValue DateBegin
        {
            get
            {
                // DateBegin and DateEnd are returned as DateValue objects, with no ordering check
                // between them here.
                return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateBegin")));
            }
        }

        public DateValues.DateValue DateEnd
        {
            get
            {
                return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateEnd")));
            }
        }

        public global::Organizations.MedicalOrganization Organization
        {
            get
            {
                // ValueConverter.GetReference turns the "Lpu" field into the referenced entity,
                // which is then cast to MedicalOrganization.
                return ((global::Organizations.MedicalOrganization)(Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Lpu"))));
            }
            set
            {
                // Writes through ValueWriter.SetReference on the same "Lpu" field object the
                // getter reads, so get and set always target one field.
                Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Lpu"), value);
            }
        }

        public global::Specialities.Speciality Speciality
        {
            get
            {
                // Uses the field name "V004Speciality", which differs from the property name and
                // must stay equal to the string in SpecialityField.
                return ((global::Specialities.Speciality)(Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V004Speciality"))));
            }
            set
            {
                Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V004Speciality"), value);
            }
        }

        /// <summary>
        /// When s is null, EntityFactory.Create makes the entity without a session; otherwise
        /// EntityLoader.Create ties it to s. In both cases f is passed on unchanged and defaults to
        /// true.
        /// </summary>
        public static MedicalOrganizationDoctor Create(bool f = true, Domain.Session s = null)
        {
            if ((s == null))
            {
                return (MedicalOrganizationDoctor)(Runtime2.EntityFactory.Create("IES.LPU_DOCTOR", f));
            }
            return (MedicalOrganizationDoctor)(Runtime2.EntityLoader.Create(s, "IES.LPU_DOCTOR", f));
        }

        /// <summary>
        /// Loads by key f, through EntityCreator.Load when there is no session or
        /// EntityFinder.Load(s, ...) when there is one. A null result stays null through the cast,
        /// while an object of another type throws InvalidCastException.
        /// </summary>
        public static MedicalOrganizationDoctor Load(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                return (MedicalOrganizationDoctor)(Runtime2.EntityCreator.Load("IES.LPU_DOCTOR", f));
            }
            return (MedicalOrganizationDoctor)(Runtime2.EntityFinder.Load(s, "IES.LPU_DOCTOR", f));
        }


        /// <summary>
        /// These are public mutable statics, set by the static constructor before the type is first
        /// used.
        /// </summary>
        public static FieldNames.FieldName DoctorIdField;
        public static FieldNames.FieldName CodeField;
        public static FieldNames.FieldName FirstNameField;
        public static FieldNames.FieldName LastNameField;
        public static FieldNames.FieldName PatronymicField;
        public static FieldNames.FieldName DateBeginField;
        public static FieldNames.FieldName DateEndField;
        public static FieldNames.FieldName OrganizationField;
        public static FieldNames.FieldName SpecialityField;

        /// <summary>
        /// Each string must equal the one its property reads; for example, DoctorIdField and
        /// DoctorId both use "LpuDoctorID".
        /// </summary>
        static MedicalOrganizationDoctor()
        {
            DoctorIdField = new FieldNames.FieldName("LpuDoctorID");
            CodeField = new FieldNames.FieldName("Code");
            FirstNameField = new FieldNames.FieldName("FirstName");
            LastNameField = new FieldNames.FieldName("LastName");
            PatronymicField = new FieldNames.FieldName("Patronymic");
            DateBeginField = new FieldNames.FieldName("DateBegin");
            DateEndField = new FieldNames.FieldName("DateEnd");
            OrganizationField = new FieldNames.FieldName("Lpu");
            SpecialityField = new FieldNames.FieldName("V004Speciality");
        }
    }
}
