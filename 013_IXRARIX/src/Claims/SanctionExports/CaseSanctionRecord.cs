/*
 * Exposes entities stored under "IES.SCHET_SLUCH_SANK_EXP" as a typed class with an identifier and
 * two entity references. Fetch and FetchByKey return instances, created or found without a session
 * or inside the given one. Each accessor looks up its field by string name in
 * EntityAccess.GetFields(this).
 */
using System;
using Runtime2;

namespace Claims.SanctionExports
{
    [Serializable]
    public class CaseSanctionRecord : Common.Data.PersistentObjectBase
    {
        public CaseSanctionRecord() : base("IES.SCHET_SLUCH_SANK_EXP") { }
        protected CaseSanctionRecord(string DataName) : base(DataName) { }
        protected CaseSanctionRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected CaseSanctionRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Gives the framework a CaseSanctionRecord for the supplied definition, session and key.
        /// </summary>
        protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
        {
            return new CaseSanctionRecord(od, apartment, pkValue);
        }
        /// <summary>
        /// Only the data name is taken from this instance to build the copy.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new CaseSanctionRecord(EntityHelper.GetDataName(this));
        }
        #region Columns accessors
        /// <summary>
        /// The identifier is read-only and is cast directly from the field stored under
        /// "SchetSluchSankExpID".
        /// </summary>
        public Types.IdValue SchetSluchSankExpId { get { return (Types.IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSankExpID"); } }
        /// <summary>
        /// Both references pass the raw field through ValueConverter.ToEntity before casting, and
        /// they write with ValueWriter.SetValue on that same field.
        /// </summary>
        public Billing.Sanctions.CaseSanction SchetSluchSank { get { return (Billing.Sanctions.CaseSanction)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSank")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSank"), value); } }
        public ExpertRecords.ExpertEntity F004Expert { get { return (ExpertRecords.ExpertEntity)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "F004Expert")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "F004Expert"), value); } }
        #endregion
        #region Static Singleton Methods
        /// <summary>
        /// A null session creates the instance; otherwise the record is loaded in that
        /// session.
        /// </summary>
        public static CaseSanctionRecord Fetch(bool f = true, Domain.Session s = null)
        {
            // A direct cast follows each call, so an object of another type from the framework
            // throws InvalidCastException.
            if (s == null)
                return (CaseSanctionRecord)EntityFactory.Create("IES.SCHET_SLUCH_SANK_EXP", f);
            else
                return (CaseSanctionRecord)EntityLoader.Load(s, "IES.SCHET_SLUCH_SANK_EXP", f);
        }
        /// <summary>
        /// EntityCreator.Find is used without a session and EntityFinder.Find with one; the key is
        /// forwarded as given.
        /// </summary>
        public static CaseSanctionRecord FetchByKey(object f, Domain.Session s = null)
        {
            if (s == null)
                return (CaseSanctionRecord)EntityCreator.Find("IES.SCHET_SLUCH_SANK_EXP", f);
            else
                return (CaseSanctionRecord)EntityFinder.Find(s, "IES.SCHET_SLUCH_SANK_EXP", f);
        }
        #endregion
        #region Columns names
        /// <summary>
        /// These strings must stay identical to the literals in the accessors above, including
        /// their mixed case.
        /// </summary>
        public static readonly FieldNames.FieldName SchetSluchSankExpIdColumn = new FieldNames.FieldName("SchetSluchSankExpID");
        public static readonly FieldNames.FieldName SchetSluchSankColumn = new FieldNames.FieldName("SchetSluchSank");
        public static readonly FieldNames.FieldName F004ExpertColumn = new FieldNames.FieldName("F004Expert");
        #endregion
    }
}
