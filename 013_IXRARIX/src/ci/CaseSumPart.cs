/*
 * Maps one stored record of the data kind "IES.SCHET_SLUCH_SUMVPART" to a typed object with an
 * identifier, two money fields and three references to other entities. Each accessor gets the
 * field collection from EntityAccess.GetFields and picks one field by its string name. Getters
 * then cast that field, or convert it to an entity. Setters write into it through ValueWriter. The
 * static finders search either without a session or inside a given Session. The base class calls
 * CreateNew and CreateCopy to build typed instances.
 */
namespace ci {
    using System;
    using System.Runtime.Serialization;
    using Billing3;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Ies.SchetSumPartTypes;
    using Insurance.Claims;
    using Runtime2;
    using Types;
    using Values;

    [System.Serializable()]
    public partial class CaseSumPart : PersistentObjectBase {
        
        /// <summary>
        /// Fixes the data name, so a plain new CaseSumPart() belongs to the same record kind the
        /// static finders search.
        /// </summary>
        public CaseSumPart() : 
                base("IES.SCHET_SLUCH_SUMVPART") {
        }
        
        /// <summary>
        /// Lets the caller choose the data name; CreateCopy passes the name read from an existing
        /// instance.
        /// </summary>
        protected CaseSumPart(string DataName) : 
                base(DataName) {
        }

        /// <summary>
        /// Binds the instance to a definition, a session and a primary key value; CreateNew reaches
        /// it.
        /// </summary>
        protected CaseSumPart(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected CaseSumPart(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }

        protected override EntityInstance CreateNew(ObjectDefinition f, Session s, object ap) {
            return new CaseSumPart(f, s, ap);
        }

        /// <summary>
        /// Builds a new instance under this object's data name; no field values are set in this
        /// method.
        /// </summary>
        protected override EntityInstance CreateCopy() {
            return new CaseSumPart(EntityHelper.GetDataName(this));
        }

        public IdValue GetSchetSluchSumvpartId() {
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSumvpartID")));
        }
        
        public MoneyValue GetSum() {
            return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SUM")));
        }
        
        public MoneyValue GetTarif() {
            return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "TARIF")));
        }
        
        /// <summary>
        /// Converts the stored field with ValueConverter.ToEntity and then casts it, so an entity
        /// of another type throws InvalidCastException.
        /// </summary>
        public AccountCase GetSchetSluch() {
            return ((AccountCase)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"))));
        }
        
        public void SetSchetSluch(AccountCase value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
        }
        
        public AccountServiceItem GetSchetUsl() {
            return ((AccountServiceItem)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUsl"))));
        }
        
        public void SetSchetUsl(AccountServiceItem value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUsl"), value);
        }
        
        public SchetSumPartType GetSchetSumvpartType() {
            return ((SchetSumPartType)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSumvpartType"))));
        }
        
        public void SetSchetSumvpartType(SchetSumPartType value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSumvpartType"), value);
        }
        
        public static CaseSumPart GetEntity(bool f = true, Session s = null) {
            // With no session the search goes to EntityFactory; with one, EntityLoader searches
            // inside that session; f is passed on unchanged in both cases.
            if ((s == null)) {
                return ((CaseSumPart)(EntityFactory.Find("IES.SCHET_SLUCH_SUMVPART", f)));
            }
            else {
                return ((CaseSumPart)(EntityLoader.Find(s, "IES.SCHET_SLUCH_SUMVPART", f)));
            }
        }
        
        public static CaseSumPart GetEntityByKey(object f, Session s = null) {
            if ((s == null)) {
                return ((CaseSumPart)(EntityCreator.FindByKey("IES.SCHET_SLUCH_SUMVPART", f)));
            }
            else {
                return ((CaseSumPart)(EntityFinder.FindByKey(s, "IES.SCHET_SLUCH_SUMVPART", f)));
            }
        }

        /// <summary>
        /// Builds one FieldName per field string the accessors use; the getters look fields up by
        /// the literal strings, not through these objects, so a renamed field must change in both
        /// places.
        /// </summary>
        static CaseSumPart() {
            SchetSluchSumvpartIdField = new FieldName("SchetSluchSumvpartID");
            SumField = new FieldName("SUM");
            TarifField = new FieldName("TARIF");
            SchetSluchField = new FieldName("SchetSluch");
            SchetUslField = new FieldName("SchetUsl");
            SchetSumvpartTypeField = new FieldName("SchetSumvpartType");
        }
    }
}
