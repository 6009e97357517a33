/*
 * Wraps one stored record of the data kind "IES.SCHET_SUM": an identifier, five money fields that
 * can only be read here, and one BillingStatement reference that can be read and set. Each
 * accessor takes the field collection from EntityAccess.GetFields and picks one field by its
 * string name. The id and money getters cast that field object, while the reference pair converts
 * it or writes into it. Static finders search either without a session or inside a given Session.
 * CreateNew and CreateCopy let the base class produce InvoiceSum instances.
 */
namespace cl {
    using System;
    using System.Runtime.Serialization;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using MedicalBilling;
    using Runtime2;
    using Types;
    using Values;

    [System.Serializable()]
    public partial class InvoiceSum : PersistentObjectBase {
        
        /// <summary>
        /// Ties a new instance to the same data name the static finders search under.
        /// </summary>
        public InvoiceSum() : 
                base("IES.SCHET_SUM") {
        }
        
        protected InvoiceSum(string DataName) : 
                base(DataName) {
        }

        protected InvoiceSum(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        protected InvoiceSum(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }

        /// <summary>
        /// The base calls this to make a typed instance for a given definition, session and key.
        /// </summary>
        protected override EntityInstance CreateNew(ObjectDefinition f, Session s, object ap) {
            return new InvoiceSum(f, s, ap);
        }

        protected override EntityInstance CreateCopy() {
            return new InvoiceSum(EntityHelper.GetDataName(this));
        }

        public IdValue GetSchetSumId() {
            return ((IdValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSumID")));
        }
        
        /// <summary>
        /// Returns the field object cast to MoneyValue, not a plain number; a field holding another
        /// value type makes the cast throw.
        /// </summary>
        public MoneyValue GetSummav() {
            return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SUMMAV")));
        }
        
        public MoneyValue GetSummap() {
            return ((MoneyValue)(FieldAccessor.GetField(EntityAccess.GetFields(this), "SUMMAP")));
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
        
        /// <summary>
        /// The method name differs from the stored field name: both this getter and SetInvoice read
        /// and write the field "Schet".
        /// </summary>
        public BillingStatement GetInvoice() {
            return ((BillingStatement)(ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet"))));
        }
        
        public void SetInvoice(BillingStatement value) {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet"), value);
        }
        
        public static InvoiceSum GetEntity(bool f = true, Session s = null) {
            if ((s == null)) {
                return ((InvoiceSum)(EntityFactory.Find("IES.SCHET_SUM", f)));
            }
            else {
                return ((InvoiceSum)(EntityLoader.Find(s, "IES.SCHET_SUM", f)));
            }
        }
        
        /// <summary>
        /// f is the key value; without a session EntityCreator does the search, and with one
        /// EntityFinder searches inside that session.
        /// </summary>
        public static InvoiceSum GetEntityByKey(object f, Session s = null) {
            if ((s == null)) {
                return ((InvoiceSum)(EntityCreator.FindByKey("IES.SCHET_SUM", f)));
            }
            else {
                return ((InvoiceSum)(EntityFinder.FindByKey(s, "IES.SCHET_SUM", f)));
            }
        }

        /// <summary>
        /// These strings must match the literals in the getters and setters above, which look
        /// fields up by string and do not use these objects.
        /// </summary>
        static InvoiceSum() {
            SchetSumIdField = new FieldName("SchetSumID");
            SummavField = new FieldName("SUMMAV");
            SummapField = new FieldName("SUMMAP");
            SankMekField = new FieldName("SANK_MEK");
            SankMeeField = new FieldName("SANK_MEE");
            SankEkmpField = new FieldName("SANK_EKMP");
            SchetField = new FieldName("Schet");
        }
    }
}
