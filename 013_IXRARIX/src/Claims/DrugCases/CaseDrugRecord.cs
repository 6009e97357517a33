/*
 * Gives typed access to entities stored under the data name "IES.SCHET_SLUCH_LEK_PR", built on
 * Common.Data.PersistentObjectBase. Callers get instances through the static Fetch and FetchByKey
 * methods, which pass that same data name to the entity framework and cast the result. CreateNew
 * and CreateCopy override the base hooks so they return this concrete type. Each property looks up
 * its field by string name in EntityAccess.GetFields(this). Entity references also go through
 * ValueConverter.ToEntity and are written back with ValueWriter.SetValue.
 */
using System;
using Runtime2;

namespace Claims.DrugCases
{
    [Serializable]
    public class CaseDrugRecord : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// This literal is repeated in Fetch and FetchByKey instead of being shared as a constant,
        /// so all five occurrences must change together.
        /// </summary>
        public CaseDrugRecord() : base("IES.SCHET_SLUCH_LEK_PR") { }
        protected CaseDrugRecord(string DataName) : base(DataName) { }
        protected CaseDrugRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected CaseDrugRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Builds the instance through the three-argument constructor, so the result is a
        /// CaseDrugRecord and not a plain base instance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
        {
            return new CaseDrugRecord(od, apartment, pkValue);
        }
        /// <summary>
        /// Only the data name read with EntityHelper.GetDataName is passed to the new instance; no
        /// field values go to its constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new CaseDrugRecord(EntityHelper.GetDataName(this));
        }
        #region Columns accessors
        /// <summary>
        /// The identifier has a getter only; its key keeps the mixed case "SchetSluchLekPrID",
        /// unlike the upper-case column keys below.
        /// </summary>
        public Types.IdValue SchetSluchLekPrId { get { return (Types.IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchLekPrID"); } }
        /// <summary>
        /// Scalar fields come back as the value objects held in the field set, cast directly, so a
        /// field of another type throws InvalidCastException.
        /// </summary>
        public DateValue DataInj { get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATA_INJ"); } }
        public TextValue CodeMark { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "COD_MARK"); } }
        public MoneyValue DoseInj { get { return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DOSE_INJ"); } }
        public CodeValue ColInj { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "COL_INJ"); } }
        /// <summary>
        /// For entity references, the getter converts the stored field with ValueConverter.ToEntity
        /// before casting, and the setter writes the value into that same field object.
        /// </summary>
        public Insurance.Claims.AccountCase SchetSluch { get { return (Insurance.Claims.AccountCase)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value); } }
        public DrugGroupRegModels.DrugGroupRegRecord CodeSh { get { return (DrugGroupRegModels.DrugGroupRegRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "CODE_SH")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "CODE_SH"), value); } }
        public OnkLekpDictionary.OnkLekp Regnum { get { return (OnkLekpDictionary.OnkLekp)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "REGNUM")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "REGNUM"), value); } }
        public Ehr.MetIntro.EhrMetIntro MethodInj { get { return (Ehr.MetIntro.EhrMetIntro)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "METHOD_INJ")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "METHOD_INJ"), value); } }
        public Ehr.Units.EhrUnitType EdIzm { get { return (Ehr.Units.EhrUnitType)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "ED_IZM")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ED_IZM"), value); } }
        #endregion
        #region Static Singleton Methods
        /// <summary>
        /// With no session the instance is created; with a session the record is loaded
        /// within it. The flag is passed through unchanged in both paths.
        /// </summary>
        public static CaseDrugRecord Fetch(bool f = true, Domain.Session s = null)
        {
            // With the default f = true, a call of Fetch() with no arguments becomes
            // EntityFactory.Create("IES.SCHET_SLUCH_LEK_PR", true).
            if (s == null)
                return (CaseDrugRecord)EntityFactory.Create("IES.SCHET_SLUCH_LEK_PR", f);
            else
                return (CaseDrugRecord)EntityLoader.Load(s, "IES.SCHET_SLUCH_LEK_PR", f);
        }
        /// <summary>
        /// The key object is passed on unchanged: EntityCreator.Find is used without a session, and
        /// EntityFinder.Find is scoped to the session when one is given.
        /// </summary>
        public static CaseDrugRecord FetchByKey(object f, Domain.Session s = null)
        {
            if (s == null)
                return (CaseDrugRecord)EntityCreator.Find("IES.SCHET_SLUCH_LEK_PR", f);
            else
                return (CaseDrugRecord)EntityFinder.Find(s, "IES.SCHET_SLUCH_LEK_PR", f);
        }
        #endregion
        #region Columns names
        /// <summary>
        /// The accessors use their own string literals and do not read these fields, so renaming a
        /// column means editing both places.
        /// </summary>
        public static readonly FieldNames.FieldName SchetSluchLekPrIdColumn = new FieldNames.FieldName("SchetSluchLekPrID");
        public static readonly FieldNames.FieldName DataInjColumn = new FieldNames.FieldName("DATA_INJ");
        public static readonly FieldNames.FieldName CodeMarkColumn = new FieldNames.FieldName("COD_MARK");
        public static readonly FieldNames.FieldName DoseInjColumn = new FieldNames.FieldName("DOSE_INJ");
        public static readonly FieldNames.FieldName ColInjColumn = new FieldNames.FieldName("COL_INJ");
        public static readonly FieldNames.FieldName SchetSluchColumn = new FieldNames.FieldName("SchetSluch");
        public static readonly FieldNames.FieldName CodeShColumn = new FieldNames.FieldName("CODE_SH");
        public static readonly FieldNames.FieldName RegnumColumn = new FieldNames.FieldName("REGNUM");
        public static readonly FieldNames.FieldName MethodInjColumn = new FieldNames.FieldName("METHOD_INJ");
        public static readonly FieldNames.FieldName EdIzmColumn = new FieldNames.FieldName("ED_IZM");
        #endregion
    }
}
