/*
 * Binds a stored file to the "IXRARIX.PAYMENT_FILE" definition and adds one reference field,
 * "FomsPayment", to what the stored-file base class provides. The getter turns that field object
 * into an entity, and the setter writes an entity into the same field object. Create and
 * CreateFrom pick a session-free or session-bound runtime call based on whether a session is
 * passed.
 */
namespace Payments.File
{
    
    [System.Serializable()]
    public partial class PaymentFile : Storage.StoredFile
    {
        
        /// <summary>
        /// Bound to the "IXRARIX.PAYMENT_FILE" definition; the stored-file base class supplies the
        /// file content fields.
        /// </summary>
        public PaymentFile() : 
                base("IXRARIX.PAYMENT_FILE")
        {
        }
        
        protected PaymentFile(string DataName) : 
                base(DataName)
        {
        }
        
        protected PaymentFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        protected PaymentFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance NewFromRecord(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new PaymentFile(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CloneEmpty()
        {
            // Reuses this instance's data name, so an empty copy of an instance created under
            // another name keeps that name.
            return new PaymentFile(Runtime2.EntityHelper.GetDataName(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public FomsPayments.FomsPaymentRecord FomsPayment()
        {
            // Converts the "FomsPayment" field object into an entity; the string must match
            // FomsPaymentField set in the static constructor.
            return ((FomsPayments.FomsPaymentRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FomsPayment"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetFomsPayment(FomsPayments.FomsPaymentRecord value)
        {
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FomsPayment"), value);
        }
        
        public static PaymentFile Create(bool f = true, Domain.Session s = null)
        {
            // A null session routes to EntityFactory, otherwise to EntityLoader with that session;
            // f goes through unchanged.
            if ((s == null))
            {
                return ((PaymentFile)(Runtime2.EntityFactory.Create("IXRARIX.PAYMENT_FILE", f)));
            }
            return ((PaymentFile)(Runtime2.EntityLoader.Create(s, "IXRARIX.PAYMENT_FILE", f)));
        }
        
        public static PaymentFile CreateFrom(object f, Domain.Session s = null)
        {
            if ((s == null))
            {
                // Finds by key; if the lookup returns null, the cast yields null too.
                return ((PaymentFile)(Runtime2.EntityCreator.FindById("IXRARIX.PAYMENT_FILE", f)));
            }
            return ((PaymentFile)(Runtime2.EntityFinder.FindById(s, "IXRARIX.PAYMENT_FILE", f)));
        }
        
        static PaymentFile()
        {
            FomsPaymentField = new FieldNames.FieldName("FomsPayment");
        }
    }
}
