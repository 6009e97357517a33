/*
 * Presents the "IES.LPU" persisted record as a typed class whose properties read named fields from
 * the entity's field set. Text and code values are cast directly, the parent link is resolved as a
 * reference, and Departments comes back as an entity collection. Create and Load choose a
 * session-bound or a session-free runtime path depending on whether a Domain.Session is passed.
 * The static FieldName members list the field strings, including DirectorShortName, which no
 * property in this class reads. MedicalOrganizationDoctor and License both refer to this type
 * through their "Lpu" field.
 */
namespace Organizations
{
    [global::System.Serializable()]
    public class MedicalOrganization : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Binds the instance to "IES.LPU", the same literal Create and Load pass, so a rename must
        /// touch all three.
        /// </summary>
        public MedicalOrganization() :
                base("IES.LPU")
        {
        }

        protected MedicalOrganization(string DataName) :
                base(DataName)
        {
        }

        /// <summary>
        /// Receives the definition, session and primary-key value that CreateEntity forwards
        /// unchanged.
        /// </summary>
        protected MedicalOrganization(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor for the runtime's serialization machinery; it adds no state
        /// beyond what the base restores.
        /// </summary>
        protected MedicalOrganization(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }

        /// <summary>
        /// Overridden so the base hook yields a MedicalOrganization instead of a plain base
        /// instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new MedicalOrganization(f, s, ap);
        }

        protected override EntityModels.EntityInstance CloneEntity()
        {
            // Only the data name read from this instance is carried into the new one; no field
            // values are passed here.
            return new MedicalOrganization(Runtime2.EntityHelper.GetDataName(this));
        }

        public TextValues.TextValue Code
        {
            get
            {
                // Each getter calls EntityAccess.GetFields(this) anew and looks up its field by
                // name, and this class keeps no cached copy between reads.
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code")));
            }
        }

        public TextValues.TextValue Name
        {
            get
            {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name")));
            }
        }

        public TextValues.TextValue DirectorFirstName
        {
            get
            {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DirectorFirstName")));
            }
        }

        public TextValues.TextValue DirectorLastName
        {
            get
            {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DirectorLastName")));
            }
        }

        public TextValues.TextValue DirectorPatronymic
        {
            get
            {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DirectorPatronymic")));
            }
        }

        public TextValues.TextValue ShortName
        {
            get
            {
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ShortName")));
            }
        }

        public TextValues.TextValue Address
        {
            get
            {
                // The property is named Address but reads the stored field "Adress"; AddressField
                // uses the same spelling, and changing only one would make the getter look up a
                // different field from the one the static name points at.
                return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Adress")));
            }
        }

        public CodeValues.CodeValue AgeInterval
        {
            get
            {
                // AgeInterval and Location are read as CodeValue fields rather than as free text;
                // the cast throws if the stored field is of another type.
                return ((CodeValues.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "AgeInterval")));
            }
        }

        public CodeValues.CodeValue Location
        {
            get
            {
                return ((CodeValues.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Location")));
            }
        }

        public Medical.OrgRegistry.MedicalOrgForm ParentOrganization
        {
            get
            {
                // The resolved "ParentLpu" reference is cast to
                // Medical.OrgRegistry.MedicalOrgForm, so whatever that field holds must be of that
                // type or an InvalidCastException is thrown.
                return ((Medical.OrgRegistry.MedicalOrgForm)(Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ParentLpu"))));
            }
            set
            {
                // The setter writes through ValueWriter.SetReference on the same "ParentLpu" field
                // object the getter resolves.
                Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ParentLpu"), value);
            }
        }

        public Collections.EntityCollection Departments
        {
            get
            {
                // There is no setter, so callers cannot replace the collection stored under
                // "Departments"; they can only use the object returned here.
                return ((Collections.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Departments")));
            }
        }

        /// <summary>
        /// With s null, EntityFactory.Create builds the entity without a session; otherwise
        /// EntityLoader.Create binds it to s, and f is forwarded unchanged either way.
        /// </summary>
        public static MedicalOrganization Create(bool f = true, Domain.Session s = null)
        {
            if ((s == null))
            {
                return (MedicalOrganization)(Runtime2.EntityFactory.Create("IES.LPU", f));
            }
            return (MedicalOrganization)(Runtime2.EntityLoader.Create(s, "IES.LPU", f));
        }

        /// <summary>
        /// Loads key f through EntityCreator.Load without a session or EntityFinder.Load with one;
        /// a null result passes through the cast as null.
        /// </summary>
        public static MedicalOrganization Load(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                return (MedicalOrganization)(Runtime2.EntityCreator.Load("IES.LPU", f));
            }
            return (MedicalOrganization)(Runtime2.EntityFinder.Load(s, "IES.LPU", f));
        }


        public static FieldNames.FieldName CodeField;
        public static FieldNames.FieldName NameField;
        public static FieldNames.FieldName DirectorFirstNameField;
        public static FieldNames.FieldName DirectorLastNameField;
        public static FieldNames.FieldName DirectorPatronymicField;
        public static FieldNames.FieldName ShortNameField;
        public static FieldNames.FieldName AddressField;
        public static FieldNames.FieldName AgeIntervalField;
        public static FieldNames.FieldName LocationField;
        public static FieldNames.FieldName ParentOrganizationField;
        public static FieldNames.FieldName DepartmentsField;
        /// <summary>
        /// DirectorShortName has a FieldName here but no getter in this class, so callers reach
        /// that field by name through this member.
        /// </summary>
        public static FieldNames.FieldName DirectorShortNameField;

        /// <summary>
        /// Runs once before the type's first use; each string must match what its getter reads, for
        /// example "Adress" for AddressField and "ParentLpu" for ParentOrganizationField.
        /// </summary>
        static MedicalOrganization()
        {
            CodeField = new FieldNames.FieldName("Code");
            NameField = new FieldNames.FieldName("Name");
            DirectorFirstNameField = new FieldNames.FieldName("DirectorFirstName");
            DirectorLastNameField = new FieldNames.FieldName("DirectorLastName");
            DirectorPatronymicField = new FieldNames.FieldName("DirectorPatronymic");
            ShortNameField = new FieldNames.FieldName("ShortName");
            AddressField = new FieldNames.FieldName("Adress");
            AgeIntervalField = new FieldNames.FieldName("AgeInterval");
            LocationField = new FieldNames.FieldName("Location");
            ParentOrganizationField = new FieldNames.FieldName("ParentLpu");
            DepartmentsField = new FieldNames.FieldName("Departments");
            DirectorShortNameField = new FieldNames.FieldName("DirectorShortName");
        }
    }
}
