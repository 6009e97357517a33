/*
 * Wraps one row of the IXRARIX.OLD_PERSON_HISTORY definition as a serializable persistent object.
 * Every accessor finds its field by a string name through Runtime2.EntityAccess.GetFields and
 * Runtime2.FieldAccessor.GetField. The id, text, date and code members return that field cast to
 * its value type, while the Get/Set pairs read and write the field's content through
 * ValueConverter and ValueWriter. Create and CreateFromObject pick a Runtime2 helper by whether a
 * session is given, and the static constructor fills the FieldName fields with the same strings
 * the accessors use.
 */
namespace PersonHistories
{
    [System.Serializable()]
    public partial class OldPersonHistory : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Binds a new, unsaved instance to the IXRARIX.OLD_PERSON_HISTORY definition; the same
        /// name string appears in Create and CreateFromObject and must be changed in all three
        /// together.
        /// </summary>
        public OldPersonHistory()
            : base("IXRARIX.OLD_PERSON_HISTORY")
        {
        }

        /// <summary>
        /// Lets CloneRecord and subclasses bind the instance to a definition name other than the
        /// default one.
        /// </summary>
        protected OldPersonHistory(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Binds an instance to a definition, a session and a primary-key value; CreateFromParts
        /// reaches the base through this constructor.
        /// </summary>
        protected OldPersonHistory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor for the [Serializable] type; all restoring is left to the
        /// base constructor.
        /// </summary>
        protected OldPersonHistory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override EntityModels.EntityInstance CreateFromParts(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Keeps the concrete type when the base builds an instance from a definition, session
            // and key, so the base gets an OldPersonHistory back rather than a plain base object.
            return new OldPersonHistory(f, s, ap);
        }

        protected override EntityModels.EntityInstance CloneRecord()
        {
            // Passes only this instance's data name, read through EntityHelper, so the copy keeps
            // the definition name but this constructor gives it no field values.
            return new OldPersonHistory(Runtime2.EntityHelper.GetDataName(this));
        }

        public Types.IdValue OldPersonId()
        {
            // The string must equal the one given to OldPersonIdField in the static constructor;
            // if the stored field is not an IdValue, the cast throws InvalidCastException.
            return (Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OldPersonID"));
        }

        public TextValues.TextValue LastName()
        {
            return (TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LastName"));
        }

        public TextValues.TextValue FirstName()
        {
            return (TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FirstName"));
        }

        public TextValues.TextValue Patronymic()
        {
            return (TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Patronymic"));
        }

        public DateValues.DateValue Birthday()
        {
            return (DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Birthday"));
        }

        public TextValues.TextValue MR()
        {
            return (TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MR"));
        }

        public TextValues.TextValue ENP()
        {
            return (TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ENP"));
        }

        public CodeValues.CodeValue HistoryId()
        {
            return (CodeValues.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HistoryID"));
        }

        public IxrarixDictionaries.Sex GetSex()
        {
            // Unlike the read-only members above, the Get/Set pairs cast the unwrapped content
            // from ValueConverter.GetValue, not the field itself, and the stored field name is
            // V005Sex rather than Sex.
            return (IxrarixDictionaries.Sex)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V005Sex"));
        }

        public void SetSex(IxrarixDictionaries.Sex value)
        {
            // Writes through ValueWriter into the same V005Sex field that GetSex reads, so the two
            // strings must stay identical.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V005Sex"), value);
        }

        public App.InsurancePolicy.InsurancePolicyRecord GetInsuredPolicy()
        {
            return (App.InsurancePolicy.InsurancePolicyRecord)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredPolicy"));
        }

        public void SetInsuredPolicy(App.InsurancePolicy.InsurancePolicyRecord value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredPolicy"), value);
        }

        public ChangeTypes.ChangeType GetChangeType()
        {
            return (ChangeTypes.ChangeType)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ChangeType"));
        }

        public void SetChangeType(ChangeTypes.ChangeType value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ChangeType"), value);
        }

        public Changesets.ChangesetValue GetChangeset()
        {
            return (Changesets.ChangesetValue)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Changeset"));
        }

        public void SetChangeset(Changesets.ChangesetValue value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Changeset"), value);
        }

        public static OldPersonHistory Create(bool f = true, Domain.Session s = null)
        {
            // With no session the instance comes from EntityFactory.Create, otherwise from
            // EntityLoader.Create with that session; f is passed unchanged to either path, and a
            // result of another type throws InvalidCastException at the cast.
            if (s == null)
                return (OldPersonHistory)Runtime2.EntityFactory.Create("IXRARIX.OLD_PERSON_HISTORY", f);
            else
                return (OldPersonHistory)Runtime2.EntityLoader.Create(s, "IXRARIX.OLD_PERSON_HISTORY", f);
        }

        public static OldPersonHistory CreateFromObject(object f, Domain.Session s = null)
        {
            // f goes to EntityCreator.Create when s is null and to EntityFinder.Find with the
            // session otherwise; a null result from either passes the cast as null.
            if (s == null)
                return (OldPersonHistory)Runtime2.EntityCreator.Create("IXRARIX.OLD_PERSON_HISTORY", f);
            else
                return (OldPersonHistory)Runtime2.EntityFinder.Find(s, "IXRARIX.OLD_PERSON_HISTORY", f);
        }

        static OldPersonHistory()
        {
            // Runs once before the type is first used; each string must equal the one its accessor
            // passes to GetField, for example SexField uses V005Sex like GetSex and SetSex.
            OldPersonIdField = new FieldNames.FieldName("OldPersonID");
            LastNameField = new FieldNames.FieldName("LastName");
            FirstNameField = new FieldNames.FieldName("FirstName");
            PatronymicField = new FieldNames.FieldName("Patronymic");
            BirthdayField = new FieldNames.FieldName("Birthday");
            MRField = new FieldNames.FieldName("MR");
            ENPField = new FieldNames.FieldName("ENP");
            HistoryIdField = new FieldNames.FieldName("HistoryID");
            SexField = new FieldNames.FieldName("V005Sex");
            InsuredPolicyField = new FieldNames.FieldName("InsuredPolicy");
            ChangeTypeField = new FieldNames.FieldName("ChangeType");
            ChangesetField = new FieldNames.FieldName("Changeset");
        }
    }
}
