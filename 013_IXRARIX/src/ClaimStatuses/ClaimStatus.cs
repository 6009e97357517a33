/*
 * Defines one status-history entry of a claim as a persistent entity whose values are read by
 * string field name from the instance's field set. The id, date and status code are getter-only
 * value objects. The claim, the worker and the expertise complaint are references: each one is
 * converted to an entity on read and written through Runtime2.ValueWriter on set. The static
 * Create and Find choose between the session-bound and the sessionless runtime calls depending on
 * whether a session is passed.
 */
namespace ClaimStatuses
{
    /// <summary>
    /// One entry in a claim's status history: the date, the status code, the responsible worker and
    /// an optional linked complaint. Stored under the data name "IXRARIX.CLAIM_STATUS".
    /// </summary>
    [System.Serializable()]
    public class ClaimStatus : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The same data name is written out in Create and Find, and renaming it means editing all
        /// three places.
        /// </summary>
        public ClaimStatus() : 
                base("IXRARIX.CLAIM_STATUS")
        {
        }
        protected ClaimStatus(string DataName) : 
                base(DataName)
        {
        }
        protected ClaimStatus(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        /// <summary>
        /// Deserialization constructor signature; it only forwards the info and context to the
        /// base.
        /// </summary>
        protected ClaimStatus(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            // Lets the base build instances of this concrete type from a definition, session and
            // key, all passed through unchanged.
            return new ClaimStatus(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // Reuses this instance's data name through Runtime2.EntityHelper.GetDataName, so a
            // copy made from an object with a non-default name gets that same name.
            return new ClaimStatus(Runtime2.EntityHelper.GetDataName(this));
        }
        private static FieldNames.FieldName claimStatusIdField;
        public Types.IdValue ClaimStatusId {
            get {
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ClaimStatusID")));
            }
        }
        private static FieldNames.FieldName dateField;
        public DateValues.DateValue Date {
            get {
                return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Date")));
            }
        }
        private static FieldNames.FieldName statusField;
        public CodeValues.CodeValue Status {
            get {
                // The status is returned as a code value object, and no setter is offered for it
                // here.
                return ((CodeValues.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Status")));
            }
        }
        private static FieldNames.FieldName claimField;
        public Claims2.Claim Claim {
            get {
                return ((Claims2.Claim)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Claim"))));
            }
            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Claim"), value);
            }
        }
        private static FieldNames.FieldName workerField;
        public Staff.Worker Worker {
            get {
                // The stored value is converted with Runtime2.ValueConverter.ToEntity and then
                // cast to Staff.Worker, so a converted value of another type throws
                // InvalidCastException.
                return ((Staff.Worker)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"))));
            }
            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"), value);
            }
        }
        private static FieldNames.FieldName expertiseComplaintField;
        public Expertise.Complaints.ExpertiseComplaint ExpertiseComplaint {
            get {
                return ((Expertise.Complaints.ExpertiseComplaint)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseComplaint"))));
            }
            // Writes the given complaint into the field named ExpertiseComplaint; any rules about
            // what value is accepted belong to Runtime2.ValueWriter.SetValue.
            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseComplaint"), value);
            }
        }
        /// <summary>
        /// A null session sends creation to Runtime2.EntityFactory.Create, while a given session
        /// sends it to Runtime2.EntityLoader.Load; f is forwarded as is.
        /// </summary>
        public static ClaimStatus Create(bool f = true, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((ClaimStatus)(Runtime2.EntityFactory.Create("IXRARIX.CLAIM_STATUS", f)));
            }
            return ((ClaimStatus)(Runtime2.EntityLoader.Load(s, "IXRARIX.CLAIM_STATUS", f)));
        }
        /// <summary>
        /// Finds by key f, either without a session through Runtime2.EntityCreator.Find or inside
        /// the given session through Runtime2.EntityFinder.Find.
        /// </summary>
        public static ClaimStatus Find(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((ClaimStatus)(Runtime2.EntityCreator.Find("IXRARIX.CLAIM_STATUS", f)));
            }
            return ((ClaimStatus)(Runtime2.EntityFinder.Find(s, "IXRARIX.CLAIM_STATUS", f)));
        }
        /// <summary>
        /// Each string here matches the name that the corresponding accessor passes to
        /// Runtime2.FieldAccessor.GetField.
        /// </summary>
        static ClaimStatus()
        {
            claimStatusIdField = new FieldNames.FieldName("ClaimStatusID");
            dateField = new FieldNames.FieldName("Date");
            statusField = new FieldNames.FieldName("Status");
            claimField = new FieldNames.FieldName("Claim");
            workerField = new FieldNames.FieldName("Worker");
            expertiseComplaintField = new FieldNames.FieldName("ExpertiseComplaint");
        }
    }
}
