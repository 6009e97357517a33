/*
 * Wraps entities stored under "IES.SCHET_USL_ONK_LEK_PR" in a typed class. Static Fetch and
 * FetchByKey obtain instances, creating or looking them up without a session or through the given
 * one. Field access goes by string name through EntityAccess.GetFields(this). Three properties are
 * settable entity references, and one exposes a collection of related entities.
 */
using System;
using Runtime2;

// ReSharper disable once CheckNamespace
namespace Claims.OncologyDrugs
{
    [Serializable]
    public class CaseOncologyDrugRecord : Common.Data.PersistentObjectBase
    {
        public CaseOncologyDrugRecord() : base("IES.SCHET_USL_ONK_LEK_PR") { }
        protected CaseOncologyDrugRecord(string DataName) : base(DataName) { }
        protected CaseOncologyDrugRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected CaseOncologyDrugRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Returns this concrete type for the supplied definition, session and key, using the
        /// three-argument constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
        {
            return new CaseOncologyDrugRecord(od, apartment, pkValue);
        }
        /// <summary>
        /// Hands only the data name from EntityHelper.GetDataName to the new instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new CaseOncologyDrugRecord(EntityHelper.GetDataName(this));
        }

        #region Columns accessors

        /// <summary>
        /// The identifier is read-only and is stored under "SchetUslOnkLekPrID".
        /// </summary>
        public Types.IdValue SchetUslOnkLekPrId { get { return (Types.IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUslOnkLekPrID"); } }
        /// <summary>
        /// This getter and the two after it convert the stored field with ValueConverter.ToEntity
        /// before casting. Their setters write into the existing field object with
        /// ValueWriter.SetValue.
        /// </summary>
        public OnkLekpDictionary.OnkLekp Regnum { get { return (OnkLekpDictionary.OnkLekp)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "REGNUM")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "REGNUM"), value); } }
        public App.Claims.ServiceBillingRecord SchetUslOnk { get { return (App.Claims.ServiceBillingRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUslOnk")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUslOnk"), value); } }
        public Ies.DopKr.DopKrRecord V024DopKr { get { return (Ies.DopKr.DopKrRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "V024DopKr")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "V024DopKr"), value); } }
        /// <summary>
        /// The collection field is cast directly, without ValueConverter. There is no setter, so
        /// callers work with the returned EntityCollection object.
        /// </summary>
        public EntityCollection SchetUslOnkLekPrDates { get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUslOnkLekPrDates"); } }

        #endregion

        #region Static Singleton Methods

        /// <summary>
        /// A null session creates the instance; a given session loads the record within it.
        /// </summary>
        public static CaseOncologyDrugRecord Fetch(bool f = true, Domain.Session s = null)
        {
            // With no arguments, f defaults to true and the call becomes EntityFactory.Create with
            // this data name.
            if (s == null)
                return (CaseOncologyDrugRecord)EntityFactory.Create("IES.SCHET_USL_ONK_LEK_PR", f);
            else
                return (CaseOncologyDrugRecord)EntityLoader.Load(s, "IES.SCHET_USL_ONK_LEK_PR", f);
        }

        /// <summary>
        /// The key f goes unchanged to EntityCreator.Find, or to EntityFinder.Find when a session
        /// is given.
        /// </summary>
        public static CaseOncologyDrugRecord FetchByKey(object f, Domain.Session s = null)
        {
            if (s == null)
                return (CaseOncologyDrugRecord)EntityCreator.Find("IES.SCHET_USL_ONK_LEK_PR", f);
            else
                return (CaseOncologyDrugRecord)EntityFinder.Find(s, "IES.SCHET_USL_ONK_LEK_PR", f);
        }
        #endregion

        #region Columns names

        /// <summary>
        /// These names repeat the accessor literals; the accessors do not use these fields.
        /// </summary>
        public static readonly FieldNames.FieldName SchetUslOnkLekPrIdColumn = new FieldNames.FieldName("SchetUslOnkLekPrID");
        public static readonly FieldNames.FieldName RegnumColumn = new FieldNames.FieldName("REGNUM");
        public static readonly FieldNames.FieldName SchetUslOnkColumn = new FieldNames.FieldName("SchetUslOnk");
        public static readonly FieldNames.FieldName V024DopKrColumn = new FieldNames.FieldName("V024DopKr");
        public static readonly FieldNames.FieldName SchetUslOnkLekPrDatesColumn = new FieldNames.FieldName("SchetUslOnkLekPrDates");
        #endregion
    }
}
