/*
 * Wraps the "IES.LICENSE" persisted record as a typed class that reads each value by name from the
 * entity's field set and casts it. Organization is resolved as a reference to a
 * MedicalOrganization through the "Lpu" field, the same field name the doctor record uses. Create
 * and Load pick a session-bound path when a Domain.Session is supplied and a session-free one
 * otherwise. The static FieldName members mirror the strings the properties read.
 */
namespace Licensing3
{
    [global::System.Serializable]
    public class License : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Uses the "IES.LICENSE" data name, the same literal Create and Load pass, so all three
        /// must change together.
        /// </summary>
        public License() :
                base("IES.LICENSE")
        {
        }

        protected License(string DataName) :
                base(DataName)
        {
        }

        protected License(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }

        protected License(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }

        /// <summary>
        /// Returns a License so that entities built from a definition, a session and a key value
        /// are of this subclass.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new License(f, s, ap);
        }

        protected override EntityModels.EntityInstance CloneEntity()
        {
            // The copy receives only this instance's data name; no field values are handed to it
            // here.
            return new License(Runtime2.EntityHelper.GetDataName(this));
        }

        public Types.IdValue LicenseId
        {
            get
            {
                // Looks up "LicenseID" by string on every access; that name differs from the
                // property name and must match LicenseIdField.
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LicenseID")));
            }
        }

        public TextValues.TextValue Code
        {
            get
            {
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

        public DateValues.DateValue DateStart
        {
            get
            {
                // This record names its start field "DateStart", whereas MedicalOrganizationDoctor
                // uses "DateBegin"; no check ties either one to DateEnd.
                return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateStart")));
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
                // Resolves "Lpu" into a MedicalOrganization via ValueConverter.GetReference, and
                // the setter writes to the same field through ValueWriter.SetReference.
                return ((global::Organizations.MedicalOrganization)(Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Lpu"))));
            }
            set
            {
                Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Lpu"), value);
            }
        }

        /// <summary>
        /// Without a session, EntityFactory.Create makes the entity; with one, EntityLoader.Create
        /// attaches it to s, and f goes unchanged to both paths.
        /// </summary>
        public static License Create(bool f = true, Domain.Session s = null)
        {
            if ((s == null))
            {
                return (License)(Runtime2.EntityFactory.Create("IES.LICENSE", f));
            }
            return (License)(Runtime2.EntityLoader.Create(s, "IES.LICENSE", f));
        }

        /// <summary>
        /// Key f is loaded through EntityCreator without a session or through EntityFinder with
        /// one, and a null result stays null after the cast.
        /// </summary>
        public static License Load(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                return (License)(Runtime2.EntityCreator.Load("IES.LICENSE", f));
            }
            return (License)(Runtime2.EntityFinder.Load(s, "IES.LICENSE", f));
        }


        public static FieldNames.FieldName LicenseIdField;
        public static FieldNames.FieldName CodeField;
        public static FieldNames.FieldName NameField;
        public static FieldNames.FieldName DateStartField;
        public static FieldNames.FieldName DateEndField;
        public static FieldNames.FieldName OrganizationField;

        /// <summary>
        /// Runs once before the type is first used, and each string must equal the one its getter
        /// reads; for example, OrganizationField holds "Lpu", not "Organization".
        /// </summary>
        static License()
        {
            LicenseIdField = new FieldNames.FieldName("LicenseID");
            CodeField = new FieldNames.FieldName("Code");
            NameField = new FieldNames.FieldName("Name");
            DateStartField = new FieldNames.FieldName("DateStart");
            DateEndField = new FieldNames.FieldName("DateEnd");
            OrganizationField = new FieldNames.FieldName("Lpu");
        }
    }
}
