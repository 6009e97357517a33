/*
 * Wraps one stored record of the data kind "IES.SCHET_SLUCH_SUM": an identifier, six money fields
 * that can only be read here, and two entity references, one to an AccountCase and one to a
 * SchetTariffType. Every read and write goes through the field collection from
 * EntityAccess.GetFields, selected by string name. Money getters return the field object itself,
 * and reference getters convert it with ValueConverter.ToEntity. Setters write through
 * ValueWriter.SetValue. Static finders use a default lookup or a supplied Session. The base class
 * reaches CreateNew and CreateCopy to build typed instances.
 */
namespace gz {
    using System;
    using System.Runtime.Serialization;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Ies.SchetTariffTypes;
    using Insurance.Claims;
    using Runtime2;
    using Types;
    using Values;

    [System.Serializable()]
    public partial class CaseSum : PersistentObjectBase {
        
        /// <summary>
        /// Parameterless construction fixes the data name that GetEntity and GetEntityByKey also
        /// search under.
        /// </summary>
        public CaseSum() : 
                base("IES.SCHET_SLUCH_SUM") {
        }
        
        protected CaseSum(string DataName) : 
                base(DataName) {
        }

        /// <summary>
        /// CreateNew uses this to bind the instance to a definition, a session and a key value.
        /// </summary>
        protected CaseSum(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected CaseSum(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }

        protected override EntityInstance CreateNew(ObjectDefinition f, Session s, object ap) {
            return new CaseSum(f, s, ap);
        }

        /// <summary>
        /// Only the data name, read from this instance, goes into the new object here; this method
        /// copies no field values.
        /// </summary>
        protected override EntityInstance CreateCopy() {
            return new CaseSum(EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// Every getter looks up its field by name on each call; this class caches nothing.
        /// </summary>
        public IdValue GetSchetSluchSumId() {
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSumID")));
        }
        
        public MoneyValue GetTarif() {
            return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "TARIF")));
        }
        
        public MoneyValue GetSumv() {
            return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SUMV")));
        }
        
        public MoneyValue GetSump() {
            return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SUMP")));
        }
        
        public MoneyValue GetSankMek() {
            return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK_MEK")));
        }
        
        public MoneyValue GetSankMee() {
            return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK_MEE")));
        }
        
        public MoneyValue GetSankEkmp() {
            return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK_EKMP")));
        }
        
        public AccountCase GetSchetSluch() {
            return ((AccountCase)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"))));
        }
        
        /// <summary>
        /// Writes to the same "SchetSluch" field that GetSchetSluch reads, so a set followed by a
        /// get goes through that one field.
        /// </summary>
        public void SetSchetSluch(AccountCase value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
        }
        
        public SchetTariffType GetSchetTariffType() {
            return ((SchetTariffType)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetTariffType"))));
        }
        
        public void SetSchetTariffType(SchetTariffType value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetTariffType"), value);
        }
        
        /// <summary>
        /// Without a session EntityFactory searches by data name and f; with one, EntityLoader
        /// searches inside that session.
        /// </summary>
        public static CaseSum GetEntity(bool f = true, Session s = null) {
            if ((s == null)) {
                return ((CaseSum)(EntityFactory.Find("IES.SCHET_SLUCH_SUM", f)));
            }
            else {
                return ((CaseSum)(EntityLoader.Find(s, "IES.SCHET_SLUCH_SUM", f)));
            }
        }
        
        public static CaseSum GetEntityByKey(object f, Session s = null) {
            if ((s == null)) {
                return ((CaseSum)(EntityCreator.FindByKey("IES.SCHET_SLUCH_SUM", f)));
            }
            else {
                return ((CaseSum)(EntityFinder.FindByKey(s, "IES.SCHET_SLUCH_SUM", f)));
            }
        }

        /// <summary>
        /// Runs once before the type is first used; each FieldName wraps a string that is also
        /// typed out literally in the accessors, so the two must be kept matched.
        /// </summary>
        static CaseSum() {
            SchetSluchSumIdField = new FieldName("SchetSluchSumID");
            TarifField = new FieldName("TARIF");
            SumvField = new FieldName("SUMV");
            SumpField = new FieldName("SUMP");
            SankMekField = new FieldName("SANK_MEK");
            SankMeeField = new FieldName("SANK_MEE");
            SankEkmpField = new FieldName("SANK_EKMP");
            SchetSluchField = new FieldName("SchetSluch");
            SchetTariffTypeField = new FieldName("SchetTariffType");
        }
    }
}
