/*
 * Maps one row of the IXRARIX.POLICY_HISTORY definition to a serializable persistent object, built
 * the same way as the person history record. PolicyId, Series, Number and HistoryId return the
 * field found by name, cast to its value type, while OmsType, ChangeType and Changeset are read
 * and written through ValueConverter and ValueWriter. Create and CreateFromObject pick a Runtime2
 * helper by whether a session is supplied. The static constructor names the seven fields with the
 * strings the accessors look up.
 */
namespace PolicyHistories
{
    [System.Serializable()]
    public partial class PolicyHistory : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Binds a new, unsaved instance to the IXRARIX.POLICY_HISTORY definition; keep this name
        /// in step with Create and CreateFromObject.
        /// </summary>
        public PolicyHistory()
            : base("IXRARIX.POLICY_HISTORY")
        {
        }

        /// <summary>
        /// Used by CloneRecord to carry this instance's definition name over to the copy.
        /// </summary>
        protected PolicyHistory(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Binds the instance to a definition, a session and a primary-key value; this is the
        /// target of CreateFromParts.
        /// </summary>
        protected PolicyHistory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected PolicyHistory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override EntityModels.EntityInstance CreateFromParts(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Returns a PolicyHistory rather than a base object, so the base gets the concrete
            // type back when it builds from parts.
            return new PolicyHistory(f, s, ap);
        }

        protected override EntityModels.EntityInstance CloneRecord()
        {
            // Only the data name is handed on; no field values pass through this constructor.
            return new PolicyHistory(Runtime2.EntityHelper.GetDataName(this));
        }

        public Types.IdValue PolicyId()
        {
            // The name must match PolicyIdField's string "PolicyID"; a stored field of another
            // type makes the cast throw InvalidCastException.
            return (Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PolicyID"));
        }

        public TextValues.TextValue Series()
        {
            return (TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Series"));
        }

        public TextValues.TextValue Number()
        {
            return (TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number"));
        }

        public CodeValues.CodeValue HistoryId()
        {
            return (CodeValues.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HistoryID"));
        }

        public Ixrarix.OmsTypes.OmsTypeEntity GetOmsType()
        {
            // The cast applies to the value unwrapped by ValueConverter.GetValue, not to the field
            // itself as in the read-only members.
            return (Ixrarix.OmsTypes.OmsTypeEntity)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OmsType"));
        }

        public void SetOmsType(Ixrarix.OmsTypes.OmsTypeEntity value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OmsType"), value);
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

        public static PolicyHistory Create(bool f = true, Domain.Session s = null)
        {
            // A null session routes to EntityFactory.Create, otherwise EntityLoader.Create runs
            // with s; f reaches both unchanged.
            if (s == null)
                return (PolicyHistory)Runtime2.EntityFactory.Create("IXRARIX.POLICY_HISTORY", f);
            else
                return (PolicyHistory)Runtime2.EntityLoader.Create(s, "IXRARIX.POLICY_HISTORY", f);
        }

        public static PolicyHistory CreateFromObject(object f, Domain.Session s = null)
        {
            // A null s sends f to EntityCreator.Create, otherwise f goes to EntityFinder.Find in
            // session s.
            if (s == null)
                return (PolicyHistory)Runtime2.EntityCreator.Create("IXRARIX.POLICY_HISTORY", f);
            else
                return (PolicyHistory)Runtime2.EntityFinder.Find(s, "IXRARIX.POLICY_HISTORY", f);
        }

        static PolicyHistory()
        {
            // Runs once before first use; each string here must equal the one its accessor passes
            // to GetField, for example OmsTypeField and the OmsType pair.
            PolicyIdField = new FieldNames.FieldName("PolicyID");
            SeriesField = new FieldNames.FieldName("Series");
            NumberField = new FieldNames.FieldName("Number");
            HistoryIdField = new FieldNames.FieldName("HistoryID");
            OmsTypeField = new FieldNames.FieldName("OmsType");
            ChangeTypeField = new FieldNames.FieldName("ChangeType");
            ChangesetField = new FieldNames.FieldName("Changeset");
        }
    }
}
