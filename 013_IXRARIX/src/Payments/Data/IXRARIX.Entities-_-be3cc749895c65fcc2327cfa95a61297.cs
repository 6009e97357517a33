/*
 * Gives typed access to one stored payment-details record bound to the "IXRARIX.PAYMENT_DATA"
 * definition on top of the persistence base class. Each accessor fetches the instance's field
 * collection, picks one field by its stored name and casts it to the expected value type; the one
 * reference field is converted to and from an entity instead. Create and CreateFrom choose a
 * session-free or a session-bound runtime call depending on whether a session is passed. The
 * static constructor builds field-name objects whose strings repeat the accessors' literals, so
 * both must stay in step.
 */
namespace Payments.Data
{
    [System.Serializable()]
    public partial class PaymentData : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// The parameterless constructor always binds the entity to the "IXRARIX.PAYMENT_DATA"
        /// definition; subclasses pass their own name through the protected string overload
        /// instead.
        /// </summary>
        public PaymentData() : 
                base("IXRARIX.PAYMENT_DATA")
        {
        }
        
        protected PaymentData(string DataName) : 
                base(DataName)
        {
        }
        
        protected PaymentData(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        protected PaymentData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected override EntityModels.EntityInstance NewFromRecord(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new PaymentData(f, s, ap);
        }
        
        /// <summary>
        /// Takes the data name from this instance rather than the fixed "IXRARIX.PAYMENT_DATA", so
        /// an empty copy of an instance built through the protected string constructor keeps that
        /// other name.
        /// </summary>
        protected override EntityModels.EntityInstance CloneEmpty()
        {
            return new PaymentData(Runtime2.EntityHelper.GetDataName(this));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue PaymentDataId()
        {
            // The string must match the stored field name exactly; the cast to IdValue then throws
            // InvalidCastException if the field object is of another type.
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentDataID")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue Name()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue Address()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Address")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue Bank()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Bank")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue CheckingAccount()
        {
            // The stored name is "Checking_Account", not the method name, and CheckingAccountField
            // repeats it; change both together.
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Checking_Account")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue Bic()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "BIC")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue Inn()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "INN")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue Kbk()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "KBK")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue Kpp()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "KPP")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextTypes.TextValue Oktmo()
        {
            return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OKTMO")));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public Tfoms.Reporting.TerritorialFundRecord TfomsCode()
        {
            // Unlike the text fields, this reference field is turned into an entity by
            // ValueConverter.ToEntity before the cast, and its stored name "F001Tfoms" differs
            // from the method name.
            return ((Tfoms.Reporting.TerritorialFundRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F001Tfoms"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetTfomsCode(Tfoms.Reporting.TerritorialFundRecord value)
        {
            // Writes through the same "F001Tfoms" field object the getter reads.
            Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F001Tfoms"), value);
        }
        
        public static PaymentData Create(bool f = true, Domain.Session s = null)
        {
            // Example: Create() goes to EntityFactory with f = true and no session, while
            // Create(false, s) goes to EntityLoader with s and false; f is passed on unchanged in
            // both branches.
            if ((s == null))
            {
                return ((PaymentData)(Runtime2.EntityFactory.Create("IXRARIX.PAYMENT_DATA", f)));
            }
            return ((PaymentData)(Runtime2.EntityLoader.Create(s, "IXRARIX.PAYMENT_DATA", f)));
        }
        
        public static PaymentData CreateFrom(object f, Domain.Session s = null)
        {
            // Looks up an existing record by the key in f; if either finder returns null, the cast
            // passes it through as null.
            if ((s == null))
            {
                return ((PaymentData)(Runtime2.EntityCreator.FindById("IXRARIX.PAYMENT_DATA", f)));
            }
            return ((PaymentData)(Runtime2.EntityFinder.FindById(s, "IXRARIX.PAYMENT_DATA", f)));
        }
        
        static PaymentData()
        {
            // Runs once per type before first use; for example, CheckingAccountField gets
            // "Checking_Account" and TfomsCodeField gets "F001Tfoms", matching the accessors.
            PaymentDataIdField = new FieldNames.FieldName("PaymentDataID");
            NameField = new FieldNames.FieldName("Name");
            AddressField = new FieldNames.FieldName("Address");
            BankField = new FieldNames.FieldName("Bank");
            CheckingAccountField = new FieldNames.FieldName("Checking_Account");
            BicField = new FieldNames.FieldName("BIC");
            InnField = new FieldNames.FieldName("INN");
            KbkField = new FieldNames.FieldName("KBK");
            KppField = new FieldNames.FieldName("KPP");
            OktmoField = new FieldNames.FieldName("OKTMO");
            TfomsCodeField = new FieldNames.FieldName("F001Tfoms");
        }
    }
}
