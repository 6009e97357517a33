/*
 * Defines a review-bank file entity on the file object base rather than the plain persistent base
 * used by the other entities here. Its single field is a reference to the owning bank, read by
 * string name and converted to an entity, and written through Runtime2.ValueWriter. Create and
 * Find pick a session-bound or sessionless runtime call depending on whether a session is passed.
 */
namespace SmoExpertise
{
    /// <summary>
    /// Entity for a file of the review bank, stored under the data name
    /// "IXRARIX.SMO_EXPERTISE_BANK_FILE"; every factory and lookup in this class must use the same
    /// string.
    /// </summary>
    [System.Serializable()]
    public class SmoExpertiseBankFile : Common.Files.FileObjectBase
    {
        public SmoExpertiseBankFile() : 
                base("IXRARIX.SMO_EXPERTISE_BANK_FILE")
        {
        }
        protected SmoExpertiseBankFile(string DataName) : 
                base(DataName)
        {
        }
        /// <summary>
        /// Used by CreateWith so the base can build this concrete type from a definition, session
        /// and key.
        /// </summary>
        protected SmoExpertiseBankFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        protected SmoExpertiseBankFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new SmoExpertiseBankFile(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // Reuses the data name read from this instance, so a non-default name carries over to
            // the new object.
            return new SmoExpertiseBankFile(Runtime2.EntityHelper.GetDataName(this));
        }
        private static FieldNames.FieldName smoExpertiseBankDescriptor;
        public SmoExpertiseBanks.SmoExpertiseBank SmoExpertiseBank {
            get {
                // The raw SmoExpertiseBank value goes through Runtime2.ValueConverter.ToEntity
                // before the cast, and a converted value of another type throws
                // InvalidCastException.
                return ((SmoExpertiseBanks.SmoExpertiseBank)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoExpertiseBank"))));
            }
            set {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoExpertiseBank"), value);
            }
        }
        /// <summary>
        /// A null session routes creation to Runtime2.EntityFactory.Create; otherwise
        /// Runtime2.EntityLoader.Load creates the file in that session, and f is passed on as is.
        /// </summary>
        public static SmoExpertiseBankFile Create(bool f = true, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((SmoExpertiseBankFile)(Runtime2.EntityFactory.Create("IXRARIX.SMO_EXPERTISE_BANK_FILE", f)));
            }
            return ((SmoExpertiseBankFile)(Runtime2.EntityLoader.Load(s, "IXRARIX.SMO_EXPERTISE_BANK_FILE", f)));
        }
        /// <summary>
        /// Finds by key f through Runtime2.EntityCreator.Find without a session, or through
        /// Runtime2.EntityFinder.Find within the given one.
        /// </summary>
        public static SmoExpertiseBankFile Find(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                return ((SmoExpertiseBankFile)(Runtime2.EntityCreator.Find("IXRARIX.SMO_EXPERTISE_BANK_FILE", f)));
            }
            return ((SmoExpertiseBankFile)(Runtime2.EntityFinder.Find(s, "IXRARIX.SMO_EXPERTISE_BANK_FILE", f)));
        }
        /// <summary>
        /// The string given to the FieldName matches the field name that the SmoExpertiseBank
        /// accessor passes.
        /// </summary>
        static SmoExpertiseBankFile()
        {
            smoExpertiseBankDescriptor = new FieldNames.FieldName("SmoExpertiseBank");
        }
    }
}
